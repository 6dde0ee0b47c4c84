/*
 * Runs the settlement window. Awake collects Majiang tile views from children named "0", "1" and
 * so on under three containers, then hides the window. Show with a result opens the window with a
 * tween and starts playAni. playAni lays out the tiles, reveals one scoring line every half
 * second, then shows the base fan total, the three label pairs and the final score. After 7 s it
 * ends the settlement and closes the window if it is still open. Show(null) reopens the window
 * with its buttons enabled and no animation.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using ClientSocket.GameNet;

public class uiFenFrm : MonoBehaviour
{
    GameObject objSelf;
    TweenTransform twAni;

    [SerializeField]
    UILabel Jibenfanshu0 = null;
    [SerializeField]
    UILabel Jibenfanshu1 = null;
    [SerializeField]
    UILabel Jibenfanshu2 = null;

    [SerializeField]
    UILabel txtDijin = null;
    [SerializeField]
    UILabel txtHuName =null;
    [SerializeField]
    uiSfItem[] itemArr = null;

    [SerializeField]
    GameObject btnClose = null;
    [SerializeField]
    GameObject btnShared = null;

    [SerializeField]
    UILabel[] baopai = new UILabel[6];

    [SerializeField]
    Transform transChipg = null;
    [SerializeField]
    Transform transBuhua = null;
    [SerializeField]
    Transform transHands = null;

    List<Transform> aniItems = new List<Transform>();
    List<UILabel> anilb0 = new List<UILabel>();
    List<UILabel> anilb1 = new List<UILabel>();

    List<Majiang> handspai = new List<Majiang>();
    List<Majiang> chipgpai = new List<Majiang>();
    List<Majiang> buhpai = new List<Majiang>();

    void Awake()
    {
        Jibenfanshu0.gameObject.SetActive(false);
        Jibenfanshu1.gameObject.SetActive(false);
        Jibenfanshu2.gameObject.SetActive(false);


        objSelf = this.gameObject;
        twAni = this.gameObject.GetComponent<TweenTransform>();
        twAni.enabled = false;

        // Each container's children must be named 0 to count-1, because they are found by index
        // name.
        int cnt = transBuhua.childCount;
        for (int i = 0; i < cnt; i++)
        {
            buhpai.Add(transBuhua.FindChild(i.ToString()).GetComponent<Majiang>());
        }
        cnt = transChipg.childCount;
        for (int i = 0; i < cnt; i++)
        {
            chipgpai.Add(transChipg.FindChild(i.ToString()).GetComponent<Majiang>());
        }
        cnt = transHands.childCount;
        for (int i = 0; i < cnt; i++)
        {
            handspai.Add(transHands.FindChild(i.ToString()).GetComponent<Majiang>());
        }

        objSelf.SetActive(false);
    }

    /// <summary>
    /// Plays the open tween backwards and deactivates the window when it ends. The clear keeps a
    /// single hide callback.
    /// </summary>
    public void Hide()
    {
        twAni.PlayReverse();
        twAni.onFinished.Clear();
        twAni.onFinished.Add(new EventDelegate(hide));
    }

    void hide()
    {
        objSelf.SetActive(false);
    }

    public void Show(SuanfenRet ret)
    {
        objSelf.SetActive(true);
        if (ret != null)
        {
            txtDijin.text = GameRun.Self.currDeskData.DeskDijin.ToString();
            for (int i=0; i<itemArr.Length; i++)
            {
                itemArr[i].Init(ret, i);
            }
        }
        // The tween is reset and run forward with its callbacks cleared, so an earlier Hide
        // callback cannot deactivate the window as it opens.
        twAni.ResetToBeginning();
        twAni.enabled = true;
        twAni.onFinished.Clear();
        twAni.PlayForward();

        if (ret != null)
        {
            // Close and share stay hidden until playAni has shown the final score.
            btnClose.SetActive(false);
            btnShared.SetActive(false);
            // Runs on UIManage, so deactivating this window does not stop the coroutine; the
            // activeSelf check at its end covers that case.
            UIManage.Self.StartCoroutine(playAni(ret));
        }
        else
        {
            btnShared.SetActive(true);
            btnClose.SetActive(true);
        }
    }

    private IEnumerator playAni(SuanfenRet ret)
    {
        Jibenfanshu0.gameObject.SetActive(false);
        Jibenfanshu1.gameObject.SetActive(false);
        Jibenfanshu2.gameObject.SetActive(false);

        for (int i = 0; i < 6; i++)
        {
            baopai[i].gameObject.SetActive(false);
        }

        List<byte> laizi = GameRun.Self.currDeskData.LaiziArr;
        List<byte> gang = GameRun.Self.currDeskData.GangArr;

        // Each result array must hold at least as many entries as there are tile views. A value of
        // 0 or less hides that slot, and shown tiles are marked using the desk's laizi and gang
        // lists.
        for (int i=0,len= handspai.Count; i < len; i++)
        {
            if(ret.hands[i]>0)
            {
                handspai[i].gameObject.SetActive(true);
                handspai[i].PaiVal = ret.hands[i];
                handspai[i].SetLaizi(laizi, gang);
            }
            else
            {
                handspai[i].gameObject.SetActive(false);
            }
        }

        for (int i = 0, len = chipgpai.Count; i < len; i++)
        {
            if (ret.cpg[i] > 0)
            {
                chipgpai[i].gameObject.SetActive(true);
                chipgpai[i].PaiVal = ret.cpg[i];
                chipgpai[i].SetLaizi(laizi, gang);
            }
            else
            {
                chipgpai[i].gameObject.SetActive(false);
            }
        }

        for (int i = 0, len = buhpai.Count; i < len; i++)
        {
            if (ret.buhua[i] > 0)
            {
                buhpai[i].gameObject.SetActive(true);
                buhpai[i].PaiVal = ret.buhua[i];
                buhpai[i].SetLaizi(laizi, gang);
            }
            else
            {
                buhpai[i].gameObject.SetActive(false);
            }
        }

        float anitime = 0.2f;
        yield return new WaitForSeconds(0.5f);

        int winIdx = ret.WinnerIndex;

        // One line per scoring item, indexed by j. Items named HTY_4GUI1 or HTY_19KE are shown
        // without a fan count.
        for (int j = 0; j < ret.itemArr.Count; j++)
        {
            if(ret.itemArr[j].name == GameString.cnString.HTY_4GUI1)
            {
                itemArr[0].ShowItem(ret.itemArr[j].name, string.Empty, j, true);
            }else if(ret.itemArr[j].name == GameString.cnString.HTY_19KE)
            {
                itemArr[0].ShowItem(ret.itemArr[j].name, string.Empty, j, true);
            }
            else
            {
                itemArr[0].ShowItem(ret.itemArr[j].name, ret.itemArr[j].fan + GameString.cnString.Sf_fan, j, true);
            }
                
            yield return new WaitForSeconds(0.5f);
        }


        // All three total labels get the same text; the choice of which one to show comes after.
        Jibenfanshu0.text = string.Format("{0}{1}", ret.jibenfanshu, GameString.cnString.Sf_fan);
        Jibenfanshu1.text = string.Format("{0}{1}", ret.jibenfanshu, GameString.cnString.Sf_fan);
        Jibenfanshu2.text = string.Format("{0}{1}", ret.jibenfanshu, GameString.cnString.Sf_fan);
        
        yield return new WaitForSeconds(0.5f);

        // Picks the total label by item count: up to 6 uses label 0, 7 to 12 uses label 1, and
        // more uses label 2. For example, 8 items show Jibenfanshu1.
        if (ret.itemArr.Count <= 6)
        {
            Jibenfanshu0.gameObject.SetActive(true);
            Jibenfanshu1.gameObject.SetActive(false);
            Jibenfanshu2.gameObject.SetActive(false);
        }
        else if (ret.itemArr.Count > 6 && ret.itemArr.Count <= 12)
        {
            Jibenfanshu1.gameObject.SetActive(true);
            Jibenfanshu0.gameObject.SetActive(false);
            Jibenfanshu2.gameObject.SetActive(false);
        }
        else
        {
            Jibenfanshu2.gameObject.SetActive(true);
            Jibenfanshu1.gameObject.SetActive(false);
            Jibenfanshu0.gameObject.SetActive(false);
        }

        // Reveals three label pairs 0.05 s apart from ani0 and ani1 at indexes 0 to 2; both arrays
        // need at least three entries.
        yield return new WaitForSeconds(0.05f);
        baopai[0].gameObject.SetActive(true);
        baopai[1].gameObject.SetActive(true);
        baopai[0].text = ret.ani0[0];
        baopai[1].text = ret.ani1[0];
        
        yield return new WaitForSeconds(0.05f);
        baopai[2].gameObject.SetActive(true);
        baopai[3].gameObject.SetActive(true);
        baopai[2].text = ret.ani0[1];
        baopai[3].text = ret.ani1[1];
        
        yield return new WaitForSeconds(0.05f);
        baopai[4].gameObject.SetActive(true);
        baopai[5].gameObject.SetActive(true);
        baopai[4].text = ret.ani0[2];
        baopai[5].text = ret.ani1[2];
        
        // The winner's multiplier is shown only when it is above 1.
        if (GameRun.Self.currDeskData.JiaBeiVal[winIdx] > 1)
        {
            itemArr[0].ShowJiabei(GameRun.Self.currDeskData.JiaBeiVal[winIdx]);
        }
        

        // ShowDafei runs once for each true flag among the first two, so it can run twice.
        for (int j = 0;j<2;j++)
        {
            if(ret.isdafei[j])
            {
                itemArr[0].ShowDafei();
            }
        }

        itemArr[0].ShowDefen(ret.defenlong[0]);

        btnClose.SetActive(true);
        btnShared.SetActive(true);

        // G_SuanFenOver runs after 7 s even if the user closed the window. The window is closed
        // only if it is still open, so showPay does not run a second time.
        yield return new WaitForSeconds(7f);
        GameRun.Self.G_SuanFenOver();
        if (objSelf.activeSelf)
        {
            sm_close_click();
        }
    }

    /// <summary>
    /// Calls showPay before starting the hide tween.
    /// </summary>
    public void sm_close_click()
    {
        GameRun.Self.showPay();
        Hide();
    }

    public void sm_share_click()
    {
        // Uses the function bar's screenshot in share mode.
        uiBtnFunction.Self.sm_share_click();
    }
}
