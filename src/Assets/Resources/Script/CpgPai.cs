using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CpgPai : PaiArr
{
    public void Init() { }
    public void ReConnect(List<byte>[] a0, List<PaiOper>[] a1) { }
    public void ShowOper(byte a0, PaiOper a1, byte a2) { }
    public void SetLeftPai(List<byte> a0) { }
    public void SetLeftPai(List<byte>[] a0) { }
    public void To3D() { }
    public void FindPaiChangecol(byte a0) { }
    public List<byte> GetPlayerPai(byte a0) { throw new System.NotImplementedException(); }
}
