using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class uiUserinfo : MonoBehaviour
{
    public static uiUserinfo Self { get; set; }
    public void Init() { }
    public void Reconnect() { }
    public void HideUser(byte a0) { }
    public void HideUser(byte a0, bool a1) { }
    public void ShowUserInfo(byte a0) { }
    public void SetUserInfo(byte a0) { }
    public void ShowUserBei(int[] a0) { }
    public void ReShowUserBei(int[] a0) { }
}
