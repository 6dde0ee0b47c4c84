/*
 * Message detail popup. Show remembers the entry for replying, fills the labels and clears the
 * input. Sending posts oper 10 to that entry's uid and closes the popup.
 */
using UnityEngine;

/// <summary>
/// 一条消息的详情, 可以回复 (发消息 oper 10, 结果在 CtrlTips)
/// </summary>
public class MsgTip : MonoBehaviour
{
    [SerializeField]
    UILabel lbnick;
    [SerializeField]
    UILabel lbmsg;
    [SerializeField]
    UILabel lbtime;
    [SerializeField]
    UIInput input;
    MyFriendStore tempval;

    public void Show(MyFriendStore val)
    {
        if (val == null)
        {
            close();
            return;
        }
        gameObject.SetActive(true);
        tempval = val;
        lbnick.text = val.nick;
        // MsgType 2 shows the voice placeholder instead of msg.
        lbmsg.text = val.MsgType == 2 ? ConstString.Constring.strYuYin : val.msg;
        lbtime.text = val.time;
        input.value = string.Empty;
    }

    public void sm_click_send()
    {
        // Empty input sends nothing and keeps the popup open.
        if (input.value != string.Empty)
        {
            // Input of exactly "0" makes friendOper fetch unread messages instead of sending text.
            OperWWW.Self.friendOper(10, tempval.uid, input.value, false);
            close();
        }
    }

    public void close()
    {
        gameObject.SetActive(false);
    }
}
