/*
 * One action option with its tile; tingPaiDic stays null unless it is set after construction.
 */
using System.Collections.Generic;

//自己可以做的一个操作(MJHelper 算出)
public class PlayerOper
{
    public PaiOper Oper;
    public byte Pai;    //吃的时候是最小的那张
    public Dictionary<byte, List<byte>> tingPaiDic;    //打出的牌 -> 能胡的牌

    public PlayerOper(byte player, PaiOper oper, byte pai)
    {
        Oper = oper;
        Pai = pai;
    }
}
