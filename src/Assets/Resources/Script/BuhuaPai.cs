using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BuhuaPai : PaiArr
{
    public void Init() { }
    public void ReConncet(List<byte>[] a0) { }
    public void ShowOper(byte a0, PaiOper a1, byte a2) { }
    public List<byte> GetPlayerPai(byte a0) { throw new System.NotImplementedException(); }
}
