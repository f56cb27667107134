using K4os.Compression.LZ4;

namespace LZ4Sharp;

public partial class LZ4Compressor32
{
    /// <summary>
    /// Inputs of 64 KiB and more: the same LZ4 block format, encoded by K4os.Compression.LZ4.
    /// Returns 0 when the output does not fit, as Compress64K does.
    /// </summary>
    private unsafe int Compress(byte* source, byte* dest, int isize, int maxOutputSize)
    {
        var length = LZ4Codec.Encode(source, isize, dest, maxOutputSize);
        return length < 0 ? 0 : length;
    }
}
