/*
 * Fills the seat avatars for two seats from Desk.Players, fades them out on demand, and shows the
 * doubling labels. It remembers the uid and coin total last shown per seat. When the same player's
 * coins differ on the next refresh, it floats the difference.
 */
using UnityEngine;

/// <summary>
/// 牌桌上每个座位的头像：昵称、金币、准备、加倍倍数；金币变了（结算后）飘分
/// </summary>
public class uiUserinfo : MonoBehaviour
{
    public static uiUserinfo Self;

    [SerializeField]
    GameObject[] userArr = null;//每个座位的头像
    [SerializeField]
    UILabel[] lbNick = null;
    [SerializeField]
    UILabel[] lbCoin = null;
    [SerializeField]
    GameObject[] objReady = null;
    [SerializeField]
    UILabel[] lbBei = null;
    [SerializeField]
    uiFenItem[] fenArr = null;

    /// <summary>
    /// These hold the last shown values per seat, so the first refresh after a different player
    /// takes a seat floats nothing.
    /// </summary>
    int[] uids = new int[2];
    long[] coins = new long[2];

    void Awake()
    {
        Self = this;
    }

    /// <summary>
    /// 新的一局：去掉准备和倍数
    /// </summary>
    public void Init()
    {
        for (int i = 0; i < 2; i++)
        {
            objReady[i].SetActive(false);
            lbBei[i].gameObject.SetActive(false);
        }
    }

    public void Reconnect()
    {
        for (byte i = 0; i < 2; i++)
        {
            ShowUserInfo(i);
        }
    }

    public void HideUser(byte index)
    {
        HideUser(index, true);
    }

    public void HideUser(byte index, bool ani)
    {
        GameObject obj = userArr[index];
        if (ani)
        {
            // A 0.3 second fade to alpha 0 ends by deactivating the object. Clearing the callbacks
            // first keeps repeated hides from stacking deactivations.
            TweenAlpha tw = TweenAlpha.Begin(obj, 0.3f, 0f);
            tw.onFinished.Clear();
            tw.onFinished.Add(new EventDelegate(() => obj.SetActive(false)));
        }
        else
        {
            obj.SetActive(false);
        }
    }

    public void ShowUserInfo(byte index)
    {
        SetUserInfo(index);
    }

    /// <summary>
    /// 显示头像和信息，同一个玩家的金币变了就飘分
    /// </summary>
    public void SetUserInfo(byte index)
    {
        Player p = Desk.Players[index];
        userArr[index].SetActive(true);
        // A zero duration sets alpha straight to 1, undoing a fade left by HideUser.
        TweenAlpha.Begin(userArr[index], 0f, 1f);
        lbNick[index].text = p.Nick;
        lbCoin[index].text = p.m_Coin0.ToString();
        objReady[index].SetActive(p.State == (byte)GameSate.Ready);

        long change = p.m_Coin0 - coins[index];
        // Going from 1000 to 1200 floats +200, and going from 1200 to 900 floats -300, since the
        // sign comes from ToString.
        if (p.Uid == uids[index] && change != 0)
        {
            fenArr[index].Show(change > 0 ? "+" + change : change.ToString());
        }
        uids[index] = p.Uid;
        coins[index] = p.m_Coin0;
    }

    public void ShowUserBei(int[] JiaBeiVal)
    {
        for (int i = 0; i < 2; i++)
        {
            // The multiplier label shows only above 1, though its text is still updated; JiaBeiVal
            // needs at least two entries.
            lbBei[i].gameObject.SetActive(JiaBeiVal[i] > 1);
            lbBei[i].text = JiaBeiVal[i] + GameString.cnString.Sf_bei;
        }
    }

    public void ReShowUserBei(int[] JiaBeiVal)
    {
        ShowUserBei(JiaBeiVal);
    }
}
