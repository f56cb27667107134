/*
 * Static wrappers that each create a new compressor or decompressor from the factories for every
 * call and forward their arguments unchanged. Calls therefore share no instance, and each call
 * pays for a new object, including any tables that object allocates.
 */
using System;

#pragma warning disable 1591

namespace LZ4Sharp
{
    /// <summary>
    /// This class is obsolete, use the LZ4CompressorFactory and LZ4DecompressorFactory instead.
    /// It will be removed in a coming release
    /// </summary>
    [Obsolete]
    public static class LZ4
    {
        public static byte[] Compress(byte[] source)
        {
            return LZ4CompressorFactory.CreateNew().Compress(source);
        }

        /// <summary>
        /// Forwards to the compressor's bound, which is used to size a destination buffer before
        /// compressing into it.
        /// </summary>
        public static int CalculateMaxCompressedLength(int uncompressedLength)
        {
            return LZ4CompressorFactory.CreateNew().CalculateMaxCompressedLength(uncompressedLength);
        }

        /// <summary>
        /// Returns the number of compressed bytes written into dest.
        /// </summary>
        public static int Compress(byte[] source, byte[] dest)
        {
            return
                LZ4CompressorFactory.CreateNew().Compress(source, dest);
        }

        public static int Compress(byte[] source, int srcOffset, int count, byte[] dest, int dstOffset)
        {
            return
                LZ4CompressorFactory.CreateNew().Compress(source, srcOffset, count, dest, dstOffset);
        }

        /// <summary>
        /// The caller supplies a buffer of the decompressed size, so no result array is allocated.
        /// </summary>
        public static void DecompressKnownSize(byte[] compressed, byte[] decompressed)
        {
            LZ4DecompressorFactory.CreateNew().DecompressKnownSize(compressed, decompressed);
        }

        public static int DecompressKnownSize(byte[] compressed, byte[] decompressedBuffer, int decompressedSize)
        {
            return LZ4DecompressorFactory.CreateNew().DecompressKnownSize(compressed, decompressedBuffer, decompressedSize);
        }

        /// <summary>
        /// The caller must keep both pointers pinned and valid for the sizes given for as long as
        /// the call runs.
        /// </summary>
        public unsafe static int DecompressKnownSize(byte* compressed, byte* decompressedBuffer, int decompressedSize)
        {
            return LZ4DecompressorFactory.CreateNew().DecompressKnownSize(compressed, decompressedBuffer, decompressedSize);
        }

        /// <summary>
        /// Returns a newly allocated array holding the decompressed bytes.
        /// </summary>
        public static byte[] Decompress(byte[] compressed)
        {
            return LZ4DecompressorFactory.CreateNew().Decompress(compressed);
        }

        public static int Decompress(byte[] compressed, byte[] decompressedBuffer)
        {
            return LZ4DecompressorFactory.CreateNew().Decompress(compressed, decompressedBuffer);
        }

        public static int Decompress(byte[] compressedBuffer, byte[] decompressedBuffer, int compressedSize)
        {
            return LZ4DecompressorFactory.CreateNew().Decompress(compressedBuffer, decompressedBuffer, compressedSize);
        }

        /// <summary>
        /// The caller owns both buffers and must keep them pinned; maxDecompressedSize bounds how
        /// much is written.
        /// </summary>
        public unsafe static int Decompress(byte* compressedBuffer, byte* decompressedBuffer, int compressedSize, int maxDecompressedSize)
        {
            return LZ4DecompressorFactory.CreateNew().Decompress(compressedBuffer, decompressedBuffer, compressedSize, maxDecompressedSize);
        }
    }
}
