/*
 * Holds one received gift in public fields, with no logic of its own.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

//收到的礼物
public class giftrec
{
    public string uid;      //送礼人
    public string nick;
    public string toolid;
    public int count;
    public string time;     //unix 秒
}
