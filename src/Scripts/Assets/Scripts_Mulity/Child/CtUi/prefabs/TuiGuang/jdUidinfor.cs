using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class jdUidinfor
{
    public string result;
    public string msg;
    public jdUidinforItem[] arr8;
}
