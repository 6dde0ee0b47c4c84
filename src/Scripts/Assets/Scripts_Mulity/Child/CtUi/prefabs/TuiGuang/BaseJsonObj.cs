/*
 * Common reply shape; callers treat result "0" as success and use msg as display text.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BaseJsonObj
{
    public string result;
    public string msg;
}
