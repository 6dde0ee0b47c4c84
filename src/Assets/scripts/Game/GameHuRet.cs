using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GameHuRet
{
    public GameHuRet() { }
    public string[] userNames;
    public int fangjiandijin;
    public int caifubeilv;
    public int winfan;
    public int losecount;
    public List<string> huname;
    public List<string> hufanshu;
    public int daigen;
    public int huway;
    public long defen;
    public int zongfanshu;
    public void Init(long a0, long a1, long a2) { }
}
