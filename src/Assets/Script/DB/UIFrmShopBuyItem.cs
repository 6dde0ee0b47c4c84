/*
 * Fills the buy dialog from a ShopItem. The name and icon come from the item source with the same
 * Srcid, and the price comes from CoinVal. The coin sprite name is coin plus CoinType, so type 1
 * gives coin1.
 */
using UnityEngine;

/// <summary>
/// 购买道具：道具、价格和货币类型
/// </summary>
public class UIFrmShopBuyItem : UIFrmBase
{
    [SerializeField]
    UILabel lbName = null;
    [SerializeField]
    UILabel lbPrice = null;
    [SerializeField]
    UISprite spCoin = null;//货币图标
    [SerializeField]
    UITexture txIco = null;

    public void ShowBuyItem(ShopItem item)
    {
        ItemSrc src = GameConfig.SrcItemList.GetSrcItemById(item.Srcid);
        lbName.text = src.SrcName;
        txIco.mainTexture = src.GetItemIco();
        lbPrice.text = item.CoinVal.ToString();
        spCoin.spriteName = "coin" + item.CoinType;
        Show();
    }

    public void sm_close_click()
    {
        Hide();
    }
}
