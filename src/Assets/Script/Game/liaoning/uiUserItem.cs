using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class uiUserItem : MonoBehaviour
{
    public void SetUser(int a0) { }
    public void ShowUser(int a0) { }
    public void Hide(bool a0) { }
}
