/*
 * Declares LZ4 decompression over raw pointers or managed arrays, with optional positions into
 * each buffer. The Decompress overloads take a compressed size and at most a maximum output size,
 * while the DecompressKnownSize overloads take the decompressed size instead. Overloads returning
 * int report a length as an integer.
 */
namespace LZ4Sharp;

public interface ILZ4Decompressor
{
    unsafe int Decompress(byte* compressedBuffer, byte* decompressedBuffer, int compressedSize, int maxDecompressedSize);
    byte[] Decompress(byte[] compressed);
    int Decompress(byte[] compressed, byte[] decompressedBuffer);
    int Decompress(byte[] compressedBuffer, byte[] decompressedBuffer, int compressedSize);
    int Decompress(byte[] compressedBuffer, int compressedPosition, byte[] decompressedBuffer, int decompressedPosition, int compressedSize);
    unsafe int DecompressKnownSize(byte* compressed, byte* decompressedBuffer, int decompressedSize);
    void DecompressKnownSize(byte[] compressed, byte[] decompressed);
    int DecompressKnownSize(byte[] compressed, byte[] decompressedBuffer, int decompressedSize);
}
