/*
 * Gathers static settings: item and shop lists loaded at type initialization, and data paths under
 * the persistent data path. It also holds the web and game server addresses, read from MJ_WEB_URL,
 * MJ_GAME_HOST and MJ_GAME_PORT with local defaults.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public static class GameConfig
{
    public static SrcItemConfig SrcItemList = SrcItemConfig.Load();
    public static List<ShopItem> ShopList = ShopConfig.LoadShopList();
    public static string LbsCaiShenCost = "10000_0";   //拜财神花费: 数量_货币序号
    public static string GameName = "LiaoningMJ";
    public static int GameId = 1001;
    public static string GameDataPath = Application.persistentDataPath + "/data/";
    public static string ImgDataPath = Application.persistentDataPath + "/img/";
    //web 服务器地址: 环境变量 MJ_WEB_URL, 默认本机
    public static string WebUrl = Environment.GetEnvironmentVariable("MJ_WEB_URL") ?? "http://127.0.0.1:7002/";
    /// <summary>
    /// These URLs are built from WebUrl on every read, so assigning WebUrl (as Program.Start does)
    /// moves all of them; URL_GameAdPic keeps {0} and {1} for string.Format.
    /// </summary>
    public static string URL_GameAdPic { get { return WebUrl + "file/ad/{0}/{1}"; } }
    public static string URL_HeadImg { get { return WebUrl + "file/head/"; } }
    public static string URL_UpLoadYuYin { get { return WebUrl + "upload"; } }
    public static string URL_Friend { get { return WebUrl + "friend"; } }
    public static string URL_Gift { get { return WebUrl + "gift"; } }
    public static string URL_LBS { get { return WebUrl + "lbs"; } }
    public static string URL_DayTask { get { return WebUrl + "task"; } }
    public static string GameServerHost = Environment.GetEnvironmentVariable("MJ_GAME_HOST") ?? "127.0.0.1";
    /// <summary>
    /// int.Parse throws on a non-numeric MJ_GAME_PORT, which surfaces as a
    /// TypeInitializationException on the first use of GameConfig.
    /// </summary>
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
