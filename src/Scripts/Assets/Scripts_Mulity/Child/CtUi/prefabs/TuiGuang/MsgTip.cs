using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MsgTip : MonoBehaviour
{
    public void Show(MyFriendStore a0) { }
    public void close() { }
}
