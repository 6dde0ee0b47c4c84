/*
 * Gift event signature; eventid 2 carries received gifts, and otherwise it is the send oper.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public delegate void MyGetGiftOper(int eventid, int ret, string desc, List<giftrec> val);
