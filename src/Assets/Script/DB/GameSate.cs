/*
 * Player states; uiUserinfo compares Player.State against Ready (20).
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public enum GameSate
{
    Be = 0,
    Ready = 20,
}
