using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public static class MessageManage
{
    public static void InitMessageHead(MessageDate a0, byte a1, byte a2) { }
    public static void SendMessage(MessageDate a0) { }
}
