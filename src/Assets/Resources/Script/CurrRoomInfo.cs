/*
 * Holds the room index, coin type and base stake of the current room.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CurrRoomInfo
{
    public int roomIndex;
    public byte coinType;
    public int diJin;
}
