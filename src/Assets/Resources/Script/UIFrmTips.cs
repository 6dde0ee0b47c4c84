using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UIFrmTips : UIFrmBase
{
    public void Show(string a0) { }
    public void Show(string a0, int a1, bool a2) { }
}
