/*
 * Compresses and restores whole byte arrays with the 7-Zip LZMA coder, so the output carries
 * everything needed to decode it. ZipDate writes the header first and then streams all of the
 * input through the encoder. UnZipDate reads the same two header fields back in the same order and
 * decodes the rest to exactly the stored length.
 */
using System;
using System.IO;
using SevenZip.Compression.LZMA;

/// <summary>
/// LZMA 压缩: 5 字节属性, 8 字节原长, 数据
/// </summary>
public static class Zip
{
    public static byte[] ZipDate(byte[] data)
    {
        MemoryStream outStream = new MemoryStream();
        Encoder encoder = new Encoder();
        encoder.WriteCoderProperties(outStream);
        // BitConverter uses the machine's byte order, so both ends must share endianness for the
        // length to read back correctly.
        outStream.Write(BitConverter.GetBytes((long)data.Length), 0, 8);
        encoder.Code(new MemoryStream(data), outStream, -1, -1, null);
        return outStream.ToArray();
    }

    public static byte[] UnZipDate(byte[] data)
    {
        MemoryStream inStream = new MemoryStream(data);
        MemoryStream outStream = new MemoryStream();
        byte[] props = new byte[5];
        byte[] size = new byte[8];
        inStream.Read(props, 0, 5);
        inStream.Read(size, 0, 8);
        Decoder decoder = new Decoder();
        decoder.SetDecoderProperties(props);
        // The input size is whatever follows the 13 header bytes, and the output size is the
        // stored original length.
        decoder.Code(inStream, outStream, inStream.Length - inStream.Position, BitConverter.ToInt64(size, 0), null);
        return outStream.ToArray();
    }
}
