/*
 * Drives a three-tab list panel for friends, nearby people and card rooms. Show switches tabs,
 * hides both button sets and requests that tab's list from OperWWW or LBSOper. Each callback
 * stores the list, resets its page to 0 and fills the fixed row items through Row, so slots past
 * the end of the list get null. ShowFriendBtns, ShowNearBtns and ShowQPSBtns pass the chosen entry
 * to CtrlTips, and the first two also request that person's received gifts.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 好友/附近的人/棋牌室列表: 每页固定的行, 拖动翻到下一页 (最后一页后回到第一页)
/// </summary>
public class MyFriendPanel : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so it holds whichever instance woke last; other code reaches the panel through
    /// it.
    /// </summary>
    public static MyFriendPanel Self;
    [SerializeField]
    GameObject[] lists;//0 好友 1 附近的人 2 棋牌室
    [SerializeField]
    MyFriendItem[] friendItems;
    [SerializeField]
    NearItem[] nearItems;
    [SerializeField]
    QpsItem[] qpsItems;
    [SerializeField]
    GameObject friendBtns;//聊天 送礼 删除
    [SerializeField]
    GameObject nearBtns;//加好友

    List<MyFriendStore> friends;
    List<MyLBSFrind> nears;
    List<MyLBSFrind> qps;
    /// <summary>
    /// Zero-based page for each tab; it is reset to 0 when that tab's list arrives and advanced
    /// only by the matching Drag method.
    /// </summary>
    int friendPage, nearPage, qpsPage;

    void Awake()
    {
        Self = this;
    }

    public void Show(int idx)
    {
        // The person buttons are hidden before switching, so buttons for an entry from the
        // previous tab do not stay on screen.
        close();
        for (int i = 0; i < lists.Length; i++)
        {
            lists[i].SetActive(i == idx);
        }
        // Index 0 is friends, 1 is nearby people, and any other value falls through to card rooms.
        if (idx == 0)
        {
            // The list may be null when the request fails; Row tolerates that, and the same list
            // is also handed to UiFrmNewLBS.ShowNewMsg.
            OperWWW.Self.GetFriendList(list => { friends = list; friendPage = 0; ShowFriends(); UiFrmNewLBS.Self.ShowNewMsg(list); });
        }
        else if (idx == 1)
        {
            LBSOper.Self.GetNearList(list => { nears = list; nearPage = 0; ShowNears(); });
        }
        else
        {
            LBSOper.Self.GetQPSList(list => { qps = list; qpsPage = 0; ShowQPS(); });
        }
    }

    void ShowFriends()
    {
        for (int i = 0; i < friendItems.Length; i++)
        {
            // Example: with 5 row items on page 2, slot i shows list index 10 + i; indices past
            // the end give null.
            MyFriendStore val = Row(friends, friendPage * friendItems.Length + i);
            friendItems[i].Show(val);
            // showtip runs only for slots that received an entry.
            if (val != null)
                friendItems[i].showtip();
        }
    }

    void ShowNears()
    {
        // Map points are cleared before the rows are redrawn.
        MapItems.Self.Clear();
        for (int i = 0; i < nearItems.Length; i++)
        {
            nearItems[i].Show(Row(nears, nearPage * nearItems.Length + i));
        }
    }

    void ShowQPS()
    {
        MapItems.Self.Clear();
        for (int i = 0; i < qpsItems.Length; i++)
        {
            qpsItems[i].Show(Row(qps, qpsPage * qpsItems.Length + i));
        }
    }

    /// <summary>
    /// 第 i 行, 没有为 null
    /// </summary>
    public static T Row<T>(List<T> list, int i) where T : class
    {
        // A null list or an index at or past Count gives null instead of throwing.
        return list != null && i < list.Count ? list[i] : null;
    }

    /// <summary>
    /// 下一页, 最后一页后回到 0
    /// </summary>
    public static int NextPage<T>(List<T> list, int page, int rows)
    {
        // Example: 12 entries and 5 rows give page 0 to 1 (5 < 12), page 1 to 2 (10 < 12), and
        // page 2 to 0 (15 is not below 12); a null or short list always gives 0.
        return list != null && (page + 1) * rows < list.Count ? page + 1 : 0;
    }

    public void ShowFriendBtns(MyFriendStore val)
    {
        CtrlTips.Self.ShowInfo(val);
        nearBtns.SetActive(false);
        friendBtns.SetActive(true);
        // GetGiftRec sets the LBS lock, and the gift reply is what releases it.
        GetGiftRec(val.uid);
    }

    public void ShowNearBtns(MyLBSFrind val)
    {
        CtrlTips.Self.ShowLBSInfo(val);
        friendBtns.SetActive(false);
        nearBtns.SetActive(true);
        GetGiftRec(val.uid);
    }

    //收到的礼物, 返回时 CtrlTips 显示信息并解锁
    void GetGiftRec(string uid)
    {
        UiFrmNewLBS.isLock = true;
        OperWWW.Self.GetGiftRec(uid);
    }

    /// <summary>
    /// 棋牌室: VIP 的显示活动, 其他的显示棋牌室
    /// </summary>
    public void ShowQPSBtns(MyLBSFrind val)
    {
        if (val.QPSVIP == 0)
            CtrlTips.Self.ShowQPSInfo(val);
        else
            CtrlTips.Self.ShowHDInfo(val);
    }

    /// <summary>
    /// Each drag moves forward exactly one page; there is no way back except wrapping to 0.
    /// </summary>
    public void DragFriend()
    {
        friendPage = NextPage(friends, friendPage, friendItems.Length);
        ShowFriends();
    }

    public void DragNear()
    {
        nearPage = NextPage(nears, nearPage, nearItems.Length);
        ShowNears();
    }

    public void DragQPS()
    {
        qpsPage = NextPage(qps, qpsPage, qpsItems.Length);
        ShowQPS();
    }

    public void close()
    {
        friendBtns.SetActive(false);
        nearBtns.SetActive(false);
    }
}
