using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public static class GameConfig
{
    public static SrcItemConfig SrcItemList;
    public static List<ShopItem> ShopList;
    public static string LbsCaiShenCost;
    public static string GameName;
    public static int GameId;
    public static string GameDataPath;
    public static string ImgDataPath;
    public static string URL_UpLoadYuYin;
    public static string URL_GameAdPic;
    public static string GameServerHost = Environment.GetEnvironmentVariable("MJ_GAME_HOST") ?? "127.0.0.1";
    public static int GameServerPort = int.Parse(Environment.GetEnvironmentVariable("MJ_GAME_PORT") ?? "7001");
    public enum SendGiftType
    {
        TYPE_MENG = 1,
        TYPE_SYGX = 1001,
        TYPE_BIAOQ = 2,
        TYPE_LANBA = 3,
        TYPE_HUA = 4,
        TYPE_JF = 5,
        TYPE_COIN = 6,
    }
    public enum SendGiftPanelType
    {
        LANBA,
    }
    public enum ReturnType
    {
        RETURN_TYPE_SUCCESS,
    }
    public enum FuncJoinRoomType
    {
        FUNC_JOIN_ROOM_TYPE_CREATE_DESK,
    }
}
