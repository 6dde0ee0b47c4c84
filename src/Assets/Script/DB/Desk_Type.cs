/*
 * Named desk kinds; the single member is the explicit value 1.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public enum Desk_Type
{
    RoukDesk = 1,   //房卡桌, 同GameDef.DESKTYPE.FRIEND
}
