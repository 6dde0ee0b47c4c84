using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class lyxTalkingData
{
    public static lyxTalkingData Self { get; set; }
    public void SetUserEvent(UserWant a0, Player a1, Dictionary<string, object> a2, string a3) { }
}
