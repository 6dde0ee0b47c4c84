/*
 * Yes/no dialog that adds or removes a friend: Show fills it and stores the target, unless
 * UiFrmNewLBS.isLock is set, and sm_click_yes sends the matching friend operation and then hides
 * it.
 */
using UnityEngine;
using LitJson;
public class Confirm : MonoBehaviour {
    private string UID = string.Empty;                      //uid
    private int Idx = 0;
    [SerializeField]
    UILabel tip;
    [SerializeField]
    UILabel lbnick;

    public void Show(string uid,int idx,string nick)
    {
        if (!UiFrmNewLBS.isLock)
        {
            this.gameObject.SetActive(true);
            Idx = idx;
            UID = uid;
            lbnick.text = nick;
            // idx 0 means delete; any other value means add.
            if (idx == 0)
            {
                tip.text = ConstString.Constring.strDelete + ConstString.Constring.strHaoyou;
            }
            else
            {
                tip.text = ConstString.Constring.strADD + ConstString.Constring.strHaoyou;
            }
        }
    }

    public void sm_click_yes()
    {
        if (UID != string.Empty)
        {
            // Operation 3 deletes and operation 2 adds; an empty UID sends nothing.
            if (Idx == 0)
            {
                OperWWW.Self.friendOper(3, UID, string.Empty, false);
            }
            else
            {
                OperWWW.Self.friendOper(2, UID, string.Empty, false);
            }
        }
        sm_click_no();
    }

    public void sm_click_no()
    {
        this.gameObject.SetActive(false);
    }
}
