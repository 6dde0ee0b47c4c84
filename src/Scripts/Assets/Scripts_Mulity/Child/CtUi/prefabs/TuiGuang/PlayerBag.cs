/*
 * Bag of items; FindItem returns the first item with that id, or null when none matches.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>背包 (背包消息 1-3 填写)</summary>
public class PlayerBag
{
    public List<ItemSrc> Items = new List<ItemSrc>();

    public ItemSrc FindItem(int srcId)
    {
        return Items.Find(i => i.Srcid == srcId);
    }
}
