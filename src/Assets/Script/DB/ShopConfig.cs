/*
 * Shop lookups over ShopItem lists. LoadShopList reads from SrcItemConfig, while GetShopItemByID
 * searches GameConfig.ShopList. Find returns the first match, or null when none matches.
 */
using System.Collections.Generic;

/// <summary>
/// 商城表（Config/items.json 的 ShopList）
/// </summary>
public static class ShopConfig
{
    public static List<ShopItem> LoadShopList()
    {
        return SrcItemConfig.Load().ShopList;
    }

    /// <summary>
    /// 卖这个道具的商品
    /// </summary>
    public static ShopItem GetShopItemByID(int srcid)
    {
        return GameConfig.ShopList.Find(s => s.Srcid == srcid);
    }

    /// <summary>
    /// 用这种货币卖这个道具的商品
    /// </summary>
    public static ShopItem GetShopItemByCointype(List<ShopItem> list, int coinType, int srcid)
    {
        return list.Find(s => s.CoinType == coinType && s.Srcid == srcid);
    }
}
