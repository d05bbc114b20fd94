// Stand-in for the card engine's Compression: gzip, so compress and decompress round-trip.
using System.IO;
using System.IO.Compression;

namespace TouhouCardEngine
{
    public static class Compression
    {
        public static byte[] compress(byte[] data)
        {
            using var output = new MemoryStream();
            using (var gzip = new GZipStream(output, CompressionLevel.Optimal, true))
                gzip.Write(data, 0, data.Length);
            return output.ToArray();
        }
        /// <summary>Decompresses gzip data; other data is given back as it is.</summary>
        public static byte[] tryDecompress(byte[] data)
        {
            return data != null && data.Length > 2 && data[0] == 0x1f && data[1] == 0x8b ? decompress(data) : data;
        }
        public static byte[] decompress(byte[] data)
        {
            using var input = new GZipStream(new MemoryStream(data), CompressionMode.Decompress);
            using var output = new MemoryStream();
            input.CopyTo(output);
            return output.ToArray();
        }
    }
}
