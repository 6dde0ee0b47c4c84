using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public static class ShopConfig
{
    public static ShopItem GetShopItemByID(int a0) { throw new System.NotImplementedException(); }
    public static ShopItem GetShopItemByCointype(List<ShopItem> a0, int a1, int a2) { throw new System.NotImplementedException(); }
}
