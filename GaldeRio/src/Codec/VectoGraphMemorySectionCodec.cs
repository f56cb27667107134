using System;
using System.IO;
using ElreLin.Sender;
using ElreLin.Util;
using GaldeRio.RecordTypes;

namespace GaldeRio.Codec
{
    /// <summary>
    /// Encoder/decoder for memory section data.
    /// <see cref="VectoGraphMemoryLocationCodec"/>.
    /// </summary>
    public class VectoGraphMemorySectionCodec
    {
        /// <summary>
        /// The payload is exactly the four bytes of the requested memory index.
        /// </summary>
        public static Byte[] EncodeReadRequestPayload(int index)
        {
            Byte[] payload = new byte[4];
            MemoryStream ms = new MemoryStream(payload);
            BinaryWriter writer = new BinaryWriter(ms);
            writer.WriteInt32(index);
            return payload;
        }

        public static VectoGraphMemorySection DecodeReadResponsePayload(VectoProvoPacket packet, int indexRequested, long downloadHwm, VectoGraphRealTimeData rtData)
        {
            if (packet == null) {
                throw new ArgumentNullException("packet");
            }

            // Four 32-bit header fields must be present; the locations that follow may be absent,
            // giving zero locations.
            packet.ValidatePayloadMinLength(4 + 4 + 4 + 4);

            VectoGraphMemorySection section = new VectoGraphMemorySection();
            section.OldDownloadHwm = downloadHwm;

            try {
                // Fill in VectoGraphRealTimeData:
                rtData.MemoryNextWriteIndex = packet.Reader.ReadInt32();
                // The read order is fixed by the header layout: write index, wrap count, write
                // index offset, then the echoed read index.
                rtData.MemoryWrapCount = packet.Reader.ReadInt32();
                /* Here the control panel reads another integer that is discarded: 
                      * spec:
                         3 Write index
                         4 Wrap count
                         4 Write index offset
                         4 Locations Index -> Intended to support range of old firmware version. 
                                              Not implemented. Ignored by control panel and this implementation.
                         n 2-byte timestamps (n = 1020 - (write index offset mod 2) max)
                    */
                packet.Reader.ReadInt32(); // Write index offset.

                int actualReadIndex = packet.Reader.ReadInt32();
                // A reply for a different index would splice locations in the wrong place, so it
                // is rejected rather than stored.
                if (actualReadIndex != indexRequested) {
                    throw new VectoGraphProtocolException(String.Format("The instrument returned data from memory index {0} when index {1} was requested.", actualReadIndex, indexRequested));
                }

                // Each location is a 2-byte value after the 16-byte header. Example: a 1036-byte
                // payload gives 510 locations.
                int countRead = (packet.Payload.Length - 16) / VectoGraphRealTimeData.NoBytesPerMemoryLocation;   // 16 = 4 reads of 4 bytes.
                // the control panel reads 255 * 4 bytes = 1020 bytes, e.g., 510 locations.
                // the payload returned is truncated to byte HWM count.
                // Reads above HWM will return count = 0.
                if (downloadHwm + countRead >= rtData.MemoryHwm) {
                    // Last payload in a query will contain < 255 entries even if memory is not exhausted:
                    countRead = (int)Math.Max(0, rtData.MemoryHwm - downloadHwm);
                }
                // countRead is zero if downloadHwm is already at or past MemoryHwm.
                section.Locations = new UInt16[countRead];

                for (int i = 0; i < countRead; i++) {
                    section.Locations[i] = packet.Reader.ReadUInt16();
                }

                // The caller passes this back as downloadHwm for the next request, so it must grow
                // by exactly the number of locations kept.
                section.NewDownloadHwm = downloadHwm + countRead;

                return section;

            } catch (EndOfStreamException ex) {
                throw new VectoProvoInvalidPayloadException("Not enough bytes in payload", ex);
            }
        }

    }
}
