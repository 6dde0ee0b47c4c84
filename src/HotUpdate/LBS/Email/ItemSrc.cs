using UnityEngine;

/// <summary>
/// 道具：背包里的只有 Srcid 和 Count，名字和图标从道具表里按 Srcid 找
/// </summary>
public class ItemSrc
{
    public int Srcid;
    public int Count;
    public string Name;//道具表里的名字
    public string Ico;//道具表里的图标名

    public string SrcName
    {
        get { return GameConfig.SrcItemList.GetSrcItemById(Srcid).Name; }
    }

    //没有美术资源：给一张空白图
    public Texture GetItemIco()
    {
        return new Texture2D(64, 64) { name = GameConfig.SrcItemList.GetSrcItemById(Srcid).Ico };
    }
}
