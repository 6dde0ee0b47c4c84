/*
 * Holds one win's scoring data. Init turns the two masks into parallel name and fan lists through
 * SuanfenRet.GetArr, sums the total fans, picks huway from flag bits and computes defen.
 */
using System;
using System.Collections.Generic;

//胡牌结果(4_48, 问胡 4_22)
public class GameHuRet
{
    public string[] userNames = new string[2];
    public int fangjiandijin;   //房间底金
    public int caifubeilv;      //财富倍率
    public int winfan;          //赢的番数
    public int losecount;       //输家个数
    public List<string> huname = new List<string>();
    public List<string> hufanshu = new List<string>();
    public int daigen;          //带根, 显示 x2^daigen
    public int huway;           //1 点炮 2 自摸 3 杠开 5 抢杠
    public long defen;
    public int zongfanshu;      //总番数

    //hutype0: 胡牌牌型(SuanfenRet.HTY_*), hutype1: 其他(SuanfenRet.FIX_*), hutype2: 根数
    public void Init(long hutype0, long hutype1, long hutype2)
    {
        SuanfenRet sf = new SuanfenRet();
        List<sfItem> items = new List<sfItem>();
        sf.GetArr(items, (ulong)hutype0, (ulong)hutype1);
        zongfanshu = 0;
        foreach (sfItem it in items)
        {
            huname.Add(it.name);
            hufanshu.Add(it.fan + GameString.cnString.Sf_fan);
            // A fan value of 0 still counts as 1 toward the total, so fans 2, 0 and 3 sum to 6.
            zongfanshu += it.fan == 0 ? 1 : it.fan;
        }
        ulong other = (ulong)hutype1;
        // Flags are checked in priority order, so the first one set wins; with none set, huway
        // keeps its prior value.
        if ((other & SuanfenRet.FIX_QIANGGANG) != 0) huway = 5;
        else if ((other & SuanfenRet.FIX_GANGKAI) != 0) huway = 3;
        else if ((other & SuanfenRet.FIX_ZIMO) != 0) huway = 2;
        else if ((other & SuanfenRet.FIX_DIANPAO) != 0) huway = 1;
        daigen = (int)hutype2;
        // winfan, fangjiandijin, caifubeilv and losecount must be set before Init; for example,
        // 8*100*2*1 gives 1600.
        defen = (long)winfan * fangjiandijin * caifubeilv * losecount;
    }
}
