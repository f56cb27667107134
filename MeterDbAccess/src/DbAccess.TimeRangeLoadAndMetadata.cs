/*
 * Reads meter data, meter-point metadata and instrument configurations from the data, log and meta
 * databases, and writes new configurations. The main LoadData path starts from a name-to-mask map
 * and turns it into meter-point IDs. It then calls one loader per data kind, each with its
 * highwater mark, time range and row limit, and packs the tables and remaining-row counts into a
 * DuoData. WriteDataToCsv exports the same kinds of data section by section to one stream. The
 * metadata helpers size their result tables with a COUNT query and then fill them by row index
 * with a second query.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using Osprey.Common.DataContracts;
using System.IO;
using Osprey.Common.DataContracts.Extensions;
using Osprey.Common;
using System.ComponentModel;
using System.Runtime.InteropServices;
using static MeterDbAccess.LuaSerializers;
using Osprey.Common.DataContracts.DataTables;
using Osprey.Common.Data;

namespace MeterDbAccess
{
    public static partial class DbAccess
    {
        /// <summary>
        /// Opens a data connection, runs the connection-taking LoadData overload on it, and
        /// disposes the connection when that overload returns or throws.
        /// </summary>
        public static DuoData LoadData
            (
            HighwaterMarks highwaterMarks,
            DateTime startTime,
            DateTime stopTime,
            Dictionary<string, HarmonicMask> meterPointNameToMaskMap,
            DataDownloadSettings downloadSettings
            )
        {
            using (var dbDataConnection = GetDataConnection(false))
            {
                return LoadData(highwaterMarks, startTime, stopTime, meterPointNameToMaskMap, downloadSettings, dbDataConnection);
            }
        }



        /// <summary>
        /// Detects the DualLite hardware once per process and caches the answer in
        /// _isMongooseDualLite, so the file system is read only on the first call.
        /// </summary>
        public static bool IsMongooseDualLite
        {
            get
            {
                if (!_isMongooseDualLite.HasValue)
                {
                    // True only when the device-tree model file exists and its text contains the
                    // marker. On hosts without that file, such as non-Linux machines, the result
                    // is false.
                    _isMongooseDualLite = File.Exists("/proc/device-tree/model") && File.ReadAllText("/proc/device-tree/model").Contains("MX6DL");
                }

                return _isMongooseDualLite.Value;
            }
        }

        /// <summary>
        /// Loads each data kind in a fixed sequence on the caller's connection, then reads syslog
        /// events from a separate log connection. The same meterPointIDs set is handed to every
        /// loader and is later used to pick the meter points, segments and scale factors returned.
        /// Each loader returns a count, which is copied into the matching Remaining property so the
        /// caller can tell how much was left behind by the row limits.
        /// </summary>
        public static DuoData LoadData
            (
            HighwaterMarks highwaterMarks,
            DateTime startTime,
            DateTime stopTime,
            Dictionary<string, HarmonicMask> meterPointNameToMaskMap,
            DataDownloadSettings downloadSettings,
            IDbConnection dbDataConnection
            )
        {
            // A null or empty map is rejected before any database is touched.
            if (meterPointNameToMaskMap == null || meterPointNameToMaskMap.Count == 0)
            {
                throw new ArgumentException("meterPointNameToMaskMap");
            }

            // Runs before any loader reads the limits. On DualLite hardware it lowers the caller's
            // settings object in place, so the caller sees the reduced limits afterwards.
            CheckDownloadSettings(downloadSettings);

            DuoData result = null;
            // Names that have no row in MeterPoints are left out of the ID map. If none of the
            // names resolve, the method returns null instead of an empty DuoData.
            Dictionary<int, HarmonicMask> meterPointIdToMaskMap = LoadMeterPointIdToMaskMap(meterPointNameToMaskMap);

            if (meterPointIdToMaskMap.Count == 0)
            {
                return null;
            }

            // The extra SQL filter handed to most loaders. It limits them to the resolved
            // meter-point IDs, joined with commas by the Concat extension.
            string whereClause = string.Format("AND MeterPointID in ({0})", meterPointIdToMaskMap.Keys.Concat(","));

            CheckDataHighwater(dbDataConnection, highwaterMarks);

            // Starts empty and is passed by reference to the loaders. Whatever IDs it holds after
            // they run select the meter points, segments and scale factors loaded below.
            var meterPointIDs = new HashSet<int>();

            TrendsMeterTable trendsMeterTableDay = null;
            TrendsMeterTable trendsMeterTableWeek = null;
            TrendsMeterTable trendsMeterTableMonth = null;

            // Trend data is the only loader here that also receives the mask map. It fills three
            // tables, named day, week and month, through out parameters.
            var remainingTrends = LoadTrendData(
                highwaterMarks.TrendHighwater,
                startTime,
                stopTime,
                out trendsMeterTableDay,
                out trendsMeterTableWeek,
                out trendsMeterTableMonth,
                meterPointIdToMaskMap,
                meterPointIDs,
                whereClause,
                downloadSettings,
                dbDataConnection);

            FreqBandsMeterTable freqBandsMeterTable = null;

            var remainingFreqBands = LoadFreqBands(
                highwaterMarks.FreqBandsHighwater,
                startTime,
                stopTime,
                meterPointIDs,
                out freqBandsMeterTable,
                whereClause,
                downloadSettings,
                dbDataConnection);

            SmallSignalsMeterTable smallSignalsMeterTable = null;
            var remainingSmallSignals = LoadSmallSignals(
                highwaterMarks.SmallSignalsHighwater,
                startTime,
                stopTime,
                meterPointIDs,
                out smallSignalsMeterTable,
                whereClause,
                downloadSettings,
                dbDataConnection);

            // custom meter data can be for all meter points and segments, not just the ones currently in the list.
            UserDefinedMeterTable userDefinedMeterTable = null;
            // The user-defined loader gets int.MaxValue and a null filter instead of the time
            // range and whereClause the other loaders use.
            var remainingUserDefined = LoadUserDefined(
                highwaterMarks.UserDefinedHighwater,
                int.MaxValue,
                meterPointIDs,
                out userDefinedMeterTable,
                null,
                downloadSettings,
                dbDataConnection);

            MDATA_10SF mdata10SFresult = null;

            var remainingFrequency = LoadFrequencyData(
                highwaterMarks.FreqHighwater,
                startTime,
                stopTime,
                meterPointIDs,
                out mdata10SFresult,
                whereClause,
                downloadSettings,
                dbDataConnection);

            Osprey.Common.DataContracts.DataTables.PhasorsTable phasorsTable = null;
            var remainingSynchroPhasors = LoadSynchroPhasorData(
                highwaterMarks.SynchroPhasorHighwater,
                startTime,
                stopTime,
                meterPointIDs,
                out phasorsTable,
                whereClause,
                downloadSettings,
                dbDataConnection);

            ContWavesTable contWavesTable = null;
            var remainingContWaves = LoadContWaves(
                highwaterMarks.ContWavesHighwater,
                startTime,
                stopTime,
                meterPointIDs,
                out contWavesTable,
                whereClause,
                downloadSettings,
                dbDataConnection);

            BlocksTable blocksTable = null;
            var remainingBlocks = LoadBlockData(
                highwaterMarks.BlockHighwater,
                startTime,
                stopTime,
                meterPointIdToMaskMap,
                meterPointIDs,
                out blocksTable,
                whereClause,
                downloadSettings,
                dbDataConnection);

            PQEventTable pqEventTable = null;
            var remainingEvents = LoadPQEventsData(
                highwaterMarks.PQEventsHighwater,
                startTime,
                stopTime,
                meterPointIDs,
                out pqEventTable,
                whereClause,
                downloadSettings,
                dbDataConnection);

            BillingMeterTable billingDbTable = null;
            // The billing loader receives this separate set instead of meterPointIDs. The set is
            // then handed, together with meterPointIDs, to the meter-points load below.
            var segmentIDs = new HashSet<int>();
            var remainingBilling = LoadBillingData
                (
                    highwaterMarks.BillingHighwater,
                    startTime,
                    stopTime,
                    segmentIDs,
                    out billingDbTable,
                    whereClause,
                    downloadSettings,
                    dbDataConnection
                );

            // meter points fully included in the trends
            MeterPointsMeterTable meterPointsTable = LoadMeterPointsData(
                meterPointIDs, 
                // any unique individual meter points found in a segment, not included in a trend
                segmentIDs, 
                dbDataConnection);

            // Segments are looked up with the IDs gathered in meterPointIDs.
            Osprey.Common.DataContracts.DataTables.SegmentsTable segmentTable =
                LoadSegmentsData(meterPointIDs.ToArray(), dbDataConnection);

            Dictionary<int, ScaleFactors> scaleFactorsMap;
            // The command is created and disposed here, so LoadScaleFactors only runs it. Its
            // result is keyed by meter-point ID.
            using (var cmdMeterPointConfigs = dbDataConnection.CreateCommand())
            {
                scaleFactorsMap = LoadScaleFactors(cmdMeterPointConfigs, meterPointIDs.Concat(","));
            }

            // The null arguments leave those DuoData slots empty in this load path.
            result = new DuoData(
                meterPointsTable,
                trendsMeterTableDay,
                trendsMeterTableWeek,
                trendsMeterTableMonth,
                segmentTable,
                mdata10SFresult,
                blocksTable,
                pqEventTable,
                phasorsTable,
                null,
                billingDbTable,
                freqBandsMeterTable,
                contWavesTable,
                null,
                smallSignalsMeterTable,
                userDefinedMeterTable,
                null,
                null,
                scaleFactorsMap);

            // Each count is the value returned by the matching loader above.
            result.RemainingTrends = remainingTrends;
            result.RemainingBlocks = remainingBlocks;
            result.RemainingFrequency = remainingFrequency;
            result.RemainingFreqBands = remainingFreqBands;
            result.RemainingEvents = remainingEvents;
            result.RemainingSynchroPhasors = remainingSynchroPhasors;
            result.RemainingBilling = remainingBilling;
            result.RemainingContWaves = remainingContWaves;
            result.RemainingSmallSignals = remainingSmallSignals;
            result.RemainingUserDefined = remainingUserDefined;

            // The data database ID comes from the caller's highwater marks, not from the database.
            result.DataDatabaseId = new Guid(highwaterMarks.DataDatabaseId);

            // Log data comes from its own connection, opened only when syslog events are
            // requested. When the flag is off, RemainingLogs, SysLogEventData and LogDatabaseId
            // are not assigned here.
            if (downloadSettings.GetSysLogEvents)
            {
                using (var logDbConnection = GetLogConnection())
                {
                    CheckLogHighwater(logDbConnection, highwaterMarks);

                    if (downloadSettings.GetSysLogEvents)
                    {
                        result.RemainingLogs = LoadSysLogEventData(
                        highwaterMarks.SysLogEventsHighwater,
                        startTime,
                        stopTime,
                        out result.SysLogEventData,
                        downloadSettings,
                        logDbConnection);
                    }
                    else
                    {
                        result.RemainingLogs = 0;
                    }

                    result.LogDatabaseId = new Guid(highwaterMarks.LogDatabaseId);
                }
            }

            // Set on every successful call, whether or not logs were requested.
            result.MetaDatabaseId = GetDatabaseId(MeterDatabases.Meta);

            return result;
        }

        /// <summary>
        /// Limits the download settings for old devices (DualLites) to improve performance for meters
        /// Technically for DualLites we should upgrade rather than limit these settings, since we cant account for everything.
        /// </summary>
        private static void CheckDownloadSettings(DataDownloadSettings downloadSettings)
        {
            // Each limit becomes the smaller of the caller's value and the fast constant. Limits
            // already below the constant stay as they are.
            if (IsMongooseDualLite)
            {
                downloadSettings.MaxBillingRowsOnLoad = Math.Min(downloadSettings.MaxBillingRowsOnLoad, Osprey.Common.DataContracts.Constants.DownloadSettings.MaxBillingFast);
                downloadSettings.MaxBlockRowsOnLoad = Math.Min(downloadSettings.MaxBlockRowsOnLoad, Osprey.Common.DataContracts.Constants.DownloadSettings.MaxBlocksFast);
                downloadSettings.MaxContWaveRowsOnLoad = Math.Min(downloadSettings.MaxContWaveRowsOnLoad, Osprey.Common.DataContracts.Constants.DownloadSettings.MaxContWavesFast);
                downloadSettings.MaxFreqBandRowsOnLoad = Math.Min(downloadSettings.MaxFreqBandRowsOnLoad, Osprey.Common.DataContracts.Constants.DownloadSettings.MaxFreqBandFast);
                downloadSettings.MaxFrequencyRowsOnLoad = Math.Min(downloadSettings.MaxFrequencyRowsOnLoad, Osprey.Common.DataContracts.Constants.DownloadSettings.MaxFrequencyFast);
                downloadSettings.MaxPhasorRowsOnLoad = Math.Min(downloadSettings.MaxPhasorRowsOnLoad, Osprey.Common.DataContracts.Constants.DownloadSettings.MaxPhasorsFast);
                downloadSettings.MaxPQEventsRowsOnLoad = Math.Min(downloadSettings.MaxPQEventsRowsOnLoad, Osprey.Common.DataContracts.Constants.DownloadSettings.MaxPQEventsFast);
                downloadSettings.MaxSysLogEventsRowsOnLoad = Math.Min(downloadSettings.MaxSysLogEventsRowsOnLoad, Osprey.Common.DataContracts.Constants.DownloadSettings.MaxSysLogEventsFast);
                downloadSettings.MaxTelemetryRowsOnLoad = Math.Min(downloadSettings.MaxTelemetryRowsOnLoad, Osprey.Common.DataContracts.Constants.DownloadSettings.MaxTelemetryFast);
                downloadSettings.MaxTrendRowsOnLoad = Math.Min(downloadSettings.MaxTrendRowsOnLoad, Osprey.Common.DataContracts.Constants.DownloadSettings.MaxTrendFast);

                // After the clamp above, a trend or frequency-band limit equal to its fast
                // constant means the caller asked for at least that much. Block and
                // continuous-wave limits are then lowered further to the medium constants. A
                // request exactly equal to the fast value also triggers this step.
                if (downloadSettings.MaxTrendRowsOnLoad == Osprey.Common.DataContracts.Constants.DownloadSettings.MaxTrendFast || downloadSettings.MaxFreqBandRowsOnLoad == Osprey.Common.DataContracts.Constants.DownloadSettings.MaxFreqBandFast)
                {
                    // Keep the total event count low
                    downloadSettings.MaxBlockRowsOnLoad = Math.Min(downloadSettings.MaxBlockRowsOnLoad, Osprey.Common.DataContracts.Constants.DownloadSettings.MaxBlocksMedium);
                    downloadSettings.MaxContWaveRowsOnLoad = Math.Min(downloadSettings.MaxContWaveRowsOnLoad, Osprey.Common.DataContracts.Constants.DownloadSettings.MaxContWavesMedium);
                }
            }
        }

        /// <summary>
        /// Resolves names to IDs with one meta-database query and keeps each name's mask under its
        /// ID. For names A and B where only A exists in MeterPoints, the result holds one entry:
        /// A's ID mapped to A's mask.
        /// </summary>
        private static Dictionary<int, HarmonicMask> LoadMeterPointIdToMaskMap(Dictionary<string, HarmonicMask> meterPointNameToMaskMap)
        {
            using (var metaDbConnection = GetMetaConnection())
            {
                var meterPointNames = meterPointNameToMaskMap.Keys.ToArray();
                IDictionary<string, int> meterPointNameToIdMap = CreateMeterPointNameToIdMap(meterPointNames, metaDbConnection);
                var meterPointIdToMaskMap = new Dictionary<int, HarmonicMask>();

                foreach(var meterPointName in meterPointNames)
                {
                    int meterPointId;
                    // Names missing from the lookup are skipped silently rather than raising an
                    // error.
                    if (meterPointNameToIdMap.TryGetValue(meterPointName, out meterPointId))
                    {
                        meterPointIdToMaskMap[meterPointId] = meterPointNameToMaskMap[meterPointName];
                    }
                }

                return meterPointIdToMaskMap;
            }
        }

        /// <summary>
        /// Writes data directly to a CSV file.
        /// </summary>
        public static void WriteDataToCsv(int[] segmentIDs, Stream outputStream)
        {
            // A null array means all segments, read from the SEGMENTS table on a separate
            // connection.
            if (null == segmentIDs)
            {
                segmentIDs = GetAllSegments().ToArray();
            }


            // Disposing the StreamWriter at the end also flushes and closes the caller's output
            // stream.
            using (StreamWriter writer = new StreamWriter(outputStream))
            {
                List<DateTime> startTimes = new List<DateTime>();
                List<DateTime> stopTimes = new List<DateTime>();

                using (var connection = DbAccess.GetDataConnection(false))
                {
                    var meterPointIDs = new HashSet<int>();
                    // Sections are written in a fixed order: segments, trends, frequency, PQ
                    // events and blocks, then meter points. The four data writers add the IDs they
                    // meet to meterPointIDs, so the meter-points section must come after them.
                    writer.WriteLine("Segments");
                    SegmentsTable.WriteCsvHeader(writer);
                    var segmentTable = LoadSegmentsData(segmentIDs, connection);
                    segmentTable.WriteToCsv(writer);
                    WriteTrendDataToCsv(writer, segmentIDs, meterPointIDs, connection);
                    WriteFrequencyDataToCsv(writer, segmentIDs, meterPointIDs, connection);
                    WritePQEventsDataToCsv(writer, segmentIDs, meterPointIDs, connection);
                    WriteBlocksDataToCsv(writer, segmentIDs, meterPointIDs, connection);

                    writer.WriteLine("Meter Points");
                    MeterPointsMeterTable.WriteCsvHeader(writer, ",");
                    // This LoadMeterPointsData overload opens its own meta connection instead of
                    // using the data connection held here.
                    LoadMeterPointsData(meterPointIDs.ToArray()).WriteToCsv(writer, ",");

                    // Segments are loaded a second time to build one time window per segment for
                    // the system-event section.
                    var segTable = LoadSegmentsData(segmentIDs, connection);
                    
                    // Each segment's window runs from its own timestamp to the next segment's
                    // timestamp, in the order LoadSegmentsData returns them. With timestamps T0,
                    // T1 and T2 the windows are T0–T1, T1–T2 and T2 to the fixed far-future
                    // cutoff.
                    for(int i=0; i<segTable.SegmentID.Length; i++)
                    {
                        startTimes.Add(segTable.Timestamp[i]);
                        if (i + 1 < segTable.SegmentID.Length)
                        {
                            stopTimes.Add(segTable.Timestamp[i + 1]);
                        }
                        else
                        {
                            // All segments are irrelevant after the year 2300
                            stopTimes.Add(new DateTime(2300, 01, 01, 0, 0, 0, DateTimeKind.Utc));
                        }
                    }
                }

                // The data connection is closed before this point; only the collected windows
                // carry over to the log database.
                using (var connection = DbAccess.GetLogConnection())
                {
                    writer.WriteLine("System Events");
                    SysLogEventTable.WriteCsvHeader(writer);
                    // System events are written window by window under one shared header.
                    for (int i = 0; i < startTimes.Count; i++)
                    {
                        WriteSysEventsDataToCsv(writer, startTimes[i], stopTimes[i], connection);
                    }
                }
            }            
        }        

        /// <summary>
        /// Returns every SegmentID in SEGMENTS in whatever order the database yields them, with no
        /// filtering.
        /// </summary>
        public static List<int> GetAllSegments()
        {
            using (var connection = DbAccess.GetDataConnection(false))
            {
                using (var command = connection.CreateCommand())
                {
                    command.CommandText = @"SELECT SEGMENTID FROM SEGMENTS";
                    List<int> results = new List<int>();
                    using (var reader = command.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            results.Add(reader.GetField<int>(0));
                        }
                    }
                    return results;
                }
            }
        }

        /// <summary>
        /// Maps each SegmentID to its ConfigID across the whole SEGMENTS table.
        /// </summary>
        public static Dictionary<int, int> GetSegmentMeterConfigIdMap()
        {
            var retVal = new Dictionary<int, int>();
            using (var dataConnection = DbAccess.GetDataConnection(false))
            {
                using (var command = dataConnection.CreateCommand())
                {
                    command.CommandText = @"SELECT SegmentID, ConfigID FROM SEGMENTS";
                    using (var reader = command.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            // The indexer is used, so a repeated SegmentID keeps the ConfigID from
                            // the last row read.
                            retVal[reader.GetField<int>(0)] = reader.GetInt32(1);
                        }
                    }
                    return retVal;
                }
            }
        }

        /// <summary>
        /// Loads configurations added to the meta db after highwater id
        /// </summary>
        public static InstrumentConfigurationMeterTable LoadNewConfigurations(int highwater)
        {
            using (var metaDbConnection = DbAccess.GetMetaConnection())
            {
                using (var cmdConfigurations = metaDbConnection.CreateCommand())
                {
                    // The highwater is exclusive: a highwater of 10 loads ConfigID 11 and above.
                    cmdConfigurations.CommandText = string.Format(
                        "SELECT COUNT(1) FROM Configurations WHERE ConfigID > {0}",
                        highwater);

                    int numConfigs = Convert.ToInt32(cmdConfigurations.ExecuteScalar());
                    // When nothing is newer than the highwater, an empty table is returned without
                    // running the join query.
                    if (numConfigs == 0)
                    {
                        return new InstrumentConfigurationMeterTable(0);
                    }

                    // The inner join drops any configuration whose MeterPointID has no MeterPoints
                    // row, so fewer rows than counted can come back.
                    cmdConfigurations.CommandText = string.Format(@"SELECT c.ConfigID, c.ConfigKey, c.Timestamp, c.MeterConfig, m.MeterPointName 
FROM Configurations c, MeterPoints m WHERE c.ConfigID > {0} AND m.MeterPointID = c.MeterPointID", highwater);

                    return LoadConfigsData(cmdConfigurations, numConfigs);
                }
            }
        }

        public static InstrumentConfigurationMeterTable LoadConfigurations(int[] meterPointIDs)
        {
            using (var metaDbConnection = DbAccess.GetMetaConnection())
            {
                using (var cmdConfigurations = metaDbConnection.CreateCommand())
                {
                    // The ID list is formatted straight into both SQL statements rather than
                    // passed as parameters.
                    var meterPointIds = meterPointIDs.Concat(",");

                    cmdConfigurations.CommandText = string.Format(
                        @"SELECT COUNT(1) FROM Configurations WHERE MeterPointID in ({0})",  meterPointIds);

                    // The count sizes the result arrays. There is no zero shortcut here, so the
                    // join query runs even when the count is 0.
                    int numConfigs = Convert.ToInt32(cmdConfigurations.ExecuteScalar());

                    cmdConfigurations.CommandText = string.Format(
                        @"SELECT c.ConfigID, c.ConfigKey, c.Timestamp, c.MeterConfig, m.MeterPointName FROM Configurations c, MeterPoints m WHERE m.MeterPointID in ({0}) and m.MeterPointID = c.MeterPointID",
                        meterPointIds);

                    return LoadConfigsData(cmdConfigurations, numConfigs);
                }
            }
        }

        public static InstrumentConfigurationMeterTable LoadConfigurations(string[] configKeys)
        {
            using (var metaDbConnection = DbAccess.GetMetaConnection())
            {
                using (var cmdConfigurations = metaDbConnection.CreateCommand())
                {
                    // Builds one named parameter per key. For two keys the IN list becomes
                    // "@ConfigKey0,@ConfigKey1", with values bound as ConfigKey0 and ConfigKey1.
                    var keyParameterNames = new string[configKeys.Length];
                    for (int i = 0; i < configKeys.Length; i++)
                    {
                        keyParameterNames[i] = "@ConfigKey" + i;
                        cmdConfigurations.AddNewParameter("ConfigKey" + i, configKeys[i]);
                    }

                    cmdConfigurations.CommandText = string.Format(
                        @"SELECT c.ConfigID, c.ConfigKey, c.Timestamp, c.MeterConfig, m.MeterPointName FROM Configurations c, MeterPoints m WHERE c.ConfigKey in ({0}) and m.MeterPointID = c.MeterPointID",
                        string.Join(",", keyParameterNames));

                    // The table is sized to the number of keys requested, not to a counted row
                    // total.
                    return LoadConfigsData(cmdConfigurations, configKeys.Length);
                }
            }
        }

        /// <summary>
        /// Fills a table of numRows slots by row index, in the column order of the SELECTs above:
        /// ConfigID, ConfigKey, Timestamp, MeterConfig, MeterPointName. The stored long timestamp
        /// goes through DuoData.ConvertTimestamp, and the config text is deserialized into
        /// MeterConfig. numRows must be at least the number of rows returned, because each row is
        /// written at the next index.
        /// </summary>
        private static InstrumentConfigurationMeterTable LoadConfigsData(IDbCommand command, int numRows)
        {
            var configTable = new InstrumentConfigurationMeterTable(numRows);

            using (var reader = command.ExecuteReader())
            {
                int rowNum = 0;
                while (reader.Read())
                {
                    // When any column read or the deserialization fails, the error is logged with
                    // whatever fields were already set. The method then moves on, leaving that
                    // slot partly filled.
                    try
                    {
                        configTable.LocalConfigId[rowNum] = reader.GetField<int>(0);
                        configTable.ConfigKey[rowNum] = reader.GetString(1);
                        configTable.Timestamp[rowNum] = DuoData.ConvertTimestamp(reader.GetField<long>(2));
                        configTable.Config[rowNum] = reader.GetString(3);
                        configTable.MeterPointName[rowNum] = reader.GetString(4);
                        configTable.MeterConfig[rowNum] = MeterConfigSerializer.DeserializeFromText(configTable.Config[rowNum]);
                    }
                    catch(Exception ex)
                    {
                        _logger.Error(
                            OspreyCommonLogs.ErrorLoadingConfig,
                            "An error occurred while loading a configuration from the DB with config ID = '{0}' and config key = '{1}', skipping config: {2}",
                            ex,
                            configTable.LocalConfigId[rowNum],
                            configTable.ConfigKey[rowNum],
                            configTable.Config[rowNum]);
                    }

                    // Advances even after a failure, so each later row keeps the same position it
                    // would have had otherwise.
                    ++rowNum;
                }
            }

            return configTable;
        }

        /// <summary>
        /// This should only be called from an "inserter" thread..
        /// </summary>
        private static int GetNextMeterConfigId(System.Data.IDbConnection connection)
        {
            // The lock makes callers in this process read the sequence one at a time.
            lock (_syncLock)
            {
                using (var maxIdCommand = connection.CreateCommand())
                {
                    //Note: in some cases, Max may be better. If manual changes are being made to the DB though, you can have problems if the next config
                    //is checked before the manual changes are made. So we dont use Max for now.
                    maxIdCommand.CommandText = "select seq from sqlite_sequence where name = 'Configurations'";
                    object result = maxIdCommand.ExecuteScalar();
                    // SQLite's sqlite_sequence holds the last AUTOINCREMENT value for
                    // Configurations. For a stored seq of 41 this returns 42. A DBNull value gives
                    // 1; when no row exists ExecuteScalar yields null, which Convert.ToInt32 turns
                    // into 0, so that also gives 1.
                    return (result == DBNull.Value) ? 1 : Convert.ToInt32(result) + 1;
                }
            }
        }

        public static void InsertConfiguration(int meterPointID, float[] vtRatios, float[] ctRatios, CurrentSensorTypes[] currentSensorTypes, string configString, string configKey)
        {
            // vtRatios is required: a null array fails here on the Length access before any
            // connection is opened.
            if (vtRatios.Length != 4)
            {
                throw new ArgumentException("vtRatios must have a length of 4.");
            }

            // ctRatios is optional, but when given it must have exactly four entries.
            if (ctRatios != null && ctRatios.Length != 4)
            {
                throw new ArgumentException("ctRatios must have a length of 4.");
            }

            // Sensor types are required, with exactly four entries.
            if (currentSensorTypes == null || currentSensorTypes.Length != 4)
            {
                throw new ArgumentException("currentSensorTypes must have a length of 4.");
            }   

            using (var dbMetaConnection = DbAccess.GetMetaConnection())
            {
                using (var insertConfigCommand = dbMetaConnection.CreateCommand())
                {
                    const string format = @"
INSERT INTO Configurations 
(
    ConfigKey,
    Timestamp,
    MeterPointID,
    MeterConfig,
    VtRatio1,
    VtRatio2,
    VtRatio3,
    VtRatio4,
    CtRatio1,
    CtRatio2,
    CtRatio3,
    CtRatio4,
    CurrentSensorType1,
    CurrentSensorType2, 
    CurrentSensorType3,
    CurrentSensorType4
) 
VALUES
(
    @ConfigKey,
    @Timestamp,
    @MeterPointID,
    @MeterConfig,
    @VtRatio1,
    @VtRatio2,
    @VtRatio3,
    @VtRatio4,
    @CtRatio1,
    @CtRatio2,
    @CtRatio3,
    @CtRatio4,
    @CurrentSensorType1,
    @CurrentSensorType2, 
    @CurrentSensorType3,
    @CurrentSensorType4
)
";

                    insertConfigCommand.CommandText = format;
                    insertConfigCommand.AddNewParameter("ConfigKey", configKey);
                    // The timestamp is the current UTC time, converted by DuoData.ConvertTimestamp
                    // into the stored format.
                    insertConfigCommand.AddNewParameter("Timestamp", DuoData.ConvertTimestamp(DateTime.UtcNow));
                    insertConfigCommand.AddNewParameter("MeterPointID", meterPointID);
                    insertConfigCommand.AddNewParameter("MeterConfig", configString);

                    insertConfigCommand.AddNewParameter("VtRatio1", vtRatios[0]);
                    insertConfigCommand.AddNewParameter("VtRatio2", vtRatios[1]);
                    insertConfigCommand.AddNewParameter("VtRatio3", vtRatios[2]);
                    insertConfigCommand.AddNewParameter("VtRatio4", vtRatios[3]);

                    // Enum values are stored as their integer values.
                    insertConfigCommand.AddNewParameter("CurrentSensorType1", (int) (currentSensorTypes[0]));
                    insertConfigCommand.AddNewParameter("CurrentSensorType2", (int) (currentSensorTypes[1]));
                    insertConfigCommand.AddNewParameter("CurrentSensorType3", (int) (currentSensorTypes[2]));
                    insertConfigCommand.AddNewParameter("CurrentSensorType4", (int) (currentSensorTypes[3]));

                    // Without ctRatios, all four CT columns are written as SQL NULL rather than
                    // skipped. This keeps the parameter set matching the fixed INSERT text.
                    if (ctRatios != null)
                    {
                        insertConfigCommand.AddNewParameter("CtRatio1", ctRatios[0]);
                        insertConfigCommand.AddNewParameter("CtRatio2", ctRatios[1]);
                        insertConfigCommand.AddNewParameter("CtRatio3", ctRatios[2]);
                        insertConfigCommand.AddNewParameter("CtRatio4", ctRatios[3]);
                    }
                    else
                    {
                        insertConfigCommand.AddNewParameter("CtRatio1", DBNull.Value);
                        insertConfigCommand.AddNewParameter("CtRatio2", DBNull.Value);
                        insertConfigCommand.AddNewParameter("CtRatio3", DBNull.Value);
                        insertConfigCommand.AddNewParameter("CtRatio4", DBNull.Value);
                    }

                    insertConfigCommand.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// Opens a meta connection just for this lookup and disposes it once the meter point, or
        /// null, is returned.
        /// </summary>
        public static MeterPoint GetMeterPoint(string meterPointName)
        {
            using (var metaConnection = GetMetaConnection())
            {
                return GetMeterPoint(meterPointName, metaConnection);
            }
        }

        /// <summary>Get the meter point with the given ID as a .NET object.</summary>
        /// <param name="meterPointId">The meter point ID</param>
        /// <returns>The .NET object if found, null otherwise.</returns>
        public static MeterPoint GetMeterPoint(int meterPointId)
        {
            using (var metaConnection = GetMetaConnection())
            {
                using (var command = metaConnection.CreateCommand())
                {
                    // The integer ID is appended directly into the SQL. Being an int, it can only
                    // add digits and a sign.
                    command.CommandText =
                    @"
                    SELECT 
                        MeterPointID, 
                        MeterPointName, 
                        Description, 
                        Topology_ID,
                        SupplyFrequency,
                        VoltageLevel
                    FROM 
                        MeterPoints m 
                    WHERE 
                        MeterPointID = " + meterPointId;

                    using (var reader = command.ExecuteReader())
                    {
                        // Only the first matching row is mapped; if there is no row, the result is
                        // null.
                        if (reader.Read())
                        {
                            return MapToMeterPoint(reader);
                        }
                        return null;
                    }
                }
            }
        }

        /// <summary>
        /// Looks up a meter point by name with a bound parameter on the caller's connection, which
        /// stays open afterwards. Columns come back in the same order as the ID lookup, so the same
        /// MapToMeterPoint applies to both.
        /// </summary>
        private static MeterPoint GetMeterPoint(string meterPointName, System.Data.IDbConnection connection)
        {
            using (var command = connection.CreateCommand())
            {
                command.CommandText =
                @"
                    SELECT 
                        MeterPointID, 
                        MeterPointName, 
                        Description, 
                        Topology_ID,
                        SupplyFrequency,
                        VoltageLevel
                    FROM 
                        MeterPoints m 
                    WHERE 
                        MeterPointName = @MeterPointName
                    ";

                command.AddNewParameter("MeterPointName", meterPointName);

                using (var reader = command.ExecuteReader())
                {
                    if (reader.Read())
                    {
                        return MapToMeterPoint(reader);
                    }
                    return null;
                }
            }
        }

        public static string[] GetMeterPointNames()
        {
            using (var metaConnection = GetMetaConnection())
            {
                using (var command = metaConnection.CreateCommand())
                {
                    // Returns every meter-point name, in the database's order, since there is no
                    // ORDER BY.
                    command.CommandText = "SELECT MeterPointName FROM MeterPoints";
                    List<string> results = new List<string>();
                    using (var reader = command.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            results.Add(reader.GetString(0));
                        }
                    }
                    return results.ToArray();
                }
            }
        }

        public static List<int> GetMeterPointIds()
        {
            using (var metaConnection = GetMetaConnection())
            {
                using (var command = metaConnection.CreateCommand())
                {
                    // Returns every meter-point ID, in the database's order.
                    command.CommandText = "SELECT MeterPointId FROM MeterPoints";
                    List<int> results = new List<int>();
                    using (var reader = command.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            results.Add(reader.GetInt32(0));
                        }
                    }
                    return results;
                }
            }
        }

        /// <summary>
        /// Builds the name-to-ID lookup used by LoadMeterPointIdToMaskMap from one IN query. The
        /// dictionary is pre-sized to the number of names requested.
        /// </summary>
        private static IDictionary<string, int> CreateMeterPointNameToIdMap(string[] meterpointNames, System.Data.IDbConnection dbMetaConnection)
        {
            IDictionary<string, int> meterpointNameToIdMap = new Dictionary<string, int>(meterpointNames.Length);

            // The names are turned into the IN list text by StringSanitation.CleanToList, and the
            // result is formatted into the SQL.
            string names = StringSanitation.CleanToList(meterpointNames);
            using (var comm = dbMetaConnection.CreateCommand())
            {
                comm.CommandText = string.Format("SELECT MeterPointName, MeterPointID from MeterPoints WHERE MeterPointName in ({0})", names);

                using (var dr = comm.ExecuteReader())
                {
                    while (dr.Read())
                    {
                        // Add throws on a duplicate key, so two MeterPoints rows with the same
                        // name would abort the lookup.
                        meterpointNameToIdMap.Add(dr.GetField<string>(0), dr.GetField<int>(1));
                    }
                }
            }

            return meterpointNameToIdMap;
        }

        /// <summary>
        /// Loads meter points with ids above highwater
        /// </summary>
        public static MeterPointsMeterTable LoadNewMeterPointsData(int highwater)
        {
            using (var metaDbConnection = DbAccess.GetMetaConnection())
            {
                using (var cmdMeterPoints = metaDbConnection.CreateCommand())
                {
                    //Get total number of rows that will be returned
                    cmdMeterPoints.CommandText = string.Format(
                        "SELECT COUNT(1) FROM MeterPoints WHERE MeterPointID > {0} ",
                        highwater);

                    // The count sizes the table so rows can be written by index.
                    var numMeterPoints = Convert.ToInt32(cmdMeterPoints.ExecuteScalar());
                    // When no meter point has an ID above the highwater, an empty table is
                    // returned without a second query.
                    if (numMeterPoints == 0)
                    {
                        return new MeterPointsMeterTable(0);
                    }

                    // Column order here must match the indexes read in the row-filling
                    // LoadMeterPointsData overload.
                    cmdMeterPoints.CommandText = string.Format(@"SELECT m.MeterPointID, m.MeterPointName, m.description, 
m.topology_id, m.supplyfrequency, m.voltagelevel, m.Timestamp FROM MeterPoints m WHERE MeterPointID > {0}", highwater);

                    return LoadMeterPointsData(cmdMeterPoints, numMeterPoints);
                }
            }
        }

        /// <summary>
        /// Loads information about meter points specified by IDs into a MeterPointsMeterTable.
        /// </summary>
        /// <param name="meterPointIDs">Meter point IDs to load info for.</param>
        /// <returns>A table of meter point information (metering orientation, description, etc.)</returns>
        public static MeterPointsMeterTable LoadMeterPointsData(int[] meterPointIDs)
        {
            // Opens its own meta connection, so it can be called while a data connection is open
            // elsewhere, as WriteDataToCsv does.
            using (var metaDbConnection = DbAccess.GetMetaConnection())
            {
                using (var cmdMeterPoints = metaDbConnection.CreateCommand())
                {
                    // The ID list is formatted into both statements. Both the count and the select
                    // filter on the same list, so the table size matches the rows returned.
                    var actualMeterPointIDs = meterPointIDs.Concat(",");

                    // Get the number of meter points to limit the size of the array.
                    cmdMeterPoints.CommandText = string.Format(
                        @"SELECT COUNT(1) FROM MeterPoints WHERE MeterPointID in ({0})",
                        actualMeterPointIDs);

                    var numMeterPoints = Convert.ToInt32(cmdMeterPoints.ExecuteScalar());

                    cmdMeterPoints.CommandText = string.Format(
                        @"SELECT m.MeterPointID, m.MeterPointName, m.description, m.topology_id, m.supplyfrequency, m.voltagelevel, m.Timestamp FROM MeterPoints m WHERE MeterPointID in ({0})",
                        actualMeterPointIDs);

                    return LoadMeterPointsData(cmdMeterPoints, numMeterPoints);
                }
            }
        }

        /// <summary>
        /// Fills a MeterPointsMeterTable of numRows slots by row index from the seven selected
        /// columns. Integer columns are read with GetField and the long timestamp is converted
        /// through DuoData.ConvertTimestamp. Slots past the last row read keep their default
        /// values.
        /// </summary>
        private static MeterPointsMeterTable LoadMeterPointsData(IDbCommand command, int numRows)
        {
            var meterPointsMeterTable = new MeterPointsMeterTable(numRows);

            using (var reader = command.ExecuteReader())
            {
                int rowNum = 0;
                while (reader.Read())
                {
                    meterPointsMeterTable.MeterPointID[rowNum] = reader.GetField<int>(0);
                    meterPointsMeterTable.MeterPointName[rowNum] = reader.GetString(1);
                    meterPointsMeterTable.Description[rowNum] = reader.GetString(2);
                    meterPointsMeterTable.TopologyID[rowNum] = reader.GetField<int>(3);
                    meterPointsMeterTable.SupplyFrequency[rowNum] = reader.GetField<int>(4);
                    meterPointsMeterTable.VoltageLevel[rowNum] = reader.GetField<int>(5);
                    // Column 6 holds the stored long timestamp, which is converted to a DateTime
                    // here.
                    meterPointsMeterTable.Timestamp[rowNum] = DuoData.ConvertTimestamp(reader.GetField<long>(6));

                    ++rowNum;
                }
            }

            return meterPointsMeterTable;
        }
    }
}
