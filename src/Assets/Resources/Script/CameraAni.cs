using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CameraAni : MonoBehaviour
{
    public void Begin() { }
    public void Open_Acc_Camera(bool a0) { }
    public void LaiziBegin(Transform a0, float a1) { }
    public void LaiziEnd(float a0) { }
    public void LaiziEnd2(float a0) { }
    public void Shake(PaiOper a0) { }
}
