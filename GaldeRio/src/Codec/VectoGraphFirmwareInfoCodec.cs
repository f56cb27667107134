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
    public static class VectoGraphFirmwareInfoCodec
    {
        /// <summary>
        /// Decodes a response to an command to get firmware information.
        /// </summary>
        /// <returns>VectoGraphFirmwareInfo.</returns>
        /// <param name="packet">Packet.</param>
        public static VectoGraphFirmwareInfo DecodeReadResponsePayload(VectoProvoPacket packet)
        {
            if (packet == null)
            {
                throw new ArgumentNullException("packet");
            }

            packet.ValidatePayloadMinLength(sizeof(float) + sizeof(bool));

            try
            {
                VectoGraphFirmwareInfo res = new VectoGraphFirmwareInfo();

                // Firmware version is encoded in a float in the VectoGraph instrument (round cuts off float imprecision errors):
                res.FirmwareVersionNumber = Math.Round(packet.Reader.ReadSingle(), 2);
                res.FirmwareVersion = res.FirmwareVersionNumber.ToString();

                res.FirmwareValid = packet.Reader.ReadBoolean();

                // An invalid firmware reports version 0, whatever float was read.
                if (!res.FirmwareValid)
                {
                    res.FirmwareVersionNumber = 0;
                    res.FirmwareVersion = "0";
                }

                return res;
            }
            catch (EndOfStreamException ex)
            {
                throw new VectoProvoInvalidPayloadException("Not enough bytes in payload", ex);
            }
        }
    }
}
