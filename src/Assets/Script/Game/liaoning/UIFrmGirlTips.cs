/*
 * Picks the picture by sprite name, girl plus type, so type 2 gives girl2. It hides the cancel
 * button unless btnNum exceeds 1; both buttons just hide the box.
 */
using UnityEngine;

/// <summary>
/// 美女提示框：type 选美女的图，btnNum 为按钮个数（1=确定，2=确定和取消）
/// </summary>
public class UIFrmGirlTips : UIFrmBase
{
    [SerializeField]
    UILabel lbMsg = null;
    [SerializeField]
    UISprite spGirl = null;
    [SerializeField]
    GameObject[] btnArr = null;//0确定，1取消

    public void Show(int type, string msg)
    {
        Show(type, msg, 1);
    }

    public void Show(int type, string msg, int btnNum)
    {
        spGirl.spriteName = "girl" + type;
        lbMsg.text = msg;
        btnArr[1].SetActive(btnNum > 1);
        Show();
    }

    public void sm_ok_click()
    {
        Hide();
    }

    public void sm_cancel_click()
    {
        Hide();
    }
}
