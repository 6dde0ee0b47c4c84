using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public static class HallConfig
{
    public static string packageName;
}
