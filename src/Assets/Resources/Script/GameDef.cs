/*
 * Groups the numeric codes for the begin operation, the kinds of info change, the friend desk type
 * and the two countdown kinds, where an operation countdown passes on timeout and a discard
 * countdown discards automatically.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public static class GameDef
{
    public enum GAMEOPER
    {
        OPER_BEGIN = 1,     //1继续/开始
    }
    public enum INFO_CHANGE_TYPE
    {
        OBSERVER = 1,       //观众进入离开房间
        DESK_SETID = 2,     //分配座位
        STATE = 3,          //更换状态
    }
    public enum DESKTYPE
    {
        FRIEND = 1,         //好友房(房卡桌), 同Desk_Type.RoukDesk
    }
    public enum DAOJISHI_OPER
    {
        DAOJISHI_OPER_OPER = 1, //操作倒计时, 超时过
        DAOJISHI_OPER_CHU = 2,  //出牌倒计时, 超时自动出牌
    }
}
