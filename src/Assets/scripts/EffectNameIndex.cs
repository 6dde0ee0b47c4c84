//特效(EffectHelper 按 0..10 建缓存)
public enum EffectNameIndex
{
    /// <summary>
    /// None is 0, so an unset EffectNameIndex field equals None.
    /// </summary>
    None = 0,
    Chi = 1,
    Peng = 2,
    Gang = 3,
    Hua = 4,
    Ting = 5,
    Jiabei = 6,
    Hu = 7,
    CurrPai = 8,
    Huang = 9,
}
