/*
 * Static tint colours, with RGBA channels in the 0-1 range.
 */
using UnityEngine;

public static class dataStore
{
    public static Color Color_Nan = new Color(0.2f, 0.6f, 1f, 1f);//男
    public static Color Color_Nv = new Color(1f, 0.4f, 0.6f, 1f);//女、VIP
}
