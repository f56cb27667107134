namespace PQDif.Util;

/// <summary>
/// Adler-32 (RFC 1950), the checksum PQDIF keeps in the header of a compressed record.
/// </summary>
public static class PQDifAdler32
{
    private const uint Modulus = 65521;

    public static uint Adler32(byte[] data)
    {
        uint a = 1, b = 0;
        int index = 0;
        while (index < data.Length)
        {
            // 5552 bytes is the most that can be summed before b may overflow 32 bits.
            int end = Math.Min(index + 5552, data.Length);
            for (; index < end; index++)
            {
                a += data[index];
                b += a;
            }

            a %= Modulus;
            b %= Modulus;
        }

        return (b << 16) | a;
    }
}
