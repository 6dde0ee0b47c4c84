using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UiFrmNewLBS
{
    public static UiFrmNewLBS Self { get; set; }
    public static bool isLock;
    public static string MyPosx;
    public static string MyPosy;
    public static float lbsMapBeishu() { throw new System.NotImplementedException(); }
    public void HaveMsg() { }
}
