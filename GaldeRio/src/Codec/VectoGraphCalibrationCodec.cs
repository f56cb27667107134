/*
 * Decodes a read-response packet payload into a VectoGraphCalibration by reading fields strictly
 * in wire order from the packet's Reader: a validity flag, three integer ADC offsets, three
 * integer impulse offsets, a date, three ADC gains, three impulse gains and two length-prefixed
 * strings. A read that runs past the end of the payload is reported as an invalid-payload
 * exception.
 */
using System.IO;
using GaldeRio.RecordTypes;
using ElreLin.Sender;
using ElreLin.Util;

namespace GaldeRio.Codec
{
    public static class VectoGraphCalibrationCodec
    {
        public static VectoGraphCalibration DecodeReadResponsePayload(VectoProvoPacket packet)
        {
            if (packet == null)
            {
                throw new System.ArgumentNullException(nameof(packet));
            }

            packet.ValidatePayloadMinLength(98);

            try
            {
                VectoGraphCalibration calibration = new VectoGraphCalibration();

                calibration.CalibrationIsValid = packet.Reader.ReadBoolean();

                int[] adcOffset = new int[3];
                for (int i = 0; i < adcOffset.Length; i++)
                {
                    adcOffset[i] = packet.Reader.ReadInt32();
                }

                calibration.AdcOffset = adcOffset;

                int[] impulseOffset = new int[3];
                for (int i = 0; i < impulseOffset.Length; i++)
                {
                    impulseOffset[i] = packet.Reader.ReadInt32();
                }

                calibration.ImpulseOffset = impulseOffset;

                calibration.CalibrationDate = packet.Reader.ReadDaysSince0001Utc().AddHours(-2.0); // GMT+2h <-> GMT

                double[] adcGain = new double[3];
                for (int i = 0; i < adcGain.Length; i++)
                {
                    // Each gain is read as a single-precision value and widened to double when it
                    // is stored.
                    adcGain[i] = packet.Reader.ReadSingle();
                }

                calibration.AdcGain = adcGain;

                double[] impulseGain = new double[3];
                for (int i = 0; i < impulseGain.Length; i++)
                {
                    impulseGain[i] = packet.Reader.ReadSingle();
                }

                calibration.ImpulseGain = impulseGain;

                // Calibrator and location are read with the same 21 argument and passed through
                // Sanitize; these two reads must stay in this order to match the payload.
                calibration.Calibrator = packet.Reader.ReadByteLengthPrefixedPackedString(21).Sanitize();
                calibration.CalibrationLocation = packet.Reader.ReadByteLengthPrefixedPackedString(21).Sanitize();

                return calibration;
            }
            catch (EndOfStreamException e)
            {
                // A read past the end of the payload is rethrown as
                // VectoProvoInvalidPayloadException, with the original exception kept as the inner
                // exception.
                throw new VectoProvoInvalidPayloadException("Not enough bytes in payload", e);
            }
        }
    }
}
