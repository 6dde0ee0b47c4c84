using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public delegate void MyChatOper(string jsontext, int oper, string fuid, string sms);
public class OperWWW : MonoBehaviour
{
    public static OperWWW Self { get; set; }
    public static string[] Room_AdName;
    public event MyGetGiftOper event_mygetgiftoper;
    public event MyChatOper event_mychatoper;
    public string showTimestr(string a0, int a1) { throw new System.NotImplementedException(); }
    public int ConvertDateTimeInt(DateTime a0) { throw new System.NotImplementedException(); }
    public void friendOper(int a0, string a1, string a2, bool a3) { }
    public void get_send_giftOper(int a0, ItemSrc a1, string a2, string a3) { }
    public void Send_HiddenGift(int a0, ShopItem a1, string a2, string a3) { }
}
