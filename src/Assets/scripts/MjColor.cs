//牌的颜色
public enum MjColor
{
    normal,
    select,
}
