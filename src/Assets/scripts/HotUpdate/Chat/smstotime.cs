/*
 * One stored chat line; Smsdetail keeps a list of these for each friend.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class smstotime
{
    public smstotime() { }
    public string msg;
    public string stime;
    public string ToOrRecive;
}
