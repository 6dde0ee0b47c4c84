using System;
using System.IO;
using System.Linq;
using System.Reflection;
using Servers;
using UnityEngine;
using Xunit;

// The social jobs S1-S8 through the example's scene, both server stand-ins running; the player 10001 Zhang logs in.
[Collection("Engine")]
public class LbsJobsTests : IDisposable
{
    public LbsJobsTests()
    {
        Engine.Reset();
        // The first-commit singletons keep their first instance (set only when null): forget the last test's scene.
        foreach (var t in new[] { typeof(CtrlTips), typeof(ChatTip) })
            t.GetField("self", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        GameConfig.GameDataPath = Path.Combine(Path.GetTempPath(), "lbstests-" + Guid.NewGuid().ToString("N")) + "/";
        Program.Start(0, 0);
    }

    public void Dispose()
    {
        Program.Game.Dispose();
        Program.Web.Dispose();
        if (Directory.Exists(GameConfig.GameDataPath)) Directory.Delete(GameConfig.GameDataPath, true);
    }

    static void Login(long coin0 = 200000, long coin1 = 50, int vip = 1)
    {
        Program.Command("server 1 1 b:3 i:10001 s:Zhang s:1 s: s:md5 l:" + coin0 + " l:" + coin1 + " l:0 b:" + vip);
    }

    static void Send(string obj, string method, object arg = null, float wait = 0.5f)
    {
        Scene.Find(obj).SendMessage(method, arg);
        Engine.Run(wait);
    }

    static Transform At(string path) => (path.StartsWith("UIFrm") ? Scene.Frames : Scene.Lbs).transform.Find(path);
    static string Text(string path) => At(path).GetComponent<UILabel>().text;
    static bool Shown(string path) => At(path).gameObject.activeInHierarchy;
    static void Input(string path, string value) => At(path).GetComponent<UIInput>().value = value;
    static int Served(string part) => Program.Web.Served.Count(s => s.Contains(part));

    const string Friends = "UiFrmNewLBS/MyFriendPanel/friendList/", Tips = "CtrlTips/";

    [Fact]
    public void S1_FriendListThenAFriendsInfoWithTheGiftsReceived()
    {
        Login();
        Send("MyFriendPanel", "Show", 0);
        Assert.Equal(("Li", "女", "有新消息"), (Text(Friends + "friend0/lbnick"), Text(Friends + "friend0/lbsex"), Text(Friends + "friend0/lbdis")));
        Assert.False(Shown(Friends + "friend1"));
        Assert.True(Shown("UiFrmNewLBS/objNewMsg"));

        Send("friend0", "sm_click");
        Assert.Equal(1, Served("oper=23&uid=10001&pwd=md5&fuid=10002"));
        Assert.Equal(("Li", "ID:10002", "鲜花x1 Zhang\n"), (Text(Tips + "InfoTip/lbnick"), Text(Tips + "InfoTip/lbuid"), Text(Tips + "InfoTip/lbgift")));
        Assert.True(Shown("UiFrmNewLBS/MyFriendPanel/friendBtns"));
        Assert.False(UiFrmNewLBS.isLock);
    }

    [Fact]
    public void S2_ChatTextIsSentSavedAndListedVoiceNeedsVipThenIsUploadedSentAndPlayed()
    {
        Login(vip: 0);
        Send("MyFriendPanel", "Show", 0);
        Send("friend0", "sm_click");
        Send("CtrlTips", "ShowMsg");
        Send("ChatTip", "sm_click_SendChat");           // empty: nothing sent
        Assert.Equal(0, Served("oper=5&"));
        Send("ChatTip", "sm_click_yuyin");              // no VIP: the upgrade tip
        Assert.True(Shown(Tips + "ChatTip/shengji"));

        Input(Tips + "ChatTip/myInput", "hello");
        Send("ChatTip", "sm_click_SendChat");
        Assert.Equal(1, Served("oper=5&uid=10001&pwd=md5&fuid=10002&msg=Zhangυσξ1υσξ0υσξ"));
        Assert.Equal(1, Served("υσξhelloυσξ10001υσξ200000υσξ0υσξ1υσξnull"));
        Assert.Equal("hello", Text(Tips + "ChatTip/chat0/lbsms1"));
        Assert.Contains("hello", File.ReadAllText(GameConfig.GameDataPath + "10001//10002"));

        Login(vip: 1);
        Send("ChatTip", "sm_click_yuyin");
        Assert.True(Shown(Tips + "ChatTip/yuyin"));
        Send("ChatTip", "Begin_RecordSound", null, 2f);
        Send("ChatTip", "End_RecordSound", null, 1f);
        Assert.Equal(1, Served("POST /upload"));
        Assert.Equal(1, Served("υσξ2υσξnull"));
        string voice = "chat" + Enumerable.Range(0, 2).First(i => Text(Tips + "ChatTip/chat" + i + "/lbsms1") == "播放语音");
        Send(voice, "OnClick");
        Assert.Equal(1, Served("GET /file/voice/10001_"));
        Assert.Equal("语音已播放", Text(Tips + "ChatTip/" + voice + "/lbsms1"));
    }
}
