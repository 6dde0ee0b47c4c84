using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DeskData
{
    public DeskData() { }
    public int CurrGameState;
    public byte rec4_100Cmd;
    public int CaifuPower;
    public int Jbcishu;
    public byte YiJiab;
    public int DeskDijin;
    public int DeskLeftPai;
    public byte CurrPaiVal;
    public byte CurrPlayerIndex;
    public byte CurrPlayerSeat;
    public PaiOper CurrOper;
    public bool FlgNeedGuoZhuang;
    public int LastHuFanShu;
    public byte TingHuVal;
    public byte LaiziPi;
    public List<byte> LaiziArr;
    public List<byte> GangArr;
    public List<byte> BugangPaiNoFen;
    public bool[] haveTingpai;
    public bool[] HaveHupai;
    public int[] JiaBeiVal;
    public byte[] JinYan;
    public Dictionary<byte, List<byte>> retHu;
    public void Init() { }
}
