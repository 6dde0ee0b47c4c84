using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GiftTip : MonoBehaviour
{
    public void Show(GiftList a0) { }
    public void close() { }
}
