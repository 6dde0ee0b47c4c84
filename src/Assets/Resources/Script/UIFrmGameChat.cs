/*
 * Shows or hides the table chat's muted banner and sets its text, naming the player who sent
 * flowers when one is given.
 */
using UnityEngine;

/// <summary>
/// 牌桌聊天：禁言状态
/// </summary>
public class UIFrmGameChat : UIFrmBase
{
    public static UIFrmGameChat Self;

    [SerializeField]
    GameObject objNoChat = null;
    [SerializeField]
    UILabel lbNoChat = null;

    void Awake()
    {
        Self = this;
    }

    /// <summary>
    /// 0=可以聊天，1=被禁言（p 为送花禁言的人）
    /// </summary>
    public void NoChat(int type, Player p)
    {
        // Any type other than 1 hides the banner, yet the label text is still set below.
        objNoChat.SetActive(type == 1);
        if (p == null)
        {
            lbNoChat.text = "禁言中";
        }
        else
        {
            lbNoChat.text = p.Nick + "送你鲜花，禁言中";
        }
    }
}
