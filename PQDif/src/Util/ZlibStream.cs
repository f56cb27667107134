using System.IO.Compression;

namespace PQDif.Util;

/// <summary>
/// Zlib (RFC 1950) bodies of compressed PQDIF records, by DotNetZip's Ionic.Zlib: a 2-byte header,
/// deflate data and the Adler-32 of the uncompressed bytes.
/// </summary>
public static class ZlibStream
{
    /// <summary>
    /// Optimal maps to zlib's best compression and Fastest to its fastest level, so the header is
    /// 78 DA or 78 01, both of which the physical decoder accepts.
    /// </summary>
    public static byte[] CompressBuffer(byte[] data, CompressionLevel compressionLevel)
    {
        Ionic.Zlib.CompressionLevel level = compressionLevel switch
        {
            CompressionLevel.NoCompression => Ionic.Zlib.CompressionLevel.None,
            CompressionLevel.Fastest => Ionic.Zlib.CompressionLevel.BestSpeed,
            _ => Ionic.Zlib.CompressionLevel.BestCompression
        };

        using MemoryStream output = new MemoryStream();
        using (Ionic.Zlib.ZlibStream zlib = new Ionic.Zlib.ZlibStream(output, Ionic.Zlib.CompressionMode.Compress, level, true))
        {
            zlib.Write(data, 0, data.Length);
        }

        return output.ToArray();
    }

    /// <summary>
    /// A stream that reads the uncompressed bytes of the zlib data in <paramref name="input"/>.
    /// </summary>
    public static Stream CreateDecompressor(Stream input, bool leaveOpen)
    {
        return new Ionic.Zlib.ZlibStream(input, Ionic.Zlib.CompressionMode.Decompress, leaveOpen);
    }

    /// <summary>
    /// The System.IO.Compression level that PQDifPhysicalEncoder takes, for a DotNetZip level.
    /// </summary>
    public static CompressionLevel ToCompressionLevel(Ionic.Zlib.CompressionLevel level)
    {
        if (level == Ionic.Zlib.CompressionLevel.None)
            return CompressionLevel.NoCompression;
        return level < Ionic.Zlib.CompressionLevel.Default ? CompressionLevel.Fastest : CompressionLevel.Optimal;
    }
}
