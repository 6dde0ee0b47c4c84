/*
 * Scrolls queued broadcast messages across a banner. state 0 is idle, 1 means the backdrop is on
 * and the next message can start, and 2 means a message is scrolling. AddMessage queues a message
 * and calls ShowMessage, which starts one only when not already scrolling. onfinish, attached to
 * the label's TweenPosition, starts the next message or clears the banner.
 */
using System.Collections.Generic;
using ClientSocket.GameNet;
using UnityEngine;

public class uiGameLaba : MonoBehaviour
{
    [SerializeField]
    UILabel txtmsg = null;
    [SerializeField]
    UISprite backimg = null;

    private List<string> allmsg = new List<string>();

    static uiGameLaba self = null;
    public static uiGameLaba Self { get { return self; } }

    // Use this for initialization
    void Start()
    {
        if (self == null)
            self = this;

        txtmsg.text = string.Empty;
        backimg.enabled = false;
        state = 0;
        // The label needs a TweenPosition component at Start. The later Begin calls reuse it, so
        // this callback fires after each scroll.
        txtmsg.GetComponent<TweenPosition>().onFinished.Add(new EventDelegate(onfinish));

    }

    int state = 0;
    /// <summary>
    /// While a message is scrolling, state is 2 and this call leaves the new message queued.
    /// </summary>
    public void ShowMessage()
    {
        if (state == 0)
        {
            state = 1;
            backimg.enabled = true;
        }

        if (state == 1)
        {
            state = 2;
            string txt = allmsg[0];
            allmsg.RemoveAt(0);
            txtmsg.text = txt;
            txtmsg.transform.localPosition = new Vector3(240, 0, 0);
            // Scrolls from x=240 to -240 minus the label width at 0.02 s per unit. For example, a
            // 200-wide label travels 680 units in 13.6 s.
            int width = 480 + txtmsg.width;
            float aniTime = width * 0.02f;
            TweenPosition.Begin(txtmsg.gameObject, aniTime, new Vector3(-240 - txtmsg.width, 0, 0));
        }
    }

    void onfinish()
    {
        if (state == 2)
        {
            if (allmsg.Count > 0)
            {
                state = 1;
                ShowMessage();
            }
            else
            {
                backimg.enabled = false;
                txtmsg.text = string.Empty;
                state = 0;
            }
        }
    }

    public void AddMessage(string msg)
    {
        allmsg.Add(msg);
        ShowMessage();
    }
}
