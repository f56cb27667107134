/*
 * Holds one metering point's configuration and its captured data. That data is fixed ten-minute
 * and three-second trends with harmonic counterparts, trends keyed by other periods, and a list of
 * event records. The waveform, min/max and period properties rescan Events on every read and cache
 * nothing, so their cost grows with the event count. Digital channels share one 1-based numbering
 * in which outputs come first and inputs follow. GetDigitalIOChannelName and GetDigitalInputPhase
 * both apply that offset. ToStringVerbose renders one point, or a sequence of points, as an
 * indented text dump by delegating to each trend's and event's own ToStringVerbose.
 */
using Osprey.Common.DataContracts;
using PQDif.Logical;
using PQDif.Tag;
using PQDif.Util;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace PQDif.Data
{
    public class PQDifMeterPointRecord
    {
        public PQDifMeterPointRecord()
        {
        }

        /// <summary>
        /// Used by NominalVoltage to turn a line-to-line level into a per-phase value.
        /// </summary>
        public static readonly double SQRT3 = Math.Sqrt(3.0);

        // MeterMetaData
        public string MeterPointName;
        public MeterPointTopologyEnum Topology;
        public decimal Frequency;
        public decimal VoltageLevel;
        /// <summary>
        /// Nullable; a null value prints as empty text in the verbose dump.
        /// </summary>
        public decimal? RatedCurrent;
        public bool CurrentEnabled;
        public PQDifGuid InstrumentManufacturer;
        public PQDifGuid InstrumentType;
        public string InstrumentSerialNumber;
        public DateTime EffectiveFrom;
        /// <summary>
        /// One cycle's length scaled by 1.1: at a frequency of 50 it is 1.1 / 50 = 0.022. The cast
        /// truncates the frequency, so 59.94 is used as 59. Because the division is floating point,
        /// a zero frequency yields positive infinity rather than an exception.
        /// </summary>
        public double CycleMaxSamplePeriod => 1.1d / (int)Frequency;
        /// <summary>
        /// Star takes VoltageLevel as the per-phase value. Other topologies treat it as
        /// line-to-line and divide by √3, so 400 gives about 230.9.
        /// </summary>
        public double NominalVoltage => (Topology == MeterPointTopologyEnum.Star) ? (double)VoltageLevel : ((double)VoltageLevel / SQRT3);
        /// <summary>
        /// The output count is the offset that separates outputs from inputs in the combined
        /// channel numbering.
        /// </summary>
        public int NumDigitalInputChannels;
        public int NumDigitalOutputChannels;

        /// <summary>
        /// Indexed by channel minus one. Entries may be null and the lists may be shorter than the
        /// channel counts; in either case the name helpers fall back to a generated name.
        /// </summary>
        public List<string> DigitalInputNames = new List<string>();
        public List<string> DigitalOutputNames = new List<string>();

        /// <summary>
        /// True as soon as any event holds at least one waveform; false when Events is empty.
        /// </summary>
        public bool ContainsWaveform
        {
            get
            {
                foreach (PQDifEventRecord eventRecord in Events)
                    if (eventRecord.Waveforms.Count > 0)
                        return true;
                return false;
            }
        }

        /// <summary>
        /// Same scan as ContainsWaveform, but it checks each event's cycle trend records.
        /// </summary>
        public bool ContainsCycleTrend
        {
            get
            {
                foreach (PQDifEventRecord eventRecord in Events)
                    if (eventRecord.CycleTrend.TrendRecords.Count > 0)
                        return true;
                return false;
            }
        }

        public bool ContainsBlockTrend
        {
            get
            {
                foreach (PQDifEventRecord eventRecord in Events)
                    if (eventRecord.BlockTrend.TrendRecords.Count > 0)
                        return true;
                return false;
            }
        }

        /// <summary>
        /// True only if some event both has cycle trend records and has min/max enabled. An event
        /// whose cycle trend is empty is ignored even if its flag is set.
        /// </summary>
        public bool CycleTrendMinMaxEnabled
        {
            get
            {
                foreach (PQDifEventRecord eventRecord in Events)
                    if (eventRecord.CycleTrend.TrendRecords.Count > 0 && eventRecord.CycleTrend.MinMaxEnabled)
                        return true;
                return false;
            }
        }

        public bool BlockTrendMinMaxEnabled
        {
            get
            {
                foreach (PQDifEventRecord eventRecord in Events)
                    if (eventRecord.BlockTrend.TrendRecords.Count > 0 && eventRecord.BlockTrend.MinMaxEnabled)
                        return true;
                return false;
            }
        }

        /// <summary>
        /// Returns the period of the first event, in list order, whose cycle trend has records;
        /// later events are not consulted. With no such event the result is a zero TimeSpan.
        /// </summary>
        public TimeSpan CycleTrendPeriod
        {
            get
            {
                foreach (PQDifEventRecord eventRecord in Events)
                    if (eventRecord.CycleTrend.TrendRecords.Count > 0)
                        return eventRecord.CycleTrend.TrendPeriod;
                return new TimeSpan();
            }
        }

        /// <summary>
        /// Same rule as CycleTrendPeriod, applied to each event's block trend.
        /// </summary>
        public TimeSpan BlockTrendPeriod
        {
            get
            {
                foreach (PQDifEventRecord eventRecord in Events)
                    if (eventRecord.BlockTrend.TrendRecords.Count > 0)
                        return eventRecord.BlockTrend.TrendPeriod;
                return new TimeSpan();
            }
        }

        /// <summary>
        /// Channel is 1-based. If the list has at least channel entries, the entry at channel - 1
        /// is used unless it is null; otherwise a name is built from the number. With two names,
        /// channel 3 gets the generated name.
        /// </summary>
        public string GetDigitalOutputChannelName(int channel)
        {
            return DigitalOutputNames.Count >= channel ? (DigitalOutputNames[channel - 1] ?? "Digital Output Event N. " + channel.ToString()) : "Digital Output Event N. " + channel.ToString();
        }

        public string GetDigitalInputChannelName(int channel)
        {
            return DigitalInputNames.Count >= channel ? (DigitalInputNames[channel - 1] ?? "Digital Input Event N. " + channel.ToString()) : "Digital Input Event N. " + channel.ToString();
        }

        /// <summary>
        /// Numbers up to NumDigitalOutputChannels are outputs; larger ones are inputs renumbered
        /// from 1. With 4 outputs, channel 6 becomes input 2 and reads DigitalInputNames[1].
        /// </summary>
        public string GetDigitalIOChannelName(int channel)
        {
            if (channel <= NumDigitalOutputChannels)
                return GetDigitalOutputChannelName(channel);
            else
                return GetDigitalInputChannelName(channel - NumDigitalOutputChannels);
        }

        public PQDifTagOptions.AllOptions.TagPhaseIDOption GetDigitalOutputPhase(int channel)
        {
            return PQDifUtil.GetGeneralTagPhaseID(channel);
        }

        /// <summary>
        /// Shifts the input number past the outputs so inputs share the combined numbering; with 4
        /// outputs, input 2 is looked up as 6.
        /// </summary>
        public PQDifTagOptions.AllOptions.TagPhaseIDOption GetDigitalInputPhase(int channel)
        {
            return PQDifUtil.GetGeneralTagPhaseID(NumDigitalOutputChannels + channel);
        }

        /// <summary>
        /// Created up front with fixed ten-minute and three-second periods; each general trend is
        /// paired with a harmonic trend of the same period.
        /// </summary>
        public PQDifTrend TenMinTrend = new PQDifTrend(new TimeSpan(0, 10, 0));
        public PQDifTrendHarms TenMinTrendHarms = new PQDifTrendHarms(new TimeSpan(0, 10, 0));
        public PQDifTrend ThreeSecTrend = new PQDifTrend(new TimeSpan(0, 0, 3));
        public PQDifTrendHarms ThreeSecTrendHarms = new PQDifTrendHarms(new TimeSpan(0, 0, 3));
        /// <summary>
        /// Trends for other periods, keyed by TimeSpan. The dump labels each entry by its own
        /// TrendPeriod, not by its key.
        /// </summary>
        public Dictionary<TimeSpan, PQDifTrend> VarTrends = new Dictionary<TimeSpan, PQDifTrend>();
        public Dictionary<TimeSpan, PQDifTrendHarms> VarTrendsHarms = new Dictionary<TimeSpan, PQDifTrendHarms>();

        /// <summary>
        /// Scanned by the waveform, min/max and period properties above, so their answers change as
        /// events are added.
        /// </summary>
        public List<PQDifEventRecord> Events = new List<PQDifEventRecord>();

        /// <summary>
        /// Writes a header at indent level 0, then for each point an index line at level 1 and that
        /// point's details at level 2. Indices start at 0 in enumeration order.
        /// </summary>
        public static string ToStringVerbose(IEnumerable<PQDifMeterPointRecord> meterPoints)
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendLine(PQDifLogicalBase.PlusIndents[0] + "Meter Points");
            int meterPointIndex = 0;
            foreach (PQDifMeterPointRecord pqdifMeterPointRecord in meterPoints)
            {
                sb.AppendLine(string.Format(PQDifLogicalBase.PlusIndents[1] + "meterPoint[{0}]", meterPointIndex));
                sb.Append(pqdifMeterPointRecord.ToStringVerbose(2));
                meterPointIndex++;
            }
            return sb.ToString();
        }

        /// <summary>
        /// Scalar settings use the MinusIndents prefix at the given level. Section headers use
        /// PlusIndents at that level, with their contents one level deeper; each periodic trend and
        /// event adds another level under its own header line. The derived properties are evaluated
        /// here, so each rescans Events.
        /// </summary>
        public string ToStringVerbose(int level = 0)
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendLine(string.Format(PQDifLogicalBase.MinusIndents[level] + "MeterPointName          : {0}", MeterPointName));
            sb.AppendLine(string.Format(PQDifLogicalBase.MinusIndents[level] + "Topology                : {0}", Topology.ToString()));
            sb.AppendLine(string.Format(PQDifLogicalBase.MinusIndents[level] + "Frequency               : {0}", Frequency.ToString()));
            sb.AppendLine(string.Format(PQDifLogicalBase.MinusIndents[level] + "VoltageLevel            : {0}", VoltageLevel));
            sb.AppendLine(string.Format(PQDifLogicalBase.MinusIndents[level] + "RatedCurrent            : {0}", RatedCurrent));
            sb.AppendLine(string.Format(PQDifLogicalBase.MinusIndents[level] + "CurrentEnabled          : {0}", CurrentEnabled));
            // A null instrument GUID prints as empty text rather than being dereferenced.
            sb.AppendLine(string.Format(PQDifLogicalBase.MinusIndents[level] + "InstrumentManufacturer  : {0}", InstrumentManufacturer == null ? "" : InstrumentManufacturer.Name));
            sb.AppendLine(string.Format(PQDifLogicalBase.MinusIndents[level] + "InstrumentType          : {0}", InstrumentType == null ? "" : InstrumentType.Name));
            sb.AppendLine(string.Format(PQDifLogicalBase.MinusIndents[level] + "InstrumentSerialNumber  : {0}", InstrumentSerialNumber));
            sb.AppendLine(string.Format(PQDifLogicalBase.MinusIndents[level] + "EffectiveFrom           : {0}", EffectiveFrom.ToString("yyyy-MM-dd HH:mm:ss.ffffff")));

            sb.AppendLine(string.Format(PQDifLogicalBase.MinusIndents[level] + "CycleMaxSamplePeriod    : {0}", CycleMaxSamplePeriod));
            sb.AppendLine(string.Format(PQDifLogicalBase.MinusIndents[level] + "ContainsWaveform        : {0}", ContainsWaveform));
            sb.AppendLine(string.Format(PQDifLogicalBase.MinusIndents[level] + "ContainsCycleTrend      : {0}", ContainsCycleTrend));
            sb.AppendLine(string.Format(PQDifLogicalBase.MinusIndents[level] + "ContainsBlockTrend      : {0}", ContainsBlockTrend));
            sb.AppendLine(string.Format(PQDifLogicalBase.MinusIndents[level] + "CycleTrendMinMaxEnabled : {0}", CycleTrendMinMaxEnabled));
            sb.AppendLine(string.Format(PQDifLogicalBase.MinusIndents[level] + "BlockTrendMinMaxEnabled : {0}", BlockTrendMinMaxEnabled));
            sb.AppendLine(string.Format(PQDifLogicalBase.MinusIndents[level] + "CycleTrendPeriod        : {0}", CycleTrendPeriod));
            sb.AppendLine(string.Format(PQDifLogicalBase.MinusIndents[level] + "BlockTrendPeriod        : {0}", BlockTrendPeriod));
            
            sb.AppendLine(PQDifLogicalBase.PlusIndents[level] + "TenMinTrend");
            sb.Append(TenMinTrend.ToStringVerbose(level + 1));
            sb.AppendLine(PQDifLogicalBase.PlusIndents[level] + "TenMinTrendHarms");
            sb.Append(TenMinTrendHarms.ToStringVerbose(level + 1));
            sb.AppendLine(PQDifLogicalBase.PlusIndents[level] + "ThreeSecTrend");
            sb.Append(ThreeSecTrend.ToStringVerbose(level + 1));
            sb.AppendLine(PQDifLogicalBase.PlusIndents[level] + "ThreeSecTrendHarms");
            sb.Append(ThreeSecTrendHarms.ToStringVerbose(level + 1));
            sb.AppendLine(PQDifLogicalBase.PlusIndents[level] + "VarTrends");
            foreach (var varTrend in VarTrends.Values)
            {
                sb.AppendLine(PQDifLogicalBase.PlusIndents[level + 1] + "VarTrend for Period: " + varTrend.TrendPeriod.ToString());
                sb.Append(varTrend.ToStringVerbose(level + 2));
            }
            sb.AppendLine(PQDifLogicalBase.PlusIndents[level] + "VarTrendsHarms");
            foreach (var varTrend in VarTrendsHarms.Values)
            {
                sb.AppendLine(PQDifLogicalBase.PlusIndents[level + 1] + "VarTrendHarms for Period: " + varTrend.TrendPeriod.ToString());
                sb.Append(varTrend.ToStringVerbose(level + 2));
            }

            sb.AppendLine(PQDifLogicalBase.PlusIndents[level] + "Events");
            for (int eventIndex = 0; eventIndex < Events.Count; eventIndex++)
            {
                sb.AppendLine(string.Format(PQDifLogicalBase.PlusIndents[level + 1] + "Events[{0}]", eventIndex));
                sb.Append(Events[eventIndex].ToStringVerbose(level + 2));
            }
            return sb.ToString();
        }

        /// <summary>
        /// Short one-line form with only the name and topology.
        /// </summary>
        public override string ToString()
        {
            return string.Format("MeterPoint: {0} ({1})", MeterPointName, Topology.ToString());
        }

    }


}
