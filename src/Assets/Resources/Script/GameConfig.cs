using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public static class GameConfig
{
    public static SrcItemConfig SrcItemList = SrcItemConfig.Load();
    public static List<ShopItem> ShopList = ShopConfig.LoadShopList();
    public static string LbsCaiShenCost;
    public static string GameName;
    public static int GameId;
    public static string GameDataPath;
    public static string ImgDataPath;
    public static string URL_UpLoadYuYin;
    public static string URL_GameAdPic;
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
