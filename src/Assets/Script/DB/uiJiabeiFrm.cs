/*
 * Doubling-choice panel. Show displays how many of bag item 3 the local player holds and tweens
 * the panel in. Each choice button checks that count before sending the choice to the server;
 * otherwise it opens the shop for item 3. Hide tweens the panel out and deactivates it only when
 * the reverse tween finishes.
 */
using UnityEngine;

public class uiJiabeiFrm : MonoBehaviour {

        [SerializeField]
        private UILabel currHave;
        private GameObject objself;
        private TweenTransform twAni;

        private void Awake()
        {
            objself = gameObject;
            objself.SetActive(false);
            twAni = GetComponent<TweenTransform>();
            twAni.enabled = false;
        }

        public void Show()
        {
            Player owner=Desk.Players[0];
            objself.SetActive(true);
            // Item 3 is the item every choice below checks; a missing item shows as 0.
            ItemSrc item = owner.Bag.FindItem(3);
            int num = 0;
            if (item != null)
            {
                num = owner.Bag.FindItem(3).Count;
            }
            currHave.text = num.ToString();


            twAni.PlayForward();
            // Clearing onFinished drops the deactivate callback an earlier Hide may have left, so
            // the forward play does not end by hiding the panel.
            twAni.onFinished.Clear();
        }

        public void sm_1_Click()
        {
            ItemSrc item = Desk.Players[0].Bag.FindItem(3);
            // Each button needs at least as many items as its multiplier: count > 0 for x1, > 1
            // for x2 and > 3 for x4. The multiplier is the second argument sent.
            if (item != null&&item.Count>0)
            {
                MessageLogic.SendMsg_2_74(3, 1, 0, 0, 0, string.Empty);
                Hide();
                uiDaojishi.Self.Hide();
            }
            else
            {
                ShopItem shopItem=ShopConfig.GetShopItemByID(3);
                UIManage.Self.GetFrm<UIFrmShopBuyItem>().ShowBuyItem(shopItem);
            }
        }
        public void sm_2_Click()
        {
            ItemSrc item = Desk.Players[0].Bag.FindItem(3);
            if (item != null && item.Count > 1)
            {
                MessageLogic.SendMsg_2_74(3, 2, 0, 0, 0, string.Empty);
                Hide();
                uiDaojishi.Self.Hide();
            }
            else
            {
                ShopItem shopItem = ShopConfig.GetShopItemByID(3);
                UIManage.Self.GetFrm<UIFrmShopBuyItem>().ShowBuyItem(shopItem);
            }
        }
        public void sm_4_Click()
        {
            // The x4 choice also needs VipInfo on the local player; without it a tip shows and
            // nothing is sent.
            if (Desk.Players[0].VipInfo == null)
            {
                UIManage.Self.ShowAllSuccesTips(ConstString.Constring.strCanSai2,10);
                return;
            }
            ItemSrc item = Desk.Players[0].Bag.FindItem(3);
            if (item != null && item.Count > 3)
            {
                MessageLogic.SendMsg_2_74(3, 4, 0, 0, 0, string.Empty);
                Hide();
                uiDaojishi.Self.Hide();
            }
            else
            {
                ShopItem shopItem = ShopConfig.GetShopItemByID(3);
                UIManage.Self.GetFrm<UIFrmShopBuyItem>().ShowBuyItem(shopItem);
            }
        }

        public void sm_No_click()
        {
            Hide();
            uiDaojishi.Self.Hide();
        }

        public void Hide()
        {
            // Callbacks are cleared first, so only one hide callback is attached however often
            // Hide is called.
            twAni.PlayReverse();
            twAni.onFinished.Clear();
            twAni.AddOnFinished(new EventDelegate(hide));
        }

        private void hide()
        {
            objself.SetActive(false);
        }
}
