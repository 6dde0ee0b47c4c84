using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DayTaskWWW : MonoBehaviour
{
    public static DayTaskWWW Self { get; set; }
    public void Begin() { }
    public void Oper(byte a0, PaiOper a1, byte a2) { }
    public void Suanfen(SuanfenRet a0) { }
    public void Daibaipai() { }
}
