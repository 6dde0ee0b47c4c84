using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public static class Room
{
    public static List<RoomType> RoomList;
    public static CurrRoomInfo currRoomInfo;
    public static RoomType GetRoomTypeByRoomIndex(int a0) { throw new System.NotImplementedException(); }
    public static bool checkCanEnterRoom(Player a0, RoomType a1, bool a2) { throw new System.NotImplementedException(); }
}
