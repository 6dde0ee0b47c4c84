using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Majiang : MonoBehaviour
{
    public byte PaiVal { get; set; }
    public byte Owner { get; set; }
    public byte Huase { get; set; }
    public bool Visible { get; set; }
    public Vector3 LocalPos { get; set; }
    public bool EventsEnable { get; set; }
    public bool ISelected { get; set; }
    public event MjClick eventPai;
    public void SetLaizi(List<byte> a0, List<byte> a1) { }
    public void SetParent(Transform a0) { }
    public void PlayAni(MjAni a0, bool a1) { }
}
