/*
 * Tests of the game's UI frames and seat heads, run in the stub engine. BuildFrames resets the
 * engine, builds the frame objects under an inactive root, fills their private fields by
 * reflection, activates the root and sets two players in Desk.Players. The tests then call the
 * frames' methods or send them messages, advance simulated time with Engine.Run, and check active
 * flags, player coins and the label texts listed by Engine.Dump.
 */
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>
/// xUnit runs test classes that share a collection one after another, which these need because
/// Engine, Desk.Players and the frames' Self fields are static state.
/// </summary>
[Collection("Engine")]
public class FramesTests
{
    // 场景：在未激活的根下建对象，用反射填序列化字段，再激活（同 Unity 加载场景）
    static GameObject root;

    /// <summary>
    /// Needs root to be set by BuildFrames first; each call adds a new child object of the root
    /// carrying one component of type T.
    /// </summary>
    static T Add<T>(string name) where T : Component
    {
        GameObject go = new GameObject(name);
        go.transform.SetParent(root.transform);
        return go.AddComponent<T>();
    }

    static UILabel Label(Component parent, string name)
    {
        GameObject go = new GameObject(name);
        go.transform.SetParent(parent.transform);
        return go.AddComponent<UILabel>();
    }

    /// <summary>
    /// Only instance, non-public fields declared on the target's own type are found; an unknown
    /// name gives null and the SetValue call then throws, failing the test.
    /// </summary>
    static void Set(object target, string field, object value)
    {
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
    }

    static UIManage BuildFrames()
    {
        // Reset marks the previous test's objects as destroyed, so they compare equal to null, and
        // drops its coroutines, so nothing carries over between cases.
        Engine.Reset();
        root = new GameObject("Root");
        root.SetActive(false);
        UIManage manage = Add<UIManage>("UIManage");
        UIFrmTips tips = Add<UIFrmTips>("FrmTips");
        Set(tips, "lbMsg", Label(tips, "lbMsg"));
        Set(tips, "objWait", Label(tips, "wait").gameObject);
        UIFrmPayOne pay = Add<UIFrmPayOne>("FrmPayOne");
        Set(pay, "lbTip", Label(pay, "lbTip"));
        Set(pay, "lbCoin", Label(pay, "lbCoin"));
        UIFrmGirlTips girl = Add<UIFrmGirlTips>("FrmGirlTips");
        // UIFrmGetCoin is deliberately left out of this array; GetFrmGivesTheFrameOfItsType
        // expects null for it.
        Set(manage, "frames", new UIFrmBase[] { tips, pay, girl });
        GameObject game = new GameObject("Game");
        game.transform.SetParent(root.transform);
        Set(manage, "objGame", game);
        // The fields are set while the root is inactive, so the scripts find them already filled
        // when activation wakes them.
        root.SetActive(true);
        // Player 0 has 800 coins and player 1 has 5000; the pay and settlement tests work from
        // these numbers.
        Desk.Players = new Player[] { new Player { Uid = 1001, Nick = "Zhang", m_Coin0 = 800 }, new Player { Uid = 1002, Nick = "Li", m_Coin0 = 5000 } };
        return manage;
    }

    [Fact]
    public void GetFrmGivesTheFrameOfItsType()
    {
        UIManage manage = BuildFrames();
        Assert.Same(UIManage.Self, manage);
        Assert.Equal("FrmPayOne", manage.GetFrm<UIFrmPayOne>().name);
        Assert.Equal("FrmTips", manage.GetFrm<UIFrmTips>().name);
        Assert.Equal("FrmGirlTips", manage.GetFrm<UIFrmGirlTips>().name);
        Assert.Null(manage.GetFrm<UIFrmGetCoin>());
    }

    [Fact]
    public void PayFrameNeverReportsAPurchase()
    {
        UIManage manage = BuildFrames();
        UIFrmPayOne pay = manage.GetFrm<UIFrmPayOne>();
        // The room needs at least 1000 coins and player 0 has only 800, so the pay frame shows the
        // shortfall tip.
        RoomType room = new RoomType { LimitCoin = new RoomLimitCoin[] { new RoomLimitCoin { limitMin = 1000 } } };
        pay.Show(Desk.Players[0], (int)EPayType.EPT_GAME, room);
        Assert.Contains("FrmPayOne/lbTip: \"本场最少需要1000金币\"", Engine.Dump());
        pay.gameObject.SendMessage("sm_pay_click");
        // One simulated second, 30 frames, lets any coroutine started by the click run before the
        // coins and the tip are checked.
        Engine.Run(1f);
        Assert.Equal(800, Desk.Players[0].m_Coin0);
        Assert.Contains("FrmPayOne/lbTip: \"支付未完成\"", Engine.Dump());

        // Clicking pay again after ShowChongzhi still leaves the coins at 800 and keeps the frame
        // open.
        manage.ShowChongzhi();
        pay.gameObject.SendMessage("sm_pay_click");
        Assert.Equal(800, Desk.Players[0].m_Coin0);
        Assert.True(pay.gameObject.activeSelf);
    }

    [Theory]
    [InlineData(3, false)]
    [InlineData(-1, true)]
    public void TipHidesAfterItsTime(int time, bool shownAfter)
    {
        UIFrmTips tips = BuildFrames().GetFrm<UIFrmTips>();
        tips.Show("wait", time, true);
        // At 2.5 s both tips are still shown; by 3.5 s the 3-second tip has hidden, while the tip
        // with time -1 stays open.
        Engine.Run(2.5f);
        Assert.True(tips.gameObject.activeSelf);
        Engine.Run(1f);
        Assert.Equal(shownAfter, tips.gameObject.activeSelf);
    }

    [Fact]
    public void CoinChangeAtSettlementFloats()
    {
        BuildFrames();
        // The root is deactivated again so the user-info script and its fields are wired before it
        // wakes.
        root.SetActive(false);
        uiUserinfo info = Add<uiUserinfo>("Userinfo");
        GameObject[] heads = new GameObject[2];
        UILabel[] nicks = new UILabel[2], coins = new UILabel[2], beis = new UILabel[2];
        GameObject[] readys = new GameObject[2];
        uiFenItem[] fens = new uiFenItem[2];
        for (int i = 0; i < 2; i++)
        {
            heads[i] = new GameObject("user" + i);
            heads[i].transform.SetParent(info.transform);
            nicks[i] = Label(heads[i].transform, "lbNick");
            coins[i] = Label(heads[i].transform, "lbCoin");
            readys[i] = Label(heads[i].transform, "ready").gameObject;
            beis[i] = Label(heads[i].transform, "lbBei");
            GameObject fen = new GameObject("fen" + i);
            fen.transform.SetParent(info.transform);
            fens[i] = fen.AddComponent<uiFenItem>();
            Set(fens[i], "lbTxt", Label(fen.transform, "lbTxt"));
        }
        Set(info, "userArr", heads);
        Set(info, "lbNick", nicks);
        Set(info, "lbCoin", coins);
        Set(info, "objReady", readys);
        Set(info, "lbBei", beis);
        Set(info, "fenArr", fens);
        root.SetActive(true);

        uiUserinfo.Self.ShowUserInfo(0);
        uiUserinfo.Self.ShowUserInfo(1);
        Assert.False(fens[0].gameObject.activeSelf);
        // 4-50 结算后的金币，再 G_SuanFenOver 刷新头像
        Desk.Players[0].m_Coin0 = 1300;
        Desk.Players[1].m_Coin0 = 4500;
        uiUserinfo.Self.SetUserInfo(0);
        uiUserinfo.Self.SetUserInfo(1);
        string dump = Engine.Dump();
        Assert.Contains("fen0/lbTxt: \"+500\"", dump);
        Assert.Contains("fen1/lbTxt: \"-500\"", dump);
        Assert.Contains("user0/lbCoin: \"1300\"", dump);
        // After 3.5 s the float has hidden, and a further SetUserInfo with the same coins does not
        // bring it back.
        Engine.Run(3.5f);
        Assert.False(fens[0].gameObject.activeSelf);
        uiUserinfo.Self.SetUserInfo(0);
        Assert.False(fens[0].gameObject.activeSelf);
    }
}
