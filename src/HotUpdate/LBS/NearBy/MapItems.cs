using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MapItems : MonoBehaviour
{
    public static MapItems Self { get; set; }
    public void ShowPoint(MyLBSFrind a0) { }
    public void ShowPos(Vector2 a0, double a1) { }
}
