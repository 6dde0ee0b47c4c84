using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ConstString
{
    public static string[] coinScale;
    public static string[] CoinName;
    public static class Constring
    {
        public static string strCTip0;
        public static string strCTip1;
        public static string strBuZu;
        public static string strCTip2;
        public static string strBoFangYuYin;
        public static string strBoFangYuYin1;
        public static string strADD;
        public static string strCanSai2;
        public static string strCreateDeskTip;
        public static string strCaifuIndex;
        public static string strCaifuIndex1;
        public static string strChuanSong;
        public static string strDelete;
        public static string strHaoyou;
        public static string strMi;
        public static string strNan;
        public static string strNv;
        public static string strNoLeave;
        public static string strLoginTip10;
        public static string strKaiShi;
        public static string strNewMsg;
        public static string strNetBad;
        public static string strMissConnaction;
        public static string strSendTo;
        public static string strYuYin;
        public static string strcurrDiJin;
        public static string strYuYinBtn;
        public static string strYuYinBtn2;
    }
}
