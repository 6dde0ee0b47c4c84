using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public static class Zip
{
    public static byte[] UnZipDate(byte[] a0) { throw new System.NotImplementedException(); }
}
