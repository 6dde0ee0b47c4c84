using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ShopItem
{
    public int ShopType;
    public int CoinType;
    public long CoinVal;
}
