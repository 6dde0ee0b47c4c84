using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public enum EffectNameIndex
{
    None,
    Chi,
    Peng,
    Gang,
    Hua,
    Ting,
    Jiabei,
    Hu,
    CurrPai,
    Huang,
}
