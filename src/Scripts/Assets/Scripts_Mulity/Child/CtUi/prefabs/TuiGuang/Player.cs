/*
 * Per-player record holding identity, seat, state, three coin balances, VIP data and a bag that
 * starts empty. GetCoin maps coin type 1 to m_Coin1 and every other type, including 3, to m_Coin0.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Player
{
    public int Uid;
    public int m_Uid;
    public string Nick;
    public string HeadImgName;
    public string TouX;
    /// <summary>
    /// Starts as an empty string rather than null.
    /// </summary>
    public string Newhead = string.Empty;
    public string Userid;
    public string pwdMd5;
    public int sp;
    public int Gameid;
    public int Deskid;
    public byte SiteId;//服务器座位号
    public byte State;
    public byte PlayerIndex;
    public bool IsReConnect;
    public int JiabeiNum;
    public byte JinYan;
    public long m_Coin0;
    public long m_Coin1;
    public long m_Coin3;
    public int VipLevel;
    public PlayerVipInfo VipInfo;
    public PlayerBag Bag = new PlayerBag();

    /// <summary>货币: 0=金币 1=积成就币</summary>
    public long GetCoin(byte coinType)
    {
        return coinType == 1 ? m_Coin1 : m_Coin0;
    }
}
