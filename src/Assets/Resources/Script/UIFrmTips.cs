/*
 * Shows a message with an optional spinner and hides it by itself once Time.time passes a deadline
 * checked in Update.
 */
using UnityEngine;

/// <summary>
/// 等待提示：time 秒后自己隐藏，time 为 -1 时一直显示直到 Hide
/// </summary>
public class UIFrmTips : UIFrmBase
{
    [SerializeField]
    UILabel lbMsg = null;
    [SerializeField]
    GameObject objWait = null;//等待转圈

    float hideTime = -1f;

    public void Show(string msg)
    {
        Show(msg, -1, true);
    }

    public void Show(string msg, int time, bool wait)
    {
        lbMsg.text = msg;
        objWait.SetActive(wait);
        // Any time of 0 or less means no deadline; time 3 at Time.time 10 hides the tip at 13.
        hideTime = time > 0 ? Time.time + time : -1f;
        Show();
    }

    void Update()
    {
        if (hideTime > 0 && Time.time >= hideTime)
        {
            // The deadline is reset before Hide so the tip is hidden only once.
            hideTime = -1f;
            Hide();
        }
    }
}
