/*
 * Holds one disturbance event read from PQDIF data: its trigger times, category GUID, per-channel
 * trigger flags and thresholds, and the waveforms and cycle and block trends attached to it.
 * GetMonitorFromCategory turns the category and the single triggered channel found by GetChannel
 * into a Monitors value. GetMagnitude picks the minimum or maximum magnitude by category, and
 * TimestampMin and TimestampMax widen the event bounds to cover all attached data.
 * GetDigitalIOEvents splits one digital I/O event into one record per changed channel bit. It
 * reuses this instance for the first record and clones it for the rest. The Monitor field is read
 * by GetNominal, the quantity properties and PopulateChannelInstanceModule, and nothing in this
 * class assigns it, so callers must set it before using them.
 */
using Osprey.Common.DataContracts;
using PQDif.Logical;
using PQDif.Physical;
using PQDif.Tag;
using PQDif.Util;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using AllOptions = PQDif.Tag.PQDifTagOptions.AllOptions;

namespace PQDif.Data
{
    public class PQDifEventRecord
    {
        /// <summary>
        /// Event trigger bounds. EndTimestamp may be left at default(DateTime); TimestampMax then
        /// falls back to StartTimestamp.
        /// </summary>
        public DateTime StartTimestamp;
        public DateTime EndTimestamp;
        public PQDifGuid Category; //Category
        public string TriggerType = "";
        public TimeSpan Duration;
        public DateTime EffectiveFrom;
        public string Name;
        /// <summary>
        /// Per-channel flags and thresholds, four slots by default. GetChannel reads index 0–3 as
        /// channels 1–4. GetDigitalIOEvents replaces ChannelTriggers with an array sized to the
        /// instrument's I/O channel count. The threshold arrays are shared between a record and its
        /// GetClone copies.
        /// </summary>
        public bool[] ChannelTriggers = new bool[4];
        public double?[] UpperThreshold = new double?[4];
        public double?[] LowerThreshold = new double?[4];
        /// <summary>
        /// Offsets around the start and end timestamps, used by the derived
        /// PreStart/PostStart/PreEnd/PostEnd timestamp properties below.
        /// </summary>
        public TimeSpan PreStart;
        public TimeSpan PostStart;
        public TimeSpan PreEnd;
        public TimeSpan PostEnd;

        /// <summary>
        /// Extreme magnitudes of the event. GetMagnitude decides which one is reported, based on
        /// Category.
        /// </summary>
        public double? MaxMagnitude { get; set; }
        public double? MinMagnitude { get; set; }

        /// <summary>
        /// With StartTimestamp 10:00:00.500 and PreStart 0.2 s, PreStartTimestamp is 10:00:00.300
        /// and PostStart is added the same way. A negative offset moves the result the other way.
        /// </summary>
        public DateTime PreStartTimestamp => StartTimestamp - PreStart;
        public DateTime PostStartTimestamp => StartTimestamp + PostStart;
        public DateTime PreEndTimestamp => EndTimestamp - PreEnd;
        public DateTime PostEndTimestamp => EndTimestamp + PostEnd;

        /// <summary>
        /// Keyed by each waveform's StartTimestamp. AddWaveform keeps the first waveform seen for a
        /// given start time.
        /// </summary>
        public Dictionary<DateTime, PQDifWaveform> Waveforms = new Dictionary<DateTime, PQDifWaveform>();
        public PQDifTrend CycleTrend = new PQDifTrend();
        public PQDifTrend BlockTrend = new PQDifTrend();

        /// <summary>
        /// Read by GetNominal, TagQuantityMeasuredID, GetMonitorQuantityUnitsId and
        /// PopulateChannelInstanceModule. GetMonitorFromCategory only returns a value and does not
        /// store it here.
        /// </summary>
        public Monitors Monitor;

        public bool HasData
        {
            get
            {
                // True as soon as any waveform, cycle trend record or block trend record is
                // attached. The event timestamps alone do not count.
                return (Waveforms.Count > 0 || CycleTrend.TrendRecords.Count > 0 || BlockTrend.TrendRecords.Count > 0);
            }
        }

        public DateTime TimestampMin
        {
            get
            {
                // Starts from StartTimestamp and moves earlier if any attached waveform or trend
                // begins before it. Data that begins after the trigger never moves the result
                // later.
                DateTime value = StartTimestamp;

                foreach (PQDifWaveform waveform in Waveforms.Values)
                {
                    if (waveform.StartTimestamp < value)
                        value = waveform.StartTimestamp;
                }

                // The trend's TimestampMin is only read when the trend has records, so .Value is
                // not taken on an empty trend.
                if (CycleTrend.TrendRecords.Count > 0)
                {
                    DateTime cTrendStart = CycleTrend.TimestampMin.Value;
                    if (cTrendStart < value)
                        value = cTrendStart;
                }

                if (BlockTrend.TrendRecords.Count > 0)
                {
                    DateTime bTrendStart = BlockTrend.TimestampMin.Value;
                    if (bTrendStart < value)
                        value = bTrendStart;
                }


                return value;
            }
        }

        public DateTime TimestampMax
        {
            get
            {
                DateTime value = EndTimestamp;
                // Zero ticks means EndTimestamp was never set. Start is then used as the baseline,
                // so an unset end does not pull the maximum back to year 1.
                if (value.Ticks == 0)
                    value = StartTimestamp;

                foreach (PQDifWaveform waveform in Waveforms.Values)
                {
                    if (waveform.EndTimestamp > value)
                        value = waveform.EndTimestamp;
                }

                // Same guard as in TimestampMin: the trend maximum is only read when records
                // exist.
                if (CycleTrend.TrendRecords.Count > 0)
                {
                    DateTime cTrendEnd = CycleTrend.TimestampMax.Value;
                    if (cTrendEnd > value)
                        value = cTrendEnd;
                }

                if (BlockTrend.TrendRecords.Count > 0)
                {
                    DateTime bTrendEnd = BlockTrend.TimestampMax.Value;
                    if (bTrendEnd > value)
                        value = bTrendEnd;
                }

                return value;
            }
        }

        /// <summary>
        /// Gets a clone copy of the event record, without any resource data.
        /// </summary>
        /// <returns>A copy got the event instance.</returns>
        public PQDifEventRecord GetClone()
        {
            // MemberwiseClone is shallow. Scalar fields are copied, but the ChannelTriggers and
            // threshold arrays still refer to the original's arrays. Only the waveform and trend
            // containers are replaced below with new empty ones.
            PQDifEventRecord instance = (PQDifEventRecord)this.MemberwiseClone();
            instance.CycleTrend = new PQDifTrend();
            instance.Waveforms = new Dictionary<DateTime, PQDifWaveform>();
            instance.BlockTrend = new PQDifTrend();

            return instance;
        }

        /// <summary>
        /// Gets monitor type based on the category GUID. Unknown disturbance goes to Unknown.
        /// </summary>
        /// <returns>An OSPREY monitor type.</returns>
        public Monitors GetMonitorFromCategory()
        {
            // Null when zero channels or more than one channel are flagged. In the per-channel
            // branches that null makes the lifted addition null, and GetValueOrDefault then yields
            // default(Monitors), the enum's zero value.
            int? chan = GetChannel();

            if (Category == AllOptions.TagDisturbanceCategoryIDOptions.ID_DISTURB_1159_HIGH_TO_LOW_INPUT)
                return Monitors.DigitalIoMonitor;
            if (Category == AllOptions.TagDisturbanceCategoryIDOptions.ID_DISTURB_1159_IMBALANCE)
                return Monitors.BlockVUnbalance;

            if (Category == AllOptions.TagDisturbanceCategoryIDOptions.ID_DISTURB_1159_INRUSH_CURRENT)
            {
                // Lifted int? arithmetic: with channel index 1 this returns the Monitors value
                // with underlying value 21 + 1 = 22. With no single channel it returns
                // default(Monitors).
                return ((Monitors?)((21) + chan)).GetValueOrDefault();
            }

            if (Category == AllOptions.TagDisturbanceCategoryIDOptions.ID_DISTURB_1159_LONGDUR ||
                Category == AllOptions.TagDisturbanceCategoryIDOptions.ID_DISTURB_1159_LONGDUR_INTERRUPT ||
                Category == AllOptions.TagDisturbanceCategoryIDOptions.ID_DISTURB_1159_LONGDUR_SAG  ||
                Category == AllOptions.TagDisturbanceCategoryIDOptions.ID_DISTURB_1159_LONGDUR_SWELL ||
                Category == AllOptions.TagDisturbanceCategoryIDOptions.ID_DISTURB_1159_SHORTDUR_INSTANT ||
                Category == AllOptions.TagDisturbanceCategoryIDOptions.ID_DISTURB_1159_SHORTDUR_INSTANT_SAG ||
                Category == AllOptions.TagDisturbanceCategoryIDOptions.ID_DISTURB_1159_SHORTDUR_INSTANT_SWELL ||
                Category == AllOptions.TagDisturbanceCategoryIDOptions.ID_DISTURB_1159_SHORTDUR_MOMENT ||
                Category == AllOptions.TagDisturbanceCategoryIDOptions.ID_DISTURB_1159_SHORTDUR_MOMENT_INTERRUPT ||
                Category == AllOptions.TagDisturbanceCategoryIDOptions.ID_DISTURB_1159_SHORTDUR_MOMENT_SAG ||
                Category == AllOptions.TagDisturbanceCategoryIDOptions.ID_DISTURB_1159_SHORTDUR_MOMENT_SWELL ||
                Category == AllOptions.TagDisturbanceCategoryIDOptions.ID_DISTURB_1159_SHORTDUR_TEMP ||
                Category == AllOptions.TagDisturbanceCategoryIDOptions.ID_DISTURB_1159_SHORTDUR_TEMP_INTERRUPT ||
                Category == AllOptions.TagDisturbanceCategoryIDOptions.ID_DISTURB_1159_SHORTDUR_TEMP_SAG ||
                Category == AllOptions.TagDisturbanceCategoryIDOptions.ID_DISTURB_1159_SHORTDUR_TEMP_SWELL)
            {
                // Voltage sag, swell and interrupt categories map the first four channel indexes
                // to per-channel voltage monitors. A missing channel, or an index of 4 or above,
                // falls back to the three-phase monitor.
                if (chan == null)
                    return Monitors.ThreePhaseVolt;
                if (chan == 0)
                    return Monitors.Channel1Volt;
                if (chan == 1)
                    return Monitors.Channel2Volt;
                if (chan == 2)
                    return Monitors.Channel3Volt;
                if (chan == 3)
                    return Monitors.Channel4Volt;

                return Monitors.ThreePhaseVolt;
            }

            if (Category == AllOptions.TagDisturbanceCategoryIDOptions.ID_DISTURB_1159_LOW_TO_HIGH_INPUT)
                return Monitors.DigitalIoMonitor;
            if (Category == AllOptions.TagDisturbanceCategoryIDOptions.ID_DISTURB_1159_MEMORY_FULL)
                return Monitors.MemoryFull;
            if (Category == AllOptions.TagDisturbanceCategoryIDOptions.ID_DISTURB_1159_NONE)
                return Monitors.Unknown;
            if (Category == AllOptions.TagDisturbanceCategoryIDOptions.ID_DISTURB_1159_POWERFREQVARIATION)
                return Monitors.BlockFrequency;
            if (Category == AllOptions.TagDisturbanceCategoryIDOptions.ID_DISTURB_1159_TIME_NO_SYNC)
                return Monitors.TimeSyncLost;
            if (Category == AllOptions.TagDisturbanceCategoryIDOptions.ID_DISTURB_1159_TRANSIENT)
            {
                // Transient, impulsive and waveform distortion categories below follow the same
                // pattern as inrush: a fixed base plus the single triggered channel index.
                return ((Monitors?)((42) + chan)).GetValueOrDefault();
            }
            if (Category == AllOptions.TagDisturbanceCategoryIDOptions.ID_DISTURB_1159_TRANSIENT_IMPULSIVE)
            {
                return ((Monitors?)((38) + chan)).GetValueOrDefault();
            }
            if (Category == AllOptions.TagDisturbanceCategoryIDOptions.ID_DISTURB_1159_TRANSIENT_IMPULSIVE_MICRO)
            {
                return ((Monitors?)((38) + chan)).GetValueOrDefault();
            }
            if (Category == AllOptions.TagDisturbanceCategoryIDOptions.ID_DISTURB_1159_TRANSIENT_IMPULSIVE_MILLI)
            {
                return ((Monitors?)((38) + chan)).GetValueOrDefault();
            }
            if (Category == AllOptions.TagDisturbanceCategoryIDOptions.ID_DISTURB_1159_TRANSIENT_IMPULSIVE_NANO)
            {
                return ((Monitors?)((38) + chan)).GetValueOrDefault();
            }
            if (Category == AllOptions.TagDisturbanceCategoryIDOptions.ID_DISTURB_1159_TRANSIENT_OSCILLATORY)
                return Monitors.BlockFrequency;
            if (Category == AllOptions.TagDisturbanceCategoryIDOptions.ID_DISTURB_1159_TRANSIENT_OSCILLATORY_HIGHFREQ)
                return Monitors.BlockFrequency;
            if (Category == AllOptions.TagDisturbanceCategoryIDOptions.ID_DISTURB_1159_TRANSIENT_OSCILLATORY_LOWFREQ)
                return Monitors.BlockFrequency;
            if (Category == AllOptions.TagDisturbanceCategoryIDOptions.ID_DISTURB_1159_TRANSIENT_OSCILLATORY_MEDFREQ)
                return Monitors.BlockFrequency;
            if (Category == AllOptions.TagDisturbanceCategoryIDOptions.ID_DISTURB_1159_SHORTDUR)
                return Monitors.CurrentExceedance4;
            if (Category == AllOptions.TagDisturbanceCategoryIDOptions.ID_DISTURB_1159_VOLTAGE_ANOMALY)
                return Monitors.VoltageAnomaly;
            if (Category == AllOptions.TagDisturbanceCategoryIDOptions.ID_DISTURB_1159_WAVEDISTORT)
            {
                return ((Monitors?)((33) + chan)).GetValueOrDefault();
            }
            if (Category == AllOptions.TagDisturbanceCategoryIDOptions.ID_DISTURB_1159_WAVEDISTORT_DCOFFSET)
            {
                return ((Monitors?)((33) + chan)).GetValueOrDefault();
            }
            if (Category == AllOptions.TagDisturbanceCategoryIDOptions.ID_DISTURB_1159_WAVEDISTORT_HARMONIC)
                return Monitors.VPctDeclBlockHarmMonitor;
            if (Category == AllOptions.TagDisturbanceCategoryIDOptions.ID_DISTURB_1159_WAVEDISTORT_INTERHARMONIC)
                return Monitors.VPctDeclBlockHarmMonitor;
            if (Category == AllOptions.TagDisturbanceCategoryIDOptions.ID_DISTURB_1159_WAVEDISTORT_NOISE)
                return Monitors.TrendVThd1;
            if (Category == AllOptions.TagDisturbanceCategoryIDOptions.ID_DISTURB_1159_WAVEDISTORT_NOTCHING)
                return Monitors.TrendVThd1;

            // Any category not matched above maps to Unknown. This includes a null Category.
            return Monitors.Unknown;
        }

        /// <summary>
        /// Adds PQDIF waveform to the Event's waveform record, if exists.
        /// </summary>
        public void AddWaveform(PQDifWaveform pqdifWaveform)
        {
            if (pqdifWaveform == null)
                return;

            // A waveform whose start time is already a key is silently ignored, and the first one
            // added stays.
            if (!Waveforms.ContainsKey(pqdifWaveform.StartTimestamp))
                Waveforms.Add(pqdifWaveform.StartTimestamp, pqdifWaveform);
        }

        public double? GetMagnitude(decimal? supplyFrequency = null)
        {
            // Sags and interrupts report the minimum magnitude.
            if (
                (Category == AllOptions.TagDisturbanceCategoryIDOptions.ID_DISTURB_1159_LONGDUR_SAG) ||
                (Category == AllOptions.TagDisturbanceCategoryIDOptions.ID_DISTURB_1159_SHORTDUR_INSTANT_SAG) ||
                (Category == AllOptions.TagDisturbanceCategoryIDOptions.ID_DISTURB_1159_SHORTDUR_MOMENT_SAG) ||
                (Category == AllOptions.TagDisturbanceCategoryIDOptions.ID_DISTURB_1159_SHORTDUR_TEMP_SAG) ||
                (Category == AllOptions.TagDisturbanceCategoryIDOptions.ID_DISTURB_1159_LONGDUR_INTERRUPT) ||
                (Category == AllOptions.TagDisturbanceCategoryIDOptions.ID_DISTURB_1159_SHORTDUR_MOMENT_INTERRUPT) ||
                (Category == AllOptions.TagDisturbanceCategoryIDOptions.ID_DISTURB_1159_SHORTDUR_TEMP_INTERRUPT)
                )
            {
                return MinMagnitude;
            }
            else if (
                (Category == AllOptions.TagDisturbanceCategoryIDOptions.ID_DISTURB_1159_LONGDUR_SWELL) ||
                (Category == AllOptions.TagDisturbanceCategoryIDOptions.ID_DISTURB_1159_SHORTDUR_INSTANT_SWELL) ||
                (Category == AllOptions.TagDisturbanceCategoryIDOptions.ID_DISTURB_1159_SHORTDUR_MOMENT_SWELL) ||
                (Category == AllOptions.TagDisturbanceCategoryIDOptions.ID_DISTURB_1159_SHORTDUR_TEMP_SWELL) ||
                (Category == AllOptions.TagDisturbanceCategoryIDOptions.ID_DISTURB_1159_INRUSH_CURRENT) ||
                (Category == AllOptions.TagDisturbanceCategoryIDOptions.ID_DISTURB_1159_IMBALANCE) ||
                (Category == AllOptions.TagDisturbanceCategoryIDOptions.ID_DISTURB_1159_WAVEDISTORT) ||
                (Category == AllOptions.TagDisturbanceCategoryIDOptions.ID_DISTURB_1159_WAVEDISTORT_DCOFFSET) ||
                (Category == AllOptions.TagDisturbanceCategoryIDOptions.ID_DISTURB_1159_WAVEDISTORT_HARMONIC) ||
                (Category == AllOptions.TagDisturbanceCategoryIDOptions.ID_DISTURB_1159_WAVEDISTORT_INTERHARMONIC) ||
                (Category == AllOptions.TagDisturbanceCategoryIDOptions.ID_DISTURB_1159_WAVEDISTORT_NOISE) ||
                (Category == AllOptions.TagDisturbanceCategoryIDOptions.ID_DISTURB_1159_WAVEDISTORT_NOTCHING)
                )
            {
                return MaxMagnitude;
            }
            else if (supplyFrequency != null)
            {
                // Frequency-type categories report whichever extreme lies farther from the supply
                // frequency. Without a supplyFrequency they fall through to the final MaxMagnitude
                // return.
                if ((Category == AllOptions.TagDisturbanceCategoryIDOptions.ID_DISTURB_1159_POWERFREQVARIATION) ||
                    (Category == AllOptions.TagDisturbanceCategoryIDOptions.ID_DISTURB_1159_TRANSIENT_OSCILLATORY_HIGHFREQ) ||
                    (Category == AllOptions.TagDisturbanceCategoryIDOptions.ID_DISTURB_1159_TRANSIENT_OSCILLATORY_MEDFREQ) ||
                    (Category == AllOptions.TagDisturbanceCategoryIDOptions.ID_DISTURB_1159_TRANSIENT_OSCILLATORY_LOWFREQ)
                    )
                {
                    // Example: supply 50, MinMagnitude 49.2 and MaxMagnitude 50.3 give diffMin 0.8
                    // and diffMax 0.3, so 49.2 is returned. If either magnitude is null, the
                    // lifted comparison is false and MaxMagnitude is returned.
                    double? diffMin = (double)supplyFrequency - MinMagnitude;
                    double? diffMax = MaxMagnitude - (double)supplyFrequency;
                    return (diffMin > diffMax) ? MinMagnitude : MaxMagnitude;
                }
            }

            // Status-type categories carry no measured magnitude, so each one returns a fixed code
            // instead.
            if (Category == AllOptions.TagDisturbanceCategoryIDOptions.ID_DISTURB_1159_TIME_NO_SYNC)
                return 1;
            if (Category == AllOptions.TagDisturbanceCategoryIDOptions.ID_DISTURB_1159_MEMORY_FULL)
                return 2;
            if (Category == AllOptions.TagDisturbanceCategoryIDOptions.ID_DISTURB_1159_VOLTAGE_ANOMALY)
                return 3;

            // Any other category, including plain oscillatory transients, reports the maximum
            // magnitude.
            return MaxMagnitude;
        }

        public double? GetNominal(PQDifMeterPointRecord pqdMeterPoint)
        {
            // The result depends on the Monitor field, so it is only meaningful after Monitor has
            // been assigned.
            return PQDifUtil.GetMonitorNominal(Monitor, pqdMeterPoint);
        }

        /// <summary>
        /// Derived from Monitor through PQDifUtil, as is the units property below.
        /// </summary>
        public AllOptions.TagQuantityMeasuredIDOption TagQuantityMeasuredID 
        {
            get 
            {
                return PQDifUtil.GetMonitorQuantityMeasuredID(Monitor);
            }
        }

        public AllOptions.TagQuantityUnitsIDOption GetMonitorQuantityUnitsId
        {
            get
            {
                return PQDifUtil.GetMonitorQuantityUnitsId(Monitor);
            }
        }

        /// <summary>
        /// Gets a verbose string listing of the record's properties and values
        /// </summary>
        public string ToStringVerbose(int level = 0)
        {
            // level indexes PQDifLogicalBase.MinusIndents and PlusIndents, and nested calls go up
            // to level + 2. Those arrays must have entries that deep, or the indexing throws.
            StringBuilder sb = new StringBuilder();

            // Timestamps are printed down to microseconds, so sub-millisecond ordering stays
            // visible.
            sb.AppendLine(string.Format(PQDifLogicalBase.MinusIndents[level] + "StartTimestamp     : {0}", StartTimestamp.ToString("yyyy-MM-dd HH:mm:ss.ffffff")));
            sb.AppendLine(string.Format(PQDifLogicalBase.MinusIndents[level] + "EndTimestamp       : {0}", EndTimestamp.ToString("yyyy-MM-dd HH:mm:ss.ffffff")));
            sb.AppendLine(string.Format(PQDifLogicalBase.MinusIndents[level] + "Category           : {0}", Category == null ? "" : Category.Name));
            sb.AppendLine(string.Format(PQDifLogicalBase.MinusIndents[level] + "TriggerType        : {0}", TriggerType));
            sb.AppendLine(string.Format(PQDifLogicalBase.MinusIndents[level] + "Duration           : {0}", Duration));
            sb.AppendLine(string.Format(PQDifLogicalBase.MinusIndents[level] + "EffectiveFrom      : {0}", EffectiveFrom.ToString("yyyy-MM-dd HH:mm:ss.ffffff")));
            sb.AppendLine(string.Format(PQDifLogicalBase.MinusIndents[level] + "Name               : {0}", Name));
            sb.AppendLine(string.Format(PQDifLogicalBase.MinusIndents[level] + "ChannelTriggers    : {0}", PQDifVectorElement.GetCSV(ChannelTriggers)));
            sb.AppendLine(string.Format(PQDifLogicalBase.MinusIndents[level] + "UpperThreshold     : {0}", PQDifVectorElement.GetCSV(UpperThreshold)));
            sb.AppendLine(string.Format(PQDifLogicalBase.MinusIndents[level] + "LowerThreshold     : {0}", PQDifVectorElement.GetCSV(LowerThreshold)));
            sb.AppendLine(string.Format(PQDifLogicalBase.MinusIndents[level] + "PreStart           : {0}", PreStart));
            sb.AppendLine(string.Format(PQDifLogicalBase.MinusIndents[level] + "PostStart          : {0}", PostStart));
            sb.AppendLine(string.Format(PQDifLogicalBase.MinusIndents[level] + "PreEnd             : {0}", PreEnd));
            sb.AppendLine(string.Format(PQDifLogicalBase.MinusIndents[level] + "PostEnd            : {0}", PostEnd));
            sb.AppendLine(string.Format(PQDifLogicalBase.MinusIndents[level] + "PreStartTimestamp  : {0}", PreStartTimestamp.ToString("yyyy-MM-dd HH:mm:ss.ffffff")));
            sb.AppendLine(string.Format(PQDifLogicalBase.MinusIndents[level] + "PostStartTimestamp : {0}", PostStartTimestamp.ToString("yyyy-MM-dd HH:mm:ss.ffffff")));
            sb.AppendLine(string.Format(PQDifLogicalBase.MinusIndents[level] + "PreEndTimestamp    : {0}", PreEndTimestamp.ToString("yyyy-MM-dd HH:mm:ss.ffffff")));
            sb.AppendLine(string.Format(PQDifLogicalBase.MinusIndents[level] + "PostEndTimestamp   : {0}", PostEndTimestamp.ToString("yyyy-MM-dd HH:mm:ss.ffffff")));
            sb.AppendLine(string.Format(PQDifLogicalBase.MinusIndents[level] + "TimestampMin       : {0}", TimestampMin.ToString("yyyy-MM-dd HH:mm:ss.ffffff")));
            sb.AppendLine(string.Format(PQDifLogicalBase.MinusIndents[level] + "TimestampMax       : {0}", TimestampMax.ToString("yyyy-MM-dd HH:mm:ss.ffffff")));

            sb.AppendLine(PQDifLogicalBase.PlusIndents[level] + "Waveforms:");
            int waveformCounter = 0;
            // Waveforms are listed in start-time order. The bracketed number is that position, not
            // the dictionary key.
            foreach (PQDifWaveform waveform in (from x in Waveforms.Values orderby x.StartTimestamp select x))
            {
                sb.AppendLine(string.Format(PQDifLogicalBase.PlusIndents[level + 1] + "Waveforms[{0}]", waveformCounter));
                sb.Append(waveform.ToStringVerbose(level + 2));
                waveformCounter++;
            }

            // Both trends are always printed, even when they hold no records.
            sb.AppendLine(PQDifLogicalBase.PlusIndents[level] + "CycleTrend:");
            sb.Append(CycleTrend.ToStringVerbose(level+1));

            sb.AppendLine(PQDifLogicalBase.PlusIndents[level] + "BlockTrend:");
            sb.Append(BlockTrend.ToStringVerbose(level + 1));


            return sb.ToString();
        }
        private int? GetChannel()
        {
            // Returns the trigger index only when exactly one flag is set. For example, {false,
            // false, true, false} gives 2. Zero flags, several flags or a null array give null.
            if (ChannelTriggers == null)
                return null;

            switch (ChannelTriggers.Where(x => x).Count())
            {
                case 0: return null;
                // FindIndex is safe here because the count above is exactly one, so it never
                // returns -1.
                case 1: return Array.FindIndex(ChannelTriggers, x => x);
                default: return null;
            }
        }

        public override string ToString()
        {
            return string.Format("Event: '{0}' @ {1} ({2})", Name, StartTimestamp.ToString("yyyy-MM-dd HH:mm:ss.ffffff"), Category != null ? Category.Name : "Unknown Category");
        }

        /// <summary>
        /// Expands an event record to multiple event records if it contains more than one digital input or output channels. Supports Vector II, Vector III, Transient Recorder, and Impedo duo IO channel configurations.
        /// </summary>
        /// <returns>List of PQDifEventRecords, where each record has been copied and channeled to the different IO event instances.</returns>
        public List<Data.PQDifEventRecord> GetDigitalIOEvents(PQDifMeterPointRecord meterPoint, int fromBitSet, int toBitSet)
        {
            List<Data.PQDifEventRecord> eventRecords = new();

            int inputCount;
            int outputCount;

            // The instrument type fixes the channel layout. Output channels occupy the low bits
            // 0..outputCount-1 and input channels the bits above them.
            if (meterPoint.InstrumentType == AllOptions.TagEquipmentIDOptions.ID_EQUIP_VECTOII ||
                meterPoint.InstrumentType == AllOptions.TagEquipmentIDOptions.ID_EQUIP_VECTOIII ||
                meterPoint.InstrumentType == AllOptions.TagEquipmentIDOptions.ID_EQUIP_TRANSIENTREC)
            {
                inputCount = 4;
                outputCount = 4;
            }
            else if (meterPoint.InstrumentType == AllOptions.TagEquipmentIDOptions.ID_EQUIP_IMPEDODUO)
            {
                inputCount = 0;
                outputCount = 6;
            }
            else
            {
                // Unsupported instruments yield an empty list and leave this record unchanged.
                return eventRecords;
            }

            // The first changed bit reuses this instance itself, so after the call this record
            // carries that channel's category, triggers and name.
            bool primary = true;

            int channelCount = inputCount + outputCount;
            // The name is captured before the loop because this.Name is overwritten on the first
            // match. Without the capture, later records would be named like "Event (Out 1) (In
            // 2)".
            string eventName = this.Name;

            for (int i = 0; i < channelCount; i++)
            {
                // Bits at or above channelCount are never tested. For example, with 8 channels,
                // fromBitSet 0x01 and toBitSet 0x10: bit 0 falls (high-to-low, output 1) and bit 4
                // rises (low-to-high, input 4 - 4 + 1 = 1).
                int testBit = (1 << i);
                bool fromBit = (fromBitSet & testBit) != 0;
                bool toBit = (toBitSet & testBit) != 0;

                // Only bits that changed between the two sets produce a record. Identical sets
                // return an empty list.
                if (fromBit != toBit)
                {
                    // Clones are taken from this after it has already been modified. Every field
                    // the loop cares about is overwritten, but the threshold arrays remain shared
                    // with this instance.
                    Data.PQDifEventRecord instance = primary ? this : this.GetClone();
                    // A bit that is set in toBitSet means the channel went from low to high.
                    // Otherwise it went from high to low.
                    instance.Category = toBit ? AllOptions.TagDisturbanceCategoryIDOptions.ID_DISTURB_1159_LOW_TO_HIGH_INPUT : AllOptions.TagDisturbanceCategoryIDOptions.ID_DISTURB_1159_HIGH_TO_LOW_INPUT;

                    // A fresh array per record with exactly one flag set, so GetChannel on the
                    // result returns i.
                    instance.ChannelTriggers = new bool[channelCount];
                    instance.ChannelTriggers[i] = true;

                    // Channel names are looked up with 1-based numbers: output i + 1, or input i -
                    // outputCount + 1.
                    string channelName = (i < outputCount) ? meterPoint.GetDigitalOutputChannelName(i + 1) : meterPoint.GetDigitalInputChannelName(i - outputCount + 1);
                    instance.Name = string.Format("{0} ({1})", eventName, channelName);

                    eventRecords.Add(instance);

                    primary = false;
                }

            }


            return eventRecords;
        }

        public void PopulateChannelInstanceModule(PQDifChannelInstanceRecord channelInstance)
        {
            // Only acts when Monitor is TimeSyncLost. The sync-loss source is taken from the first
            // lower threshold.
            if (Monitor == Monitors.TimeSyncLost)
            {
                if ((LowerThreshold is not null) && (LowerThreshold.Length > 0))
                {
                    // The value is truncated toward zero, so 2.7 selects case 2. A null value
                    // becomes 0, and any value other than 1 or 2 leaves channelInstance untouched.
                    switch ((int)LowerThreshold[0].GetValueOrDefault())
                    {
                        // Both the module name and the info code are set together, so the two stay
                        // consistent.
                        case 1:
                            channelInstance.TagChanTriggerModuleName = "NTP Sync Lost";
                            channelInstance.TagChanTriggerModuleInfo = 1;
                            break;
                        case 2:
                            channelInstance.TagChanTriggerModuleName = "GPS Sync Lost";
                            channelInstance.TagChanTriggerModuleInfo = 2;
                            break;
                    }
                }
            }
        }
    }


}
