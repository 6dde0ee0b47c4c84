using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ResHelper : MonoBehaviour
{
    public static ResHelper Self { get; set; }
    public Texture2D GetHeadImg(string a0) { throw new System.NotImplementedException(); }
    public GameObject GetEffect(EffectNameIndex a0) { throw new System.NotImplementedException(); }
}
