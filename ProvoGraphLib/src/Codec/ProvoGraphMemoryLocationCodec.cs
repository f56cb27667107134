/*
 * Splits a 16-bit memory word into three parts: bit 15 marks a record start, bits 12–14 select the
 * virtual recorder (0–7), and bits 0–11 hold the value (0–4095).
 */
namespace ProvoGraphLib.Codec
{
    public static class ProvoGraphMemoryLocationCodec
    {
        public static ProvoGraphVirtualRecorder DecodeVR(ushort location)
        {
            return (ProvoGraphVirtualRecorder) ((location >> 12) & 0b0000000000000111);
        }

        public static bool DecodeIsRecordStart(ushort location)
        {
            return (location >> 15) > 0;
        }

        public static int DecodeValue(ushort location)
        {
            return location & 0b0000111111111111;
        }
    }
}
