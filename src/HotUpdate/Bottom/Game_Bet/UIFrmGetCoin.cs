using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UIFrmGetCoin : UIFrmBase
{
    public void Show(string a0) { }
}
