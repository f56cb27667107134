/*
 * Builds memory read requests by index and decodes their responses into a ProvoGraphMemorySection.
 * Decoding also writes the instrument's next write index and wrap count into the passed real-time
 * data. It then advances a download high-water mark, so repeated calls continue where the last one
 * stopped.
 */
using ProvoGraphLib.RecordTypes;
using System;
using System.IO;
using ElreLin.Sender;
using ElreLin.Util;
using TimeZone = ElreLin.Util.TimeZone;

namespace ProvoGraphLib.Codec
{
    public class ProvoGraphMemorySectionCodec
    {
        public static Byte[] EncodeReadRequestPayload(int index)
        {
            const int length = 2;
            var buffer = new Byte[length];
            var binaryWriter = new BinaryWriter(new MemoryStream(buffer));
            // The index is sent as a two-byte signed value.
            binaryWriter.WriteInt16((short)index);
            return buffer;
        }

        public static ProvoGraphMemorySection DecodeReadResponsePayload(VectoProvoPacket packet, int indexRequested, long downloadHwm, ProvoGraphRealTimeData rtData)
        {
            if (packet == null)
            {
                throw new ArgumentNullException("packet");
            }
            packet.ValidatePayloadMinLength(8);
            var result = new ProvoGraphMemorySection();
            result.OldDownloadHwm = downloadHwm;

            try
            {
                var indexActual = packet.Reader.ReadInt16();
                if (indexActual != indexRequested)
                {
                    // A response for any index other than the one requested is rejected as a
                    // protocol error.
                    throw new ProvoGraphProtocolException($"The instrument returned data from memory index {indexActual} when index {indexRequested} was requested.");
                }
                var indexLast = packet.Reader.ReadInt16();
                rtData.MemoryNextWriteIndex = packet.Reader.ReadInt16();
                rtData.MemoryWrapCount = packet.Reader.ReadInt16();
                var lineCount = indexLast - indexActual + 1;
                // Counts the whole words that follow the 8-byte header, then caps that count at
                // the range the instrument says it returned.
                var lineCountActual = (packet.Payload.Length - 8) / ProvoGraphRealTimeData.NoBytesPerMemoryLocation;
                if (lineCountActual > lineCount)
                {
                    lineCountActual = lineCount;
                }

                // Stops at the memory high-water mark so no words beyond it are returned; this
                // count is zero if the download mark is already at or past it.
                if (downloadHwm + lineCountActual >= rtData.MemoryHwm)
                {
                    lineCountActual = (int) Math.Max(0, rtData.MemoryHwm - downloadHwm);
                }

                result.Locations = new ushort[lineCountActual];
                for (int i = 0; i < lineCountActual; i++)
                {
                    result.Locations[i] = packet.Reader.ReadUInt16();
                }

                // Example: with downloadHwm 1000, MemoryHwm 1010 and 16 words received, the count
                // is trimmed to 10, only 10 words are read, and the new mark is 1010.
                result.NewDownloadHwm = downloadHwm + lineCountActual;
                return result;
            }
            catch (EndOfStreamException e)
            {
                throw new VectoProvoInvalidPayloadException("Not enough bytes in payload", e);
            }
        }
    }
}
