/*
 * Holds the state of one game at the table. Init resets the per-game fields, while the state,
 * stake, multiplier, doubling and current-player fields carry over between games.
 */
using System.Collections.Generic;

//一局牌桌的数据(GameRun.currDeskData)
public class DeskData
{
    public int CurrGameState;           //(int)MJGameState
    public byte rec4_100Cmd;
    public int CaifuPower;              //财富倍率
    public int Jbcishu;                 //加倍次数
    public byte YiJiab;                 //已加倍
    public int DeskDijin;               //底金
    public int DeskLeftPai;             //剩余牌数
    public byte CurrPaiVal;             //最后打出的牌, 用于补杠查询
    public byte CurrPlayerIndex;        //当前玩家(0 自己)
    public bool FlgNeedGuoZhuang;
    public int LastHuFanShu;
    public byte TingHuVal;              //听牌时打出的牌
    public byte LaiziPi;                //翻出的赖皮
    public List<byte> LaiziArr = new List<byte>();
    public List<byte> GangArr = new List<byte>();
    public List<byte> BugangPaiNoFen = new List<byte>();   //补杠不算分的牌(碰的时候手里还有第四张)
    public bool[] haveTingpai = new bool[2];
    public bool[] HaveHupai = new bool[2];
    public int[] JiaBeiVal = { 1, 1 };
    public byte[] JinYan = new byte[2];
    public Dictionary<byte, List<byte>> retHu = new Dictionary<byte, List<byte>>();

    //当前玩家的座位号(两个座位 0/1, 由 CurrPlayerIndex 换算)
    public byte CurrPlayerSeat
    {
        // Seat 0 when the current player index is the one at site 0, and seat 1 for any other
        // index.
        get { return Desk.GetPlayerIndexBySiteId(0) == CurrPlayerIndex ? (byte)0 : (byte)1; }
    }

    //自己还没做的操作(MJHelper.CurrOper 的第一个), 没有时 OPER_NULL
    public PaiOper CurrOper
    {
        get
        {
            List<PlayerOper> opers = GameRun.Self.mjHelper.CurrOper;
            // Reads the helper's pending list on every access, so the value is never cached.
            return opers.Count > 0 ? opers[0].Oper : PaiOper.OPER_NULL;
        }
    }

    //新的一局
    public void Init()
    {
        DeskLeftPai = 0;
        CurrPaiVal = 0;
        FlgNeedGuoZhuang = false;
        LastHuFanShu = 0;
        TingHuVal = 0;
        LaiziPi = 0;
        // These lists and arrays are replaced with new instances, so anything still holding the
        // old ones keeps the old contents; BugangPaiNoFen and retHu are cleared in place instead.
        LaiziArr = new List<byte>();
        GangArr = new List<byte>();
        BugangPaiNoFen.Clear();
        haveTingpai = new bool[2];
        HaveHupai = new bool[2];
        JiaBeiVal = new int[] { 1, 1 };
        retHu.Clear();
    }
}
