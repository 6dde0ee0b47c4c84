using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class InfoTip : MonoBehaviour
{
    public void Showinfo(MyFriendStore a0, List<giftrec> a1) { }
    public void ShowLBSinfo(MyLBSFrind a0, List<giftrec> a1) { }
    public void close() { }
}
