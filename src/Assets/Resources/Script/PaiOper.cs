//牌的操作, 协议值(4_20/4_21/4_60): OPER_NULL, OPER_BEGIN 最小, 真正的操作都大于 OPER_BEGIN
public enum PaiOper
{
    OPER_NULL = 0,      //普通摸牌
    OPER_BEGIN = 1,     //这条操作忽略
    OPER_CHUPAI = 2,    //出牌
    OPER_CHI_L = 3,     //吃(吃的牌最小)
    OPER_CHI_M = 4,     //吃(吃的牌在中间)
    OPER_CHI_R = 5,     //吃(吃的牌最大)
    OPER_PENG = 6,      //碰
    OPER_MGANG = 7,     //明杠
    OPER_BGANG = 8,     //补杠
    OPER_AGANG = 9,     //暗杠
    OPER_PIZI = 10,     //痞子杠
    OPER_LAIZIG = 11,   //赖子杠
    OPER_BUHUA = 12,    //补花
    OPER_TING = 13,     //听
    OPER_JIABEI = 14,   //加倍
    OPER_HU = 15,       //胡
    OPER_ZHAHU = 16,    //诈胡
    OPER_HAIDILAO = 17, //海底捞
    OPER_GUO = 18,      //过
}
