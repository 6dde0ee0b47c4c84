/*
 * Base component for tile rows. ShowPai grows a pool of tile objects from the prefab to fit the
 * values, hides any surplus and lays the visible tiles out in a grid of xoffset columns and
 * yoffset rows. Static lists shared by all rows record the tiles that were recolored or locked, so
 * ReColor and UnLockColor can undo them all in one call. The laizi and gang lists set by SetLaizi
 * are stamped onto each tile as it is laid out.
 */
using System.Collections.Generic;
using UnityEngine;

//一组牌(牌墙, 手牌, 出牌, 吃碰杠, 补花)的基类
public class PaiArr : MonoBehaviour
{
    [SerializeField]
    protected GameObject prefPai;       //牌的预制体
    [SerializeField]
    protected Transform[] keyPoint;     //每个玩家(或每层)的位置
    [SerializeField]
    protected Vector3 xoffset;          //每列
    [SerializeField]
    protected Vector3 yoffset;          //每行
    [SerializeField]
    protected Vector3 zoffset;

    /// <summary>
    /// Shared by every PaiArr; SetLaizi replaces these references rather than copying the lists.
    /// </summary>
    protected static List<byte> laiziArr = new List<byte>();
    protected static List<byte> gangArr = new List<byte>();
    /// <summary>
    /// Static, so one ReColor or UnLockColor call resets tiles from every row at once.
    /// </summary>
    private static List<Majiang> colorPai = new List<Majiang>();
    private static List<Majiang> lockPai = new List<Majiang>();

    //刚打出的牌(补杠时是补上的那张)
    public static Majiang CurrDachuPai { get; protected set; }

    //手上的牌全部回复正常颜色
    public static void ReColor()
    {
        foreach (Majiang mj in colorPai) mj.color = MjColor.normal;
        // Emptied after the reset, so the list only holds tiles changed since the last reset.
        colorPai.Clear();
    }

    //手上的牌全部解锁
    public static void UnLockColor()
    {
        foreach (Majiang mj in lockPai)
        {
            mj.isLock = false;
            mj.EventsEnable = true;
        }
        lockPai.Clear();
    }

    public static void ChangeColor(Majiang mj, MjColor col)
    {
        mj.color = col;
        // The same tile may be added more than once; ReColor simply sets it back to normal again.
        colorPai.Add(mj);
    }

    protected static void LockPai(Majiang mj)
    {
        mj.isLock = true;
        mj.EventsEnable = false;
        lockPai.Add(mj);
    }

    //赖子和痞子, 之后摆的牌都标上
    public static void SetLaizi(List<byte> laizi, List<byte> gang)
    {
        // Only later ShowPai calls read these lists; tiles already laid out keep their old marks
        // until they are shown again.
        laiziArr = laizi;
        gangArr = gang;
    }

    //按牌值摆一排(每行 rowNum 张): 牌不够从预制体生成, 多的隐藏; click 不为空时新牌接上点击事件
    protected void ShowPai(List<Majiang> arr, List<byte> vals, Transform parent, int rowNum, MjClick click = null)
    {
        // The pool only grows: one tile is made per missing value, and a later, shorter vals
        // reuses the tiles already in arr.
        for (int i = arr.Count; i < vals.Count; i++)
        {
            Majiang mj = (Instantiate(prefPai) as GameObject).GetComponent<Majiang>();
            mj.SetParent(parent);
            // Only newly made tiles get the handler; tiles already in arr keep whatever handler
            // they had.
            if (click != null)
            {
                mj.eventPai += click;
                mj.EventsEnable = true;
            }
            arr.Add(mj);
        }
        for (int i = 0; i < arr.Count; i++)
        {
            // Tiles beyond vals.Count stay in arr but are hidden.
            arr[i].Visible = i < vals.Count;
            if (i < vals.Count)
            {
                arr[i].PaiVal = vals[i];
                arr[i].SetLaizi(laiziArr, gangArr);
                // rowNum must be above 0. Example: with rowNum 10, index 13 lands at column 3 of
                // row 1, that is xoffset*3 + yoffset*1.
                arr[i].LocalPos = xoffset * (i % rowNum) + yoffset * (i / rowNum);
            }
        }
    }

    //把牌值 val 的牌变色
    protected static void ChangeColPai(List<Majiang> arr, int count, byte val)
    {
        // Only indices below count are checked, so count must not exceed arr.Count.
        for (int i = 0; i < count; i++)
        {
            if (arr[i].PaiVal == val) ChangeColor(arr[i], MjColor.select);
        }
    }

    //补到 len 张(不够的是 0)
    protected static List<byte> PadPai(List<byte> vals, int len)
    {
        // The caller's list is copied and left untouched; a list already longer than len is kept
        // whole. Example: [5,7] with len 4 gives [5,7,0,0].
        List<byte> ret = new List<byte>(vals);
        while (ret.Count < len) ret.Add(0);
        return ret;
    }
}
