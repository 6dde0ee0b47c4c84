/*
 * Serves both directions. A received frame is copied whole into body, with the cursor placed past
 * cmd and scmd. An outgoing message starts empty and grows through WriteDate until ToFrame adds
 * the length prefix. Reads advance a single cursor, so fields must be read in the order they were
 * written.
 */
using System;
using System.Buffers.Binary;
using System.Collections.Generic;
using System.Text;

/// <summary>
/// 一条消息: 命令 MessageCmd, 子命令 MessageSCmd, 消息体 (byte, int16, int32, int64 小端; 字符串 = int16 字节长度 + UTF-8)
/// </summary>
public class MessageDate
{
    public byte MessageCmd;
    public byte MessageSCmd;
    private List<byte> body = new List<byte>();
    private int pos = 0;

    public MessageDate() { }

    /// <summary>收到的帧 (去掉长度): [cmd][scmd][body]</summary>
    public MessageDate(byte[] frame)
    {
        MessageCmd = frame[0];
        MessageSCmd = frame[1];
        body.AddRange(frame);
        // body keeps the two head bytes as well, so reads start at index 2.
        pos = 2;
    }

    public void WriteDate(byte val) { body.Add(val); }
    public void WriteDate(short val) { byte[] b = new byte[2]; BinaryPrimitives.WriteInt16LittleEndian(b, val); body.AddRange(b); }
    public void WriteDate(int val) { byte[] b = new byte[4]; BinaryPrimitives.WriteInt32LittleEndian(b, val); body.AddRange(b); }
    public void WriteDate(long val) { byte[] b = new byte[8]; BinaryPrimitives.WriteInt64LittleEndian(b, val); body.AddRange(b); }
    public void WriteDate(string val)
    {
        byte[] b = Encoding.UTF8.GetBytes(val);
        // The length is the UTF-8 byte count: "ab" writes 02 00 and then two bytes.
        WriteDate((short)b.Length);
        body.AddRange(b);
    }

    private byte[] Take(int n)
    {
        // GetRange throws when fewer than n bytes remain.
        byte[] b = body.GetRange(pos, n).ToArray();
        pos += n;
        return b;
    }

    public byte ReadByte() { return body[pos++]; }
    public short ReadInt16() { return BinaryPrimitives.ReadInt16LittleEndian(Take(2)); }
    public int ReadInt32() { return BinaryPrimitives.ReadInt32LittleEndian(Take(4)); }
    public long ReadInt64() { return BinaryPrimitives.ReadInt64LittleEndian(Take(8)); }
    public string ReadString() { return Encoding.UTF8.GetString(Take(ReadInt16())); }
    /// <summary>
    /// Fills the given array in place; its length decides how many bytes are read.
    /// </summary>
    public void ReadDate(ref byte[] val)
    {
        for (int i = 0; i < val.Length; i++)
        {
            val[i] = ReadByte();
        }
    }

    /// <summary>要发送的帧: [int32 长度 = 2 + body][cmd][scmd][body]</summary>
    public byte[] ToFrame()
    {
        byte[] f = new byte[6 + body.Count];
        // A 9-byte body gives a 15-byte frame whose prefix is 11.
        BinaryPrimitives.WriteInt32LittleEndian(f, 2 + body.Count);
        f[4] = MessageCmd;
        f[5] = MessageSCmd;
        body.CopyTo(f, 6);
        return f;
    }
}
