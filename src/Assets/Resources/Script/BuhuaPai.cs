/*
 * Keeps a list of flower and laizi/pizi-gang tile values for each of players 0 and 1 and redraws
 * that player's row through ShowPai after every change. GetPlayerPai returns the list padded to 16
 * slots for the settlement grid.
 */
using System.Collections.Generic;
using UnityEngine;

//补花和赖子/痞子杠的牌, keyPoint[玩家] 是每家的位置
public class BuhuaPai : PaiArr
{
    private const int cnBuhuaMax = 16;  //最多张数(结算界面的格子)
    private List<byte>[] buhua = { new List<byte>(), new List<byte>() };
    private List<Majiang>[] pai = { new List<Majiang>(), new List<Majiang>() };

    public void Init()
    {
        for (byte p = 0; p < 2; p++)
        {
            buhua[p].Clear();
            ShowPai(pai[p], buhua[p], keyPoint[p], 99);
        }
    }

    public void ReConncet(List<byte>[] pailist)
    {
        for (byte p = 0; p < 2; p++)
        {
            // The list is copied, so later additions leave the caller's pailist unchanged.
            buhua[p] = new List<byte>(pailist[p]);
            ShowPai(pai[p], buhua[p], keyPoint[p], 99);
        }
    }

    public void ShowOper(byte player, PaiOper oper, byte val)
    {
        // Values keep their arrival order, and each call adds exactly one at the end.
        buhua[player].Add(val);
        ShowPai(pai[player], buhua[player], keyPoint[player], 99);
    }

    public List<byte> GetPlayerPai(byte player)
    {
        return PadPai(buhua[player], cnBuhuaMax);
    }
}
