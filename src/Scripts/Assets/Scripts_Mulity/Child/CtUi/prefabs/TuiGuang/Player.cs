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
    public string Newhead;
    public string Userid;
    public string pwdMd5;
    public int sp;
    public int Gameid;
    public int Deskid;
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
    public PlayerBag Bag;
    public long GetCoin(byte a0) { throw new System.NotImplementedException(); }
}
