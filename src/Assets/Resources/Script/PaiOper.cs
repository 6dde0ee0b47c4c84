using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public enum PaiOper
{
    OPER_NULL,
    OPER_BEGIN,
    OPER_CHUPAI,
    OPER_CHI_L,
    OPER_CHI_M,
    OPER_CHI_R,
    OPER_PENG,
    OPER_MGANG,
    OPER_BGANG,
    OPER_AGANG,
    OPER_PIZI,
    OPER_LAIZIG,
    OPER_BUHUA,
    OPER_TING,
    OPER_JIABEI,
    OPER_HU,
    OPER_ZHAHU,
    OPER_HAIDILAO,
    OPER_GUO,
}
