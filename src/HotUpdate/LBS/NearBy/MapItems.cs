/*
 * Fills map dots for the current location list. Clear hides every dot and the selection marker and
 * resets the fill counter. Each ShowPoint call then converts one entry's coordinates relative to
 * the local player and fills the next free dot, ignoring calls once all dots are used. ShowPos
 * places the single selection marker with its distance in whole metres.
 */
using UnityEngine;

/// <summary>
/// 地图: 列表里每个人一个点 (以我为中心), 选中的人另有一个点和距离
/// </summary>
public class MapItems : MonoBehaviour
{
    public static MapItems Self;
    [SerializeField]
    UILabel[] points;//点, 显示昵称
    [SerializeField]
    UILabel selpos;//选中的点, 显示距离
    int count = 0;

    void Awake()
    {
        Self = this;
    }

    public void Clear()
    {
        count = 0;
        foreach (UILabel p in points)
        {
            p.gameObject.SetActive(false);
        }
        selpos.gameObject.SetActive(false);
    }

    public void ShowPoint(MyLBSFrind val)
    {
        if (count >= points.Length)
            return;
        // The result is also stored in val.posV2; MyPosx and MyPosy must parse as floats.
        val.posV2 = val.jwToxs(float.Parse(UiFrmNewLBS.MyPosx), float.Parse(UiFrmNewLBS.MyPosy), UiFrmNewLBS.lbsMapBeishu(), UIFrmBase.normalScreenWidth);
        points[count].gameObject.SetActive(true);
        points[count].transform.localPosition = new Vector3(val.posV2.x, val.posV2.y, 0);
        points[count].text = val.nick;
        count++;
    }

    public void ShowPos(Vector2 pos, double distance)
    {
        selpos.gameObject.SetActive(true);
        selpos.transform.localPosition = new Vector3(pos.x, pos.y, 0);
        // The cast truncates toward zero: 152.9 shows as 152.
        selpos.text = (long)distance + ConstString.Constring.strMi;
    }
}
