/*
 * Decodes real-time trend and waveform responses into a VectoGraphRealTimeData that the caller
 * owns and that is updated in place. Raw instrument counts pass through the calibration to get
 * secondary voltages, which are then multiplied by the configuration's VTRatio. The trend decoder
 * reads one fixed sequence of fields. Each waveform request names one of six segments, and each
 * response fills half of one channel's waveform array, so both parts of a channel must be fetched
 * to fill it.
 */
using System;
using System.IO;
using ElreLin.Sender;
using ElreLin.Util;
using GaldeRio.RecordTypes;

namespace GaldeRio.Codec
{
    /// <summary>
    /// Each value divided by 2 gives the channel index and modulo 2 gives the half, and the value
    /// itself is the single request byte.
    /// </summary>
    public enum VectoGraphWaveformSegment
    {
        Channel1_Part1 = 0,
        Channel1_Part2 = 1,
        Channel2_Part1 = 2,
        Channel2_Part2 = 3,
        Channel3_Part1 = 4,
        Channel3_Part2 = 5,
    }

    public static class VectoGraphRealTimeDataCodec
    {
        /// <summary>
        /// Used to scale each THD value in the trend decoder.
        /// </summary>
        private static readonly double _sqrt2 = Math.Sqrt(2.0);

        public static Byte[] EncodeReadRequestPayload_Waveform(VectoGraphWaveformSegment segment)
        {
            Byte[] payload = new byte[1];
            payload.WriteByte(0, (byte)segment);

            return payload;
        }

        /// <summary>
        /// Field reads must stay in wire order, because every value is read sequentially from
        /// packet.Reader.
        /// </summary>
        public static void DecodeReadResponsePayload_Trend(VectoProvoPacket packet, VectoGraphCalibration calibration, VectoGraphConfiguration configuration, VectoGraphRealTimeData rtData)
        {
            if (packet == null) {
                throw new ArgumentNullException("packet");
            }
            if (calibration == null) {
                throw new ArgumentNullException("calibration");
            }
            if (configuration == null) {
                throw new ArgumentNullException("configuration");
            }
            if (rtData == null) {
                throw new ArgumentNullException("rtData");
            }

            // 87 bytes cover the fixed layout: four blocks of 3 int32, one int32 time adjust,
            // three int32 memory fields, three booleans, one int32 cycle period and four floats.
            packet.ValidatePayloadMinLength(87);

            try {
                rtData.Timestamp = packet.ResponseDateTime;
                // vpeaks: 3 channels of int32 -> 12 bytes:
                for (int channel = 0; channel < 3; channel++) {
                    int impulse = packet.Reader.ReadInt32();
                    double mainsVoltage = calibration.ImpulseToVoltage((Channel)channel, impulse);
                    rtData.VPeak[channel] = configuration.VTRatio * (mainsVoltage);
                }

                // vrms: 3 channels of int32 -> 12 bytes:
                for (int channel = 0; channel < 3; channel++) {
                    int adc = packet.Reader.ReadInt32();
                    double mainsVoltage = calibration.AdcToVoltage((Channel)channel, adc);
                    rtData.VRms[channel] = configuration.VTRatio * (mainsVoltage);
                    // The percentage uses the secondary voltage before VTRatio is applied,
                    // compared with SecondaryDeclaredVoltage, so a reading of 63.5 against a
                    // declared 63.5 gives 100.
                    rtData.VRmsPctDeclared[channel] = 100.0 * mainsVoltage / configuration.SecondaryDeclaredVoltage;
                }

                // vfund: 3 channels of int32 -> 12 bytes:
                for (int channel = 0; channel < 3; channel++) {
                    int adc = packet.Reader.ReadInt32();
                    double mainsVoltage = calibration.AdcToVoltage((Channel)channel, adc);
                    rtData.VFund[channel] = configuration.VTRatio * (mainsVoltage);
                    // This relies on VRms being filled by the previous loop; for example 231/230
                    // gives about 100.43. A zero VFund gives Infinity or NaN, because this is
                    // double division.
                    rtData.VRmsPctFundamental[channel] = 100.0 * rtData.VRms[channel] / rtData.VFund[channel];
                }

                for (int channel = 0; channel < 3; channel++) {
                    int angle = packet.Reader.ReadInt32();
                    // Angles arrive in tenths of a degree, so 1200 becomes 120.0. Channel 0 is
                    // written first in the same pass, so its relative angle is 0.
                    rtData.VFundAngle[channel] = angle / 10.0;
                    rtData.VFundRelativeAngle[channel] = rtData.VFundAngle[channel] - rtData.VFundAngle[0];
                    // Phasor real and imaginary parts, with degrees converted to radians.
                    rtData.VFundRe[channel] = rtData.VFund[channel] * Math.Cos(rtData.VFundAngle[channel] * Math.PI / 180);
                    rtData.VFundIm[channel] = rtData.VFund[channel] * Math.Sin(rtData.VFundAngle[channel] * Math.PI / 180);
                }

                int adjustTime = packet.Reader.ReadInt32();

                // The lag is positive when the response time is later than the configuration date
                // plus the adjustment seconds.
                DateTime configDateTime = configuration.ConfigurationDate.AddSeconds(adjustTime);
                TimeSpan ts = packet.ResponseDateTime - configDateTime;
                rtData.TimeLag = new TimeSpan(0, 0, (int)ts.TotalSeconds); // Rounded to nearest second!

                rtData.MemoryNextWriteIndex = packet.Reader.ReadInt32();
                rtData.MemoryNoLocations = packet.Reader.ReadInt32();
                rtData.MemoryWrapCount = packet.Reader.ReadInt32();

                packet.Reader.ReadBoolean();  // This value is not in usage.
                rtData.FrequencyLocked = packet.Reader.ReadBoolean();
                rtData.Halted = packet.Reader.ReadBoolean();

                // TimeSpan ticks are 100 ns, so the raw value is treated as nanoseconds:
                // 20,000,000 gives 20 ms and 1e9/20,000,000 = 50 Hz. A zero period gives an
                // Infinity frequency.
                int cyclePeriod = packet.Reader.ReadInt32();
                rtData.CyclePeriod = new TimeSpan(cyclePeriod / 100);
                rtData.Frequency = 1.0e9 / cyclePeriod;

                // A fraction is converted to a percentage.
                rtData.VUnbalance = 100.0f * packet.Reader.ReadSingle();

                for (int channel = 0; channel < 3; channel++) {
                    rtData.VThd[channel] = 100.0f * packet.Reader.ReadSingle() * _sqrt2;
                }
            } catch (EndOfStreamException ex) {
                throw new VectoProvoInvalidPayloadException("Not enough bytes in payload", ex);
            }
        }

        /// <summary>
        /// Fills one half of one channel's waveform; the other channels and halves keep their
        /// previous values.
        /// </summary>
        public static void DecodeReadResponsePayload_Waveform(VectoProvoPacket packet, VectoGraphCalibration calibration, VectoGraphConfiguration configuration, VectoGraphRealTimeData rtData, VectoGraphWaveformSegment segment)
        {
            if (packet == null) {
                throw new ArgumentNullException("packet");
            }
            if (calibration == null) {
                throw new ArgumentNullException("calibration");
            }
            if (configuration == null) {
                throw new ArgumentNullException("configuration");
            }
            if (rtData == null) {
                throw new ArgumentNullException("rtData");
            }

            // One segment byte, 64 16-bit samples and a 4-byte sample period.
            packet.ValidatePayloadMinLength(1 + 64 * 2 + 4);

            try {
                int dataPartsPerChannel = 2;
                // For example, Channel2_Part2 = 3 gives channel 1, part 1.
                int channel = ((int)segment / dataPartsPerChannel);  // the channel to which this segment belongs.
                int part = ((int)segment % dataPartsPerChannel);  // either the first or the second part of the channel (0 or 1).

                int returnedSegmentIndex = packet.Reader.ReadByte();

                // A mismatched echo is rejected before any sample is written into rtData.
                if ((int)segment != returnedSegmentIndex) {
                    throw new VectoProvoInvalidPayloadException(String.Format("The part requested {0} is not the same as the part {1} returned by the instrument.", segment, returnedSegmentIndex));
                }


                int samplePeriod = packet.Reader.ReadInt32();
                // The period is converted to ticks in the same way as the trend cycle period.
                rtData.WaveformPeriod = new TimeSpan(samplePeriod / 100);

                for (int i = 0; i < VectoGraphRealTimeData.NoWaveSamplesPerCycle / dataPartsPerChannel; i++) {
                    short adcSample = packet.Reader.ReadInt16();
                    // Samples are sign-inverted after calibration and VTRatio scaling.
                    double mainsVoltage = -1 * configuration.VTRatio * calibration.AdcToVoltage((Channel)channel, adcSample);
                    // Part 0 fills indices 0 to h-1 and part 1 fills h to 2h-1, where h is half of
                    // NoWaveSamplesPerCycle.
                    int index = ((VectoGraphRealTimeData.NoWaveSamplesPerCycle / dataPartsPerChannel) * part) + i;
                    rtData.Waveform[channel][index] = mainsVoltage;
                }
            } catch (EndOfStreamException ex) {
                throw new VectoProvoInvalidPayloadException("Not enough bytes in payload", ex);
            }
        }
    }

}
