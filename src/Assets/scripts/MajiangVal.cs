//牌值: 1-7 字牌, 10-18 万, 21-29 筒, 32-40 条
public enum MajiangVal : byte
{
    /// <summary>
    /// Values follow the ranges in the header: 11, 14 and 17 are the second, fifth and eighth of
    /// 10-18.
    /// </summary>
    ERWAN_MAJIANG = 11,
    WUWAN_MAJIANG = 14,
    BAWAN_MAJIANG = 17,
    ERTONG_MAJIANG = 22,
    WUTONG_MAJIANG = 25,
    BATONG_MAJIANG = 28,
    ERTIAO_MAJIANG = 33,
    WUTIAO_MAJIANG = 36,
    BATIAO_MAJIANG = 39,
}
