using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UIFrmShopBuyItem : UIFrmBase
{
    public void ShowBuyItem(ShopItem a0) { }
}
