using UnityEngine;

/// <summary>
/// VIP 棋牌室的活动详情, show(null) 隐藏
/// </summary>
public class HDTip : MonoBehaviour
{
    [SerializeField]
    UILabel lbname;
    [SerializeField]
    UILabel lbnick;
    [SerializeField]
    UILabel lbdis;

    public void show(MyLBSFrind val)
    {
        gameObject.SetActive(val != null);
        if (val != null)
        {
            lbname.text = val.ActName;
            lbnick.text = val.nick;
            lbdis.text = (long)val.distance + ConstString.Constring.strMi;
        }
    }
}
