/*
 * Popup for one gift. A null value hides it; otherwise it shows the item name with its count, the
 * sender's nick and the formatted time.
 */
using UnityEngine;

/// <summary>
/// 一个礼物的详情
/// </summary>
public class GiftTip : MonoBehaviour
{
    [SerializeField]
    UILabel lbname;
    [SerializeField]
    UILabel lbnick;
    [SerializeField]
    UILabel lbtime;

    public void Show(GiftList val)
    {
        if (val == null)
        {
            close();
            return;
        }
        gameObject.SetActive(true);
        // toolid must parse as an int. Example: the name Rose with count 3 gives "Rosex3".
        lbname.text = GameConfig.SrcItemList.GetSrcItemById(int.Parse(val.toolid)).Name + "x" + val.count;
        lbnick.text = val.nick;
        // time is Unix seconds, shown as MM-dd HH:mm.
        lbtime.text = OperWWW.Self.showTimestr(val.time, 0);
    }

    public void close()
    {
        gameObject.SetActive(false);
    }
}
