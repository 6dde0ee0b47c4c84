using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class QPSTip : MonoBehaviour
{
    public void show(MyLBSFrind a0) { }
}
