/*
 * Declares LZ4 compression over whole arrays or offset ranges; overloads returning int write into
 * a caller-supplied destination array.
 */
namespace LZ4Sharp;

public interface ILZ4Compressor
{
    int CalculateMaxCompressedLength(int uncompressedLength);
    byte[] Compress(byte[] source);
    int Compress(byte[] source, byte[] dest);
    int Compress(byte[] source, int srcOffset, int count, byte[] dest, int dstOffset);
}
