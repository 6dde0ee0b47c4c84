using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LBSOper : MonoBehaviour
{
    public static LBSOper Self { get; set; }
    public void MoneyOper(int a0, long a1) { }
    public void lbsDateOper(int a0, string a1, string a2) { }
}
