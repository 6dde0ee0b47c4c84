using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PlayerOper
{
    public PaiOper Oper;
    public byte Pai;
    public Dictionary<byte, List<byte>> tingPaiDic;
    public PlayerOper(byte a0, PaiOper a1, byte a2) { }
}
