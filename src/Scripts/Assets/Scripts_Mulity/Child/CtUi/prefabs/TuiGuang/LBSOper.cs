/*
 * Sends location-based web requests through GameWWW.LyxWWW and routes the replies to CtrlTips or
 * UIManage. Every form starts from OperWWW.MyForm, and PosForm adds the stored position for the
 * list calls. List requests go through OperWWW.GetList. The money and promotion calls share Post,
 * which parses a BaseJsonObj and shows the lost-connection tip when parsing fails.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LitJson;

/// <summary>
/// LBS 的 web 操作: 拜财神, 推广, 附近的人和棋牌室
/// </summary>
public class LBSOper : MonoBehaviour
{
    public static LBSOper Self;

    void Awake()
    {
        Self = this;
    }

    /// <summary>
    /// 拜财神: 中了 BaicaishenRet(true, "数量_货币序号"), 次数上限 ShowCaishen(3), 否则 BaicaishenRet(false, 提示)
    /// </summary>
    public void MoneyOper(int oper, long cost)
    {
        WWWForm form = OperWWW.Self.MyForm(oper);
        form.AddField("cost", cost.ToString());
        Post(form, obj =>
        {
            if (obj.result == "0")
                CtrlTips.Self.BaicaishenRet(true, obj.msg);
            else if (obj.result == "2")
                CtrlTips.Self.ShowCaishen(3, obj.msg);
            else
                CtrlTips.Self.BaicaishenRet(false, obj.msg);
        });
    }

    /// <summary>
    /// 手动推广
    /// </summary>
    public void lbsDateOper(int oper, string msg, string failuretime)
    {
        WWWForm form = OperWWW.Self.MyForm(oper);
        form.AddField("msg", msg);
        form.AddField("failuretime", failuretime ?? string.Empty);
        Post(form, obj =>
        {
            if (obj.result == "0")
                UIManage.Self.ShowAllSuccesTips(obj.msg, 5);
            else
                UIManage.Self.GetFrm<UIFrmGirlTips>().Show(3, obj.msg);
        });
    }

    void Post(WWWForm form, Action<BaseJsonObj> callback)
    {
        StartCoroutine(GameWWW.LyxWWW(GameConfig.URL_LBS, form, 1, 10, 0, (result, btime, etime, delaytime, www, arg) =>
        {
            BaseJsonObj obj = null;
            // Any parse exception is swallowed here, leaving obj null.
            try
            {
                obj = JsonMapper.ToObject<BaseJsonObj>(www.text);
            }
            catch (Exception)
            {
            }
            // The callback runs only with a parsed object; otherwise the disconnect tip is shown
            // and the caller hears nothing.
            if (obj == null)
                UIManage.Self.GetFrm<UIFrmGirlTips>().Show(3, ConstString.Constring.strMissConnaction);
            else
                callback(obj);
        }, null));
    }

    WWWForm PosForm(int oper)
    {
        WWWForm form = OperWWW.Self.MyForm(oper);
        // A missing position is sent as empty strings, so the request still carries x and y
        // fields.
        form.AddField("x", UiFrmNewLBS.MyPosx ?? string.Empty);
        form.AddField("y", UiFrmNewLBS.MyPosy ?? string.Empty);
        return form;
    }

    /// <summary>
    /// 附近的人, 近的在前 (distance 米, lng/lat 经纬度), 请求失败为 null
    /// </summary>
    public void GetNearList(Action<List<MyLBSFrind>> callback)
    {
        // Oper 4 asks for people; GetQPSList sends oper 5 with the same position form.
        OperWWW.Self.GetList(GameConfig.URL_LBS, PosForm(4), callback);
    }

    /// <summary>
    /// 附近的棋牌室 (QPSVIP, ActName), 请求失败为 null
    /// </summary>
    public void GetQPSList(Action<List<MyLBSFrind>> callback)
    {
        OperWWW.Self.GetList(GameConfig.URL_LBS, PosForm(5), callback);
    }
}
