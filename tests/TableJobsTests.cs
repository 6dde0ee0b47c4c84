/*
 * Drives whole table scenarios through Program.Command. "server" lines inject server messages,
 * "send" lines deliver a UI call such as OnClick or sm_Begin_Click to a scene path, and "wait"
 * lines pause for a number of seconds. Setup builds the common state: a login, a room and two
 * seated players, then optionally the deal and the laizi flip. Tests check what the client sent
 * through Program.Game.Received and what the scene shows through Scene.Find. Dispose tears down
 * Program.Game and Program.Web after each test.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using UnityEngine;
using Xunit;

// 牌桌的工作, 都从 example 的场景走: 服务器发的消息, 按钮, 点牌, 等待; 看客户端发了什么, 场景里显示了什么
[Collection("Engine")]
public class TableJobsTests : IDisposable
{
    /// <summary>
    /// Fourteen tiles, because the local player deals. Removing the last 4 characters (" b:5")
    /// gives the 13-tile hand used when the opponent deals.
    /// </summary>
    const string Hand = "b:1 b:1 b:2 b:21 b:22 b:23 b:24 b:25 b:26 b:27 b:27 b:28 b:29 b:5";
    // 第一圈: 我(庄)出 5, 对家摸牌打 3 (我过), 我摸 27: 打 2 能听 1 和 27
    static readonly string[] Round = { "server 4 20 b:0 i:0 b:0 i:83", "send HandsPai0/mj5 OnClick", "server 4 21 b:0 b:2 b:5 b:0",
        "server 4 20 b:1 i:0 b:3 i:82", "server 4 21 b:1 b:2 b:3 b:0", "wait 1", "server 4 20 b:0 i:0 b:27 i:81", "wait 1" };

    // 开始, 登录 (100000 金币, VIP), 进房 (底金 100, 最少 1000), 我坐 0 号, 对家 Li 坐 1 号 (80000 金币);
    // upTo 1: 开局发牌 (我是庄家, 财富倍率 2, 加倍 1 次); 2: 再翻赖子 6
    static void Setup(int upTo = 2, string hand = Hand, int cards = 2)
    {
        foreach (var f in typeof(MessageLogic).GetFields(BindingFlags.Static | BindingFlags.NonPublic))
            if (f.FieldType.IsSubclassOf(typeof(Delegate)))
                f.SetValue(null, null);// 别的测试留下的静态事件
        Desk.Players = new[] { new Player(), new Player { PlayerIndex = 1 } };
        // Clears the in-game flag that an earlier test may have left set.
        MessageLogic.IsInGameing = false;
        Program.Start(0, 0);
        // The cards argument becomes the count of bag item 3; the jiabei test passes 1 and expects
        // currHave "1". The room minimum of 1000 is the figure the pay tip later shows.
        Cmd("server 1 1 b:3 i:10001 s:Zhang s:1 s:null s:pwd l:100000 l:0 l:0 b:1", "server 1 2 b:1 i:0 b:1 l:1000", "server 1 3 b:1 i:3 i:" + cards,
            "server 2 11 b:0 b:0 i:0 b:0 i:100 s:ok", "server 3 3 i:10001 b:0 i:1 b:0 s:Zhang s:1 l:100000 l:0 l:0 i:1 b:0",
            "server 3 3 i:10002 b:1 i:1 b:0 s:Li s:2 l:80000 l:0 l:0 i:1 b:0");
        // The deal includes the click on Begin and state 20 for both seats, so that Setup(1) and
        // Setup(2) start from a running game.
        if (upTo > 0)
            Cmd("server 3 2 b:4 b:0 i:0 s:x s:begin", "send uiMainOper sm_Begin_Click", "server 4 1 b:0 b:20", "server 4 1 b:1 b:20",
                "server 4 12 i:2 b:1", "server 4 10 b:0 b:0 b:3 b:4 b:0 b:0 b:0 b:14 " + hand);
        // The waits let the deal and laizi animations finish, which leaves the table ready for the
        // first draw.
        if (upTo > 1)
            Cmd("wait 8", "server 4 11 b:0 b:7 b:1 b:6 b:0", "wait 5");
    }

    public void Dispose()
    {
        Program.Game.Dispose();
        Program.Web.Dispose();
    }

    /// <summary>
    /// Runs the lines one after another in the given order.
    /// </summary>
    static void Cmd(params string[] lines) { foreach (var l in lines) Program.Command(l); }
    static int Count(string line) => Program.Game.Received.Count(l => l == line);
    /// <summary>
    /// Polls for up to 1000 ms and then requires an exact count. Received holds every line since
    /// Setup, so an extra copy also fails.
    /// </summary>
    static bool Sent(string line, int times = 1)
    {
        for (var sw = Stopwatch.StartNew(); Count(line) < times && sw.ElapsedMilliseconds < 1000;)
            Thread.Sleep(5);
        return Count(line) == times;
    }
    /// <summary>
    /// A path that is missing counts as inactive; Text and Tiles, by contrast, throw on a missing
    /// path.
    /// </summary>
    static bool Active(string name) => Scene.Find(name)?.activeInHierarchy == true;
    static string Text(string name) => Scene.Find(name).GetComponent<UILabel>().text;
    /// <summary>
    /// Joins the PaiVal of each Majiang child in child order, so hidden opponent tiles read as 0.
    /// </summary>
    static string Tiles(string arr) => string.Join(" ", Scene.Find(arr).GetComponentsInChildren<Majiang>().Select(m => m.PaiVal));

    [Fact]
    public void desk_events_show_the_main_operation_bar()
    {
        Setup(0);
        Cmd("server 3 2 b:1 b:1 i:10001 s:8888 s:created");
        // The tip repeats the password "8888" from the desk message.
        Assert.Equal("房间创建成功，房间密码：8888", Text("UIFrmTips/lbMsg"));
        Assert.True(Active("uiMainOper/btnArr5") && !Active("uiMainOper/btnArr0"));
        Cmd("server 2 11 b:0 b:0 i:0 b:0 i:100 s:ok");
        Assert.False(Active("UIFrmTips") || Active("uiMainOper"));
        Cmd("server 3 4 b:3 i:10002 i:20");
        // A STATE change (b:3) to 20 for 10002 shows that seat's ready mark.
        Assert.True(Active("uiUserinfo/objReady1"));
        Cmd("server 3 2 b:4 b:0 i:0 s:x s:begin");
        Assert.True(Active("uiMainOper/btnArr0"));
        Cmd("server 3 2 b:5 b:1 i:10001 s:8888 s:dissolved");
        Assert.False(Active("uiMainOper"));
        Cmd("server 3 2 b:2 b:1 i:10001 s:8888 s:reconnect");
        // A reconnect desk event (type 2) makes the client send 4-1 b:20 without any click.
        Assert.True(Sent("4-1 b:20"));
    }

    [Fact]
    public void start_leave_and_back_to_the_hall_refused_in_a_game()
    {
        Setup(0);
        Cmd("server 3 2 b:4 b:0 i:0 s:x s:begin", "send uiMainOper sm_Begin_Click");
        // Clicking Begin sends 3-1 b:1.
        Assert.True(Sent("3-1 b:1 i:0 i:0"));
        Assert.True(Active("uiGameBegin/userArr0") && !Active("uiMainOper"));
        Cmd("server 4 1 b:0 b:20", "server 4 10 b:0 b:0 b:3 b:4 b:0 b:0 b:0 b:14 " + Hand, "send uiBtnFunction sm_btnBack_click");
        // Back is refused while a game is running, and the table stays visible.
        Assert.Equal("游戏进行中，不能离开", Text("UIFrmGirlTips/lbMsg"));
        Assert.True(Scene.Table.activeSelf);
        Cmd("server 4 100 b:2");
        Assert.True(Active("uiMainOper/btnArr1") && Active("uiMainOper/btnArr2"));
        Cmd("send uiMainOper sm_Leave_Click");
        // A count of 2 includes the 3-1 b:1 already sent at the Begin click.
        Assert.True(Sent("3-1 b:2 i:0 i:0") && Sent("3-1 b:1 i:0 i:0", 2));
        Cmd("send uiBtnFunction sm_btnBack_click");
        Assert.True(Sent("4-1 b:10"));
        Assert.False(Scene.Table.activeSelf);
    }

    [Fact]
    public void deal_begin_view_dice_hands_laizi_and_base_stake()
    {
        Setup(1);
        Cmd("wait 2");
        Assert.Equal("财富第1名", Text("uiGameBegin/pMoneyIndex0"));
        Assert.False(Active("uiGameBegin/pMoneyIndex1"));
        Assert.True(Active("uiGameBegin/uiJiabeiFrm"));
        // The 200 shown is twice the room's stake of 100 set in Setup.
        Assert.Equal("当前底金：200", Text("uiBtnFunction/txtAni"));
        Cmd("wait 5.6");
        Assert.True(Active("ctrSaizi/saizi0") && Active("DeskPai0"));
        Cmd("wait 3");
        // The deal is acknowledged only after the dice are shown.
        Assert.True(Sent("4-10 b:0"));
        Assert.Equal(14, Tiles("HandsPai0").Split(' ').Length);
        // The opponent's 13 tiles are face down and read as 0.
        Assert.Equal(string.Join(" ", Enumerable.Repeat(0, 13)), Tiles("HandsPai1"));
        Assert.Equal("200", Text("uiBtnFunction/txtCurrShow"));
        Cmd("server 4 11 b:0 b:7 b:1 b:6 b:0", "wait 5");
        Assert.True(Sent("4-11 b:0"));
        Assert.True(Active("uiLaizi/mj6"));
        // After the laizi flip the hand is shown in sorted order.
        Assert.Equal("1 1 2 5 21 22 23 24 25 26 27 27 28 29", Tiles("HandsPai0"));
    }

    [Fact]
    public void the_round_starts_also_when_the_opponent_deals()
    {
        Setup(0);
        Cmd("server 3 2 b:4 b:0 i:0 s:x s:begin", "send uiMainOper sm_Begin_Click", "server 4 12 i:2 b:1",
            "server 4 10 b:1 b:1 b:3 b:4 b:0 b:0 b:0 b:13 " + Hand.Substring(0, Hand.Length - 4), "wait 11");
        // The deal is acknowledged even when the opponent deals, and the local player then holds
        // 13 tiles.
        Assert.True(Sent("4-10 b:0"));
        Assert.Equal(13, Tiles("HandsPai0").Split(' ').Length);
    }

    [Fact]
    public void flowers_are_replaced_one_by_one()
    {
        Setup(2, Hand.Replace("b:5", "b:46"));
        Cmd("server 4 13 b:0 b:0 b:0");
        // The client answers the flower prompt by naming its flower, 46.
        Assert.True(Sent("4-13 b:0 b:0 b:46 b:0"));
        Cmd("server 4 13 b:0 b:1 b:46", "server 4 14 b:0 b:23", "wait 1");
        Assert.Equal("46", Tiles("BuhuaPai0"));
        // The replacement 23 takes the place of 46, so the hand now holds 23 twice.
        Assert.Equal("1 1 2 21 22 23 23 24 25 26 27 27 28 29", Tiles("HandsPai0"));
        Assert.True(Sent("4-13 b:0 b:1 b:0 b:0"));
    }

    [Fact]
    public void a_draw_shows_the_self_draw_buttons_and_the_countdown()
    {
        Setup();
        Cmd(Round);
        Assert.True(Active("objBtnArr/btnCTing") && Active("objBtnArr/btnGuo") && !Active("objBtnArr/btnHu"));
        Assert.True(Active("uiDaojishi"));
        // Shows the i:81 from the last draw in Round.
        Assert.Equal("81", Text("deskSeat/lblLeft"));
    }

    [Fact]
    public void clicking_a_tile_discards_it_only_in_turn_and_hover_marks_equal_tiles()
    {
        Setup();
        Cmd("send HandsPai0/mj2 OnClick", "server 4 20 b:0 i:0 b:0 i:83", "send HandsPai0/mj5 OnClick");
        // The first click on mj2 came before this player's turn, so only the discard of 5 was
        // sent.
        Assert.True(Sent("4-21 b:0 b:2 b:5 b:0"));
        Assert.Equal("5", Tiles("DachuPai0"));
        Assert.Equal("1 1 2 21 22 23 24 25 26 27 27 28 29", Tiles("HandsPai0"));
        Cmd("send HandsPai0/mj2 OnClick");
        // Out of turn, a click sends nothing more.
        Assert.Single(Program.Game.Received, l => l.StartsWith("4-21"));
        Cmd("server 4 21 b:1 b:2 b:2 b:0", "wait 1", "send HandsPai0/mj2 OnHover true");
        // Hovering over a hand tile marks equal tiles among the opponent's discards.
        Assert.Contains("DachuPai1/mj2: marked\n", Engine.Dump());
        Cmd("send HandsPai0/mj2 OnHover false");
        Assert.DoesNotContain("DachuPai1/mj2: marked", Engine.Dump());
    }

    [Fact]
    public void an_opponent_discard_offers_chi_peng_or_passes()
    {
        Setup();
        Cmd(Round.Take(6).ToArray());
        // The opponent's 3 offers no action, so the client passes (b:18) on its own.
        Assert.True(Sent("4-21 b:0 b:18 b:0 b:0"));
        Cmd("server 4 20 b:1 i:0 b:3 i:81", "server 4 21 b:1 b:2 b:27 b:0", "wait 1");
        Assert.True(Active("objBtnArr/btnChi") && Active("objBtnArr/btnPeng") && Active("objBtnArr/btnGuo") && !Active("objBtnArr/btnGang"));
        Assert.True(Active("uiDaojishi"));
        // Still one pass: while the chi and peng buttons are up, the client does not auto-pass the
        // 27.
        Assert.True(Sent("4-21 b:0 b:18 b:0 b:0"));
    }

    [Fact]
    public void chi_from_the_selection_row_and_melds_of_both_players()
    {
        Setup();
        Cmd(Round.Take(6).ToArray());
        Cmd("server 4 20 b:1 i:0 b:3 i:81", "server 4 21 b:1 b:2 b:27 b:0", "wait 1", "send uiGameOper sm_chi_click", "wait 9");
        // Three chi choices for 27, shown three tiles each.
        Assert.Equal("25 26 27 26 27 28 27 28 29", Tiles("objSelectShow"));
        Cmd("send objSelectShow/mj25 OnClick");
        Assert.True(Sent("4-21 b:0 b:5 b:25 b:0"));
        Cmd("server 4 21 b:0 b:5 b:25 b:0", "wait 1");
        Assert.Equal("25 26 27", Tiles("CpgPai0"));
        // The 27 that was eaten leaves the opponent's discards, so only 3 remains.
        Assert.Equal("3", Tiles("DachuPai1"));
        Cmd("send HandsPai0/mj2 OnClick", "server 4 21 b:1 b:6 b:2 b:0", "wait 1");
        Assert.Equal("2 2 2", Tiles("CpgPai1"));
        // The opponent's peng of 2 uses two tiles from a 13-tile hand, which leaves 11.
        Assert.Equal(11, Tiles("HandsPai1").Split(' ').Length);
        Cmd("server 4 21 b:1 b:2 b:1 b:0", "wait 1", "send uiGameOper sm_peng_click");
        Assert.True(Sent("4-21 b:0 b:6 b:1 b:0"));
    }

    [Fact]
    public void ting_choosing_the_tile_then_automatic_play()
    {
        Setup();
        Cmd(Round);
        Cmd("send uiGameOper sm_Ting_MouseClick", "send HandsPai0/mj2 OnHover true");
        // With 2 discarded the waits are 1 and 27. The counts 2 and 1 match four copies less the
        // two 1s and three 27s held.
        Assert.Equal("1 27", Tiles("objTingShow"));
        Assert.Equal(new[] { "2", "1" }, new[] { Text("objTingShow/num0"), Text("objTingShow/num1") });
        Cmd("send HandsPai0/mj2 OnClick");
        Assert.True(Sent("4-21 b:0 b:13 b:2 b:0"));
        Cmd("server 4 21 b:0 b:13 b:2 b:0", "server 4 20 b:1 i:0 b:3 i:80", "server 4 21 b:1 b:2 b:4 b:0", "wait 1");
        Assert.True(Active("uiGameOper/objtingArr0"));
        // Once in ting, the client passes the opponent's discards by itself, which makes this the
        // second pass.
        Assert.True(Sent("4-21 b:0 b:18 b:0 b:0", 2));
        Cmd("server 4 20 b:0 i:0 b:5 i:79", "wait 2");
        // In ting, the drawn 5 is discarded automatically, which makes this the second such line.
        Assert.True(Sent("4-21 b:0 b:2 b:5 b:0", 2));
        // The 54 counts are indexed by tile value; 3 at index 22 shows the opponent's hand as 22
        // 22 22.
        Cmd("server 4 21 b:1 b:13 b:4 b:0", "server 4 23 b:1 " + string.Join(" ", Enumerable.Range(0, 54).Select(i => i == 22 ? "i:3" : "i:0")) + " b:0 b:0");
        Assert.True(Active("uiGameOper/objtingArr1"));
        Assert.Equal("22 22 22", Tiles("HandsPai1"));
    }

    [Fact]
    public void hu_asks_the_server_shows_fan_and_coins_then_the_hu_frame()
    {
        Setup();
        Cmd("server 4 20 b:0 i:0 b:0 i:83", "send HandsPai0/mj5 OnClick", "server 4 21 b:0 b:2 b:5 b:0", "server 4 20 b:1 i:0 b:3 i:82",
            "server 4 21 b:1 b:2 b:27 b:0", "wait 1", "send uiGameOper sm_peng_click", "server 4 21 b:0 b:6 b:27 b:0", "wait 1",
            "send HandsPai0/mj2 OnClick", "server 4 21 b:0 b:2 b:2 b:0", "server 4 20 b:1 i:0 b:3 i:81", "server 4 21 b:1 b:2 b:27 b:0", "wait 1");
        // When the opponent discards a tile this player can hu on, the client first queries the
        // server with 4-22.
        Assert.True(Sent("4-22 b:0 b:0"));
        Cmd("server 4 22 b:0 b:0 l:8589934592 l:17592186044416 l:0", "wait 1");
        Assert.Equal(new[] { "400金币", "2番" }, new[] { Text("uiGameOper/lblArr0"), Text("uiGameOper/lblArr1") });
        Assert.True(Active("uiGameOper/huBtn1") && Active("uiGameOper/huBtn2"));
        Cmd("send uiGameOper sm_hu_click");
        Assert.True(Sent("4-21 b:0 b:15 b:27 b:1"));
        Cmd("server 4 21 b:0 b:15 b:27 b:1", "server 4 48 b:0 i:100 i:2 i:0 b:0 b:0 b:0 l:8589934592 l:17592186044416 l:0 i:2 b:1 b:1", "wait 5");
        Assert.Equal(new[] { "平和", "2番", "点炮", "+400" }, new[] { "txtHuname0", "txtHufan0", "txtHuType", "txtDefen" }.Select(n => Text("uiHuPai/" + n)));
        // The same result with its last field b:0 instead of b:1 b:1 shows a score of 0.
        Cmd("server 4 48 b:0 i:100 i:2 i:0 b:0 b:0 b:0 l:8589934592 l:17592186044416 l:0 i:2 b:0", "wait 5");
        Assert.Equal("0", Text("uiHuPai/txtDefen"));
    }

    [Fact]
    public void a_hu_on_a_discard_of_a_tile_already_held_adds_it_to_the_hand()
    {
        Setup();
        Cmd(Round.Take(6).ToArray());
        Cmd("server 4 20 b:1 i:0 b:3 i:81", "server 4 21 b:1 b:2 b:1 b:0", "wait 1", "server 4 21 b:0 b:15 b:1 b:1", "wait 1");
        // The opponent discards 1, already held twice, and the hu adds it to a 13-tile hand,
        // giving 14.
        Assert.Equal(14, Tiles("HandsPai0").Split(' ').Length);
    }

    [Fact]
    public void jiabei_frame_uses_cards_or_opens_the_shop_and_shows_the_multiple()
    {
        Setup(1, Hand, 1);
        Cmd("wait 2");
        Assert.Equal("1", Text("uiJiabeiFrm/currHave"));
        Cmd("send uiJiabeiFrm sm_2_Click");
        Assert.True(Active("UIFrmShopBuyItem"));
        // Opening the shop must not spend a card.
        Assert.DoesNotContain(Program.Game.Received, l => l.StartsWith("2-74"));
        Cmd("send uiJiabeiFrm sm_1_Click", "wait 1");
        // Uses item 3, the bag item that Setup gives, and the frame closes.
        Assert.True(Sent("2-74 i:3 i:1 i:0 i:0 i:0 s:"));
        Assert.False(Active("uiJiabeiFrm"));
        Cmd("server 4 21 b:0 b:14 b:0 b:2", "wait 1");
        // The doubling count comes from the server's 4 21 message, not from the click.
        Assert.Equal("2", Text("uiGameOper/lblJbCi0"));
        Assert.True(Active("uiGameOper/lblJbCi0"));
    }

    [Fact]
    public void settlement_reveal_items_busted_pay_frame_continue_and_zhanji()
    {
        Setup();
        Cmd("server 4 49 b:2 b:0 b:14 b:1 b:2 b:2 b:1 b:5 b:1 b:21 b:1 b:22 b:1 b:23 b:1 b:24 b:1 b:25 b:1 b:26 b:1 b:27 b:2 b:28 b:1 b:29 b:1 " +
            "b:1 b:14 b:3 b:3 b:22 b:3 b:23 b:3 b:24 b:3 b:25 b:2 b:3 b:5 b:6 b:7 b:2 b:0 b:0 b:1 b:0 b:0 b:0");
        Assert.Equal("3 3 3 22 22 22 23 23 23 24 24 24 25 25", Tiles("HandsPai1"));
        Cmd("server 4 50 b:0 b:1 i:100 i:2 i:2 b:0 b:0 b:0 b:1 l:8589934592 l:17592186044416 l:0 b:0 b:0 b:0 b:0 b:2 " +
            "i:0 i:0 l:-99500 l:500 b:0 b:0 b:0 b:0 b:1 b:0 i:1 i:2 l:99500 l:179500 b:0 b:0 b:0 b:0 b:1 b:0", "server 4 100 b:1", "wait 9");
        Assert.Equal(new[] { "平和", "2番", "200", "Li" }, new[] { "objItem0/txt00", "objItem0/txt01", "uiFenFrm/txtDijin", "itemArr0/lbNick" }.Select(Text));
        // Li's score of -99500 marks that player as busted.
        Assert.True(Scene.Find("itemArr0/imgDafei").GetComponent<UISprite>().enabled);
        Assert.Equal("-99500", Text("itemArr0/txtDefen"));
        Cmd("wait 8");
        // After a further 8 s the client sends continue (4-100 b:1) by itself and then shows the
        // pay tip for the room's 1000 minimum.
        Assert.True(Sent("4-100 b:1"));
        Assert.Equal("本场最少需要1000金币", Text("UIFrmPayOne/lbTip"));
        Assert.False(Active("uiFenFrm"));
        Cmd("send uiBtnFunction sm_zhanji_click");
        // The zhanji button reopens the score frame.
        Assert.True(Active("uiFenFrm/btnClose"));
    }

    [Fact]
    public void reconnect_rebuilds_the_table()
    {
        Setup(0);
        Cmd("server 3 2 b:2 b:0 i:0 s:x s:reconnect", "server 4 60 b:2 b:13 b:13 b:1 b:2 b:2 b:1 b:21 b:1 b:22 b:1 b:23 b:1 b:24 b:1 b:25 b:1 b:26 b:1 " +
            "b:27 b:2 b:28 b:1 b:29 b:1 b:3 b:4 b:0 b:0 b:7 b:1 b:6 b:0 b:3 b:2 b:0 b:5 b:0 b:8 b:1 b:2 b:0 b:2 b:1 b:3 b:0 b:2 b:81 b:0 i:2 b:1 b:0 b:0 b:1 b:0 b:0");
        // The reconnect desk event triggers 4-1 b:20, and 4 60 then restores hands, discards,
        // melds, laizi, ting and stake.
        Assert.True(Sent("4-1 b:20"));
        Assert.Equal("1 1 2 21 22 23 24 25 26 27 27 28 29", Tiles("HandsPai0"));
        Assert.Equal(13, Tiles("HandsPai1").Split(' ').Length);
        Assert.Equal(new[] { "5", "3" }, new[] { Tiles("DachuPai0"), Tiles("DachuPai1") });
        Assert.Equal("2 2 2 2", Tiles("CpgPai1"));
        Assert.True(Active("uiLaizi/mj6") && Active("uiGameOper/objtingArr1"));
        Assert.Equal("200", Text("uiBtnFunction/txtCurrShow"));
        // The restored table leaves this player to respond, and the client passes by itself.
        Assert.True(Sent("4-21 b:0 b:18 b:0 b:0"));
    }

    [Fact]
    public void countdowns_close_jiabei_discard_pass_then_auto()
    {
        Setup(1);
        Cmd("wait 2");
        Assert.True(Active("uiJiabeiFrm"));
        Cmd("wait 6");
        // Left alone, the jiabei frame closes after 8 s in total.
        Assert.False(Active("uiJiabeiFrm"));
        Cmd("server 4 11 b:0 b:7 b:1 b:6 b:0", "wait 5", "server 4 20 b:0 i:0 b:0 i:83", "wait 9");
        // When the countdown runs out on this player's turn, the client discards 29 for it.
        Assert.True(Sent("4-21 b:0 b:2 b:29 b:0"));
        Cmd("server 4 20 b:1 i:0 b:3 i:82", "server 4 21 b:1 b:2 b:27 b:0", "wait 9");
        // When the countdown runs out on the opponent's discard, the client passes.
        Assert.True(Sent("4-21 b:0 b:18 b:0 b:0"));
        Assert.True(Active("uiMainOper/btnArr3"));
    }

    [Fact]
    public void gifts_fly_between_players_and_a_horn_card_sets_the_doubling()
    {
        Setup(1);
        Cmd("server 2 75 i:3 i:2 i:1 i:10001 i:10001 i:0 i:0 s:", "wait 7");
        // Item 3 sent to oneself sets the doubling label to "2倍" after the wait.
        Assert.Equal("2倍", Text("uiUserinfo/lbBei0"));
        Cmd("server 2 75 i:4 i:1 i:1 i:10002 i:10001 i:0 i:0 s:");
        Assert.Equal("Li送你鲜花，禁言中", Text("objNoChat/lbNoChat"));
        Assert.True(Active("uiEffObj/userArr1/objArr4"));
        Cmd("wait 1");
        // The gift effect moves on to the next object after one second.
        Assert.True(Active("uiEffObj/userArr1/objArr5"));
        Cmd("server 2 75 i:6 i:1 i:1 i:10001 i:10002 i:0 i:500 s:", "wait 1");
        Assert.True(Active("uiEffObj/userArr0/objArr3"));
        // The last field, 500, appears as the receiver's floating score.
        Assert.Equal("+500", Text("uiEffObj/userArr1/piaofen"));
        Assert.True(Active("uiEffObj/userArr1/piaofen"));
    }

    [Fact]
    public void function_bar_menu_3d_screenshot_quick_charge_and_clock()
    {
        Setup(0);
        var menu = Scene.Find("uiBtnFunction/transOther").transform;
        Cmd("send uiBtnFunction sm_btnFun_click", "wait 1");
        Assert.Equal(new Vector3(-36f, -22.5f, 0), menu.localPosition);
        var camera = Scene.Find("ctrCamera").transform;
        Cmd("send uiBtnFunction sm_3d_click", "wait 1");
        // Each 3D click toggles the camera between the pos3D and pos2D anchors.
        Assert.Equal(Scene.Find("pos3D").transform.position, camera.position);
        Cmd("send uiBtnFunction sm_3d_click", "wait 1");
        Assert.Equal(Scene.Find("pos2D").transform.position, camera.position);
        // The screenshot is deleted first, so the check sees a file written by this click.
        File.Delete(Path.Combine(Application.persistentDataPath, "LiaoningMJ.png"));
        Cmd("send uiBtnFunction sm_pic_click", "wait 1");
        Assert.True(File.Exists(Path.Combine(Application.persistentDataPath, "LiaoningMJ.png")));
        Cmd("send uiBtnFunction sm_kchong_click");
        Assert.Equal("本场最少需要1000金币", Text("UIFrmPayOne/lbTip"));
        Assert.Equal(DateTime.Now.ToString("HH:mm"), Text("uiBtnFunction/timelb"));
    }

    [Fact]
    public void horn_messages_scroll_one_after_another()
    {
        Setup(0);
        Cmd("server 1 4 s:first news", "server 1 4 s:second news");
        // Only the first message shows; the second waits in line.
        Assert.Equal("first news", Text("uiGameLaba/txtmsg"));
        Assert.True(Scene.Find("uiGameLaba/backimg").GetComponent<UISprite>().enabled);
        Cmd("wait 12");
        Assert.Equal("second news", Text("uiGameLaba/txtmsg"));
        Cmd("wait 12");
        // When the queue is empty the label clears and the background is hidden.
        Assert.Equal("", Text("uiGameLaba/txtmsg"));
        Assert.False(Scene.Find("uiGameLaba/backimg").GetComponent<UISprite>().enabled);
    }

    [Fact]
    public void operation_effects_discard_mark_score_float_and_drawn_game()
    {
        Setup();
        Cmd("server 4 20 b:0 i:0 b:0 i:83", "send HandsPai0/mj5 OnClick", "wait 1");
        Assert.True(Active("DachuPai0/mj5/effCurrPai"));
        Cmd("server 4 21 b:1 b:6 b:5 b:0");
        Assert.True(Active("KeyPoint1/effPeng"));
        Cmd("wait 2");
        // Both the peng effect and the discard marker are gone after 2 s.
        Assert.False(Active("KeyPoint1/effPeng") || Active("effCurrPai"));
        Cmd("server 3 3 i:10001 b:0 i:1 b:20 s:Zhang s:1 l:100500 l:0 l:0 i:1 b:0", "server 3 4 b:3 i:10001 i:20");
        // Coins rising from 100000 to 100500 show as +500 once the state change arrives.
        Assert.Equal("+500", Text("uiUserinfo/fenArr0/lbTxt"));
        Cmd("server 4 50 b:2");
        // A 4 50 with b:2 shows the drawn-game effect.
        Assert.Contains("effHuang\n", Engine.Dump());
        Cmd("wait 4");
        // Four seconds later the Begin button is back.
        Assert.True(Active("uiMainOper/btnArr0"));
    }
}
