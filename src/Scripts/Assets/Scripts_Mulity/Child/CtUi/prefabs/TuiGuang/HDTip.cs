using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class HDTip : MonoBehaviour
{
    public void show(MyLBSFrind a0) { }
}
