using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ItemSrc
{
    public int Srcid;
    public string SrcName;
    public int Count;
    public Texture GetItemIco() { throw new System.NotImplementedException(); }
}
