using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public enum MajiangVal
{
    ERWAN_MAJIANG,
    WUWAN_MAJIANG,
    BAWAN_MAJIANG,
    ERTONG_MAJIANG,
    WUTONG_MAJIANG,
    BATONG_MAJIANG,
    ERTIAO_MAJIANG,
    WUTIAO_MAJIANG,
    BATIAO_MAJIANG,
}
