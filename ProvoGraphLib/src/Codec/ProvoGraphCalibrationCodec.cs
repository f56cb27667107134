/*
 * Decodes a calibration read response in a fixed order: per-channel signed ADC offsets, a validity
 * flag, per-channel double gains, 24 spare bytes, calibrator and location strings, and a
 * calibration date. A short stream is rethrown as VectoProvoInvalidPayloadException.
 */
using ProvoGraphLib.RecordTypes;
using System;
using System.IO;
using ElreLin.Sender;
using ElreLin.Util;

namespace ProvoGraphLib.Codec
{
    public static class ProvoGraphCalibrationCodec
    {
        public static ProvoGraphCalibration DecodeReadResponsePayload(VectoProvoPacket packet)
        {
            if (packet == null)
            {
                throw new ArgumentNullException("packet");
            }
            packet.ValidatePayloadMinLength(102);

            try
            {
                var result = new ProvoGraphCalibration();

                var channels = new int[3]; // YR, YW, YB
                for (var i = 0; i < channels.Length; i++)
                {
                    // Each offset is a signed byte widened to int, so stored offsets range from
                    // -128 to 127.
                    channels[i] = packet.Reader.ReadSByte();
                }
                result.AdcOffset = channels;

                result.CalibrationIsValid = packet.Reader.ReadBoolean();

                var gains = new double[3]; // YR, YW, YB ADC gains
                for (var i = 0; i < gains.Length; i++)
                {
                    gains[i] = packet.Reader.ReadDouble();
                }
                result.AdcGain = gains;

                // Consumed so that the strings after it start at the right position in the stream.
                packet.Reader.ReadBytes(24); // spare

                result.Calibrator = DataTypeEncodings.Sanitize(packet.Reader.ReadByteLengthPrefixedPackedString(21));
                result.CalibrationLocation = DataTypeEncodings.Sanitize(packet.Reader.ReadByteLengthPrefixedPackedString(21));
                // The decoded UTC date is moved back two hours before it is stored.
                result.CalibrationDate = packet.Reader.ReadDaysSince1900Utc().AddHours(-2);

                return result;
            }
            catch (EndOfStreamException e)
            {
                throw new VectoProvoInvalidPayloadException("Not enough bytes in payload", e);
            }
        }
    }
}
