using System;
using System.IO;
using SharpCompress.Compressors.LZMA;

namespace MelreNex.CyleBex.Shared.SharedUtility
{
    /// <summary>
    /// LZMA in the ".lzma" layout: 5 property bytes, the uncompressed length as 8 little-endian
    /// bytes, then the compressed data. Both read the input from its current position and return
    /// a MemoryStream rewound to its start.
    /// </summary>
    public static class SevenZipHelper
    {
        public static MemoryStream Compress(this Stream input)
        {
            var output = new MemoryStream();
            output.Write(new byte[13], 0, 13);
            long length = 0;
            using (var lzma = new LzmaStream(LzmaEncoderProperties.Default, false, output))
            {
                var buffer = new byte[81920];
                for (int count; (count = input.Read(buffer, 0, buffer.Length)) > 0; length += count)
                    lzma.Write(buffer, 0, count);
                Array.Copy(lzma.Properties, 0, output.GetBuffer(), 0, 5);
            }
            Array.Copy(BitConverter.GetBytes(length), 0, output.GetBuffer(), 5, 8);
            output.Seek(0, SeekOrigin.Begin);
            return output;
        }

        public static MemoryStream Decompress(this Stream input)
        {
            var properties = new byte[5];
            var length = new byte[8];
            ReadFully(input, properties);
            ReadFully(input, length);
            var output = new MemoryStream();
            using (var lzma = new LzmaStream(properties, input, -1, BitConverter.ToInt64(length, 0)))
            {
                lzma.CopyTo(output);
            }
            output.Seek(0, SeekOrigin.Begin);
            return output;
        }

        private static void ReadFully(Stream input, byte[] buffer)
        {
            for (int read = 0, count; read < buffer.Length; read += count)
            {
                count = input.Read(buffer, read, buffer.Length - read);
                if (count == 0)
                    throw new EndOfStreamException("LZMA header is incomplete");
            }
        }
    }
}
