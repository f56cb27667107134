/*
 * Converts the instrument's per-recorder configuration payloads to and from
 * VectoGraphConfiguration properties. A read request is only the recorder id byte. A read response
 * is dispatched on its first byte to one section decoder, and a write request is built by the
 * section encoder the caller picks. Decoders read fields in sequence through packet.Reader,
 * convert raw ADC or impulse counts to volts through VectoGraphCalibration and then to percentages
 * or multipliers of SecondaryDeclaredVoltage, and mark the section read only at the end. Encoders
 * run the same conversions backwards into fixed-size byte arrays, and they also use Frequency to
 * express profile durations in half cycles.
 */
using System;
using System.IO;
using Osprey.Common.DataContracts;
using GaldeRio.RecordTypes;
using ElreLin.Sender;
using ElreLin.Util;

namespace GaldeRio.Codec
{
    /// <summary>
    /// Translates each virtual recorder section between its fixed-layout binary payload and
    /// VectoGraphConfiguration. Voltage thresholds are held as percentages of
    /// SecondaryDeclaredVoltage, so decoding every section except System and Trend depends on
    /// values the System section sets. Encoders write fields in the same order the matching decoder
    /// reads them.
    /// </summary>
    public static class VectoGraphConfigurationCodec
    {
        /// <summary>
        /// Square root of two, the ratio between the peak and RMS value of a sine wave; only the
        /// Impulse section uses it, to move between the peak voltage from the impulse calibration
        /// and the RMS-based multiplier held in the configuration.
        /// </summary>
        private const double Sqrt2 = 1.41421356237309504880168872420969807856967187537694;

        /// <summary>
        /// The request carries nothing but the recorder id as one byte; the response to it is what
        /// DecodeReadResponsePayload dispatches on.
        /// </summary>
        public static byte[] EncodeReadRequestPayload(VectoGraphVirtualRecorder vr)
        {
            return new[] { (byte)vr };
        }

        public static void DecodeReadResponsePayload(VectoProvoPacket packet, VectoGraphCalibration calibration, VectoGraphConfiguration configuration)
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
            // Only the id byte has to exist before Payload[0] is indexed; each section decoder
            // then checks its own, larger minimum length.
            packet.ValidatePayloadMinLength(1);
            // The id is taken by indexing Payload, not through Reader, and is cast through sbyte,
            // so a byte of 0xFF becomes -1 rather than 255. Each section decoder reads and checks
            // the same byte again through Reader.
            int vrId = (sbyte)packet.Payload[0];
            VectoGraphVirtualRecorder vr = (VectoGraphVirtualRecorder)vrId;
            switch (vr)
            {
                case VectoGraphVirtualRecorder.System:
                    DecodeReadResponsePayload_System(packet, calibration, configuration);
                    break;
                case VectoGraphVirtualRecorder.DipSurge:
                    DecodeReadResponsePayload_DipSurge(packet, calibration, configuration);
                    break;
                case VectoGraphVirtualRecorder.Phasor:
                    DecodeReadResponsePayload_Phasor(packet, calibration, configuration);
                    break;
                case VectoGraphVirtualRecorder.Impulse:
                    DecodeReadResponsePayload_Impulse(packet, calibration, configuration);
                    break;
                case VectoGraphVirtualRecorder.Trend:
                    DecodeReadResponsePayload_Trend(packet, calibration, configuration);
                    break;
                case VectoGraphVirtualRecorder.Relay:
                    DecodeReadResponsePayload_Relay(packet, calibration, configuration);
                    break;
                // An id with no section decoder, including any value outside the enum, ends here,
                // and the configuration is left untouched because nothing has been assigned yet.
                default:
                    throw new NotImplementedException(vr.ToString());
            }
        }

        /// <summary>
        /// Unlike decoding, the section is chosen by the caller rather than read from data, and
        /// every encoder writes that section's id as the first byte of its result.
        /// </summary>
        public static byte[] EncodeWriteRequestPayload(VectoGraphCalibration calibration, VectoGraphConfiguration configuration, VectoGraphVirtualRecorder vr)
        {
            if (calibration == null)
            {
                throw new ArgumentNullException("calibration");
            }
            if (configuration == null)
            {
                throw new ArgumentNullException("configuration");
            }
            switch (vr)
            {
                case VectoGraphVirtualRecorder.System:
                    return EncodeWriteRequestPayload_System(calibration, configuration);
                case VectoGraphVirtualRecorder.DipSurge:
                    return EncodeWriteRequestPayload_DipSurge(calibration, configuration);
                case VectoGraphVirtualRecorder.Phasor:
                    return EncodeWriteRequestPayload_Phasor(calibration, configuration);
                case VectoGraphVirtualRecorder.Impulse:
                    return EncodeWriteRequestPayload_Impulse(calibration, configuration);
                case VectoGraphVirtualRecorder.Trend:
                    return EncodeWriteRequestPayload_Trend(calibration, configuration);
                case VectoGraphVirtualRecorder.Relay:
                    return EncodeWriteRequestPayload_Relay(calibration, configuration);
                default:
                    throw new NotImplementedException(vr.ToString());
            }
        }

        /// <summary>
        /// Returns the signed percent difference from the declared voltage: with 230 V declared,
        /// 253 V gives 110 - 100 = 10 and 207 V gives -10. A declared voltage of zero makes the
        /// double division yield infinity or NaN instead of throwing.
        /// </summary>
        private static double DeviationFromSecondaryDeclaredVoltage(double secondaryDeclaredVoltage, double voltage)
        {
            return 100 * voltage / secondaryDeclaredVoltage - 100;
        }

        /// <summary>
        /// Same ratio without the offset, so 253 V of 230 V gives 110; the DipSurge, Phasor and
        /// Relay thresholds store this absolute form, while the System discard threshold stores the
        /// deviation form.
        /// </summary>
        private static double PercentageOfSecondaryDeclaredVoltage(double secondaryDeclaredVoltage, double voltage)
        {
            return 100 * voltage / secondaryDeclaredVoltage;
        }

        /// <summary>
        /// Converts one raw ADC count to volts with that channel's own calibration before taking
        /// the deviation, so each phase is scaled independently.
        /// </summary>
        private static double DeviationFromSecondaryDeclaredVoltage(VectoGraphCalibration calibration, double secondaryDeclaredVoltage, Channel channel, int adcVoltage)
        {
            return DeviationFromSecondaryDeclaredVoltage(secondaryDeclaredVoltage, calibration.AdcToVoltage(channel, adcVoltage));
        }

        /// <summary>
        /// 230 V RMS becomes about 325.27 V peak.
        /// </summary>
        private static double RmsToPeakVoltage(double rmsVoltage)
        {
            return rmsVoltage * Sqrt2;
        }

        /// <summary>
        /// Inverse of RmsToPeakVoltage: about 325.27 V peak gives 230 V RMS.
        /// </summary>
        private static double PeakToRmsVoltage(double peakVoltage)
        {
            return peakVoltage / Sqrt2;
        }

        /// <summary>
        /// Runs the decode helpers backwards: the percentage becomes volts and then that channel's
        /// ADC count, so 110 percent of 230 V is 253 V handed to VoltageToAdc. Callers holding a
        /// deviation must add it to 100 first.
        /// </summary>
        private static int PercentageOfSecondaryDeclaredVoltageToAdc(VectoGraphCalibration calibration, double secondaryDeclaredVoltage, Channel channel, double percentage)
        {
            return calibration.VoltageToAdc(channel, secondaryDeclaredVoltage * percentage / 100);
        }

        private static void DecodeReadResponsePayload_System(VectoProvoPacket packet, VectoGraphCalibration calibration, VectoGraphConfiguration configuration)
        {
            // 89 bytes matches the array EncodeWriteRequestPayload_System fills; reads past the
            // end are also caught below as EndOfStreamException.
            packet.ValidatePayloadMinLength(89);
            try
            {
                int expectedVR = (int)VectoGraphVirtualRecorder.System;
                // Reading the id again through Reader both verifies it and moves the reader past
                // it, so the reads that follow line up with the field layout.
                int vrId = (sbyte)packet.Reader.ReadByte();
                if (expectedVR != vrId)
                {
                    throw new VectoProvoInvalidPayloadException($"Virtual recorder id {expectedVR} was expected but id {vrId} was received.");
                }
                // True selects SinglePhase and false selects Split, so no other topology can come
                // out of this decoder.
                if (packet.Reader.ReadBoolean())
                {
                    configuration.Topology = MeterPointTopologyEnum.SinglePhase;
                }
                else
                {
                    configuration.Topology = MeterPointTopologyEnum.Split;
                }
                configuration.CyclicDataBuffer = packet.Reader.ReadBoolean();
                configuration.SinglePhase = packet.Reader.ReadBoolean();
                // Three per-channel flags follow, stored in ChannelOn indices 0 to 2.
                for (int i = 0; i < 3; i++)
                {
                    configuration.ChannelOn[i] = packet.Reader.ReadBoolean();
                }
                // Only the integer values of the two enum members are accepted. Anything else
                // aborts the decode, but Topology and the flags assigned above keep their new
                // values and the section is not marked as read.
                int frequency = packet.Reader.ReadInt32();
                if (frequency == (int)SupplyFrequenciesEnum.Hertz50)
                {
                    configuration.Frequency = SupplyFrequenciesEnum.Hertz50;
                }
                else if (frequency == (int)SupplyFrequenciesEnum.Hertz60)
                {
                    configuration.Frequency = SupplyFrequenciesEnum.Hertz60;
                }
                else
                {
                    throw new VectoProvoInvalidPayloadException($"Expected frequency in 50 or 60 Hertz, but {frequency} was received.");
                }
                // Trend period arrives as whole seconds.
                int trendPeriod = packet.Reader.ReadInt32();
                configuration.TrendPeriod = TimeSpan.FromSeconds(trendPeriod);
                // The six discard thresholds are raw ADC counts, high then low for channels 1 to
                // 3. They cannot be scaled yet because the declared voltages they are measured
                // against come later in the payload, so they wait in locals until then.
                int over10minDiscardsThresholdHigh1 = packet.Reader.ReadInt32();
                int over10minDiscardsThresholdHigh2 = packet.Reader.ReadInt32();
                int over10minDiscardsThresholdHigh3 = packet.Reader.ReadInt32();
                int over10minDiscardsThresholdLow1 = packet.Reader.ReadInt32();
                int over10minDiscardsThresholdLow2 = packet.Reader.ReadInt32();
                int over10minDiscardsThresholdLow3 = packet.Reader.ReadInt32();
                int trendDiscardsDurationSeconds = packet.Reader.ReadInt32();
                configuration.TrendDiscardDuration = TimeSpan.FromSeconds(trendDiscardsDurationSeconds);
                // Harmonic flags start at index 2, so the payload carries HarmonicsEnabled.Length
                // - 2 bytes and indices 0 and 1 are never set from it. The array length therefore
                // fixes the offset of every later field.
                for (int i = 2; i < configuration.HarmonicsEnabled.Length; i++)
                {
                    configuration.HarmonicsEnabled[i] = packet.Reader.ReadBoolean();
                }
                // One boolean is read and discarded to keep the position; the encoder writes false
                // into this slot.
                packet.Reader.ReadBoolean();
                configuration.TimeFromFrequency = packet.Reader.ReadBoolean();
                float vtRatio = packet.Reader.ReadSingle();
                // A ratio below 1 or above 158730 is replaced by 1 rather than rejected, so 0 and
                // 200000 both decode as 1.
                if (vtRatio < 1 || vtRatio > 158730)
                {
                    vtRatio = 1;
                }
                configuration.VTRatio = vtRatio;
                // The payload time goes through FromInstrument here, and the encoder applies
                // ToInstrument before writing it.
                configuration.ConfigurationDate = configuration.FromInstrument(packet.Reader.ReadUnixDateTimeUtc());
                int declaredVoltage1 = packet.Reader.ReadInt32();
                int declaredVoltage2 = packet.Reader.ReadInt32();
                int declaredVoltage3 = packet.Reader.ReadInt32();
                // The three per-channel ADC counts are averaged into one declared voltage in
                // volts. Every percentage below, and in the other sections, is scaled by this
                // value.
                configuration.SecondaryDeclaredVoltage = calibration.AdcsToVoltageAverage(declaredVoltage1, declaredVoltage2, declaredVoltage3);
                // Each deviation uses its own channel's calibration but the single averaged
                // declared voltage.
                double discardUpperThreshold = DeviationFromSecondaryDeclaredVoltage(calibration, configuration.SecondaryDeclaredVoltage, Channel.Channel1, over10minDiscardsThresholdHigh1);
                double discardUpperThreshold2 = DeviationFromSecondaryDeclaredVoltage(calibration, configuration.SecondaryDeclaredVoltage, Channel.Channel2, over10minDiscardsThresholdHigh2);
                double discardUpperThreshold3 = DeviationFromSecondaryDeclaredVoltage(calibration, configuration.SecondaryDeclaredVoltage, Channel.Channel3, over10minDiscardsThresholdHigh3);
                double discardLowerThreshold = DeviationFromSecondaryDeclaredVoltage(calibration, configuration.SecondaryDeclaredVoltage, Channel.Channel1, over10minDiscardsThresholdLow1);
                double discardLowerThreshold2 = DeviationFromSecondaryDeclaredVoltage(calibration, configuration.SecondaryDeclaredVoltage, Channel.Channel2, over10minDiscardsThresholdLow2);
                double discardLowerThreshold3 = DeviationFromSecondaryDeclaredVoltage(calibration, configuration.SecondaryDeclaredVoltage, Channel.Channel3, over10minDiscardsThresholdLow3);
                // Lower deviations are negative, so subtracting them averages the six magnitudes:
                // +10, +10, +10 and -10, -10, -10 give (30 + 30) / 6 = 10, which the encoder
                // writes back as 110 and 90 percent. Unequal limits such as +12 and -8 collapse to
                // one value of 10 and are not restored.
                configuration.TrendDiscardPctDeclaredVoltage = (-discardLowerThreshold - discardLowerThreshold2 - discardLowerThreshold3 + discardUpperThreshold + discardUpperThreshold2 + discardUpperThreshold3) / 6;
                // This is reached only after every field has been read. A truncated payload
                // therefore leaves the section unmarked, even though earlier properties may
                // already be overwritten.
                configuration.SetVirtualRecorderConfiguration((VectoGraphVirtualRecorder)vrId);
            }
            catch (EndOfStreamException ex)
            {
                throw new VectoProvoInvalidPayloadException("Not enough bytes in payload", ex);
            }
        }

        private static byte[] EncodeWriteRequestPayload_System(VectoGraphCalibration calibration, VectoGraphConfiguration configuration)
        {
            // The array is fixed at 89 bytes and the MemoryStream over it cannot grow, so writing
            // past it throws and any byte left unwritten stays zero.
            byte[] arrResult = new byte[89];
            BinaryWriter writer = new BinaryWriter(new MemoryStream(arrResult));
            writer.WriteByte((byte)VectoGraphVirtualRecorder.System);
            // Mirrors the decoder: only SinglePhase is sent as true, and every other topology is
            // sent as false.
            writer.WriteBoolean(configuration.Topology == MeterPointTopologyEnum.SinglePhase);
            writer.WriteBoolean(configuration.CyclicDataBuffer);
            // False is written for the SinglePhase flag and true for all three channel flags
            // whatever the configuration holds, so SinglePhase and ChannelOn values are not
            // carried by this encoder.
            writer.WriteBoolean(false);
            for (int i = 0; i < 3; i++)
            {
                writer.WriteBoolean(true);
            }
            // Any frequency other than Hertz50 is sent as 60.
            if (configuration.Frequency == SupplyFrequenciesEnum.Hertz50)
            {
                writer.WriteInt32(50);
            }
            else
            {
                writer.WriteInt32(60);
            }
            // The cast truncates TotalSeconds, so 90.7 seconds is written as 90.
            writer.WriteInt32((int)configuration.TrendPeriod.TotalSeconds);
            // The stored discard deviation d is rebuilt as equal limits on each channel: upper at
            // 100 + d percent here and lower at 100 - d below, each converted with that channel's
            // calibration.
            for (int i = 0; i < 3; i++)
            {
                int adcValue = PercentageOfSecondaryDeclaredVoltageToAdc(calibration, configuration.SecondaryDeclaredVoltage, (Channel)i, 100 + configuration.TrendDiscardPctDeclaredVoltage);
                writer.WriteInt32(adcValue);
            }
            for (int i = 0; i < 3; i++)
            {
                int adcValue = PercentageOfSecondaryDeclaredVoltageToAdc(calibration, configuration.SecondaryDeclaredVoltage, (Channel)i, 100 - configuration.TrendDiscardPctDeclaredVoltage);
                writer.WriteInt32(adcValue);
            }
            // Discard duration is likewise truncated to whole seconds.
            writer.WriteInt32((int)configuration.TrendDiscardDuration.TotalSeconds);
            // Uses the same index range as the decoder, so HarmonicsEnabled must have the same
            // length on both sides for the fields that follow to line up.
            for (int i = 2; i < configuration.HarmonicsEnabled.Length; i++)
            {
                writer.WriteBoolean(configuration.HarmonicsEnabled[i]);
            }
            // Fills the slot the decoder reads and discards.
            writer.WriteBoolean(false);
            writer.WriteBoolean(configuration.TimeFromFrequency);
            writer.WriteSingle(configuration.VTRatio);
            writer.WriteUnixDateTimeUtc(configuration.ToInstrument(configuration.ConfigurationDate));
            // The declared voltage is written once per channel with that channel's calibration,
            // and the decoder averages these three back into one value.
            for (int i = 0; i < 3; i++)
            {
                writer.WriteInt32(calibration.VoltageToAdc((Channel)i, configuration.SecondaryDeclaredVoltage));
            }
            return arrResult;
        }

        private static void DecodeReadResponsePayload_DipSurge(VectoProvoPacket packet, VectoGraphCalibration calibration, VectoGraphConfiguration configuration)
        {
            // 59 bytes: the id, two flags, the duration, one ignored integer and twelve threshold
            // integers (1 + 2 + 4 + 4 + 48).
            packet.ValidatePayloadMinLength(59);
            try
            {
                int expectedVR = (int)VectoGraphVirtualRecorder.DipSurge;
                int vrId = (sbyte)packet.Reader.ReadByte();
                if (expectedVR != vrId)
                {
                    throw new VectoProvoInvalidPayloadException($"Virtual recorder id {expectedVR} was expected but id {vrId} was received.");
                }
                // Checked against System before any field is read, because the half-cycle duration
                // needs Frequency and every threshold needs SecondaryDeclaredVoltage from that
                // section.
                configuration.CheckConfigurationType(VectoGraphVirtualRecorder.System, (VectoGraphVirtualRecorder)vrId);
                configuration.DipSurgeMovingThreshold = packet.Reader.ReadBoolean();
                configuration.DipSurgeProfilesEnabled = packet.Reader.ReadBoolean();
                int profileDurationHalfCycles = packet.Reader.ReadInt32();
                // At 50 Hz there are 100 half cycles per second, so each lasts 10 ms and 25 half
                // cycles decode as 250 ms. The millisecond value is truncated to int before the
                // TimeSpan is built.
                double millisecondsPerHalfCycle = 1000.0 / (2 * (int)configuration.Frequency);
                configuration.DipSurgeProfileDuration = new TimeSpan(0, 0, 0, 0, (int)(profileDurationHalfCycles * millisecondsPerHalfCycle));
                packet.Reader.ReadInt32(); // presumably fixed at 1 Volt
                int upperThreshold1 = packet.Reader.ReadInt32();
                int upperThreshold2 = packet.Reader.ReadInt32();
                int upperThreshold3 = packet.Reader.ReadInt32();
                // The three per-channel counts are averaged in volts before the percentage is
                // taken, so differences between channels are lost: with 230 V declared, an average
                // of 253 V stores 110.
                double upperThresholdMeanVoltage = calibration.AdcsToVoltageAverage(upperThreshold1, upperThreshold2, upperThreshold3);
                configuration.DipSurgeUpperThresholdPctDeclaredVoltage = PercentageOfSecondaryDeclaredVoltage(configuration.SecondaryDeclaredVoltage, upperThresholdMeanVoltage);
                int lowerThreshold1 = packet.Reader.ReadInt32();
                int lowerThreshold2 = packet.Reader.ReadInt32();
                int lowerThreshold3 = packet.Reader.ReadInt32();
                double lowerThresholdMeanVoltage = calibration.AdcsToVoltageAverage(lowerThreshold1, lowerThreshold2, lowerThreshold3);
                configuration.DipSurgeLowerThresholdPctDeclaredVoltage = PercentageOfSecondaryDeclaredVoltage(configuration.SecondaryDeclaredVoltage, lowerThresholdMeanVoltage);
                // Two triples follow for the moving threshold, the first above and the second
                // below the declared voltage, as the encoder writes them.
                int movingThreshold1 = packet.Reader.ReadInt32();
                int movingThreshold2 = packet.Reader.ReadInt32();
                int movingThreshold3 = packet.Reader.ReadInt32();
                double movingThresholdMeanVoltage = calibration.AdcsToVoltageAverage(movingThreshold1, movingThreshold2, movingThreshold3);
                int movingThreshold4 = packet.Reader.ReadInt32();
                int movingThreshold5 = packet.Reader.ReadInt32();
                int movingThreshold6 = packet.Reader.ReadInt32();
                double movingThresholdMeanVoltage2 = calibration.AdcsToVoltageAverage(movingThreshold4, movingThreshold5, movingThreshold6);
                // Upper excess and lower shortfall are averaged into one margin: 112 and 92
                // percent give (12 + 8) / 2 = 10, which is re-encoded as 110 and 90.
                configuration.DipSurgeMovingThresholdMaxPctDeclaredVoltage =
                    (PercentageOfSecondaryDeclaredVoltage(configuration.SecondaryDeclaredVoltage, movingThresholdMeanVoltage) - 100 +
                        100 - PercentageOfSecondaryDeclaredVoltage(configuration.SecondaryDeclaredVoltage, movingThresholdMeanVoltage2)) / 2;
                configuration.SetVirtualRecorderConfiguration((VectoGraphVirtualRecorder)vrId);
            }
            catch (EndOfStreamException ex)
            {
                throw new VectoProvoInvalidPayloadException("Not enough bytes in payload", ex);
            }
        }

        private static byte[] EncodeWriteRequestPayload_DipSurge(VectoGraphCalibration calibration, VectoGraphConfiguration configuration)
        {
            // The array is 89 bytes but only 59 are written, so the last 30 bytes of this request
            // are always zero.
            byte[] arrResult = new byte[89];
            BinaryWriter writer = new BinaryWriter(new MemoryStream(arrResult));
            writer.WriteByte((byte)VectoGraphVirtualRecorder.DipSurge);
            writer.WriteBoolean(configuration.DipSurgeMovingThreshold);
            writer.WriteBoolean(configuration.DipSurgeProfilesEnabled);
            // Reverses the decoder's half-cycle step: 0.25 s at 50 Hz is 0.25 * 100 = 25 half
            // cycles, truncated toward zero.
            double halfCyclesPerSecond = 2 * (int)configuration.Frequency;
            var profileDurationHalfCycles = (int)(configuration.DipSurgeProfileDuration.TotalSeconds * halfCyclesPerSecond);
            writer.WriteInt32(profileDurationHalfCycles);
            // Fills the integer the decoder discards with the ADC count for 1 V on channel 1.
            writer.WriteInt32(calibration.VoltageToAdc(Channel.Channel1, 1));
            // Upper and lower thresholds are stored as whole percentages such as 110, so they go
            // straight to the ADC helper. The moving margin further down is a deviation and is
            // added to or subtracted from 100 first.
            for (int i = 0; i < 3; i++)
            {
                int adcValue1 = PercentageOfSecondaryDeclaredVoltageToAdc(calibration, configuration.SecondaryDeclaredVoltage, (Channel)i, configuration.DipSurgeUpperThresholdPctDeclaredVoltage);
                writer.WriteInt32(adcValue1);
            }
            for (int i = 0; i < 3; i++)
            {
                int adcValue = PercentageOfSecondaryDeclaredVoltageToAdc(calibration, configuration.SecondaryDeclaredVoltage, (Channel)i, configuration.DipSurgeLowerThresholdPctDeclaredVoltage);
                writer.WriteInt32(adcValue);
            }
            for (int i = 0; i < 3; i++)
            {
                int adcValue = PercentageOfSecondaryDeclaredVoltageToAdc(calibration, configuration.SecondaryDeclaredVoltage, (Channel)i, 100 + configuration.DipSurgeMovingThresholdMaxPctDeclaredVoltage);
                writer.WriteInt32(adcValue);
            }
            for (int i = 0; i < 3; i++)
            {
                int adcValue = PercentageOfSecondaryDeclaredVoltageToAdc(calibration, configuration.SecondaryDeclaredVoltage, (Channel)i, 100 - configuration.DipSurgeMovingThresholdMaxPctDeclaredVoltage);
                writer.WriteInt32(adcValue);
            }
            return arrResult;
        }

        private static void DecodeReadResponsePayload_Phasor(VectoProvoPacket packet, VectoGraphCalibration calibration, VectoGraphConfiguration configuration)
        {
            // 50 bytes: the id, a flag, the duration, two ignored integers, and triples of upper
            // thresholds, lower thresholds and angles (1 + 1 + 4 + 8 + 36).
            packet.ValidatePayloadMinLength(50);
            try
            {
                int expectedVR = (int)VectoGraphVirtualRecorder.Phasor;
                int vrId = (sbyte)packet.Reader.ReadByte();
                if (expectedVR != vrId)
                {
                    throw new VectoProvoInvalidPayloadException($"Virtual recorder id {expectedVR} was expected but id {vrId} was received.");
                }
                configuration.CheckConfigurationType(VectoGraphVirtualRecorder.System, (VectoGraphVirtualRecorder)vrId);
                configuration.PhasorProfilesEnabled = packet.Reader.ReadBoolean();
                int profileDurationHalfCycles = packet.Reader.ReadInt32();
                // Same half-cycle conversion as DipSurge: at 60 Hz each half cycle is about 8.33
                // ms, so 30 half cycles give 250 ms.
                double millisecondsPerHalfCycle = 1000.0 / (2 * (int)configuration.Frequency);
                configuration.PhasorProfileDuration = new TimeSpan(0, 0, 0, 0, (int)(profileDurationHalfCycles * millisecondsPerHalfCycle));
                // Two integers are skipped; the encoder fills both with 1.
                packet.Reader.ReadInt32();
                packet.Reader.ReadInt32();
                int upperThreshold1 = packet.Reader.ReadInt32();
                int upperThreshold2 = packet.Reader.ReadInt32();
                int upperThreshold3 = packet.Reader.ReadInt32();
                double upperThresholdMeanVoltage = calibration.AdcsToVoltageAverage(upperThreshold1, upperThreshold2, upperThreshold3);
                configuration.PhasorUpperThresholdPctDeclaredVoltage = PercentageOfSecondaryDeclaredVoltage(configuration.SecondaryDeclaredVoltage, upperThresholdMeanVoltage);
                int lowerThreshold1 = packet.Reader.ReadInt32();
                int lowerThreshold2 = packet.Reader.ReadInt32();
                int lowerThreshold3 = packet.Reader.ReadInt32();
                double lowerThresholdMeanVoltage = calibration.AdcsToVoltageAverage(lowerThreshold1, lowerThreshold2, lowerThreshold3);
                configuration.PhasorLowerThresholdPctDeclaredVoltage = PercentageOfSecondaryDeclaredVoltage(configuration.SecondaryDeclaredVoltage, lowerThresholdMeanVoltage);
                int angle1 = packet.Reader.ReadInt32();
                int angle2 = packet.Reader.ReadInt32();
                int angle3 = packet.Reader.ReadInt32();
                // The three per-channel angles are in tenths, so the sum is divided by 30 to both
                // average them and scale them down: 55, 55 and 55 give 165 / 30 = 5.5.
                configuration.PhasorAngleThreshold = (angle1 + angle2 + angle3) / 30d;
                configuration.SetVirtualRecorderConfiguration((VectoGraphVirtualRecorder)vrId);
            }
            catch (EndOfStreamException ex)
            {
                throw new VectoProvoInvalidPayloadException("Not enough bytes in payload", ex);
            }
        }

        private static byte[] EncodeWriteRequestPayload_Phasor(VectoGraphCalibration calibration, VectoGraphConfiguration configuration)
        {
            byte[] arrResult = new byte[50];
            BinaryWriter writer = new BinaryWriter(new MemoryStream(arrResult));
            writer.WriteByte((byte)VectoGraphVirtualRecorder.Phasor);
            writer.WriteBoolean(configuration.PhasorProfilesEnabled);
            double halfCyclesPerSecond = 2 * (int)configuration.Frequency;
            var profileDurationHalfCycles = (int)(configuration.PhasorProfileDuration.TotalSeconds * halfCyclesPerSecond);
            writer.WriteInt32(profileDurationHalfCycles);
            writer.WriteInt32(1);
            writer.WriteInt32(1);
            for (int i = 0; i < 3; i++)
            {
                int adcValue = PercentageOfSecondaryDeclaredVoltageToAdc(calibration, configuration.SecondaryDeclaredVoltage, (Channel)i, configuration.PhasorUpperThresholdPctDeclaredVoltage);
                writer.WriteInt32(adcValue);
            }
            for (int i = 0; i < 3; i++)
            {
                int adcValue = PercentageOfSecondaryDeclaredVoltageToAdc(calibration, configuration.SecondaryDeclaredVoltage, (Channel)i, configuration.PhasorLowerThresholdPctDeclaredVoltage);
                writer.WriteInt32(adcValue);
            }
            for (int i = 0; i < 3; i++)
            {
                // The same angle, in tenths and truncated, goes to all three channels, so 5.57 is
                // written as 55.
                writer.WriteInt32((int)(configuration.PhasorAngleThreshold * 10));
            }
            return arrResult;
        }

        private static void DecodeReadResponsePayload_Impulse(VectoProvoPacket packet, VectoGraphCalibration calibration, VectoGraphConfiguration configuration)
        {
            // 13 bytes: the id plus one impulse threshold integer per channel.
            packet.ValidatePayloadMinLength(13);
            try
            {
                int expectedVR = (int)VectoGraphVirtualRecorder.Impulse;
                int vrId = (sbyte)packet.Reader.ReadByte();
                if (expectedVR != vrId)
                {
                    throw new VectoProvoInvalidPayloadException($"Virtual recorder id {expectedVR} was expected but id {vrId} was received.");
                }
                configuration.CheckConfigurationType(VectoGraphVirtualRecorder.System, (VectoGraphVirtualRecorder)vrId);
                int threshold1 = packet.Reader.ReadInt32();
                int threshold2 = packet.Reader.ReadInt32();
                int threshold3 = packet.Reader.ReadInt32();
                // Impulse counts become an average peak voltage, which is turned into RMS and
                // divided by the declared voltage to give a plain multiplier rather than a
                // percentage. An average peak of about 650.54 V is 460 V RMS, which against 230 V
                // declared stores 2.
                double rmsVoltage = PeakToRmsVoltage(calibration.ImpulsesToVoltageAverage(threshold1, threshold2, threshold3));
                configuration.ImpulseThresholdMultiplierForDeclaredVoltage = rmsVoltage / configuration.SecondaryDeclaredVoltage;
                configuration.SetVirtualRecorderConfiguration((VectoGraphVirtualRecorder)vrId);
            }
            catch (EndOfStreamException ex)
            {
                throw new VectoProvoInvalidPayloadException("Not enough bytes in payload", ex);
            }
        }

        private static byte[] EncodeWriteRequestPayload_Impulse(VectoGraphCalibration calibration, VectoGraphConfiguration configuration)
        {
            byte[] arrResult = new byte[13];
            BinaryWriter writer = new BinaryWriter(new MemoryStream(arrResult));
            writer.WriteByte((byte)VectoGraphVirtualRecorder.Impulse);
            for (int i = 0; i < 3; i++)
            {
                // Reverses the decode for each channel: multiplier 2 at 230 V declared is 460 V
                // RMS, about 650.54 V peak, and that is converted with each channel's own
                // calibration.
                int impulseValue = calibration.VoltageToImpulse((Channel)i, RmsToPeakVoltage(configuration.ImpulseThresholdMultiplierForDeclaredVoltage * configuration.SecondaryDeclaredVoltage));
                writer.WriteInt32(impulseValue);
            }
            return arrResult;
        }

        private static void DecodeReadResponsePayload_Trend(VectoProvoPacket packet, VectoGraphCalibration calibration, VectoGraphConfiguration configuration)
        {
            // 6 bytes: the id and five enable flags, in the order the encoder writes them.
            packet.ValidatePayloadMinLength(6);
            try
            {
                int expectedVR = (int)VectoGraphVirtualRecorder.Trend;
                int vrId = (sbyte)packet.Reader.ReadByte();
                if (expectedVR != vrId)
                {
                    throw new VectoProvoInvalidPayloadException($"Virtual recorder id {expectedVR} was expected but id {vrId} was received.");
                }
                // Unlike the other sections, no System check is made and no calibration is used,
                // because these flags need neither Frequency nor the declared voltage.
                configuration.TrendRmsEnabled = packet.Reader.ReadBoolean();
                configuration.TrendPhasorsEnabled = packet.Reader.ReadBoolean();
                configuration.TrendHarmonicsEnabled = packet.Reader.ReadBoolean();
                configuration.TrendThdEnabled = packet.Reader.ReadBoolean();
                configuration.TrendUnbalanceEnabled = packet.Reader.ReadBoolean();
                configuration.SetVirtualRecorderConfiguration((VectoGraphVirtualRecorder)vrId);
            }
            catch (EndOfStreamException ex)
            {
                throw new VectoProvoInvalidPayloadException("Not enough bytes in payload", ex);
            }
        }

        private static byte[] EncodeWriteRequestPayload_Trend(VectoGraphCalibration calibration, VectoGraphConfiguration configuration)
        {
            // Calibration is unused here, and the six bytes fill the array exactly.
            byte[] arrResult = new byte[6];
            BinaryWriter writer = new BinaryWriter(new MemoryStream(arrResult));
            writer.WriteByte((byte)VectoGraphVirtualRecorder.Trend);
            writer.WriteBoolean(configuration.TrendRmsEnabled);
            writer.WriteBoolean(configuration.TrendPhasorsEnabled);
            writer.WriteBoolean(configuration.TrendHarmonicsEnabled);
            writer.WriteBoolean(configuration.TrendThdEnabled);
            writer.WriteBoolean(configuration.TrendUnbalanceEnabled);
            return arrResult;
        }

        private static void DecodeReadResponsePayload_Relay(VectoProvoPacket packet, VectoGraphCalibration calibration, VectoGraphConfiguration configuration)
        {
            // 27 bytes: the id plus two relay blocks of 13 bytes each (four flags, two 16-bit
            // percentages, one flag, two 16-bit ADC counts).
            packet.ValidatePayloadMinLength(27);
            try
            {
                int expectedVR = (int)VectoGraphVirtualRecorder.Relay;
                int vrId = (sbyte)packet.Reader.ReadByte();
                if (expectedVR != vrId)
                {
                    throw new VectoProvoInvalidPayloadException($"Virtual recorder id {expectedVR} was expected but id {vrId} was received.");
                }
                configuration.CheckConfigurationType(VectoGraphVirtualRecorder.System, (VectoGraphVirtualRecorder)vrId);
                configuration.CheckVRSlotsRead(VectoGraphVirtualRecorder.Relay);
                // Fields are grouped per relay, relay 0 then relay 1, which matches the encoder's
                // loop.
                for (int i = 0; i < 2; i++)
                {
                    // Each toggle flag is ANDed with RelaysEnabled, so with relays disabled every
                    // toggle decodes as false whatever the payload holds. OpenByDefault and the
                    // thresholds are not gated this way.
                    configuration.Relays[i].ToggleOnDipSurgeEvent = packet.Reader.ReadBoolean() && configuration.RelaysEnabled;
                    configuration.Relays[i].ToggleOnThdEvent = packet.Reader.ReadBoolean() && configuration.RelaysEnabled;
                    configuration.Relays[i].ToggleOnUnbalanceEvent =packet.Reader.ReadBoolean() && configuration.RelaysEnabled;
                    configuration.Relays[i].OpenByDefault = packet.Reader.ReadBoolean();
                    // Thresholds arrive in tenths of a percent, so 52 becomes 5.2.
                    configuration.Relays[i].ThdThresholdPct = packet.Reader.ReadUInt16() / 10.0;
                    configuration.Relays[i].UnbalanceThresholdPct = packet.Reader.ReadUInt16() / 10.0;
                    configuration.Relays[i].ToggleOnRegulationEvent = packet.Reader.ReadBoolean() && configuration.RelaysEnabled;
                    // Regulation limits are raw channel 1 ADC counts. Zero is skipped, and the
                    // property then keeps whatever it held before rather than being reset.
                    int regLowerAdc = packet.Reader.ReadUInt16();
                    if (regLowerAdc > 0)
                    {
                        double lowerAbsolute = calibration.AdcToVoltage(Channel.Channel1, regLowerAdc);
                        // Converted to a whole percentage of the declared voltage, so 207 V of 230
                        // V gives 90.
                        configuration.Relays[i].RegulationLowerThresholdPctDeclaredVoltage = lowerAbsolute / configuration.SecondaryDeclaredVoltage * 100;
                    }
                    int regUpperAdc = packet.Reader.ReadUInt16();
                    if (regUpperAdc > 0)
                    {
                        double upperAbsolute = calibration.AdcToVoltage(Channel.Channel1, regUpperAdc);
                        configuration.Relays[i].RegulationUpperThresholdPctDeclaredVoltage = upperAbsolute / configuration.SecondaryDeclaredVoltage * 100;
                    }
                }
                configuration.SetVirtualRecorderConfiguration((VectoGraphVirtualRecorder)vrId);
            }
            catch (EndOfStreamException ex)
            {
                throw new VectoProvoInvalidPayloadException("Not enough bytes in payload", ex);
            }
        }

        private static byte[] EncodeWriteRequestPayload_Relay(VectoGraphCalibration calibration, VectoGraphConfiguration configuration)
        {
            byte[] arrResult = new byte[27];
            BinaryWriter writer = new BinaryWriter(new MemoryStream(arrResult));
            writer.WriteByte((byte)VectoGraphVirtualRecorder.Relay);
            for (int i = 0; i < 2; i++)
            {
                // Same gating as the decoder: a toggle is sent as true only when both the relay's
                // flag and RelaysEnabled are set.
                writer.WriteBoolean(configuration.Relays[i].ToggleOnDipSurgeEvent && configuration.RelaysEnabled);
                writer.WriteBoolean(configuration.Relays[i].ToggleOnThdEvent && configuration.RelaysEnabled);
                writer.WriteBoolean(configuration.Relays[i].ToggleOnUnbalanceEvent && configuration.RelaysEnabled);
                writer.WriteBoolean(configuration.Relays[i].OpenByDefault);
                // Written in tenths of a percent and truncated, so 5.25 becomes 52; the 16-bit
                // field holds 0 to 65535 tenths.
                writer.WriteUInt16((ushort)(configuration.Relays[i].ThdThresholdPct * 10));
                writer.WriteUInt16((ushort)(configuration.Relays[i].UnbalanceThresholdPct * 10));
                writer.WriteBoolean(configuration.Relays[i].ToggleOnRegulationEvent && configuration.RelaysEnabled);
                // Both regulation limits use channel 1's calibration for each relay, and the ADC
                // count is narrowed to 16 bits before it is written.
                int regLowerAdc = PercentageOfSecondaryDeclaredVoltageToAdc(calibration, configuration.SecondaryDeclaredVoltage, Channel.Channel1, configuration.Relays[i].RegulationLowerThresholdPctDeclaredVoltage);
                writer.WriteUInt16((ushort)regLowerAdc);
                int regUpperAdc = PercentageOfSecondaryDeclaredVoltageToAdc(calibration, configuration.SecondaryDeclaredVoltage, Channel.Channel1, configuration.Relays[i].RegulationUpperThresholdPctDeclaredVoltage);
                writer.WriteUInt16((ushort)regUpperAdc);
            }
            return arrResult;
        }
    }
}
