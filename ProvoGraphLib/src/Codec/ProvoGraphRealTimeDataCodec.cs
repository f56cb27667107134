/*
 * Decodes the 34-byte real-time data response: three channel RMS voltages converted through the
 * calibration and scaled by the configuration, then memory counters, timing and half-cycle state.
 * Decoding reads VTRatio, SecondaryDeclaredVoltage, Topology and ConfigurationDate, so the
 * configuration and calibration must already be filled in. The voltage unbalance estimate is also
 * public for use elsewhere.
 */
using ProvoGraphLib.RecordTypes;
using Osprey.Common.DataContracts;
using System;
using System.IO;
using ElreLin.Sender;
using ElreLin.Util;

namespace ProvoGraphLib.Codec
{
    public static class ProvoGraphRealTimeDataCodec
    {
        public static ProvoGraphRealTimeData DecodeReadResponsePayload(VectoProvoPacket packet, ProvoGraphCalibration calibration, ProvoGraphConfiguration configuration)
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
            packet.ValidatePayloadMinLength(34);

            try
            {
                var result = new ProvoGraphRealTimeData();

                result.Timestamp = packet.ResponseDateTime;

                int i;
                for (i = 0; i < 3; i++) // YR, YW, YB
                {
                    var adc = packet.Reader.ReadInt16();
                    var rmsVoltage = calibration.AdcToVoltage((Channel) i, adc);
                    // VRms is the secondary voltage multiplied by VTRatio, while the percentage
                    // uses the unscaled value. For example, 240 V against a 230 V declared voltage
                    // gives about 104.3 percent.
                    result.VRms[i] = configuration.VTRatio * rmsVoltage;
                    result.VRmsPctDeclared[i] = 100 * rmsVoltage / configuration.SecondaryDeclaredVoltage;
                }
                result.VUnbalance = EstimateUnbalance(configuration.Topology, result.VRms);

                // Last 28 bytes not "real time data" really, more configuration and/or analysis - ok to get this now
                result.MemoryNoLocations = packet.Reader.ReadUInt16();
                result.MemoryNextWriteIndex = packet.Reader.ReadUInt16();
                result.MemoryWrapCount = packet.Reader.ReadUInt16();
                result.MemoryFull = packet.Reader.ReadBoolean(); // Memory full
                var timeFromPeriod = packet.Reader.ReadInt32();
                // The lag is the response time minus (ConfigurationDate plus the reported
                // seconds), cut to whole seconds. For example, a configuration at 10:00:00, 3600
                // seconds reported and a response at 11:00:05 give 5 seconds.
                var timeLag = packet.ResponseDateTime - configuration.ConfigurationDate.AddSeconds(timeFromPeriod);
                result.TimeLag = new TimeSpan(0, 0, (int)timeLag.TotalSeconds);

                result.HalfCycleTrendEnabled = packet.Reader.ReadBoolean();
                var consecutiveHalfCyclePositiveWithoutPreceedingNegative = packet.Reader.ReadUInt16();
                var consecutiveHalfCycleNegativeWithoutPreceedingPositive = packet.Reader.ReadUInt16();
                var lastHalfCycleLength = packet.Reader.ReadUInt16();
                var cycleFlag = packet.Reader.ReadInt32();
                var cyclePeriodMicroseconds = packet.Reader.ReadUInt16();
                // A TimeSpan tick is 100 ns, so microseconds times 10 gives ticks. A 20000 µs
                // period gives 50 Hz, and a zero period gives infinity.
                result.CyclePeriod = new TimeSpan(cyclePeriodMicroseconds * 10);
                result.Frequency = 1E6 / cyclePeriodMicroseconds;
                packet.Reader.ReadInt16(); // Vmax(1)
                packet.Reader.ReadInt16(); // Vmax(2)

                return result;
            }
            catch (EndOfStreamException e)
            {
                throw new VectoProvoInvalidPayloadException("Not enough bytes in payload", e);
            }
        }

        /// <summary>
        /// Returns a percentage computed from voltage magnitudes only. With beta equal to the sum
        /// of fourth powers divided by the square of the sum of squares, unbalance is 100 times the
        /// square root of (1 − √(3 − 6β)) / (1 + √(3 − 6β)). Balanced 230/230/230 gives β = 1/3 and
        /// so 0.
        /// </summary>
        public static double EstimateUnbalance(MeterPointTopologyEnum topology, double[] vRms)
        {
            if (topology == MeterPointTopologyEnum.SinglePhase || topology == MeterPointTopologyEnum.Split)
            {
                return 0;
            }

            var voltages = (topology == MeterPointTopologyEnum.Delta) ? GetDeltaVoltages(vRms) : vRms;
            // A total under 1 V returns 0, which avoids dividing by a zero denominator when no
            // voltage is present.
            if (voltages[0] + voltages[1] + voltages[2] < 1)
            {
                return 0;
            }

            var numerator = Math.Pow(voltages[0], 4) + Math.Pow(voltages[1], 4) + Math.Pow(voltages[2], 4);
            var denominator = Math.Pow(Math.Pow(voltages[0], 2) + Math.Pow(voltages[1], 2) + Math.Pow(voltages[2], 2), 2);
            var vRatio = numerator / denominator;
            vRatio = Math.Sqrt(3 - 6*vRatio);
            return 100 * Math.Sqrt((1 - vRatio) / (1 + vRatio));
        }

        private static readonly double _sqrt2 = Math.Sqrt(2);

        private static double[] GetDeltaVoltages(double[] vStar)
        {
            // Convert star voltages to delta voltages (law of cosines): cos(120 degrees) = -0.5
            return new double[] { Get3rdSideOfTriangle(vStar[1], vStar[2]), Get3rdSideOfTriangle(vStar[0], vStar[2]), Get3rdSideOfTriangle(vStar[0], vStar[1]) };
        }

        /// <summary>
        /// With a 120-degree angle the cosine term becomes +s1·s2, so two 230 V phases give about
        /// 398.4 V.
        /// </summary>
        private static double Get3rdSideOfTriangle(double s1, double s2)
        {
            return Math.Sqrt(s1 * s1 + s2 * s2 + s1 * s2);
        }
    }
}
