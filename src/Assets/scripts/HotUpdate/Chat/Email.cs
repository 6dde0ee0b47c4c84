/*
 * Shows one of two pages, fetches that page's list through OperWWW and fills a fixed set of row
 * items from it. The drag handlers move the page through MyFriendPanel.NextPage and refill the
 * rows. The lists arrive in callbacks, so rows change only when a fetch returns, and each fetch
 * resets its page to 0.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 邮件: 收到的消息和送出的礼物, 每页固定的行, 拖动翻页
/// </summary>
public class Email : MonoBehaviour
{
    [SerializeField]
    GameObject[] pages;//0 消息 1 送出的礼物
    [SerializeField]
    MsgItem[] msgItems;
    [SerializeField]
    SendGiftItem[] giftItems;

    List<MyFriendStore> msgs;
    List<SendListItem> gifts;
    int msgPage, giftPage;

    public void Show(int idx)
    {
        gameObject.SetActive(true);
        for (int i = 0; i < pages.Length; i++)
        {
            pages[i].SetActive(i == idx);
        }
        if (idx == 0)
            OperWWW.Self.GetMailList(list => { msgs = list; msgPage = 0; ShowMsgs(); });
        else
            OperWWW.Self.GetSendGiftList(list => { gifts = list; giftPage = 0; ShowGifts(); });
    }

    void ShowMsgs()
    {
        for (int i = 0; i < msgItems.Length; i++)
        {
            // The row index is page times rows plus i, so page 2 with 5 rows starts at item 10;
            // indexes past the list end are also passed to MyFriendPanel.Row.
            msgItems[i].Show(MyFriendPanel.Row(msgs, msgPage * msgItems.Length + i));
        }
    }

    void ShowGifts()
    {
        for (int i = 0; i < giftItems.Length; i++)
        {
            giftItems[i].Show(MyFriendPanel.Row(gifts, giftPage * giftItems.Length + i));
        }
    }

    public void DragMsg()
    {
        msgPage = MyFriendPanel.NextPage(msgs, msgPage, msgItems.Length);
        ShowMsgs();
    }

    public void DragSendGift()
    {
        giftPage = MyFriendPanel.NextPage(gifts, giftPage, giftItems.Length);
        ShowGifts();
    }

    public void close()
    {
        gameObject.SetActive(false);
    }
}
