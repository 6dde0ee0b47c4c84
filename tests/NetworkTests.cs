/*
 * Runs the client's network code against an in-process GameServer. Each test has the server push
 * text messages, then pumps the engine until MessageLogic has decoded them into Player, Room and
 * Desk state or raised its static events, and asserts on the result. A message is written as
 * command, subcommand and typed fields (b:, i:, l:, s:). The constructor resets the engine and the
 * static events, points GameConfig at this server's port, connects, and only then adds the
 * MessageLogic component. The last test runs the other way and reads the decoded lines the server
 * received.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Threading;
using Servers;
using UnityEngine;
using Xunit;

/// <summary>
/// Sharing the "Engine" collection with TableJobsTests keeps xUnit from running these tests in
/// parallel with others that touch the same static Engine, Desk and MessageLogic state.
/// </summary>
[Collection("Engine")]
public class NetworkTests : IDisposable
{
    /// <summary>
    /// xUnit builds a new instance for every test, so each test gets its own server; the port it
    /// actually listens on is read back through server.Port.
    /// </summary>
    readonly GameServer server = new GameServer(0, TextWriter.Null);

    public NetworkTests()
    {
        // Reset comes first so that scene objects left by an earlier test cannot receive this
        // test's messages.
        Engine.Reset();
        // 静态事件: 去掉别的测试留下的订阅
        foreach (FieldInfo f in typeof(MessageLogic).GetFields(BindingFlags.Static | BindingFlags.NonPublic))
            if (typeof(Delegate).IsAssignableFrom(f.FieldType)) f.SetValue(null, null);
        // Index 0 is the local player, as the assertions on Desk.Players[0] show; the second
        // player is given PlayerIndex 1 explicitly.
        Desk.Players = new Player[] { new Player(), new Player { PlayerIndex = 1 } };
        // Must be set before Connect so that the connection reaches this test's server.
        GameConfig.GameServerPort = server.Port;
        MessageManage.Connect();
        // The handler is created after connecting; it only processes what arrives when Pump drives
        // Engine.Step.
        new GameObject("Net").AddComponent<MessageLogic>();
    }

    public void Dispose()
    {
        // The client socket is closed before the server is disposed.
        MessageManage.Socket.Close();
        server.Dispose();
    }

    /// <summary>
    /// Steps the engine with a 2 ms sleep between steps until the condition holds or 3000 ms pass.
    /// The condition is checked once more afterwards, so a timeout fails the test instead of
    /// hanging it.
    /// </summary>
    static void Pump(Func<bool> done)
    {
        Stopwatch sw = Stopwatch.StartNew();
        while (!done() && sw.ElapsedMilliseconds < 3000) { Engine.Step(); Thread.Sleep(2); }
        Assert.True(done());
    }

    [Fact]
    public void Login_rooms_bag_room_and_desk_messages_fill_player_room_and_desk()
    {
        string roomDesc = null; CurrRoomInfo roomInfo = null; int deskType = 0; string deskDesc = null;
        MessageLogic.event_DecodeMsg_2_11 += (ret, opt, info, desc) => { roomInfo = info; roomDesc = desc; };
        MessageLogic.event_Desk += (type, desc) => { deskType = type; deskDesc = desc; };
        // Login fields map in order onto the assertions below: login state 3, uid 1001 (Uid and
        // m_Uid), "Zhang San", "h2", an empty Newhead, "md5", coins 5000 and 7, and VIP level 2.
        server.Send("1 1 b:3 i:1001 s:Zhang San s:h2 s: s:md5 l:5000 l:7 l:9 b:2");
        // The assertions read 100 as the first room's minimum coin, -1 as the second room's state,
        // and 9000 as the minimum of the room at index 1.
        server.Send("1 2 b:2 i:0 b:2 l:100 l:10 i:-1 b:1 l:9000");
        server.Send("1 3 b:2 i:3 i:4 i:4 i:1");
        server.Send("2 11 b:" + (int)GameConfig.ReturnType.RETURN_TYPE_SUCCESS + " b:0 i:1 b:0 i:50 s:ok");
        server.Send("3 2 b:1 b:1 i:1001 s:8888 s:created");
        server.Send("3 3 i:1001 b:1 i:12 b:0 s:Zhang San s:h2 l:5000 l:7 l:9 i:0 b:0");
        server.Send("3 3 i:2002 b:0 i:12 b:20 s:Li s:h5 l:300 l:1 l:2 i:2 b:1");
        // Waits on effects of the last messages sent: the desk event and the Uid set by the second
        // 3 3.
        Pump(() => deskDesc != null && Desk.Players[1].Uid == 2002);

        Player me = Desk.Players[0], other = Desk.Players[1];
        Assert.Equal(3, MessageLogic.m_LoginState);
        Assert.Equal((1001, 1001, "Zhang San", "h2", "", "md5", 5000L, 7L, 2), (me.Uid, me.m_Uid, me.Nick, me.TouX, me.Newhead, me.pwdMd5, me.m_Coin0, me.GetCoin(1), me.VipInfo.VipLevel));
        Assert.Equal(new long[] { 100, 9000 }, new[] { Room.RoomList[0].LimitCoin[0].limitMin, Room.GetRoomTypeByRoomIndex(1).LimitCoin[0].limitMin });
        Assert.Equal(-1, Room.RoomList[1].RoomState);
        Assert.Equal(4, me.Bag.FindItem(3).Count);
        Assert.Equal((1, 50, "ok"), (Room.currRoomInfo.roomIndex, Room.currRoomInfo.diJin, roomDesc));
        // The event hands out the same CurrRoomInfo object that is stored in Room.currRoomInfo.
        Assert.Same(roomInfo, Room.currRoomInfo);
        Assert.Equal((1, "created", (byte)1, 1001, "8888"), (deskType, deskDesc, Desk.DeskType, Desk.Owner, Desk.DeskPwd));
        // The local player 1001 sits at site 1, so site 1 maps to player index 0 and site 0 maps
        // to index 1.
        Assert.Equal((1, 0, 1), (Desk.GetMySiteID(), Desk.GetPlayerIndexBySiteId(1), Desk.GetPlayerIndexBySiteId(0)));
        Assert.Equal(("Li", 20, 300L, 2, 1), (other.Nick, other.State, other.m_Coin0, other.JiabeiNum, other.JinYan));
        Assert.Same(other, Desk.GetPlayerByID(2002));
    }

    [Theory]
    [InlineData(GameDef.INFO_CHANGE_TYPE.OBSERVER, 7)]
    [InlineData(GameDef.INFO_CHANGE_TYPE.DESK_SETID, 1)]
    [InlineData(GameDef.INFO_CHANGE_TYPE.STATE, 20)]
    public void Player_change_sets_its_field_and_raises_the_event(GameDef.INFO_CHANGE_TYPE kind, int val)
    {
        // Sets Uid so that the message's i:2002 finds Desk.Players[1].
        Desk.Players[1].Uid = 2002;
        Player got = null; int gotType = -1;
        MessageLogic.event_DeskPlayerChangeInfo += (p, type) => { got = p; gotType = type; };
        server.Send("3 4 b:" + (byte)kind + " i:2002 i:" + val);
        Pump(() => got != null);
        Assert.Same(Desk.Players[1], got);
        Assert.Equal((byte)kind, gotType);
        // Each change kind writes a different field: OBSERVER goes to Deskid, DESK_SETID to
        // SiteId, and STATE to State.
        int field = kind == GameDef.INFO_CHANGE_TYPE.OBSERVER ? got.Deskid : kind == GameDef.INFO_CHANGE_TYPE.DESK_SETID ? got.SiteId : got.State;
        Assert.Equal(val, field);
    }

    [Fact]
    public void Gift_result_reaches_its_event()
    {
        int[] got = null; string text = null;
        MessageLogic.event_DecodeMsg_2_75 += (a, b, c, d, e, f, g, len, desc) => { got = new[] { a, b, c, d, e, f, g, len }; text = desc; };
        server.Send("2 75 i:3 i:2 i:1 i:1001 i:2002 i:0 i:0 s:{\"x\":1}");
        Pump(() => got != null);
        // The eighth value is the length of the description: {"x":1} has 7 characters.
        Assert.Equal(new[] { 3, 2, 1, 1001, 2002, 0, 0, 7 }, got);
        Assert.Equal("{\"x\":1}", text);
    }

    [Fact]
    public void Horn_message_scrolls_in_uiGameLaba()
    {
        GameObject lbl = new GameObject("txtmsg");
        UILabel label = lbl.AddComponent<UILabel>();
        lbl.AddComponent<TweenPosition>();
        GameObject laba = new GameObject("Laba");
        uiGameLaba ui = laba.AddComponent<uiGameLaba>();
        // txtmsg and backimg are private fields, so they are wired by reflection to components
        // built by hand.
        typeof(uiGameLaba).GetField("txtmsg", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(ui, label);
        typeof(uiGameLaba).GetField("backimg", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(ui, laba.AddComponent<UISprite>());
        // One step lets the new components start before the horn message arrives.
        Engine.Step();
        server.Send("1 4 s:big win at table 3");
        Pump(() => label.text == "big win at table 3");
    }

    [Fact]
    public void Game_message_reaches_GameMsg_handler()
    {
        MessageDate seen = null;
        new GameObject("Game").AddComponent<GameMsg>();
        MessageLogic.event_MessageArrivaled += m => seen = m;
        new GameObject("Table").AddComponent<GameRun>();
        Engine.Step();// GameRun.Start sets GameRun.Self (the rest of its Start needs the table parts)
        Desk.Players[0].SiteId = 1;
        server.Send("4 1 b:0 b:20");
        Pump(() => seen != null);
        Assert.Equal((4, 1), (seen.MessageCmd, seen.MessageSCmd));
        // Players[0] sits at site 1, so the b:0 site in 4 1 resolves to Players[1], which receives
        // state 20.
        Assert.Equal(20, Desk.Players[1].State);
    }

    [Fact]
    public void Sent_messages_arrive_decoded_at_the_server()
    {
        Desk.Players[0].SiteId = 1;
        GameMsg msg = new GameObject("Game").AddComponent<GameMsg>();
        MessageLogic.SendMsg_3_1(2, 0, 0);
        msg.SendMsg_4_21(PaiOper.OPER_CHUPAI, 25, 0);
        Assert.NotNull(server.WaitFor(l => l == "3-1 b:2 i:0 i:0"));
        // The leading b:1 is the SiteId set above. The server receives lines in the form "cmd-scmd
        // fields".
        Assert.NotNull(server.WaitFor(l => l == "4-21 b:1 b:" + (byte)PaiOper.OPER_CHUPAI + " b:25 b:0"));
    }
}
