/*
 * Decodes the five-byte payload of a basic-info read response into a ProvoGraphBasicInfo. The
 * fields are, in order: hardware version, code version, Xilinx OK flag, Xilinx status and reset
 * flag.
 */
using System;
using System.IO;
using ElreLin.Sender;
using ProvoGraphLib.RecordTypes;

namespace ProvoGraphLib.Codec
{
    public static class ProvoGraphBasicInfoCodec
    {
        public static ProvoGraphBasicInfo DecodeReadResponsePayload(VectoProvoPacket packet)
        {
            if (packet == null)
            {
                throw new ArgumentNullException("packet");
            }
            packet.ValidatePayloadMinLength(5);

            try
            {
                // InstrumentId comes from the packet header, not the payload. The other properties
                // read the stream one after another, so the order of the initializer is the wire
                // order.
                var result = new ProvoGraphBasicInfo()
                {
                    InstrumentId = packet.InstrumentNumber,
                    HardwareVersion = packet.Reader.ReadByte(),
                    U1CodeVersion = packet.Reader.ReadByte(),
                    XilinxOK = packet.Reader.ReadBoolean(),
                    XilinxStatus = packet.Reader.ReadByte(),
                    U2Reset = packet.Reader.ReadBoolean(),
                };

                return result;
            }
            catch (EndOfStreamException e)
            {
                throw new VectoProvoInvalidPayloadException("Not enough bytes in payload", e);
            }
        }
    }

}
