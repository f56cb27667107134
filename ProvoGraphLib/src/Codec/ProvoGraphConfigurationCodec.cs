/*
 * Converts the 28-byte configuration block between wire form and ProvoGraphConfiguration, in both
 * directions. Dip and surge thresholds travel as per-channel ADC counts but are held as
 * percentages of the secondary declared voltage. Both directions therefore need a
 * ProvoGraphCalibration and a configuration whose SecondaryDeclaredVoltage is already set.
 * Decoding fills the passed configuration in place, and encoding writes the same fields in the
 * same order into a fresh buffer.
 */
using System;
using System.IO;
using ElreLin.Sender;
using ElreLin.Util;
using ProvoGraphLib.RecordTypes;
using Osprey.Common.DataContracts;

namespace ProvoGraphLib.Codec
{
    public static class ProvoGraphConfigurationCodec
    {
        private const double Sqrt2 = 1.41421356237309504880168872420969807856967187537694;

        /// <summary>
        /// Fields are read strictly in wire order, so moving any read shifts every field after it.
        /// </summary>
        public static void DecodeReadResponsePayload(VectoProvoPacket packet, ProvoGraphCalibration calibration, ProvoGraphConfiguration configuration)
        {
            if (packet == null)
            {
                throw new ArgumentNullException("packet");
            }
            if (calibration == null)
            {
                throw new ArgumentNullException("calibration");
            }
            if (configuration == null)
            {
                throw new ArgumentNullException("configuration");
            }
            packet.ValidatePayloadMinLength(28);

            try
            {
                // The version byte counts tenths, so 15 becomes 1.5, and the string form is built
                // from that number.
                configuration.FirmwareVersionNumber =  Math.Round(packet.Reader.ReadByte()/10.0, 1);
                configuration.FirmwareVersion =  configuration.FirmwareVersionNumber.ToString();
                var hz = packet.Reader.ReadByte();
                if (hz == 50)
                {
                    configuration.Frequency = SupplyFrequenciesEnum.Hertz50;
                }
                else if (hz == 60)
                {
                    configuration.Frequency = SupplyFrequenciesEnum.Hertz60;
                }
                else
                {
                    // A frequency byte other than 50 or 60 is rejected as an invalid payload
                    // rather than given a default.
                    throw new VectoProvoInvalidPayloadException(string.Format("Expected frequency in 50 or 60 Hertz, but {0} was received.", hz));
                }
                configuration.CyclicDataBuffer = packet.Reader.ReadBoolean();
                configuration.TrendEnabled = packet.Reader.ReadBoolean();
                var surgeThreshold1 = packet.Reader.ReadInt16();
                var surgeThreshold2 = packet.Reader.ReadInt16();
                var surgeThreshold3 = packet.Reader.ReadInt16();
                // The calibration averages the three channel thresholds into one voltage, which is
                // then expressed as a percentage. For example, 253 V against a 230 V secondary
                // declared voltage gives 110.
                var surgeThresholdVolts = calibration.AdcsToVoltageAverage(surgeThreshold1, surgeThreshold2, surgeThreshold3);
                configuration.DipSurgeUpperThresholdPctDeclaredVoltage = PercentageOfSecondaryDeclaredVoltage(configuration.SecondaryDeclaredVoltage, surgeThresholdVolts);
                var sagThreshold1 = packet.Reader.ReadInt16();
                var sagThreshold2 = packet.Reader.ReadInt16();
                var sagThreshold3 = packet.Reader.ReadInt16();
                var sagThresholdVolts = calibration.AdcsToVoltageAverage(sagThreshold1, sagThreshold2, sagThreshold3);
                configuration.DipSurgeLowerThresholdPctDeclaredVoltage = PercentageOfSecondaryDeclaredVoltage(configuration.SecondaryDeclaredVoltage, sagThresholdVolts);
                // The trend period is a signed 16-bit count of seconds.
                configuration.TrendPeriod = new TimeSpan(0, 0, packet.Reader.ReadInt16());
                var i = packet.Reader.ReadInt32();  // Currently reading outside trend period.
                var staticConfigurationPartStarThreeWire = packet.Reader.ReadBoolean();
                configuration.DipSurgeEnabled = packet.Reader.ReadBoolean();
                var neutral = packet.Reader.ReadBoolean();
                // The neutral flag takes priority: neutral gives SinglePhase, otherwise the
                // star-three-wire flag gives Delta, and with neither flag set the topology is
                // Star.
                if (neutral)
                {
                    configuration.Topology = MeterPointTopologyEnum.SinglePhase;
                }
                else if (staticConfigurationPartStarThreeWire)
                {
                    configuration.Topology = MeterPointTopologyEnum.Delta;
                }
                else
                {
                    configuration.Topology = MeterPointTopologyEnum.Star;
                }
                configuration.AnalogFullScale = packet.Reader.ReadUInt16();
                configuration.TimeFromFrequency = packet.Reader.ReadBoolean();
            }
            catch (EndOfStreamException e)
            {
                throw new VectoProvoInvalidPayloadException("Not enough bytes in payload", e);
            }
        }

        /// <summary>
        /// Builds the 28-byte write payload. The MemoryStream wraps this fixed buffer and cannot
        /// grow, so every field must fit in the 28 bytes.
        /// </summary>
        public static Byte[] EncodeWriteRequestPayload(ProvoGraphCalibration calibration, ProvoGraphConfiguration configuration)
        {
            if (calibration == null)
            {
                throw new ArgumentNullException("calibration");
            }
            if (configuration == null)
            {
                throw new ArgumentNullException("configuration");
            }

            const int length = 28;
            var buffer = new Byte[length];
            var binaryWriter = new BinaryWriter(new MemoryStream(buffer));

            // Reverses the decode step, so 1.5 is written as 15; the cast drops any fraction.
            binaryWriter.WriteByte((byte) (configuration.FirmwareVersionNumber * 10));
            // Any frequency other than Hertz50 is sent as 60.
            if (configuration.Frequency == SupplyFrequenciesEnum.Hertz50)
            {
                binaryWriter.WriteByte(50);
            }
            else
            {
                binaryWriter.WriteByte(60);
            }
            binaryWriter.WriteBoolean(configuration.CyclicDataBuffer);
            binaryWriter.WriteBoolean(configuration.TrendEnabled);

            // Each channel gets its own ADC count because each channel has its own calibration.
            // For example, 110 percent of 230 V is 253 V, which is converted per channel and cast
            // to short.
            for (int i = 0; i < 3; i++ ) // YR, YW, YB
            {
                var adcThreshold = PercentageOfSecondaryDeclaredVoltageToAdc(calibration, configuration.SecondaryDeclaredVoltage, (Channel)i, configuration.DipSurgeUpperThresholdPctDeclaredVoltage);
                binaryWriter.WriteInt16((short) adcThreshold);
            }
            for (int i = 0; i < 3; i++)  // YR, YW, YB
            {
                var adcThreshold = PercentageOfSecondaryDeclaredVoltageToAdc(calibration, configuration.SecondaryDeclaredVoltage, (Channel)i, configuration.DipSurgeLowerThresholdPctDeclaredVoltage);
                binaryWriter.WriteInt16((short)adcThreshold);
            }

            binaryWriter.WriteInt16((short) configuration.TrendPeriod.TotalSeconds);
            // This slot holds the time of day of ConfigurationDate in seconds since midnight, so
            // 13:30:00 is written as 48600.
            var totalSeconds = (int) configuration.ConfigurationDate.TimeOfDay.TotalSeconds;
            binaryWriter.WriteInt32(totalSeconds);
            // Topology is split over two flags to match the decoder: Delta sets the first and
            // SinglePhase the second. Star, or any other topology, leaves both false, which reads
            // back as Star.
            binaryWriter.WriteBoolean(configuration.Topology == MeterPointTopologyEnum.Delta);
            binaryWriter.WriteBoolean(configuration.DipSurgeEnabled);
            binaryWriter.WriteBoolean(configuration.Topology == MeterPointTopologyEnum.SinglePhase);  
            binaryWriter.WriteUInt16((ushort) configuration.AnalogFullScale);
            binaryWriter.WriteBoolean(configuration.TimeFromFrequency);
            return buffer;
        }

        private static double DeviationFromSecondaryDeclaredVoltage(double secondaryDeclaredVoltage, double voltage)
        {
            return 100 * voltage / secondaryDeclaredVoltage - 100;
        }

        /// <summary>
        /// This is double division, so a zero declared voltage yields infinity or NaN rather than
        /// an exception.
        /// </summary>
        private static double PercentageOfSecondaryDeclaredVoltage(double secondaryDeclaredVoltage, double voltage)
        {
            return 100 * voltage / secondaryDeclaredVoltage;
        }

        /// <summary>
        /// Turns a percentage back into volts (secondary declared voltage times percentage over
        /// 100), then lets the calibration map those volts to an ADC count for one channel.
        /// </summary>
        private static int PercentageOfSecondaryDeclaredVoltageToAdc(ProvoGraphCalibration calibration, double secondaryDeclaredVoltage, Channel channel, double percentage)
        {
            return calibration.VoltageToAdc(channel, secondaryDeclaredVoltage * percentage / 100.0);
        }
    }
}
