using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UIFrmBase : MonoBehaviour
{
    public static int normalScreenWidth;
    public static int normalScreenHeight;
    public GameObject objSelf;
    public float AniTime;
    protected virtual void Init() { }
    public virtual void Show() { }
    public virtual void Hide() { }
}
