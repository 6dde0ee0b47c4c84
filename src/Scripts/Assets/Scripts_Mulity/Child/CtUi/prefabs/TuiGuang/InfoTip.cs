/*
 * Info popup shared by friends and nearby people. Both public entry points pass uid, nick and sex
 * to one Show, which also lists the received gifts one per line.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 好友或附近的人的信息, 和他收到的礼物
/// </summary>
public class InfoTip : MonoBehaviour
{
    [SerializeField]
    UILabel lbnick;
    [SerializeField]
    UILabel lbuid;
    [SerializeField]
    UILabel lbsex;
    [SerializeField]
    UILabel lbgift;

    public void Showinfo(MyFriendStore val, List<giftrec> gifts)
    {
        Show(val.uid, val.nick, val.sex, gifts);
    }

    public void ShowLBSinfo(MyLBSFrind val, List<giftrec> gifts)
    {
        Show(val.uid, val.nick, val.sex, gifts);
    }

    void Show(string uid, string nick, int sex, List<giftrec> gifts)
    {
        gameObject.SetActive(true);
        lbnick.text = nick;
        lbuid.text = "ID:" + uid;
        // sex 1 shows strNan; any other value, including 0, shows strNv.
        lbsex.text = sex == 1 ? ConstString.Constring.strNan : ConstString.Constring.strNv;
        string txt = string.Empty;
        // gifts must not be null; an empty list leaves the label blank. Each line is the item
        // name, x, the count, then the sender's nick.
        foreach (giftrec g in gifts)
        {
            txt += GameConfig.SrcItemList.GetSrcItemById(int.Parse(g.toolid)).Name + "x" + g.count + " " + g.nick + "\n";
        }
        lbgift.text = txt;
    }

    public void close()
    {
        gameObject.SetActive(false);
    }
}
