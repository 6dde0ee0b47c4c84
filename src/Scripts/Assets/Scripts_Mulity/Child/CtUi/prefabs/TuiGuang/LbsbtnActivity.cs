using UnityEngine;

/// <summary>
/// 发布活动: 按序号显示一页
/// </summary>
public class LbsbtnActivity : MonoBehaviour
{
    [SerializeField]
    GameObject[] pages;
    [SerializeField]
    UIInput inputMsg;
    [SerializeField]
    UIInput inputTime;//失效时间

    public void show(int idx)
    {
        gameObject.SetActive(true);
        for (int i = 0; i < pages.Length; i++)
        {
            pages[i].SetActive(i == idx);
        }
    }

    /// <summary>
    /// 发布 (手动推广)
    /// </summary>
    public void sm_click_fabu()
    {
        CtrlTips.Self.btnPromotional(inputMsg.value, inputTime.value);
    }

    public void close()
    {
        gameObject.SetActive(false);
    }
}
