using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CtrSaizi : MonoBehaviour
{
    public void Play(byte a0, byte a1, float a2) { }
}
