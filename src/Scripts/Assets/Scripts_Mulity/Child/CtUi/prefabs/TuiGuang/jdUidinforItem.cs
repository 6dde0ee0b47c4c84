/*
 * One row of four strings: headindx, uid, head and nick.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class jdUidinforItem
{
    public string headindx;
    public string uid;
    public string head;
    public string nick;
}
