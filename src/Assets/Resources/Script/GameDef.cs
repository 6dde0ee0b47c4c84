using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public static class GameDef
{
    public enum GAMEOPER
    {
        OPER_BEGIN = 1,
    }
    public enum INFO_CHANGE_TYPE
    {
        OBSERVER,
        DESK_SETID,
        STATE,
    }
    public enum DESKTYPE
    {
        FRIEND,
    }
    public enum DAOJISHI_OPER
    {
        DAOJISHI_OPER_CHU = 2,
        DAOJISHI_OPER_OPER = 1,
    }
}
