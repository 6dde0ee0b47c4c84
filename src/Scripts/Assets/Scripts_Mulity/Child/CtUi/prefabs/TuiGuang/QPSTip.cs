/*
 * Card room popup: null hides it; otherwise it shows the nick and the distance truncated to whole
 * metres. HDTip builds on show.
 */
using UnityEngine;

/// <summary>
/// 棋牌室详情, show(null) 隐藏
/// </summary>
public class QPSTip : MonoBehaviour
{
    [SerializeField]
    UILabel lbnick;
    [SerializeField]
    UILabel lbdis;

    public virtual void show(MyLBSFrind val)
    {
        gameObject.SetActive(val != null);
        if (val != null)
        {
            lbnick.text = val.nick;
            lbdis.text = (long)val.distance + ConstString.Constring.strMi;
        }
    }
}
