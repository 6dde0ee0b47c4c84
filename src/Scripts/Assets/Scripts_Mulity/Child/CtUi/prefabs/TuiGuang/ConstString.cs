/*
 * Static text tables for the UI. coinScale holds unit names indexed by power of ten, CoinName
 * holds currency names indexed by coin type, and Constring holds the label and tip strings.
 * Entries with {0} are format templates filled by the caller.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ConstString
{
    //按10的幂取单位: [4]万 [8]亿
    public static string[] coinScale = new string[] { "", "十", "百", "千", "万", "十万", "百万", "千万", "亿" };
    //按货币类型: 0金币 1成就币
    public static string[] CoinName = new string[] { "金币", "成就币" };
    public static class Constring
    {
        public static string strCTip0 = "恭喜您中奖了！";
        public static string strCTip1 = "很遗憾，没有中奖";
        public static string strBuZu = "不足";
        /// <summary>
        /// The {0} slot sits in the middle of the sentence, so the caller's text splits it in two.
        /// </summary>
        public static string strCTip2 = "今日拜财神次数已用完{0}请明天再来";
        public static string strBoFangYuYin = "播放语音";
        public static string strBoFangYuYin1 = "语音已播放";
        public static string strADD = "添加";
        public static string strCanSai2 = "VIP玩家才能使用4倍加倍";
        /// <summary>
        /// {0} takes the room password.
        /// </summary>
        public static string strCreateDeskTip = "房间创建成功，房间密码：{0}";
        public static string strCaifuIndex = "财富第{0}名";
        public static string strCaifuIndex1 = "第{0}名";
        public static string strChuanSong = "正在发送...";
        public static string strDelete = "删除";
        public static string strHaoyou = "好友";
        /// <summary>
        /// Appended to truncated distances by MapItems and QPSTip.
        /// </summary>
        public static string strMi = "米";
        /// <summary>
        /// InfoTip shows strNan when sex is 1 and strNv for any other value.
        /// </summary>
        public static string strNan = "男";
        public static string strNv = "女";
        public static string strNoLeave = "游戏进行中，不能离开";
        public static string strLoginTip10 = "倍";
        public static string strKaiShi = "开始";
        public static string strNewMsg = "有新消息";
        public static string strNetBad = "网络异常，请稍后再试";
        /// <summary>
        /// LBSOper shows this whenever a reply cannot be parsed.
        /// </summary>
        public static string strMissConnaction = "与服务器的连接已断开";
        public static string strSendTo = "送给";
        /// <summary>
        /// MsgTip shows this instead of the text when MsgType is 2.
        /// </summary>
        public static string strYuYin = "[语音]";
        public static string strcurrDiJin = "当前底金：{0}";
        public static string strYuYinBtn = "按住说话";
        public static string strYuYinBtn2 = "松开发送";
    }
}
