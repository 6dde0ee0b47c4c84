/*
 * Holds the table's window frames, which are set in the inspector, and exposes itself through the
 * static Self assigned in Awake. Frames are looked up by type, and LeaveGame hides every frame
 * before deactivating the table object.
 */
using UnityEngine;

/// <summary>
/// 窗口管理：持有牌桌的各个窗口，也替别的脚本跑协程
/// </summary>
public class UIManage : MonoBehaviour
{
    public static UIManage Self;

    [SerializeField]
    UIFrmBase[] frames = null;
    [SerializeField]
    GameObject objGame = null;//牌桌

    void Awake()
    {
        Self = this;
    }

    /// <summary>
    /// Scans the frames in inspector order and returns the first one that is T or derives from it,
    /// or null when none matches.
    /// </summary>
    public T GetFrm<T>() where T : UIFrmBase
    {
        foreach (UIFrmBase frm in frames)
        {
            if (frm is T)
            {
                return (T)frm;
            }
        }
        return null;
    }

    /// <summary>
    /// 充值
    /// </summary>
    public void ShowChongzhi()
    {
        GetFrm<UIFrmPayOne>().Show(Desk.Players[0], (int)EPayType.EPT_CHONGZHI, null);
    }

    /// <summary>
    /// 飘过的提示，type 为停留的秒数（不大于0时停留3秒）
    /// </summary>
    public void ShowAllSuccesTips(string msg, int type)
    {
        GetFrm<UIFrmTips>().Show(msg, type > 0 ? type : 3, false);
    }

    /// <summary>
    /// 离开牌桌回大厅（大厅不在本项目中：隐藏牌桌和它的窗口）
    /// </summary>
    public void LeaveGame()
    {
        foreach (UIFrmBase frm in frames)
        {
            frm.Hide();
        }
        objGame.SetActive(false);
    }
}
