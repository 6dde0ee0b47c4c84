using System;
using System.Collections.Generic;
using System.IO;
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
        string path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Assets/Resources/Config/items.json");
        return JsonMapper.ToObject<SrcItemConfig>(File.ReadAllText(path));
    }

    public ItemSrc GetSrcItemById(int id)
    {
        return SrcList.Find(s => s.Srcid == id);
    }
}
