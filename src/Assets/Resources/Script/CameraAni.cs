/*
 * Moves the camera between a level view and a 3D view with TweenTransform and remembers the chosen
 * one in currPos. This lets a close look at a tile (LaiziBegin) return to the same view
 * (LaiziEnd). Shake briefly jitters the camera for own kongs and wins.
 */
using System.Collections;
using UnityEngine;

//摄像机动画(挂在摄像机上): 视角之间用 TweenTransform 移动
public class CameraAni : MonoBehaviour
{
    [SerializeField]
    private Transform pos2D = null;     //平视
    [SerializeField]
    private Transform pos3D = null;     //3D 视角
    [SerializeField]
    private Vector3 lookOffset = new Vector3(0, 2, -2);    //看一张牌时离牌的距离
    private Transform currPos;

    //开局: 移到平视
    public void Begin()
    {
        currPos = pos2D;
        TweenTransform.Begin(gameObject, 1f, currPos);
    }

    //val: 现在是否 3D (uiBtnFunction 先传再翻), 切到另一个视角
    public void Open_Acc_Camera(bool val)
    {
        // val is the state before the toggle: true (now 3D) goes to pos2D, false goes to pos3D.
        currPos = val ? pos2D : pos3D;
        TweenTransform.Begin(gameObject, 0.5f, currPos);
    }

    //镜头突出到目标
    public void LaiziBegin(Transform target, float time)
    {
        // Only the position is tweened and currPos is left unchanged, so LaiziEnd returns to the
        // view held before.
        TweenPosition.Begin(gameObject, time, target.position + lookOffset);
    }

    //镜头转回
    public void LaiziEnd(float time)
    {
        // Falls back to pos2D when no view has been chosen yet.
        TweenTransform.Begin(gameObject, time, currPos != null ? currPos : pos2D);
    }

    //还原到平视
    public void LaiziEnd2(float time)
    {
        currPos = pos2D;
        TweenTransform.Begin(gameObject, time, currPos);
    }

    //自己杠和胡时震动
    public void Shake(PaiOper oper)
    {
        if (oper == PaiOper.OPER_MGANG || oper == PaiOper.OPER_BGANG || oper == PaiOper.OPER_AGANG || oper == PaiOper.OPER_HU)
        {
            StartCoroutine(shake(0.3f));
        }
    }

    private IEnumerator shake(float time)
    {
        Vector3 pos = transform.localPosition;
        // Each frame the camera is offset by up to 0.05 on local x and y for time seconds (0.3
        // from Shake), and then the saved position is restored.
        for (float t = 0; t < time; t += Time.deltaTime)
        {
            transform.localPosition = pos + new Vector3(Random.Range(-1f, 1f), Random.Range(-1f, 1f), 0) * 0.05f;
            yield return 1;
        }
        transform.localPosition = pos;
    }
}
