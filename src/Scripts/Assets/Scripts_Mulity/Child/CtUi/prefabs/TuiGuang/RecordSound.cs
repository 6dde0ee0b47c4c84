using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public delegate void RecordCallback(int state);
public class RecordSound
{
    public RecordSound(AudioSource a0) { }
    public void BeginMicrophone(RecordCallback a0) { }
    public byte[] EndMicrophone() { throw new System.NotImplementedException(); }
}
