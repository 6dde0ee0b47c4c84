using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LeiDaUp : MonoBehaviour
{
    public void Show(int a0) { }
    public void close() { }
}
