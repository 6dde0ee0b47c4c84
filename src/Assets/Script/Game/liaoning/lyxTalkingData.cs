// 统计服务（TalkingData）不在本项目中：SetUserEvent 把事件交给下面只打日志的替身 TalkingDataGA。
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 统计：玩家的操作事件
/// </summary>
public class lyxTalkingData
{
    /// <summary>
    /// One shared instance; nothing else in the class keeps state.
    /// </summary>
    public static lyxTalkingData Self = new lyxTalkingData();

    public void SetUserEvent(UserWant want, Player p, Dictionary<string, object> args, string eventName)
    {
        // The uid is folded into the event id, so the same action by two players logs under two
        // different ids.
        TalkingDataGA.OnEvent(eventName + " uid " + p.Uid, args);
    }
}

public static class TalkingDataGA
{
    public static void OnEvent(string id, Dictionary<string, object> args)
    {
        Debug.Log("TalkingData event: " + id);
    }
}
