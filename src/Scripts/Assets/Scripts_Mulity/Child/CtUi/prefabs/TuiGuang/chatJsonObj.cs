/*
 * Extends BaseJsonObj with strings arr0, arr1 and a smstotime arr8.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class chatJsonObj : BaseJsonObj
{
    public string arr0;
    public string arr1;
    public smstotime arr8;
}
