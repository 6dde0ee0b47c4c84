using UnityEngine;

/// <summary>
/// VIP 棋牌室的活动详情, show(null) 隐藏
/// </summary>
public class HDTip : QPSTip
{
    [SerializeField]
    UILabel lbname;

    public override void show(MyLBSFrind val)
    {
        base.show(val);
        if (val != null)
        {
            lbname.text = val.ActName;
        }
    }
}
