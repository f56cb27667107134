/*
 * Builds a PQDIF file for one meter point from database rows: trend rows and event rows are read,
 * their binary payloads are decoded with per-segment decoder sets and per-configuration scale
 * factors, and the results are gathered into one PQDifMeterPointRecord per meter configuration.
 * Export drives a fixed pipeline: metadata queries, an optional trend pass, an optional event
 * pass, then logical, physical and file encoding. Both passes share dictionaries created in Export
 * (segment-to-config map, config lookup, decoder-set cache, scale-factor cache and the meter-point
 * records), and the trend pass can add entries that the event pass later indexes directly, so
 * trends run first. Each event also pulls nearby block rows for cycle trends, block trends and
 * waveforms.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using Ionic.Zlib;
using ZlibStream = Ionic.Zlib.ZlibStream;
using static Osprey.Common.DataContracts.Constants;
using Osprey.Common;
using Osprey.Common.DataContracts;
using Osprey.Common.DataContracts.DataTables;
using Osprey.Common.DataContracts.Extensions;
using Osprey.Common.DataContracts.Framework;
using PQDif.Codec;
using PQDif.Data;
using PQDif.Logical;
using PQDif.Physical;
using PQDif.Tag;
using PQDif.Util;
using PQDifContainerRecord = PQDif.Logical.PQDifContainerRecord;

namespace MeterDbAccess
{
    /// <summary>
    /// Stateless static exporter apart from the logger and two constants. Every call to Export
    /// builds its own caches and record dictionary, so nothing carries over between exports.
    /// Concurrent exports do not share data through this class.
    /// </summary>
    public static class PQDIFExport
    {
        // ReSharper disable once InconsistentNaming
        private static int TrendMaxRecordsPerObservation = 201600;
        /// <summary>
        /// TimeSpan ticks are 100 ns each, so 2,000,000 ticks is 0.2 seconds.
        /// </summary>
        private static readonly TimeSpan BlockPeriod = TimeSpan.FromTicks(2000000);

        /// <summary>
        /// Shared logger for status messages, warnings about unknown segments and errors from
        /// decoding or config lookups.
        /// </summary>
        private static IOspreyLogger<DbAccessLogs> _logger = OspreyLogManager.GetLogger<DbAccessLogs>();

        /// <summary>
        /// The parameter order here is (file, serial, id), but the other overloads use (file, id,
        /// serial). Both the int and the string are easy to swap at a call site, so check the order
        /// when calling. This overload exports all time, all segments, trends and events.
        /// </summary>
        public static void ExportPQDIF(string fileFullName, string serialNumber, int meterPointId)
        {
            PQDIFExport.Export(fileFullName, meterPointId, serialNumber);
        }

        /// <summary>
        /// Restricts both passes to rows whose SegmentID equals segId, with no date bounds. A null
        /// segId exports every segment.
        /// </summary>
        public static void ExportPQDIF(string fileFullName, int meterPointId, string serialNumber, int? segId)
        {
            PQDIFExport.Export(fileFullName, meterPointId, serialNumber, null, null, segId);
        }

        /// <summary>
        /// Date-bounded export. fromDate is inclusive and toDate is exclusive in the SQL. Either
        /// pass can be turned off; with both off, the encoders receive an empty set of meter
        /// points.
        /// </summary>
        public static void ExportPQDIF(string fileFullName, int meterPointId, string serialNumber,
            DateTime? fromDate, DateTime? toDate,
            bool exportTrends = true, bool exportEvents = true)
        {
            PQDIFExport.Export(fileFullName, meterPointId, serialNumber, fromDate, toDate, null, exportTrends,
                exportEvents);
        }

        /// <summary>
        /// Runs the whole pipeline in order. Each stage consumes the previous one's output: the
        /// meter-point records feed the logical encoder, whose container feeds the physical
        /// encoder, whose records are written to fileFullName. Any exception from a query or
        /// encoder propagates to the caller, and a partly written file may then remain.
        /// </summary>
        private static void Export(string fileFullName, int meterPointId, string serialNumber,
            DateTime? fromDate = null, DateTime? toDate = null, int? segId = null,
            bool exportTrends = true, bool exportEvents = true)
        {
            // Step numbers only label debug log messages. The counter advances even when a pass is
            // skipped, so the numbering stays stable across option combinations.
            var totalSteps = 8;
            var step = 0;

            step++;
            SetStatus($"Step {step}/{totalSteps}: Querying metadata");
            // Loads the meter point whose name, topology, frequency and voltage level are copied
            // into every PQDifMeterPointRecord built later.
            var mp = DbAccess.GetMeterPoint(meterPointId);
            // Event rows index this dictionary directly by MonitorID, so an event whose monitor is
            // absent throws KeyNotFoundException. ToDictionary also throws if two definitions
            // share a MonitorId.
            var monitorsLookup = DbAccess.GetMonitorDefinitions()
                .ToDictionary(m => m.MonitorId, m => m);
            // The segments table supplies two things: the segment-to-config map built next, and
            // the BlobDecoderSetKey array that GetDecoderSet searches by SegmentID.
            var segmentsTable = DbAccess.LoadMeterPointSegmentsTable(meterPointId);
            // Initial segment-to-config map. AddTrends adds segments found only in trend rows, and
            // AddEvents reads the map without a fallback.
            var segMeterConfigIdLookup = GetSegmentMeterConfigIdMap(segmentsTable);
            // Config id to MeterConfig. AddTrends may add configs it fetches for segments that are
            // not in the segments table.
            var meterConfigLookup = DbAccess.GetMeterPointConfigMap(meterPointId);

            // Keyed by meter config id, so every distinct configuration seen in the data becomes
            // its own meter-point record in the output, even though they all describe the same
            // physical meter point.
            var pqdifMeterPoints = new Dictionary<int, PQDifMeterPointRecord>();
            var decoderSetLookup = new Dictionary<int, DecoderSet>();
            var meterConfigScaleFactors = new Dictionary<int, ScaleFactors>();

            step++;
            // The trend pass runs before the event pass. Besides exporting trends, it can extend
            // segMeterConfigIdLookup and meterConfigLookup, which AddEvents relies on.
            if (exportTrends)
            {
                SetStatus($"Step {step}/{totalSteps}: Querying 10 Minute Trend Data");
                AddTrends(mp, fromDate, toDate, segId, serialNumber, segmentsTable, segMeterConfigIdLookup,
                    decoderSetLookup, meterConfigLookup,
                    meterConfigScaleFactors, pqdifMeterPoints);
            }

            step++;
            // The event pass sorts every meter point's event list after it finishes. When
            // exportEvents is false, no sorting takes place.
            if (exportEvents)
            {
                SetStatus($"Step {step}/{totalSteps}: Querying Events and Block Data");
                AddEvents(mp, fromDate, toDate, segId, serialNumber, segmentsTable, monitorsLookup,
                    segMeterConfigIdLookup, decoderSetLookup, meterConfigLookup,
                    meterConfigScaleFactors, pqdifMeterPoints);
            }

            step++;
            SetStatus($"Step {step}/{totalSteps}: Encoding Logical Format");
            // Only the file name without directory is passed to the logical encoder, together with
            // every meter-point record and the per-observation limit.
            PQDifContainerRecord container = PQDifDataEncoder.Encode(new FileInfo(fileFullName).Name,
                pqdifMeterPoints.Values, TrendMaxRecordsPerObservation);
            // The dictionary is not used after this point, so the local reference is cleared. The
            // records themselves stay reachable through the container if the encoder holds them.
            pqdifMeterPoints = null;

            step++;
            SetStatus($"Step {step}/{totalSteps}: Encoding Physical Format");
            List<PQDifRecord> physicalRecord = PQDifLogicalEncoder.Encode(container);

            step++;
            SetStatus($"Step {step}/{totalSteps}: Encoding File Content");
            // Writes the file at fileFullName using the Ionic.Zlib default compression level.
            PQDifPhysicalEncoder.Encode(physicalRecord, fileFullName, CompressionLevel.Default);

            SetStatus("Done");
        }

        /// <summary>
        /// Maps SegmentID to ConfigId using the parallel arrays of the segments table. A SegmentID
        /// of 0 marks the end of the filled rows, and the loop stops there. If an id repeats, the
        /// later row's ConfigId wins. Example: SegmentID {5, 7, 0, 9} and ConfigId {1, 2, 0, 3}
        /// give {5→1, 7→2}; the 9 after the zero is never read.
        /// </summary>
        private static Dictionary<int, int> GetSegmentMeterConfigIdMap(SegmentsTable segments)
        {
            Dictionary<int, int> map = new Dictionary<int, int>();
            for (int i = 0; i < segments.SegmentID.Length; i++)
            {
                if (segments.SegmentID[i] == 0)
                    break;
                map[segments.SegmentID[i]] = segments.ConfigId[i];
            }

            return map;
        }

        /// <summary>
        /// Progress is reported only through the debug log. Nothing returns progress to the caller.
        /// </summary>
        private static void SetStatus(string statusMsg)
        {
            _logger.DebugEnglish(statusMsg);
        }

        /// <summary>
        /// Returns the cached record for meterConfigId, or builds and caches a new one. Every trend
        /// and event sharing a configuration therefore lands in the same record. EffectiveFrom
        /// starts as the config timestamp. Callers overwrite it when its Ticks are 0, using
        /// fromDate or the first row's timestamp.
        /// </summary>
        private static PQDifMeterPointRecord GetPQDifMeterPoint(MeterPoint meterPoint, int meterConfigId,
            string serialNumber, MeterConfig meterConfig,
            Dictionary<int, PQDifMeterPointRecord> pqdifMeterPoints)
        {
            PQDifMeterPointRecord pqdifMeterPoint;
            if (pqdifMeterPoints.TryGetValue(meterConfigId, out pqdifMeterPoint))
            {
                return pqdifMeterPoint;
            }

            // Name, topology, frequency and voltage level come from the meter point. Rated current
            // (first element), current flag and EffectiveFrom come from the configuration. The
            // instrument serial comes from the caller's argument.
            pqdifMeterPoint = new PQDifMeterPointRecord
            {
                MeterPointName = meterPoint.Name,
                Topology = meterPoint.GetTopology(),
                Frequency = (decimal)meterPoint.SupplyFrequency,
                VoltageLevel = (decimal)meterPoint.VoltageLevel,
                RatedCurrent = (decimal?)meterConfig?.RatedCurrentFloats?[0],
                CurrentEnabled = meterConfig.IsCurrentMeter,
                EffectiveFrom = meterConfig.Timestamp.ConvertTimestamp(),
                InstrumentSerialNumber = serialNumber
            };
            // The meter type is inferred from the serial number alone. For serials that resolve to
            // none of the three types below, instrument type, manufacturer, digital channel counts
            // and names are left at their defaults.
            var meterType = MeterHelper.GetMeterTypeFromSerialNumber(serialNumber);
            if (meterType == MeterTypeEnum.ImpedoDuo || meterType == MeterTypeEnum.VectoII ||
                meterType == MeterTypeEnum.VectoIII)
            {
                // Each recognised type sets a fixed digital input/output channel count: 0 in and 6
                // out for the first type, 4 in and 4 out for the other two.
                switch (meterType)
                {
                    case MeterTypeEnum.ImpedoDuo:
                        pqdifMeterPoint.InstrumentType =
                            PQDifTagOptions.AllOptions.TagEquipmentIDOptions.ID_EQUIP_IMPEDODUO;
                        pqdifMeterPoint.NumDigitalInputChannels = 0;
                        pqdifMeterPoint.NumDigitalOutputChannels = 6;
                        break;
                    case MeterTypeEnum.VectoII:
                        pqdifMeterPoint.InstrumentType = PQDifTagOptions.AllOptions.TagEquipmentIDOptions.ID_EQUIP_VECTOII;
                        pqdifMeterPoint.NumDigitalInputChannels = 4;
                        pqdifMeterPoint.NumDigitalOutputChannels = 4;
                        break;
                    case MeterTypeEnum.VectoIII:
                        pqdifMeterPoint.InstrumentType = PQDifTagOptions.AllOptions.TagEquipmentIDOptions.ID_EQUIP_VECTOIII;
                        pqdifMeterPoint.NumDigitalInputChannels = 4;
                        pqdifMeterPoint.NumDigitalOutputChannels = 4;
                        break;
                    // Reached only if the outer condition and these cases get out of step. It
                    // throws instead of producing a record with no instrument type.
                    default:
                        throw new Exception("Logic error");
                }

                pqdifMeterPoint.InstrumentManufacturer =
                    PQDifTagOptions.AllOptions.TagVendorIDOptions.ID_VENDOR_JALTENIA;
                // Missing name lists become empty lists, so the encoder never sees null names for
                // these meter types.
                pqdifMeterPoint.DigitalInputNames = meterConfig.DigitalInputNames ?? new List<string>();
                pqdifMeterPoint.DigitalOutputNames = meterConfig.DigitalOutputNames ?? new List<string>();
            }

            // Min/max output for 10-minute trends follows the config flag. The 3-second trend
            // never has min/max enabled.
            pqdifMeterPoint.TenMinTrend.MinMaxEnabled = meterConfig.EnableMinMax;
            pqdifMeterPoint.ThreeSecTrend.MinMaxEnabled = false;

            // Dictionary.Add is safe from a duplicate-key exception here, because the TryGetValue
            // above returned early for any key already present.
            pqdifMeterPoints.Add(meterConfigId, pqdifMeterPoint);
            return pqdifMeterPoint;
        }

        /// <summary>
        /// Builds the row query for one table and meter point. The table name is the enum member
        /// name in lower case. Example: Trends, meter point 7, segId 3, no dates gives "SELECT *
        /// FROM trends WHERE MeterPointID = 7 AND SegmentID = 3 ORDER BY Timestamp". Values are
        /// formatted straight into the text, not bound as parameters.
        /// </summary>
        private static string GetSql(TrendTable trendTable, int meterPointId, DateTime? fromDate, DateTime? toDate,
            int? segId)
        {
            StringBuilder sb = new StringBuilder();

            sb.AppendFormat("SELECT * FROM {0} WHERE MeterPointID = {1}", trendTable.ToString().ToLower(),
                meterPointId);

            // Event rows without a payload are excluded in SQL, because AddEvents decodes every
            // payload it reads.
            if (trendTable == TrendTable.PQEvents)
            {
                sb.Append(" AND Payload IS NOT NULL");
            }

            // The lower bound is inclusive and the upper bound exclusive, both in the stored
            // timestamp format produced by ConvertTimestamp.
            if (fromDate != null)
            {
                sb.AppendFormat(" AND Timestamp >= {0}", fromDate.Value.ConvertTimestamp());
            }

            if (toDate != null)
            {
                sb.AppendFormat(" AND Timestamp < {0}", toDate.Value.ConvertTimestamp());
            }

            if (segId != null)
            {
                sb.AppendFormat(" AND SegmentID = {0}", segId.Value);
            }

            // Rows come back in ascending timestamp order. Records are appended in read order, so
            // each trend list ends up chronological. The first row read also supplies
            // EffectiveFrom when the config timestamp is zero.
            sb.AppendFormat(" ORDER BY Timestamp");

            return sb.ToString();
        }

        /// <summary>
        /// Streams every trend row for the meter point. For each row it resolves segment → config →
        /// decoder set → meter-point record, chooses the target trend and harmonic collections from
        /// TrendPeriod, then decodes RMS and harmonic blobs and appends them. A row is skipped when
        /// its segment has no config, its config is missing, or its decoder set cannot be loaded.
        /// </summary>
        private static void AddTrends(MeterPoint meterPoint, DateTime? fromDate, DateTime? toDate, int? segId,
            string serialNumber, SegmentsTable segments,
            Dictionary<int, int> segMeterConfigIdLookup, Dictionary<int, DecoderSet> decoderSetLookup,
            Dictionary<int, MeterConfig> meterConfigLookup,
            Dictionary<int, ScaleFactors> meterConfigScaleFactors,
            Dictionary<int, PQDifMeterPointRecord> pqdifMeterPoints)
        {
            // One connection and one reader are held open for the whole pass. Rows are decoded as
            // they are read and never buffered.
            using (IDbConnection connection = DbAccess.GetConnection(MeterDatabases.Data))
            {
                connection.Open();
                using (IDbCommand command = connection.CreateCommand())
                {
                    command.CommandText = GetSql(TrendTable.Trends, meterPoint.Id, fromDate, toDate, segId);

                    using (IDataReader reader = command.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            // Segment id of this row. It is the key for both the config lookup and
                            // the decoder-set cache.
                            var id = reader.GetField<int>("SegmentID");
                            int meterConfigId;
                            // When a segment is not in the segments table, its config is fetched
                            // on demand. Both shared dictionaries are then updated so later rows
                            // and the event pass can find it.
                            if (!segMeterConfigIdLookup.TryGetValue(id, out meterConfigId))
                            {
                                // Returns null when no config exists for the segment. The row is
                                // then only logged and skipped; nothing is cached, so later rows
                                // of the same segment repeat the lookup.
                                var newMeterConfig = DbAccess.GetMeterPointConfig(id);
                                if (newMeterConfig == null)
                                {
                                    _logger.Warn(DbAccessLogs.SegmentIdNotFound,
                                        "SegmentID {0} not found for TrendID {1} with period {2}ms in meter config id lookup - skipping trend",
                                        null, id, reader.GetField<int>("TrendId"), reader.GetField<int>("TrendPeriod"));
                                    continue;
                                }

                                // Adding to this shared map lets AddEvents index the same segment
                                // later without throwing.
                                segMeterConfigIdLookup.Add(id, newMeterConfig.ConfigID);

                                // An existing entry for this config id is kept, so a config
                                // already loaded in Export is never replaced.
                                if (!meterConfigLookup.ContainsKey(newMeterConfig.ConfigID))
                                    meterConfigLookup[newMeterConfig.ConfigID] = newMeterConfig;

                                meterConfigId = newMeterConfig.ConfigID;
                            }

                            MeterConfig meterConfig;
                            // A config id can be known without its MeterConfig being loaded. Such
                            // a row is logged as an error and produces nothing, but the loop goes
                            // on.
                            if (!meterConfigLookup.TryGetValue(meterConfigId, out meterConfig))
                            {
                                _logger.Error(DbAccessLogs.MeterConfigNotFound,
                                    "Unable to find meter config for meter config id {0}", null, meterConfigId);
                            }
                            else
                            {
                                // Null means loading the decoder set failed, and the row is
                                // skipped silently here because GetDecoderSet has already logged
                                // the error.
                                DecoderSet decoderSet = GetDecoderSet(decoderSetLookup, segments, id);
                                if (decoderSet != null)
                                {
                                    var pqdifMeterPoint = GetPQDifMeterPoint(meterPoint, meterConfigId, serialNumber,
                                        meterConfig, pqdifMeterPoints);
                                    // A zero EffectiveFrom is replaced once. fromDate is used if
                                    // given, otherwise the timestamp of the first row that reaches
                                    // this record; rows arrive in time order, so that is its
                                    // earliest.
                                    if (pqdifMeterPoint.EffectiveFrom.Ticks == 0)
                                        pqdifMeterPoint.EffectiveFrom = fromDate ??
                                                                        reader.GetField<long>("Timestamp")
                                                                            .ConvertTimestamp();

                                    PQDifTrend pqdifTrend;
                                    PQDifTrendHarms pqdifTrendHarms;
                                    TrendColumnMapperDelegate trendColumnMapper;
                                    TrendHarmDecoderDelegate trendHarmDecoder;
                                    // TrendPeriod is in milliseconds, as the warning above prints
                                    // it. Only 3000 (3 s) and 600000 (10 min) have dedicated
                                    // collections. Only the 10-minute period uses the mappers that
                                    // add long-term flicker and min/max values.
                                    switch (reader.GetField<int>("TrendPeriod"))
                                    {
                                        case 3000:
                                            pqdifTrend = pqdifMeterPoint.ThreeSecTrend;
                                            trendColumnMapper = MapPeriodNonTenMinTrend;
                                            trendHarmDecoder = MapPeriodNonTenMinHarmTrend;
                                            pqdifTrendHarms = pqdifMeterPoint.ThreeSecTrendHarms;
                                            break;

                                        case 600000:
                                            pqdifTrend = pqdifMeterPoint.TenMinTrend;
                                            trendColumnMapper = MapTenMinTrend;
                                            trendHarmDecoder = MapTenMinHarmTrend;
                                            pqdifTrendHarms = pqdifMeterPoint.TenMinTrendHarms;
                                            break;

                                        // Any other period gets its own collections, keyed by its
                                        // duration and created the first time that duration
                                        // appears. Example: TrendPeriod 60000 gives 10000 × 60000
                                        // = 600,000,000 ticks, i.e. one minute, so all one-minute
                                        // rows share a VarTrends entry.
                                        default:
                                            trendColumnMapper = MapPeriodNonTenMinTrend;
                                            trendHarmDecoder = MapPeriodNonTenMinHarmTrend;
                                            var varDuration = TimeSpan.FromTicks(10000L * reader.GetField<int>("TrendPeriod"));
                                            if(!pqdifMeterPoint.VarTrends.TryGetValue(varDuration, out pqdifTrend))
                                            {
                                                pqdifTrend = new PQDifTrend(varDuration);   
                                                pqdifMeterPoint.VarTrends.Add(varDuration, pqdifTrend);
                                            }
                                            if (!pqdifMeterPoint.VarTrendsHarms.TryGetValue(varDuration, out pqdifTrendHarms))
                                            {
                                                pqdifTrendHarms = new PQDifTrendHarms(varDuration);
                                                pqdifMeterPoint.VarTrendsHarms.Add(varDuration, pqdifTrendHarms);
                                            }
                                            break;
                                    }

                                    // Scale factors are built once per configuration and reused
                                    // for every row and event of that configuration.
                                    ScaleFactors sf = GetScaleFactors(meterConfig, meterConfigScaleFactors);
                                    TableDataHandler table;

                                    // Returns null when the row has no TrendRms blob. The harmonic
                                    // decode below still runs, so a row can add harmonics without
                                    // a main trend record.
                                    PQDifTrendRecord record =
                                        trendColumnMapper(reader, decoderSet, sf, out table);

                                    // Rebuilt for each row and keyed by harmonic number rounded to
                                    // one decimal. The harmonic mapper fills it; it is then copied
                                    // into per-harmonic trends.
                                    Dictionary<decimal, PQDifTrendHarmRecord> harmonicRecords =
                                        new Dictionary<decimal, PQDifTrendHarmRecord>();

                                    // The mapper returns false when the row has no TrendHarmonics
                                    // blob, and the dictionary stays empty.
                                    if (trendHarmDecoder(reader, harmonicRecords, decoderSet, sf))
                                        foreach (var keyValuePair in harmonicRecords)
                                        {
                                            var harmNo = keyValuePair.Key;
                                            var harmRecordTrend = pqdifTrendHarms.GetOrCreate(harmNo);
                                            harmRecordTrend.TrendRecords.Add(keyValuePair.Value);

                                            // A harmonic trend's min/max flag switches on the
                                            // first time any of its records has a channel-0
                                            // minimum. Once true, it never goes back to false.
                                            // Only the 10-minute harmonic mapper sets those
                                            // minimums.
                                            harmRecordTrend.MinMaxEnabled =
                                                harmRecordTrend.MinMaxEnabled ||
                                                keyValuePair.Value.V_RMS_MIN[0] != null;

                                            // The flag for the whole harmonic set becomes true as
                                            // soon as any single harmonic has min/max data.
                                            pqdifTrendHarms.MinMaxEnabled =
                                                pqdifTrendHarms.MinMaxEnabled || harmRecordTrend.MinMaxEnabled;
                                        }

                                    if (record != null)
                                    {
                                        pqdifTrend.TrendRecords.Add(record);
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Caches scale factors by ConfigID. They are created once with CreateScaleFactors and the
        /// same object is reused for every later lookup.
        /// </summary>
        private static ScaleFactors GetScaleFactors(MeterConfig meterConfig,
            Dictionary<int, ScaleFactors> meterConfigScaleFactors)
        {
            ScaleFactors sf;
            if (!meterConfigScaleFactors.TryGetValue(meterConfig.ConfigID, out sf))
            {
                sf = meterConfig.CreateScaleFactors();
                meterConfigScaleFactors[meterConfig.ConfigID] = sf;
            }

            return sf;
        }

        /// <summary>
        /// Returns the decoder set for a segment, loading and caching it on first use. The segment
        /// is looked up in the segments table to get its BlobDecoderSetKey. If the segment is not
        /// there, the segment id itself is passed as the key. A load failure is logged and returns
        /// null without caching, so each later row of that segment retries and logs again.
        /// </summary>
        private static DecoderSet GetDecoderSet(Dictionary<int, DecoderSet> decoderSetLookup,
            SegmentsTable segments, int rowSegId)
        {
            DecoderSet decoderSet = null;
            if (decoderSetLookup.TryGetValue(rowSegId, out decoderSet))
            {
                return decoderSet;
            }

            try
            {
                // Array.BinarySearch needs SegmentID to be in ascending order to find a match. It
                // returns a negative index when the id is absent.
                int segIndex = Array.BinarySearch(segments.SegmentID, rowSegId);
                if (segIndex < 0)
                {
                    decoderSet = DbAccess.GetBlobDecoderSet(rowSegId);
                }
                else
                {
                    decoderSet = DbAccess.GetBlobDecoderSet(segments.BlobDecoderSetKey[segIndex]);
                }
            }
            catch (Exception e)
            {
                _logger.Error(DbAccessLogs.ErrorLoadingDecoderSet, "Error while loading decoder for segment {0}", e,
                    rowSegId);
                return null;
            }

            // Whatever the load returned is cached, including null if it returned null without
            // throwing.
            decoderSetLookup[rowSegId] = decoderSet;
            return decoderSet;
        }

        /// <summary>
        /// Streams event rows with payloads. Each row's payload is decoded into a one-row table,
        /// mapped to an event record (MapEvent also adds it to the meter point), then enriched with
        /// block data loaded over the connection that is already open. When the reader is done,
        /// each meter point's events are sorted by start time.
        /// </summary>
        private static void AddEvents(MeterPoint meterPoint, DateTime? fromDate, DateTime? toDate, int? segId,
            string serialNumber, SegmentsTable segments,
            Dictionary<int, MonitorDefinition> monitorsLookup, Dictionary<int, int> segMeterConfigIdLookup,
            Dictionary<int, DecoderSet> decoderSetLookup, Dictionary<int, MeterConfig> meterConfigLookup,
            Dictionary<int, ScaleFactors> meterConfigScaleFactors, Dictionary<int, PQDifMeterPointRecord> pqdifMeterPoints)
        {
            using (IDbConnection connection = DbAccess.GetConnection(MeterDatabases.Data))
            {
                connection.Open();
                using (IDbCommand command = connection.CreateCommand())
                {
                    command.CommandText = GetSql(TrendTable.PQEvents, meterPoint.Id, fromDate, toDate, segId);

                    using (IDataReader reader = command.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            // Unlike AddTrends, this path never fetches a config for an unknown
                            // segment. The indexer below throws KeyNotFoundException unless Export
                            // or the trend pass has mapped the segment.
                            int currentSegId = reader.GetField<int>("SegmentID");

                            var currentMeterConfigId = segMeterConfigIdLookup[currentSegId];

                            MeterConfig meterConfig;
                            if (!meterConfigLookup.TryGetValue(currentMeterConfigId, out meterConfig))
                            {
                                _logger.Error(DbAccessLogs.MeterConfigNotFound,
                                    "Unable to find meter config for meter config id {0}", null, currentMeterConfigId);
                                continue;
                            }

                            // The decoder set is fetched before the time checks, so a segment's
                            // set is loaded and cached even if all its rows fall outside the
                            // range.
                            DecoderSet decoderSet = GetDecoderSet(decoderSetLookup, segments, currentSegId);

                            // The stored timestamp is compared with Ticks / 10, i.e. microseconds
                            // on the DateTime epoch. Example: a fromDate with Ticks
                            // 638,000,000,000,000,000 gives a bound of 63,800,000,000,000,000.
                            long timestamp = reader.GetField<long>("Timestamp");
                            if (fromDate.HasValue && timestamp < fromDate.Value.Ticks / 10)
                            {
                                continue;
                            }

                            // Rows later than toDate are skipped. A row exactly at toDate would
                            // pass this check, but the SQL upper bound has already excluded it.
                            if (toDate.HasValue && timestamp > toDate.Value.Ticks / 10)
                            {
                                continue;
                            }

                            // When the decoder set failed to load, the event row is dropped
                            // without further logging.
                            if (decoderSet != null)
                            {
                                PQDifMeterPointRecord pqdifMeterPoint = GetPQDifMeterPoint(meterPoint, currentMeterConfigId,
                                    serialNumber, meterConfig, pqdifMeterPoints);
                                if (pqdifMeterPoint.EffectiveFrom.Ticks == 0)
                                    pqdifMeterPoint.EffectiveFrom = fromDate ??
                                                                    reader.GetField<long>("Timestamp")
                                                                        .ConvertTimestamp();
                                
                                // Throws KeyNotFoundException if the event's MonitorID has no
                                // definition in monitorsLookup.
                                var monitorId = reader.GetField<int>("MonitorID");
                                MonitorDefinition monitor = monitorsLookup[monitorId];

                                byte[] data = reader.GetField<byte[]>("Payload");

                                // Event payloads are always decoded with the CycleRms decoder. The
                                // sub-decoder is chosen by the monitor's type, and channel
                                // defaults to 0 when the monitor has none.
                                BlobDecoder decoder = decoderSet[BlobDecoderTypes.CycleRms];
                                string subDecoderName = TableDataHandler.GetSubDecoderName(monitor.MonitorType);

                                var sf = GetScaleFactors(meterConfig, meterConfigScaleFactors);

                                // A one-row table is filled by DecodeAndMapEvent. MapEvent then
                                // reads duration, min/max, state and threshold values from that
                                // table's row 0.
                                TableDataHandler table = new TableDataHandler(1, decoder.GetSubDecoder(subDecoderName));
                                decoder.DecodeAndMapEvent(subDecoderName, monitor.ParameterType,
                                    monitor.Channel ?? 0,
                                    new BinaryReader(new MemoryStream(data)), table, 0, sf, null, sf.HasCurrent);

                                // The row timestamp is treated as the event end. MapEvent has
                                // already appended the record, or its digital I/O expansions, to
                                // the meter point's event list.
                                PQDifEventRecord pqdifEventRecord = MapEvent(timestamp.ConvertTimestamp(), meterPoint, meterConfig, monitor,
                                    pqdifMeterPoint, table);

                                // If the post-start window reaches or passes the pre-end window,
                                // one block load from PreStart to PostEnd covers both. Otherwise
                                // the start and end windows are loaded separately, which skips the
                                // block rows in between.
                                if (pqdifEventRecord.PostStartTimestamp >= pqdifEventRecord.PreEndTimestamp)
                                {
                                    AddDiagnosticData(connection, meterPoint, decoderSet,
                                        pqdifEventRecord.PreStartTimestamp,
                                        pqdifEventRecord.PostEndTimestamp, currentSegId, meterConfig, sf,
                                        pqdifEventRecord);
                                }
                                else
                                {
                                    // Start window first, then end window. Both write into the
                                    // same event record, and block trends and cycle trends are
                                    // deduplicated by timestamp.
                                    AddDiagnosticData(connection, meterPoint, decoderSet,
                                        pqdifEventRecord.PreStartTimestamp, pqdifEventRecord.PostStartTimestamp,
                                        currentSegId, meterConfig, sf, pqdifEventRecord);

                                    AddDiagnosticData(connection, meterPoint, decoderSet,
                                        pqdifEventRecord.PreEndTimestamp, pqdifEventRecord.PostEndTimestamp, currentSegId,
                                        meterConfig, sf, pqdifEventRecord);
                                }
                            }
                        }
                    }
                }
            }

            // Events are added in end-timestamp order, with digital I/O expansions and dip clones
            // appended as they are made. Start times can therefore be out of order. Example: an
            // event ending at 10:00:05 after 10 s starts at 09:59:55, before one that ended
            // earlier at 10:00:03 after 1 s.
            foreach (PQDifMeterPointRecord pqdifMeterPoint in pqdifMeterPoints.Values)
            {
                pqdifMeterPoint.Events.Sort((x, y) => x.StartTimestamp.CompareTo(y.StartTimestamp));
            }
        }

        /// <summary>
        /// Loads the block rows for this meter point between two timestamps and merges three kinds
        /// of data into the event: cycle RMS records, block trend records and waveform samples. The
        /// name of the second timestamp parameter does not limit the range; callers pass whichever
        /// window end they need.
        /// </summary>
        private static void AddDiagnosticData(IDbConnection connection, MeterPoint meterPoint, DecoderSet decoderSet,
            DateTime preStartTimestamp, DateTime postStartTimestamp, int rowSegId,
            MeterConfig meterConfig, ScaleFactors sf, PQDifEventRecord pqdifEventRecord)
        {
            BlocksTable blocksTable;


            // Harmonics and block delay are turned off for this load, and MaxBlockRowsOnLoad is
            // set to 30.
            DataDownloadSettings settings = new DataDownloadSettings(true)
            {
                DisableBlockDelay = true,
                DisableHarmonics = true,
                MaxBlockRowsOnLoad = 30,
            };
            // The meter point filter and the ordering are passed as raw SQL text that
            // LoadBlockData appends to its query. Rows arrive in timestamp order, so waveform
            // segments can be joined in sequence.
            DbAccess.LoadBlockData(0, preStartTimestamp, postStartTimestamp, null,
                new HashSet<int>(), out blocksTable, " AND MeterPointId = " + meterPoint.Id + " ORDER BY Timestamp", settings, connection);

            // A BlockID of 0 marks the end of the filled rows, the same convention as the segments
            // table.
            for (int i = 0; i < blocksTable.BlockID.Length; i++)
            {
                if (blocksTable.BlockID[i] == 0)
                    break;

                // Cycle Trends
                if (blocksTable.CycleData[i] != null)
                {
                    // Cycle data is decoded with the CycleRms decoder. MapCycleTrends skips cycle
                    // timestamps the event already holds, so overlapping windows do not duplicate
                    // cycles.
                    MapCycleTrends(pqdifEventRecord, decoderSet[BlobDecoderTypes.CycleRms], blocksTable.CycleData[i], sf);
                }
                
                // Block trends
                if (blocksTable.RmsData[i] != null && !pqdifEventRecord.BlockTrend.TrendRecords.Any(x => x.Timestamp == blocksTable.Timestamp[i]))
                {
                    // Added only when no existing block trend record has this block's timestamp,
                    // which stops the same block from being added twice when two windows load it.
                    // The check scans the whole list for every row.
                    PQDifTrendRecord record = MapBlockTrend(decoderSet[BlobDecoderTypes.BlockRms], blocksTable.RmsData[i], sf);

                    if (record != null)
                    {
                        pqdifEventRecord.BlockTrend.TrendRecords.Add(record);
                    }
                }
                
                // Waveforms
                if (blocksTable.WaveHeader[i] != null)
                {
                    // Raw wave data is parsed with the config's scale factors. MapWaveform then
                    // joins it to the previous waveform or starts a new one.
                    var waveform = WaveParser.Parse(blocksTable.WaveHeader[i], blocksTable.Waves[i], sf);
                    MapWaveform(pqdifEventRecord, meterConfig, waveform);
                }
            }
        }

        /// <summary>
        /// Contract for trend row mappers: decode the row's TrendRms blob into a record, or return
        /// null (table set to null) when the blob is absent. The decoded table is handed back
        /// through table so a wrapper can read more fields from it.
        /// </summary>
        public delegate PQDifTrendRecord TrendColumnMapperDelegate(IDataReader reader, DecoderSet decoderSet,
            ScaleFactors sf, out TableDataHandler table);

        /// <summary>
        /// Contract for harmonic mappers: fill harmonicRecords keyed by harmonic number rounded to
        /// one decimal, and return false when the row has no harmonic data.
        /// </summary>
        public delegate bool TrendHarmDecoderDelegate(IDataReader reader,
            Dictionary<decimal, PQDifTrendHarmRecord> harmonicRecords, 
            DecoderSet decoderSet,
            ScaleFactors sf);

        /// <summary>
        /// 10-minute variant. It runs the general mapper first, then moves the short-term flicker
        /// values to FLICKER_PST and fills FLICKER_PLT from the same decoded table. Min and max
        /// fields are decoded from the TrendRmsMin and TrendRmsMax blobs only when both are
        /// present.
        /// </summary>
        public static PQDifTrendRecord MapTenMinTrend(IDataReader reader, DecoderSet decoderSet, ScaleFactors sf,
            out TableDataHandler table)
        {
            var pqdifTrend = MapPeriodNonTenMinTrend(reader, decoderSet, sf, out table);
            // The general mapper stored short-term flicker in FLICKER. It is moved to FLICKER_PST,
            // and FLICKER becomes a fresh four-element array of nulls.
            pqdifTrend.FLICKER_PST = pqdifTrend.FLICKER;
            pqdifTrend.FLICKER = new double?[4];
            // Long-term flicker for channels 0 to 3 is read from the table the general mapper
            // decoded. This is why that table is passed back through the out parameter.
            pqdifTrend.FLICKER_PLT[0] = table.FlickerLT<double?>(0);
            pqdifTrend.FLICKER_PLT[1] = table.FlickerLT<double?>(1);
            pqdifTrend.FLICKER_PLT[2] = table.FlickerLT<double?>(2);
            pqdifTrend.FLICKER_PLT[3] = table.FlickerLT<double?>(3);

            // Clears the out value after use, so the caller in AddTrends always gets null from
            // this mapper.
            table = null;

            var minData = reader.GetField<byte[]>("TrendRmsMin");
            var maxData = reader.GetField<byte[]>("TrendRmsMax");

            // With only one of the two blobs present, no min or max field is set, and the record
            // keeps only the average values.
            if (minData != null && maxData != null)
            {
                var decoder = decoderSet[BlobDecoderTypes.TrendRmsMax];

                TableDataHandler handlerMax = new TableDataHandler(1, decoder);
                decoder.Decode(new BinaryReader(new MemoryStream(maxData)), handlerMax, 0, sf, sf.HasCurrent);

                decoder = decoderSet[BlobDecoderTypes.TrendRmsMin];
                TableDataHandler handlerMin = new TableDataHandler(1, decoder);
                decoder.Decode(new BinaryReader(new MemoryStream(minData)), handlerMin, 0, sf, sf.HasCurrent);

                // In every pair below, the minimum comes from the min handler with the flag false,
                // and the maximum from the max handler with the flag true.
                pqdifTrend.FREQUENCY_MIN = handlerMin.Frequency<double?>(0, false);
                pqdifTrend.FREQUENCY_MAX = handlerMax.Frequency<double?>(0, true);

                pqdifTrend.V_RMS_MIN[0] = handlerMin.VRms<double?>(0, 0, false);
                pqdifTrend.V_RMS_MIN[1] = handlerMin.VRms<double?>(1, 0, false);
                pqdifTrend.V_RMS_MIN[2] = handlerMin.VRms<double?>(2, 0, false);
                pqdifTrend.V_RMS_MIN[3] = handlerMin.VRms<double?>(3, 0, false);

                pqdifTrend.V_RMS_MAX[0] = handlerMax.VRms<double?>(0, 0, true);
                pqdifTrend.V_RMS_MAX[1] = handlerMax.VRms<double?>(1, 0, true);
                pqdifTrend.V_RMS_MAX[2] = handlerMax.VRms<double?>(2, 0, true);
                pqdifTrend.V_RMS_MAX[3] = handlerMax.VRms<double?>(3, 0, true);

                pqdifTrend.V_THD_MIN[0] = handlerMin.VTHD<double?>(0, 0, false);
                pqdifTrend.V_THD_MIN[1] = handlerMin.VTHD<double?>(1, 0, false);
                pqdifTrend.V_THD_MIN[2] = handlerMin.VTHD<double?>(2, 0, false);
                pqdifTrend.V_THD_MIN[3] = handlerMin.VTHD<double?>(3, 0, false);

                pqdifTrend.V_THD_MAX[0] = handlerMax.VTHD<double?>(0, 0, true);
                pqdifTrend.V_THD_MAX[1] = handlerMax.VTHD<double?>(1, 0, true);
                pqdifTrend.V_THD_MAX[2] = handlerMax.VTHD<double?>(2, 0, true);
                pqdifTrend.V_THD_MAX[3] = handlerMax.VTHD<double?>(3, 0, true);

                pqdifTrend.V_UNBALANCE_MIN = handlerMin.VUnbalance<double?>(0, false);
                pqdifTrend.V_UNBALANCE_MAX = handlerMax.VUnbalance<double?>(0, true);


                // Current minimums and maximums are set only when the configuration measures
                // current. Otherwise those arrays keep their defaults.
                if (sf.HasCurrent)
                {
                    pqdifTrend.I_RMS_MIN[0] = handlerMin.IRms<double?>(0, 0, false);
                    pqdifTrend.I_RMS_MIN[1] = handlerMin.IRms<double?>(1, 0, false);
                    pqdifTrend.I_RMS_MIN[2] = handlerMin.IRms<double?>(2, 0, false);
                    pqdifTrend.I_RMS_MIN[3] = handlerMin.IRms<double?>(3, 0, false);

                    pqdifTrend.I_RMS_MAX[0] = handlerMax.IRms<double?>(0, 0, true);
                    pqdifTrend.I_RMS_MAX[1] = handlerMax.IRms<double?>(1, 0, true);
                    pqdifTrend.I_RMS_MAX[2] = handlerMax.IRms<double?>(2, 0, true);
                    pqdifTrend.I_RMS_MAX[3] = handlerMax.IRms<double?>(3, 0, true);

                    pqdifTrend.I_THD_MIN[0] = handlerMin.ITHD<double?>(0, 0, false);
                    pqdifTrend.I_THD_MIN[1] = handlerMin.ITHD<double?>(1, 0, false);
                    pqdifTrend.I_THD_MIN[2] = handlerMin.ITHD<double?>(2, 0, false);
                    pqdifTrend.I_THD_MIN[3] = handlerMin.ITHD<double?>(3, 0, false);
                    pqdifTrend.I_THD_MAX[0] = handlerMax.ITHD<double?>(0, 0, true);
                    pqdifTrend.I_THD_MAX[1] = handlerMax.ITHD<double?>(1, 0, true);
                    pqdifTrend.I_THD_MAX[2] = handlerMax.ITHD<double?>(2, 0, true);
                    pqdifTrend.I_THD_MAX[3] = handlerMax.ITHD<double?>(3, 0, true);
                    pqdifTrend.I_TDD_MIN[0] = handlerMin.ITDD<double?>(0, 0, false);
                    pqdifTrend.I_TDD_MIN[1] = handlerMin.ITDD<double?>(1, 0, false);
                    pqdifTrend.I_TDD_MIN[2] = handlerMin.ITDD<double?>(2, 0, false);
                    pqdifTrend.I_TDD_MIN[3] = handlerMin.ITDD<double?>(3, 0, false);
                    pqdifTrend.I_TDD_MAX[0] = handlerMax.ITDD<double?>(0, 0, true);
                    pqdifTrend.I_TDD_MAX[1] = handlerMax.ITDD<double?>(1, 0, true);
                    pqdifTrend.I_TDD_MAX[2] = handlerMax.ITDD<double?>(2, 0, true);
                    pqdifTrend.I_TDD_MAX[3] = handlerMax.ITDD<double?>(3, 0, true);

                    pqdifTrend.I_UNBALANCE_MIN = handlerMin.IUnbalance<double?>(0, false);
                    pqdifTrend.I_UNBALANCE_MAX = handlerMax.IUnbalance<double?>(0, true);

                    pqdifTrend.K_FACTOR_MIN[0] = handlerMin.KFactor<double?>(0, 0, false);
                    pqdifTrend.K_FACTOR_MIN[1] = handlerMin.KFactor<double?>(1, 0, false);
                    pqdifTrend.K_FACTOR_MIN[2] = handlerMin.KFactor<double?>(2, 0, false);
                    pqdifTrend.K_FACTOR_MIN[3] = handlerMin.KFactor<double?>(3, 0, false);
                    pqdifTrend.K_FACTOR_MAX[0] = handlerMax.KFactor<double?>(0, 0, true);
                    pqdifTrend.K_FACTOR_MAX[1] = handlerMax.KFactor<double?>(1, 0, true);
                    pqdifTrend.K_FACTOR_MAX[2] = handlerMax.KFactor<double?>(2, 0, true);
                    pqdifTrend.K_FACTOR_MAX[3] = handlerMax.KFactor<double?>(3, 0, true);

                    pqdifTrend.CREST_FACTOR_MIN[0] = handlerMin.CrestFactor<double?>(0, 0, false);
                    pqdifTrend.CREST_FACTOR_MIN[1] = handlerMin.CrestFactor<double?>(1, 0, false);
                    pqdifTrend.CREST_FACTOR_MIN[2] = handlerMin.CrestFactor<double?>(2, 0, false);
                    pqdifTrend.CREST_FACTOR_MIN[3] = handlerMin.CrestFactor<double?>(3, 0, false);
                    pqdifTrend.CREST_FACTOR_MAX[0] = handlerMax.CrestFactor<double?>(0, 0, true);
                    pqdifTrend.CREST_FACTOR_MAX[1] = handlerMax.CrestFactor<double?>(1, 0, true);
                    pqdifTrend.CREST_FACTOR_MAX[2] = handlerMax.CrestFactor<double?>(2, 0, true);
                    pqdifTrend.CREST_FACTOR_MAX[3] = handlerMax.CrestFactor<double?>(3, 0, true);
                }
            }

            return pqdifTrend;
        }


        /// <summary>
        /// General mapper for trend periods other than 10 minutes, and the base for the 10-minute
        /// mapper. It decodes the TrendRms blob into a one-row table, then copies timestamp,
        /// frequency, voltage, unbalance and flicker values. Current, power and power-factor values
        /// are copied only when scale factors report current. It returns null and sets table to
        /// null when the row has no RMS blob.
        /// </summary>
        public static PQDifTrendRecord MapPeriodNonTenMinTrend(IDataReader reader, DecoderSet decoderSet,
            ScaleFactors sf, out TableDataHandler table)
        {
            var pqdifTrend = new PQDifTrendRecord();
            var rmsData = reader.GetField<byte[]>("TrendRms");
            if (rmsData == null)
            {
                table = null;
                return null;
            }

            var rmsReader = new BinaryReader(new MemoryStream(rmsData));

            var decoder = decoderSet[BlobDecoderTypes.TrendRms];
            table = new TableDataHandler(1, decoder);
            decoder.Decode(rmsReader, table, 0, sf, sf.HasCurrent);

            // The record timestamp comes from the decoded blob, not from the row's Timestamp
            // column.
            pqdifTrend.Timestamp = table.Timestamp(0);

            pqdifTrend.FREQUENCY = table.Frequency<double?>(0);

            pqdifTrend.V_RMS[0] = table.VRms<double?>(0, 0);
            pqdifTrend.V_RMS[1] = table.VRms<double?>(1, 0);
            pqdifTrend.V_RMS[2] = table.VRms<double?>(2, 0);
            pqdifTrend.V_RMS[3] = table.VRms<double?>(3, 0);

            // V_RMS_UNDER and V_RMS_OVER are filled with the same per-channel RMS reading as
            // V_RMS.
            pqdifTrend.V_RMS_UNDER[0] = table.VRms<double?>(0, 0);
            pqdifTrend.V_RMS_UNDER[1] = table.VRms<double?>(1, 0);
            pqdifTrend.V_RMS_UNDER[2] = table.VRms<double?>(2, 0);
            pqdifTrend.V_RMS_UNDER[3] = table.VRms<double?>(3, 0);
            pqdifTrend.V_RMS_OVER[0] = table.VRms<double?>(0, 0);
            pqdifTrend.V_RMS_OVER[1] = table.VRms<double?>(1, 0);
            pqdifTrend.V_RMS_OVER[2] = table.VRms<double?>(2, 0);
            pqdifTrend.V_RMS_OVER[3] = table.VRms<double?>(3, 0);

            pqdifTrend.V_THD[0] = table.VTHD<double?>(0, 0);
            pqdifTrend.V_THD[1] = table.VTHD<double?>(1, 0);
            pqdifTrend.V_THD[2] = table.VTHD<double?>(2, 0);
            pqdifTrend.V_THD[3] = table.VTHD<double?>(3, 0);

            pqdifTrend.V_POS_MAG = table.VPosMag<double?>(0);
            pqdifTrend.V_NEG_MAG = table.VNegMag<double?>(0);
            pqdifTrend.V_ZERO_MAG = table.VZeroMag<double?>(0);

            pqdifTrend.V_UNBALANCE = table.VUnbalance<double?>(0);

            pqdifTrend.FLICKER[0] = table.Flicker<double?>(0, 0);
            pqdifTrend.FLICKER[1] = table.Flicker<double?>(1, 0);
            pqdifTrend.FLICKER[2] = table.Flicker<double?>(2, 0);
            pqdifTrend.FLICKER[3] = table.Flicker<double?>(3, 0);

            // Without current, every current, power, angle and power-factor field keeps its
            // default.
            if (sf.HasCurrent)
            {
                pqdifTrend.I_RMS[0] = table.IRms<double?>(0, 0);
                pqdifTrend.I_RMS[1] = table.IRms<double?>(1, 0);
                pqdifTrend.I_RMS[2] = table.IRms<double?>(2, 0);
                pqdifTrend.I_RMS[3] = table.IRms<double?>(3, 0);

                pqdifTrend.I_THD[0] = table.ITHD<double?>(0, 0);
                pqdifTrend.I_THD[1] = table.ITHD<double?>(1, 0);
                pqdifTrend.I_THD[2] = table.ITHD<double?>(2, 0);
                pqdifTrend.I_THD[3] = table.ITHD<double?>(3, 0);

                pqdifTrend.I_TDD[0] = table.ITDD<double?>(0, 0);
                pqdifTrend.I_TDD[1] = table.ITDD<double?>(1, 0);
                pqdifTrend.I_TDD[2] = table.ITDD<double?>(2, 0);
                pqdifTrend.I_TDD[3] = table.ITDD<double?>(3, 0);

                pqdifTrend.I_POS_MAG = table.IPosMag<double?>(0);
                pqdifTrend.I_NEG_MAG = table.INegMag<double?>(0);
                pqdifTrend.I_ZERO_MAG = table.IZeroMag<double?>(0);

                pqdifTrend.I_UNBALANCE = table.IUnbalance<double?>(0);

                pqdifTrend.CREST_FACTOR[0] = table.CrestFactor<double?>(0, 0);
                pqdifTrend.CREST_FACTOR[1] = table.CrestFactor<double?>(1, 0);
                pqdifTrend.CREST_FACTOR[2] = table.CrestFactor<double?>(2, 0);
                pqdifTrend.CREST_FACTOR[3] = table.CrestFactor<double?>(3, 0);

                pqdifTrend.K_FACTOR[0] = table.KFactor<double?>(0, 0);
                pqdifTrend.K_FACTOR[1] = table.KFactor<double?>(1, 0);
                pqdifTrend.K_FACTOR[2] = table.KFactor<double?>(2, 0);
                pqdifTrend.K_FACTOR[3] = table.KFactor<double?>(3, 0);

                pqdifTrend.P[0] = table.P<double?>(0, 0);
                pqdifTrend.P[1] = table.P<double?>(1, 0);
                pqdifTrend.P[2] = table.P<double?>(2, 0);
                pqdifTrend.P[3] = table.P<double?>(3, 0);
                pqdifTrend.P_TOTAL = table.PTotal<double?>(0);

                pqdifTrend.Q[0] = table.Q<double?>(0, 0);
                pqdifTrend.Q[1] = table.Q<double?>(1, 0);
                pqdifTrend.Q[2] = table.Q<double?>(2, 0);
                pqdifTrend.Q[3] = table.Q<double?>(3, 0);
                pqdifTrend.Q_TOTAL = table.QTotal<double?>(0);

                pqdifTrend.S[0] = table.S<double?>(0, 0);
                pqdifTrend.S[1] = table.S<double?>(1, 0);
                pqdifTrend.S[2] = table.S<double?>(2, 0);
                pqdifTrend.S[3] = table.S<double?>(3, 0);
                pqdifTrend.S_TOTAL = table.STotal<double?>(0);

                pqdifTrend.P_ANGLE[0] = table.PowerAngle<double?>(0, 0);
                pqdifTrend.P_ANGLE[1] = table.PowerAngle<double?>(1, 0);
                pqdifTrend.P_ANGLE[2] = table.PowerAngle<double?>(2, 0);
                pqdifTrend.P_ANGLE[3] = table.PowerAngle<double?>(3, 0);
                pqdifTrend.P_ANGLE_TOTAL = table.PowerAngleTotal<double?>(0);

                // The power-factor accessors are the only ones called without a type argument.
                pqdifTrend.P_FACTOR[0] = table.PowerFactor(0, 0);
                pqdifTrend.P_FACTOR[1] = table.PowerFactor(1, 0);
                pqdifTrend.P_FACTOR[2] = table.PowerFactor(2, 0);
                pqdifTrend.P_FACTOR[3] = table.PowerFactor(3, 0);
                pqdifTrend.P_FACTOR_TOTAL = table.PowerFactorTotal(0);

                pqdifTrend.P_FUND[0] = table.PFundam<double?>(0, 0);
                pqdifTrend.P_FUND[1] = table.PFundam<double?>(1, 0);
                pqdifTrend.P_FUND[2] = table.PFundam<double?>(2, 0);
                pqdifTrend.P_FUND[3] = table.PFundam<double?>(3, 0);
                pqdifTrend.P_FUND_TOTAL = table.PFundamTotal<double?>(0);

                pqdifTrend.Q_FUND[0] = table.QFundam<double?>(0, 0);
                pqdifTrend.Q_FUND[1] = table.QFundam<double?>(1, 0);
                pqdifTrend.Q_FUND[2] = table.QFundam<double?>(2, 0);
                pqdifTrend.Q_FUND[3] = table.QFundam<double?>(3, 0);
                pqdifTrend.Q_FUND_TOTAL = table.QFundamTotal<double?>(0);

                pqdifTrend.S_FUND[0] = table.SFundam<double?>(0, 0);
                pqdifTrend.S_FUND[1] = table.SFundam<double?>(1, 0);
                pqdifTrend.S_FUND[2] = table.SFundam<double?>(2, 0);
                pqdifTrend.S_FUND[3] = table.SFundam<double?>(3, 0);
                pqdifTrend.S_FUND_TOTAL = table.SFundamTotal<double?>(0);

                pqdifTrend.P_ANGLE_FUND[0] = table.FundamPowerAngle<double?>(0, 0);
                pqdifTrend.P_ANGLE_FUND[1] = table.FundamPowerAngle<double?>(1, 0);
                pqdifTrend.P_ANGLE_FUND[2] = table.FundamPowerAngle<double?>(2, 0);
                pqdifTrend.P_ANGLE_FUND[3] = table.FundamPowerAngle<double?>(3, 0);
                pqdifTrend.P_ANGLE_FUND_TOTAL = table.FundamPowerAngleTotal<double?>(0);
            }

            return pqdifTrend;
        }

        /// <summary>
        /// 10-minute harmonic mapper. It first builds the average records through the general
        /// harmonic mapper; if that finds no data, it returns false and leaves the min/max blobs
        /// unread. Otherwise it decodes the min and max blobs and writes their per-channel values
        /// into the records already keyed by harmonic number.
        /// </summary>
        public static bool MapTenMinHarmTrend(IDataReader reader, Dictionary<decimal, PQDifTrendHarmRecord> harmonicRecords,
            DecoderSet decoderSet, ScaleFactors sf)
        {
            if (!MapPeriodNonTenMinHarmTrend(reader, harmonicRecords, decoderSet, sf))
                return false;

            var minData = reader.GetField<byte[]>("TrendHarmonicsMin");
            var maxData = reader.GetField<byte[]>("TrendHarmonicsMax");

            // Min/max harmonics are added only when both blobs are present. Without them, the call
            // still returns true with the average records.
            if (minData != null && maxData != null)
            {
                // The row timestamp is passed to DecodeHarmonics for both blobs, matching the
                // timestamp the general mapper gave each record.
                var timestamp = reader.GetField<long>("Timestamp").ConvertTimestamp();

                var decoderMax = decoderSet[BlobDecoderTypes.HarmRmsMax];
                // Harmonic blobs are zlib-compressed and are inflated with Ionic.Zlib before
                // decoding. The HarmonicMask is built with true, the same argument the general
                // mapper uses.
                var harmonicsTableMax = decoderMax.DecodeHarmonics(ZlibStream.UncompressBuffer(maxData),
                    new HarmonicMask(true), sf, sf.HasCurrent, false, timestamp);

                var lookupMax = decoderMax.GetSourceFieldLookup();

                var decoderMin = decoderSet[BlobDecoderTypes.HarmRmsMin];
                var harmonicsTableMin = decoderMin.DecodeHarmonics(ZlibStream.UncompressBuffer(minData),
                    new HarmonicMask(true), sf, sf.HasCurrent, false, timestamp);

                var lookupMin = decoderMin.GetSourceFieldLookup();

                // Min and max rows are read in parallel by index. This assumes both tables hold
                // the same harmonics in the same order, and dataMax must have at least as many
                // rows as dataMin.
                var dataMin = harmonicsTableMin.GetAllData(decoderMin);
                var dataMax = harmonicsTableMax.GetAllData(decoderMax);

                for (int i = 0, len = dataMin.Length; i < len; i++)
                {
                    var dataMinRow = dataMin[i];
                    var dataMaxRow = dataMax[i];

                    // Same rounding as the general mapper, so the keys match. Example: 2.9999 × 10
                    // = 29.999, rounded to 30, then 30 / 10 = 3.0; 0.54 × 10 rounds to 5, giving
                    // 0.5.
                    var harmNo = (decimal)(int)Math.Round((double)dataMinRow[lookupMin["HarmonicNumber"]] * 10) / 10;

                    // The dictionary indexer throws KeyNotFoundException if a harmonic in the min
                    // table was missing from the average decode.
                    var harmRecord = harmonicRecords[harmNo];

                    harmRecord.V_RMS_MAX[0] =
                        (float)dataMaxRow[lookupMax[PQFields.GetFieldName("VRms", 0, true)]];
                    harmRecord.V_RMS_MAX[1] =
                        (float)dataMaxRow[lookupMax[PQFields.GetFieldName("VRms", 1, true)]];
                    harmRecord.V_RMS_MAX[2] =
                        (float)dataMaxRow[lookupMax[PQFields.GetFieldName("VRms", 2, true)]];
                    harmRecord.V_RMS_MAX[3] =
                        (float)dataMaxRow[lookupMax[PQFields.GetFieldName("VRms", 3, true)]];

                    harmRecord.V_RMS_MIN[0] =
                        (float)dataMinRow[lookupMin[PQFields.GetFieldName("VRms", 0, false)]];
                    harmRecord.V_RMS_MIN[1] =
                        (float)dataMinRow[lookupMin[PQFields.GetFieldName("VRms", 1, false)]];
                    harmRecord.V_RMS_MIN[2] =
                        (float)dataMinRow[lookupMin[PQFields.GetFieldName("VRms", 2, false)]];
                    harmRecord.V_RMS_MIN[3] =
                        (float)dataMinRow[lookupMin[PQFields.GetFieldName("VRms", 3, false)]];

                    // Current min/max is filled only when the configuration measures current, the
                    // same rule as the average values.
                    if (sf.HasCurrent)
                    {
                        harmRecord.I_RMS_MAX[0] =
                            (float)dataMaxRow[lookupMax[PQFields.GetFieldName("IRms", 0, true)]];
                        harmRecord.I_RMS_MAX[1] =
                            (float)dataMaxRow[lookupMax[PQFields.GetFieldName("IRms", 1, true)]];
                        harmRecord.I_RMS_MAX[2] =
                            (float)dataMaxRow[lookupMax[PQFields.GetFieldName("IRms", 2, true)]];
                        harmRecord.I_RMS_MAX[3] =
                            (float)dataMaxRow[lookupMax[PQFields.GetFieldName("IRms", 3, true)]];

                        harmRecord.I_RMS_MIN[0] =
                            (float)dataMinRow[lookupMin[PQFields.GetFieldName("IRms", 0, false)]];
                        harmRecord.I_RMS_MIN[1] =
                            (float)dataMinRow[lookupMin[PQFields.GetFieldName("IRms", 1, false)]];
                        harmRecord.I_RMS_MIN[2] =
                            (float)dataMinRow[lookupMin[PQFields.GetFieldName("IRms", 2, false)]];
                        harmRecord.I_RMS_MIN[3] =
                            (float)dataMinRow[lookupMin[PQFields.GetFieldName("IRms", 3, false)]];
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Decodes the zlib-compressed TrendHarmonics blob into one record per harmonic number,
        /// keyed by that number rounded to one decimal place. Each record carries the row timestamp
        /// plus voltage for channels 0 to 3, and current for the same channels when scale factors
        /// report current. It returns false when the blob is absent.
        /// </summary>
        public static bool MapPeriodNonTenMinHarmTrend(IDataReader reader,
            Dictionary<decimal, PQDifTrendHarmRecord> harmonicRecords, 
            DecoderSet decoderSet, ScaleFactors sf)
        {
            var harmonicsData = reader.GetField<byte[]>("TrendHarmonics");
            if (harmonicsData == null)
            {
                return false;
            }

            var decoder = decoderSet[BlobDecoderTypes.HarmRms];
            var timestamp = reader.GetField<long>("Timestamp").ConvertTimestamp();
            var harmonicsTable = decoder.DecodeHarmonics(ZlibStream.UncompressBuffer(harmonicsData), new HarmonicMask(true), sf, sf.HasCurrent, false,
                timestamp);
            var lookup = decoder.GetSourceFieldLookup();
            var data = harmonicsTable.GetAllData(decoder);

            foreach (var dataRow in data)
            {
                // Harmonic numbers are rounded to tenths so decoded floating values match across
                // rows and between the average, min and max tables.
                var harmNo = (decimal)(int)Math.Round((double)dataRow[lookup["HarmonicNumber"]] * 10) / 10;

                var harmRecord = new PQDifTrendHarmRecord {HarmNo = harmNo};
                // If two decoded rows round to the same harmonic number, the later record replaces
                // the earlier one in the dictionary.
                harmonicRecords[harmNo] = harmRecord;

                harmRecord.Timestamp = timestamp;

                harmRecord.V_RMS[0] = (float) dataRow[lookup[PQFields.GetFieldName("VRms", 0)]];
                harmRecord.V_RMS[1] = (float) dataRow[lookup[PQFields.GetFieldName("VRms", 1)]];
                harmRecord.V_RMS[2] = (float) dataRow[lookup[PQFields.GetFieldName("VRms", 2)]];
                harmRecord.V_RMS[3] = (float) dataRow[lookup[PQFields.GetFieldName("VRms", 3)]];

                if (sf.HasCurrent)
                {
                    harmRecord.I_RMS[0] = (float) dataRow[lookup[PQFields.GetFieldName("IRms", 0)]];
                    harmRecord.I_RMS[1] = (float) dataRow[lookup[PQFields.GetFieldName("IRms", 1)]];
                    harmRecord.I_RMS[2] = (float) dataRow[lookup[PQFields.GetFieldName("IRms", 2)]];
                    harmRecord.I_RMS[3] = (float) dataRow[lookup[PQFields.GetFieldName("IRms", 3)]];
                }
            }

            return true;
        }

        /// <summary>
        /// Decodes consecutive cycle records from one block's cycle blob and appends them to the
        /// event's cycle trend. The seen set is seeded from timestamps already present, so records
        /// from overlapping block loads are not duplicated.
        /// </summary>
        public static void MapCycleTrends(PQDifEventRecord pQDifEvent, BlobDecoder decoder, byte[] data,
            ScaleFactors sf)
        {
            var binaryReader = new BinaryReader(new MemoryStream(data));

            // avoid cycles with the same timestamp
            var uniqueTimeStamps = new HashSet<DateTime>(pQDifEvent.CycleTrend.TrendRecords.Select(x => x.Timestamp));

            // Each Decode call consumes one cycle from the shared BinaryReader. The loop ends when
            // the stream is used up or a decode throws.
            while (binaryReader.HasMoreData())
            {
                try
                {
                    TableDataHandler handler = new TableDataHandler(1, decoder);
                    decoder.Decode(binaryReader, handler, 0, sf, sf.HasCurrent);

                    // The record is always decoded before the duplicate check, so the reader moves
                    // past duplicated cycles.
                    var timestamp = handler.Timestamp(0);

                    // avoid cycles with the same timestamp
                    if (uniqueTimeStamps.Contains(timestamp))
                        continue;

                    // The timestamp is recorded before the field mapping. A duplicate later in the
                    // same blob is skipped even if this record's mapping fails.
                    uniqueTimeStamps.Add(timestamp);
                    
                    var record = new PQDifTrendRecord();
                    record.Timestamp = timestamp;

                    record.V_RMS[0] = handler.VRms<double?>(0, 0);
                    record.V_RMS[1] = handler.VRms<double?>(1, 0);
                    record.V_RMS[2] = handler.VRms<double?>(2, 0);
                    record.V_RMS[3] = handler.VRms<double?>(3, 0);

                    if (sf.HasCurrent)
                    {
                        record.I_RMS[0] = handler.IRms<double?>(0, 0);
                        record.I_RMS[1] = handler.IRms<double?>(1, 0);
                        record.I_RMS[2] = handler.IRms<double?>(2, 0);
                        record.I_RMS[3] = handler.IRms<double?>(3, 0);

                        record.CREST_FACTOR[0] = handler.CrestFactor<double?>(0, 0);
                        record.CREST_FACTOR[1] = handler.CrestFactor<double?>(1, 0);
                        record.CREST_FACTOR[2] = handler.CrestFactor<double?>(2, 0);
                        record.CREST_FACTOR[3] = handler.CrestFactor<double?>(3, 0);

                        record.P[0] = handler.P<double?>(0, 0);
                        record.P[1] = handler.P<double?>(1, 0);
                        record.P[2] = handler.P<double?>(2, 0);
                        record.P[3] = handler.P<double?>(3, 0);
                        record.P_TOTAL = handler.PTotal<double?>(0);

                        record.Q[0] = handler.Q<double?>(0, 0);
                        record.Q[1] = handler.Q<double?>(1, 0);
                        record.Q[2] = handler.Q<double?>(2, 0);
                        record.Q[3] = handler.Q<double?>(3, 0);
                        record.Q_TOTAL = handler.QTotal<double?>(0);

                        record.S[0] = handler.S<double?>(0, 0);
                        record.S[1] = handler.S<double?>(1, 0);
                        record.S[2] = handler.S<double?>(2, 0);
                        record.S[3] = handler.S<double?>(3, 0);
                        record.S_TOTAL = handler.STotal<double?>(0);

                        record.P_ANGLE[0] = handler.PowerAngle<double?>(0, 0);
                        record.P_ANGLE[1] = handler.PowerAngle<double?>(1, 0);
                        record.P_ANGLE[2] = handler.PowerAngle<double?>(2, 0);
                        record.P_ANGLE[3] = handler.PowerAngle<double?>(3, 0);
                        record.P_ANGLE_TOTAL = handler.PowerAngleTotal<double?>(0);

                        record.P_FACTOR[0] = handler.PowerFactor(0, 0);
                        record.P_FACTOR[1] = handler.PowerFactor(1, 0);
                        record.P_FACTOR[2] = handler.PowerFactor(2, 0);
                        record.P_FACTOR[3] = handler.PowerFactor(3, 0);
                        record.P_FACTOR_TOTAL = handler.PowerFactorTotal(0);

                        record.P_FUND[0] = handler.PFundam<double?>(0, 0);
                        record.P_FUND[1] = handler.PFundam<double?>(1, 0);
                        record.P_FUND[2] = handler.PFundam<double?>(2, 0);
                        record.P_FUND[3] = handler.PFundam<double?>(3, 0);
                        record.P_FUND_TOTAL = handler.PFundamTotal<double?>(0);

                        record.Q_FUND[0] = handler.QFundam<double?>(0, 0);
                        record.Q_FUND[1] = handler.QFundam<double?>(1, 0);
                        record.Q_FUND[2] = handler.QFundam<double?>(2, 0);
                        record.Q_FUND[3] = handler.QFundam<double?>(3, 0);
                        record.Q_FUND_TOTAL = handler.QFundamTotal<double?>(0);

                        record.S_FUND[0] = handler.SFundam<double?>(0, 0);
                        record.S_FUND[1] = handler.SFundam<double?>(1, 0);
                        record.S_FUND[2] = handler.SFundam<double?>(2, 0);
                        record.S_FUND[3] = handler.SFundam<double?>(3, 0);
                        record.S_FUND_TOTAL = handler.SFundamTotal<double?>(0);

                        record.P_ANGLE_FUND[0] = handler.FundamPowerAngle<double?>(0, 0);
                        record.P_ANGLE_FUND[1] = handler.FundamPowerAngle<double?>(1, 0);
                        record.P_ANGLE_FUND[2] = handler.FundamPowerAngle<double?>(2, 0);
                        record.P_ANGLE_FUND[3] = handler.FundamPowerAngle<double?>(3, 0);
                        record.P_ANGLE_FUND_TOTAL = handler.FundamPowerAngleTotal<double?>(0);
                    }

                    pQDifEvent.CycleTrend.TrendRecords.Add(record);
                }
                catch (Exception ex)
                {
                    // A failure stops this blob's decode. Cycles added before the failure stay on
                    // the event; the failing cycle and any after it are lost.
                    _logger.Error(DbAccessLogs.ErrorReadingCycleData, "Error reading cycle data", ex);
                    break;
                }
            }
        }

        /// <summary>
        /// Decodes one block RMS blob into a single trend record. Compared with the trend mapper,
        /// it also fills the angles of the symmetrical components, and it has no under/over voltage
        /// or long-term flicker fields. Current-related fields are filled only when scale factors
        /// report current. It never returns null.
        /// </summary>
        public static PQDifTrendRecord MapBlockTrend(BlobDecoder decoder, byte[] data, ScaleFactors sf)
        {
            PQDifTrendRecord record = new PQDifTrendRecord();

            var tableDataHandler = new TableDataHandler(1, decoder);
            decoder.Decode(new BinaryReader(new MemoryStream(data)), tableDataHandler, 0, sf, sf.HasCurrent);

            record.Timestamp = tableDataHandler.Timestamp(0);
            record.FREQUENCY = tableDataHandler.Frequency<double?>(0);
            record.V_RMS[0] = tableDataHandler.VRms<double?>(0, 0);
            record.V_RMS[1] = tableDataHandler.VRms<double?>(1, 0);
            record.V_RMS[2] = tableDataHandler.VRms<double?>(2, 0);
            record.V_RMS[3] = tableDataHandler.VRms<double?>(3, 0);
            record.V_THD[0] = tableDataHandler.VTHD<double?>(0, 0);
            record.V_THD[1] = tableDataHandler.VTHD<double?>(1, 0);
            record.V_THD[2] = tableDataHandler.VTHD<double?>(2, 0);
            record.V_THD[3] = tableDataHandler.VTHD<double?>(3, 0);
            record.V_POS_MAG = tableDataHandler.VPosMag<double?>(0);
            // Positive, negative and zero sequence angles are only read here. The periodic trend
            // mapper copies magnitudes only.
            record.V_POS_ANG = tableDataHandler.VPosAng<double?>(0);
            record.V_NEG_MAG = tableDataHandler.VNegMag<double?>(0);
            record.V_NEG_ANG = tableDataHandler.VNegAng<double?>(0);
            record.V_ZERO_MAG = tableDataHandler.VZeroMag<double?>(0);
            record.V_ZERO_ANG = tableDataHandler.VZeroAng<double?>(0);
            record.V_UNBALANCE = tableDataHandler.VUnbalance<double?>(0);
            record.FLICKER[0] = tableDataHandler.Flicker<double?>(0, 0);
            record.FLICKER[1] = tableDataHandler.Flicker<double?>(1, 0);
            record.FLICKER[2] = tableDataHandler.Flicker<double?>(2, 0);
            record.FLICKER[3] = tableDataHandler.Flicker<double?>(3, 0);

            if (sf.HasCurrent)
            {
                record.I_RMS[0] = tableDataHandler.IRms<double?>(0, 0);
                record.I_RMS[1] = tableDataHandler.IRms<double?>(1, 0);
                record.I_RMS[2] = tableDataHandler.IRms<double?>(2, 0);
                record.I_RMS[3] = tableDataHandler.IRms<double?>(3, 0);

                record.I_THD[0] = tableDataHandler.ITHD<double?>(0, 0);
                record.I_THD[1] = tableDataHandler.ITHD<double?>(1, 0);
                record.I_THD[2] = tableDataHandler.ITHD<double?>(2, 0);
                record.I_THD[3] = tableDataHandler.ITHD<double?>(3, 0);

                record.I_TDD[0] = tableDataHandler.ITDD<double?>(0, 0);
                record.I_TDD[1] = tableDataHandler.ITDD<double?>(1, 0);
                record.I_TDD[2] = tableDataHandler.ITDD<double?>(2, 0);
                record.I_TDD[3] = tableDataHandler.ITDD<double?>(3, 0);

                record.I_POS_MAG = tableDataHandler.IPosMag<double?>(0);
                record.I_POS_ANG = tableDataHandler.IPosAng<double?>(0);
                record.I_NEG_MAG = tableDataHandler.INegMag<double?>(0);
                record.I_NEG_ANG = tableDataHandler.INegAng<double?>(0);
                record.I_ZERO_MAG = tableDataHandler.IZeroMag<double?>(0);
                record.I_ZERO_ANG = tableDataHandler.IZeroAng<double?>(0);
                record.I_UNBALANCE = tableDataHandler.IUnbalance<double?>(0);

                record.CREST_FACTOR[0] = tableDataHandler.CrestFactor<double?>(0, 0);
                record.CREST_FACTOR[1] = tableDataHandler.CrestFactor<double?>(1, 0);
                record.CREST_FACTOR[2] = tableDataHandler.CrestFactor<double?>(2, 0);
                record.CREST_FACTOR[3] = tableDataHandler.CrestFactor<double?>(3, 0);

                record.K_FACTOR[0] = tableDataHandler.KFactor<double?>(0, 0);
                record.K_FACTOR[1] = tableDataHandler.KFactor<double?>(1, 0);
                record.K_FACTOR[2] = tableDataHandler.KFactor<double?>(2, 0);
                record.K_FACTOR[3] = tableDataHandler.KFactor<double?>(3, 0);

                record.P[0] = tableDataHandler.P<double?>(0, 0);
                record.P[1] = tableDataHandler.P<double?>(1, 0);
                record.P[2] = tableDataHandler.P<double?>(2, 0);
                record.P[3] = tableDataHandler.P<double?>(3, 0);
                record.P_TOTAL = tableDataHandler.PTotal<double?>(0);

                record.Q[0] = tableDataHandler.Q<double?>(0, 0);
                record.Q[1] = tableDataHandler.Q<double?>(1, 0);
                record.Q[2] = tableDataHandler.Q<double?>(2, 0);
                record.Q[3] = tableDataHandler.Q<double?>(3, 0);
                record.Q_TOTAL = tableDataHandler.QTotal<double?>(0);

                record.S[0] = tableDataHandler.S<double?>(0, 0);
                record.S[1] = tableDataHandler.S<double?>(1, 0);
                record.S[2] = tableDataHandler.S<double?>(2, 0);
                record.S[3] = tableDataHandler.S<double?>(3, 0);
                record.S_TOTAL = tableDataHandler.STotal<double?>(0);

                record.P_ANGLE[0] = tableDataHandler.PowerAngle<double?>(0, 0);
                record.P_ANGLE[1] = tableDataHandler.PowerAngle<double?>(1, 0);
                record.P_ANGLE[2] = tableDataHandler.PowerAngle<double?>(2, 0);
                record.P_ANGLE[3] = tableDataHandler.PowerAngle<double?>(3, 0);
                record.P_ANGLE_TOTAL = tableDataHandler.PowerAngleTotal<double?>(0);

                record.P_FACTOR[0] = tableDataHandler.PowerFactor(0, 0);
                record.P_FACTOR[1] = tableDataHandler.PowerFactor(1, 0);
                record.P_FACTOR[2] = tableDataHandler.PowerFactor(2, 0);
                record.P_FACTOR[3] = tableDataHandler.PowerFactor(3, 0);
                record.P_FACTOR_TOTAL = tableDataHandler.PowerFactorTotal(0);

                record.P_FUND[0] = tableDataHandler.PFundam<double?>(0, 0);
                record.P_FUND[1] = tableDataHandler.PFundam<double?>(1, 0);
                record.P_FUND[2] = tableDataHandler.PFundam<double?>(2, 0);
                record.P_FUND[3] = tableDataHandler.PFundam<double?>(3, 0);
                record.P_FUND_TOTAL = tableDataHandler.PFundamTotal<double?>(0);

                record.Q_FUND[0] = tableDataHandler.QFundam<double?>(0, 0);
                record.Q_FUND[1] = tableDataHandler.QFundam<double?>(1, 0);
                record.Q_FUND[2] = tableDataHandler.QFundam<double?>(2, 0);
                record.Q_FUND[3] = tableDataHandler.QFundam<double?>(3, 0);
                record.Q_FUND_TOTAL = tableDataHandler.QFundamTotal<double?>(0);

                record.S_FUND[0] = tableDataHandler.SFundam<double?>(0, 0);
                record.S_FUND[1] = tableDataHandler.SFundam<double?>(1, 0);
                record.S_FUND[2] = tableDataHandler.SFundam<double?>(2, 0);
                record.S_FUND[3] = tableDataHandler.SFundam<double?>(3, 0);
                record.S_FUND_TOTAL = tableDataHandler.SFundamTotal<double?>(0);

                record.P_ANGLE_FUND[0] = tableDataHandler.FundamPowerAngle<double?>(0, 0);
                record.P_ANGLE_FUND[1] = tableDataHandler.FundamPowerAngle<double?>(1, 0);
                record.P_ANGLE_FUND[2] = tableDataHandler.FundamPowerAngle<double?>(2, 0);
                record.P_ANGLE_FUND[3] = tableDataHandler.FundamPowerAngle<double?>(3, 0);
                record.P_ANGLE_FUND_TOTAL = tableDataHandler.FundamPowerAngleTotal<double?>(0);
            }

            return record;
        }

        /// <summary>
        /// Builds one event record from a decoded event row and adds it to the meter point. Digital
        /// I/O monitors are expanded into several records instead. Start time is the row timestamp
        /// minus the decoded duration. Thresholds, capture windows and channel triggers come from
        /// the monitor configuration. Magnitudes and category come from the decoded min/max values.
        /// Some monitors may add an extra derived dip event. It returns the main record whether or
        /// not that record was added.
        /// </summary>
        public static PQDifEventRecord MapEvent(DateTime timestamp, MeterPoint meterPoint, MeterConfig meterConfig,
            MonitorDefinition monitor, PQDifMeterPointRecord pqdifMeterPoint, TableDataHandler table)
        {
            PQDifEventRecord pqdifEvent = new PQDifEventRecord();
            var monitorConfig = meterConfig.GetMonitor(monitor.MonitorId);

            // The decoded duration is multiplied by 10 to get ticks, i.e. it is read as
            // microseconds. Example: 500,000 gives 5,000,000 ticks, a 0.5 s event starting 0.5 s
            // before the row timestamp.
            long ticks = table.Duration(0) * 10L;

            pqdifEvent.StartTimestamp = timestamp.AddTicks(-1 * ticks);
            pqdifEvent.EndTimestamp = timestamp;

            // The trigger type is the Monitors enum member name for the MonitorId, or the number
            // as text if no member matches.
            pqdifEvent.TriggerType = ((Monitors)monitor.MonitorId).ToString();

            double durationSeconds = ticks / 1e7;
            pqdifEvent.Duration = TimeSpan.FromTicks(ticks);

            pqdifEvent.EffectiveFrom = pqdifMeterPoint.EffectiveFrom;

            pqdifEvent.Name = monitor.MonitorDescription;


            // Thresholds and pre/post capture durations come from the configured monitor,
            // converted using this configuration and definition.
            MeterMonitor meterMonitor = monitorConfig.ToMeterMonitor(meterConfig, monitor);

            // A negative channel marks a monitor that covers phases 0 to 2 together. A null
            // channel means the monitor has no single phase. In lifted comparisons such as channel
            // < 0, null gives false.
            int? channel = PQDifUtil.GetMonitorChannel((Monitors)monitor.MonitorId);
            if (meterMonitor.UpperThreshold != null)
            {
                if (channel < 0)
                {
                    // Special case for voltage differentials. Channel 0 holds both VA and VB, so our determination
                    // of channel is incorrect.
                    pqdifEvent.UpperThreshold[0] = (double) meterMonitor.UpperThreshold;
                    pqdifEvent.UpperThreshold[1] = (double) meterMonitor.UpperThreshold;
                    pqdifEvent.UpperThreshold[2] = (double) meterMonitor.UpperThreshold;
                }
                else if (channel != null)
                {
                    // The computed channel only decides whether a threshold is stored. The array
                    // index comes from the definition's Channel value.
                    pqdifEvent.UpperThreshold[monitor.Channel.Value] = (double) meterMonitor.UpperThreshold;
                }
            }

            if (meterMonitor.LowerThreshold != null)
            {
                if (channel < 0)
                {
                    // Special case for voltage differentials. Channel 0 holds both VA and VB, so our determination
                    // of channel is incorrect.
                    pqdifEvent.LowerThreshold[0] = (double) meterMonitor.LowerThreshold;
                    pqdifEvent.LowerThreshold[1] = (double) meterMonitor.LowerThreshold;
                    pqdifEvent.LowerThreshold[2] = (double) meterMonitor.LowerThreshold;
                }
                else if (monitor.Channel != null)
                {
                    pqdifEvent.LowerThreshold[monitor.Channel.Value] = (double) meterMonitor.LowerThreshold;
                }
            }

            pqdifEvent.Monitor = (Monitors) meterMonitor.MonitorId;
            // Capture durations are stored in milliseconds. A missing value becomes a zero window.
            pqdifEvent.PreStart = TimeSpan.FromMilliseconds(meterMonitor.PreStartDuration ?? 0);
            pqdifEvent.PostStart = TimeSpan.FromMilliseconds(meterMonitor.PostStartDuration ?? 0);
            pqdifEvent.PreEnd = TimeSpan.FromMilliseconds(meterMonitor.PreStopDuration ?? 0);
            pqdifEvent.PostEnd = TimeSpan.FromMilliseconds(meterMonitor.PostStopDuration ?? 0);

            // Per-phase extremes for channels 0 to 2 of the decoded event row. They set the event
            // magnitudes and decide which phases triggered.
            var minA = table.Minimum<double?>(0);
            var minB = table.Minimum<double?>(1);
            var minC = table.Minimum<double?>(2);

            var maxA = table.Maximum<double?>(0);
            var maxB = table.Maximum<double?>(1);
            var maxC = table.Maximum<double?>(2);

            // LINQ Min and Max over nullable doubles ignore nulls and return null only when all
            // three are null.
            pqdifEvent.MinMagnitude = new[] {minA, minB, minC}.Min();
            pqdifEvent.MaxMagnitude = new[] {maxA, maxB, maxC}.Max();

            // The residual is computed against the declared voltage of the monitor's channel, or
            // channel 0 when the monitor has none.
            var residual = GetResidualVoltage(meterConfig.DeclaredVoltageFloats[monitor.Channel ?? 0],
                pqdifEvent.MinMagnitude, pqdifEvent.MaxMagnitude);

            // GetResidualVoltage returns a percentage; dividing by 100 gives a fraction. Example:
            // a residual of 80 becomes 0.8 before categorising.
            var residualEvent = residual / 100;

            // The category depends on the monitor, the supply frequency as an integer, the
            // residual fraction and the duration in seconds.
            pqdifEvent.Category = PQDifUtil.GetEventCategory((Monitors) monitor.MonitorId,
                (int) meterPoint.SupplyFrequency, residualEvent, durationSeconds);

            // For a multi-phase monitor, each phase is tested against its own threshold. If no
            // phase qualifies, all three phases are marked as triggered, so the event is never
            // left with no triggered channel.
            if (channel < 0)
            {
                var atLeastOne = false;
                if (pqdifEvent.Category == PQDifTagOptions.AllOptions.TagDisturbanceCategoryIDOptions.ID_DISTURB_1159_SHORTDUR_INSTANT_SWELL)
                {
                    var maxVals = new[] {maxA, maxB, maxC};
                    for (var i = 0; i < 3; i++)
                    {
                        // For a differential monitor, the maximum is divided by the phase's
                        // declared voltage. Example: 253 / 230 = 1.1, compared with
                        // UpperThreshold[i]. For other monitor types, the raw maximum is compared.
                        var val = monitor.ParameterType == MonitorParameterTypes.Differential
                            ? maxVals[i] / meterConfig.DeclaredVoltageFloats[i]
                            : maxVals[i];
                        if (val > pqdifEvent.UpperThreshold[i])
                        {
                            pqdifEvent.ChannelTriggers[i] = true;
                            atLeastOne = true;
                        }
                    }
                }
                else
                {
                    var minVals = new[] { minA, minB, minC };
                    var isDifferential = monitor.ParameterType == MonitorParameterTypes.Differential;
                    for (var i = 0; i < 3; i++)
                    {
                        // For a differential monitor, the minimum becomes a percentage of declared
                        // voltage. Example: 200 × 100 / 230 ≈ 86.96, which triggers the phase when
                        // LowerThreshold[i] is 90. A null minimum gives null, and the comparison
                        // is false.
                        var val = isDifferential
                            ? minVals[i] * 100 / meterConfig.DeclaredVoltageFloats[i]
                            : minVals[i];
                        if (val < pqdifEvent.LowerThreshold[i])
                        {
                            pqdifEvent.ChannelTriggers[i] = true;
                            atLeastOne = true;
                        }
                    }
                }


                if (!atLeastOne)
                {
                    pqdifEvent.ChannelTriggers[0] = true;
                    pqdifEvent.ChannelTriggers[1] = true;
                    pqdifEvent.ChannelTriggers[2] = true;
                }

            }
            else
            {
                // Single-channel monitors mark their own channel. The three listed sag monitors
                // have no channel and mark channel 0.
                if (channel != null)
                {
                    pqdifEvent.ChannelTriggers[monitor.Channel.Value] = true;

                }
                else if ((Monitors) monitor.MonitorId == Monitors.IASAGMOMENTARY
                         || (Monitors) monitor.MonitorId == Monitors.IASAGTEMPORARY
                         || (Monitors) monitor.MonitorId == Monitors.IASAGLONGTERM)
                {
                    pqdifEvent.ChannelTriggers[0] = true;
                }
            }

            // Digital I/O events are not added as they are. GetDigitalIOEvents builds records from
            // the current and previous state bytes, and those records go into the list instead of
            // this one.
            if (pqdifEvent.Monitor == Monitors.DigitalIoMonitor)
            {
                // Ripple Monitor has multiple IO events associated with it
                var currentState = table.CurrentState<byte>(0);
                var prevState = table.PreviousState<byte>(0);
                pqdifMeterPoint.Events.AddRange(
                    pqdifEvent.GetDigitalIOEvents(pqdifMeterPoint, currentState, prevState));
            }
            else
            {
                pqdifMeterPoint.Events.Add(pqdifEvent);
            }

            // Monitor-specific additions after the event has been added to the list.
            switch ((Monitors) monitor.MonitorId)
            {
                case Monitors.IRMSMomentaryLowThreshold:
                case Monitors.IRMSMomentaryHighThreshold:

                    
                    // With this config flag set, the channel 0 transfer-function value on entry is
                    // converted with VoltageToDigital and rounded to a whole number. A nonzero
                    // result adds a cloned voltage-dip event on channel 0 with zero capture
                    // windows.
                    if (meterConfig.ItalianRegDipClassification)
                    {
                        var vAfterDip = table.TransferFunctionOnEntry<double>(0, 0);
                        vAfterDip = Math.Round(meterConfig.CreateScaleFactors().VoltageToDigital(vAfterDip, 0), 0);
                        if (vAfterDip != 0)
                        {
                            PQDifEventRecord pqdifEventVoltDip = pqdifEvent.GetClone();
                            pqdifEventVoltDip.ChannelTriggers = new[] {true, false, false, false};
                            pqdifEventVoltDip.Monitor = Monitors.VoltageDipMinimumEvent;
                            // The same rounded value is used as the clone's duration in seconds
                            // and as both of its magnitudes.
                            pqdifEventVoltDip.Duration = TimeSpan.FromSeconds(vAfterDip);
                            pqdifEventVoltDip.MaxMagnitude = vAfterDip;
                            pqdifEventVoltDip.MinMagnitude = vAfterDip;
                            pqdifEventVoltDip.PreEnd = TimeSpan.Zero;
                            pqdifEventVoltDip.PostEnd = TimeSpan.Zero;
                            pqdifEventVoltDip.PreStart = TimeSpan.Zero;
                            pqdifEventVoltDip.PostStart = TimeSpan.Zero;
                            pqdifMeterPoint.Events.Add(pqdifEventVoltDip);
                        }
                    }
                    break;
                // For this monitor, the channel 0 lower threshold is replaced by the threshold
                // decoded from the event table. This happens after the record was added to the
                // meter point's list.
                case Monitors.VPACTMONITOR:
                    pqdifEvent.LowerThreshold[0] = table.Threshold<int>(null);
                    break;
                default:
                    break;
            }
            return pqdifEvent;
        }

        /// <summary>
        /// Adds one parsed waveform to the event. If it follows the last waveform without a gap, it
        /// extends it; otherwise a new waveform starts. Every sample becomes a record holding four
        /// voltage values and, when present, four current values, stored under its timestamp.
        /// Returns the waveform that received the samples.
        /// </summary>
        public static PQDifWaveform MapWaveform(PQDifEventRecord pqdifEventRecord, MeterConfig meterConfig,
            Waveform waveform)
        {
            PQDifWaveform pqdifWaveform = pqdifEventRecord.Waveforms.Values.LastOrDefault();
            // Continuation requires the last waveform to end exactly one inter-sample interval
            // before this one starts, and to have the same sample period. A gap, an overlap or a
            // rate change starts a new waveform.
            if (pqdifWaveform == null || 
                pqdifWaveform.EndTimestamp.AddTicks((long)waveform.DuoInterSampleTicks) != waveform.StartTime ||
                pqdifWaveform.SamplePeriod.Ticks != waveform.DuoInterSampleTicks)
            {
                pqdifWaveform = new PQDifWaveform();
                pqdifEventRecord.AddWaveform(pqdifWaveform);
                // The nominal value is voltage level × (1 for delta, else 1/√3) × √2. Example: 400
                // wye gives 400 / 1.732 × 1.414 ≈ 326.6; 400 delta gives ≈ 565.7.
                pqdifWaveform.Nominal = meterConfig.VoltageLevel *
                                        (meterConfig.IsDelta() ? 1d : 1d / PQDifMath.Sqrt3) *
                                        PQDifMath.Sqrt2;
                pqdifWaveform.StartTimestamp = waveform.StartTime;
                // The sample period is the sub-sample increment times 200 ticks. Example: an
                // increment of 4 gives 800 ticks, i.e. 80 µs.
                pqdifWaveform.SamplePeriod = TimeSpan.FromTicks((int)waveform.SubSampleIncr * 200L);
            }

            // The end timestamp moves forward on every merge, so the next block's waveform is
            // checked against the latest sample.
            pqdifWaveform.EndTimestamp = waveform.LastTimestamp();

            var timestamp = waveform.StartTime;
            for (var i = 0; i < waveform.SampleCount; i++)
            {
                PQDifWaveformRecord record = new PQDifWaveformRecord();
                // Sample times are computed from this waveform's start plus i sample periods, so
                // each merged piece keeps its own start.
                record.Timestamp = timestamp.AddTicks(i * pqdifWaveform.SamplePeriod.Ticks);

                for (var j = 0; j < 4; j++)
                {
                    record.V_INST[j] = waveform.VSamples[j][i];
                }

                // Voltage-only waveforms leave the current values at their defaults.
                if (waveform.ISamples != null)
                {
                    for (var j = 0; j < 4; j++)
                    {
                        record.I_INST[j] = waveform.ISamples[j][i];
                    }
                }

                pqdifWaveform.WaveformRecords.Add(record.Timestamp, record);
            }

            return pqdifWaveform;
        }

        /// <summary>
        /// Picks the residual as a percentage of declared voltage. A minimum under 90% wins first,
        /// then a maximum over 110%, then a minimum under 100%, otherwise the maximum. Example:
        /// declared 230, min 184 (80%) and max 240 (104.3%) returns 80. With min 220 (95.7%) and
        /// max 235 (102.2%), it returns 95.7.
        /// </summary>
        private static double? GetResidualVoltage(double declaredVoltage, double? min, double? max)
        {
            // Returns null only when both extremes are null. When just one of them is present, the
            // .Value reads below throw.
            if (min == null && max == null)
                return null;

            double minPercent = 100d * min.Value / declaredVoltage;
            double maxPercent = 100d * max.Value / declaredVoltage;

            if (minPercent < 90d)
                return minPercent;

            if (maxPercent > 110d)
                return maxPercent;

            if (minPercent < 100d)
                return minPercent;

            return maxPercent;
        }

        /// <summary>
        /// Each member's name, lowercased by GetSql, is used as the SQL table name.
        /// </summary>
        private enum TrendTable
        {
            Trends,
            PQEvents,
            Blocks,
        }
    }
}
