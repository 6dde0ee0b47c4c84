/*
 * Each Update drains every frame that the socket's receive thread has queued and wraps each one in
 * a MessageDate. It raises event_MessageArrivaled, then decodes known cmd/scmd pairs into shared
 * static state: Desk.Players, the Desk fields, Room.RoomList, Room.currRoomInfo and the local bag.
 * After decoding it raises the matching specific event. The game flow flags are never decoded from
 * messages; they are set by the On* methods that other code calls. Each SendMsg_* method writes
 * its fields in a fixed order, which is the wire layout, and passes the message to
 * MessageManage.SendMessage.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public delegate void MessageArrivaledHandler(MessageDate msg);
public delegate void DecodeMsg_2_11Handler(int ret, int opt, CurrRoomInfo roomInfo, string desc);
public delegate void DeskHandler(int type, string desc);
public delegate void DeskPlayerChangeInfoHandler(Player p, int type);
/// <summary>
/// Decoders build these arguments from the message; for 2-75, len is not read from the wire but
/// computed locally as the UTF-8 byte count of desc.
/// </summary>
public delegate void DecodeMsg_2_75Handler(int itemid, int num, int effictid, int use_uid, int usetarget_uid, int cointype, int coinval, int len, string desc);

/// <summary>
/// 在主线程(Update)取出收到的消息, 发 event_MessageArrivaled, 解大厅/房间/桌子消息 (1-x, 2-x, 3-x)
/// </summary>
public class MessageLogic : MonoBehaviour
{
    /// <summary>
    /// Awake stores the most recent component here; the decoding and send methods are static and do
    /// not use it.
    /// </summary>
    public static MessageLogic instance;
    public static event MessageArrivaledHandler event_MessageArrivaled;
    public static event DecodeMsg_2_11Handler event_DecodeMsg_2_11;
    public static event DeskHandler event_Desk;
    public static event DeskPlayerChangeInfoHandler event_DeskPlayerChangeInfo;
    public static event DecodeMsg_2_75Handler event_DecodeMsg_2_75;
    public static int m_LoginState;//3 = 服务器已接受玩家
    public static bool IsInGameing;//一局进行中(开始 到 算分结束)
    public static bool IsInSuanFen;//算分界面中
    /// <summary>
    /// OnSuanFenOver writes it back to -1 whenever the local player still has a positive Deskid.
    /// </summary>
    public static int G_SuanFenOverState = -1;//算分结束时的 MJSuanFenState, -1 = 无

    void Awake()
    {
        instance = this;
    }

    void Update()
    {
        byte[] frame;
        // TryDequeue returns false once the queue is empty, so Update never waits. Every frame
        // queued since the last frame is handled here on the main thread, where handlers may touch
        // Unity objects.
        while (MessageManage.Socket != null && MessageManage.Socket.Frames.TryDequeue(out frame))
        {
            MessageDate msg = new MessageDate(frame);
            // Subscribers share the message's read cursor with Decode, so a subscriber that reads
            // from the body shifts what Decode reads next.
            if (event_MessageArrivaled != null)
                event_MessageArrivaled(msg);
            Decode(msg);
        }
    }

    private static void Decode(MessageDate msg)
    {
        // The key packs cmd into the high byte: cmd 2 with scmd 11 gives 2*256+11 = 0x20B. Pairs
        // not listed are ignored.
        switch (msg.MessageCmd * 256 + msg.MessageSCmd)
        {
            case 0x101: DecodeMsg_1_1(msg); break;//登录
            case 0x102: DecodeMsg_1_2(msg); break;//房间列表
            case 0x103: DecodeMsg_1_3(msg); break;//背包
            case 0x104: uiGameLaba.Self.AddMessage(msg.ReadString()); break;//喇叭
            case 0x20B: DecodeMsg_2_11(msg); break;//进房结果
            case 0x24B: DecodeMsg_2_75(msg); break;//道具/礼物结果
            case 0x302: DecodeMsg_3_2(msg); break;//桌子事件
            case 0x303: DecodeMsg_3_3(msg); break;//玩家信息
            case 0x304: DecodeMsg_3_4(msg); break;//玩家变化
        }
    }

    private static void DecodeMsg_1_1(MessageDate msg)
    {
        // Fields must be read in exactly this order; Desk.Players[0] is the local player and is
        // filled in place.
        m_LoginState = msg.ReadByte();
        Player p = Desk.Players[0];
        p.Uid = p.m_Uid = msg.ReadInt32();
        p.Nick = msg.ReadString();
        p.TouX = p.HeadImgName = msg.ReadString();
        p.Newhead = msg.ReadString();
        p.pwdMd5 = msg.ReadString();
        p.m_Coin0 = msg.ReadInt64();
        p.m_Coin1 = msg.ReadInt64();
        p.m_Coin3 = msg.ReadInt64();
        p.VipLevel = msg.ReadByte();
        // VipInfo exists only for level 1 or higher; level 0 leaves it null.
        p.VipInfo = p.VipLevel > 0 ? new PlayerVipInfo { VipLevel = p.VipLevel } : null;
    }

    private static void DecodeMsg_1_2(MessageDate msg)
    {
        // The list is cleared first so that a repeated 1-2 replaces it instead of appending to it.
        Room.RoomList.Clear();
        byte n = msg.ReadByte();
        for (int i = 0; i < n; i++)
        {
            RoomType r = new RoomType();
            r.RoomState = msg.ReadInt32();
            // A count byte sizes LimitCoin, then one int64 minimum is read per entry;
            // Room.checkCanEnterRoom indexes this array by coin type.
            r.LimitCoin = new RoomLimitCoin[msg.ReadByte()];
            for (int j = 0; j < r.LimitCoin.Length; j++)
            {
                r.LimitCoin[j] = new RoomLimitCoin { limitMin = msg.ReadInt64() };
            }
            Room.RoomList.Add(r);
        }
    }

    private static void DecodeMsg_1_3(MessageDate msg)
    {
        List<ItemSrc> items = Desk.Players[0].Bag.Items;
        // The same list object is refilled in place, so anything holding Bag.Items sees the new
        // contents.
        items.Clear();
        byte n = msg.ReadByte();
        for (int i = 0; i < n; i++)
        {
            items.Add(new ItemSrc { Srcid = msg.ReadInt32(), Count = msg.ReadInt32() });
        }
    }

    private static void DecodeMsg_2_11(MessageDate msg)
    {
        int ret = msg.ReadByte();
        int opt = msg.ReadByte();
        CurrRoomInfo info = new CurrRoomInfo();
        info.roomIndex = msg.ReadInt32();
        info.coinType = msg.ReadByte();
        info.diJin = msg.ReadInt32();
        string desc = msg.ReadString();
        // Only a successful result replaces Room.currRoomInfo; the event fires with the parsed
        // info either way.
        if (ret == (int)GameConfig.ReturnType.RETURN_TYPE_SUCCESS)
            Room.currRoomInfo = info;
        if (event_DecodeMsg_2_11 != null)
            event_DecodeMsg_2_11(ret, opt, info, desc);
    }

    private static void DecodeMsg_2_75(MessageDate msg)
    {
        // Seven int32 fields arrive in the parameter order itemid, num, effictid, use_uid,
        // usetarget_uid, cointype, coinval.
        int[] v = new int[7];
        for (int i = 0; i < 7; i++)
        {
            v[i] = msg.ReadInt32();
        }
        string desc = msg.ReadString();
        if (event_DecodeMsg_2_75 != null)
            event_DecodeMsg_2_75(v[0], v[1], v[2], v[3], v[4], v[5], v[6], System.Text.Encoding.UTF8.GetByteCount(desc), desc);
    }

    private static void DecodeMsg_3_2(MessageDate msg)
    {
        byte type = msg.ReadByte();
        Desk.DeskType = msg.ReadByte();
        Desk.Owner = msg.ReadInt32();
        Desk.DeskPwd = msg.ReadString();
        string desc = msg.ReadString();
        // Only event type 2 sets IsReConnect; every other type clears it.
        Desk.Players[0].IsReConnect = type == 2;
        if (event_Desk != null)
            event_Desk(type, desc);
    }

    private static void DecodeMsg_3_3(MessageDate msg)
    {
        int uid = msg.ReadInt32();
        // A uid equal to the local player's goes to slot 0 and any other uid goes to slot 1, so
        // only one other player is tracked.
        Player p = Desk.Players[uid == Desk.Players[0].Uid ? 0 : 1];
        p.Uid = p.m_Uid = uid;
        p.SiteId = msg.ReadByte();
        p.Deskid = msg.ReadInt32();
        p.State = msg.ReadByte();
        p.Nick = msg.ReadString();
        p.TouX = p.HeadImgName = msg.ReadString();
        p.m_Coin0 = msg.ReadInt64();
        p.m_Coin1 = msg.ReadInt64();
        p.m_Coin3 = msg.ReadInt64();
        p.JiabeiNum = msg.ReadInt32();
        p.JinYan = msg.ReadByte();
    }

    private static void DecodeMsg_3_4(MessageDate msg)
    {
        byte type = msg.ReadByte();
        Player p = Desk.GetPlayerByID(msg.ReadInt32());
        int val = msg.ReadInt32();
        // val is applied only for these three types. For SiteId and State it is narrowed to a
        // byte, so 300 becomes 44. Other types change nothing but still raise the event.
        if (type == (byte)GameDef.INFO_CHANGE_TYPE.OBSERVER)
            p.Deskid = val;
        else if (type == (byte)GameDef.INFO_CHANGE_TYPE.DESK_SETID)
            p.SiteId = (byte)val;
        else if (type == (byte)GameDef.INFO_CHANGE_TYPE.STATE)
            p.State = (byte)val;
        if (event_DeskPlayerChangeInfo != null)
            event_DeskPlayerChangeInfo(p, type);
    }

    /// <summary>一局开始 (最先执行)</summary>
    public static void OnGameStart()
    {
        IsInGameing = true;
        IsInSuanFen = false;
    }

    public static void OnGameSuanFen()
    {
        IsInSuanFen = true;
    }

    /// <summary>算分界面结束: 不在桌子上了 = SUANFEN_DESKISNOTME</summary>
    public static void OnSuanFenOver()
    {
        IsInSuanFen = false;
        // A Deskid above 0 means the player is still seated, which gives -1; 0 or less stores
        // SUANFEN_DESKISNOTME (1).
        G_SuanFenOverState = Desk.Players[0].Deskid > 0 ? -1 : (int)MJSuanFenState.SUANFEN_DESKISNOTME;
    }

    public static void OnGameOver_NoTick()
    {
        // Only IsInGameing is cleared; IsInSuanFen and G_SuanFenOverState are left as they are.
        IsInGameing = false;
    }

    /// <summary>服务器说游戏结束 (4-100 的 2); 0 = 算分界面已关(点过继续), 1 = 还在算分</summary>
    public static int OnGameOver()
    {
        IsInGameing = false;
        return IsInSuanFen ? 1 : 0;
    }

    /// <summary>进房/换桌 2-11: opt 2 = 换桌/离开</summary>
    public static void SendMsg_2_11(byte opt, int roomIndex, int a2, byte a3, byte a4, int a5)
    {
        MessageDate d = new MessageDate();
        // The body is opt (1 byte), roomIndex and a2 (4 bytes each), a3 and a4 (1 byte each) and
        // a5 (4 bytes), 15 bytes in all.
        MessageManage.InitMessageHead(d, 2, 11);
        d.WriteDate(opt);
        d.WriteDate(roomIndex);
        d.WriteDate(a2);
        d.WriteDate(a3);
        d.WriteDate(a4);
        d.WriteDate(a5);
        MessageManage.SendMessage(d);
    }

    /// <summary>使用道具 2-74 (3 = 加倍卡), 回包 2-75</summary>
    public static void SendMsg_2_74(int itemid, int num, int effictid, int usetarget_uid, int cointype, string desc)
    {
        MessageDate d = new MessageDate();
        MessageManage.InitMessageHead(d, 2, 74);
        d.WriteDate(itemid);
        d.WriteDate(num);
        d.WriteDate(effictid);
        d.WriteDate(usetarget_uid);
        d.WriteDate(cointype);
        // desc goes out as an int16 byte length followed by its UTF-8 bytes.
        d.WriteDate(desc);
        MessageManage.SendMessage(d);
    }

    /// <summary>坐下/离开 3-1: opt 1 = 坐下(参加下一局), 2 = 站起离桌</summary>
    public static void SendMsg_3_1(byte opt, int a1, int a2)
    {
        MessageDate d = new MessageDate();
        MessageManage.InitMessageHead(d, 3, 1);
        // The body is 9 bytes: opt, then two int32 values.
        d.WriteDate(opt);
        d.WriteDate(a1);
        d.WriteDate(a2);
        MessageManage.SendMessage(d);
    }
}
