/*
 * One row of the sent-gift list returned by GetSendGiftList.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SendListItem
{
    public string toolid;
    public string ToNick;
    public string sendt;
}
