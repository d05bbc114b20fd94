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
        public static byte[] decompress(byte[] data)
        {
            using var input = new GZipStream(new MemoryStream(data), CompressionMode.Decompress);
            using var output = new MemoryStream();
            input.CopyTo(output);
            return output.ToArray();
        }
    }
}
