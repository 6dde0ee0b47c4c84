using UnityEngine;

/// <summary>
/// 发布活动: 按序号显示一页
/// </summary>
public class LbsbtnActivity : LeiDaUp
{
    [SerializeField]
    UIInput inputMsg;
    [SerializeField]
    UIInput inputTime;//失效时间

    /// <summary>
    /// 发布 (手动推广)
    /// </summary>
    public void sm_click_fabu()
    {
        CtrlTips.Self.btnPromotional(inputMsg.value, inputTime.value);
    }
}
