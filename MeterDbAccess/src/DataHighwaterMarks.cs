/*
 * Holds per-category maximum ids, a serial number and three feature flags, and packs them into one
 * flat byte buffer through ToByteArray.
 */
using System.IO;
using System.Text;

namespace MeterDbAccess
{
    public class DataHighwaterMarks
    {
        public int BlockIdMax { get; set; }
        public int FrequencyIdMax { get; set; }
        public int PhasorIdMax { get; set; }
        public int PQEventIdMax { get; set; }
        public int SegmentIdMax { get; set; }
        public int TrendIdMax { get; set; }
        public int FreqBandIdMax { get; set; }
        public int ContWaveIdMax { get; set; }
        public int SmallSignalIdMax { get; set; }
        public int UserDefinedIdMax { get; set; }
        public string SerialNumber { get; set; }
        public bool EnablePmuServer { get; set; }
        public bool EnableSampledValues { get; set; }
        public bool EnableGooseMessages { get; set; }

        /// <summary>
        /// Writes ten little-endian Int32 ids, three Int32 flags and the serial; with the
        /// 12-character default serial the buffer is 13*4+12+1 = 65 bytes.
        /// </summary>
        public byte[] ToByteArray()
        {
            MemoryStream mem = new MemoryStream();
            BinaryWriter writer = new BinaryWriter(mem);
            writer.Write(BlockIdMax);
            writer.Write(FrequencyIdMax);
            writer.Write(PhasorIdMax);
            writer.Write(PQEventIdMax);
            writer.Write(SegmentIdMax);
            writer.Write(TrendIdMax);
            writer.Write(FreqBandIdMax);
            writer.Write(ContWaveIdMax);
            writer.Write(SmallSignalIdMax);
            writer.Write(UserDefinedIdMax);
            // The ternary makes each flag a 4-byte Int32, not a 1-byte bool.
            writer.Write(EnablePmuServer ? 1 : 0);
            writer.Write(EnableSampledValues ? 1 : 0);
            writer.Write(EnableGooseMessages ? 1 : 0);
            byte[] seriesBuffer = Encoding.ASCII.GetBytes(SerialNumber ?? "Mon100000001" );
            // Raw bytes are written with no length prefix, unlike Write(string), so readers rely
            // on the following zero byte to find the end.
            writer.Write(seriesBuffer, 0, seriesBuffer.Length);
            writer.Write((byte)0);
            return mem.ToArray();
        }
    }
}
