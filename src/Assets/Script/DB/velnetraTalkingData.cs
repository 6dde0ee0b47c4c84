using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class velnetraTalkingData
{
    public static velnetraTalkingData Self { get; set; }
    public void SetUserEvent(UserWant a0, Player a1, Dictionary<string, object> a2, string a3) { }
}
