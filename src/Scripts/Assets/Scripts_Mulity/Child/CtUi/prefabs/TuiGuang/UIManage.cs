using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UIManage : MonoBehaviour
{
    public static UIManage Self { get; set; }
    public T GetFrm<T>() { throw new System.NotImplementedException(); }
    public void ShowChongzhi() { }
    public void ShowAllSuccesTips(string a0, int a1) { }
    public void LeaveGame() { }
}
