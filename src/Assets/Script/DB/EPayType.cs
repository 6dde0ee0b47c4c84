public enum EPayType
{
    EPT_CHONGZHI = 0,//充值
    EPT_GAME = 3,//牌桌快充
}
