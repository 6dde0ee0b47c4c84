/*
 * Drives the mahjong table's operation panel, which offers the operations the local player may
 * take and shows their hu scoring and their waiting tiles. CheckOper starts a coroutine that waits
 * until the helper stops asking about hu and then passes GameRun.Self.mjHelper.CurrOper to
 * ShowOper, which turns that list into buttons or the hu panel. The click handlers read the same
 * list, pick the entries that match, and send the chosen operation through
 * GameMsg.Self.SendMsg_4_21 before hiding the panel. When several chi or gang choices exist,
 * showOperSelect lays out candidate tiles whose clicks come back through OperPai_Click, using each
 * tile's Owner as an index into that list. Start must run first, and HuInfo must run before
 * ShowHuOPt, because ShowHuOPt displays the values HuInfo computes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class uiGameOper : MonoBehaviour
{
    #region differ
    [SerializeField]
    private GameObject objBtnArr;
    [SerializeField]
    private GameObject huOpt;
    [SerializeField]
    private GameObject objSelectShow; 
    [SerializeField]
    private GameObject objTingShow;
    [SerializeField]
    private GameObject objDJTingShow;
    [SerializeField]
    private GameObject objDqueShow;
    [SerializeField]
    private UILabel errTipsTxt;

    /// <summary>
    /// Candidate tiles of the selection popup, in child order; showOperSelect needs three per chi
    /// option or one per gang option.
    /// </summary>
    private Majiang[] operPaiArr;
    private Majiang[] tingPaiArr;
    private Majiang[] tingPaiDJArr;
    /// <summary>
    /// Nine count labels named num0..num8; showTingArr uses the same index as tingPaiArr, so a list
    /// it shows must hold at most nine tiles.
    /// </summary>
    private UILabel[] paiNumArr;
    private UILabel[] paiNumDJArr;
    private Majiang[] dquePaiArr;

    /// <summary>
    /// Index order is 0 chi, 1 peng, 2 gang, 3 hu, 4 ting, 5 guo, 6 jiabei; ShowOper's flag array
    /// and gameBtnArr use the same indices.
    /// </summary>
    private Transform[] operBtnArr = new Transform[7];
    [SerializeField]
    private GameObject[] huBtn = new GameObject[3];
    private GameObject[] gameBtnArr = new GameObject[7];
    [SerializeField]
    public  UILabel [] lblJbCi = new UILabel[2];
    
    [SerializeField]
    public GameObject[] objtingArr =new GameObject[7];
   [SerializeField]
    public GameObject[] objBeiArr = new GameObject[2];
    /// <summary>
    /// Label 0 holds the coin amount or DaFeiDS, 1 the fan total, 3 the Hu_weidaqihu text and 4 the
    /// Hu_jiabei text; label 2 is only switched on.
    /// </summary>
    [SerializeField]
    private UILabel[] lblArr = new UILabel [5];
    private UISprite[] operBack = new UISprite[2];
    private UISprite[] tingBack = new UISprite[2];
    private UISprite[] DJtingBack = new UISprite[2];
    /// <summary>
    /// Each visible operation button is shifted one slot of 94 units further left. ShowOper walks
    /// from index 6 down, so the highest index sits at 0; with peng and guo, guo goes to 0 and peng
    /// to -94.
    /// </summary>
    private Vector3 Offset = new Vector3(-94, 0, 0);

    /// <summary>
    /// Score chain filled by HuInfo: allfenshu is fan plus flowers, heJfanshu multiplies it by the
    /// doublings, and allwincoin multiplies that by the desk stake. Init and HuInfo reset allfenshu
    /// and allwincoin, but heJfanshu keeps its value until the next HuInfo.
    /// </summary>
    private long allfenshu = 0;
    private long heJfanshu = 0;
    private long allwincoin = 0;
    /// <summary>
    /// Set by CheckOper; decides whether passing or running out of operations sends OPER_GUO to the
    /// server.
    /// </summary>
    private bool flgNeedSendGuo = false;

    /// <summary>
    /// Stored by HuInfo; on the isshob path ShowHuOPt shows buttons only for 0 or 1.
    /// </summary>
    public byte Ret = 0;
    #endregion

    /// <summary>
    /// The first instance whose Start runs claims this, and later instances leave it unchanged; it
    /// stays null until then.
    /// </summary>
    private static uiGameOper self = null;
    public static uiGameOper Self
    {
        get
        {
            return self;
        }
    }

    void Start()
    {
        if (self == null)
        {
            self = this;
        }

        // The arrays follow hierarchy order from GetComponentsInChildren, and the layout code
        // places tiles by those indices.
        operPaiArr = objSelectShow.GetComponentsInChildren<Majiang>();
        tingPaiArr = objTingShow.GetComponentsInChildren<Majiang>();
        tingPaiDJArr = objDJTingShow.GetComponentsInChildren<Majiang>();
        paiNumArr = new UILabel[9];
        paiNumDJArr = new UILabel[9];
        dquePaiArr = objDqueShow.GetComponentsInChildren<Majiang>();

        Transform tingTran = objTingShow.transform;
        Transform tingTrandj = objDJTingShow.transform;
        for (int i=0;i<9;i++)
        {
            // FindChild returns null when a child with that name is missing, so GetComponent would
            // then throw a NullReferenceException.
            paiNumDJArr[i] = tingTrandj.FindChild("num" + i).GetComponent<UILabel>();
            paiNumArr[i] = tingTran.FindChild("num" + i).GetComponent <UILabel>();
        }
        Transform operTran = objBtnArr.transform;
        operBtnArr[0] = operTran.FindChild("btnChi");
        operBtnArr[1] = operTran.FindChild("btnPeng");
        operBtnArr[2] = operTran.FindChild("btnGang");
        operBtnArr[3] = operTran.FindChild("btnHu");
        operBtnArr[4] = operTran.FindChild("btnCTing");
        operBtnArr[5] = operTran.FindChild("btnGuo");
        operBtnArr[6] = operTran.FindChild("btnJiabei");

        for (int i = 0; i < 7; i++)
        {
            gameBtnArr[i] = operBtnArr[i].gameObject;
        }

        operBack[0] = objSelectShow.transform.FindChild("back1").GetComponent<UISprite>();
        operBack[1] = objSelectShow.transform.FindChild("back2").GetComponent<UISprite>();
        tingBack[0] = objTingShow.transform.FindChild("back1").GetComponent<UISprite>();
        tingBack[1] = objTingShow.transform.FindChild("back2").GetComponent<UISprite>();
        DJtingBack[0] = objDJTingShow.transform.FindChild("back1").GetComponent<UISprite>();
        DJtingBack[1] = objDJTingShow.transform.FindChild("back2").GetComponent<UISprite>();

        // The way argument picks the action in OperPai_Click: 0 commits the tile's operation, 1
        // highlights it through ActiveOperPai, and 2 calls ReColor.
        foreach (Majiang m in operPaiArr)
        {
            m.eventPai += OperPai_Click;
            m.EventsEnable = true;
        }

        Init();
    }
    //隐藏听状态
    public void HideShowTing()
    {
        objTingShow.SetActive(false);
        objDJTingShow.SetActive(false);
    }
    
    

    /// <summary>
    /// val.Owner was set by showOperSelect to the entry's index in CurrOper, so oper is the
    /// candidate the player picked. The third message argument is computed as in sm_gang_click,
    /// except that the BGANG check uses the clicked tile's PaiVal.
    /// </summary>
    private void OperPai_Click(Majiang val, int way)
    {
        byte p = 0;

        DeskData DeskInfo = GameRun.Self.currDeskData;
        PlayerOper oper = GameRun.Self.mjHelper.CurrOper[val.Owner];

        switch (way)
        {
            case 0:
                switch (oper.Oper)
                {
                    case PaiOper.OPER_MGANG:
                        // For OPER_MGANG the value depends only on CurrPlayerSeat: 3 gives 50, 2
                        // gives 34, 1 gives 18, and any other seat gives 2. The values are sent as
                        // they stand.
                        if (DeskInfo.CurrPlayerSeat == 3)
                        {
                            p = 50;
                        }
                        else if (DeskInfo.CurrPlayerSeat == 2)
                        {
                            p = 34;
                        }
                        else if (DeskInfo.CurrPlayerSeat == 1)
                        {
                            p = 18;
                        }
                        else
                        {
                            p = 2;
                        }
                        break;
                    case PaiOper.OPER_BGANG:
                        // For OPER_BGANG, the tile being in BugangPaiNoFen gives 64 and otherwise
                        // 65; OPER_AGANG always gives 66, and every other operation sends 0.
                        if (DeskInfo.BugangPaiNoFen.Contains(val.PaiVal))
                        {
                            p = 64;
                        }
                        else
                        {
                            p = 65;
                        }
                        break;
                    case PaiOper.OPER_AGANG:
                        p = 66;
                        break;
                    case PaiOper.OPER_TING:
                        break;
                    default:
                        break;
                }
                GameMsg.Self.SendMsg_4_21(oper.Oper, oper.Pai, p);

                PaiArr.ReColor();

                Hide();
                break;
            case 1:
                // While haveTingpai[0] is set, way 1 and way 2 do nothing, so tile colours are
                // left untouched.
                if (!GameRun.Self.currDeskData.haveTingpai[0])
                {
                    GameRun.Self.ActiveOperPai(oper);
                }
                break;
            case 2:
                if (!GameRun.Self.currDeskData.haveTingpai[0])
                {
                    PaiArr.ReColor();
                }
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Unlike Hide, this also hides the objBtnArr container and every objtingArr entry, and it
    /// resets the score totals; it does not change the individual gameBtnArr buttons.
    /// </summary>
    public void Init()
    {
        errTipsTxt.enabled = false;

        if (objBtnArr.activeSelf)
        {
            objBtnArr.SetActive(false);
        }
        if (objDqueShow.activeSelf)
        {
            objDqueShow.SetActive(false);
        }
        if (objSelectShow.activeSelf)
        {
            objSelectShow.SetActive(false);
        }

        if (objTingShow.activeSelf)
        {
            objTingShow.SetActive(false);
        }
        if (objDJTingShow.activeSelf)
        {
            objDJTingShow.SetActive(false);
        }
            if (huOpt.activeSelf)
        {
            huOpt.SetActive(false);
        }
        for (int i = 0; i < huBtn.Length ; i++)
        {
            huBtn[i].SetActive(false);
        }
        for (int i = 0; i < lblArr.Length; i++)
        {
            lblArr[i].gameObject.SetActive(false);
        }
        for (int i = 0; i < objtingArr.Length; i++)
        {
            objtingArr[i].SetActive(false);
        }


        allfenshu = 0;
        allwincoin = 0;
    }
    /// <summary>
    /// Each decoded item adds its fan, and an item with 0 fan still counts as 1. Worked example:
    /// items with fan 2 and 0 give 3; two flower tiles raise this to 5; one laizi tile with YiJiab
    /// 1 gives 5*2*2 = 20 for heJfanshu; a DeskDijin of 100 gives allwincoin 2000.
    /// </summary>
    public void HuInfo(byte ret, long hutype0, long hutype1)
    {
        SuanfenRet sf = new SuanfenRet();
        Ret = ret;
        sf.GetArr(sf.itemArr, (ulong)hutype0, (ulong)hutype1);

        allfenshu = 0;
        allwincoin = 0;

        foreach (sfItem v in sf.itemArr)
        {
            allfenshu += v.fan;
            if (v.fan == 0)
            {
                allfenshu++;
            }
        }

        // The flower, hand and cpg arrays are all read for seat 0.
        sf.buhua = GameRun.Self.playerBuhuaPai.GetPlayerPai(0);
        sf.hands = GameRun.Self.playerHandsPai.GetPlayerPai(0);
        sf.cpg = GameRun.Self.playerCpgPai.GetPlayerPai(0);

        int buhuaNum = 0;
        foreach (byte b in sf.buhua)
        {
            if (b > 0)
            {
                buhuaNum++;
            }
        }
        // A count of eight or more non-zero flower entries is treated as zero, so it adds nothing.
        if (buhuaNum >= 8)
        {
            buhuaNum = 0;
        }
        int lzCntHands = 0;
        foreach (byte b in sf.hands)
        {
            // Only LaiziArr[0] is matched; each matching tile in the hand or in the cpg sets
            // doubles the total once.
            if (b == GameRun.Self.currDeskData.LaiziArr[0])
            {
                lzCntHands++;
            }
        }
        foreach (byte b in sf.cpg)
        {
            if (b == GameRun.Self.currDeskData.LaiziArr[0])
            {
                lzCntHands++;
            }
        }

        allfenshu += buhuaNum;
        // Mathf.Pow works in float and is cast to int, so three laizi give a factor of 8; both
        // factors apply to allfenshu after the flowers are added.
        heJfanshu = allfenshu * (int)Mathf.Pow(2.0f, lzCntHands) * (int)Mathf.Pow(2.0f, GameRun.Self.currDeskData.YiJiab);
        allwincoin = heJfanshu * GameRun.Self.currDeskData.DeskDijin;
    }
    /// <summary>
    /// 胡牌点击普通情况下按有点点击情况下
    /// </summary>
    public void ShowHuOPt(bool isshob)
    {
        // Two buttons sit at -45 and +45 around the centre, and a single button sits at 0.
        int a = 45;
        if (isshob == true)
        {
            // Ret 0 shows buttons 1 and 2 with the fan and coin labels; Ret 1 shows only button 1
            // with the weidaqihu text; other Ret values show nothing on this path.
            if (Ret == 0)
            {
                huBtn[1].gameObject.SetActive(true);
                huBtn[2].gameObject.SetActive(true);
                huBtn[1].transform.localPosition = new Vector3(-a, huBtn[1].transform.localPosition.y, huBtn[1].transform.localPosition.z);
                huBtn[2].transform.localPosition = new Vector3(a, huBtn[2].transform.localPosition.y, huBtn[2].transform.localPosition.z);
                ShowLabel(0);               
            }
            else if (Ret == 1)
            {
                huBtn[1].gameObject.SetActive(true);
                huBtn[1].transform.localPosition = new Vector3(0, huBtn[1].transform.localPosition.y, huBtn[1].transform.localPosition.z);
                ShowLabel(2);             
            }
        }
        else
        {
            // On the non-isshob path buttons 0 and 2 are shown, and ShowLabel(1) adds the jiabei
            // label to the fan and coin labels.
            huBtn[0].gameObject.SetActive(true);
            huBtn[2].gameObject.SetActive(true);
            huBtn[0].transform.localPosition = new Vector3(-a, huBtn[0].transform.localPosition.y, huBtn[0].transform.localPosition.z);
            huBtn[2].transform.localPosition = new Vector3(a, huBtn[2].transform.localPosition.y, huBtn[2].transform.localPosition.z);
            ShowLabel(1);

        }
    }
    private void ShowLabel(byte index)
    {
        if (index == 0)
        {
            string str1 = GetCoinNumStr(heJfanshu) + GameString.cnString.Sf_fan;
            string str2 = GetCoinNumStr(allwincoin) + GameString.cnString.Hu_Coin;
            lblArr[0].gameObject.SetActive(true);
            lblArr[1].gameObject.SetActive(true);
            lblArr[2].gameObject.SetActive(true);
            lblArr[1].text = str1;
            // If the win exceeds the coin balance of Desk.Players[1] in the room's coin type, the
            // DaFeiDS text replaces the coin amount.
            if (allwincoin> Desk.Players[1].GetCoin(Room.currRoomInfo.coinType))
            {
                lblArr[0].text = GameString.cnString.DaFeiDS;
            }
            else
            {
                lblArr[0].text = str2;
            }
        }
        else if (index == 1)
        {
            string str1 = GetCoinNumStr(heJfanshu) + GameString.cnString.Sf_fan;
            string str2 = GetCoinNumStr(allwincoin) + GameString.cnString.Hu_Coin;
            string jb = GameString.cnString.Hu_jiabei;
            lblArr[0].gameObject.SetActive(true);
            lblArr[4].gameObject.SetActive(true);
            lblArr[1].gameObject.SetActive(true);
            lblArr[2].gameObject.SetActive(true);
            lblArr[1].text = str1;
            lblArr[4].text = jb;
            if (allwincoin > Desk.Players[1].GetCoin(Room.currRoomInfo.coinType))
            {
                lblArr[0].text = GameString.cnString.DaFeiDS;
            }
            else
            {
                lblArr[0].text = str2;
            }
        }
        else if (index == 2)
        {
            string wdqh = GameString.cnString.Hu_weidaqihu;
            lblArr[3].gameObject.SetActive(true);
            lblArr[3].text = wdqh;
        }
    }
   
   


    /// <summary>
    /// Amounts are scaled with two digits kept and the rest dropped, not rounded. 123456789 gives
    /// 1, then 23456789/1000000 = 23, so "1.23" plus coinScale[8]; 56789 gives "5.67" plus
    /// coinScale[4]; 1234 gives "1234"; 0 gives "0".
    /// </summary>
    public string GetCoinNumStr(long num)
    {
        string str = string.Empty;
        long accm = num;
        if (accm >= 100000000)
        {
            long whole = accm / 100000000;
            long dec = accm % 100000000 / 1000000;
            str = whole + "." + dec.ToString("00") + ConstString.coinScale[8];
            return str;
        }
        else if (accm >= 10000)
        {
            long whole = accm / 10000;
            long dec = accm % 10000 / 100;
            str = whole + "." + dec.ToString("00") + ConstString.coinScale[4];
            return str;
        }
        else if (accm > 0)
        {
            str = accm.ToString();
        }
        if (num == 0)
        {
            str = "0";
        }

        return str;
    }
    /// <summary>
    /// Hides the popups, the seven operation buttons, the hu buttons and the labels. The objBtnArr
    /// container and objtingArr stay as they are, and the score totals are not reset.
    /// </summary>
    public void Hide()
    {
        errTipsTxt.enabled = false;

        if (objDqueShow.activeSelf)
        {
            objDqueShow.SetActive(false);
        }
        if (objSelectShow.activeSelf)
        {
            objSelectShow.SetActive(false);
        }

        if (objTingShow.activeSelf)
        {
            objTingShow.SetActive(false);
        }

            if (objDJTingShow.activeSelf)
        {
            objDJTingShow.SetActive(false);
        }
        for (int i = 0; i < 7; i ++)
        {
            gameBtnArr[i].SetActive(false);
        }
        if (huOpt.activeSelf)
        {
            huOpt.SetActive(false);
        }
        for (int i = 0; i < huBtn.Length; i++)
        {
            huBtn[i].SetActive(false);
        }
        for (int i = 0; i < lblArr.Length; i++)
        {
            lblArr[i].gameObject.SetActive(false);
        }
    }

    public void CheckOper(bool flgdachu, byte val)
    {
        flgNeedSendGuo = flgdachu;
        StartCoroutine(checkOper(flgdachu, val));
    }

    /// <summary>
    /// When the countdown ends, it is handled exactly like a click on the pass button.
    /// </summary>
    public void DaojishiOver()
    {
        sm_guo_click();
    }

    /// <summary>
    /// In a Unity coroutine, yield return 1 waits one frame, so CurrOper is only read after
    /// IsAskingHu turns false. With no operations and the flag set, a pass is sent automatically
    /// and no panel is shown.
    /// </summary>
    IEnumerator checkOper(bool needSendguo, byte val)
    {
        MJHelper mjhelper = GameRun.Self.mjHelper;
        DeskData data = GameRun.Self.currDeskData;
        flgNeedSendGuo = needSendguo;
        while (mjhelper.IsAskingHu)
        {
            yield return 1;
        }
        List<PlayerOper> ret = mjhelper.CurrOper;

        if (ret.Count > 0)
        {
            ShowOper(ret);

            if (!GameRun.Self.CanChupai)
            {
                // Countdown type 1 matters later, because sm_guo_click hides the countdown only
                // while currOperType is 1.
                uiDaojishi.Self.ShowOper(1, 8.0f);
            }
        }
        else if (flgNeedSendGuo)
        {
            GameMsg.Self.SendMsg_4_21(PaiOper.OPER_GUO, 0, 0);
        }
    }

    public void ShowDingque()
    {
        objDqueShow.SetActive(true);

        // Fixed tile values are assigned to the first three child tiles, so objDqueShow needs at
        // least three Majiang children.
        dquePaiArr[0].PaiVal = 10;
        dquePaiArr[1].PaiVal = 21;
        dquePaiArr[2].PaiVal = 32;
    }

    public void ShowTipsErr()
    {
        errTipsTxt.enabled = true;
        errTipsTxt.alpha = 1;
        // The tip shows at full alpha, stays for the 2-second delay and then fades to 0 over 1
        // second; Init and Hide disable the label again.
        TweenAlpha ta = TweenAlpha.Begin(errTipsTxt.gameObject, 1, 0);
        ta.delay = 2;
    }

    public void ShowTingBtn(bool val)
    {
        // Index 5 is the button found as btnGuo in Start.
        GameObject obj = operBtnArr[5].gameObject;
        if (obj.activeSelf != val)
        {
            obj.SetActive(val);
        }
    }

    /// <summary>
    /// Each offered operation sets its button flag and also the guo flag at index 5; BUHUA and
    /// JIABEI set nothing. The sound is "btnChi" unless some entry is hu. When hu is offered, the
    /// hu panel replaces the button row, and playerjbci picks its layout.
    /// </summary>
    private void ShowOper(List<PlayerOper> ret)
    {
        bool[] myret = new bool[7];
        string name = "btnChi";

        if (ret.Count > 0)
        {
            foreach (PlayerOper v in ret)
            {
                switch (v.Oper)
                {
                    case PaiOper.OPER_CHI_L:
                    case PaiOper.OPER_CHI_M:
                    case PaiOper.OPER_CHI_R:
                        myret[0] = true;
                        myret[5] = true;
                        break;
                    case PaiOper.OPER_PENG:
                        myret[1] = true;
                        myret[5] = true;
                        break;
                    case PaiOper.OPER_MGANG:
                    case PaiOper.OPER_BGANG:
                    case PaiOper.OPER_AGANG:
                    case PaiOper.OPER_PIZI:
                    case PaiOper.OPER_LAIZIG:
                        myret[2] = true;
                        myret[5] = true;
                        break;
                    case PaiOper.OPER_BUHUA:
                        break;
                    case PaiOper.OPER_JIABEI:
                        break;
                    case PaiOper.OPER_HU:                       
                        name = "btnHu";
                        myret[3] = true;
                        myret[5] = true;
                        break;
                    case PaiOper.OPER_TING:
                        myret[4] = true;
                        myret[5] = true;
                        break;
                    default:
                        break;
                }
            }
            SoundHelper.Self.PlaySound(name);
            if (myret[3])
            {
                huOpt.SetActive(true);
                //点炮小胡
                if (GameRun.Self.playerjbci )
                {
                    ShowHuOPt(true);
                }
                else//经典撸 
                {
                    ShowHuOPt(false);
                }
            }
            else
            {
                int p = 0;
                for (int i = 6; i > -1 ; i--)
                {
                    if (myret[i])
                    {
                        operBtnArr[i].localPosition = Offset * (p++);                     
                    }
                    // Every button's active state is set to its flag, so buttons left over from a
                    // previous offer are hidden.
                    gameBtnArr[i].SetActive(myret[i]);
                }
                objBtnArr.SetActive(true);
            }
        }
    }

    public void HideOper()
    {
        for (int i = 0; i < gameBtnArr.Length; i++)
        {
            gameBtnArr[i].SetActive(false);
        }
    }

    /// <summary>
    /// Two or more chi options open the selection popup; exactly one is sent right away with 0;
    /// with none, the panel stays as it is.
    /// </summary>
    public void sm_chi_click()
    {
        List<PlayerOper> ret = GameRun.Self.mjHelper.CurrOper;
        if (ret.Count > 0)
        {
            List<int> idx = new List<int>();
            for (int i = 0; i < ret.Count; i++)
            {
                if (ret[i].Oper == PaiOper.OPER_CHI_L || ret[i].Oper == PaiOper.OPER_CHI_M || ret[i].Oper == PaiOper.OPER_CHI_R)
                {
                    idx.Add(i);
                }
            }
            if (idx.Count > 1)
            {
                showOperSelect(idx, true);
            }
            else if (idx.Count == 1)
            {
                PaiArr.ReColor();
                GameMsg.Self.SendMsg_4_21(ret[idx[0]].Oper, ret[idx[0]].Pai, 0);
                uiDaojishi.Self.Hide();
                Hide();
            }
        }
    }

    /// <summary>
    /// Only the first PENG entry is sent, and the panel is hidden whether or not one was found.
    /// </summary>
    public void sm_peng_click()
    {
        List<PlayerOper> ret = GameRun.Self.mjHelper.CurrOper;
        if (ret.Count > 0)
        {
            for (int i = 0; i < ret.Count; i++)
            {
                if (ret[i].Oper == PaiOper.OPER_PENG)
                {
                    PaiArr.ReColor();
                    GameMsg.Self.SendMsg_4_21(ret[i].Oper, ret[i].Pai, 0);
                    uiDaojishi.Self.Hide();
                    break;
                }
            }
        }
        Hide();
    }

    /// <summary>
    /// Any of the five gang kinds counts. A single option is sent with the same seat- or tile-based
    /// value as in OperPai_Click, except that BGANG checks the entry's Pai.
    /// </summary>
    public void sm_gang_click()
    {
        List<PlayerOper> ret = GameRun.Self.mjHelper.CurrOper;
        if (ret.Count > 0)
        {
            List<int> idx = new List<int>();
            for (int i = 0; i < ret.Count; i++)
            {
                if (ret[i].Oper == PaiOper.OPER_LAIZIG || ret[i].Oper == PaiOper.OPER_BGANG || ret[i].Oper == PaiOper.OPER_AGANG || ret[i].Oper == PaiOper.OPER_PIZI || ret[i].Oper == PaiOper.OPER_MGANG)
                {
                    idx.Add(i);
                }
            }
            if (idx.Count > 1)
            {
                showOperSelect(idx, false);
            }
            else if (idx.Count == 1)
            {
                byte p = 0;

                PaiArr.ReColor();

                DeskData DeskInfo = GameRun.Self.currDeskData;
                PlayerOper oper = ret[idx[0]];
                switch (oper.Oper)
                {
                    case PaiOper.OPER_MGANG:
                        if (DeskInfo.CurrPlayerSeat == 3)
                        {
                            p = 50;
                        }
                        else if (DeskInfo.CurrPlayerSeat == 2)
                        {
                            p = 34;
                        }
                        else if (DeskInfo.CurrPlayerSeat == 1)
                        {
                            p = 18;
                        }
                        else
                        {
                            p = 2;
                        }
                        break;
                    case PaiOper.OPER_BGANG:

                        if (DeskInfo.BugangPaiNoFen.Contains(oper.Pai))
                        {
                            p = 64;
                        }
                        else
                        {
                            p = 65;
                        }
                        break;
                    case PaiOper.OPER_AGANG:
                        p = 66;
                        break;

                    default:
                        break;
                }
                GameMsg.Self.SendMsg_4_21(oper.Oper, oper.Pai, p);
                uiDaojishi.Self.Hide();
                Hide();
            }
        }
    }

    /// <summary>
    /// Only the first HU entry is sent. Its third argument is CurrPlayerSeat when CurrPlayerIndex
    /// is non-zero, and 4 otherwise.
    /// </summary>
    public void sm_hu_click()
    {
        List<PlayerOper> ret = GameRun.Self.mjHelper.CurrOper;
        DeskData DeskInfo = GameRun.Self.currDeskData;
        if (ret.Count > 0)
        {
            for (int i = 0; i < ret.Count; i++)
            {
                if (ret[i].Oper == PaiOper.OPER_HU)
                {
                    byte p = 0;
                    if (DeskInfo.CurrPlayerIndex != 0)
                    {
                        p = DeskInfo.CurrPlayerSeat;

                    }
                    else
                    {
                        p = 4;
                    }
                    GameMsg.Self.SendMsg_4_21(ret[i].Oper, ret[i].Pai,p);
                    break;
                }
            }
        }
        Hide();
    }


   
    /// <summary>
    /// Sends OPER_JIABEI carrying the tile of the first HU entry, then drops the last entry of the
    /// CurrOper list. If none remain and flgNeedSendGuo is set, it starts countdown type 2 for 1
    /// second and sends a pass; otherwise ShowOper is shown again for what remains.
    /// </summary>
    public void sm_bei_click()
    {
        List<PlayerOper> ret = GameRun.Self.mjHelper.CurrOper;
        if (ret.Count > 0)
        {

            for (int i = 0; i < ret.Count; i++)
            {

                if (ret[i].Oper == PaiOper.OPER_HU)
                {
                    GameMsg.Self.SendMsg_4_21(PaiOper.OPER_JIABEI, ret[i].Pai,0);
                    break;
                }
            }
        }

        Hide();
        ret.RemoveAt(ret.Count - 1);

        if (ret.Count == 0)
        {
            if (flgNeedSendGuo)
            {
                uiDaojishi.Self.ShowOper(2, 1.0f);
                GameMsg.Self.SendMsg_4_21(PaiOper.OPER_GUO, 0, 0);
            }
        }
        else
        {
            ShowOper(ret);          
        }

    }
    

    public void sm_guo_click()
    {
      
            // The pass part runs only when the guo button is visible or the player cannot discard.
            // While the player is in ting state, the countdown is also switched to auto.
            if ((gameBtnArr[5].activeSelf || !GameRun.Self.CanChupai))
            {
                if (uiDaojishi.Self.currOperType== 1)
                {
                    uiDaojishi.Self.Hide();
                }
                if (flgNeedSendGuo)
                {
                    GameMsg.Self.SendMsg_4_21(PaiOper.OPER_GUO, 0, 0);
                }
                if (GameRun.Self.currDeskData.haveTingpai[0])
                {
                    uiDaojishi.Self.IsAutoState = true;
               }
                Hide();

            }
        // TingpaiClick is set by sm_Ting_MouseClick, so passing after choosing ting undoes that
        // choice. It clears the hand's ting display, drops the last operation and shows any that
        // remain.
        if (GameRun.Self.TingpaiClick)
        {
            GameRun.Self.TingpaiClick = false;
            GameRun.Self.playerHandsPai.tingpai(0, false);
            List<PlayerOper> ret = GameRun.Self.mjHelper.CurrOper;
            ret.RemoveAt(ret.Count - 1);

            if (ret.Count == 0)
            {
               
                Hide();
            }
            else
            {
                ShowOper(ret);
            }
        }
        else
        {
            Hide();
           
        }

    }

    /// <summary>
    /// Highlighting on pointer entry happens only when there is exactly one chi option; with
    /// several, the popup tiles do it instead.
    /// </summary>
    public void sm_chi_MouseIn()
    {
        List<PlayerOper> ret = GameRun.Self.mjHelper.CurrOper;
        if (ret.Count > 0)
        {
            List<int> idx = new List<int>();
            for (int i = 0; i < ret.Count; i++)
            {
                if (ret[i].Oper == PaiOper.OPER_CHI_L || ret[i].Oper == PaiOper.OPER_CHI_M || ret[i].Oper == PaiOper.OPER_CHI_R)
                {
                    idx.Add(i);
                }
            }
            if (idx.Count == 1)
            {
                GameRun.Self.ActiveOperPai(ret[idx[0]]);
            }
        }
    }

    public void sm_peng_MouseIn()
    {
        if (GameRun.Self == null)
        {
            return;
        }
        List<PlayerOper> ret = GameRun.Self.mjHelper.CurrOper;
        if (ret.Count > 0)
        {
            for (int i = 0; i < ret.Count; i++)
            {
                if (ret[i].Oper == PaiOper.OPER_PENG)
                {
                    GameRun.Self.ActiveOperPai(ret[i]);
                    break;
                }
            }
        }
    }

    public void sm_gang_MouseIn()
    {
        List<PlayerOper> ret = GameRun.Self.mjHelper.CurrOper;
        if (ret.Count > 0)
        {
            List<int> idx = new List<int>();
            for (int i = 0; i < ret.Count; i++)
            {
                if (ret[i].Oper == PaiOper.OPER_LAIZIG || ret[i].Oper == PaiOper.OPER_BGANG || ret[i].Oper == PaiOper.OPER_AGANG || ret[i].Oper == PaiOper.OPER_PIZI || ret[i].Oper == PaiOper.OPER_MGANG)
                {
                    idx.Add(i);
                }
            }
            if (idx.Count == 1)
            {
                GameRun.Self.ActiveOperPai(ret[idx[0]]);
            }
        }
    }

    public void sm_Btn_MouseOut()
    {
        PaiArr.ReColor();
    }


    /// <summary>
    /// Shows the tiles that win for TingHuVal. When haveTingpai[1] is set, it also fills the second
    /// panel from Hupai[1].
    /// </summary>
    public void sm_Ting_Mouse()
    {
        DeskData DeskInfo = GameRun.Self.currDeskData;
        List<byte> curPai = GameRun.Self.Hupai[1];
        showTingArr(DeskInfo.retHu[DeskInfo.TingHuVal]);
        if (DeskInfo.haveTingpai[1])
        {
             UnityEngine.Debug.LogError("item====" + curPai.Count);
          
            foreach (byte item in curPai)
            {
                UnityEngine.Debug.LogError("item====" + item);
            }
            showDJTingArr(curPai);
        }
        
    }

    /// <summary>
    /// When the player can discard, the first TING entry sets TingpaiClick and highlights its
    /// tiles. Everything is then hidden, and only the guo button is shown again at position 0, so
    /// passing next goes through the TingpaiClick path in sm_guo_click.
    /// </summary>
    public void sm_Ting_MouseClick()
    {
        if (GameRun.Self.CanChupai)
        {
            List<PlayerOper> ret = GameRun.Self.mjHelper.CurrOper;
            foreach (PlayerOper v in ret)
            {
                if (v.Oper == PaiOper.OPER_TING)
                {
                    GameRun.Self.TingpaiClick = true;
                    GameRun.Self.ActiveOperPai(v);
                    break;
                }
            }
           
        }
       Hide();
       
        gameBtnArr[5].transform.localPosition = Offset*0;
        gameBtnArr[5].gameObject.SetActive(true);       
    }

    public void sm_Ting_MouseIn()
    {
        if (!GameRun.Self.CanChupai)
        {
        }
    }

    /// <summary>
    /// Both ting panels are hidden when the player cannot discard; the second panel is hidden in
    /// every case.
    /// </summary>
    public void sm_Ting_MouseOut()
    {
        if (!GameRun.Self.CanChupai)
        {
            if (objTingShow.activeSelf)
            {
                objTingShow.SetActive(false);
            }

                if (objDJTingShow.activeSelf)
            {
                objDJTingShow.SetActive(false);
            }
        }
        objDJTingShow.SetActive(false);
    }

    public void HideOperSelect()
    {
        objSelectShow.SetActive(false);
    }

    /// <summary>
    /// Worked chi layout for two options: j starts at 5, and tiles 5, 4 and 3 go to -50, -95 and
    /// -140. After a 15-unit gap, tiles 2, 1 and 0 go to -200, -245 and -290, and start ends at
    /// -350. The backgrounds then get widths 340 and 320, with option 0 leftmost and ascending left
    /// to right.
    /// </summary>
    private void showOperSelect(List<int> idxs, bool operchi)
    {
        int x = 45;
        int xCha = 15;
        int start = 0;
        List<PlayerOper> ret = GameRun.Self.mjHelper.CurrOper;
        List<byte> lzArr = GameRun.Self.currDeskData.LaiziArr;
        List<byte> gangArr = GameRun.Self.currDeskData.GangArr;

        foreach (Majiang m in operPaiArr)
        {
            m.gameObject.SetActive(false);
        }



        if (operchi)
        {
            int j = idxs.Count * 3 - 1;
            start = -50;
            for (int i = 0; i < idxs.Count; i++)
            {
                for (int k = 0; k < 3; k++)
                {
                    operPaiArr[j].transform.localPosition = new Vector3(start, 0, 0);
                    operPaiArr[j--].Visible = true;
                    start -= x;
                }
                start -= xCha;
            }

            for (int i = 0; i < idxs.Count; i++)
            {
                byte val = ret[idxs[i]].Pai;
                operPaiArr[i * 3].PaiVal = val;
                operPaiArr[i * 3].Owner = (byte)idxs[i];
                // Each chi option shows its Pai followed by Pai+1 and Pai+2, and all three tiles
                // carry the option's index in Owner for OperPai_Click.
                operPaiArr[i * 3 + 1].PaiVal = (byte)(val + 1);
                operPaiArr[i * 3 + 1].Owner = (byte)idxs[i];
                operPaiArr[i * 3 + 2].PaiVal = (byte)(val + 2);
                operPaiArr[i * 3 + 2].Owner = (byte)idxs[i];

                operPaiArr[i * 3].SetLaizi(lzArr, gangArr);
                operPaiArr[i * 3 + 1].SetLaizi(lzArr, gangArr);
                operPaiArr[i * 3 + 2].SetLaizi(lzArr, gangArr);
            }
        }
        else
        {
            // Gang options take one tile each, 60 units apart. With two options, tile 1 goes to
            // -50 and tile 0 to -110, and start ends at -170.
            int j = idxs.Count - 1;
            start = -50;
            for (int i = 0; i < idxs.Count; i++)
            {
                operPaiArr[j].transform.localPosition = new Vector3(start, 0, 0);
                operPaiArr[j--].Visible = true;
                start -= x + xCha;
            }


            for (int i = 0; i < idxs.Count; i++)
            {
                operPaiArr[i].PaiVal = ret[idxs[i]].Pai;
                operPaiArr[i].Owner = (byte)idxs[i];

                operPaiArr[i].SetLaizi(lzArr, gangArr);
            }
        }


        objSelectShow.SetActive(true);

        // Only the guo button stays among the operation buttons, so the player can back out of the
        // popup; ShowOperAddTime is then called with 5 seconds.
        gameBtnArr[0].SetActive(false);
        gameBtnArr[1].SetActive(false);
        gameBtnArr[2].SetActive(false);
        gameBtnArr[3].SetActive(false);
        gameBtnArr[5].SetActive(true);
        gameBtnArr[6].SetActive(false);
        gameBtnArr[4].SetActive(false);

        operBack[0].width = -start - 10;
        operBack[1].width = -start - 30;
        uiDaojishi.Self.ShowOperAddTime(5.0f);
    }

    /// <summary>
    /// A null list hides the panel instead. Tiles are 50 units apart and centred by integer
    /// division, so three tiles land at -50, 0 and 50, and two at -25 and 25. Each count label sits
    /// at (13,-18,-20) from its tile and shows GetDeskNoShow for that tile.
    /// </summary>
    public void showTingArr(List<byte> tArr)
    {
        if (tArr != null)
        {
            objTingShow.SetActive(true);
            foreach (Majiang m in tingPaiArr)
            {
                m.gameObject.SetActive(false);
            }
            foreach (UILabel l in paiNumArr)
            {
                l.enabled = false;
            }

            int n = tArr.Count;
            Vector3 v3 = new Vector3(-(n - 1) * 50 / 2, 0, 0);

            int idx = 0;
            for (int i = 0; i < tArr.Count; i++)
            {
                UnityEngine.Debug.LogError(tArr[i]);
            }
            foreach (byte b in tArr)
            {
                tingPaiArr[idx].PaiVal = b;
                tingPaiArr[idx].gameObject.SetActive(true);
                tingPaiArr[idx].transform.localPosition = v3;
                paiNumArr[idx].enabled = true;
                paiNumArr[idx].text = GameRun.Self.mjHelper.GetDeskNoShow(b).ToString();
                paiNumArr[idx].transform.localPosition = new Vector3(13, -18, -20) + v3;
                v3 += new Vector3(50, 0, 0);
                idx++;
            }

            // The two backgrounds grow by 50 per tile; for three tiles they are 180 and 170 wide.
            tingBack[0].width = idx * 50 + 30;
            tingBack[1].width = idx * 50 + 20;
        }
        else
        {
            objTingShow.SetActive(false);
        }
    }
    /// <summary>
    /// Mirrors showTingArr for the second panel, using tingPaiDJArr, paiNumDJArr and DJtingBack,
    /// with the same spacing, centring and nine-tile limit.
    /// </summary>
    public  void showDJTingArr( List<byte> tarr)
    {
        if (tarr != null)
        {
            objDJTingShow.SetActive(true);
            foreach (Majiang m in tingPaiDJArr)
            {
                m.gameObject.SetActive(false);
            }
            foreach (UILabel l in paiNumDJArr)
            {
                l.enabled = false;
            }

            int n = tarr.Count;
            Vector3 v3 = new Vector3(-(n - 1) * 50 / 2, 0, 0);

            int idx = 0;
            for (int i=0;i<tarr.Count;i++)
            {
                tingPaiDJArr[idx].PaiVal = tarr[i];
                tingPaiDJArr[idx].gameObject.SetActive(true);
                tingPaiDJArr[idx].transform.localPosition = v3;
                paiNumDJArr[idx].enabled = true;
                paiNumDJArr[idx].text = GameRun.Self.mjHelper.GetDeskNoShow(tarr[i]).ToString();
                paiNumDJArr[idx].transform.localPosition = new Vector3(13, -18, -20) + v3;
                v3 += new Vector3(50, 0, 0);
                idx++;
            }

            DJtingBack[0].width = idx * 50 + 30;
            DJtingBack[1].width = idx * 50 + 20;
        }
        else
        {
            objDJTingShow.SetActive(false);
        }
    }
}
