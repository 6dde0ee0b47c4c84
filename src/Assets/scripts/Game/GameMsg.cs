/*
 * Handles command-4 game messages in both directions. Incoming messages are routed by subcommand
 * to handlers, which read payload fields in a fixed order and pass the results to GameRun.Self.
 * Outgoing messages are built by Send methods: each creates a MessageDate, sets its head with
 * MessageManage.InitMessageHead, writes bytes and calls MessageManage.SendMessage. Awake stores
 * the instance in a static accessor and subscribes DealGameMsg to
 * MessageLogic.event_MessageArrivaled, so nothing is handled until a GameMsg component has awoken.
 * Incoming seat ids are turned into local player indexes with Desk.GetPlayerIndexBySiteId, and
 * several handlers act only when that index is 0.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameMsg : MonoBehaviour
{
    /// <summary>
    /// Assigned only by the first Awake to run; later instances leave it pointing at the first one.
    /// </summary>
    private static GameMsg self = null;
    public static GameMsg Self
    {
        get
        {
            return self;
        }
    }

    void Awake()
    {
        // The subscription below runs for every instance, even when self is already set, so each
        // awoken instance's DealGameMsg handles every arriving message.
        if (self == null)
        {
            self = this;
        }
        MessageLogic.event_MessageArrivaled += DealGameMsg;
    }

    private void DealGameMsg(MessageDate msg)
    {

        // Messages whose main command is not 4 are ignored, and unknown subcommands fall through
        // to the empty default and are dropped.
        if (msg.MessageCmd == 4)
        {
            switch (msg.MessageSCmd)
            {
                case 1:
                    DealMsg_4_1(msg);//xiaozhunbei
                    break;
                case 10:
                    DealMsg_4_10(msg);//kaishi
                    break;
                case 11:
                    DealMsg_4_11(msg);
                    break;
                case 12:
                    DealMsg_4_12(msg);
                    break;
                case 13:
                    DealMsg_4_13(msg);
                    break;
                case 14:
                    DealMsg_4_14(msg);//توزيع البلاط
                    break;
                case 20:
                    DealMsg_4_20(msg);
                    break;
                case 21:
                    DealMsg_4_21(msg);
                    break;
                case 22:
                    DealMsg_4_22(msg);//يسأل
                    break;
                case 23:
                    DealMsg_4_23(msg);//قائمة الانتظار
                    break;
                case 48:
                    DealMsg_4_48(msg);
                    break;
                case 49:
                    DealMsg_4_49(msg);
                    break;
                case 50:
                    DealMsg_4_50(msg);
                    break;
                case 60:
                    DealMsg_4_60(msg);//إعادة الاتصال
                    break;
                case 100:
                    DealMsg_4_100(msg);//终结者
                    break;
                default:
                    break;
            }


        }

    }

    /// <summary>
    /// 发送小准备命令 4-1
    /// </summary>
    public void SendMsg_4_1(bool isReady)
    {
        MessageDate d = new MessageDate();
        MessageManage.InitMessageHead(d, 4, 1);
        // The payload is this single byte with no seat id, unlike most Send methods here: 10 when
        // isReady is false, 20 when true.
        byte tmp = 10;//已经准备
        if (isReady)
            tmp = 20;//点击的准备按钮
        d.WriteDate(tmp);
        MessageManage.SendMessage(d);
    }
    /// <summary>
    /// 发送开始 4-10
    /// </summary>
    public void SendMsg_4_10()
    {
        MessageDate d = new MessageDate();
        MessageManage.InitMessageHead(d, 4, 10);
        // The payload is only the local seat id.
        d.WriteDate(Desk.GetMySiteID());
        MessageManage.SendMessage(d);
    }

    /// <summary>
    /// Builds the same one-byte payload as SendMsg_4_10; only the subcommand differs.
    /// </summary>
    public void SendMsg_4_11()
    {
        MessageDate d = new MessageDate();
        MessageManage.InitMessageHead(d, 4, 11);
        d.WriteDate(Desk.GetMySiteID());
        MessageManage.SendMessage(d);
    }

    public void SendMsg_4_13(byte oper, byte pai)
    {
        MessageDate d = new MessageDate();
        MessageManage.InitMessageHead(d, 4, 13);
        // Payload order is seat id, oper, pai, then a trailing zero byte, four bytes in all.
        d.WriteDate(Desk.GetMySiteID());

        d.WriteDate(oper);
        d.WriteDate(pai);
        d.WriteDate((byte)0);
        MessageManage.SendMessage(d);
    }

    public void SendMsg_4_21(PaiOper oper, byte pai, byte type)
    {
        MessageDate d = new MessageDate();
        MessageManage.InitMessageHead(d, 4, 21);

        d.WriteDate(Desk.GetMySiteID());
        // PaiOper is narrowed to one byte here, so its values must fit 0-255; the 4_21 handler
        // also reads this field back as one byte.
        d.WriteDate((byte)oper);
        d.WriteDate(pai);
        d.WriteDate(type);


        MessageManage.SendMessage(d);
    }

    public void SendMsg_4_22()
    {
        MessageDate d = new MessageDate();
        MessageManage.InitMessageHead(d, 4, 22);
        // Seat id followed by a zero byte.
        d.WriteDate(Desk.GetMySiteID());
        d.WriteDate((byte)0);
        MessageManage.SendMessage(d);
    }

    //点击继续
    public void SendMsg_4_100()
    {
        MessageDate d = new MessageDate();
        MessageManage.InitMessageHead(d, 4, 100);
        d.WriteDate((byte)1);//继续
        MessageManage.SendMessage(d);
    }
    #region 处理下行游戏消息
    /// <summary>
    /// 小准备
    /// </summary>
    private void DealMsg_4_1(MessageDate msg)
    {
        // Two bytes, seat id then state; state is forwarded unchanged with the converted index.
        byte id = msg.ReadByte();
        byte state = msg.ReadByte();
        byte index = Desk.GetPlayerIndexBySiteId(id);
        GameRun.Self.G_PlayerReady(index, state);

    }

    private void DealMsg_4_10(MessageDate msg)
    {
        byte dealerid = msg.ReadByte();//庄家id
        byte caifuid = msg.ReadByte();//财富id
        byte[] tou = new byte[4];//骰子值
        tou[0] = msg.ReadByte();
        tou[1] = msg.ReadByte();
        tou[2] = msg.ReadByte();
        tou[3] = msg.ReadByte();
        byte p1 = msg.ReadByte();//庄家点数
        // Exactly num tile bytes follow this count byte.
        byte num = msg.ReadByte();//手牌数
        List<byte> hands = new List<byte>();
        for (int i = 0; i < num; i++)
        {
            hands.Add(msg.ReadByte());
        }
        byte dealer = Desk.GetPlayerIndexBySiteId(dealerid);
        byte caifu = Desk.GetPlayerIndexBySiteId(caifuid);
        // The received hand is shuffled only when the dealer maps to local index 0, using 100
        // random swaps. Random.Range(1, 100) with ints returns 1 to 99, and the modulo keeps the
        // position inside the hand: with num 13, a draw of 27 gives position 1. x may equal y,
        // which makes that swap a no-op.
        if (dealer == 0)
        {
            //此处洗牌
            for (int j = 0; j < 100; j++)
            {
                int x = Random.Range(1, 100) % num;
                int y = Random.Range(1, 100) % num;
                byte pai = hands[x];
                hands[x] = hands[y];
                hands[y] = pai;
            }
        }
        // G_Begin gets the caifu index, the four dice bytes and the possibly shuffled hand.
        GameRun.Self.G_Begin(caifu, tou, hands);
    }

    private void DealMsg_4_11(MessageDate msg)
    {
        byte sendID = msg.ReadByte();
        // The payload has a pizi byte, then a count-prefixed laizi list, then a count-prefixed
        // gang list.
        byte pizi = msg.ReadByte();
        byte laiziNum = msg.ReadByte();
        List<byte> laiziArr = new List<byte>();

        for (int i = 0; i < laiziNum; i++)
        {
            laiziArr.Add(msg.ReadByte());
        }
        byte gangNum = msg.ReadByte();
        List<byte> gangArr = new List<byte>();
        for (int i = 0; i < gangNum; i++)
        {
            byte temp = msg.ReadByte();
            // Gang entries that also appear in the laizi list are dropped, for example laizi {5}
            // and gang {5, 9} gives gangArr {9}. Every gang byte is still read, so the read
            // position stays aligned.
            if (!laiziArr.Contains(temp))
                gangArr.Add(temp);
        }
        GameRun.Self.G_Fanlaizi(pizi, laiziArr, gangArr);
    }

    private void DealMsg_4_12(MessageDate msg)
    {
        // An Int32 followed by a byte; both go straight to G_SetCaifu.
        int caifu = msg.ReadInt32();//与财富有关的索引
        byte jbci = msg.ReadByte();
        GameRun.Self.G_SetCaifu(caifu, jbci);
    }

    private void DealMsg_4_13(MessageDate msg)
    {
        byte sendID = msg.ReadByte();
        byte send = Desk.GetPlayerIndexBySiteId(sendID);
        // Unlike the other handlers, the operation and tile are passed to G_BuHua as raw bytes
        // without a PaiOper cast.
        byte opt = msg.ReadByte();
        byte pai = msg.ReadByte();
        GameRun.Self.G_BuHua(send, opt, pai);

    }

    private void DealMsg_4_14(MessageDate msg)
    {
        byte sendID = msg.ReadByte();
        byte send = Desk.GetPlayerIndexBySiteId(sendID);
        byte pai = msg.ReadByte();
        GameRun.Self.G_BuhuaFapai(send, pai);
    }

    private void DealMsg_4_20(MessageDate msg)
    {
        byte send = msg.ReadByte();
        // Here the operation type is read as an Int32 and leftnum is also four bytes, whereas 4_21
        // reads its PaiOper as one byte, so each reader must match its own message layout.
        PaiOper type = (PaiOper)msg.ReadInt32();
        byte pai = msg.ReadByte();
        int leftnum = msg.ReadInt32();

        byte index = Desk.GetPlayerIndexBySiteId(send);
        GameRun.Self.G_Qipai(index, type, pai, leftnum);
    }

    private void DealMsg_4_21(MessageDate msg)
    {
        byte sendID = msg.ReadByte();
        PaiOper type = (PaiOper)msg.ReadByte();
        byte pai = msg.ReadByte();
        // The hold byte is passed through to G_Oper without interpretation.
        byte hold = msg.ReadByte();
        byte send = Desk.GetPlayerIndexBySiteId(sendID);
        GameRun.Self.G_Oper(send, type, pai, hold);
    }

    private void DealMsg_4_22(MessageDate msg)
    {
        byte sendID = msg.ReadByte();//操作者
        byte ret = msg.ReadByte();
        // All three Int64 values are always read, but they reach AskHuCallBack only when the
        // sender maps to index 0; otherwise the message is consumed and discarded.
        long hutype0 = msg.ReadInt64();
        long hutype1 = msg.ReadInt64();
        long hutype2 = msg.ReadInt64();

        byte user = Desk.GetPlayerIndexBySiteId(sendID);
        if (user == 0)
        {
            GameRun.Self.mjHelper.AskHuCallBack(ret, hutype0, hutype1, hutype2);
        }

    }

    private void DealMsg_4_23(MessageDate msg)
    {
        byte id = msg.ReadByte();
        byte send = Desk.GetPlayerIndexBySiteId(id);
        List<byte> djhandpai = new List<byte>();
        // The hand arrives as 54 Int32 counts, one per tile value 0 to 53, which is 216 bytes.
        // Each value is appended as many times as its count, so counts of 2 for value 1 and 1 for
        // value 4 give [1, 1, 4], always in ascending order.
        for (byte i = 0; i < 54; i++)
        {
            int n = msg.ReadInt32();
            for (int j = 0; j < n; j++)
            {
                djhandpai.Add(i);
            }
        }
        // A count-prefixed angang list and one trailing byte, num, follow the counts.
        byte angangNum = msg.ReadByte();
        List<byte> angang = new List<byte>();
        for (byte i = 0; i < angangNum; i++)
        {
            angang.Add(msg.ReadByte());
        }
        byte num = msg.ReadByte();
        GameRun.Self.G_Tingpai(send, djhandpai, angang, num);
    }

    private void DealMsg_4_48(MessageDate msg)
    {
        byte id = msg.ReadByte();
        byte index = Desk.GetPlayerIndexBySiteId(id);
        // The rest of the payload is read only for index 0; for any other index it is left unread.
        if (index == 0)
        {
            GameHuRet temp = new GameHuRet();
            // Since index is 0 here, only the first name slot is filled.
            temp.userNames[index] = Desk.Players[index].Nick;
            temp.fangjiandijin = msg.ReadInt32();
            temp.caifubeilv = msg.ReadInt32();
            // One Int32 and three bytes are read and thrown away to reach the three Int64 values.
            msg.ReadInt32();
            msg.ReadByte();
            msg.ReadByte();
            msg.ReadByte();
            long c1 = msg.ReadInt64();
            long c2 = msg.ReadInt64();
            long c3 = msg.ReadInt64();

            temp.winfan = msg.ReadInt32();
            byte failCount = msg.ReadByte();
            temp.losecount = failCount;
            // The fail entries are skipped; only their count is kept in losecount.
            for (byte i = 0; i < failCount; i++)
            {
                msg.ReadByte();
            }
            // Init runs after the other fields are set and receives the three Int64 values.
            temp.Init(c1, c2, c3);
            GameRun.Self.G_Hupai(temp);
        }
    }

    private void DealMsg_4_49(MessageDate msg)
    {
        // The first block has playernum entries. Each entry is a seat id, a total tile count, then
        // (tile, count) pairs read until the running count reaches the total. With a total of 5
        // and pairs (3, 2) and (7, 3), the list becomes [3, 3, 7, 7, 7].
        byte playernum = msg.ReadByte();

        List<byte>[] pqingpai = new List<byte>[playernum];
        byte[] ghpaiNum = new byte[playernum];
        for (byte i = 0; i < playernum; i++)
        {


            byte send = Desk.GetPlayerIndexBySiteId(msg.ReadByte());
            // Lists are stored at the converted local index, not at the loop position, so the
            // arrays must be sized to cover every index the seats map to.
            pqingpai[send] = new List<byte>();

            byte num = msg.ReadByte();
            byte pai = 0;
            byte pNum = 0;
            byte count = 0;
            while (count < num)
            {
                pai = msg.ReadByte();
                pNum = msg.ReadByte();
                for (int j = 0; j < pNum; j++)
                {
                    pqingpai[send].Add(pai);
                }
                count += pNum;
            }
        }
        // The remaining tiles come as a count-prefixed list of raw bytes.
        byte sycPaiNum = msg.ReadByte();
        List<byte> syPai = new List<byte>();
        for (int i = 0; i < sycPaiNum; i++)
        {
            syPai.Add(msg.ReadByte());
        }
        // The second block has, per player, a seat id, a count and that many raw tile bytes, with
        // no run-length pairing.
        byte playernum2 = msg.ReadByte();
        List<byte>[] ghpai = new List<byte>[playernum2];
        for (byte w = 0; w < playernum2; w++)
        {

            byte send = Desk.GetPlayerIndexBySiteId(msg.ReadByte());
            ghpai[send] = new List<byte>();

            byte num = msg.ReadByte();
            for (byte y = 0; y < num; y++)
            {
                ghpai[send].Add(msg.ReadByte());
            }
        }
        // The trailing bytes fill ghpaiNum, whose length was fixed by playernum from the first
        // block.
        msg.ReadDate(ref ghpaiNum);
        GameRun.Self.G_SetLeftPai(pqingpai, ghpai, syPai, ghpaiNum);
    }

    /// <summary>
    /// 算分
    /// </summary>
    private void DealMsg_4_50(MessageDate msg)
    {
        SuanfenRet temp = new SuanfenRet();

        byte isHuangzhuang = msg.ReadByte();//0普通1流局
        // Only the value 2 returns early, with a result whose only set field is isHuangzhuang; 0
        // and 1 both go on to the full parse below.
        if (isHuangzhuang == 2)
        { //游戏未开始，房间解散
            temp.isHuangzhuang = true;
            GameRun.Self.G_Suanfen(temp);
            return;
        }

        byte winId = msg.ReadByte();
        int dijin = msg.ReadInt32();
        int fangyi = msg.ReadInt32();
        int caifubeilv = msg.ReadInt32();
        byte b5 = msg.ReadByte();
        byte b6 = msg.ReadByte();
        byte b7 = msg.ReadByte();
        // b8 is the entry position of the winner in the per-player loop below. The other single
        // bytes are read only to keep the position.
        byte b8 = msg.ReadByte();
        long l1 = msg.ReadInt64();
        long l2 = msg.ReadInt64();
        long l3 = msg.ReadInt64();
        byte arrSaizi_Num = msg.ReadByte();
        List<byte> arrSaizi = new List<byte>();

        byte b, bNum;
        byte bTemp = 0;
        // Same run-length (value, count) pairs as in 4_49, read until their counts add up to
        // arrSaizi_Num.
        while (bTemp < arrSaizi_Num)
        {
            b = msg.ReadByte();
            bNum = msg.ReadByte();
            for (int i = 0; i < bNum; i++)
            {
                arrSaizi.Add(b);
            }
            bTemp += bNum;
        }

        byte f1 = msg.ReadByte(); //分项
        byte f2 = msg.ReadByte(); //分项
        byte dianpaoID = msg.ReadByte();
        temp.DianpaoIdx = Desk.GetPlayerIndexBySiteId(dianpaoID);
        byte p4Num = msg.ReadByte();
        // l1 and l2 are reinterpreted as unsigned, bit for bit, and decoded by GetArr into
        // itemArr.
        temp.GetArr(temp.itemArr, (ulong)l1, (ulong)l2);
        int[] ChuMen = new int[p4Num];
        byte[] pIndex = new byte[p4Num];
        // Each entry is 30 bytes: two Int32, two Int64 and six single bytes. Entry i is treated as
        // seat id i and converted to a local index.
        for (byte i = 0; i < p4Num; i++)
        {
            int hucount = msg.ReadInt32();
            int times = msg.ReadInt32();
            long changeNum = msg.ReadInt64();//显示的分
            long lastCoint = msg.ReadInt64();
            byte ismet = msg.ReadByte();
            byte iszimo = msg.ReadByte();
            byte huid = msg.ReadByte();
            byte iscs = msg.ReadByte();
            byte fanNum = msg.ReadByte();
            byte fendianlv = msg.ReadByte();
            int huseat = Desk.GetPlayerIndexBySiteId(i);
            pIndex[i] = (byte)huseat;
            ChuMen[i] = hucount;
            temp.Caifubeilv = GameString.cnString.Sf_djjb + ":" + fangyi.ToString() + GameString.cnString.Sf_bei;
            long coin0 = Desk.Players[pIndex[i]].m_Coin0;
            // limtMin comes from the current room type's limit for the current coin type. coin0 is
            // read before this entry's balance update below, so the check uses the balance before
            // the result plus changeNum. With coin0 1000, changeNum -900 and a limit of 200, the
            // remainder is 100 and the player is marked in isdafei.
            long limtMin = Room.GetRoomTypeByRoomIndex(Room.currRoomInfo.roomIndex).
            LimitCoin[Room.currRoomInfo.coinType].limitMin;
            long shengyu = coin0 + changeNum;
            if (shengyu < limtMin)
            {
                temp.isdafei[pIndex[i]] = true;
            }
            // Only the entry whose position equals b8 fills the display fields.
            if (b8 == i)
            {
                temp.userNames = Desk.Players[pIndex[i]].Nick;
                temp.jishu = GameString.cnString.Sf_dijin + ":" + dijin.ToString();
                temp.chumen = hucount;
                // The "+" is prefixed whatever the sign of changeNum.
                temp.defen = "+" + changeNum;
                temp.jiabei = fanNum;
                temp.fendinglv = fendianlv;
            }
            // The change is recorded by local index, and the player's balance is overwritten with
            // lastCoint only after the isdafei check.
            temp.defenlong[huseat] = changeNum; Desk.Players[huseat].m_Coin0 = lastCoint;
        }
        // pIndex[b8] requires b8 to be less than p4Num.
        temp.WinnerIndex = pIndex[b8];

        GameRun.Self.G_Suanfen(temp);
    }

    private void DealMsg_4_60(MessageDate msg)
    {
        byte playerNum = msg.ReadByte();
        // The layout assumes two seats. Hand sizes arrive in seat order and are remapped to local
        // indexes: if seat 1 maps to index 0, hands[0] gets siteHands[1].
        byte[] siteHands = new byte[2];
        byte[] hands = new byte[2];
        msg.ReadDate(ref siteHands);
        byte send;
        for (byte i = 0; i < 2; i++)
        {
            send = Desk.GetPlayerIndexBySiteId(i);
            hands[send] = siteHands[i];
        }
        List<byte> cards = new List<byte>();
        // send is reused as a counter. Run-length pairs are read until their counts reach
        // hands[0], so only index 0's hand tiles are decoded.
        send = 0;
        while (send < hands[0])
        {
            byte pai = msg.ReadByte();
            byte pnum = msg.ReadByte();
            for (int i = 0; i < pnum; i++)
            {
                cards.Add(pai);
            }
            send += pnum;
        }
        byte[] saizi = new byte[4];
        msg.ReadDate(ref saizi);
        byte pizi = msg.ReadByte();
        byte laiziNum = msg.ReadByte();
        List<byte> laiziArr = new List<byte>();
        for (int i = 0; i < laiziNum; i++)
        {
            laiziArr.Add(msg.ReadByte());
        }

        byte gangNum = msg.ReadByte();
        List<byte> gangArr = new List<byte>();
        for (int i = 0; i < gangNum; i++)
        {
            byte temp = msg.ReadByte();
            // Gang entries already in the laizi list are dropped, as in 4_11.
            if (!laiziArr.Contains(temp))
            {
                gangArr.Add(temp);
            }
        }

        byte dachuNum = msg.ReadByte();
        List<byte[]> dachuArr = new List<byte[]>();
        for (int i = 0; i < dachuNum; i++)
        {

            // Each discard record is a fixed 4-byte block stored as is.
            byte[] one = new byte[4];
            msg.ReadDate(ref one);
            dachuArr.Add(one);

        }
        // The trailing fields are read in this exact order and forwarded unchanged to G_ReConnect.
        byte waitfor = msg.ReadByte();
        byte leftNum = msg.ReadByte();
        byte zhuangidx = Desk.GetPlayerIndexBySiteId(msg.ReadByte());
        int caifu = msg.ReadInt32();
        byte jbci = msg.ReadByte();
        byte yijbci = msg.ReadByte();
        byte ting0 = msg.ReadByte();
        byte ting1 = msg.ReadByte();
        byte lastpai = msg.ReadByte();
        byte lastpai1 = msg.ReadByte();
        GameRun.Self.G_ReConnect(hands, cards, leftNum, zhuangidx,
            saizi, pizi, laiziArr, gangArr, caifu,
            dachuArr, waitfor, jbci, yijbci, ting0,
            ting1, lastpai, lastpai1);
    }

    private void DealMsg_4_100(MessageDate msg)
    {
        byte tmp = msg.ReadByte();
        // The byte is stored every time it arrives, so desk data keeps the last value even when
        // the panel below is not shown.
        GameRun.Self.currDeskData.rec4_100Cmd = tmp;
        if (tmp == 2 && MessageLogic.OnGameOver() == 0)//游戏已经结束 并且我点击过继续 显示终结者界面
        {
            uiMainOper.Self.ShowGameOper(2);
        }
    }
    #endregion

}
