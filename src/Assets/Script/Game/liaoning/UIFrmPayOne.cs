// 计费服务不在本项目中：充值框只给出充值提示，点支付回答“未支付”，不会完成任何购买。
using UnityEngine;

/// <summary>
/// 快充/充值框
/// </summary>
public class UIFrmPayOne : UIFrmBase
{
    [SerializeField]
    UILabel lbTip = null;
    [SerializeField]
    UILabel lbCoin = null;

    Player player;
    int payType;

    /// <summary>
    /// Keeps the player and pay type for sm_pay_click, which only logs them; the coin label always
    /// shows m_Coin0.
    /// </summary>
    public void Show(Player p, int type, RoomType room)
    {
        player = p;
        payType = type;
        lbCoin.text = p.m_Coin0.ToString();
        if (room == null)
        {
            lbTip.text = "充值金币";
        }
        else
        {
            // With a room, the minimum shown is always LimitCoin[0], the first coin type entry,
            // whatever the current room's coin type is.
            lbTip.text = string.Format("本场最少需要{0}金币", room.LimitCoin[0].limitMin);
        }
        Show();
    }

    public void sm_pay_click()
    {
        Debug.Log(string.Format("pay {0} uid {1}: no billing service, unpaid", payType, player.Uid));
        lbTip.text = "支付未完成";
    }

    public void sm_close_click()
    {
        Hide();
    }
}
