/*
 * Location list entry for a person or card room; jwToxs turns its longitude and latitude into map
 * offsets from the local player.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MyLBSFrind
{
    public string head;
    public string newhead;
    public string uid;
    public string nick;
    public string ActName;
    public int sex;
    public int QPSVIP;
    public double distance;
    public Vector2 posV2;
    public double lng;      //经度
    public double lat;      //纬度
    /// <summary>
    /// 经纬度转地图坐标: 相对我的位置的米数 * 倍数, 倍数 1 时屏幕宽为 20 公里
    /// </summary>
    public Vector2 jwToxs(float myLng, float myLat, float beishu, int screenWidth)
    {
        // Example: beishu 1 and width 1280 give k = 0.064, so a point 1000 m east lands 64 units
        // to the right.
        float k = beishu * screenWidth / 20000f;
        // 111320 and 110540 are the usual metres per degree of longitude at the equator and of
        // latitude; the cosine narrows longitude spacing at the player's latitude.
        return new Vector2((float)((lng - myLng) * 111320 * Math.Cos(myLat * Math.PI / 180)) * k, (float)((lat - myLat) * 110540) * k);
    }
}
