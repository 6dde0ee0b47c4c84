/*
 * Window that puts the win text into its label and then opens through the base Show; the OK button
 * hides it.
 */
using UnityEngine;

/// <summary>
/// 拜财神中奖：得到的金币
/// </summary>
public class UIFrmGetCoin : UIFrmBase
{
    [SerializeField]
    UILabel lbCoin = null;

    public void Show(string ret)
    {
        lbCoin.text = ret;
        Show();
    }

    public void sm_ok_click()
    {
        Hide();
    }
}
