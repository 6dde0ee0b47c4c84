using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UIFrmPayOne : UIFrmBase
{
    public void Show(Player a0, int a1, RoomType a2) { }
}
