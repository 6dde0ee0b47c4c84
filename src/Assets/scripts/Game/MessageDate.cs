using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MessageDate
{
    public MessageDate() { }
    public byte MessageCmd;
    public byte MessageSCmd;
    public void WriteDate(byte a0) { }
    public byte ReadByte() { throw new System.NotImplementedException(); }
    public int ReadInt32() { throw new System.NotImplementedException(); }
    public long ReadInt64() { throw new System.NotImplementedException(); }
    public void ReadDate(ref byte[] a0) { }
}
