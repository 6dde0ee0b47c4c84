// The LBS (social) scene of the hall, built as Unity's scene loading would.
using UnityEngine;

public static partial class Scene
{
    // UiFrmNewLBS holds the lists (MyFriendPanel) and the map; CtrlTips holds every tip it opens.
    public static GameObject BuildLbs()
    {
        Lbs = new GameObject("Lbs");
        Lbs.SetActive(false);
        var frm = Add<UiFrmNewLBS>(Lbs, "UiFrmNewLBS").gameObject;
        Add<MyFriendPanel>(frm, "MyFriendPanel");
        Add<MapItems>(frm, "MapItems");
        var tips = Add<CtrlTips>(Lbs, "CtrlTips").gameObject;
        foreach (var t in new[] { typeof(InfoTip), typeof(ChatTip), typeof(Confirm), typeof(AddUid), typeof(LeiDaUp), typeof(Gift), typeof(Caishen), typeof(Email),
            typeof(MsgTip), typeof(GiftTip), typeof(QPSTip), typeof(HDTip), typeof(LbsbtnActivity), typeof(FBQPSVIP) })
            Child(tips, t.Name).AddComponent(t);
        WireAll(Lbs);
        return Lbs;
    }
}
