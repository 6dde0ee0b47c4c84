using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public delegate void LoadTextureCallback(int ret, Texture2D tex, object arg);
public delegate void WWWCallback(int result, float btime, float etime, float delaytime, WWW www, object callbackArg);
public delegate void UpLoadFileCallback(int ret, string fileName);
public static class GameWWW
{
    public static void GetHeadImg(string a0, int a1, LoadTextureCallback a2) { }
    public static Texture2D GetTexture(string a0, string a1, int a2, LoadTextureCallback a3) { throw new System.NotImplementedException(); }
    public static IEnumerator LyxWWW(string a0, WWWForm a1, int a2, int a3, int a4, WWWCallback a5, object a6) { throw new System.NotImplementedException(); }
    public static void UpLoadFile(string a0, int a1, string a2, byte[] a3, UpLoadFileCallback a4) { }
}
