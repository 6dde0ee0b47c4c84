using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PaiArr : MonoBehaviour
{
    public GameObject prefPai;
    public Transform[] keyPoint;
    public Vector3 xoffset;
    public Vector3 yoffset;
    public Vector3 zoffset;
    public static Majiang CurrDachuPai { get; set; }
    public static void ReColor() { }
    public static void UnLockColor() { }
    public static void ChangeColor(Majiang a0, MjColor a1) { }
    public static void SetLaizi(List<byte> a0, List<byte> a1) { }
}
