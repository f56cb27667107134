/*
 * Reads monitor setup, segments, system log events and PQ events from the SQLite meta, data and
 * log databases, and gathers every kind of data newer than a set of highwater marks into one
 * DuoData. Each method opens its own connections and disposes them before returning, except the
 * LoadNewData overload that takes a data connection from its caller. GetDataHWMs finds the highest
 * id ever used in each data table, and can merge the disk data database with the optional
 * in-memory one. LoadNewData first checks the data database id against the marks, then loads
 * segments, and passes their ids to every other loader. Trends may be split between the disk and
 * in-memory databases.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Security.Cryptography;
using System.Linq;
using System.IO;
using Osprey.Common.DataContracts;
using Osprey.Common.DataContracts.DataTables;
using Osprey.Common.DataContracts.Extensions;
using Osprey.Common.DataContracts.Framework;
using MoonSharp.Interpreter;
using System.Text;
using Ionic.Zlib;
using System.Data.SQLite;

namespace MeterDbAccess
{
    /// <summary>
    /// Class that contains the methods about database access, both for querying and updating.
    /// </summary>
    public static partial class DbAccess
    {
        /// <summary>
        /// gets a list of monitors within a monitor group
        /// </summary>
        /// <param name="monitorGroupId"></param>
        /// <returns></returns>
        public static MonitorDefinition[] ListMonitorsByGroup(int monitorGroupId)
        {
            // Reads columns by position, so the ordinals must match the select list below.
            // Nullable IEC, PHASE and NEXT_TRIGGER_HOLD_OFF become null, a null settle time
            // becomes 0, and TRANSFER_ARGUMENTS is split on commas with empty entries dropped:
            // "1.5,,2" gives [1.5, 2]. double.Parse uses the current culture and throws on any
            // entry that is not a number.
            var mapper = new Func<IDataReader, MonitorDefinition>(reader => new MonitorDefinition
            {
                MonitorId = reader.GetField<int>(0),
                Name = reader.GetString(1),
                IEC = reader.IsDBNull(2) ? (int?)null : reader.GetField<int>(2),
                MonitorType = (MonitorTypes)reader.GetField<int>(3),
                ParameterType = (MonitorParameterTypes)reader.GetField<int>(4),
                ParameterDataType = (MonitorDataTypes)reader.GetField<int>(5),
                TransferFunction = (MonitorTransferFunctions)reader.GetField<int>(6),
                TransferFunctionArguments = reader.IsDBNull(7) ? null : reader.GetString(7).Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Select(s => double.Parse(s)).ToArray(),
                Channel = reader.IsDBNull(8) ? (int?)null : reader.GetField<int>(8),
                IsMovingThreshold = reader.GetField<bool>(9),
                ContinueThresholdUpdateOnExceedence = reader.GetField<bool>(10),
                IsFractionalThresholds = reader.GetField<bool>(11),
                NextTriggerHoldOff = reader.IsDBNull(12) ? (int?)null : reader.GetField<int>(12),
                TransferFunctionSettleTime = reader.IsDBNull(13) ? 0 : reader.GetField<int>(13),
                ParameterDescription = reader.GetString(14)
            });




            using (var metaConnection = GetMetaConnection())
            using (var command = metaConnection.CreateCommand())
            {
                // The implicit inner join leaves out any monitor whose PQ_PARAMETER_DESCRIPTION
                // has no row in PQ_PARAMETERS. With no ORDER BY, the array follows whatever order
                // the database returns.
                command.CommandText = @"
                        select 
                            m.MONITOR_ID,
                            m.MONITOR_NAME,
                            m.IEC,
                            m.MONITOR_TYPE_ID,
                            pqp.MONITOR_PARAMETER_TYPE_ID,
                            pqp.MONITOR_DATA_TYPE_ID,
                            m.MONITOR_TRANSFER_TYPE_ID,
                            m.TRANSFER_ARGUMENTS,
                            m.PHASE,
                            m.IS_MOVING_THRESHOLD,
                            m.CONT_THRESHOLD_UPDATE,
                            m.IS_FRACTIONAL_THRESHOLDS,
                            m.NEXT_TRIGGER_HOLD_OFF,
                            m.TRANSFER_SETTLE_TIME,
                            pqp.pq_parameter_description
                        from
                            MONITORS m, PQ_PARAMETERS pqp
                        where
                            m.MONITOR_GROUP_ID = @MONITOR_GROUP_ID AND
                            m.PQ_PARAMETER_DESCRIPTION = pqp.PQ_PARAMETER_DESCRIPTION 
                        ";
                // The group id is bound as a parameter, not formatted into the SQL text.
                command.AddNewParameter("MONITOR_GROUP_ID", monitorGroupId);

                using (var reader = command.ExecuteReader())
                {
                    var monitors = new List<MonitorDefinition>();
                    while (reader.Read())
                    {
                        monitors.Add(mapper(reader));
                    }
                    // A group with no matching monitors gives an empty array, not null.
                    return monitors.ToArray(); 
                }
            }
        }

        /// <summary>
        /// gets the high water marks of data
        /// </summary>
        /// <param name="useInMemoryDb"></param>
        /// <returns></returns>
        public static DataHighwaterMarks GetDataHWMs(bool useInMemoryDb)
        {
            // Disk values are read first and are the result when the in-memory database is not
            // requested or not available.
            DataHighwaterMarks rtnHighwater;
            using (var dbDataConnection = GetDataConnection(false))
            {
                rtnHighwater = GetDataHWMs(dbDataConnection);
            }

            if (useInMemoryDb)
            {
                // A null connection here means there is no in-memory data database, so the disk
                // marks are returned unchanged.
                var dbDataConnection = GetDataInMemConnection(false);
                if (dbDataConnection != null)
                {
                    using (dbDataConnection)
                    {
                        var inMemDataHWs = GetDataHWMs(dbDataConnection);

                        // Each field takes the larger of the two sources: disk BlockIdMax 120 and
                        // in-memory 135 gives 135. SegmentIdMax, SmallSignalIdMax and
                        // UserDefinedIdMax are not merged and keep the disk values.
                        rtnHighwater.BlockIdMax = Math.Max(rtnHighwater.BlockIdMax, inMemDataHWs.BlockIdMax);
                        rtnHighwater.ContWaveIdMax = Math.Max(rtnHighwater.ContWaveIdMax, inMemDataHWs.ContWaveIdMax);
                        rtnHighwater.FreqBandIdMax = Math.Max(rtnHighwater.FreqBandIdMax, inMemDataHWs.FreqBandIdMax);
                        rtnHighwater.FrequencyIdMax = Math.Max(rtnHighwater.FrequencyIdMax, inMemDataHWs.FrequencyIdMax);
                        rtnHighwater.PhasorIdMax = Math.Max(rtnHighwater.PhasorIdMax, inMemDataHWs.PhasorIdMax);
                        rtnHighwater.PQEventIdMax = Math.Max(rtnHighwater.PQEventIdMax, inMemDataHWs.PQEventIdMax);
                        rtnHighwater.TrendIdMax = Math.Max(rtnHighwater.TrendIdMax, inMemDataHWs.TrendIdMax);
                    }
                }
            }

            return rtnHighwater;
        }

        /// <summary>
        /// Runs one scalar query per data table on the given connection, reusing a single command
        /// and changing only its text.
        /// </summary>
        private static DataHighwaterMarks GetDataHWMs(IDbConnection connection)
        {
            var rtnHighwater = new DataHighwaterMarks();

            using (var dataCommand = connection.CreateCommand())
            {
                // Takes the larger of the table's highest id and its sqlite_sequence counter, so
                // ids from rows already deleted still count. If Blocks holds ids up to 40 but the
                // sequence is at 55, the result is 55. The outer two-argument MAX is a scalar, so
                // an empty table still yields one row, and IFNULL turns missing values into 0.
                // Table and column names are formatted in, so only these fixed literals may be
                // used.
                var queryString = "SELECT MAX( " +
                    "  IFNULL(MAX({0}), 0), " +
                    "  (SELECT IFNULL(MAX(seq), 0) FROM sqlite_sequence WHERE name = '{1}') " +
                    "  ) val FROM {1}";

                dataCommand.CommandText = string.Format(queryString, "BlockId", "Blocks");
                // SQLite returns integers as boxed long, so the value is unboxed to long before
                // narrowing to int. A direct (int) cast of the boxed value would throw
                // InvalidCastException.
                rtnHighwater.BlockIdMax = (int)(long)dataCommand.ExecuteScalar();

                dataCommand.CommandText = string.Format(queryString, "FrequencyDataID", "FrequencyData");
                rtnHighwater.FrequencyIdMax = (int)(long)dataCommand.ExecuteScalar();

                dataCommand.CommandText = string.Format(queryString, "PQEventID", "PQEvents");
                rtnHighwater.PQEventIdMax = (int)(long)dataCommand.ExecuteScalar();

                dataCommand.CommandText = string.Format(queryString, "PhasorID", "Phasors");
                rtnHighwater.PhasorIdMax = (int)(long)dataCommand.ExecuteScalar();

                dataCommand.CommandText = string.Format(queryString, "SegmentId", "Segments");
                rtnHighwater.SegmentIdMax = (int)(long)dataCommand.ExecuteScalar();

                dataCommand.CommandText = string.Format(queryString, "TrendId", "Trends");
                rtnHighwater.TrendIdMax = (int)(long)dataCommand.ExecuteScalar();

                dataCommand.CommandText = string.Format(queryString, "FreqBandId", "FreqBands");
                rtnHighwater.FreqBandIdMax = (int)(long)dataCommand.ExecuteScalar();

                dataCommand.CommandText = string.Format(queryString, "ContWaveId", "ContWaves");
                rtnHighwater.ContWaveIdMax = (int)(long)dataCommand.ExecuteScalar();

                dataCommand.CommandText = string.Format(queryString, "SmallSignalID", "SmallSignals");
                rtnHighwater.SmallSignalIdMax = (int)(long)dataCommand.ExecuteScalar();

                dataCommand.CommandText = string.Format(queryString, "UserDefinedID", "UserDefined");
                rtnHighwater.UserDefinedIdMax = (int)(long)dataCommand.ExecuteScalar();
            }

            return rtnHighwater;
        }

        /// <summary>
        /// The serial number comes from the caller and is copied into every segment, not read from
        /// the row. Column 0 must be the id and column 1 the integer timestamp.
        /// </summary>
        private static Func<IDataReader, DataSegment> CreateSegmentMapper(string meterSerialNumber)
        {
            return new Func<IDataReader, DataSegment>(reader => new DataSegment
            {
                Id = reader.GetField<int>(0),
                TimestampUtc = DuoData.ConvertTimestamp(reader.GetField<long>(1)),
                MeterSerialNumber = meterSerialNumber
            });
        }


        /// <summary>
        /// returns list of segments
        /// </summary>
        public static DataSegment[] ListSegments(string meterPointName, string meterSerialNumber)
        {
            using (var dbDataConnection = GetDataConnection(false))
            using (var segmentCommand = dbDataConnection.CreateCommand())
            {
                segmentCommand.CommandText = @"
                        SELECT 
                            SegmentID, Timestamp
                        FROM
                            Segments
                        WHERE
                            MeterPointID = @MeterPointId
                        ORDER BY
                            Timestamp ASC
                        ";
                // The meter point is looked up after the connection and command are created, and
                // before the query runs.
                int meterPointId;
                try
                {
                    meterPointId = GetMeterPointId(meterPointName);
                }
                catch
                {
                    // Any exception from the meter point lookup gives an empty array instead of
                    // being passed to the caller.
                    return new DataSegment[0];
                }
                segmentCommand.AddNewParameter("MeterPointId", meterPointId);

                using (var reader = segmentCommand.ExecuteReader())
                {
                    var segments = new List<DataSegment>();
                    // One mapper is built per call and shared by all rows.
                    var mapper = CreateSegmentMapper(meterSerialNumber);
                    while (reader.Read())
                        segments.Add(mapper(reader));
                    // Segments come back oldest first, because of the ORDER BY.
                    return segments.ToArray();
                }
            }
        }


        /// <summary>
        /// returns the meter's data date range
        /// </summary>
        public static DateRange GetDataDateRange(string meterPointName)
        {
            // Only the timestamp is used, so an empty serial number is passed. Unlike
            // ListSegments, this path lets an exception from GetMeterPointId reach the caller.
            var firstSegment = GetFirstSegment(meterPointName, string.Empty);

            // Gives null when the meter point has no segments or its earliest segment is later
            // than the current UTC time. Otherwise the range runs from the first segment to now.
            if (firstSegment == null || firstSegment.TimestampUtc > DateTime.UtcNow)
                return null;

            return new DateRange(firstSegment.TimestampUtc, DateTime.UtcNow);
        }

        private static DataSegment GetFirstSegment(string meterPointName, string meterSerialNumber)
        {
            using (var dbDataConnection = GetDataConnection(false))
            using (var segmentCommand = dbDataConnection.CreateCommand())
            {
                // ORDER BY with LIMIT 1 picks only the earliest segment.
                segmentCommand.CommandText = @"
                        SELECT
                            SegmentID, Timestamp
                        FROM
                            Segments
                        WHERE
                            MeterPointID = @MeterPointId
                        ORDER BY
                            Timestamp ASC
                        LIMIT 1
                        ";
                segmentCommand.AddNewParameter("MeterPointId", GetMeterPointId(meterPointName));

                using (var reader = segmentCommand.ExecuteReader())
                {
                    // Gives null when the query returns no row.
                    return reader.Read() ? CreateSegmentMapper(meterSerialNumber)(reader) : null;
                }
            }
        }

        /// <summary>
        /// Gets a list of the system events between a time period
        /// </summary>
        public static EosSystemEvent[] ListSystemLogEvents(DateTime periodStartUtc, DateTime periodEndUtc)
        {
            EnsureUniversalTime(periodStartUtc);
            EnsureUniversalTime(periodEndUtc);

            // Builds the message as "[thread] message exception", with "N/A" when column 4 comes
            // back null. Thread "Main", message "Started" and exception "boom" give "[Main]
            // Started boom". The column positions must match the select list below.
            var mapper = new Func<IDataReader, EosSystemEvent>(reader => new EosSystemEvent
            {
                InsertTime = DuoData.ConvertTimestamp(reader.GetField<long>(0)),
                Message = string.Format("[{0}] {1} {2}", reader.GetField<string>(4) ?? "N/A", reader.GetField<string>(1), reader.GetField<string>(5)),
                Type = reader.GetField<int>(2),
                Severity = reader.GetField<int>(3)
            });

            using (var logConnection = GetLogConnection())
            using (var command = logConnection.CreateCommand())
            {
                // Both bounds are inclusive, and the newest events come first.
                command.CommandText = @"
                        select 
                            Timestamp,
                            Message,
                            Type,
                            Severity,
                            Thread,
                            ExceptionMessage
                        from
                            SysLogEvents 
                        where 
                            Timestamp >= @PeriodStart and
                            Timestamp <= @PeriodEnd
                        order by
                            Timestamp desc
                        ";

                // The bounds are turned into the stored integer timestamp form, the same
                // conversion the mapper reverses on each row.
                command.AddNewParameter("PeriodStart", DuoData.ConvertTimestamp(periodStartUtc));
                command.AddNewParameter("PeriodEnd", DuoData.ConvertTimestamp(periodEndUtc));

                using (var reader = command.ExecuteReader())
                {
                    var events = new List<EosSystemEvent>();
                    while (reader.Read())
                    {
                        events.Add(mapper(reader));

                    }
                    return events.ToArray();
                }               
            }
        }
        /// <summary>
        /// Returns mapping from monitorId to Monitor info
        /// </summary>
        public static IDictionary<int, MonitorInfo> GetMonitorToInfoMap()
        {
            using (var metaConnection = GetMetaConnection())
            using (var command = metaConnection.CreateCommand())
            {
                // Get map that will be used to populate TransferFunction, PQEventType and Channel fields
                var map = new Dictionary<int, MonitorInfo>();

                // The three-way inner join drops any monitor with no matching group or parameter
                // row.
                command.CommandText = @"
                    SELECT
                        MONITOR_ID, MONITOR_TYPE_ID, MONITOR_PARAMETER_TYPE_ID, EVENT_TYPE_ID, PQ_PARAMETER_CHANNEL
                    FROM
                        MONITORS, MONITOR_GROUPS, PQ_PARAMETERS
                    WHERE
                        MONITORS.MONITOR_GROUP_ID = MONITOR_GROUPS.MONITOR_GROUP_ID AND
                        MONITORS.PQ_PARAMETER_DESCRIPTION = PQ_PARAMETERS.PQ_PARAMETER_DESCRIPTION
                    ";

                using (var reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        // The stored channel is treated as 1-based and turned into a 0-based
                        // index. A stored 3 becomes 2, and a null column counts as channel 1, so
                        // it becomes 0.
                        int channel = (reader.IsDBNull(4) ? 1 : reader.GetField<int>(4)) - 1;

                        // Dictionary.Add throws ArgumentException if the join returns the same
                        // MONITOR_ID twice.
                        map.Add(reader.GetField<int>(0), new MonitorInfo
                        {
                            MonitorId = reader.GetField<int>(0),
                            MonitorType = (MonitorTypes)reader.GetField<int>(1),
                            MonitorParameterType = (MonitorParameterTypes)reader.GetField<int>(2),
                            PQEventType = (PQEventTypes)reader.GetField<int>(3),
                            Channel = channel
                        });
                    }
                }

                return map;
            }
        }

        /// <summary>
        /// gets a list of pq event table data
        /// </summary>
        /// <param name="meterPointId"></param>
        /// <param name="periodStartUtc"></param>
        /// <param name="periodEndUtc"></param>
        /// <returns></returns>
        public static TableData ListPQEvents(int meterPointId, DateTime periodStartUtc, DateTime periodEndUtc)
        {
            EnsureUniversalTime(periodStartUtc);
            EnsureUniversalTime(periodEndUtc);

            // A single decoder from the most recent decoder set is used for every row, whatever
            // ConfigID the row's segment has. Its fields set the table's columns.
            var decoder = GetBlobDecoder(GetMostRecentDecoderSetKey(), BlobDecoderTypes.PQEvents);
            var decoderFields = decoder.GetDecoderFields();

            // The table starts with zero rows. The two extra columns are added after the decoder's
            // fields and are filled for each row below.
            var events = TableDataHandler.Create(0, decoderFields);
            TableDataHandler.AddField(events, "MEASUREMENT_DATE_UTC");
            TableDataHandler.AddField(events, "EVENT_TYPE_ID");

            // The monitor map is read on its own meta connection before the data connection opens.
            var monitorToInfoMap = GetMonitorToInfoMap();

            using (var dbDataConnection = GetDataConnection(false))
            using (var command = dbDataConnection.CreateCommand())
            {
                // Rows with a null Payload are skipped, the time bounds are inclusive, and with no
                // ORDER BY the row order follows the database.
                command.CommandText = @"
                    select
                        pq.Timestamp,
                        segs.ConfigID,
                        pq.MonitorID,
                        pq.Payload
                    from
                        PQEvents pq,
                        Segments segs
                    where
                        pq.Timestamp >= @PeriodStart and
                        pq.Timestamp <= @PeriodEnd and
                        pq.MeterPointID = @MeterPointId and 
                        pq.SegmentID = segs.SegmentID and 
                        pq.[Payload] NOT NULL ";

                command.AddNewParameter("PeriodStart", DuoData.ConvertTimestamp(periodStartUtc));
                command.AddNewParameter("PeriodEnd", DuoData.ConvertTimestamp(periodEndUtc));
                command.AddNewParameter("MeterPointId", meterPointId);

                // Caches scale factors per ConfigID so each configuration is loaded once per call:
                // 500 events spread over 2 configs cause 2 loads.
                var scaleFactorsMap = new Dictionary<int, ScaleFactors>();

                using (var reader = command.ExecuteReader())
                {
                    int rowIndex = 0;

                    while (reader.Read())
                    {
                        long valueDate = reader.GetField<long>(0);
                        int configID = reader.GetField<int>(1);
                        int monitorID = reader.GetField<int>(2);

                        // The payload blob is wrapped in a BinaryReader over an in-memory stream
                        // so the decoder can read it in sequence.
                        var payloadStream = new BinaryReader(new MemoryStream(reader.GetField<byte[]>(3)));
                        // The indexer throws KeyNotFoundException if the event's monitor id is not
                        // in the map, for example a monitor that the join in GetMonitorToInfoMap
                        // left out.
                        var monitorInfo = monitorToInfoMap[monitorID];
                        var monitorTypeName = TableDataHandler.GetSubDecoderName(monitorInfo.MonitorType);

                        ScaleFactors scaleFactors;

                        if (!scaleFactorsMap.TryGetValue(configID, out scaleFactors))
                        {
                            scaleFactors = LoadScaleFactorsFromConfigID(configID);
                            scaleFactorsMap[configID] = scaleFactors;
                        }

                        // AddRow appends one row, and rowIndex must be kept in step with it so
                        // each SetCellValue and the decode write into that new row.
                        events.AddRow();

                        events.SetCellValue("MEASUREMENT_DATE_UTC", rowIndex, DuoData.ConvertTimestamp(valueDate));
                        events.SetCellValue("EVENT_TYPE_ID", rowIndex, (int)monitorToInfoMap[monitorID].PQEventType);

                        // The decoder writes the decoded payload values into row rowIndex of the
                        // events table, using the row's channel, parameter type and cached scale
                        // factors.
                        decoder.DecodeAndMapEvent(monitorTypeName, monitorInfo.MonitorParameterType, monitorInfo.Channel, payloadStream, events, rowIndex, scaleFactors, null, scaleFactors.HasCurrent);

                        rowIndex++;
                    }

                    return events;
                }

            }
        }



        /// <summary>
        /// Queries the Meter HWM database to obtain the DuoData object 
        /// to get any data after the current HWM. This method accesses 
        /// all the DB tables using a single connection.
        /// </summary>
        /// <param name="highwaterMarks">the object describing the highwater marks for high-volume data</param>
        /// <param name="meterPointNameToMaskMap">the map of mask to set for each meter - needed for block data</param>
        /// <param name="downloadSettings">the object describing the data download settings</param>
        /// <returns>the object of type DuoData</returns>
        public static DuoData LoadNewData(HighwaterMarks highwaterMarks, Dictionary<string, HarmonicMask> meterPointNameToMaskMap, DataDownloadSettings downloadSettings)
        {
            // Opens a data connection for the whole load and disposes it when the overload below
            // returns.
            using (var dbDataConnection = GetDataConnection(false))
            {
                return LoadNewData(highwaterMarks, meterPointNameToMaskMap, downloadSettings, dbDataConnection);
            }
        }

        /// <summary>
        /// Queries the Meter HWM database to obtain the DuoData object 
        /// to get any data after the current HWM. This method accesses 
        /// all the DB tables using a single connection.
        /// </summary>
        /// <param name="highwaterMarks">the object describing the highwater marks for high-volume data</param>
        /// <param name="meterPointNameToMaskMap">the map of mask to set for each meter - needed for block data</param>
        /// <param name="downloadSettings">the object describing the data download settings</param>
        /// <returns>the object of type DuoData</returns>
        public static DuoData LoadNewData(HighwaterMarks highwaterMarks, Dictionary<string, HarmonicMask> meterPointNameToMaskMap, DataDownloadSettings downloadSettings, IDbConnection dbDataConnection)
        {
            // A null map throws ArgumentException, with the parameter name as its message.
            if (meterPointNameToMaskMap == null)
                throw new ArgumentException("meterPointNameToMaskMap");

            // The download settings are checked before any query runs.
            CheckDownloadSettings(downloadSettings);

            DuoData duoData = null;

            var meterPointIdToMaskMap = LoadMeterPointIdToMaskMap(meterPointNameToMaskMap);

            // This must run before any loader. If the data database id no longer matches the
            // stored one, ResetData is called with the current id, so every load below starts from
            // the reset marks.
            CheckDataHighwater(dbDataConnection, highwaterMarks);

            // Segments newer than SegHighwater are loaded first. Their ids form the set that is
            // passed to every data loader below.
            var segData = LoadSegmentsData(highwaterMarks.SegHighwater, dbDataConnection);

            var segmentIds = new HashSet<int>(segData.SegmentID);

            TrendsMeterTable waveData = null;
            TrendsMeterTable instPMUData = null;
            TrendsMeterTable nonMeasuredPMUData = null;
            var dataCount = 0;
            var trendsNotYetLoaded = true;

            // When an in-memory data database exists, new trends may sit partly on disk and partly
            // in memory, so the code works out which source holds the older rows.
            var dbInMemDataConnection = GetDataInMemConnection(false);
            if (dbInMemDataConnection != null)
            {
                using (dbInMemDataConnection)
                using (var dataCommand = dbInMemDataConnection.CreateCommand())
                {
                    // The smallest in-memory trend id above the mark. Null means memory holds no
                    // newer trends, and the disk load at the end of this block runs instead.
                    dataCommand.CommandText = string.Format("SELECT Min(TrendID) FROM Trends WHERE TrendID > {0}", highwaterMarks.TrendHighwater);
                    var memHw = dataCommand.ExecuteScalar<int?>();
                    if (memHw != null)
                    {
                        using (var queryCommand = dbDataConnection.CreateCommand())
                        {
                            queryCommand.CommandText = string.Format("SELECT TrendID FROM Trends WHERE TrendID > {0}", highwaterMarks.TrendHighwater);
                            // The smallest disk trend id above the mark. It may be null when the
                            // disk has none.
                            var dbMin = QueryReaderGetMin(queryCommand);

                            int maxId;
                            using (var queryMax = dbInMemDataConnection.CreateCommand())
                            {
                                queryMax.CommandText = "SELECT MAX(TrendId) from Trends";
                                maxId = queryMax.ExecuteScalar<int>();
                            }

                            // When the disk has older new trends, they load from disk, bounded by
                            // memHw, and every in-memory id above the mark is added to the count.
                            // With mark 100, dbMin 101, memHw 150 and maxId 180, the count is what
                            // LoadTrendData returns plus 80. A null dbMin makes this comparison
                            // false.
                            if (dbMin < memHw)
                            {
                                dataCount = LoadTrendData(highwaterMarks.TrendHighwater, (int)memHw, out waveData, out instPMUData, out nonMeasuredPMUData, meterPointIdToMaskMap, segmentIds, null, downloadSettings, dbDataConnection) + maxId - highwaterMarks.TrendHighwater;
                            }
                            else
                            {
                                // Otherwise trends load from memory, bounded by dbMin, or
                                // unbounded if the disk has none. With mark 100, memHw 101, dbMin
                                // 160 and maxId 180, the count is what LoadTrendData returns plus
                                // 20.
                                dataCount = LoadTrendData(highwaterMarks.TrendHighwater, dbMin ?? int.MaxValue, out waveData, out instPMUData, out nonMeasuredPMUData, meterPointIdToMaskMap, segmentIds, null, downloadSettings, dbInMemDataConnection);

                                if (dbMin != null && maxId > dbMin)
                                {
                                    dataCount += maxId - (int)dbMin;
                                }
                            }
                            trendsNotYetLoaded = false;
                        }
                    }
                }
            }
            // With no in-memory database, or no newer trends in it, all trends above the mark load
            // from disk with no upper bound.
            if (trendsNotYetLoaded)
            {
                dataCount = LoadTrendData(highwaterMarks.TrendHighwater, int.MaxValue, out waveData, out instPMUData, out nonMeasuredPMUData, meterPointIdToMaskMap, segmentIds, null, downloadSettings, dbDataConnection);
            }

            FreqBandsMeterTable freqBands = null;
            // Each loader gets its own mark, an int.MaxValue upper bound, the segment id set and
            // the same connection. Its return value becomes the matching Remaining count.
            var freqBandDataCount = LoadFreqBands(highwaterMarks.FreqBandsHighwater, int.MaxValue, segmentIds, out freqBands, null, downloadSettings, dbDataConnection);

            SmallSignalsMeterTable smallSignals = null;
            var smallSignalDataCount = LoadSmallSignals(highwaterMarks.SmallSignalsHighwater, int.MaxValue, segmentIds, out smallSignals, null, downloadSettings, dbDataConnection);

            UserDefinedMeterTable userDefined = null;
            var userDefinedDataCount = LoadUserDefined(highwaterMarks.UserDefinedHighwater, int.MaxValue, segmentIds, out userDefined, null, downloadSettings, dbDataConnection);

            MDATA_10SF frequencyRMSData = null;
            var frequencyRMSDataCount = LoadFrequencyData(highwaterMarks.FreqHighwater, int.MaxValue, segmentIds, out frequencyRMSData, null, downloadSettings, dbDataConnection);

            PhasorsTable synchroPhasorData = null;
            var synchroPhasorDataCount = LoadSynchroPhasorData(highwaterMarks.SynchroPhasorHighwater, int.MaxValue, segmentIds, out synchroPhasorData, null, downloadSettings, dbDataConnection);

            ContWavesTable contWaveData = null;
            var contWaveDataCount = LoadContWaves(highwaterMarks.ContWavesHighwater, int.MaxValue, segmentIds, out contWaveData, null, downloadSettings, dbDataConnection); 

            BlocksTable blockData = null;
            var blockWaveformsCount = LoadBlockData(highwaterMarks.BlockHighwater, int.MaxValue, meterPointIdToMaskMap, segmentIds, out blockData, null, downloadSettings, dbDataConnection);

            PQEventTable pqEventData = null;
            var pqEventDataCount = LoadPQEventsData(highwaterMarks.PQEventsHighwater, int.MaxValue, segmentIds, out pqEventData, null, downloadSettings, dbDataConnection);

            var billingMeterPointIds = new HashSet<int>();
            BillingMeterTable billingData = null;
            // billingMeterPointIds is passed to LoadBillingData before LoadMeterPointsData
            // receives it, so this order must be kept.
            var billingDataCount = LoadBillingData(highwaterMarks.BillingHighwater, int.MaxValue, billingMeterPointIds, out billingData, null, downloadSettings, dbDataConnection);

            var meterPointData = LoadMeterPointsData(segmentIds, billingMeterPointIds, dbDataConnection);

            using (var dataCommand = dbDataConnection.CreateCommand())
            {
                // Scale factors are loaded for the new segment ids, joined with commas.
                var scaleFactors = LoadScaleFactors(dataCommand, segmentIds.Concat(","));

                // The null arguments are table slots this method does not load.
                duoData = new DuoData(meterPointData, waveData, instPMUData, nonMeasuredPMUData, segData, frequencyRMSData, blockData, pqEventData, synchroPhasorData, null, billingData, freqBands, contWaveData, null, smallSignals, userDefined, null, null, scaleFactors);
            }

            duoData.RemainingTrends = dataCount;
            duoData.RemainingBlocks = blockWaveformsCount;
            duoData.RemainingFrequency = frequencyRMSDataCount;
            duoData.RemainingFreqBands = freqBandDataCount;
            duoData.RemainingSynchroPhasors = synchroPhasorDataCount;
            duoData.RemainingBilling = billingDataCount;
            duoData.RemainingEvents = pqEventDataCount;
            duoData.RemainingContWaves = contWaveDataCount;
            // Guid.Parse throws FormatException if DataDatabaseId is not GUID text. After
            // ResetData it holds the current database id as text.
            duoData.DataDatabaseId = Guid.Parse(highwaterMarks.DataDatabaseId);
            duoData.RemainingSmallSignals = smallSignalDataCount;
            duoData.RemainingUserDefined = userDefinedDataCount;
            // Log events are read only when requested, on their own log connection, with the log
            // mark checked first. Otherwise RemainingLogs and LogDatabaseId are not set here.
            if (downloadSettings.GetSysLogEvents)
            {
                using (var dbLogConnection = GetLogConnection())
                {
                    CheckLogHighwater(dbLogConnection, highwaterMarks);
                    duoData.RemainingLogs = LoadSysLogEventData(highwaterMarks.SysLogEventsHighwater, int.MaxValue, out duoData.SysLogEventData, downloadSettings, dbLogConnection);
                    duoData.LogDatabaseId = Guid.Parse(highwaterMarks.LogDatabaseId);
                }
            }

            // The meta database id is read on a separate connection on every call.
            using (var dbMetaConnection = GetMetaConnection())
            {
                duoData.MetaDatabaseId = GetDatabaseId(dbMetaConnection);
            }

            return duoData;
        }

        /// <summary>
        /// Compares the log database's id as text with the stored one. On a mismatch, ResetLog is
        /// called with the current id, for example after the log database has been replaced.
        /// </summary>
        private static void CheckLogHighwater(IDbConnection dbLogConnection, HighwaterMarks highwaterMarks)
        {
            var logGuid = GetDatabaseId(dbLogConnection).ToString();
            if (logGuid != highwaterMarks.LogDatabaseId)
            {
                highwaterMarks.ResetLog(logGuid);
            }
        }

        /// <summary>
        /// Same check as for the log database, for the telemetry id, calling ResetTelemetry on a
        /// mismatch.
        /// </summary>
        private static void CheckTlmHighwater(IDbConnection dbTlmConnection, HighwaterMarks highwaterMarks)
        {
            var tlmGuid = GetDatabaseId(dbTlmConnection).ToString();
            if (tlmGuid != highwaterMarks.TelemetryDatabaseId)
            {
                highwaterMarks.ResetTelemetry(tlmGuid);
            }
        }

        /// <summary>
        /// Same check for the data database id, calling ResetData with the current id when it
        /// differs.
        /// </summary>
        private static void CheckDataHighwater(IDbConnection dbDataConnection, HighwaterMarks highwaterMarks)
        {
            var dataGuid = GetDatabaseId(dbDataConnection).ToString();
            if (dataGuid != highwaterMarks.DataDatabaseId)
            {
                highwaterMarks.ResetData(dataGuid);
            }
        }

    }
}
