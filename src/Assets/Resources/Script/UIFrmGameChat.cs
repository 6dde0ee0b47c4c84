using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UIFrmGameChat
{
    public static UIFrmGameChat Self { get; set; }
    public void NoChat(int a0, Player a1) { }
}
