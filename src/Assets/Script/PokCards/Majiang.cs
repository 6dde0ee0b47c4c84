using System.Collections.Generic;
using UnityEngine;

//一张牌
public class Majiang : MonoBehaviour
{
    public event MjClick eventPai;  //0 点击 1 鼠标进入 2 鼠标离开

    private byte paiVal = 0;
    private bool eventsEnable = false;
    public byte Owner = 0;          //打出这张牌的玩家 / 操作序号
    public bool isLaizi = false;    //赖子
    public bool isGang = false;     //痞子(杠牌)
    public bool isSelected = false;
    public bool isLock = false;     //锁住(听牌时不能打)
    public MjColor color = MjColor.normal;

    //牌值, 物体名字跟着牌面
    public byte PaiVal
    {
        get { return paiVal; }
        set
        {
            paiVal = value;
            // Any new value clears both flags, so SetLaizi must run again after the tile value
            // changes.
            isLaizi = false;
            isGang = false;
            gameObject.name = "mj" + value;
        }
    }

    //花色: 1 字 2 万 3 筒 4 条
    public byte Huase
    {
        get
        {
            // Upper bounds are exclusive: 0–7 gives 1, 8–18 gives 2, 19–29 gives 3, 30–40 gives 4,
            // and 41 or more gives 0. For example, 20 gives 3 (筒).
            if (paiVal < 8) return 1;
            if (paiVal < 19) return 2;
            if (paiVal < 30) return 3;
            if (paiVal < 41) return 4;
            return 0;
        }
    }

    public bool Visible { set { gameObject.SetActive(value); } }
    public Vector3 LocalPos { set { transform.localPosition = value; } }
    public bool EventsEnable { set { eventsEnable = value; } }
    public bool ISelected { set { isSelected = value; } }

    public void SetLaizi(List<byte> laiziArr, List<byte> gangArr)
    {
        // Each flag is set from its own list, so a value found in both lists is laizi and gang at
        // once.
        isLaizi = laiziArr.Contains(paiVal);
        isGang = gangArr.Contains(paiVal);
    }

    public void SetParent(Transform parent)
    {
        transform.SetParent(parent);
        // SetParent keeps the world pose by default, so the local pose is reset here to sit at the
        // parent's origin.
        transform.localPosition = Vector3.zero;
        transform.localRotation = Quaternion.identity;
    }

    public void PlayAni(MjAni ani, bool play)
    {
        // With play false the duration is zero, and the tween jumps straight to its end pose.
        float time = play ? 0.5f : 0f;
        if (ani == MjAni.mjTurnOverAni)
        {
            //从背面翻到正面
            transform.localRotation = Quaternion.Euler(180, 0, 0);
            // Begin takes the rotation set just above as its start, so that line must come first.
            TweenRotation.Begin(gameObject, time, Quaternion.identity);
        }
        else
        {
            //跳一下
            Vector3 pos = transform.localPosition;
            // pos is read before the lift, so the tween ends where the tile started.
            transform.localPosition = pos + new Vector3(0, 0.5f, 0);
            TweenPosition.Begin(gameObject, time, pos);
        }
    }

    void OnClick()
    {
        // eventsEnable starts false, so clicks and hovers reach no one until EventsEnable is set
        // true.
        if (eventsEnable && eventPai != null) eventPai(this, 0);
    }

    void OnHover(bool isOver)
    {
        if (eventsEnable && eventPai != null) eventPai(this, isOver ? 1 : 2);
    }
}
