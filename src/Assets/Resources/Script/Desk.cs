/*
 * Shared static state for a two-seat table, resolving seat and user IDs to the two Player entries,
 * with index 0 as the local player.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 桌子: Players[0] 是自己, Players[1] 是对手 (由登录 1-1 和玩家信息 3-3 填写)
/// </summary>
public static class Desk
{
    public static Player[] Players = new Player[] { new Player(), new Player { PlayerIndex = 1 } };
    public static byte DeskType;
    public static int Owner;
    public static string DeskPwd;

    public static byte GetMySiteID()
    {
        return Players[0].SiteId;
    }

    public static byte GetPlayerIndexBySiteId(byte siteId)
    {
        // Any seat ID other than the local one yields 1, including unknown IDs.
        return (byte)(siteId == Players[0].SiteId ? 0 : 1);
    }

    public static Player GetPlayerByID(int uid)
    {
        foreach (Player p in Players)
        {
            if (p.Uid == uid)
                return p;
        }
        // Null when neither player has this uid.
        return null;
    }
}
