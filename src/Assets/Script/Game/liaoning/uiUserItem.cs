/*
 * Shows one player's nick and coins from Desk.Players by index, and hides with an optional 0.5
 * second fade. ShowUser snaps alpha back to 1, so a card faded out earlier becomes visible again.
 */
using UnityEngine;

/// <summary>
/// 开局界面上一个玩家的名片
/// </summary>
public class uiUserItem : MonoBehaviour
{
    [SerializeField]
    UILabel lbNick = null;
    [SerializeField]
    UILabel lbCoin = null;

    public void SetUser(int index)
    {
        Player p = Desk.Players[index];
        lbNick.text = p.Nick;
        lbCoin.text = p.m_Coin0.ToString();
    }

    public void ShowUser(int index)
    {
        SetUser(index);
        gameObject.SetActive(true);
        TweenAlpha.Begin(gameObject, 0f, 1f);
    }

    public void Hide(bool ani)
    {
        if (ani)
        {
            TweenAlpha tw = TweenAlpha.Begin(gameObject, 0.5f, 0f);
            tw.onFinished.Clear();
            // Clearing first keeps only one hide callback on the reused tween.
            tw.onFinished.Add(new EventDelegate(hide));
        }
        else
        {
            hide();
        }
    }

    void hide()
    {
        gameObject.SetActive(false);
    }
}
