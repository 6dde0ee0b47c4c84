using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 大厅的 LBS 窗口: 好友/附近的人/棋牌室, 启动时取好友列表
/// </summary>
public class UiFrmNewLBS : UIFrmBase
{
    public static UiFrmNewLBS Self;
    /// <summary>
    /// 请求进行中, 按钮不响应
    /// </summary>
    public static bool isLock = false;
    //我的经纬度 (定位失败时默认沈阳)
    public static string MyPosx = "123.43";
    public static string MyPosy = "41.80";
    [SerializeField]
    GameObject objNewMsg;//新消息标记

    void Awake()
    {
        Self = this;
    }

    /// <summary>
    /// 地图倍数: 1 时屏幕宽为 20 公里
    /// </summary>
    public static float lbsMapBeishu()
    {
        // Always 1 here, so the screen width stays at 20 km.
        return 1f;
    }

    protected override void Init()
    {
        base.Init();
        // isLock is static, so it is cleared here. Otherwise a lock left from an earlier window
        // would block the buttons.
        isLock = false;
        Input.location.Start();
        // TakeLocation polls the service that Start has just begun.
        StartCoroutine(TakeLocation());
        MyFriendPanel.Self.Show(0);
        Show();
    }

    /// <summary>
    /// 定位服务初始化完后取我的经纬度
    /// </summary>
    IEnumerator TakeLocation()
    {
        while (Input.location.status == LocationServiceStatus.Initializing)
            yield return null;
        // A refused or disabled service never reaches Running, so the default coordinates above
        // stay.
        if (Input.location.status == LocationServiceStatus.Running)
        {
            MyPosx = Input.location.lastData.longitude.ToString();
            MyPosy = Input.location.lastData.latitude.ToString();
        }
    }

    /// <summary>
    /// 好友有未读的消息时显示新消息标记
    /// </summary>
    public void ShowNewMsg(List<MyFriendStore> friends)
    {
        // A null msg also counts as unread, since only an exact empty string is treated as read.
        objNewMsg.SetActive(friends != null && friends.Exists(f => f.msg != string.Empty));
    }

    public void HaveMsg()
    {
        objNewMsg.SetActive(false);
    }

    public void sm_click_caishen()
    {
        CtrlTips.Self.ShowCaishen(0, string.Empty);
    }
}
