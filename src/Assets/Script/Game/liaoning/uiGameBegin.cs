/*
 * Runs the two-seat pre-game intro overlay. ShowReady opens it with the local player shown and the
 * opponent's slot prepared. Show plays the intro: the backdrop fades in, the stake appears, the
 * opponent is revealed, then the jiabei window opens and the richer player gets a wealth-rank
 * label. The intro ends with a 5 s type-5 countdown, whose expiry calls HideJiabei. Hide fades the
 * overlay out, starts the stake fly-in and shows each seat's user info before deactivating.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using ClientSocket.GameNet;

public class uiGameBegin : MonoBehaviour
{

    [SerializeField]
    uiUserItem[] userArr = null;

    [SerializeField]
    uiJiabeiFrm jiabeiFrm = null;
    [SerializeField]
    UISprite backColor = null;

    [SerializeField]
    GameObject[] bgArr = null;

    [SerializeField]
    UILabel[] pMoneyIndex = null;

    static uiGameBegin self = null;

    public static uiGameBegin Self { get { return self; } }

    public void ShowReady()
    {
        // Does nothing if the overlay is already open.
        if (!this.gameObject.activeSelf)
        {
            UIManage.Self.GetFrm<UIFrmTips>().Hide();
            this.gameObject.SetActive(true);

            // Seat 0 is the local player; the loops from 1 cover only the opponent seat.
            byte my_index = 0;
            for (byte i = 1; i < 2; i++)
            {
                uiUserinfo.Self.HideUser(i, false);
                bgArr[i].SetActive(true);
                userArr[i].Hide(false);
            }
            userArr[my_index].SetUser(my_index);
            userArr[my_index].ShowUser(my_index);

            foreach (UILabel lb in pMoneyIndex)
            {
                lb.gameObject.SetActive(false);
            }
        }
    }

    void Awake()
    {
        if (self == null)
            self = this;

        // The backdrop is 10 units larger than the reference screen in each dimension so no edge
        // shows.
        backColor.width = UIFrmBase.normalScreenWidth + 10;
        backColor.height = UIFrmBase.normalScreenHeight + 10;
        this.gameObject.SetActive(false);
    }

    public void Show()
    {
        this.gameObject.SetActive(true);
        for (int i = 1; i < 2; i++)
        {
            userArr[i].SetUser(i);
        }
        StartCoroutine(playani());
    }

    IEnumerator playani()
    {
        backColor.alpha = 0f;
        // Fades from 0 to 0.6 over 0.5 s after a 0.5 s delay.
        TweenAlpha tw = TweenAlpha.Begin(backColor.gameObject, 0.5f, 0.6f);
        tw.delay = 0.5f;
        tw.from = 0;
        tw.to = 0.6f;
        uiBtnFunction.Self.ShowDijin();
        for (int i = 1; i < 2; i++)
        {
            bgArr[i].SetActive(false);
            userArr[i].ShowUser(i);
        }

        yield return new WaitForSeconds(0.5f);
        jiabeiFrm.Show();
        List<tmpMoney> infos = new List<tmpMoney>();
        yield return new WaitForSeconds(0.5f);
        for (byte i = 0; i < 2; i++)
        {
            infos.Add(new tmpMoney(i, Desk.Players[i].m_Coin0));
        }

        // Sorts seats by m_Coin0 in descending order. Only the first entry gets a label, because
        // the loop stops at 1, and it reads strCaifuIndex with 1.
        infos.Sort((a, b) => { return b.coin.CompareTo(a.coin); });
        for (byte i = 0; i < 1; i++)
        {
            pMoneyIndex[infos[i].index].gameObject.SetActive(true);
            if(i==0)
            {
                pMoneyIndex[infos[i].index].text = string.Format(ConstString.Constring.strCaifuIndex, (i + 1));
            }
            else
            {
                pMoneyIndex[infos[i].index].text = string.Format(ConstString.Constring.strCaifuIndex1, (i + 1));
            }
            yield return new WaitForSeconds(0.2f);
        }
        // Type 5 makes uiDaojishi call HideJiabei on expiry; true raises the bar.
        uiDaojishi.Self.ShowOper(5, 5f, true);
    }


    public void Hide()
    {
        StartCoroutine(hideani());
    }

    IEnumerator hideani()
    {
        float time = 0.5f;
        TweenAlpha tw = TweenAlpha.Begin(backColor.gameObject, time, 0f);
        tw.delay = 0f;
        uiBtnFunction.Self.ShowDijinAni();
        for (int i = 0; i < 2; i++)
        {
            userArr[i].Hide(true);
        }
        // Waits for the fade to finish before showing user info and deactivating.
        yield return new WaitForSeconds(time);
        for (byte i = 0; i < 2; i++)
        {
            uiUserinfo.Self.ShowUserInfo(i);
        }
        this.gameObject.SetActive(false);
    }

    public void HideJiabei()
    {
        jiabeiFrm.Hide();
        uiDaojishi.Self.Hide();
    }

    public class tmpMoney
    {
        public int index;
        public long coin;

        public tmpMoney(int i, long c)
        {
            index = i;
            coin = c;
        }
    }
}
