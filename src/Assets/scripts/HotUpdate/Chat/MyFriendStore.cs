/*
 * Data row for a friend or mail entry, read from the arr8 JSON list; MsgType 2 marks a voice
 * message.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MyFriendStore
{
    public string head;
    public string newhead;
    public string uid;
    public string nick;
    public string msg;
    public string time;
    public int sex;
    public int MsgType;
}
