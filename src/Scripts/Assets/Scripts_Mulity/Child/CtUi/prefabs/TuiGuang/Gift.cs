using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Gift : MonoBehaviour
{
    public void Show(bool a0, string a1) { }
    public void close() { }
}
