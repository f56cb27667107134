using System;
using System.Collections.Generic;
using NLog;
using ElreLin.Util;
using ProvoGraphLib.RecordTypes;
using ProvoGraphLib.RecordTypes.Data;
using ProvoGraphLib.Raw;

namespace ProvoGraphLib.Codec
{
    /// <summary>
    /// Turns raw records into typed events by virtual recorder, adds each event to both the
    /// returned list and the matching collection in the device data, then sets the record's decoded
    /// flag.
    /// </summary>
    public static class ProvoGraphRawRecordCodec
    {
        private const double Sqrt2 = 1.4142135623730951;

        /// <summary>
        /// Trend timestamps are rounded only when the trend period is exactly this value.
        /// </summary>
        private static readonly TimeSpan TenMinRoundingInterval = new TimeSpan(0, 10, 0);

        /// <summary>
        /// Decodes a 'raw' record from a specific virtual recorder into a physical value
        /// </summary>
        /// <param name="rawRecord">Raw record</param>
        /// <param name="calibration">Device calibration data</param>
        /// <param name="configuration">Device configuration</param>
        /// <param name="data">Decoded device data the records are added to</param>
        /// <returns>List of the records decoded from the raw record.</returns>
        public static List<IProvoGraphDataRecord> DecodeRawRecord(ProvoGraphRawRecord rawRecord,
                                                                  ProvoGraphCalibration calibration,
                                                                  ProvoGraphConfiguration configuration,
                                                                  ProvoGraphData data)
        {
            if (rawRecord == null)
            {
                throw new ArgumentNullException(nameof(rawRecord));
            }

            if (calibration == null)
            {
                throw new ArgumentNullException(nameof(calibration));
            }

            if (configuration == null)
            {
                throw new ArgumentNullException(nameof(configuration));
            }

            if (data == null)
            {
                throw new ArgumentNullException(nameof(data));
            }

            // Stays false unless a branch produced a record, and is passed to SetDecoded whether
            // true or false.
            bool decodedOk = false;
            List<IProvoGraphDataRecord> receivedRecords = new List<IProvoGraphDataRecord>();
            switch (rawRecord.VirtualRecorder)
            {
                case ProvoGraphVirtualRecorder.DipSurge1:
                case ProvoGraphVirtualRecorder.DipSurge2:
                case ProvoGraphVirtualRecorder.DipSurge3:
                {
                    ProvoGraphDipSurgeEvent dipSurgeEvent = DecodeRawRecord_DipSurgeEvent(rawRecord, calibration, configuration);

                    if (dipSurgeEvent != null)
                    {
                        receivedRecords.Add(dipSurgeEvent);
                        data.DipSurgeEvents.Add(dipSurgeEvent);
                        decodedOk = true;
                    }

                    break;
                }
                case ProvoGraphVirtualRecorder.Trend:
                {
                    List<ProvoGraphTrend> trends = DecodeRawRecord_Trend(rawRecord, calibration, configuration);
                    if (trends != null)
                    {
                        receivedRecords.AddRange(trends);
                        data.Trends.AddRange(trends);
                        // Record is decoded only when complete.
                        decodedOk = rawRecord.IsComplete;
                    }

                    break;
                }
                case ProvoGraphVirtualRecorder.DetailTrend:
                {
                    ProvoGraphTimedEvent timedEvent = DecodeRawRecord_DetailedTrend(rawRecord, calibration, configuration);
                    if (timedEvent != null)
                    {
                        receivedRecords.Add(timedEvent);
                        data.TimedEvents.Add(timedEvent);
                        // Record is decoded only when complete.
                        decodedOk = rawRecord.IsComplete;
                    }

                    break;
                }
                case ProvoGraphVirtualRecorder.System:
                {
                    // Both system decoders need exactly 7 values. A flag of 2 in the fourth value
                    // makes the mains fail decoder return null, so the clock sync decoder is tried
                    // only in that case.
                    ProvoGraphMainsFailEvent mainsFailEvent = DecodeRawRecord_MainsFailEvent(rawRecord, configuration);
                    ProvoGraphClockSyncEvent clockSyncEvent;

                    if (mainsFailEvent != null)
                    {
                        receivedRecords.Add(mainsFailEvent);
                        data.MainsFailEvents.Add(mainsFailEvent);
                        decodedOk = true;
                    }
                    else if ((clockSyncEvent = DecodeRawRecord_ClockSyncEvent(rawRecord, configuration)) != null)
                    {
                        receivedRecords.Add(clockSyncEvent);
                        data.ClockSyncEvents.Add(clockSyncEvent);
                        decodedOk = true;
                    }

                    break;
                }
                default:
                    // An unknown recorder throws rather than being marked undecoded.
                    throw new NotImplementedException(rawRecord.VirtualRecorder.ToString());
            }

            rawRecord.SetDecoded(decodedOk);

            return receivedRecords;
        }

        /// <summary>
        /// Rounds half up to the nearest multiple of the interval. For example, with 10 minutes,
        /// 12:04:59 gives 12:00 and 12:05:00 gives 12:10. The interval must be non-zero.
        /// </summary>
        private static DateTime Round(DateTime dateTime, TimeSpan roundingInterval)
        {
            long ticks = dateTime.Ticks / roundingInterval.Ticks;
            if (dateTime.Ticks % roundingInterval.Ticks >= roundingInterval.Ticks / 2L)
            {
                ticks++;
            }

            return new DateTime(ticks * roundingInterval.Ticks, dateTime.Kind);
        }

        /// <summary>
        /// Combines three values at bit offsets 0, 12 and 24. For example, [5, 1, 0] gives 5 + 4096
        /// = 4101.
        /// </summary>
        private static long DecodeLong(ProvoGraphRawRecord rawRecord, int index)
        {
            return (rawRecord.Data[index])
                      + (rawRecord.Data[index + 1] << 12)
                      + (rawRecord.Data[index + 2] << 24);
        }

        // These are potentially of different lengths.  They're both 7 bytes, but you don't know which bits got saved or not!

        private static DateTime DecodeDate(ProvoGraphRawRecord rawRecord, int index, ProvoGraphConfiguration configuration)
        {
            // 3rd value has MSB of time plus some relevant bits.
            long seconds = (rawRecord.Data[index] & 0x00FFF)           // Low 12 bits of seconds
                      + ((rawRecord.Data[index + 1] << 12) & 0x0FFF000)     // Next 12 bits of seconds
                      + ((rawRecord.Data[index + 2] << 16) & 0x0F000000);   // Next 4 bits of seconds

            // Low 8 bits of the 3rd value count half cycles past the second.
            long halfCycles = rawRecord.Data[index + 2] & 0xFF;
            // Low values over 150 add no sub-second offset.
            long subSecondTicks = 0;
            if (halfCycles <= 150)
            {
                // Converts half cycles past the second into ticks. At 50 Hz, 25 half cycles give
                // 10,000,000 × 25 / 100 = 2,500,000 ticks, which is 0.25 s. Frequency must be
                // non-zero.
                subSecondTicks = (TimeSpan.TicksPerSecond * halfCycles)/(2 * (int)configuration.Frequency);
            }

            // The seconds count is measured from the configuration date, so changing that date
            // moves every decoded timestamp.
            return configuration.ConfigurationDate.AddTicks(TimeSpan.TicksPerSecond * seconds + subSecondTicks);
        }

        /// <summary>
        /// Reinitialises a Trend record from a Provo raw record having the current date from a start time in the new time specified in the new device configuration.
        /// </summary>
        /// <remarks>
        /// This is not perfect, but in the absence of the physical device, the best I can do :-(
        /// There are two logic gaps shifting between time zones, and reinitialising the device configuration so the configuration date is the same make shifting between time zones possible.
        /// </remarks>
        /// <param name="rawRecord"></param>
        /// <param name="newDate"></param>
        public static void ReinitialiseTrendWithNewDate(ProvoGraphRawRecord rawRecord, ProvoGraphConfiguration configuration, DateTime newDate)
        {
            // Writes the same layout that DecodeDate reads. Seconds go in the low 12 bits of the
            // first value and the next 12 bits of the second. The top 4 bits go in bits 8 to 11 of
            // the third value, and half cycles go in its low 8 bits.
            int[] newDateBytes = new int[3];

            TimeSpan difference = (newDate - configuration.ConfigurationDate);
            long seconds = difference.Ticks / TimeSpan.TicksPerSecond;
            // Half cycles past the whole second. At 50 Hz, 0.3 s gives 3,000,000 / 100,000 = 30.
            // HalfCyclePeriod must be non-zero.
            long remainder = ((difference.Ticks % TimeSpan.TicksPerSecond) / configuration.HalfCyclePeriod.Ticks);

            newDateBytes[0] = (int)(seconds & 0x00FFF);
            newDateBytes[1] = (int)((seconds & 0x0FFF000) >> 12);
            newDateBytes[2] = (int)((seconds & 0x0F000000) >> 16);
            newDateBytes[2] = newDateBytes[2] | ((int)remainder & 0x000FF);

            // New data replaces the old.
            rawRecord.Data = new List<int>(newDateBytes);
        }

        /// <summary>
        /// Decodes a 'raw' system record from a specific virtual recorder into a ProvoGraphMainsFailEvent record.
        /// </summary>
        /// <param name="rawRecord">Raw system record</param>
        /// <param name="configuration">Device configuration</param>
        /// <returns>Mains Fail Event record, or null if this can't be decoded.</returns>
        private static ProvoGraphMainsFailEvent DecodeRawRecord_MainsFailEvent(ProvoGraphRawRecord rawRecord, ProvoGraphConfiguration configuration)
        {
            // Layout is 3 values for the start date, 1 flag, and 3 values for the end date.
            if (rawRecord.Data.Count != 7)
            {
                return null;
            }

            ProvoGraphMainsFailEvent mainsFailEvent = new ProvoGraphMainsFailEvent();

            // START: 7-byte date for when power Mains Fail occurred.
            mainsFailEvent.StartTimestamp = DecodeDate(rawRecord, 0, configuration);

            // SHUTDOWN: Whether we managed to save the record.
            switch (rawRecord.Data[3])
            {
                // Flag values other than 0, 1 and 2 still return an event, with PrematureShutdown
                // left at its default.
                case 0:
                    mainsFailEvent.PrematureShutdown = true;
                    break;
                case 1:
                    mainsFailEvent.PrematureShutdown = false;
                    break;
                case 2:
                    // This means not Mains Fail!
                    return null;
            }

            // END: 7-byte date for when the device powered up again!
            mainsFailEvent.EndTimestamp = DecodeDate(rawRecord, 4, configuration);

            return mainsFailEvent;
        }

        /// <summary>
        /// Decodes a 'raw' system record from a specific virtual recorder into a Clock Sync Event.
        /// </summary>
        /// <param name="rawRecord">Raw system record</param>
        /// <param name="configuration">Device Configuration</param>
        /// <returns>Clock Sync Event, or null if this couldn't be decoded.</returns>
        private static ProvoGraphClockSyncEvent DecodeRawRecord_ClockSyncEvent(ProvoGraphRawRecord rawRecord, ProvoGraphConfiguration configuration)
        {
            if (rawRecord.Data.Count != 7)
            {
                return null;
            }

            ProvoGraphClockSyncEvent clockSyncEvent = new ProvoGraphClockSyncEvent();

            // START: 7-byte date for when Clock Sync occurred.
            clockSyncEvent.Timestamp = DecodeDate(rawRecord, 0, configuration);

            // ADJUSTMENT: Check this is a Clock Sync Event
            if (rawRecord.Data[3] != 2)
            {
                // Only flag 2 marks a clock sync. This is the value the mains fail decoder
                // rejects.
                return null;
            }

            // ADJUSTMENT: Amount device clock was adjusted by
            long offset = DecodeLong(rawRecord, 4);
            // The offset is in whole seconds and is truncated to int.
            clockSyncEvent.AdjustmentPeriod = new TimeSpan(0, 0, (int)offset);

            return clockSyncEvent;
        }

        /// <summary>
        /// Decodes a 'raw' record from a specific DipSurge virtual recorder into a ProvoGraphDipSurgeEvent record.
        /// </summary>
        /// <param name="rawRecord">Raw DipSurge record</param>
        /// <param name="calibration">Device calibration data</param>
        /// <param name="configuration">Device configuration</param>
        /// <returns>DipSurge event record, or null if this can&#39;t be decoded.</returns>
        private static ProvoGraphDipSurgeEvent DecodeRawRecord_DipSurgeEvent(ProvoGraphRawRecord rawRecord,
                                                                             ProvoGraphCalibration calibration,
                                                                             ProvoGraphConfiguration configuration)
        {
            // Needs 3 start date values, then pre, min, max and duration, then 3 end date values.
            if (rawRecord.Data.Count < 10)
            {
                return null;
            }

            ProvoGraphDipSurgeEvent dipSurge = new ProvoGraphDipSurgeEvent();

            dipSurge.Channel = (Channel)rawRecord.VirtualRecorder;

            // We save the timestamp of when a Dip/Surge happened, not when it was recorded which happens later.

            // START: 7-byte date for when Dip Surge occurred
            dipSurge.StartTimestamp = DecodeDate(rawRecord, 0, configuration);
            // The pre-event sample is taken as one half cycle before the start.
            dipSurge.PreTimestamp = dipSurge.StartTimestamp - configuration.HalfCyclePeriod;

            // PRE RMS: Pre-Dip/Surge RMS
            dipSurge.VRmsPre = calibration.AdcToVoltage(dipSurge.Channel, rawRecord.Data[3]) * configuration.VTRatio;
            dipSurge.VRmsPrePctDeclared = ((100 * dipSurge.VRmsPre) / configuration.DeclaredVoltage);

            // MIN RMS: RMS lowest sample during Dip or Surge
            dipSurge.VRmsMin = calibration.AdcToVoltage(dipSurge.Channel, rawRecord.Data[4]) * configuration.VTRatio;

            // MAX RMS: RMS highest sample during Dip or Surge
            dipSurge.VRmsMax = calibration.AdcToVoltage(dipSurge.Channel, rawRecord.Data[5]) * configuration.VTRatio;

            // Calculate whether we had a Dip or Surge.
            double dipThreshold = (configuration.DipSurgeLowerThresholdPctDeclaredVoltage * configuration.DeclaredVoltage) / 100.0;
            // The two checks are independent, so an event can be both a dip and a surge, or
            // neither.
            if (dipSurge.VRmsMin < dipThreshold)
            {
                dipSurge.IsDipEvent = true;
            }

            double surgeThreshold = (configuration.DipSurgeUpperThresholdPctDeclaredVoltage * configuration.DeclaredVoltage) / 100.0;
            if (dipSurge.VRmsMax > surgeThreshold)
            {
                dipSurge.IsSurgeEvent = true;
            }

            // DURATION (n Half Cycle means that the event was nT/2 long)
            int halfCyclesDuration = rawRecord.Data[6];
            dipSurge.Duration = new TimeSpan(configuration.HalfCyclePeriod.Ticks * halfCyclesDuration);

            // END: 7-byte record of when Dip Surge ended! (Start plus Duration?)
            dipSurge.EndTimestamp = DecodeDate(rawRecord, 7, configuration);

            // NOTE: There seems to be a bug in the Provo.  Occasionally the Start timestamp and End timestamp extends past to next year, causing the event to be out of sequence.
            dipSurge.Duration = dipSurge.EndTimestamp - dipSurge.StartTimestamp;

            // A reversed event is marked complete and discarded. The caller then sets the record
            // as not decoded.
            if (dipSurge.EndTimestamp < dipSurge.StartTimestamp)
            {
                rawRecord.IsComplete = true;
                return null;
            }

            return dipSurge;
        }

        /// <summary>
        /// Decodes a 'raw' record from the Trend virtual recorder into a 10-minute trend record.
        /// </summary>
        /// <remarks>
        /// This deals with both 10-minute and Half Cycle Trend raw records.
        /// </remarks>
        /// <param name="rawRecord">Raw Trend record</param>
        /// <param name="calibration">Device calibration data</param>
        /// <param name="configuration">Device configuration</param>
        /// <returns>List of Trend records, or null if this can&#39;t be decoded.</returns>
        private static List<ProvoGraphTrend> DecodeRawRecord_Trend(ProvoGraphRawRecord rawRecord,
                                                                   ProvoGraphCalibration calibration,
                                                                   ProvoGraphConfiguration configuration)
        {
            // The decoders return null for a short record, so the caller leaves it undecoded.
            if (rawRecord.Data.Count < 6)
            {
                return null; // Minimum is timestamp (3 bytes), one second sample (3 bytes))
            }

            List<ProvoGraphTrend> trends = new List<ProvoGraphTrend>();

            // Decode trend period
            TimeSpan trendPeriod = rawRecord.VirtualRecorder == ProvoGraphVirtualRecorder.Trend ?
                                        configuration.TrendPeriod : configuration.HalfCyclePeriod;

            // Decode start date of trend
            DateTime startTimestamp = DecodeDate(rawRecord, 0, configuration);

            // The Trend recorder uses the configured number of values per sample. Any other
            // recorder, such as DetailTrend, uses 3 voltages per half cycle and has no unbalance
            // byte.
            int memLoc = rawRecord.VirtualRecorder == ProvoGraphVirtualRecorder.Trend ?
                                    configuration.NoTrendMemoryLocations : 0x03;

            // Integer division drops a trailing partial sample. For example, 15 values with 4 per
            // sample gives 3 trends, and 3 values are left unread.
            int noTrends = (rawRecord.Data.Count - 3) / memLoc;

            int idx = 3; // Byte 3 is first sample.
            for (int t = 0; t < noTrends; t++)
            {
                ProvoGraphTrend trend = new ProvoGraphTrend();
                trend.Timestamp = startTimestamp.AddTicks(trendPeriod.Ticks * t);
                if (trendPeriod.Equals(TenMinRoundingInterval))
                {
                    trend.Timestamp = Round(trend.Timestamp, TenMinRoundingInterval); // Rounds to nearest 10 so lines up with wall-clock.
                }

                trend.TrendPeriod = trendPeriod;

                // Decode 3 bytes <I1,I2,I3> of trend recording for each channel 1,2,3
                for (int i = 0; i < 3; i++)
                {
                    // Convert code to VRMS/Volts.
                    trend.VRms[i] = calibration.AdcToVoltage((Channel)i, rawRecord.Data[idx]) * configuration.VTRatio;
                    trend.VRmsPctDeclared[i] = (100 * trend.VRms[i]) / configuration.DeclaredVoltage;

                    // A reading of exactly 100% gives zero for both under and over.
                    if (trend.VRmsPctDeclared[i] < 100)
                    {
                        trend.VRmsUnder[i] = 100 - trend.VRmsPctDeclared[i];
                        trend.VRmsOver[i] = 0;
                    }
                    else
                    {
                        trend.VRmsUnder[i] = 0;
                        trend.VRmsOver[i] = trend.VRmsPctDeclared[i] - 100;
                    }

                    idx++;
                }

                if (memLoc >= 4)
                {
                    // Decode <J> byte, as a voltage unbalance percentage.
                    trend.VUnbalance = (Double)rawRecord.Data[idx] / 10;
                    idx++;
                }
                else
                {
                    // With no unbalance byte, unbalance is estimated from the three voltages and
                    // the topology.
                    trend.VUnbalance = ProvoGraphRealTimeDataCodec.EstimateUnbalance(configuration.Topology, trend.VRms);
                }

                trends.Add(trend);
            }

            // In the rare event that the Provo lost its configuration, we means it sometimes misses the SS30/Save
            // commands and keeps recording 10-minute trend data onto the end of an uncompleted Trend record.
            // Thus, we have more than one set of trends for a Trend record.
            if (!rawRecord.IsComplete)
            {
                DateTime lastTimestamp = startTimestamp.AddTicks(trendPeriod.Ticks * noTrends);
                ReinitialiseTrendWithNewDate(rawRecord, configuration, lastTimestamp);
            }

            return trends;
        }

        /// <summary>
        /// Decodes a 'raw' DetailedTrend record with 3 bytes (<I1,I2,I3>) per HalfCycle into a Timed Event record.
        /// </summary>
        /// <param name="rawRecord">Raw DetailedTrend record</param>
        /// <param name="calibration">Device calibration data</param>
        /// <param name="configuration">Device configuration</param>
        /// <returns>Detailed Trend record, or null if this can&#39;t be decoded.</returns>
        private static ProvoGraphTimedEvent DecodeRawRecord_DetailedTrend(ProvoGraphRawRecord rawRecord,
                                                                          ProvoGraphCalibration calibration,
                                                                          ProvoGraphConfiguration configuration)
        {
            List<ProvoGraphTrend> trends = DecodeRawRecord_Trend(rawRecord, calibration, configuration);
            // A record with fewer than 6 values, or with too few values for one whole sample,
            // gives no timed event.
            if (trends == null || trends.Count == 0)
            {
                return null;
            }

            ProvoGraphTimedEvent timedEvent = new ProvoGraphTimedEvent(trends.Count);
            timedEvent.StartTimestamp = trends[0].Timestamp;
            // The end is the start of the last sample, so one sample gives a zero duration.
            timedEvent.EndTimestamp = trends[trends.Count - 1].Timestamp;
            timedEvent.Duration = timedEvent.EndTimestamp - timedEvent.StartTimestamp;
            timedEvent.VoltageProfilePeriod = configuration.HalfCyclePeriod;
            timedEvent.VoltageProfiles = trends.ToArray();

            return timedEvent;
        }
    }
}
