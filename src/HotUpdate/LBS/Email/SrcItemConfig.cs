using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SrcItemConfig
{
    public ItemSrc GetSrcItemById(int a0) { throw new System.NotImplementedException(); }
}
