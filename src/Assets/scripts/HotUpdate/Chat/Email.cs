using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Email : MonoBehaviour
{
    public void Show(int a0) { }
    public void close() { }
    public void DragMsg() { }
    public void DragSendGift() { }
}
