/*
 * Counts games, own wins, pungs, kongs and ting calls for the daily tasks. At settlement it posts
 * them with the player's uid to URL_DayTask and starts counting again from zero.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 每日任务: 记下本局的进度, 算分时报给 web 服务器
/// </summary>
public class DayTaskWWW : MonoBehaviour
{
    public static DayTaskWWW Self;
    int ju, win, peng, gang, ting, baipai;

    void Awake()
    {
        Self = this;
    }

    public void Begin()
    {
        ju++;
    }

    public void Oper(byte player, PaiOper oper, byte pai)
    {
        // Only seat 0, the player's own seat, is counted.
        if (player != 0)
            return;
        if (oper == PaiOper.OPER_PENG)
            peng++;
        else if (oper == PaiOper.OPER_MGANG || oper == PaiOper.OPER_BGANG || oper == PaiOper.OPER_AGANG)
            gang++;
        else if (oper == PaiOper.OPER_TING)
            ting++;
    }

    public void Suanfen(SuanfenRet sf)
    {
        // A drawn game (isHuangzhuang) never counts as a win.
        if (!sf.isHuangzhuang && sf.WinnerIndex == 0)
            win++;
        StartCoroutine(Report());
    }

    /// <summary>
    /// 带百牌胡牌
    /// </summary>
    public void Daibaipai()
    {
        baipai++;
    }

    IEnumerator Report()
    {
        // Waiting one frame lets a Daibaipai call made after Suanfen in the same frame be included
        // in this report.
        yield return null;  //等本局的 Daibaipai 记上
        WWWForm form = new WWWForm();
        form.AddField("uid", Desk.Players[0].Uid);
        form.AddField("pwd", Desk.Players[0].pwdMd5 ?? string.Empty);
        form.AddField("ju", ju);
        form.AddField("win", win);
        form.AddField("peng", peng);
        form.AddField("gang", gang);
        form.AddField("ting", ting);
        form.AddField("baipai", baipai);
        // The counters reset as soon as the form is built, so progress made while the request runs
        // goes into the next report.
        ju = win = peng = gang = ting = baipai = 0;
        yield return new WWW(GameConfig.URL_DayTask, form);
    }
}
