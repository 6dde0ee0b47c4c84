using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MyFriendPanel : MonoBehaviour
{
    public static MyFriendPanel Self { get; set; }
    public void Show(int a0) { }
    public void close() { }
    public void ShowFriendBtns(MyFriendStore a0) { }
    public void ShowNearBtns(MyLBSFrind a0) { }
    public void ShowQPSBtns(MyLBSFrind a0) { }
    public void DragFriend() { }
    public void DragNear() { }
    public void DragQPS() { }
}
