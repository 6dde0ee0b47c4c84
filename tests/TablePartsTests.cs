/*
 * Builds an inactive table object that holds the four tile-array components, a shared tile prefab
 * and two key points per array. It then drives deals, draws, discards, melds and ting locks
 * through their public methods and checks the tile values each array reports. Private PaiArr
 * fields are filled by reflection before the root is activated and Init is called, so every array
 * already has its prefab and layout when it starts. Tile events from the hand are recorded in a
 * list, which shows which tiles react to hover and click. The last theory checks the win way, item
 * counts, fan and score that GameHuRet derives from two masks.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>
/// Shares the Engine collection with WebTests, so xUnit runs them one at a time; both reset static
/// state such as Engine, PaiArr and Desk in their constructors.
/// </summary>
[Collection("Engine")]
public class TablePartsTests
{
    HandsPai hands;
    DachuPai dachu;
    CpgPai cpg;
    BuhuaPai buhua;
    /// <summary>
    /// Hand events in arrival order; the first test shows that hover reports way 1 and click
    /// reports way 0.
    /// </summary>
    List<(Majiang pai, int way)> events = new List<(Majiang, int)>();

    // The table object as a scene would hold it: the tile arrays, EffectHelper and ResHelper, a tile prefab.
    public TablePartsTests()
    {
        // Both resets come first because Engine and PaiArr keep static state, such as
        // CurrDachuPai, that would otherwise carry over from the previous test.
        Engine.Reset();
        PaiArr.SetLaizi(new List<byte>(), new List<byte>());
        var prefab = new GameObject("Majiang");
        prefab.SetActive(false);
        prefab.AddComponent<Majiang>();
        var root = new GameObject("Table");
        // The root stays inactive while its components are added, so Unity does not call Awake on
        // them before the reflected fields below are set.
        root.SetActive(false);
        root.AddComponent<EffectHelper>();
        root.AddComponent<ResHelper>();
        hands = Arr<HandsPai>(root, prefab);
        dachu = Arr<DachuPai>(root, prefab);
        cpg = Arr<CpgPai>(root, prefab);
        buhua = Arr<BuhuaPai>(root, prefab);
        root.SetActive(true);
        // Init runs only after activation and after every field is in place.
        foreach (var init in new System.Action[] { hands.Init, dachu.Init, cpg.Init, buhua.Init }) init();
        hands.eventsHandsPai += (pai, way) => events.Add((pai, way));
        hands.OpenEvents(true);                 // my turn (4-20) opens the hand's events
    }

    /// <summary>
    /// Adds one array component with two child key points named by type plus index, for example
    /// HandsPai0 and HandsPai1; MyTiles finds player 0's tiles through the HandsPai0 parent.
    /// </summary>
    static T Arr<T>(GameObject root, GameObject prefab) where T : PaiArr
    {
        var arr = root.AddComponent<T>();
        var points = new Transform[2];
        for (int p = 0; p < 2; p++)
        {
            points[p] = new GameObject(typeof(T).Name + p).transform;
            points[p].SetParent(root.transform);
        }
        Set(arr, "prefPai", prefab);
        Set(arr, "keyPoint", points);
        Set(arr, "xoffset", new Vector3(1, 0, 0));
        Set(arr, "yoffset", new Vector3(0, 1, 0));
        return arr;
    }

    /// <summary>
    /// Looks the field up on PaiArr itself, because GetField on a derived type does not return
    /// private fields declared in its base class.
    /// </summary>
    static void Set(object o, string field, object value) =>
        typeof(PaiArr).GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(o, value);

    static List<byte> Bytes(params int[] v) => v.Select(x => (byte)x).ToList();

    // My visible hand tiles, left to right.
    Majiang[] MyTiles() => hands.GetComponentsInChildren<Majiang>().Where(m => m.transform.parent.name == "HandsPai0").ToArray();

    /// <summary>
    /// Deals like the table: three rounds of four tiles starting at slots 1, 5 and 9, then slot 13
    /// alone, alternating players, for 13 tiles each; player 1 has no values set, so its tiles read
    /// as zero.
    /// </summary>
    void Deal(List<byte> mine)
    {
        hands.SetPlayerHandsPai(0, mine);
        for (int i = 0; i < 3; i++) { hands.Fapai(0, i * 4 + 1, 4); hands.Fapai(1, i * 4 + 1, 4); }
        hands.Fapai(0, 13);
        hands.Fapai(1, 13);
    }

    [Fact]
    public void HandIsDealtSortedAndDiscardedFrom()
    {
        hands.SetPlayerHandsPai(0, Bytes(29, 1, 21, 22, 23, 25, 25, 7, 3, 24, 26, 27, 28));
        hands.Fapai(0, 1, 4);
        hands.Fapai(0, 5, 4);
        Assert.False(hands.CanChupai);          // 8 tiles in hand but the deal is not over
        hands.Fapai(0, 9, 4);
        hands.Fapai(0, 13);
        hands.Fapai(1, 1, 13);
        Assert.False(hands.CanChupai);          // 13 tiles: not my turn
        // Drawing a 14th tile (5) makes it my turn, so discarding becomes possible.
        hands.Qipai(0, PaiOper.OPER_NULL, 5);
        Assert.True(hands.CanChupai);
        // The drawn tile sits at the end until the hand is sorted.
        Assert.Equal(Bytes(29, 1, 21, 22, 23, 25, 25, 7, 3, 24, 26, 27, 28, 5), MyTiles().Select(m => m.PaiVal).ToList());
        hands.SortHandsPai(0, false);
        Assert.Equal(Bytes(1, 3, 5, 7, 21, 22, 23, 24, 25, 25, 26, 27, 28, 29), MyTiles().Select(m => m.PaiVal).ToList());

        // After sorting, the first tile is the 1, which is discarded below.
        var tile = MyTiles()[0];
        tile.gameObject.SendMessage("OnHover", true);
        tile.gameObject.SendMessage("OnClick");
        Assert.Equal(new[] { (tile, 1), (tile, 0) }, events);
        // Hand and discard pool are updated by separate calls, and the pool's tile becomes
        // CurrDachuPai owned by player 0.
        hands.Chupai(0, 1);
        dachu.Chupai(0, 1);
        Assert.False(hands.CanChupai);
        Assert.DoesNotContain((byte)1, hands.GetPlayerPai(0));
        Assert.Equal((byte)1, PaiArr.CurrDachuPai.PaiVal);
        Assert.Equal((byte)0, PaiArr.CurrDachuPai.Owner);

        hands.OpenEvents(false);                // closed events: clicks do nothing
        MyTiles()[0].gameObject.SendMessage("OnClick");
        Assert.Equal(2, events.Count);
        Assert.Equal(new byte[13], hands.GetPlayerPai(1).Take(13));   // the opponent's tiles are face down
    }

    [Theory]
    [InlineData(PaiOper.OPER_CHI_L, 21, 21, new[] { 21, 22, 23 }, new[] { 1, 2, 3, 4, 5, 6, 7, 21, 25, 25, 27 })]
    [InlineData(PaiOper.OPER_CHI_M, 21, 22, new[] { 21, 22, 23 }, new[] { 1, 2, 3, 4, 5, 6, 7, 22, 25, 25, 27 })]
    [InlineData(PaiOper.OPER_CHI_R, 21, 23, new[] { 21, 22, 23 }, new[] { 1, 2, 3, 4, 5, 6, 7, 23, 25, 25, 27 })]
    [InlineData(PaiOper.OPER_PENG, 25, 25, new[] { 25, 25, 25 }, new[] { 1, 2, 3, 4, 5, 6, 7, 21, 22, 23, 27 })]
    public void MeldIsTakenOutOfTheHand(PaiOper oper, int pai, int discard, int[] meld, int[] left)
    {
        Deal(Bytes(1, 2, 3, 4, 5, 6, 7, 21, 22, 23, 25, 25, 27));
        // Player 1 discards the tile that player 0 then takes.
        dachu.Chupai(1, (byte)discard);
        // pai is the meld's lowest tile. For OPER_CHI_M, pai is 21 and the discard is 22: the meld
        // is 21-22-23, the hand gives up its 21 and 23 and keeps its own 22, so 11 tiles remain.
        hands.HideOperPai(0, oper, (byte)pai);
        cpg.ShowOper(0, oper, (byte)pai);
        dachu.Hide();
        hands.SortHandsPai(0, false);
        Assert.Equal(Bytes(left), hands.GetPlayerPai(0).Take(11));
        Assert.Equal(Bytes(meld), cpg.GetPlayerPai(0).Take(3));
        Assert.True(hands.CanChupai);            // after chi or peng I discard
        Assert.Null(PaiArr.CurrDachuPai);        // the discard left the pool
        // An empty meld area still reports 16 zero slots.
        Assert.Equal(new byte[16], cpg.GetPlayerPai(1));
    }

    [Fact]
    public void AddedKongJoinsThePungAndCanBeRobbed()
    {
        cpg.ShowOper(1, PaiOper.OPER_PENG, 25);
        cpg.ShowOper(1, PaiOper.OPER_CHI_L, 21);
        // The added kong puts the fourth 25 into the pung ahead of the chi, and its tile becomes
        // CurrDachuPai owned by player 1, so another player can rob it.
        cpg.ShowOper(1, PaiOper.OPER_BGANG, 25);
        Assert.Equal(Bytes(25, 25, 25, 25, 21, 22, 23), cpg.GetPlayerPai(1).Take(7));
        Assert.Equal((byte)25, PaiArr.CurrDachuPai.PaiVal);
        Assert.Equal((byte)1, PaiArr.CurrDachuPai.Owner);
    }

    [Fact]
    public void TingLocksTheTilesThatCannotBeDiscarded()
    {
        Deal(Bytes(1, 1, 2, 2, 3, 3, 4, 4, 5, 5, 6, 6, 7));
        hands.Qipai(0, PaiOper.OPER_NULL, 21);
        // The keys 21 and 7 are the only tiles left clickable; clicks reach the events in hand
        // order, so 7 comes before the drawn 21.
        var ting = new PlayerOper(0, PaiOper.OPER_TING, 0) { tingPaiDic = new Dictionary<byte, List<byte>> { { 21, Bytes(7) }, { 7, Bytes(21) } } };
        hands.LockOperPai(ting);
        foreach (var m in MyTiles()) m.gameObject.SendMessage("OnClick");
        Assert.Equal(Bytes(7, 21), events.Select(e => e.pai.PaiVal).ToList());

        events.Clear();
        // UnLockColor is static and frees all 14 tiles again.
        PaiArr.UnLockColor();
        foreach (var m in MyTiles()) m.gameObject.SendMessage("OnClick");
        Assert.Equal(14, events.Count);
    }

    [Fact]
    public void PlayerPaiIsPaddedForTheSettlementSlots()
    {
        Deal(Bytes(1, 2, 3, 4, 5, 6, 7, 21, 22, 23, 25, 25, 27));
        buhua.ShowOper(0, PaiOper.OPER_BUHUA, 46);
        buhua.ShowOper(0, PaiOper.OPER_LAIZIG, 22);
        cpg.ShowOper(0, PaiOper.OPER_AGANG, 29);
        // The hand is padded to 14 slots with a zero, and the meld and buhua areas are padded to
        // 16.
        Assert.Equal(Bytes(1, 2, 3, 4, 5, 6, 7, 21, 22, 23, 25, 25, 27, 0), hands.GetPlayerPai(0));
        Assert.Equal(Bytes(29, 29, 29, 29).Concat(new byte[12]), cpg.GetPlayerPai(0));
        // The buhua area keeps both entries in the order they were shown.
        Assert.Equal(Bytes(46, 22).Concat(new byte[14]), buhua.GetPlayerPai(0));
        Assert.Equal(2, buhua.GetPlayerPai(0).Count(b => b > 0));
    }

    // HTY_PPH is 6 fan, HTY_19KE 0 fan (counted as 1, as uiGameOper.HuInfo does); FIX_ZIMO 2, FIX_GANGKAI and FIX_QIANGGANG 8.
    [Theory]
    [InlineData(SuanfenRet.FIX_DIANPAO, 1, 2, 7)]
    [InlineData(SuanfenRet.FIX_ZIMO, 2, 3, 9)]
    [InlineData(SuanfenRet.FIX_ZIMO | SuanfenRet.FIX_GANGKAI, 3, 4, 17)]
    [InlineData(SuanfenRet.FIX_DIANPAO | SuanfenRet.FIX_QIANGGANG, 5, 3, 15)]
    public void HuResultIsDerivedFromTheMasks(ulong other, int huway, int items, int fan)
    {
        var ret = new GameHuRet { fangjiandijin = 100, caifubeilv = 2, winfan = 6, losecount = 1 };
        // For FIX_ZIMO | FIX_GANGKAI the sum is PPH 6 + 19KE 1 + ZIMO 2 + GANGKAI 8 = 17 over 4
        // names; FIX_DIANPAO adds no name and no fan, giving 7 over 2.
        ret.Init((long)(SuanfenRet.HTY_PPH | SuanfenRet.HTY_19KE), (long)other, 1);
        Assert.Equal(huway, ret.huway);
        Assert.Equal(items, ret.huname.Count);
        Assert.Equal(items, ret.hufanshu.Count);
        Assert.Equal(fan, ret.zongfanshu);
        Assert.Equal(1, ret.daigen);
        Assert.Equal(1200, ret.defen);      // 6 fan x 100 x 2 x 1 loser
    }
}
