using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SoundHelper : MonoBehaviour
{
    public static SoundHelper Self { get; set; }
    public void PlaySound(string a0) { }
    public void PlaySound(byte[] a0, bool a1) { }
    public void PlayOper(byte a0, PaiOper a1, byte a2) { }
    public void PlayStop() { }
    public void PlayBackSound() { }
    public void SetBackSound(float a0, float a1) { }
    public void SoundOtherBegin() { }
    public void SoundOtherEnd(float a0) { }
}
