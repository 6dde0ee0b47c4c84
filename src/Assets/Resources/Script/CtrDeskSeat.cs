using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CtrDeskSeat : MonoBehaviour
{
    public void Init() { }
    public void ShowLeft(int a0) { }
    public void ShowOper(byte a0) { }
    public void ShowZhuang(byte a0) { }
}
