// The LBS (social) scene of the hall, built as Unity's scene loading would.
using System.Linq;
using UnityEngine;

public static partial class Scene
{
    // UiFrmNewLBS holds the lists (MyFriendPanel, each list page with its rows) and the map; CtrlTips holds every tip it opens.
    public static GameObject BuildLbs()
    {
        Lbs = new GameObject("Lbs");
        Lbs.SetActive(false);
        var frm = Add<UiFrmNewLBS>(Lbs, "UiFrmNewLBS").gameObject;
        var panel = Add<MyFriendPanel>(frm, "MyFriendPanel");
        var lists = new[] { Child(panel.gameObject, "friendList"), Child(panel.gameObject, "nearList"), Child(panel.gameObject, "qpsList") };
        Set(panel, "lists", lists);
        Set(panel, "friendItems", Rows<MyFriendItem>(lists[0], "friend", 4));
        Set(panel, "nearItems", Rows<NearItem>(lists[1], "near", 4));
        Set(panel, "qpsItems", Rows<QpsItem>(lists[2], "qps", 4));
        Add<MapItems>(frm, "MapItems");

        var tips = Add<CtrlTips>(Lbs, "CtrlTips").gameObject;
        foreach (var t in new[] { typeof(InfoTip), typeof(ChatTip), typeof(Confirm), typeof(AddUid), typeof(LeiDaUp), typeof(Gift), typeof(Caishen), typeof(Email),
            typeof(MsgTip), typeof(GiftTip), typeof(QPSTip), typeof(HDTip), typeof(LbsbtnActivity), typeof(FBQPSVIP) })
            Child(tips, t.Name).AddComponent(t);
        var email = tips.transform.FindChild("Email").GetComponent<Email>();
        var pages = new[] { Child(email.gameObject, "msgPage"), Child(email.gameObject, "giftPage") };
        Set(email, "pages", pages);
        Set(email, "msgItems", Rows<MsgItem>(pages[0], "msg", 4));
        Set(email, "giftItems", Rows<SendGiftItem>(pages[1], "sendgift", 4));
        var chat = tips.transform.FindChild("ChatTip").GetComponent<ChatTip>();
        // the chat rows lie on a panel that their drag scrolls up and down
        var list = Add<UIPanel>(chat.gameObject, "ChatList");
        var scroll = list.gameObject.AddComponent<UIScrollView>();
        scroll.movement = UIScrollView.Movement.Vertical;
        Set(chat, "ChatListT", list.transform);
        Set(chat, "ChatListP", list);
        var drags = Rows<UIDragScrollView>(list.gameObject, "chat", 8);
        foreach (var d in drags)
            d.scrollView = scroll;
        Set(chat, "mychatItem", drags.Select(d => d.gameObject.AddComponent<MyChatItem>()).ToArray());
        tips.transform.FindChild("Confirm").gameObject.SetActive(false);
        WireAll(Lbs);
        // a chat row's side holds its label, head and time, so a hidden side shows none of them
        foreach (var row in drags.Select(d => d.transform))
            foreach (var part in new[] { "lbsms", "texturefhead", "lbtime" })
                for (int s = 0; s < 2; s++)
                    row.Find(part + s).SetParent(row.Find("SMS" + s));
        foreach (var p in Lbs.transform.Find("UiFrmNewLBS/MapItems").GetComponentsInChildren<UILabel>(true))
            p.gameObject.SetActive(false);
        return Lbs;
    }

    // List rows, hidden until their list shows them.
    static T[] Rows<T>(GameObject parent, string name, int count) where T : Component
    {
        var rows = new T[count];
        for (int i = 0; i < count; i++)
        {
            rows[i] = Add<T>(parent, name + i);
            rows[i].gameObject.SetActive(false);
        }
        return rows;
    }
}
