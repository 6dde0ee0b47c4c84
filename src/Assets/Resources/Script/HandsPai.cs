/*
 * Keeps both hands as value lists and rebuilds the Majiang row from them on every change through
 * Refresh. The opponent's unknown tiles are zeros, and a hand that is not open is drawn as all
 * zeros. Own tiles dealt at the start wait in fapai and move into the hand a few at a time through
 * Fapai. Clicks on own tiles reach eventsHandsPai only while eventsOpen is set; Init turns it off
 * and ReConncet turns it on. Claims, discards and wins remove or append values by rule, keeping
 * the last drawn tile at the end.
 */
using System.Collections.Generic;
using UnityEngine;

//两个玩家的手牌(0 自己, 1 对家); keyPoint[玩家] 是手牌的位置
public class HandsPai : PaiArr
{
    private const int cnHandMax = 14;   //最多手牌数(结算界面的格子)
    public event MjClick eventsHandsPai;

    private List<byte>[] hands = { new List<byte>(), new List<byte>() };     //手牌的值(对家不知道的是 0)
    private List<Majiang>[] pai = { new List<Majiang>(), new List<Majiang>() };
    private bool[] open = { true, false };  //牌面是否可见
    private List<byte> fapai = new List<byte>();    //还没发到手上的牌(自己)
    private Majiang[] hupai = new Majiang[2];
    private bool eventsOpen = true;

    //轮到玩家出牌: 发完牌, 手里是 3n+2 张
    public bool CanChupai
    {
        // Dealing must be finished and the hand must hold 3n+2 tiles, such as 14 or 11.
        get { return fapai.Count == 0 && hands[0].Count % 3 == 2; }
    }

    public void Init()
    {
        open[1] = false;
        for (byte p = 0; p < 2; p++)
        {
            hands[p].Clear();
            hupai[p] = null;
            Refresh(p);
        }
        fapai.Clear();
        eventsOpen = false;     //轮到玩家(4-20)时打开
    }

    //摆牌: 3n+2 张时最后一张(摸的牌)隔开
    private void Refresh(byte p)
    {
        // A hidden hand is drawn as the same number of zeros, so its face values never reach the
        // display.
        List<byte> vals = open[p] ? hands[p] : new List<byte>(new byte[hands[p].Count]);
        ShowPai(pai[p], vals, keyPoint[p], 99, p == 0 ? (MjClick)Pai_event : null);
        int n = vals.Count;
        // The extra tile of a 3n+2 hand sits at xoffset × (n − 0.5); with 14 tiles it is at 13.5 ×
        // xoffset.
        if (n % 3 == 2) pai[p][n - 1].LocalPos = xoffset * (n - 0.5f);
    }

    private void Pai_event(Majiang val, int way)
    {
        if (eventsOpen && eventsHandsPai != null) eventsHandsPai(val, way);
    }

    public void OpenEvents(bool val)
    {
        eventsOpen = val;
    }

    //开局自己的牌, 发牌时一张张发到手上
    public void SetPlayerHandsPai(byte player, List<byte> paiArr)
    {
        // fapai is a single queue of own tiles, filled from paiArr whichever player is passed; the
        // hand stays empty until Fapai brings tiles in.
        fapai = new List<byte>(paiArr);
        hands[player].Clear();
        Refresh(player);
    }

    //发 count 张
    public void Fapai(byte player, int start, int count)
    {
        for (int i = 0; i < count; i++)
        {
            byte val = 0;
            // Seat 0 takes values from the front of fapai; the opponent, or seat 0 once fapai is
            // empty, gets zeros.
            if (player == 0 && fapai.Count > 0)
            {
                val = fapai[0];
                fapai.RemoveAt(0);
            }
            hands[player].Add(val);
        }
        Refresh(player);
    }

    public void Fapai(byte player, int idx)
    {
        Fapai(player, idx, 1);
    }

    //摆成3D状态
    public void To3DD(byte player)
    {
        Refresh(player);
    }

    public void SetLaiziFlg(byte player)
    {
        Refresh(player);
    }

    //整理手牌: 赖子在前, 其余从小到大
    public void SortHandsPai(byte player, bool ani)
    {
        hands[player].Sort((a, b) => SortKey(a) - SortKey(b));
        Refresh(player);
    }

    private static int SortKey(byte val)
    {
        // Laizi keep their value and all other tiles add 100, so laizi sort first: with laizi 5,
        // [3, 5, 7] becomes [5, 3, 7].
        return laiziArr.Contains(val) ? val : val + 100;
    }

    //摸牌(放在最后)
    public void Qipai(byte player, PaiOper oper, byte pai)
    {
        // The tile is appended at the end, so in a 3n+2 hand it is the separated tile.
        hands[player].Add(pai);
        Refresh(player);
    }

    //出牌
    public void Chupai(byte player, byte pai)
    {
        RemovePai(player, pai, 1);
        Refresh(player);
    }

    //去掉一张牌值 val 的牌, 对家不知道的牌去掉一张 0
    private void RemovePai(byte player, byte val, int count)
    {
        for (int i = 0; i < count; i++)
        {
            // Takes the last tile with a matching value; when there is none, it takes the last
            // zero, which covers the opponent's unknown tiles.
            int idx = hands[player].LastIndexOf(val);
            hands[player].RemoveAt(idx < 0 ? hands[player].LastIndexOf(0) : idx);
        }
    }

    //操作要用到的手里的牌
    private static List<byte> OperPai(PaiOper oper, byte pai)
    {
        switch (oper)
        {
            // pai is the lowest tile of the run: for pai 3, CHI_L needs 4 and 5, CHI_M needs 3 and
            // 5, and CHI_R needs 3 and 4. A pung needs two tiles, an exposed kong three, a
            // concealed kong four, and any other operation one.
            case PaiOper.OPER_CHI_L: return new List<byte> { (byte)(pai + 1), (byte)(pai + 2) };
            case PaiOper.OPER_CHI_M: return new List<byte> { pai, (byte)(pai + 2) };
            case PaiOper.OPER_CHI_R: return new List<byte> { pai, (byte)(pai + 1) };
            case PaiOper.OPER_PENG: return new List<byte> { pai, pai };
            case PaiOper.OPER_MGANG: return new List<byte> { pai, pai, pai };
            case PaiOper.OPER_AGANG: return new List<byte> { pai, pai, pai, pai };
            default: return new List<byte> { pai };
        }
    }

    //吃碰杠补花后手里去掉的牌
    public void HideOperPai(byte player, PaiOper oper, byte pai)
    {
        foreach (byte val in OperPai(oper, pai)) RemovePai(player, val, 1);
        Refresh(player);
    }

    //把操作要用的牌变色
    public void ActiveOperPai(byte pai, PaiOper oper)
    {
        List<Majiang> used = new List<Majiang>();
        foreach (byte val in OperPai(oper, pai))
        {
            // Searches own hand from the end and skips tiles already chosen, so a pung colors two
            // different tiles of the same value.
            for (int i = hands[0].Count - 1; i >= 0; i--)
            {
                if (hands[0][i] == val && !used.Contains(this.pai[0][i]))
                {
                    used.Add(this.pai[0][i]);
                    ChangeColor(this.pai[0][i], MjColor.select);
                    break;
                }
            }
        }
    }

    //听牌: 只有打出能听的牌可以打, 其它的锁住
    public void LockOperPai(PlayerOper oper)
    {
        for (int i = 0; i < hands[0].Count; i++)
        {
            // Any tile whose value is not a key of tingPaiDic is locked.
            if (!oper.tingPaiDic.ContainsKey(hands[0][i])) LockPai(pai[0][i]);
        }
    }

    //听牌状态: 手牌锁住(自动出牌), 取消时解锁
    public void tingpai(byte player, bool val)
    {
        if (val)
        {
            foreach (Majiang mj in pai[player]) LockPai(mj);
        }
        else
        {
            UnLockColor();
        }
    }

    //胡牌: 胡的牌(点炮的加到手上)放在最后并抬起
    public void PlayerHuAni(byte player, byte pai)
    {
        int idx = hands[player].LastIndexOf(pai);
        // A 3n+1 hand, or a hand without the tile, wins on a discard and gets the tile added. A
        // 3n+2 hand moves its tile to the end. For example, 13 tiles winning on 7 become 14 tiles
        // with 7 last.
        if (idx < 0 || hands[player].Count % 3 == 1)
        {
            hands[player].Add(pai);
        }
        else if (hands[player].Count % 3 == 2)
        {
            hands[player].RemoveAt(idx);
            hands[player].Add(pai);
        }
        Refresh(player);
        // The last tile is recorded as the winning tile and raised by yoffset.
        hupai[player] = this.pai[player][hands[player].Count - 1];
        hupai[player].transform.localPosition += yoffset;
    }

    public Majiang GetHupaiLookAt(byte player)
    {
        return hupai[player];
    }

    //结算时镜头看的牌: 胡的牌, 没有胡就看自己手牌中间
    public Majiang GetLookAtPai()
    {
        for (int p = 0; p < 2; p++)
        {
            if (hupai[p] != null) return hupai[p];
        }
        // Falls back to the middle of own hand, at index Count / 2.
        return pai[0][hands[0].Count / 2];
    }

    //倒计时到了自动出的牌: 最后一张(摸的牌)
    public Majiang GetMyHandRandomPai()
    {
        return pai[0][hands[0].Count - 1];
    }

    //倒牌: 1 胡牌的玩家 2 其他玩家 3 全部(荒庄)
    public void PlayDaoPaiAnim(int step)
    {
        for (byte p = 0; p < 2; p++)
        {
            // Step 3 takes both players, step 1 takes those with a winning tile, and step 2 takes
            // those without one.
            if (step == 3 || (step == 1) == (hupai[p] != null))
            {
                open[p] = true;
                Refresh(p);
                for (int i = 0; i < hands[p].Count; i++)
                {
                    // Each tile is rotated to −90 on x over 0.5 seconds.
                    TweenRotation.Begin(pai[p][i].gameObject, 0.5f, Quaternion.Euler(-90, 0, 0));
                }
            }
        }
    }

    //对家的牌转过来: open 时亮出牌面
    public void Setroundtrun(bool turn, bool open)
    {
        this.open[1] = open;
        Refresh(1);
        foreach (Majiang mj in pai[1])
        {
            // When turn is set, each tile is rotated 180 degrees about y.
            mj.transform.localRotation = Quaternion.Euler(0, turn ? 180 : 0, 0);
        }
    }

    //对家手牌
    public void SetLeftPai(List<byte> djpai)
    {
        // The values are shown only while open[1] is set.
        hands[1] = new List<byte>(djpai);
        Refresh(1);
    }

    //最后剩下的手牌, 胡的牌放在最后
    public void SetLeftPai(List<byte>[] handpai, byte hulastpai)
    {
        for (byte p = 0; p < handpai.Length; p++)
        {
            hands[p] = new List<byte>(handpai[p]);
            hands[p].Sort();
            // Remove takes the first copy of hulastpai, and only players with a winning tile have
            // it moved to the end.
            if (hupai[p] != null && hands[p].Remove(hulastpai)) hands[p].Add(hulastpai);
            open[p] = true;
            Refresh(p);
        }
    }

    //对家看得见的牌值 val 的牌
    public void FindPaiChangecol(List<Majiang> found, byte val)
    {
        for (int i = 0; i < hands[1].Count; i++)
        {
            if (pai[1][i].PaiVal == val) found.Add(pai[1][i]);
        }
    }

    //对家手牌每种牌的张数
    public void djtingpai(sbyte[] counts)
    {
        foreach (byte val in hands[1])
        {
            // counts is indexed by tile value, so it needs a slot for the highest value; zeros are
            // skipped.
            if (val > 0) counts[val]++;
        }
    }

    public List<byte> GetPlayerPai(byte player)
    {
        return PadPai(hands[player], cnHandMax);
    }

    //重连: 各家手牌张数, 自己的牌, 自己最后摸的牌
    public void ReConncet(byte[] count, List<byte> mypai, byte lastpai)
    {
        Init();
        eventsOpen = true;      //重连后手牌照旧能点
        hands[0].AddRange(mypai);
        SortHandsPai(0, false);
        // Sorting would bury the last drawn tile, so in a 3n+2 hand it is moved back to the end.
        if (lastpai != 0 && hands[0].Count % 3 == 2 && hands[0].Remove(lastpai)) hands[0].Add(lastpai);
        // The opponent gets count[1] unknown tiles as zeros.
        hands[1].AddRange(new byte[count[1]]);
        Refresh(0);
        Refresh(1);
    }
}
