using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 选礼物送给好友: 道具表里的礼物, 选中交给 CtrlTips
/// </summary>
public class Gift : MonoBehaviour
{
    [SerializeField]
    UILabel lbnick;
    [SerializeField]
    UILabel[] lbitems;
    bool isList = false;

    void Awake()
    {
        // Subscribed in Awake, so results still arrive while the panel is hidden.
        OperWWW.Self.event_mygetgiftoper += Self_event_mygetgiftoper;
    }

    public void Show(bool fromList, string nick)
    {
        gameObject.SetActive(true);
        isList = fromList;
        lbnick.text = nick;
        List<ItemSrc> items = GameConfig.SrcItemList.SrcList;
        for (int i = 0; i < lbitems.Length; i++)
        {
            // Slots past the item list are blanked, so slot i always matches SrcList[i].
            lbitems[i].text = i < items.Count ? items[i].Name : string.Empty;
        }
    }

    /// <summary>
    /// 选了第 idx 个礼物
    /// </summary>
    public void sm_click_gift(int idx)
    {
        // A click on a blank slot (idx past the list) does nothing.
        if (idx >= GameConfig.SrcItemList.SrcList.Count)
            return;
        ItemSrc val = GameConfig.SrcItemList.SrcList[idx];
        // isList comes from the last Show and picks which send method is used.
        if (isList)
            CtrlTips.Self.SendGift_List(val);
        else
            CtrlTips.Self.SendGift(val);
    }

    //送礼的结果
    void Self_event_mygetgiftoper(int eventid, int ret, string desc, List<giftrec> val)
    {
        // Only event 5 is handled here. Other ids on the shared event are ignored.
        if (eventid == 5)
        {
            UIManage.Self.ShowAllSuccesTips(desc, 3);
        }
    }

    public void close()
    {
        gameObject.SetActive(false);
    }
}
