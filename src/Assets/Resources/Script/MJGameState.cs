using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public enum MJGameState
{
    GAMESTATE_BEGIN,
    GAMESTATE_START,
    GAMESTATE_PLAYING,
    GAMESTATE_SUANFEN,
}
