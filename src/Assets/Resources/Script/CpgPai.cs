/*
 * Records each player's claimed groups as an operation plus one value, and rebuilds the tile list
 * from them on every change. GetVals expands the groups into values, and Refresh draws them
 * through ShowPai and spaces the groups apart. A supplementary kong upgrades the matching pung in
 * place and exposes its added tile as CurrDachuPai. Reconnect replays the stored operations, and
 * concealed kong values can be filled in later.
 */
using System.Collections.Generic;
using UnityEngine;

//吃碰杠的牌, keyPoint[玩家] 是每家的位置
public class CpgPai : PaiArr
{
    private const int cnCpgMax = 16;    //最多张数(结算界面的格子)
    private List<PaiOper>[] opers = { new List<PaiOper>(), new List<PaiOper>() };
    private List<byte>[] opPai = { new List<byte>(), new List<byte>() };    //每组的牌(吃是最小的那张)
    private List<Majiang>[] pai = { new List<Majiang>(), new List<Majiang>() };

    public void Init()
    {
        for (byte p = 0; p < 2; p++)
        {
            opers[p].Clear();
            opPai[p].Clear();
            Refresh(p);
        }
    }

    //每组之间隔开一点
    private void Refresh(byte p)
    {
        ShowPai(pai[p], GetVals(p), keyPoint[p], 99);
        int idx = 0;
        for (int i = 0; i < opers[p].Count; i++)
        {
            // Each tile is shifted by 0.3 xoffset per earlier group: a pung followed by a kong
            // puts tiles at 0, 1, 2 and then 3.3, 4.3, 5.3, 6.3.
            for (int k = 0; k < GroupNum(opers[p][i]); k++, idx++) pai[p][idx].LocalPos = xoffset * (idx + i * 0.3f);
        }
    }

    //吃碰 3 张, 杠 4 张
    private static int GroupNum(PaiOper oper)
    {
        // Every operation ordered at or before OPER_PENG counts three tiles, and every later one
        // counts four.
        return oper <= PaiOper.OPER_PENG ? 3 : 4;
    }

    private List<byte> GetVals(byte p)
    {
        List<byte> vals = new List<byte>();
        for (int i = 0; i < opers[p].Count; i++)
        {
            bool chi = opers[p][i] < PaiOper.OPER_PENG;
            // A chi stores its lowest value and expands to a run, while other groups repeat one
            // value: chi 5 gives 5, 6, 7 and peng 5 gives 5, 5, 5.
            for (int k = 0; k < GroupNum(opers[p][i]); k++) vals.Add((byte)(opPai[p][i] + (chi ? k : 0)));
        }
        return vals;
    }

    //吃碰杠; 补杠加到碰的那组上, 补上的牌可以被抢杠
    public void ShowOper(byte player, PaiOper oper, byte val)
    {
        int idx = -1;
        for (int i = 0; i < opers[player].Count; i++)
        {
            // Finds the last pung of the same value. Only a supplementary kong uses it; any other
            // operation, or a kong with no matching pung, becomes a new group.
            if (opers[player][i] == PaiOper.OPER_PENG && opPai[player][i] == val) idx = i;
        }
        if (oper == PaiOper.OPER_BGANG && idx >= 0)
        {
            opers[player][idx] = oper;
        }
        else
        {
            opers[player].Add(oper);
            opPai[player].Add(val);
            idx = opers[player].Count - 1;
        }
        Refresh(player);
        if (oper == PaiOper.OPER_BGANG)
        {
            int n = 0;
            // n counts the tiles up to and including the changed group, so n − 1 is that group's
            // last tile; upgrading a pung at group 0 gives n = 4 and tile index 3.
            for (int i = 0; i <= idx; i++) n += GroupNum(opers[player][i]);
            CurrDachuPai = pai[player][n - 1];
            CurrDachuPai.Owner = player;
        }
    }

    //重连: 各家的牌和操作
    public void ReConnect(List<byte>[] cpgpai, List<PaiOper>[] cpgOper)
    {
        Init();
        for (byte p = 0; p < 2; p++)
        {
            // cpgOper and cpgpai are paired by index for each player.
            for (int i = 0; i < cpgOper[p].Count; i++) ShowOper(p, cpgOper[p][i], cpgpai[p][i]);
        }
    }

    //对家暗杠的牌(听牌时亮出)
    public void SetLeftPai(List<byte> angang)
    {
        SetAngang(1, angang);
    }

    //最后各家暗杠的牌
    public void SetLeftPai(List<byte>[] angang)
    {
        for (byte p = 0; p < angang.Length; p++) SetAngang(p, angang[p]);
    }

    private void SetAngang(byte p, List<byte> angang)
    {
        int k = 0;
        // Concealed kong groups take the given values in order; values or groups beyond the
        // shorter list are left as they are.
        for (int i = 0; i < opers[p].Count && k < angang.Count; i++)
        {
            if (opers[p][i] == PaiOper.OPER_AGANG) opPai[p][i] = angang[k++];
        }
        Refresh(p);
    }

    //摆成3D状态(结算)
    public void To3D()
    {
        Refresh(0);
        Refresh(1);
    }

    public void FindPaiChangecol(byte val)
    {
        for (byte p = 0; p < 2; p++) ChangeColPai(pai[p], GetVals(p).Count, val);
    }

    public List<byte> GetPlayerPai(byte player)
    {
        return PadPai(GetVals(player), cnCpgMax);
    }
}
