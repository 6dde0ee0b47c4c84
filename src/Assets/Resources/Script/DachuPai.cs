using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DachuPai : PaiArr
{
    public void Init() { }
    public void ReConncet(List<byte>[] a0, byte a1) { }
    public void Chupai(byte a0, byte a1) { }
    public void ClearDachu() { }
    public void Hide() { }
    public void Hide(bool a0) { }
    public void FindPaiChangecol(byte a0) { }
}
