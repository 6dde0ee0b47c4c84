/*
 * Keeps each player's discards as values and redraws the pile through ShowPai in rows of 10. The
 * newest discard becomes CurrDachuPai, tagged with its owner and marked by EffectHelper. It stays
 * marked until a draw clears it or a claim takes it back out of its owner's pile.
 */
using System.Collections.Generic;
using UnityEngine;

//打出的牌(牌池), keyPoint[玩家] 是每家牌池的位置
public class DachuPai : PaiArr
{
    private const int cnRowNum = 10;    //每行张数
    private List<byte>[] dachu = { new List<byte>(), new List<byte>() };
    private List<Majiang>[] pai = { new List<Majiang>(), new List<Majiang>() };

    public void Init()
    {
        ClearDachu();
        for (byte p = 0; p < 2; p++)
        {
            dachu[p].Clear();
            ShowPai(pai[p], dachu[p], keyPoint[p], cnRowNum);
        }
    }

    //重连: 各家打出的牌, last 最后出牌的玩家(100 没有)
    public void ReConncet(List<byte>[] dapai, byte last)
    {
        Init();
        for (byte p = 0; p < 2; p++)
        {
            dachu[p].AddRange(dapai[p]);
            ShowPai(pai[p], dachu[p], keyPoint[p], cnRowNum);
        }
        // A last value of 2 or higher means no one; otherwise that player's last tile is marked
        // again.
        if (last < 2) SetCurrDachu(pai[last][dachu[last].Count - 1], last);
    }

    public void Chupai(byte player, byte val)
    {
        dachu[player].Add(val);
        ShowPai(pai[player], dachu[player], keyPoint[player], cnRowNum);
        SetCurrDachu(pai[player][dachu[player].Count - 1], player);
    }

    private void SetCurrDachu(Majiang mj, byte player)
    {
        mj.Owner = player;
        CurrDachuPai = mj;
        EffectHelper.Self.ShowCurrDachu(mj.transform);
    }

    //有人摸牌了, 刚打出的牌不能再要
    public void ClearDachu()
    {
        CurrDachuPai = null;
        EffectHelper.Self.HideCurrDachu();
    }

    //刚打出的牌被别人拿走(吃碰杠胡)
    public void Hide()
    {
        Hide(true);
    }

    //takeaway: 刚打出的牌从牌池拿走, 否则只去掉标记
    public void Hide(bool takeaway)
    {
        if (CurrDachuPai != null && takeaway)
        {
            byte p = CurrDachuPai.Owner;
            // Removes the owner's last entry, which is the marked tile, since Chupai marks each
            // tile it appends.
            dachu[p].RemoveAt(dachu[p].Count - 1);
            ShowPai(pai[p], dachu[p], keyPoint[p], cnRowNum);
        }
        ClearDachu();
    }

    public void FindPaiChangecol(byte val)
    {
        for (byte p = 0; p < 2; p++) ChangeColPai(pai[p], dachu[p].Count, val);
    }
}
