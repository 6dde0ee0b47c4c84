/// <summary>
/// 商城的一个商品（Config/items.json 的 ShopList）
/// </summary>
public class ShopItem
{
    public int Srcid;//卖的道具
    public int ShopType;//4=隐藏礼物，直接用货币送
    public int CoinType;//0=金币 1=积成就币
    public long CoinVal;//价格
}
