/*
 * Gift effect. Play flies a gift object from transSend to the receiver. laterani then swaps it for
 * the hit effect at the receiver and plays a sound. For frame gifts it steps through an 8-frame
 * sprite sheet before hiding everything. An optional score label fades and rises as the hit effect
 * appears.
 */
using UnityEngine;
using System.Collections;

public class uiUserEff : MonoBehaviour{

        [SerializeField]
        private GameObject[] objArr;
        public Transform transRec, transSend;
        public UILabel piaofen;


        public void Play(Transform tRec, int itemid, UILabel meilFen)
        {
            // Maps the gift type to the flying object and its hit effect: TYPE_JF uses 0 and 2
            // with no frames, TYPE_COIN 1 and 3, and TYPE_HUA 4 and 5. Any other id leaves index
            // at -1, so Play only hides.
            int index = -1;
            int endIndex=2;
            bool isFrame = true;
            // Hides first, so objects still visible from an earlier gift are cleared.
            Hide();
            if (itemid == (int)GameConfig.SendGiftType.TYPE_JF)
            {
                index = 0;
                endIndex = 2;
                isFrame = false;
            }
            else if (itemid == (int)GameConfig.SendGiftType.TYPE_COIN)
            {
                index = 1;
                endIndex = 3;
            }            
            else if(itemid==(int)GameConfig.SendGiftType.TYPE_HUA)//大喜滴
            {
                index = 4;
                endIndex = 5;
            }

            if (index > -1)
            {
                objArr[index].SetActive(true);
                objArr[index].transform.localPosition = Vector3.zero;
                objArr[index].transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);
                // The hit effect is placed on the receiver now, while it is still hidden.
                objArr[endIndex].transform.position = tRec.position;

                // Scales up over 0.3 s, then moves from transSend to tRec over 0.4 s after a 0.3 s
                // delay. Arrival is at 0.7 s, the same wait used in laterani.
                TweenScale.Begin(objArr[index], 0.3f, new Vector3(1f, 1f, 1f));
                TweenTransform ttw = TweenTransform.Begin(objArr[index], 0.4f, transSend, tRec);
                ttw.delay = 0.3f;
                SoundHelper.Self.PlaySound("eMove");

                if (meilFen != null)
                {
                    // The score label is reset hidden, centred and opaque, so each play starts its
                    // fade from the same state.
                    meilFen.gameObject.SetActive(false);
                    meilFen.transform.localPosition = Vector3.zero;
                    meilFen.alpha = 1f;
                }

                StartCoroutine(laterani(index, endIndex, isFrame, meilFen));
            }
        }

        private IEnumerator laterani(int obj, int eff, bool isframe, UILabel meilFen)
        {
            yield return new WaitForSeconds(0.7f);
            Hide();
            objArr[eff].SetActive(true);

            if (meilFen != null)
            {
                meilFen.gameObject.SetActive(true);
                // Fades to alpha 0 and rises to local y 40 over 1 s.
                TweenAlpha.Begin(meilFen.gameObject, 1f, 0f);
                TweenPosition.Begin(meilFen.gameObject, 1f, new Vector3(0, 40f, 0));
            }

            if (!isframe)
            {
                SoundHelper.Self.PlaySound("eFlower");
                yield return new WaitForSeconds(1f);
                Hide();
            }
            else
            {
                SoundHelper.Self.PlaySound("eEgg");
                UITexture anitexture=objArr[eff].GetComponentInChildren<UITexture>();
                int flame = 0;
                float x = 0f;
                float y = 0.5f;
                // Eight frames of a 0.25 x 0.5 cell, 0.15 s each. Frames 1 to 4 are at y 0.5 with
                // x 0, 0.25, 0.5 and 0.75; frames 5 to 8 are at y 1 with the same x steps.
                // Everything hides 0.3 s after the last frame.
                while (flame < 8)
                {
                    anitexture.uvRect = new Rect(x, y, 0.25f, 0.5f);
      
                    flame++;
                    if (flame == 4)
                    {
                        y = 1f;
                        x = 0f;
                    }
                    else
                    {
                        x += 0.25f;
                    }
                    yield return new WaitForSeconds(0.15f);
                }
                yield return new WaitForSeconds(0.3f);
                Hide();
            }
        }

        public void Hide()
        {
            foreach (GameObject obj in objArr)
            {
                obj.SetActive(false);
            }
            // piaofen is hidden along with the objects, so it must be assigned.
            piaofen.gameObject.SetActive(false);
        }
}
