using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FBQPSVIP : MonoBehaviour
{
    public void show(int a0) { }
    public void close() { }
}
