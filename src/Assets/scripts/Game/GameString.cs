/*
 * Display strings used across the game, held in static fields under cnString. They are not const
 * or readonly, so any code can overwrite them at runtime.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public static class GameString
{
    /// <summary>
    /// Callers reach these as GameString.cnString plus the field name. The fields are initialized
    /// once, before the class is first used.
    /// </summary>
    public static class cnString
    {
        //番种(SuanfenRet的FIX_*掩码)
        public static string FIX_BXGHAI = "八仙过海";
        public static string FIX_BWDAN = "百万石";
        public static string FIX_FYSE = "字一色";
        public static string FIX_DIHU = "地和";
        public static string FIX_DY5 = "大于五";
        public static string FIX_HDLYUE = "海底捞月";
        public static string FIX_GANGKAI = "杠上开花";
        public static string FIX_BAOPAI = "宝牌";
        public static string DaFeiDS = "打飞对手";
        public static string FIX_QINGYISE = "清一色";
        public static string FIX_RENHU = "人和";
        public static string FIX_HDMYU = "妙手回春";
        public static string FIX_QIANGGANG = "抢杠和";
        public static string FIX_JUEZHANG = "和绝张";
        public static string FIX_MENQING = "门前清";
        public static string FIX_NO19F = "断幺";
        public static string FIX_HUA = "花牌";
        public static string FIX_TIANHU = "天和";
        public static string FIX_TIANTING = "天听";
        public static string FIX_XY5 = "小于五";
        public static string FIX_TINGPAI = "报听";
        public static string FIX_ZIMO = "自摸";
        //番种(SuanfenRet的HTY_*掩码)
        public static string HTY_3ANKE = "三暗刻";
        public static string HTY_3FENGKE = "三风刻";
        public static string HTY_2ANGANG = "双暗杠";
        public static string HTY_2JIANKE = "双箭刻";
        public static string HTY_2MINGGANG = "双明杠";
        public static string HTY_2ANKE = "双暗刻";
        public static string HTY_19KE = "幺九刻";
        public static string HTY_258 = "二五八将";
        public static string HTY_4GANG = "四杠";
        public static string HTY_4ANKE = "四暗刻";
        public static string HTY_3GANG = "三杠";
        public static string HTY_BQREN = "不求人";
        public static string HTY_4GUI1 = "四归一";
        public static string HTY_ANGANG = "暗杠";
        public static string HTY_BIANZHANG = "边张";
        public static string HTY_DDJIANG = "单钓将";
        public static string HTY_DSXI = "大四喜";
        public static string HTY_DSYUAN = "大三元";
        public static string HTY_JLBDEBF = "九莲宝灯";
        public static string HTY_HUN19 = "混幺九";
        public static string HTY_HYSE = "混一色";
        public static string HTY_JIANKE = "箭刻";
        public static string HTY_LAOSFU = "老少副";
        public static string HTY_KANZHGANG = "坎张";
        public static string HTY_LQDUI = "连七对";
        public static string HTY_QDUI = "七对";
        public static string HTY_QINGLONG = "清龙";
        public static string HTY_PPH = "碰碰和";
        public static string HTY_QDYAO = "全带幺";
        public static string HTY_PINGHU = "平和";
        public static string HTY_LIANSHUN = "连六";
        public static string HTY_MINGGANG = "明杠";
        public static string HTY_XSXI = "小四喜";
        public static string HTY_XSYUAN = "小三元";
        public static string HTY_YS4BGAO = "一色四步高";
        public static string HTY_YS3TSHUN = "一色三同顺";
        public static string HTY_YS3JGAO = "一色三节高";
        public static string HTY_YS3BGAO = "一色三步高";
        public static string HTY_QQREN = "全求人";
        public static string HTY_YBGAO = "一般高";
        public static string HTY_YSSLHUI = "一色双龙会";
        public static string HTY_YS4TSHUN = "一色四同顺";
        public static string HTY_YS4JGAO = "一色四节高";
        //胡牌提示
        public static string Hu_Jia = "家";
        public static string Hu_GangKai = "杠开";
        public static string Hu_GangPao = "杠炮";
        public static string Hu_QiangGang = "抢杠";
        public static string Hu_Coin = "金币";
        public static string Hu_jiabei = "加倍";
        public static string Hu_weidaqihu = "未达起胡";
        //算分
        public static string Sf_jiabei = "加倍";
        public static string Sf_heji = "合计";
        /// <summary>
        /// GameHuRet.Init appends this to each fan count, so a 3-fan item shows as 3番.
        /// </summary>
        public static string Sf_fan = "番";
        public static string Sf_djjb = "底金加倍";
        /// <summary>
        /// uiUserinfo.ShowUserBei appends this to each multiplier, so 2 becomes 2倍.
        /// </summary>
        public static string Sf_bei = "倍";
        public static string Sf_dijin = "底金";
        /// <summary>
        /// Button captions for leaving the room and changing desk. Field names are case sensitive,
        /// so sf_dianpao must be written in lowercase, unlike the Sf_ keys.
        /// </summary>
        public static string btn_QuitDesk = "退出房间";
        public static string btn_ChangeDesk = "换桌";
        public static string Sf_zimo = "自摸";
        public static string sf_dianpao = "点炮";
    }
}
