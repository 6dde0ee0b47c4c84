using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 房间: RoomList 由房间消息 1-2 填写 (roomIndex = 在列表中的位置), currRoomInfo 由进房结果 2-11 填写
/// </summary>
public static class Room
{
    public static List<RoomType> RoomList = new List<RoomType>();
    public static CurrRoomInfo currRoomInfo;

    public static RoomType GetRoomTypeByRoomIndex(int roomIndex)
    {
        return RoomList[roomIndex];
    }

    /// <summary>玩家的货币够不够进这个房间 (当前房间的货币类型)</summary>
    public static bool checkCanEnterRoom(Player p, RoomType room, bool tip)
    {
        byte coinType = currRoomInfo.coinType;
        return p.GetCoin(coinType) >= room.LimitCoin[coinType].limitMin;
    }
}
