/*
 * One gift row; toolid is an item id in string form that GiftTip parses.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

//礼物列表的一行
public class GiftList
{
    public string uid;
    public string nick;
    public string toolid;
    public int count;
    public string time;
}
