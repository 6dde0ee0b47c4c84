/*
 * Front for the result panels. ShowHupai passes a win result to the uiHuPai panel, and ShowSuanfen
 * shows or hides the uiFenFrm score panel. haveSuanfenfrm records that a score result has been
 * shown, and the bool-only overload does nothing until then.
 */
using UnityEngine;

public class uiSuanfen : MonoBehaviour {

        [SerializeField]
        private uiHuPai huPaiFrm;
        [SerializeField]
        private uiFenFrm suanFenFrm;
        
        //标记是否播放过算分动画
        private bool haveSuanfenfrm=false;

        private static uiSuanfen self = null;
        public static uiSuanfen Self
        {
            get { return self; }
        }

        private void Start()
        {
            if (self == null)
            {
                self = this;
            }
        }

        private void FindTransform(Transform[] tmp)
        {
            for (int i = 0; i < tmp.Length; i++)
            {
                // Slot i takes the child named "user" plus i; for example, slot 2 comes from
                // "user2".
                string str = "user" + i.ToString();
                tmp[i] = gameObject.transform.FindChild(str).GetComponent<Transform>();
            }
        }

        /// <summary>
        /// 胡牌
        /// </summary>
        /// <param name="ret"></param>
        public void ShowHupai(GameHuRet ret)
        {
            huPaiFrm.Show(ret);
        }

        /// <summary>
        /// 算分
        /// </summary>
        public void ShowSuanfen(SuanfenRet ret ,bool vis)
        {
            if (vis)
            {
                suanFenFrm.Show(ret);
                // Set only here and never cleared in this class.
                haveSuanfenfrm = true;
            }
            else
            {
                suanFenFrm.Hide();
            }
        }
        /// <summary>
        /// 关闭/打开算分界面
        /// </summary>
        /// <param name="vis"></param>
        public void ShowSuanfen(bool vis)
        {
            if (haveSuanfenfrm)
            {
                if (vis)
                {
                    // Reopens the panel with null rather than a result.
                    suanFenFrm.Show(null);
                }
                else
                {
                    suanFenFrm.Hide();
                }
            }
        }
    }
