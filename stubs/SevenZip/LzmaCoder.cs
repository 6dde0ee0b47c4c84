// Stand-in for the LZMA SDK's SevenZip.Compression.LZMA coders (not served here): hands on to SharpCompress's LZMA.
using System.IO;
using SharpCompress.Compressors.LZMA;

namespace SevenZip.Compression.LZMA
{
    public class Encoder
    {
        static readonly LzmaEncoderProperties props = new LzmaEncoderProperties(true);

        public void WriteCoderProperties(Stream outStream)
        {
            using (var probe = new LzmaStream(props, false, new MemoryStream()))
                outStream.Write(probe.Properties, 0, probe.Properties.Length);
        }

        /// <summary>
        /// Ignores progress, as Decoder.Code does, while the LZMA SDK coders report to it; all
        /// output is buffered in memory before a single write.
        /// </summary>
        public void Code(Stream inStream, Stream outStream, long inSize, long outSize, object progress)
        {
            var packed = new MemoryStream();
            using (var lzma = new LzmaStream(props, false, packed))
                inStream.CopyTo(lzma);
            outStream.Write(packed.ToArray(), 0, (int)packed.Length);
        }
    }

    public class Decoder
    {
        readonly SharpCompress.Compressors.LZMA.Decoder decoder = new SharpCompress.Compressors.LZMA.Decoder();

        public void SetDecoderProperties(byte[] properties)
        {
            decoder.SetDecoderProperties(properties);
        }

        public void Code(Stream inStream, Stream outStream, long inSize, long outSize, object progress)
        {
            decoder.Code(inStream, outStream, inSize, outSize, null);
        }
    }
}
