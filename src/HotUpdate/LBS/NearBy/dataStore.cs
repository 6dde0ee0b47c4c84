using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public static class dataStore
{
    public static Color Color_Nan;
    public static Color Color_Nv;
}
