/*
 * Holds one batch of meter data as a serializable set of column tables, one per data kind, along
 * with database ids and a Remaining counter for each kind. After a batch arrives,
 * UpdateDataHighwaterMarks raises each mark in a shared HighwaterMarks object to the largest row
 * id in the matching table. Before that, it resets the data or log marks if the stored database id
 * differs from this batch's id. HasDataAvailable and IsNonDownloadedDataRemaining read the same
 * tables, and treat a table as empty when it is null, has no rows, or holds only zero ids. Static
 * helpers convert between DateTime or TimeSpan and a long count of microseconds, and Dispose
 * releases twelve of the tables.
 */
namespace Osprey.Common.DataContracts
{
    using Osprey.Common.DataContracts.DataTables;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Runtime.Serialization;
    using System.Xml.Serialization;

    /// <summary>
    /// Every field is public and marked [DataMember], so DataContractSerializer writes all of them.
    /// [Serializable] also lets field-based formatters handle the object.
    /// </summary>
    [DataContract]
    [Serializable]
    public class DuoData : IDisposable
    {
        #region Class Variables

        /// <summary>
        /// The three trend tables share one mark (TrendHighwater) and one counter
        /// (RemainingTrends). A new trend table must be wired into those same places in
        /// UpdateDataHighwaterMarks, HasDataAvailable and IsNonDownloadedDataRemaining.
        /// </summary>
        [DataMember]
        public TrendsMeterTable TrendData10Min;
        [DataMember]
        public TrendsMeterTable TrendData3Sec;
        [DataMember]
        public TrendsMeterTable TrendDataVar;
        [DataMember]
        public MeterPointsMeterTable MeterPoints;
        /// <summary>
        /// Segments have their own mark (SegHighwater) but no Remaining counter, so
        /// IsNonDownloadedDataRemaining never considers them.
        /// </summary>
        [DataMember]
        public SegmentsTable SegmentsData;
        [DataMember]
        public MDATA_10SF FrequencyData;
        [DataMember]
        public PhasorsTable SynchroPhasorData;
        [DataMember]
        public PhasorsTable OscillationPhasorData;
        [DataMember]
        public BlocksTable BlockData;
        [DataMember]
        public PQEventTable PQEventData;
        /// <summary>
        /// This table is not a constructor parameter, so it stays null unless it is assigned later
        /// or filled in by deserialization.
        /// </summary>
        [DataMember]
        public SysLogEventTable SysLogEventData;
        [DataMember]
        public BillingMeterTable BillingData;
        [DataMember]
        public ContWavesTable ContWaves;
        [DataMember]
        public HyperWavesTable HyperWaves;
        [DataMember]
        public SmallSignalsMeterTable SmallSignals;
        [DataMember]
        public UserDefinedMeterTable UserDefined;
        [DataMember]
        public TrendStatsTable TrendStatsHourly;
        [DataMember]
        public TrendStatsTable TrendStatsDaily;
        /// <summary>
        /// UpdateDataHighwaterMarks compares DataDatabaseId and LogDatabaseId with the ids stored
        /// in the marks, and a mismatch resets the data marks or the log marks respectively.
        /// </summary>
        [DataMember]
        public Guid DataDatabaseId;
        [DataMember]
        public Guid MetaDatabaseId;
        [DataMember]
        public Guid LogDatabaseId;
        /// <summary>
        /// Each Remaining counter is paired with its table in IsNonDownloadedDataRemaining. A value
        /// of zero or below marks that kind as finished, whatever the table holds.
        /// </summary>
        [DataMember]
        public int RemainingTrends;
        [DataMember]
        public int RemainingBlocks;
        [DataMember]
        public int RemainingFrequency;
        [DataMember]
        public int RemainingSynchroPhasors;
        [DataMember]
        public int RemainingOscillationPhasors;
        [DataMember]
        public int RemainingEvents;
        [DataMember]
        public int RemainingLogs;
        [DataMember]
        public int RemainingBilling;
        [DataMember]
        public int RemainingContWaves;
        [DataMember]
        public int RemainingSmallSignals;
        [DataMember]
        public int RemainingUserDefined;
        [DataMember]
        public int RemainingHyperWaves;
        [DataMember]
        public int RemainingTrendDailyStats;
        [DataMember]
        public int RemainingTrendHourlyStats;
        [DataMember]
        public Dictionary<int, ScaleFactors> ScaleFactorLookup;
        [DataMember]
        public string DataGenerationId;
        #endregion

        /// <summary>
        /// FreqBands follows the same rules as the other tables: its ids raise FreqBandsHighwater,
        /// and zero ids count as empty rows.
        /// </summary>
        [DataMember]
        public FreqBandsMeterTable FreqBands;
        [DataMember]
        public int RemainingFreqBands;

        /// <summary>
        /// This flag is serialized with the rest of the batch and starts out false.
        /// </summary>
        [DataMember]
        public bool LoadErrors = false;
        /// <summary>
        /// Do not use - public only for serialization
        /// </summary>
        [Obsolete("Do not use - public only for serialization")]
        public DuoData() { }
        #region Public Member Functions

        /// <summary>
        /// Copies each argument into the field of the same kind without checking for null.
        /// SysLogEventData, the three database ids, every Remaining counter, DataGenerationId and
        /// LoadErrors keep their defaults (null, Guid.Empty, 0, null, false) until assigned.
        /// Several parameters share a type: three TrendsMeterTable, two PhasorsTable and two
        /// TrendStatsTable, with daily before hourly. A swapped argument will therefore still
        /// compile.
        /// </summary>
        public DuoData(MeterPointsMeterTable meterPoints, TrendsMeterTable trendData10M, TrendsMeterTable trendData3S, TrendsMeterTable trendDataVar,SegmentsTable segmentsData,
            MDATA_10SF frequencyData, BlocksTable blockData,
            PQEventTable pqEventData, PhasorsTable synchroPhasorData, PhasorsTable oscillationPhasorData,
            BillingMeterTable billingData, FreqBandsMeterTable freqBands, ContWavesTable contWaves, 
            HyperWavesTable hyperWaves, SmallSignalsMeterTable smallSignals, UserDefinedMeterTable userDefined,
            TrendStatsTable trendStatsDaily, TrendStatsTable trendStatsHourly,Dictionary<int, ScaleFactors> scaleFactorLookup)
        {
            TrendData10Min = trendData10M;
            TrendData3Sec = trendData3S;
            TrendDataVar = trendDataVar;
            MeterPoints = meterPoints;

            SegmentsData = segmentsData;
            FrequencyData = frequencyData;
            FreqBands = freqBands;
            BlockData = blockData;
            PQEventData = pqEventData;
            SynchroPhasorData = synchroPhasorData;
            OscillationPhasorData = oscillationPhasorData;
            BillingData = billingData;
            ContWaves = contWaves;
            HyperWaves = hyperWaves;
            SmallSignals = smallSignals;
            UserDefined = userDefined;
            TrendStatsDaily = trendStatsDaily;
            TrendStatsHourly = trendStatsHourly;
            ScaleFactorLookup = scaleFactorLookup;
        }

        /// <summary>
        /// Scans every table, skipping the ones that are null, and only ever raises a mark, never
        /// lowers it. For example, TrendHighwater 50 with 10-minute ids {40, 60} and 3-second ids
        /// {55} ends at 60, while a batch whose ids are all at or below 50 leaves it at 50.
        /// MeterPoints is not scanned. A null highwaterMarks argument fails at the first
        /// comparison.
        /// </summary>
        public void UpdateDataHighwaterMarks(HighwaterMarks highwaterMarks)
        {
            // A null stored id counts as Guid.Empty, so it only matches a batch whose own id was
            // never set. A non-null string is parsed with new Guid, which throws FormatException
            // if the text is not a GUID. The two resets run before the scans, so the scans raise
            // whatever values the resets leave.
            if (this.DataDatabaseId != (highwaterMarks.DataDatabaseId == null ? Guid.Empty : new Guid(highwaterMarks.DataDatabaseId)))
            {
                // Reset the highwater marks for data if the data database ID changed
                highwaterMarks.ResetData(this.DataDatabaseId.ToString());
            }

            if (this.LogDatabaseId != (highwaterMarks.LogDatabaseId == null ? Guid.Empty : new Guid(highwaterMarks.LogDatabaseId)))
            {
                // Reset the highwater marks for logs if the log database ID changed
                highwaterMarks.ResetLog(this.LogDatabaseId.ToString());
            }

            // All three trend tables feed the same TrendHighwater, so the mark ends at the largest
            // trend id across all of them, whichever table it came from.
            if (this.TrendData10Min != null)
            {
                foreach (int id in this.TrendData10Min.TrendID)
                {
                    if (id > highwaterMarks.TrendHighwater)
                    {
                        highwaterMarks.TrendHighwater = id;
                    }
                }
            }

            if (this.TrendData3Sec != null)
            {
                foreach (int id in this.TrendData3Sec.TrendID)
                {
                    if (id > highwaterMarks.TrendHighwater)
                    {
                        highwaterMarks.TrendHighwater = id;
                    }
                }
            }

            if (this.TrendDataVar != null)
            {
                foreach (int id in this.TrendDataVar.TrendID)
                {
                    if (id > highwaterMarks.TrendHighwater)
                    {
                        highwaterMarks.TrendHighwater = id;
                    }
                }
            }

            // Each block below repeats the same max-merge for one table into its own mark. Only
            // the two phasor tables share a table type, and even they write to separate marks.
            if (this.SegmentsData != null)
            {
                foreach (int id in this.SegmentsData.SegmentID)
                {
                    if (id > highwaterMarks.SegHighwater)
                    {
                        highwaterMarks.SegHighwater = id;
                    }
                }
            }

            if (this.FrequencyData != null)
            {
                foreach (int id in this.FrequencyData.FrequencyDataID)
                {
                    if (id > highwaterMarks.FreqHighwater)
                    {
                        highwaterMarks.FreqHighwater = id;
                    }
                }
            }
            if (this.FreqBands != null)
            {
                foreach (int id in this.FreqBands.FreqBandID)
                {
                    if (id > highwaterMarks.FreqBandsHighwater)
                    {
                        highwaterMarks.FreqBandsHighwater = id;
                    }
                }
            }

            if (this.SmallSignals != null)
            {
                foreach (int id in this.SmallSignals.SmallSignalID)
                {
                    if (id > highwaterMarks.SmallSignalsHighwater)
                    {
                        highwaterMarks.SmallSignalsHighwater = id;
                    }
                }
            }

            if (this.UserDefined != null)
            {
                foreach (int id in this.UserDefined.UserDefinedID)
                {
                    if (id > highwaterMarks.UserDefinedHighwater)
                    {
                        highwaterMarks.UserDefinedHighwater = id;
                    }
                }
            }

            if (this.SynchroPhasorData != null)
            {
                foreach (int id in this.SynchroPhasorData.PhasorID)
                {
                    if (id > highwaterMarks.SynchroPhasorHighwater)
                    {
                        highwaterMarks.SynchroPhasorHighwater = id;
                    }
                }
            }

            if (this.OscillationPhasorData != null)
            {
                foreach (int id in this.OscillationPhasorData.PhasorID)
                {
                    if (id > highwaterMarks.OscillationPhasorHighwater)
                    {
                        highwaterMarks.OscillationPhasorHighwater = id;
                    }
                }
            }

            if (this.BlockData != null)
            {
                foreach (int id in this.BlockData.BlockID)
                {
                    if (id > highwaterMarks.BlockHighwater)
                    {
                        highwaterMarks.BlockHighwater = id;
                    }
                }
            }

            if (this.PQEventData != null)
            {
                foreach (int id in this.PQEventData.PQEventID)
                {
                    if (id > highwaterMarks.PQEventsHighwater)
                    {
                        highwaterMarks.PQEventsHighwater = id;
                    }
                }
            }

            if (this.SysLogEventData != null)
            {
                foreach (int id in this.SysLogEventData.SysLogEventID)
                {
                    if (id > highwaterMarks.SysLogEventsHighwater)
                    {
                        highwaterMarks.SysLogEventsHighwater = id;
                    }
                }
            }

            if (this.BillingData != null)
            {
                foreach (int id in this.BillingData.BillingID)
                {
                    if (id > highwaterMarks.BillingHighwater)
                    {
                        highwaterMarks.BillingHighwater = id;
                    }
                }
            }

            if (this.ContWaves != null)
            {
                foreach (int id in this.ContWaves.ContWaveID)
                {
                    if (id > highwaterMarks.ContWavesHighwater)
                    {
                        highwaterMarks.ContWavesHighwater = id;
                    }
                }
            }

            if (this.HyperWaves != null)
            {
                foreach (int id in this.HyperWaves.HyperWaveID)
                {
                    if (id > highwaterMarks.HyperWavesHighwater)
                    {
                        highwaterMarks.HyperWavesHighwater = id;
                    }
                }
            }

            if (this.TrendStatsHourly != null)
            {
                foreach (int id in this.TrendStatsHourly.TrendStatsID)
                {
                    if (id > highwaterMarks.TrendStatsHourlyHighwater)
                    {
                        highwaterMarks.TrendStatsHourlyHighwater = id;
                    }
                }
            }

            if (this.TrendStatsDaily != null)
            {
                foreach (int id in this.TrendStatsDaily.TrendStatsID)
                {
                    if (id > highwaterMarks.TrendStatsDailyHighwater)
                    {
                        highwaterMarks.TrendStatsDailyHighwater = id;
                    }
                }
            }
        }

        /// <summary>
        /// The long counts microseconds, because DateTime ticks are 100 ns: 1,000,000 becomes
        /// 10,000,000 ticks, one second after the start of year 1. The result is always tagged Utc.
        /// A negative count, or one whose tick count exceeds DateTime.MaxValue, makes the DateTime
        /// constructor throw.
        /// </summary>
        public static DateTime ConvertTimestamp(long timestamp)
        {
            return new DateTime(timestamp * 10, DateTimeKind.Utc);
        }

        public static long ConvertTimestamp(DateTime dateTime)
        {
            // Only Local is refused. Utc and Unspecified values pass, and their ticks are used as
            // they stand.
            if (dateTime.Kind == DateTimeKind.Local)
            {
                throw new Exception("Cannot convert local time");
            }

            // Integer division truncates any fraction of a microsecond: 15 ticks give 1, and 9
            // ticks give 0.
            return dateTime.Ticks / 10;
        }

        public static long ConvertTimespan(TimeSpan timeSpan)
        {
            // Uses the same unit as ConvertTimestamp. A one-second span (10,000,000 ticks) gives
            // 1,000,000, and negative spans give negative values.
            return timeSpan.Ticks / 10;
        }

        /// <summary>
        /// Returns true as soon as any table has a nonzero id, checking the tables in the order
        /// below, and false if none does. MeterPoints is not checked.
        /// </summary>
        public bool HasDataAvailable()
        {
            // With a null table, ?.Length yields null and "null > 0" evaluates to false, so the &&
            // short-circuits and the Any call is never reached. For the trend, frequency, block
            // and PQ event tables, the row count comes from the meter-point column, while the zero
            // test uses the id column.
            if (TrendData10Min?.MeterPointID.Length > 0 && TrendData10Min.TrendID.Any(c => c != 0))
            {
                return true;
            }

            if (TrendData3Sec?.MeterPointID.Length > 0 && TrendData3Sec.TrendID.Any(c => c != 0))
            {
                return true;
            }

            if (TrendDataVar?.MeterPointID.Length > 0 && TrendDataVar.TrendID.Any(c => c != 0))
            {
                return true;
            }

            if (FrequencyData?.METER_POINT_ID.Length > 0 && FrequencyData.FrequencyDataID.Any(c => c != 0))
            {
                return true;
            }

            if (BlockData?.MeterPointID.Length > 0 && BlockData.BlockID.Any(c => c != 0))
            {
                return true;
            }

            if (PQEventData?.MeterPointID.Length > 0 && PQEventData.PQEventID.Any(c => c != 0))
            {
                return true;
            }

            // From here on, each table's own id column supplies both the row count and the zero
            // test.
            if (SegmentsData?.SegmentID.Length > 0 && SegmentsData.SegmentID.Any(c => c != 0))
            {
                return true;
            }

            if (SysLogEventData?.SysLogEventID.Length > 0 && SysLogEventData.SysLogEventID.Any(c => c != 0))
            {
                return true;
            }

            if (SynchroPhasorData?.PhasorID.Length > 0 && SynchroPhasorData.PhasorID.Any(c => c != 0))
            {
                return true;
            }

            if (OscillationPhasorData?.PhasorID.Length > 0 && OscillationPhasorData.PhasorID.Any(c => c != 0))
            {
                return true;
            }

            if (BillingData?.BillingID.Length > 0 && BillingData.BillingID.Any(c => c != 0))
            {
                return true;
            }
            if (FreqBands?.FreqBandID.Length > 0 && FreqBands.FreqBandID.Any(c => c != 0))
            {
                return true;
            }
            if (SmallSignals?.SmallSignalID.Length > 0 && SmallSignals.SmallSignalID.Any(c => c != 0))
            {
                return true;
            }
            if (UserDefined?.UserDefinedID.Length > 0 && UserDefined.UserDefinedID.Any(c => c != 0))
            {
                return true;
            }
            if (HyperWaves?.HyperWaveID.Length > 0 && HyperWaves.HyperWaveID.Any(c => c != 0))
            {
                return true;
            }
            if (ContWaves?.ContWaveID.Length > 0 && ContWaves.ContWaveID.Any(c => c != 0))
            {
                return true;
            }

            if (TrendStatsDaily?.TrendStatsID.Length > 0 && TrendStatsDaily.TrendStatsID.Any(c => c != 0))
            {
                return true;
            }

            if (TrendStatsHourly?.TrendStatsID.Length > 0 && TrendStatsHourly.TrendStatsID.Any(c => c != 0))
            {
                return true;
            }

            // This is reached only when every table is null, has no rows, or holds only zero ids.
            return false;
        }
        /// <summary>
        /// True if any of the downloaded tables are non-empty. 
        /// </summary>
        public bool IsNonDownloadedDataRemaining
        {
            // Returns true if at least one kind is still pending. A kind is pending when its
            // Remaining counter is above zero and its table holds a nonzero id.
            get
            {
                // The three trend tables form one group under RemainingTrends. That group is
                // pending if any one of them has meter-point rows and a nonzero trend id. Other
                // kinds check only the id column, not meter-point rows. Example: RemainingBlocks 3
                // with BlockData ids {0, 0} is not pending, but with ids {7} the property returns
                // true. Segments and MeterPoints are not part of the test.
                return !(((RemainingTrends <= 0) || ((TrendData10Min == null || TrendData10Min.MeterPointID.Length == 0 || !TrendData10Min.TrendID.Any(c => c != 0)) &&
                                                (TrendData3Sec == null || TrendData3Sec.MeterPointID.Length == 0 || !TrendData3Sec.TrendID.Any(c => c != 0)) &&
                                                (TrendDataVar == null || TrendDataVar.MeterPointID.Length == 0 || !TrendDataVar.TrendID.Any(c => c != 0))))
                                                &&
                                                ((RemainingBlocks <= 0 || BlockData == null || !BlockData.BlockID.Any(x => x != 0)) &&
                                                (RemainingFrequency <= 0 || FrequencyData == null || !FrequencyData.FrequencyDataID.Any(x => x != 0)) &&
                                                (RemainingEvents <= 0 || PQEventData == null || !PQEventData.PQEventID.Any(x => x != 0)) &&
                                                (RemainingLogs <= 0 || SysLogEventData == null || !SysLogEventData.SysLogEventID.Any(x => x != 0)) &&
                                                (RemainingSynchroPhasors <= 0 || SynchroPhasorData == null || !SynchroPhasorData.PhasorID.Any(x => x != 0)) &&
                                                (RemainingOscillationPhasors <= 0 || OscillationPhasorData == null || !OscillationPhasorData.PhasorID.Any(x => x != 0)) &&
                                                (RemainingBilling <= 0 || BillingData == null || !BillingData.BillingID.Any(x => x != 0)) &&
                                                (RemainingContWaves <= 0 || ContWaves == null || !ContWaves.ContWaveID.Any(x => x != 0)) &&
                                                (RemainingSmallSignals <= 0 || SmallSignals == null || !SmallSignals.SmallSignalID.Any(x => x != 0)) &&
                                                (RemainingTrendDailyStats <= 0 || TrendStatsDaily == null || !TrendStatsDaily.TrendStatsID.Any(x => x != 0)) &&
                                                (RemainingTrendHourlyStats <= 0 || TrendStatsHourly == null || !TrendStatsHourly.TrendStatsID.Any(x => x != 0)) &&
                                                (RemainingUserDefined <= 0 || UserDefined == null || !UserDefined.UserDefinedID.Any(x => x != 0)) &&
                                                (RemainingHyperWaves <= 0 || HyperWaves == null || !HyperWaves.HyperWaveID.Any(x => x != 0)) &&
                                                (RemainingFreqBands <= 0 || FreqBands == null || !FreqBands.FreqBandID.Any(x => x != 0))));
            }
        }
        #endregion
        /// <summary>
        /// Calls Dispose on twelve of the tables, and ?. skips any that are null. MeterPoints,
        /// SegmentsData, FrequencyData, BlockData, PQEventData, SysLogEventData and BillingData are
        /// not disposed here. No field is cleared, so every field still references its table
        /// afterwards.
        /// </summary>
        public void Dispose()
        {
            TrendData10Min?.Dispose();
            TrendData3Sec?.Dispose();
            TrendDataVar?.Dispose();

            SynchroPhasorData?.Dispose();
            
            OscillationPhasorData?.Dispose();
            
            UserDefined?.Dispose();

            SmallSignals?.Dispose();

            FreqBands?.Dispose();

            ContWaves?.Dispose();

            HyperWaves?.Dispose();

            TrendStatsHourly?.Dispose();

            TrendStatsDaily?.Dispose();
        }
    }
}
