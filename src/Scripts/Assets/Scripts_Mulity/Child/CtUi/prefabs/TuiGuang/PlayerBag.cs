using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PlayerBag
{
    public ItemSrc FindItem(int a0) { throw new System.NotImplementedException(); }
}
