/*
 * Shows the laizi tile. Start hides it, and Show fills the Majiang view and makes it visible only
 * when the first listed tile value is non-zero.
 */
using UnityEngine;
using System.Collections.Generic;

public class uiLaizi : MonoBehaviour {
        private static uiLaizi self = null;

        public static uiLaizi Self
        {
            get { return uiLaizi.self; }
        }

        [SerializeField]
        private Majiang laizi;

        private void Start()
        {
            if (self == null)
            {
                self = this;
            }
            Init();
        }

        public void Init()
        {
            gameObject.SetActive(false);
        }

        public void Show(List<byte> lzArr, List<byte> gangArr)
        {
            // lzArr must hold at least one entry. A first value of 0 leaves the panel as it was.
            if (lzArr[0] != 0)
            {
                gameObject.SetActive(true);
                laizi.PaiVal = lzArr[0];
                laizi.SetLaizi(lzArr, gangArr);
            }
        }
}
