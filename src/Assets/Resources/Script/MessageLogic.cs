using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public delegate void MessageArrivaledHandler(MessageDate msg);
public delegate void DecodeMsg_2_11Handler(int ret, int opt, CurrRoomInfo roomInfo, string desc);
public delegate void DeskHandler(int type, string desc);
public delegate void DeskPlayerChangeInfoHandler(Player p, int type);
public delegate void DecodeMsg_2_75Handler(int itemid, int num, int effictid, int use_uid, int usetarget_uid, int cointype, int coinval, int len, string desc);
public class MessageLogic : MonoBehaviour
{
    public static MessageLogic instance;
    public static event MessageArrivaledHandler event_MessageArrivaled;
    public static event DecodeMsg_2_11Handler event_DecodeMsg_2_11;
    public static event DeskHandler event_Desk;
    public static event DeskPlayerChangeInfoHandler event_DeskPlayerChangeInfo;
    public static event DecodeMsg_2_75Handler event_DecodeMsg_2_75;
    public static int m_LoginState;
    public static bool IsInGameing;
    public static bool IsInSuanFen;
    public static int G_SuanFenOverState;
    public static void OnGameStart() { }
    public static void OnGameSuanFen() { }
    public static void OnSuanFenOver() { }
    public static void OnGameOver_NoTick() { }
    public static int OnGameOver() { throw new System.NotImplementedException(); }
    public static void SendMsg_2_11(byte a0, int a1, int a2, byte a3, byte a4, int a5) { }
    public static void SendMsg_2_74(int a0, int a1, int a2, int a3, int a4, string a5) { }
    public static void SendMsg_3_1(byte a0, int a1, int a2) { }
}
