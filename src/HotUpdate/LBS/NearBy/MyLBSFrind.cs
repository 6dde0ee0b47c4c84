using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MyLBSFrind
{
    public string head;
    public string newhead;
    public string uid;
    public string nick;
    public string ActName;
    public int sex;
    public int QPSVIP;
    public double distance;
    public Vector2 posV2;
    public Vector2 jwToxs(float a0, float a1, float a2, int a3) { throw new System.NotImplementedException(); }
}
