using K4os.Compression.LZ4;

namespace LZ4Sharp;

/// <summary>
/// Creates compressors. LZ4Compressor32 writes the LZ4 block format; its inputs of 64 KiB and more go
/// through K4os.Compression.LZ4 (LZ4Compressor32.Large.cs).
/// </summary>
public static class LZ4CompressorFactory
{
    public static ILZ4Compressor CreateNew()
    {
        return new LZ4Compressor32();
    }
}

public static class LZ4DecompressorFactory
{
    public static ILZ4Decompressor CreateNew()
    {
        return new LZ4Decompressor32();
    }
}

public static class LZ4Util
{
    public static unsafe void CopyMemory(byte* dest, byte* src, int count)
    {
        Buffer.MemoryCopy(src, dest, count, count);
    }
}

/// <summary>
/// Decodes the LZ4 block format through K4os.Compression.LZ4. A negative result means the input is
/// corrupt or the output buffer too small.
/// </summary>
public class LZ4Decompressor32 : ILZ4Decompressor
{
    public unsafe int Decompress(byte* compressedBuffer, byte* decompressedBuffer, int compressedSize, int maxDecompressedSize)
    {
        return LZ4Codec.Decode(compressedBuffer, compressedSize, decompressedBuffer, maxDecompressedSize);
    }

    /// <summary>
    /// The block format does not store the decompressed size, so the output buffer grows until the
    /// block fits.
    /// </summary>
    public byte[] Decompress(byte[] compressed)
    {
        var capacity = Math.Max(64, compressed.Length * 4);
        while (true)
        {
            var dest = new byte[capacity];
            var length = LZ4Codec.Decode(compressed, 0, compressed.Length, dest, 0, dest.Length);
            if (length >= 0)
            {
                var result = new byte[length];
                Buffer.BlockCopy(dest, 0, result, 0, length);
                return result;
            }

            if (capacity >= int.MaxValue / 2)
            {
                throw new InvalidDataException("LZ4 block is corrupt");
            }

            capacity *= 2;
        }
    }

    public int Decompress(byte[] compressed, byte[] decompressedBuffer)
    {
        return Decompress(compressed, decompressedBuffer, compressed.Length);
    }

    public int Decompress(byte[] compressedBuffer, byte[] decompressedBuffer, int compressedSize)
    {
        return LZ4Codec.Decode(compressedBuffer, 0, compressedSize, decompressedBuffer, 0, decompressedBuffer.Length);
    }

    public int Decompress(byte[] compressedBuffer, int compressedPosition, byte[] decompressedBuffer, int decompressedPosition, int compressedSize)
    {
        return LZ4Codec.Decode(compressedBuffer, compressedPosition, compressedSize, decompressedBuffer, decompressedPosition, decompressedBuffer.Length - decompressedPosition);
    }

    /// <summary>
    /// Returns the number of compressed bytes read.
    /// </summary>
    public unsafe int DecompressKnownSize(byte* compressed, byte* decompressedBuffer, int decompressedSize)
    {
        // The block decoder needs the compressed length; a block of n output bytes never takes
        // more than the worst-case compressed size of n.
        var length = LZ4Codec.Decode(compressed, LZ4Codec.MaximumOutputSize(decompressedSize), decompressedBuffer, decompressedSize);
        if (length != decompressedSize)
        {
            throw new InvalidDataException("LZ4 block does not decompress to the expected size");
        }

        return length;
    }

    public void DecompressKnownSize(byte[] compressed, byte[] decompressed)
    {
        DecompressKnownSize(compressed, decompressed, decompressed.Length);
    }

    public int DecompressKnownSize(byte[] compressed, byte[] decompressedBuffer, int decompressedSize)
    {
        var length = LZ4Codec.Decode(compressed, 0, compressed.Length, decompressedBuffer, 0, decompressedSize);
        if (length != decompressedSize)
        {
            throw new InvalidDataException("LZ4 block does not decompress to the expected size");
        }

        return compressed.Length;
    }
}
