/*
 * Runs the lobby's social features from start to end against the game and web servers the program
 * starts. Each test gets a fresh engine, its own temporary data folder and newly started servers,
 * and Dispose stops both servers and removes the folder. A test seeds Program.Web.Store where it
 * needs data, logs in with a server command, sends messages to named scene objects and lets
 * simulated time run so requests and coroutines finish. It then reads label texts and active flags
 * by path and counts the requests recorded in Program.Web.Served.
 */
using System;
using System.IO;
using System.Linq;
using Servers;
using UnityEngine;
using Xunit;

// The social jobs through the example's scene, both server stand-ins running; the player 10001 Zhang logs in.
[Collection("Engine")]
public class LbsJobsTests : IDisposable
{
    /// <summary>
    /// xUnit builds a new instance for each test, so this runs before every test. The data path
    /// ends in a slash because the code joins file names onto it by plain concatenation, as the
    /// chat file check does.
    /// </summary>
    public LbsJobsTests()
    {
        Engine.Reset();
        GameConfig.GameDataPath = Path.Combine(Path.GetTempPath(), "lbstests-" + Guid.NewGuid().ToString("N")) + "/";
        Program.Start(0, 0);
    }

    /// <summary>
    /// xUnit calls this after each test; the location test also calls it itself to restart the
    /// servers on the same data path.
    /// </summary>
    public void Dispose()
    {
        Program.Game.Dispose();
        Program.Web.Dispose();
        if (Directory.Exists(GameConfig.GameDataPath)) Directory.Delete(GameConfig.GameDataPath, true);
    }

    /// <summary>
    /// coin0, coin1 and vip go into the command as its l: and b: values; the s:md5 value comes back
    /// as pwd=md5 in each request checked below.
    /// </summary>
    static void Login(long coin0 = 200000, long coin1 = 50, int vip = 1)
    {
        Program.Command("server 1 1 b:3 i:10001 s:Zhang s:1 s: s:md5 l:" + coin0 + " l:" + coin1 + " l:0 b:" + vip);
    }

    /// <summary>
    /// The default wait of 0.5 s is 15 frames at the engine's 1/30 s step, enough for a click's web
    /// request and the coroutine that handles the answer.
    /// </summary>
    static void Send(string obj, string method, object arg = null, float wait = 0.5f)
    {
        Scene.Find(obj).SendMessage(method, arg);
        Engine.Run(wait);
    }

    /// <summary>
    /// Paths starting with UIFrm are looked up under the frames root and all others under the lobby
    /// scene.
    /// </summary>
    static Transform At(string path) => (path.StartsWith("UIFrm") ? Scene.Frames : Scene.Lbs).transform.Find(path);
    static string Text(string path) => At(path).GetComponent<UILabel>().text;
    /// <summary>
    /// activeInHierarchy, so an object whose parent is hidden counts as hidden.
    /// </summary>
    static bool Shown(string path) => At(path).gameObject.activeInHierarchy;
    static void Input(string path, string value) => At(path).GetComponent<UIInput>().value = value;
    /// <summary>
    /// Counts every served request containing the part, so a short part such as POST /gift matches
    /// every gift post.
    /// </summary>
    static int Served(string part) => Program.Web.Served.Count(s => s.Contains(part));

    const string Friends = "UiFrmNewLBS/MyFriendPanel/friendList/", Tips = "CtrlTips/", Chat = Tips + "ChatTip/ChatList/";

    [Fact]
    public void FriendListThenAFriendsInfoWithTheGiftsReceived()
    {
        Login();
        Send("MyFriendPanel", "Show", 0);
        Assert.Equal(("Li", "女", "有新消息"), (Text(Friends + "friend0/lbnick"), Text(Friends + "friend0/lbsex"), Text(Friends + "friend0/lbdis")));
        Assert.False(Shown(Friends + "friend1"));
        Assert.True(Shown("UiFrmNewLBS/objNewMsg"));

        Send("friend0", "sm_click");
        // Opening a friend's info sends one request carrying the player's id, the password and the
        // friend's id.
        Assert.Equal(1, Served("oper=23&uid=10001&pwd=md5&fuid=10002"));
        Assert.Equal(("Li", "ID:10002", "鲜花x1 Zhang\n"), (Text(Tips + "InfoTip/lbnick"), Text(Tips + "InfoTip/lbuid"), Text(Tips + "InfoTip/lbgift")));
        Assert.True(Shown("UiFrmNewLBS/MyFriendPanel/friendBtns"));
        Assert.False(UiFrmNewLBS.isLock);
    }

    [Fact]
    public void ChatShowsAndPlaysTheFriendsMessagesSendsTextAndVipVoiceSavedAndListedPagesByDragging()
    {
        // t1 to t8 get times from now-99 to now-92 and the voice now-50, so the voice is the
        // newest message and lands in row chat0, with t8 in chat1.
        long now = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
        lock (Program.Web.Store)
        {
            for (int i = 1; i <= 8; i++)
                Program.Web.Store.messages.Add(new WebMessage { from = "10002", to = "10001", text = "t" + i, type = 1, time = now - 100 + i });
            Program.Web.Store.messages.Add(new WebMessage { from = "10002", to = "10001", text = Program.Web.BaseUrl + "file/voice/li.dat", type = 2, time = now - 50 });
            // The voice file is stored zipped, as the client fetches it when the voice is played.
            Program.Web.Store.files["voice/li.dat"] = Zip.ZipDate(new byte[1600]);
        }
        Login(vip: 0);
        Send("MyFriendPanel", "Show", 0);
        Send("friend0", "sm_click");
        Send("CtrlTips", "ShowMsg");
        Assert.Equal(("播放语音", true, "t8"), (Text(Chat + "chat0/SMS0/lbsms0"), Shown(Chat + "chat0/SMS0"), Text(Chat + "chat1/SMS0/lbsms0")));
        Send("chat0", "OnClick");
        Assert.Equal((1, "语音已播放"), (Served("GET /file/voice/li.dat"), Text(Chat + "chat0/SMS0/lbsms0")));
        // With the input still empty, clicking send makes no request.
        Send("ChatTip", "sm_click_SendChat");           // empty: nothing sent
        Assert.Equal(0, Served("oper=5&"));
        Send("ChatTip", "sm_click_yuyin");              // no VIP: the upgrade tip
        Assert.True(Shown(Tips + "ChatTip/shengji"));

        Input(Tips + "ChatTip/myInput", "hello");
        Send("ChatTip", "sm_click_SendChat");
        // The message goes out as one request, checked here and on the next line by two substrings
        // of it.
        Assert.Equal(1, Served("oper=5&uid=10001&pwd=md5&fuid=10002&msg=Zhangυσξ1υσξ0υσξ"));
        Assert.Equal(1, Served("υσξhelloυσξ10001υσξ200000υσξ0υσξ1υσξnull"));
        Assert.Equal(("hello", false), (Text(Chat + "chat0/SMS1/lbsms1"), Shown(Chat + "chat0/SMS0/lbsms0")));   // the side it hides shows nothing
        // The sent text is also saved under the data folder, in a file named by both players' ids.
        Assert.Contains("hello", File.ReadAllText(GameConfig.GameDataPath + "10001//10002"));

        // Sending the login command again with vip 1 changes the current player to a VIP, so the
        // voice button now opens the recorder.
        Login(vip: 1);
        Send("ChatTip", "sm_click_yuyin");
        Assert.True(Shown(Tips + "ChatTip/yuyin"));
        // Two seconds of recording, then a second for the upload and the message that points to
        // it.
        Send("ChatTip", "Begin_RecordSound", null, 2f);
        Send("ChatTip", "End_RecordSound", null, 1f);
        Assert.Equal(1, Served("POST /upload"));
        Assert.Equal(1, Served("υσξ2υσξnull"));
        // The new voice sits in one of the first two rows, so the row is found by its label rather
        // than by a fixed index.
        string voice = "chat" + Enumerable.Range(0, 2).First(i => Text(Chat + "chat" + i + "/SMS1/lbsms1") == "播放语音");
        Send(voice, "OnClick");
        Assert.Equal(1, Served("GET /file/voice/10001_"));
        Assert.Equal("语音已播放", Text(Chat + voice + "/SMS1/lbsms1"));

        // Eight texts, Li's voice, hello and the recorded voice make 11 messages.
        Assert.True(Shown(Chat + "chat7"));             // 11 messages: dragging the list down brings the older ones
        Send("chat0", "OnDrag", new Vector2(0, -170));
        Assert.Equal(("t1", false), (Text(Chat + "chat6/SMS0/lbsms0"), Shown(Chat + "chat7")));

        lock (Program.Web.Store)                        // another friend's chat, with fewer messages, pages from its start
        {
            // Adding the pair to the store's friends makes 10003 the second friend in the list.
            Program.Web.Store.friends.Add(new[] { "10001", "10003" });
            for (int i = 1; i <= 9; i++)
                Program.Web.Store.messages.Add(new WebMessage { from = "10003", to = "10001", text = "w" + i, type = 1, time = now - 20 + i });
        }
        Send("MyFriendPanel", "Show", 0);
        Send("friend1", "sm_click");
        Send("CtrlTips", "ShowMsg");
        Send("chat0", "OnDrag", new Vector2(0, -170));
        Assert.Equal(("w5", "w1", false), (Text(Chat + "chat0/SMS0/lbsms0"), Text(Chat + "chat4/SMS0/lbsms0"), Shown(Chat + "chat5")));
    }

    [Fact]
    public void AddAFriendFoundByIdThenDeleteIt()
    {
        Login();
        Send("CtrlTips", "ShowAddUid");
        Input(Tips + "AddUid/input", "99999");
        Send("AddUid", "sm_click_find");
        // No player has id 99999, so the add button stays hidden.
        Assert.Equal(("没有这个玩家", false), (Text(Tips + "AddUid/lbnick"), Shown(Tips + "AddUid/btnadd")));
        Input(Tips + "AddUid/input", "10003");
        Send("AddUid", "sm_click_find");
        Assert.Equal(("Wang", true), (Text(Tips + "AddUid/lbnick"), Shown(Tips + "AddUid/btnadd")));

        Send("AddUid", "sm_click_add");
        Assert.Equal(("添加好友", "Wang"), (Text(Tips + "Confirm/tip"), Text(Tips + "Confirm/lbnick")));
        Send("Confirm", "sm_click_yes");
        // Adding goes through the confirm box and sends operation 2; deleting below sends
        // operation 3 after ShowConfirm 0.
        Assert.Equal(1, Served("oper=2&uid=10001&pwd=md5&fuid=10003"));
        Assert.Equal("添加好友成功", Text("UIFrmTips/lbMsg"));
        Assert.Equal("Wang", Text(Friends + "friend1/lbnick"));

        Send("friend1", "sm_click");
        Send("CtrlTips", "ShowConfirm", 0);
        Assert.Equal(("删除好友", "Wang"), (Text(Tips + "Confirm/tip"), Text(Tips + "Confirm/lbnick")));
        Send("Confirm", "sm_click_yes");
        Assert.Equal(1, Served("oper=3&uid=10001&pwd=md5&fuid=10003"));
        Assert.Equal("删除好友成功", Text("UIFrmTips/lbMsg"));
        Assert.False(Shown(Friends + "friend1"));
    }

    [Fact]
    public void NearbyPlayersAndQpsPlacesWithDistanceMapPointAndVipName()
    {
        // The location stub reads this setting when the service starts, so the servers are
        // restarted with it set; the request at 862 shows the position was taken before it was
        // cleared.
        Environment.SetEnvironmentVariable("MJ_LOCATION", "123.44,41.805");     // the device stands where the store puts Li
        Dispose();
        Program.Start(0, 0);
        Environment.SetEnvironmentVariable("MJ_LOCATION", null);
        // This test logs in as Li, 10002, so Zhang and Wang appear as the nearby players.
        Program.Command("server 1 1 b:3 i:10002 s:Li s:2 s: s:md5 l:50000 l:0 l:0 b:1");
        Send("MyFriendPanel", "Show", 1);
        const string near = "UiFrmNewLBS/MyFriendPanel/nearList/", qps = "UiFrmNewLBS/MyFriendPanel/qpsList/";
        Assert.Equal(1, Served("oper=4&uid=10002&pwd=md5&x=123.44&y=41.805"));
        // Zhang is 998 m away and Wang 40,000 m, nearest first.
        Assert.Equal(("Zhang", "998米", "Wang", "4万米"), (Text(near + "near0/lbnick"), Text(near + "near0/lbdis"), Text(near + "near1/lbnick"), Text(near + "near1/lbdis")));
        Assert.Equal(("Zhang", "Wang"), (Text("UiFrmNewLBS/MapItems/points0"), Text("UiFrmNewLBS/MapItems/points1")));
        // Zhang's point is placed left of the map's centre.
        Assert.True(At("UiFrmNewLBS/MapItems/points0").localPosition.x < 0);

        Send("MyFriendPanel", "Show", 2);
        Assert.Equal(("Happy room", "VIP", "Qipai 2", ""), (Text(qps + "qps0/lbnick"), Text(qps + "qps0/lbsex"), Text(qps + "qps1/lbnick"), Text(qps + "qps1/lbsex")));
        Send("qps1", "sm_click");
        // Picking the second place shows its tip and the map marker but not the activity tip,
        // which the first place opens.
        Assert.Equal(("Qipai 2", true, false), (Text(Tips + "QPSTip/lbnick"), Shown("UiFrmNewLBS/MapItems/selpos"), Shown(Tips + "HDTip")));
        Send("qps0", "sm_click");
        Assert.Equal(("Happy room", "Qipai 1"), (Text(Tips + "HDTip/lbname"), Text(Tips + "HDTip/lbnick")));
    }

    [Fact]
    public void MailMessagesAndSentGiftsPagedByDragging()
    {
        lock (Program.Web.Store)
            for (int i = 1; i <= 4; i++)
                Program.Web.Store.messages.Add(new WebMessage { from = "10003", to = "10001", text = "m" + i, type = i == 4 ? 2 : 1, time = 1767225600 + i });
        Login();
        Send("MyFriendPanel", "Show", 0);
        Send("CtrlTips", "ShowEmail", 0);
        const string mail = "CtrlTips/Email/msgPage/";
        // Opening the mail clears the lobby's new-message marker.
        Assert.False(Shown("UiFrmNewLBS/objNewMsg"));
        Assert.Equal(("Wang", "[语音]", "m3", "m1"), (Text(mail + "msg0/lbnick"), Text(mail + "msg0/lbmsg"), Text(mail + "msg1/lbmsg"), Text(mail + "msg3/lbmsg")));
        // Dragging with no argument moves to the next page, whose single message is ni hao.
        Send("msg0", "OnDrag");
        Assert.Equal(("ni hao", false), (Text(mail + "msg0/lbmsg"), Shown(mail + "msg1")));
        Send("msg0", "OnClick");
        Assert.Equal(("Li", "ni hao"), (Text(Tips + "MsgTip/lbnick"), Text(Tips + "MsgTip/lbmsg")));
        Input(Tips + "MsgTip/input", "thanks");
        Send("MsgTip", "sm_click_send");
        // Replying sends operation 10 with the typed text.
        Assert.Equal(1, Served("oper=10&uid=10001&pwd=md5&fuid=10002&msg=thanks"));
        Assert.Equal("消息已发送", Text("UIFrmTips/lbMsg"));

        Send("CtrlTips", "ShowEmail", 1);
        Assert.Equal(("鲜花", "送给Li", false), (Text("CtrlTips/Email/giftPage/sendgift0/lbname"), Text("CtrlTips/Email/giftPage/sendgift0/lbmsg"), Shown("CtrlTips/Email/giftPage/sendgift1")));
    }

    [Fact]
    public void GiftFromTheBagElseBuyAndSendElseTheShopOrTheChargeFrame()
    {
        Login(coin1: 0);
        // Sets the player's bag before the gift dialog reads it; slot 5, the flowers, is in the
        // bag.
        Program.Command("server 1 3 b:1 i:4 i:2");
        Send("MyFriendPanel", "Show", 0);
        Send("friend0", "sm_click");
        Send("CtrlTips", "ShowGift");
        Assert.Equal(("Li", "鲜花"), (Text(Tips + "Gift/lbnick"), Text(Tips + "Gift/lbitems5")));
        Send("Gift", "sm_click_gift", 5);                // flowers, in the bag
        Assert.Equal(1, Served("POST /gift oper=5&uid=10001&pwd=md5&fuid=10002&nick=Li&toolid=4"));
        Assert.Equal("礼物已送出", Text("UIFrmTips/lbMsg"));
        // Slot 0 is not in the bag, so it is bought for 100 coins and sent in the same request.
        Send("Gift", "sm_click_gift", 0);                // not in the bag, bought with coins and sent
        Assert.Equal(1, Served("nick=Li&buy=1&toolid=1&cointype=0&coinval=100"));
        Send("Gift", "sm_click_gift", 4);                // sold in the shop
        Assert.True(Shown("UIFrmShopBuyItem"));
        Send("Gift", "sm_click_gift", 6);                // too few coins: the charge frame
        Assert.True(Shown("UIFrmPayOne"));
        // Only slot 5 and slot 0 posted to /gift; the shop and the charge frame send no gift.
        Assert.Equal(2, Served("POST /gift"));
    }

    [Fact]
    public void GodOfWealthCostCoinsShortWorshipAndTooManyTimes()
    {
        // A seeded random source makes the server's draw the same on every run.
        Program.Web.Draws = new System.Random(7);       // a known draw: the first worship does not win
        Login(coin0: 5000);
        Send("UiFrmNewLBS", "sm_click_caishen");
        Assert.Equal("10000金币", Text(Tips + "Caishen/lbcost"));
        Send("Caishen", "btnBai", null, 1.5f);
        // 5000 coins are short of the 10000 cost, so no request is sent.
        Assert.Equal(("金币不足", 0), (Text(Tips + "Caishen/lbnomoeny"), Served("/lbs")));

        Login();
        Send("Caishen", "btnBai", null, 1.5f);
        Assert.Equal(1, Served("POST /lbs oper=3&uid=10001&pwd=md5&cost=10000"));
        Assert.Equal(("很遗憾，没有中奖", "没有中奖"), (Text(Tips + "Caishen/lbZhong"), Text(Tips + "Caishen/lbbingo")));
        // With odds of 1 the next worship always wins.
        Program.Web.Store.caishen.odds = 1;
        Send("Caishen", "btnBai", null, 1.5f);
        Assert.Equal(("恭喜您中奖了！", "50000金币"), (Text(Tips + "Caishen/lbZhong"), Text(Tips + "Caishen/lbbingo")));
        Send("Caishen", "btnBai", null, 1.5f);
        Send("Caishen", "btnBai", null, 1.5f);
        // The four worships after the second login each sent a request; the answer to the fourth
        // is the daily limit message.
        Assert.Equal(4, Served("POST /lbs oper=3"));
        Assert.Equal("今日拜财神次数已用完\n请明天再来", Text(Tips + "Caishen/lbnomoeny"));
    }

    [Fact]
    public void PromotionRadarUpgradeActivitiesQpsVipAndGameInfoOffAndroid()
    {
        Login();
        Send("CtrlTips", "ShowFbHd", 0);
        Assert.True(Shown(Tips + "LbsbtnActivity/pages0"));
        Input(Tips + "LbsbtnActivity/inputMsg", "open table");
        Input(Tips + "LbsbtnActivity/inputTime", "3");
        Send("LbsbtnActivity", "sm_click_fabu");
        Assert.Equal(1, Served("POST /lbs oper=1&uid=10001&pwd=md5&msg=Zhangυσξopen table&failuretime=3"));
        Assert.Equal("推广已发布", Text("UIFrmTips/lbMsg"));

        Send("CtrlTips", "ShowLeidaUpTo1");
        // The radar upgrade shows its second page and hides the activity panel opened before it.
        Assert.Equal((false, true, false), (Shown(Tips + "LeiDaUp/pages0"), Shown(Tips + "LeiDaUp/pages1"), Shown(Tips + "LbsbtnActivity")));
        Send("CtrlTips", "ShowQPSfb", 1);
        Assert.Equal((true, false), (Shown(Tips + "FBQPSVIP/pages1"), Shown(Tips + "LeiDaUp")));

        int served = Program.Web.Served.Length;
        // The stub platform is a desktop player, not Android, so showing game info sends no web
        // request.
        CtrlTips.Self.ShowGameInfo(new gameitem { item = new gameid { id = "2" } });
        Assert.Equal(served, Program.Web.Served.Length);
    }
}
