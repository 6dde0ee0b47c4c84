/*
 * Per-friend chat log that OperWWW writes as JSON, newest messages first.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Smsdetail
{
    public Smsdetail() { }
    public string fuid;
    public List<smstotime> msgs = new List<smstotime>();
}
