/*
 * Shows floating text: Show resets the label, moves it up 100 units with ease-in while it fades
 * over 3 s, and hides the item when the move finishes.
 */
using UnityEngine;

public class uiFenItem : MonoBehaviour {

    [SerializeField]
    UILabel lbTxt = null;

    GameObject objlbtxt = null;
    GameObject objSelf = null;

    void Awake()
    {
        objSelf = this.gameObject;
        objlbtxt = lbTxt.gameObject;

        Hide();
    }


    public void Show(string txt)
    {
        objSelf.SetActive(true);
        lbTxt.text = txt;

        var ts = objlbtxt.transform;
        ts.localPosition = Vector3.zero;
        ts.localScale = new Vector3(1, 1, 1);

        lbTxt.alpha = 1f;
        TweenPosition tw = TweenPosition.Begin(objlbtxt, 3f, new Vector3(0, 100f, 0));
        tw.method = UITweener.Method.EaseIn;
        TweenAlpha.Begin(objlbtxt, 3f, 0f);
        // The tween component is reused by each Show, so clearing first stops Hide callbacks from
        // piling up.
        tw.onFinished.Clear();
        tw.onFinished.Add(new EventDelegate(Hide));
    }

    public void Hide()
    {
        objSelf.SetActive(false);
    }
}
