using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public static class Desk
{
    public static Player[] Players;
    public static byte DeskType;
    public static int Owner;
    public static string DeskPwd;
    public static byte GetMySiteID() { throw new System.NotImplementedException(); }
    public static byte GetPlayerIndexBySiteId(byte a0) { throw new System.NotImplementedException(); }
    public static Player GetPlayerByID(int a0) { throw new System.NotImplementedException(); }
}
