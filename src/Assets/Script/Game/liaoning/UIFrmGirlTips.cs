using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UIFrmGirlTips : UIFrmBase
{
    public void Show(int a0, string a1) { }
    public void Show(int a0, string a1, int a2) { }
}
