/*
 * Draws the turn countdown bar. ShowOper starts a timer for an operation type, and FixedUpdate
 * widens the cover sprite from 8 to 190 over that time, showing a pulsing digit and a tick sound
 * in the last five seconds. When time runs out it calls the handler for currOperType and hides the
 * bar. Outside auto mode, a second expiry of a type below 3, counted since IsAutoState was last
 * set, turns on auto play with ShowGameOper(3). In auto mode each timer runs for only 1 s and
 * shows no digits.
 */
using UnityEngine;

public class uiDaojishi : MonoBehaviour
{
    [SerializeField]
    UISprite cover = null;
    [SerializeField]
    UILabel txtNum = null;
    [SerializeField]
    Transform root = null;

    GameObject objTxt = null;
    GameObject objself = null;
    float expAniTime = 1f;
    bool isAutoState = false;
    int outTimeCount = 0;

    [HideInInspector]
    public byte currOperType = 0;

    /// <summary>
    /// Setting the property also clears the expiry count, so auto play needs two fresh expiries to
    /// trigger again.
    /// </summary>
    public bool IsAutoState { set { outTimeCount = 0; isAutoState = value; } }

    static uiDaojishi self = null;
    public static uiDaojishi Self { get { return self; } }

    void Awake()
    {
        if (self == null)
            self = this;

        objself = this.gameObject;
        objTxt = txtNum.gameObject;
        Hide();
    }

    public void ShowOper(byte oper, float tm)
    {
        ShowOper(oper, tm, false);
    }

    public void ShowOper(byte oper, float tm, bool up)
    {
        if (up)
            root.localPosition = new Vector3(-125, 120, 0);
        else
            root.localPosition = new Vector3(-125, 100, 0);

        objself.SetActive(true);
        // flgAni gates all work in FixedUpdate; Hide clears it.
        flgAni = true;
        objTxt.SetActive(false);
        // In auto mode the requested duration is ignored and a 1 s timer is used.
        if (!isAutoState)
            expAniTime = tm;
        else
            expAniTime = 1f;

        passTime = 0f;
        // Reset to 0 so the first digit differs from it and is shown. A timer shorter than 1 s
        // gives left 0, which equals this value, so no digit appears.
        lastLeftTime = 0;
        currOperType = oper;
    }

    /// <summary>
    /// Extends the running timer only; with no timer active the call does nothing.
    /// </summary>
    public void ShowOperAddTime(float tm)
    {
        if (flgAni)
            expAniTime += tm;
    }

    public void Hide()
    {
        objself.SetActive(false);
        flgAni = false;
    }

    bool flgAni = false;
    float passTime = 0f;
    int lastLeftTime = 0;

    void FixedUpdate()
    {
        if (flgAni)
        {
            passTime += Time.deltaTime;
            if (passTime < expAniTime)
            {
                // left is truncated and the digit shows left+1. For example, 3.4 s remaining gives
                // left 3 and shows "4", so the last five seconds count 5 down to 1.
                int left = (int)(expAniTime - passTime);
                // For example, at half the time elapsed the width is Lerp(8,190,0.5) = 99.
                cover.width = (int)Mathf.Lerp(8, 190, passTime / expAniTime);

                if (left < 5)
                {
                    if (!isAutoState)
                    {
                        // A new digit and sound fire only when the whole-second value changes, not
                        // on every tick.
                        if (lastLeftTime != left)
                        {
                            txtNum.text = (left + 1).ToString();
                            txtNum.alpha = 1f;
                            objTxt.SetActive(true);
                            TweenScale.Begin(objTxt, 0.5f, new Vector3(2, 2, 2));
                            TweenAlpha.Begin(objTxt, 0.5f, 0f);
                            SoundHelper.Self.PlaySound("second");
                            lastLeftTime = left;
                        }
                    }
                }
            }
            else
            {
                // Type 3 sends SendMsg_3_1(2,0,0) unless the player is in state Be. It sends only
                // at desk type 0, or at a RoukDesk the local player does not own, and then shows
                // OPER_BEGIN. Type 5 closes the jiabei window.
                switch (currOperType)
                {
                    case (byte)GameDef.DAOJISHI_OPER.DAOJISHI_OPER_OPER:
                        uiGameOper.Self.DaojishiOver();
                        PaiArr.ReColor();
                        break;
                    case (byte)GameDef.DAOJISHI_OPER.DAOJISHI_OPER_CHU:
                        GameRun.Self.DaojishiOver();
                        PaiArr.ReColor();
                        break;
                    case 3:
                        if (Desk.Players[0].State != (byte)GameSate.Be)
                        {
                            if (Desk.DeskType == 0)
                            {
                                MessageLogic.SendMsg_3_1(2, 0, 0);
                            }
                            else if (Desk.DeskType == (byte)Desk_Type.RoukDesk && Desk.Owner != Desk.Players[0].Uid)
                            {
                                MessageLogic.SendMsg_3_1(2, 0, 0);
                            }
                        }
                        uiMainOper.Self.ShowGameOper((byte)GameDef.GAMEOPER.OPER_BEGIN);
                        break;
                    case 5:
                        uiGameBegin.Self.HideJiabei();
                        break;

                }

                if (!isAutoState)
                {
                    // Only operation types below 3 count toward switching to auto play.
                    if (currOperType < 3)
                    {
                        outTimeCount++;
                        if (outTimeCount > 1)
                        {
                            uiMainOper.Self.ShowGameOper(3);
                            isAutoState = true;
                        }
                    }
                }
                Hide();
            }
        }
    }
}
