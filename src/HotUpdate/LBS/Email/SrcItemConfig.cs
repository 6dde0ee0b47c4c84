using System.Collections.Generic;
using UnityEngine;
using LitJson;

/// <summary>
/// 道具表和商城表，从 Assets/Resources/Config/items.json 读
/// </summary>
public class SrcItemConfig
{
    public List<ItemSrc> SrcList;
    public List<ShopItem> ShopList;

    public static SrcItemConfig Load()
    {
        // Resources.Load gives null for a missing asset, so reading .text then throws.
        return JsonMapper.ToObject<SrcItemConfig>(Resources.Load<TextAsset>("Config/items").text);
    }

    public ItemSrc GetSrcItemById(int id)
    {
        return SrcList.Find(s => s.Srcid == id);
    }
}
