/*
 * Runs the in-game function bar: a slide-out panel toggled by a rotating button, the table stake
 * (dijin) labels and their fly-in animation, a clock, a 3D-animation toggle, and screenshot or
 * share. Other game UI reaches it through the static Self. uiGameBegin calls ShowDijin and later
 * ShowDijinAni to move the stake into its corner, and ReShow restores the stake with no animation.
 * Screenshot hides the panel, captures the screen and polls for the file. It then passes the file
 * path to a static Android class, which either shares it or saves it.
 */
using UnityEngine;
using System;
using System.Collections;
using System.IO;

public class uiBtnFunction : MonoBehaviour
{
    [SerializeField]
    GameObject icoBtnFun = null;
    [SerializeField]
    GameObject transOther = null;

    [SerializeField]
    Vector3 hidePos = Vector3.zero;
    [SerializeField]
    UILabel[] shareText = new UILabel[2];
    [SerializeField]
    GameObject ShareIcon = null;

    /// <summary>
    /// Tracks whether transOther sits at hidePos. Hide and Show act only when this differs from the
    /// wanted state, so repeated calls do not restart the tweens.
    /// </summary>
    bool isHideState = false;
    float ani_time = 0.2f;
    /// <summary>
    /// Set while a Screenshot coroutine waits for its file, so a second click during that wait
    /// returns at once.
    /// </summary>
    bool isOnclick = false;
    /// <summary>
    /// The value passed to G_Open3DAni is read before it is flipped, so the call receives the
    /// previous state.
    /// </summary>
    bool flg3dAni = false;
    [SerializeField]
    GameObject lb3dAni = null;
    [SerializeField]
    UILabel txtAni = null;
    [SerializeField]
    UILabel txtCurrShow = null;

    [SerializeField]
    Transform transEnd = null;
    [SerializeField]
    UILabel timelb = null;
    [SerializeField]
    UISprite imgPay = null;

    /// <summary>
    /// Set before the Android lookup, so the share text is fetched at most once per instance even
    /// if that fetch fails.
    /// </summary>
    bool haveInitStr = false;

    string shotName = string.Empty;

    /// <summary>
    /// Starts at 5, so the first Update already passes the threshold and fills the clock label.
    /// </summary>
    float timetick = 5f;

    static uiBtnFunction self = null;
    public static uiBtnFunction Self { get { return self; } }

    void Start()
    {
        // Only the first instance to run Start becomes Self; later instances keep the earlier
        // reference.
        if (self == null)
            self = this;

        Init();

        ShareIcon.SetActive(false);
    }

    public void Init()
    {
        // A VIP level above 0 selects the "pay_1" sprite; level 0 or below selects "pay_2".
        if (Desk.Players[0].VipLevel > 0)
        {
            imgPay.spriteName = "pay_1";
        }else
        {
            imgPay.spriteName = "pay_2";
        }
        txtAni.gameObject.SetActive(false);
        txtCurrShow.gameObject.SetActive(false);
        // Collapses the panel. On the first call isHideState is still false, so the hide tween
        // runs.
        Hide();
    }

    /// <summary>
    /// Shows the current stake at once at full scale, skipping the fly-in that ShowDijinAni plays.
    /// </summary>
    public void ReShow()
    {
        Init();

        int dijin = GameRun.Self.currDeskData.DeskDijin;
        txtCurrShow.text = dijin.ToString();
        txtCurrShow.gameObject.SetActive(true);
        txtCurrShow.transform.localScale = new Vector3(1, 1, 1);
    }

    /// <summary>
    /// Shows the large formatted stake label at the centre. It fills the small corner label but
    /// keeps it hidden until playani reveals it.
    /// </summary>
    public void ShowDijin()
    {
        int dijin = GameRun.Self.currDeskData.DeskDijin;
        txtAni.gameObject.SetActive(true);
        txtAni.text = string.Format(ConstString.Constring.strcurrDiJin, dijin);
        txtAni.transform.localPosition = Vector3.zero;
        txtAni.transform.localScale = new Vector3(1, 1, 1);
        txtCurrShow.text = dijin.ToString();
        txtCurrShow.gameObject.SetActive(false);
    }

    public void ShowDijinAni()
    {
        StartCoroutine(playani());
    }

    /// <summary>
    /// Moves the large label to transEnd over 0.4 s and waits 0.5 s so that tween has finished. It
    /// then swaps to the corner label and grows it from 0.01 to full scale over 0.3 s. The stake is
    /// read again after the wait.
    /// </summary>
    IEnumerator playani()
    {
        TweenTransform.Begin(txtAni.gameObject, 0.4f, transEnd);
        yield return new WaitForSeconds(0.5f);
        txtAni.gameObject.SetActive(false);
        int dijin = GameRun.Self.currDeskData.DeskDijin;

        txtCurrShow.text = dijin.ToString();
        txtCurrShow.gameObject.SetActive(true);
        txtCurrShow.transform.localScale = new Vector3(0.01f, 0.01f, 0.01f);
        TweenScale.Begin(txtCurrShow.gameObject, 0.3f, new Vector3(1, 1, 1));
    }

    public void Hide()
    {
        if (!isHideState)
        {
            TweenPosition.Begin(transOther, ani_time, hidePos);
            TweenRotation.Begin(icoBtnFun, ani_time, Quaternion.Euler(0, 0, 270));
            isHideState = true;
        }
    }

    public void Show()
    {
        if (isHideState)
        {
            // The shown position is fixed here, while the hidden position comes from the
            // inspector. The 90° and 270° rotations flip the arrow icon between the two states.
            TweenPosition.Begin(transOther, ani_time, new Vector3(-36f, -22.5f, 0));
            TweenRotation.Begin(icoBtnFun, ani_time, Quaternion.Euler(0, 0, 90));
            isHideState = false;
        }
    }

    public void sm_btnFun_click()
    {
        if (isHideState)
        {
            Show();
        }
        else
        {
            Hide();
        }
    }

    public void sm_btnBack_click()
    {
        // The leave-click event is logged before the game state is checked, so it is recorded even
        // when leaving is refused.
        lyxTalkingData.Self.SetUserEvent(UserWant.Game, Desk.Players[0], null, "Game click_LeaveGame");
        // While a hand is in play, leaving is refused with a tip and the panel closes.
        if (MessageLogic.IsInGameing)
        {
            UIManage.Self.GetFrm<UIFrmGirlTips>().Show(2, ConstString.Constring.strNoLeave, 1);
            Hide();
        }
        else
        {
            Hide();

            // State Be, and any state other than Ready, leaves at once. Only a Ready player sends
            // SendMsg_4_1(false) before leaving.
            if (Desk.Players[0].State == (byte)GameSate.Be)
            {
                UIManage.Self.LeaveGame();
            }else if (Desk.Players[0].State != (byte)GameSate.Ready)
            {
                UIManage.Self.LeaveGame();
            }else
            {
                GameMsg.Self.SendMsg_4_1(false);
                UIManage.Self.LeaveGame();
            }
        }
    }

    void Update()
    {
        // Accumulates frame time; the clock text is written as "HH:mm" whenever the total exceeds
        // 5 s.
        timetick += Time.deltaTime;
        if (timetick > 5f)
        {
            timelb.text = DateTime.Now.ToString("HH:mm");
        }
    }

    public void sm_kchong_click()
    {
        UIManage.Self.GetFrm<UIFrmPayOne>().Show(Desk.Players[0], 3, Room.RoomList[0]);
    }

    public void sm_3d_click()
    {
        lyxTalkingData.Self.SetUserEvent(UserWant.Game, Desk.Players[0], null, "Game click_3D");
        // After the flip, true tints the label white and false tints it yellow.
        GameRun.Self.G_Open3DAni(flg3dAni);
        flg3dAni = !flg3dAni;
        if (flg3dAni)
        {
            TweenColor.Begin(lb3dAni, 0.1f, new Color32(255, 255, 255, 255));
        }
        else
        {
            TweenColor.Begin(lb3dAni, 0.1f, new Color32(255, 253, 98, 255));
        }
    }

    public void sm_pic_click()
    {
        lyxTalkingData.Self.SetUserEvent(UserWant.Game, Desk.Players[0], null, "Game click_Screenshot");
        StartCoroutine(Screenshot(false));
    }

    public void sm_share_click()
    {
        StartCoroutine(Screenshot(true));
    }

    IEnumerator pcScreenshot(bool isshare)
    {
        Application.CaptureScreenshot(DateTime.Now.ToString("tmp"));
        yield return new WaitForEndOfFrame();
        Debug.LogError(System.Environment.GetFolderPath(System.Environment.SpecialFolder.MyPictures));
    }

    public void sm_zhanji_click()
    {
        lyxTalkingData.Self.SetUserEvent(UserWant.Game, Desk.Players[0], null, "Game click_ZhanJi");
        uiSuanfen.Self.ShowSuanfen(true);
    }

    public void sm_duanyu()
    {
    }

    /// <summary>
    /// Loads the Android class named by HallConfig.packageName. It returns null if the raw class
    /// pointer is zero or the static call throws; otherwise it returns getShareString split on '|',
    /// so "a|b" becomes {"a","b"}.
    /// </summary>
    private string[] getShareString()
    {
        using (AndroidJavaClass jc = new AndroidJavaClass(HallConfig.packageName))
        {
            IntPtr ret = jc.GetRawClass();
            if (ret.ToInt32() == 0)
                return null;

            try
            {
                string str = jc.CallStatic<string>("getShareString");
                return str.Split('|');
            }
            catch (Exception)
            {
            }
        }
        return null;
    }

    IEnumerator Screenshot(bool isshare)
    {
        if (isOnclick)
        {
            yield break;
        }

        // ShareIcon is visible during the capture so it appears in the image, and it is hidden
        // again after the end of the frame.
        ShareIcon.SetActive(true);

        if (!haveInitStr)
        {
            haveInitStr = true;
            if (Application.platform == RuntimePlatform.Android)
            {
                string[] strs = getShareString();
                // At least two parts are needed; any further parts are ignored and the labels keep
                // their default text otherwise.
                if (strs != null && strs.Length > 1)
                {
                    shareText[0].text = strs[0];
                    shareText[1].text = strs[1];
                }
            }
        }

        // Remembers the panel's visibility so it can be restored after the capture, which is taken
        // with the panel hidden.
        bool tmpvis = transOther.activeSelf;
        transOther.SetActive(false);
        isOnclick = true;
        shotName = GameConfig.GameName + ".png";
        // Deletes the previous capture so the existence poll below finds only the new file.
        File.Delete(Application.persistentDataPath + "/" + shotName);
        Application.CaptureScreenshot(shotName);
       
        yield return new WaitForEndOfFrame();
        ShareIcon.SetActive(false);

        // btime is truncated to whole seconds, so the timeout comes 1 to 2 s after the start. For
        // example, starting at 10.7 s gives btime 10, and the loop gives up once Time.time passes
        // 12, 1.3 s later.
        int btime = (int)Time.time;
        
        while (true)
        {
            if (File.Exists(Application.persistentDataPath + "/" + shotName))
            {
                break;
            }
            if (Time.time - btime > 2)
            {
                // On timeout the flag and the panel are restored and no native call is made.
                isOnclick = false;
                transOther.SetActive(tmpvis);
                yield break;
            }
            yield return new WaitForSeconds(0.1f);
        }

        isOnclick = false;
        transOther.SetActive(tmpvis);

        // The path is passed to the Java side: CaptureScreenshot when sharing, printScreen when
        // only saving.
        using (AndroidJavaClass jc = new AndroidJavaClass(HallConfig.packageName))
        {
            IntPtr ret = jc.GetRawClass();
            // If the Java class cannot be resolved, the coroutine ends quietly after the panel has
            // already been restored.
            if (ret.ToInt32() == 0)
                yield break;
            try
            {
                if (isshare)
                {
                    jc.CallStatic("CaptureScreenshot", Application.persistentDataPath + "/" + shotName);
                }
                else
                {
                    jc.CallStatic("printScreen", Application.persistentDataPath + "/" + shotName);
                }
            }
            catch (Exception e)
            {
                // Failures in the native call are only logged.
                Debug.LogError(e.Message);
            }
        }
    }
}
