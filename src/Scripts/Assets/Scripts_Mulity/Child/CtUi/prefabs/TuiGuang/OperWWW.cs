/*
 * Web client for friends, chat and gifts. Forms start from MyForm with oper, uid and password
 * hash, FriendForm adds the friend's uid, and each request runs as a coroutine through
 * GameWWW.LyxWWW. List calls go through GetList, which unwraps the arr8 array and hands the
 * callback null on any parse failure. Chat replies and gift results leave through the two events
 * rather than callbacks. friendOper has one special case: oper 10 with msg "0" is a list fetch,
 * and KeepFriendMsgs merges its result into the chat log on disk.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using LitJson;

public delegate void MyChatOper(string jsontext, int oper, string fuid, string sms);
/// <summary>
/// 好友/聊天/礼物的 web 操作, 结果以事件返回
/// </summary>
public class OperWWW : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so the last instance to wake is the one used.
    /// </summary>
    public static OperWWW Self;
    /// <summary>
    /// 房间广告图片名, [3] 为牌桌广告, "false" 表示不加载
    /// </summary>
    public static string[] Room_AdName = new string[] { "false", "false", "false", "gamead.png" };
    public event MyGetGiftOper event_mygetgiftoper;
    public event MyChatOper event_mychatoper;

    /// <summary>
    /// Reply wrapper for list requests; only arr8 carries rows, while result and msg come from
    /// BaseJsonObj.
    /// </summary>
    class ListJson<T> : BaseJsonObj
    {
        public List<T> arr8;
    }

    void Awake()
    {
        Self = this;
    }

    public string showTimestr(string unixTime, int type)
    {
        // The epoch is treated as UTC and shifted to the device zone, and unixTime must parse as
        // long. Example: in a UTC+8 zone, "3600" shows as 01-01 09:00.
        DateTime startTime = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1));
        return startTime.AddSeconds(long.Parse(unixTime)).ToString("MM-dd HH:mm");
    }

    public int ConvertDateTimeInt(DateTime time)
    {
        return MyChatItem.ConvertDateTimeInt(time);
    }

    /// <summary>
    /// 带上自己 uid 的表单
    /// </summary>
    public WWWForm MyForm(int oper)
    {
        // Seat 0 of Desk.Players is taken as the local player, so it must be filled before any
        // request is built.
        Player p = Desk.Players[0];
        WWWForm form = new WWWForm();
        form.AddField("oper", oper);
        form.AddField("uid", p.Uid);
        form.AddField("pwd", p.pwdMd5 ?? string.Empty);
        return form;
    }

    /// <summary>
    /// 好友操作: 2 加好友 3 删除好友 5 聊天 6 查玩家 10 发消息 (msg "0": 打开聊天, 返回好友的未读消息); 结果由 event_mychatoper 返回
    /// </summary>
    public void friendOper(int oper, string fuid, string msg, bool noUse)
    {
        WWWForm form = FriendForm(oper, fuid);
        form.AddField("msg", msg);
        // This pair is a fetch, not a send: KeepFriendMsgs saves the unread list and no chat event
        // fires.
        if (oper == 10 && msg == "0")
        {
            GetList<smstotime>(GameConfig.URL_Friend, form, list => KeepFriendMsgs(fuid, list));
            return;
        }
        StartCoroutine(GameWWW.LyxWWW(GameConfig.URL_Friend, form, 1, 10, 0, (result, btime, etime, delaytime, www, arg) =>
        {
            // Listeners get the raw reply text together with the request's own oper, fuid and msg,
            // so they can tell replies apart.
            if (event_mychatoper != null)
                event_mychatoper(www.text, oper, fuid, msg);
        }, null));
    }

    /// <summary>
    /// 打开聊天时返回好友的未读消息 (新的在前): 存入本地聊天记录的前面 (ToOrRecive 为空: 好友发来的), 聊天打开着就重新显示
    /// </summary>
    void KeepFriendMsgs(string fuid, List<smstotime> msgs)
    {
        // A null list from a failed request, or an empty one, leaves the file untouched.
        if (msgs == null || msgs.Count == 0)
            return;
        // One log file per friend, kept under a folder named after the local uid.
        string txtPath = GameConfig.GameDataPath + Desk.Players[0].Uid + "//" + fuid;
        // An existing log is loaded so the new messages go in front of the old ones; otherwise a
        // fresh Smsdetail is started.
        Smsdetail info = File.Exists(txtPath) ? JsonMapper.ToObject<Smsdetail>(File.ReadAllText(txtPath)) : new Smsdetail();
        info.fuid = fuid;
        // Server order is kept, so the newest message ends up first. Example: log [c] with
        // incoming [e, d] becomes [e, d, c].
        info.msgs.InsertRange(0, msgs);
        // The uid folder is created before writing; this does nothing if it already exists.
        Directory.CreateDirectory(GameConfig.GameDataPath + Desk.Players[0].Uid);
        File.WriteAllText(txtPath, JsonMapper.ToJson(info));
        // The chat view is redrawn only while it is showing.
        if (ChatTip.Self.gameObject.activeSelf)
            CtrlTips.Self.ShowMsg();
    }

    /// <summary>
    /// 列表请求, 回调 arr8 的行, 请求失败为 null
    /// </summary>
    public void GetList<T>(string url, WWWForm form, Action<List<T>> callback)
    {
        StartCoroutine(GameWWW.LyxWWW(url, form, 3, 10, 0, (result, btime, etime, delaytime, www, arg) =>
        {
            List<T> list = null;
            try
            {
                // A parse exception leaves list null, and so does a reply without arr8, since the
                // field then keeps its default.
                list = JsonMapper.ToObject<ListJson<T>>(www.text).arr8;
            }
            catch (Exception)
            {
            }
            // The callback runs even on failure, so every caller must accept null.
            callback(list);
        }, null));
    }

    WWWForm FriendForm(int oper, string fuid)
    {
        WWWForm form = MyForm(oper);
        form.AddField("fuid", fuid);
        return form;
    }

    /// <summary>
    /// 好友列表, msg 为好友未读的最后一条消息
    /// </summary>
    public void GetFriendList(Action<List<MyFriendStore>> callback)
    {
        // Oper 20 with an empty fuid; the mail and sent-gift lists use the same form with opers 21
        // and 22.
        GetList(GameConfig.URL_Friend, FriendForm(20, string.Empty), callback);
    }

    /// <summary>
    /// 邮件: 收到的消息, 新的在前, time 为显示时间
    /// </summary>
    public void GetMailList(Action<List<MyFriendStore>> callback)
    {
        GetList<MyFriendStore>(GameConfig.URL_Friend, FriendForm(21, string.Empty), list =>
        {
            // Each time field is overwritten in place with its formatted text, so the raw seconds
            // are gone afterwards.
            if (list != null)
                foreach (MyFriendStore m in list)
                    m.time = showTimestr(m.time, 0);
            callback(list);
        });
    }

    /// <summary>
    /// 邮件: 自己送出的礼物
    /// </summary>
    public void GetSendGiftList(Action<List<SendListItem>> callback)
    {
        GetList(GameConfig.URL_Friend, FriendForm(22, string.Empty), callback);
    }

    /// <summary>
    /// 玩家收到的礼物, 由 event_mygetgiftoper (eventid 2, ret 1 成功) 返回
    /// </summary>
    public void GetGiftRec(string fuid)
    {
        GetList<giftrec>(GameConfig.URL_Friend, FriendForm(23, fuid), list =>
        {
            if (event_mygetgiftoper != null)
                event_mygetgiftoper(2, list != null ? 1 : 0, string.Empty, list ?? new List<giftrec>());
        });
    }

    /// <summary>
    /// 送背包里的礼物
    /// </summary>
    public void get_send_giftOper(int oper, ItemSrc item, string fuid, string nick)
    {
        WWWForm form = FriendForm(oper, fuid);
        form.AddField("nick", nick);
        form.AddField("toolid", item.Srcid);
        SendGift(oper, form);
    }

    /// <summary>
    /// 买了直接送
    /// </summary>
    public void Send_HiddenGift(int oper, ShopItem item, string fuid, string nick)
    {
        WWWForm form = FriendForm(oper, fuid);
        form.AddField("nick", nick);
        // buy 1 and the price fields are what set this request apart from get_send_giftOper.
        form.AddField("buy", 1);
        form.AddField("toolid", item.Srcid);
        form.AddField("cointype", item.CoinType);
        form.AddField("coinval", item.CoinVal.ToString());
        SendGift(oper, form);
    }

    /// <summary>
    /// 送礼结果由 event_mygetgiftoper (eventid 为 oper, ret 1 成功, desc 为服务器的 msg) 返回
    /// </summary>
    void SendGift(int oper, WWWForm form)
    {
        StartCoroutine(GameWWW.LyxWWW(GameConfig.URL_Gift, form, 1, 10, 0, (result, btime, etime, delaytime, www, arg) =>
        {
            BaseJsonObj obj = null;
            try
            {
                obj = JsonMapper.ToObject<BaseJsonObj>(www.text);
            }
            catch (Exception)
            {
            }
            // ret is 1 only when the reply parses with result "0". desc falls back to the
            // transport error text when the reply does not parse, and the gift list argument is
            // always null here.
            if (event_mygetgiftoper != null)
                event_mygetgiftoper(oper, obj != null && obj.result == "0" ? 1 : 0, obj != null ? obj.msg : www.error, null);
        }, null));
    }
}
