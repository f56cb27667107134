/*
 * Decodes a basic-info response into a VectoGraphBasicInfo. The instrument id comes from the
 * packet itself, and four single-byte fields are read from the packet's reader in a fixed order.
 */
using System;
using System.IO;
using ElreLin.Sender;
using GaldeRio.RecordTypes;

namespace GaldeRio.Codec
{
    /// <summary>
    /// Converts messages between the binary Vectograph format
    /// and more complex data types.
    /// </summary>
    public static class VectoGraphBasicInfoCodec
    {
        public static VectoGraphBasicInfo DecodeReadResponsePayload(VectoProvoPacket packet)
        {
            if (packet == null)
            {
                throw new ArgumentNullException("packet");
            }

            // The payload holds four one-byte fields: hardware, operating system and software
            // versions, then features.
            packet.ValidatePayloadMinLength(1 + 1 + 1 + 1);

            try
            {
                VectoGraphBasicInfo basicInfo = new VectoGraphBasicInfo()
                {
                    InstrumentId = packet.InstrumentNumber,
                    HardwareVersion = packet.Reader.ReadByte(),
                    OperatingSystemVersion = packet.Reader.ReadByte(),
                    SoftwareVersion = packet.Reader.ReadByte(),
                    Features = packet.Reader.ReadByte()
                };

                return basicInfo;
            }
            catch (EndOfStreamException ex)
            {
                // A payload that ends early is reported as an invalid-payload error, with the
                // stream error kept as the inner exception.
                throw new VectoProvoInvalidPayloadException("Not enough bytes in payload", ex);
            }
        }
    }
}
