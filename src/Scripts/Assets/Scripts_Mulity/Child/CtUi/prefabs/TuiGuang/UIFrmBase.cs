/*
 * Window base class; the design width 1280 also scales the map through MyLBSFrind.jwToxs.
 */
using UnityEngine;

/// <summary>
/// 所有窗口的基类：Init 在窗口第一次启动时（Start）运行一次，Show/Hide 显示和隐藏窗口
/// </summary>
public class UIFrmBase : MonoBehaviour
{
    //设计分辨率
    public static int normalScreenWidth = 1280;
    public static int normalScreenHeight = 720;

    //弹出动画时间
    protected float AniTime = 0.1f;

    /// <summary>
    /// Alias for gameObject, used by Show and Hide.
    /// </summary>
    protected GameObject objSelf { get { return gameObject; } }

    /// <summary>
    /// If the object starts inactive, Start, and with it Init, waits until the object is first
    /// activated.
    /// </summary>
    void Start()
    {
        Init();
    }

    protected virtual void Init()
    {
    }

    public virtual void Show()
    {
        objSelf.SetActive(true);
    }

    public virtual void Hide()
    {
        objSelf.SetActive(false);
    }
}
