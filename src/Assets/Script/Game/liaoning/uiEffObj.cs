/*
 * Keeps one uiUserEff per seat, hides them all at Start, and plays an item effect from one seat
 * toward another with an optional score label.
 */
using UnityEngine;

public class uiEffObj : MonoBehaviour
{
    [SerializeField]
    uiUserEff[] userArr;

    static uiEffObj self = null;
    public static uiEffObj Self { get { return self; } }

    void Start()
    {
        if (self == null)
            self = this;

        foreach( uiUserEff a in userArr )
        {
            a.Hide();
        }
    }

    public void ShowEff(int use_idx, int rec_idx, int itemid, int val)
    {
        // The score label belongs to the receiving seat. For example, 5 shows "+5" and -3 shows
        // "-3"; 0 passes null, so no score text is shown.
        UILabel txt = userArr[rec_idx].piaofen;
        if (val > 0)
        {
            txt.text = "+" + val.ToString();
        }
        else if (val < 0)
        {
            txt.text = val.ToString();
        }
        else
        {
            txt = null;
        }

        userArr[use_idx].Play(userArr[rec_idx].transRec, itemid, txt);
    }
}
