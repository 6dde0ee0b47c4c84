/*
 * Holds one settlement result and turns two 64-bit flag masks into a list of named fan entries.
 * The fan and name tables are filled on the first call to GetArr. Each set bit that has a table
 * entry becomes an sfItem, and the items are then sorted by fan, highest first. AddStringAnim
 * builds two parallel display lists of labels and values, may append a flower entry, and derives
 * jibenfanshu from chumen. GetArr resets jibenfanshu to zero, so AddStringAnim has to run after it
 * for that value to remain.
 */
using System.Collections.Generic;
using System;
using LitJson;
using UnityEngine;

public class SuanfenRet
{
  /// <summary>
  /// Each FIX_ constant has exactly one bit set, from bit 63 down to bit 43; they are tested only
  /// against the ahuother mask.
  /// </summary>
  public const UInt64 FIX_BXGHAI = 0x8000000000000000;
  public const UInt64 FIX_BWDAN = 0x4000000000000000;
  public const UInt64 FIX_FYSE = 0x2000000000000000;
  public const UInt64 FIX_TIANHU = 0x1000000000000000;
  public const UInt64 FIX_DIHU = 0x0800000000000000;
  public const UInt64 FIX_QINGYISE = 0x0400000000000000;
  public const UInt64 FIX_RENHU = 0x0200000000000000;
  public const UInt64 FIX_TIANTING = 0x0100000000000000;
  public const UInt64 FIX_DY5 = 0x0080000000000000;
  public const UInt64 FIX_XY5 = 0x0040000000000000;
  public const UInt64 FIX_HDLYUE = 0x0020000000000000;
  public const UInt64 FIX_HDMYU = 0x0010000000000000;
  public const UInt64 FIX_GANGKAI = 0x0008000000000000;
  public const UInt64 FIX_QIANGGANG = 0x0004000000000000;
  public const UInt64 FIX_JUEZHANG = 0x0002000000000000;
  public const UInt64 FIX_MENQING = 0x0001000000000000;
  public const UInt64 FIX_NO19F = 0x0000800000000000;
  public const UInt64 FIX_TINGPAI = 0x0000400000000000;
  public const UInt64 FIX_ZIMO = 0x0000200000000000;
  public const UInt64 FIX_DIANPAO = 0x0000100000000000;
  public const UInt64 FIX_HUA = 0x0000080000000000;

  /// <summary>
  /// Each HTY_ constant has exactly one bit set, from bit 63 down to bit 21. These bit positions
  /// overlap the FIX_ ones, so the two kinds must travel in separate masks; GetArr tests these
  /// against ahutype.
  /// </summary>
  public const UInt64 HTY_DSXI = 0x8000000000000000;
  public const UInt64 HTY_DSYUAN = 0x4000000000000000;
  public const UInt64 HTY_JLBDEBF = 0x2000000000000000;
  public const UInt64 HTY_4GANG = 0x1000000000000000;
  public const UInt64 HTY_LQDUI = 0x0800000000000000;
  public const UInt64 HTY_XSXI = 0x0400000000000000;
  public const UInt64 HTY_XSYUAN = 0x0200000000000000;
  public const UInt64 HTY_4ANKE = 0x0100000000000000;
  public const UInt64 HTY_YSSLHUI = 0x0080000000000000;
  public const UInt64 HTY_YS4TSHUN = 0x0040000000000000;
  public const UInt64 HTY_YS4JGAO = 0x0020000000000000;
  public const UInt64 HTY_YS4BGAO = 0x0010000000000000;
  public const UInt64 HTY_3GANG = 0x0008000000000000;
  public const UInt64 HTY_HUN19 = 0x0004000000000000;
  public const UInt64 HTY_QDUI = 0x0002000000000000;
  public const UInt64 HTY_YS3TSHUN = 0x0001000000000000;
  public const UInt64 HTY_YS3JGAO = 0x0000800000000000;
  public const UInt64 HTY_YS3BGAO = 0x0000400000000000;
  public const UInt64 HTY_QINGLONG = 0x0000200000000000;
  public const UInt64 HTY_3ANKE = 0x0000100000000000;
  public const UInt64 HTY_3FENGKE = 0x0000080000000000;
  public const UInt64 HTY_PPH = 0x0000040000000000;
  public const UInt64 HTY_HYSE = 0x0000020000000000;
  public const UInt64 HTY_QQREN = 0x0000010000000000;
  public const UInt64 HTY_2ANGANG = 0x0000008000000000;
  public const UInt64 HTY_2JIANKE = 0x0000004000000000;
  public const UInt64 HTY_BQREN = 0x0000002000000000;
  public const UInt64 HTY_QDYAO = 0x0000001000000000;
  public const UInt64 HTY_2MINGGANG = 0x0000000800000000;
  public const UInt64 HTY_JIANKE = 0x0000000400000000;
  public const UInt64 HTY_PINGHU = 0x0000000200000000;
  public const UInt64 HTY_4GUI1 = 0x0000000100000000;
  public const UInt64 HTY_2ANKE = 0x0000000080000000;
  public const UInt64 HTY_ANGANG = 0x0000000040000000;
  public const UInt64 HTY_YBGAO = 0x0000000020000000;
  public const UInt64 HTY_LIANSHUN = 0x0000000010000000;
  public const UInt64 HTY_LAOSFU = 0x0000000008000000;
  public const UInt64 HTY_19KE = 0x0000000004000000;
  public const UInt64 HTY_MINGGANG = 0x0000000002000000;
  public const UInt64 HTY_BIANZHANG = 0x0000000001000000;
  public const UInt64 HTY_KANZHGANG = 0x0000000000800000;
  public const UInt64 HTY_DDJIANG = 0x0000000000400000;
  public const UInt64 HTY_258 = 0x0000000000200000;

  public  bool isHuangzhuang;
  public int DianpaoIdx;
  private bool isInit;
  public List<byte> hands;
  public List<byte> cpg;
  public List<byte> buhua;
  public string userNames;
  public string jishu;
  public byte jiabei;
  public int jibenfanshu;
  public int chumen;
  public string defen;
  public byte fendinglv;
  public string Caifubeilv;
  public bool XiaoPihu;
  public bool Yinghu;
  public byte WinnerIndex;
  public int baohuIndex;
  
  /// <summary>
  /// Lookup tables keyed by a single flag bit; the fan table and name table of each pair always
  /// receive the same keys.
  /// </summary>
  Dictionary<UInt64, int> hupaiotherFan = new Dictionary<UInt64, int>();
  Dictionary<UInt64, string> hupaiotherName = new Dictionary<UInt64, string>();
  Dictionary<UInt64, int> hupaitypeFan = new Dictionary<UInt64, int>();
  Dictionary<UInt64, string> hupaitypeName = new Dictionary<UInt64, string>();

  public List<sfItem> itemArr = new List<sfItem>();
  public List<byte> Anindex = new List<byte>();
  /// <summary>
  /// These arrays each hold two entries, one for each index 0 and 1.
  /// </summary>
  public bool[] isdafei = new bool[2];
  public List<string> ani0 = new List<string>();
  public List<string> ani1 = new List<string>();
  public long[] defenlong = new long[2];
  public byte[] fengdingLv = new byte[2];

  public SuanfenRet()
  {
    for (int i = 0; i < 2; i++)
    {
      ani0 = new List<string>();
      ani1 = new List<string>();
    }
  }

  /// <summary>
  /// Dictionary.Add throws on a key that is already present, so this must run only once; the isInit
  /// check in GetArr ensures that.
  /// </summary>
  private void InitHUOther()
  {
    hupaiotherFan.Add(FIX_BXGHAI, 88);
    hupaiotherName.Add(FIX_BXGHAI, GameString.cnString.FIX_BXGHAI);
    hupaiotherFan.Add(FIX_BWDAN, 88);
    hupaiotherName.Add(FIX_BWDAN, GameString.cnString.FIX_BWDAN);
    hupaiotherFan.Add(FIX_FYSE, 64);
    hupaiotherName.Add(FIX_FYSE, GameString.cnString.FIX_FYSE);
    hupaiotherFan.Add(FIX_TIANHU, 48);
    hupaiotherName.Add(FIX_TIANHU, GameString.cnString.FIX_TIANHU);
    hupaiotherFan.Add(FIX_DIHU, 32);
    hupaiotherName.Add(FIX_DIHU, GameString.cnString.FIX_DIHU);
    hupaiotherFan.Add(FIX_QINGYISE, 24);
    hupaiotherName.Add(FIX_QINGYISE, GameString.cnString.FIX_QINGYISE);
    hupaiotherFan.Add(FIX_RENHU, 24);
    hupaiotherName.Add(FIX_RENHU, GameString.cnString.FIX_RENHU);
    hupaiotherFan.Add(FIX_TIANTING, 16);
    hupaiotherName.Add(FIX_TIANTING, GameString.cnString.FIX_TIANTING);
    hupaiotherFan.Add(FIX_DY5, 12);
    hupaiotherName.Add(FIX_DY5, GameString.cnString.FIX_DY5);
    hupaiotherFan.Add(FIX_XY5, 12);
    hupaiotherName.Add(FIX_XY5, GameString.cnString.FIX_XY5);
    hupaiotherFan.Add(FIX_HDLYUE, 8);
    hupaiotherName.Add(FIX_HDLYUE, GameString.cnString.FIX_HDLYUE);
    hupaiotherFan.Add(FIX_HDMYU, 8);
    hupaiotherName.Add(FIX_HDMYU, GameString.cnString.FIX_HDMYU);
    hupaiotherFan.Add(FIX_GANGKAI, 8);
    hupaiotherName.Add(FIX_GANGKAI, GameString.cnString.FIX_GANGKAI);
    hupaiotherFan.Add(FIX_QIANGGANG, 8);
    hupaiotherName.Add(FIX_QIANGGANG, GameString.cnString.FIX_QIANGGANG);
    hupaiotherFan.Add(FIX_JUEZHANG, 4);
    hupaiotherName.Add(FIX_JUEZHANG, GameString.cnString.FIX_JUEZHANG);
    hupaiotherFan.Add(FIX_MENQING, 2);
    hupaiotherName.Add(FIX_MENQING, GameString.cnString.FIX_MENQING);
    // FIX_DIANPAO and FIX_HUA get no entry, so those bits in ahuother produce no item; the flower
    // entry is added separately by AddStringAnim.
    hupaiotherFan.Add(FIX_NO19F, 2);
    hupaiotherName.Add(FIX_NO19F, GameString.cnString.FIX_NO19F);
    hupaiotherFan.Add(FIX_TINGPAI, 2);
    hupaiotherName.Add(FIX_TINGPAI, GameString.cnString.FIX_TINGPAI);
    hupaiotherFan.Add(FIX_ZIMO, 2);
    hupaiotherName.Add(FIX_ZIMO, GameString.cnString.FIX_ZIMO);
  }  
  
  private void InitHUTypr()
  {
    hupaitypeFan.Add(HTY_DSXI, 88);
    hupaitypeName.Add(HTY_DSXI, GameString.cnString.HTY_DSXI);  
    hupaitypeFan.Add(HTY_DSYUAN, 88);
    hupaitypeName.Add(HTY_DSYUAN, GameString.cnString.HTY_DSYUAN);  
    hupaitypeFan.Add(HTY_JLBDEBF, 88);    
    hupaitypeName.Add(HTY_JLBDEBF, GameString.cnString.HTY_JLBDEBF);    
    hupaitypeFan.Add(HTY_4GANG, 88);    
    hupaitypeName.Add(HTY_4GANG, GameString.cnString.HTY_4GANG);    
    hupaitypeFan.Add(HTY_LQDUI, 88);    
    hupaitypeName.Add(HTY_LQDUI, GameString.cnString.HTY_LQDUI);    
    hupaitypeFan.Add(HTY_XSXI, 64);    
    hupaitypeName.Add(HTY_XSXI, GameString.cnString.HTY_XSXI);    
    hupaitypeFan.Add(HTY_XSYUAN, 64);    
    hupaitypeName.Add(HTY_XSYUAN, GameString.cnString.HTY_XSYUAN);    
    hupaitypeFan.Add(HTY_4ANKE, 64);    
    hupaitypeName.Add(HTY_4ANKE, GameString.cnString.HTY_4ANKE);    
    hupaitypeFan.Add(HTY_YSSLHUI, 64);    
    hupaitypeName.Add(HTY_YSSLHUI, GameString.cnString.HTY_YSSLHUI);    
    hupaitypeFan.Add(HTY_YS4TSHUN, 48);    
    hupaitypeName.Add(HTY_YS4TSHUN, GameString.cnString.HTY_YS4TSHUN);    
    hupaitypeFan.Add(HTY_YS4JGAO, 48);    
    hupaitypeName.Add(HTY_YS4JGAO, GameString.cnString.HTY_YS4JGAO);    
    hupaitypeFan.Add(HTY_YS4BGAO, 32);    
    hupaitypeName.Add(HTY_YS4BGAO, GameString.cnString.HTY_YS4BGAO);    
    hupaitypeFan.Add(HTY_3GANG, 32);    
    hupaitypeName.Add(HTY_3GANG, GameString.cnString.HTY_3GANG);    
    hupaitypeFan.Add(HTY_HUN19, 32);    
    hupaitypeName.Add(HTY_HUN19, GameString.cnString.HTY_HUN19);    
    hupaitypeFan.Add(HTY_QDUI, 24);    
    hupaitypeName.Add(HTY_QDUI, GameString.cnString.HTY_QDUI);    
    hupaitypeFan.Add(HTY_YS3TSHUN, 24);    
    hupaitypeName.Add(HTY_YS3TSHUN, GameString.cnString.HTY_YS3TSHUN);    
    hupaitypeFan.Add(HTY_YS3JGAO, 24);    
    hupaitypeName.Add(HTY_YS3JGAO, GameString.cnString.HTY_YS3JGAO);    
    hupaitypeFan.Add(HTY_YS3BGAO, 16);    
    hupaitypeName.Add(HTY_YS3BGAO, GameString.cnString.HTY_YS3BGAO);    
    hupaitypeFan.Add(HTY_QINGLONG, 16);    
    hupaitypeName.Add(HTY_QINGLONG, GameString.cnString.HTY_QINGLONG);    
    hupaitypeFan.Add(HTY_3ANKE, 16);    
    hupaitypeName.Add(HTY_3ANKE, GameString.cnString.HTY_3ANKE);    
    hupaitypeFan.Add(HTY_3FENGKE, 12);    
    hupaitypeName.Add(HTY_3FENGKE, GameString.cnString.HTY_3FENGKE);    
    hupaitypeFan.Add(HTY_PPH, 6);    
    hupaitypeName.Add(HTY_PPH, GameString.cnString.HTY_PPH);    
    hupaitypeFan.Add(HTY_HYSE, 6);    
    hupaitypeName.Add(HTY_HYSE, GameString.cnString.HTY_HYSE);    
    hupaitypeFan.Add(HTY_QQREN, 6);    
    hupaitypeName.Add(HTY_QQREN, GameString.cnString.HTY_QQREN);    
    hupaitypeFan.Add(HTY_2ANGANG, 6);    
    hupaitypeName.Add(HTY_2ANGANG, GameString.cnString.HTY_2ANGANG);    
    hupaitypeFan.Add(HTY_2JIANKE, 6);    
    hupaitypeName.Add(HTY_2JIANKE, GameString.cnString.HTY_2JIANKE);    
    hupaitypeFan.Add(HTY_BQREN, 6);    
    hupaitypeName.Add(HTY_BQREN, GameString.cnString.HTY_BQREN);    
    hupaitypeFan.Add(HTY_QDYAO, 4);    
    hupaitypeName.Add(HTY_QDYAO, GameString.cnString.HTY_QDYAO);    
    hupaitypeFan.Add(HTY_2MINGGANG, 4);    
    hupaitypeName.Add(HTY_2MINGGANG, GameString.cnString.HTY_2MINGGANG);    
    hupaitypeFan.Add(HTY_JIANKE, 2);    
    hupaitypeName.Add(HTY_JIANKE, GameString.cnString.HTY_JIANKE);    
    hupaitypeFan.Add(HTY_PINGHU, 2);    
    hupaitypeName.Add(HTY_PINGHU, GameString.cnString.HTY_PINGHU);    
    // HTY_4GUI1 and HTY_19KE are listed with 0 fan, so they still appear as items but sort to the
    // end.
    hupaitypeFan.Add(HTY_4GUI1, 0);    
    hupaitypeName.Add(HTY_4GUI1, GameString.cnString.HTY_4GUI1);    
    hupaitypeFan.Add(HTY_2ANKE, 2);    
    hupaitypeName.Add(HTY_2ANKE, GameString.cnString.HTY_2ANKE);    
    hupaitypeFan.Add(HTY_ANGANG, 2);    
    hupaitypeName.Add(HTY_ANGANG, GameString.cnString.HTY_ANGANG);    
    hupaitypeFan.Add(HTY_YBGAO, 1);    
    hupaitypeName.Add(HTY_YBGAO, GameString.cnString.HTY_YBGAO);    
    hupaitypeFan.Add(HTY_LIANSHUN, 1);    
    hupaitypeName.Add(HTY_LIANSHUN, GameString.cnString.HTY_LIANSHUN);    
    hupaitypeFan.Add(HTY_LAOSFU, 1);    
    hupaitypeName.Add(HTY_LAOSFU, GameString.cnString.HTY_LAOSFU);    
    hupaitypeFan.Add(HTY_19KE, 0);    
    hupaitypeName.Add(HTY_19KE, GameString.cnString.HTY_19KE);    
    hupaitypeFan.Add(HTY_MINGGANG, 1);    
    hupaitypeName.Add(HTY_MINGGANG, GameString.cnString.HTY_MINGGANG);    
    hupaitypeFan.Add(HTY_BIANZHANG, 1);    
    hupaitypeName.Add(HTY_BIANZHANG, GameString.cnString.HTY_BIANZHANG);    
    hupaitypeFan.Add(HTY_KANZHGANG, 1);    
    hupaitypeName.Add(HTY_KANZHGANG, GameString.cnString.HTY_KANZHGANG);    
    hupaitypeFan.Add(HTY_DDJIANG, 1);    
    hupaitypeName.Add(HTY_DDJIANG, GameString.cnString.HTY_DDJIANG);    
    hupaitypeFan.Add(HTY_258, 1);    
    hupaitypeName.Add(HTY_258, GameString.cnString.HTY_258);    
  }
  
  /// <summary>
  /// The itemArr parameter hides the field of the same name, so items go only into the list that
  /// was passed in; that list is added to, not cleared first.
  /// </summary>
  public void GetArr(List<sfItem> itemArr, UInt64 ahutype, UInt64 ahuother)
  {
    if(!isInit)
    {
      InitHUOther();
      InitHUTypr();
      isInit = true;
    }
    // Reset here so that a value from an earlier call does not remain; AddStringAnim sets it
    // again.
    jibenfanshu = 0;
    foreach(UInt64 fl in hupaiotherFan.Keys)
    {
      // One mask can match many keys. For example, ahuother = FIX_ZIMO | FIX_MENQING yields two
      // items of 2 fan each.
      if( ((fl & ahuother) != 0) )
      {
        sfItem it = new sfItem();
        it.name = hupaiotherName[fl];
        it.fan = hupaiotherFan[fl];
        itemArr.Add(it);
      }
    }
    foreach(UInt64 fl in hupaitypeFan.Keys)
    {
      if( (fl & ahutype) != 0)
      {
        sfItem it = new sfItem();
        it.name = hupaitypeName[fl];
        it.fan = hupaitypeFan[fl];
        itemArr.Add(it);
      }
    }
    // Sorts in descending order of fan. Example: HTY_QDUI (24) plus FIX_ZIMO (2) gives [24, 2].
    // List.Sort is not stable, so items with equal fan can come out in any order.
    itemArr.Sort(delegate (sfItem it1, sfItem it2) {
        return it2.fan - it1.fan;});
  }

  /// <summary>
  /// Entries are appended on every call, so calling it twice repeats the labels and may add a
  /// second flower item.
  /// </summary>
  public void AddStringAnim(int buhuanum, int baopainum)
  {
    // ani0 holds labels and ani1 holds the matching values at the same positions: doubling from
    // baopainum, doubling from jiabei, then the total chumen with the fan suffix.
    ani0.Add(GameString.cnString.FIX_BAOPAI);
    ani0.Add(GameString.cnString.Sf_jiabei);
    ani0.Add(GameString.cnString.Sf_heji);
    // Example: baopainum 1 and jiabei 2 give "x2" and "x4".
    ani1.Add("x" + (int)Mathf.Pow(2f, baopainum));
    ani1.Add("x" + (int)Mathf.Pow(2f, jiabei));
    ani1.Add(chumen.ToString() + GameString.cnString.Sf_fan);
    // A flower item is added only when buhuanum is 1 to 7. It goes into the itemArr field after
    // any sort, so it stays at the end of the list.
    if (buhuanum > 0 && buhuanum < 8)
    {
      sfItem it = new sfItem();
      it.name = GameString.cnString.FIX_HUA;
      it.fan = buhuanum;
      itemArr.Add(it);
    }
    // Divides out both doublings with integer division. Example: chumen 48, baopainum 1 and jiabei
    // 2 give 48 / (2*4) = 6. A remainder is dropped, so chumen 50 also gives 6.
    jibenfanshu = chumen / ((int)Mathf.Pow(2f, baopainum) * (int)Mathf.Pow(2f, jiabei));
  }
}

/// <summary>
/// One settlement line: a display name and its fan value, which is the value GetArr sorts on.
/// </summary>
public class sfItem
{
  public string name;
  public int fan;
}
