/*
 * Gives the meter's SQLite stores one access point: it resolves database file names, hands out
 * opened connections (or a shared in-memory connection when one has been set), and runs
 * maintenance jobs on top of them. The meta connection serves meter point renaming and the
 * blob-decoder tables. The data connection serves closing events left open at shutdown and finding
 * the newest decoder set. A separate streaming copy of the data store is created, opened and
 * deleted under one lock. Decoder sets are resolved from a marker file, the latest segment or the
 * meta database, loaded from a folder of text files or from the database, and kept in a cache.
 */
using Osprey.Common;
using Constants = Osprey.Common.Constants;
using Osprey.Common.DataContracts;
using Osprey.Common.DataContracts.Extensions;
using Osprey.Common.DataContracts.Framework;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Net;
using System.Runtime.Serialization;


namespace MeterDbAccess
{
    public static partial class DbAccess
    {
        /// <summary>
        /// Maps a database to the file used to restore it; any value not listed throws, so adding a
        /// database needs a case here.
        /// </summary>
        private static string GetDatabaseRestoreFileName(MeterDatabases database)
        {
            switch (database)
            {
                case MeterDatabases.Data:
                    return Constants.DataStoreDbRestoreFilename;
                case MeterDatabases.Log:
                    return Constants.LogDbRestoreFilename;
                case MeterDatabases.Meta:
                    return Constants.MetaStoreDbRestoreFilename;
                case MeterDatabases.Telemetry:
                    return Constants.TelemetryDbRestoreFilename;
                case MeterDatabases.User:
                    return Constants.UserStoreRestoreFilename;
                default:
                    throw new Exception("Unhandled database type: " + database.ToString());
            }
        }

        /// <summary>
        /// Returns sizes in a fixed order that callers index by position: Data, Log, Telemetry,
        /// then the streaming in-memory data copy. FileInfo.Length throws if any of the first three
        /// files is missing, while the in-memory copy is optional and reported as 0, so a
        /// successful call always returns four entries.
        /// </summary>
        public static List<long> GetDatabaseFileSize()
        {
            List<long> sizes = new List<long>();

            FileInfo dataFI = new FileInfo(GetDatabaseFileName(MeterDatabases.Data));
            FileInfo logFI = new FileInfo(GetDatabaseFileName(MeterDatabases.Log));
            FileInfo tlmFI = new FileInfo(GetDatabaseFileName(MeterDatabases.Telemetry));
            sizes.Add(dataFI.Length);
            sizes.Add(logFI.Length);
            sizes.Add(tlmFI.Length);

            if (File.Exists(Constants.DataStoreInMemDbFilename))
            {
                FileInfo dataInMemFI = new FileInfo(Constants.DataStoreInMemDbFilename);
                sizes.Add(dataInMemFI.Length);
            }
            else
            {
                sizes.Add(0);
            }

            return sizes;
        }

        /// <summary>
        /// Returns an unopened connection; the caller must open it, unlike the private getters
        /// below.
        /// </summary>
        public static IDbConnection GetConnection(MeterDatabases database)
        {
            return GetConnection(GetDatabaseFileName(database));
        }


        /// <summary>
        /// Opens nothing; builds a connection to the meta store inside the given folder rather than
        /// at the default location.
        /// </summary>
        private static IDbConnection GetMetaConnection(string workingFolder)
        {
            return GetConnection(Path.Combine(workingFolder, Constants.MetaStoreDbFilename));
        }

        /// <summary>
        /// When set, overrides the default meta store path used by GetMetaConnection; null falls
        /// back to the constant.
        /// </summary>
        public static string MetaStoreDbFilename { get; set; }

        /// <summary>
        /// A shared in-memory connection, when present, is returned as is without opening;
        /// otherwise a fresh file connection is opened, so callers get an open connection either
        /// way.
        /// </summary>
        private static IDbConnection GetMetaConnection()
        {
            if (MemoryDbMetaConnection != null)
            {
                return MemoryDbMetaConnection;
            }

            IDbConnection dbConnection = GetConnection(MetaStoreDbFilename ?? Constants.MetaStoreDbFilename);
            dbConnection.Open();
            return dbConnection;
        }

        /// <summary>
        /// Always opens a new connection to the user store; no in-memory override is checked.
        /// </summary>
        public static IDbConnection GetUserStoreConnection()
        {
            IDbConnection dbConnection = GetConnection(Constants.UserStoreDbFilename);
            dbConnection.Open();
            return dbConnection;
        }


        /// <summary>
        /// Same pattern as the meta getter: shared in-memory connection first, else a newly opened
        /// file connection.
        /// </summary>
        private static IDbConnection GetEnvConnection()
        {
            if (MemoryDbEnvConnection != null)
            {
                return MemoryDbEnvConnection;
            }

            IDbConnection dbConnection = GetConnection(Constants.EnvDbFilename);
            dbConnection.Open();
            return dbConnection;
        }

        public static string DataStoreDbFilename { get; set; }

        /// <summary>
        /// The in-memory override wins over useInMemStreaming, so the streaming flag has no effect
        /// when a memory connection is set. With the flag, the streaming copy is created if
        /// missing, and the result is null if it fails to open.
        /// </summary>
        private static IDbConnection GetDataConnection(bool useInMemStreaming = false)
        {
            if (MemoryDbDataConnection != null)
            {
                return MemoryDbDataConnection;
            }

            if (useInMemStreaming)
            {
                return GetDataInMemConnection(true);
            }

            IDbConnection dbConnection = GetConnection(MeterDatabases.Data);
            dbConnection.Open();
            return dbConnection;
        }

        /// <summary>
        /// Serialises creation, opening and deletion of the streaming copy under one lock. With
        /// create false a missing file yields null; with create true the file is first copied from
        /// the data restore file. Returns an opened connection, or null after a failed open, in
        /// which case the file is deleted so the next create call starts from a fresh copy.
        /// </summary>
        public static IDbConnection GetDataInMemConnection(bool create = false)
        {
            lock (_imMemDataStoreLock)
            {
                if (!File.Exists(Constants.DataStoreInMemDbFilename))
                {
                    if (!create)
                    {
                        // For streaming in server, only use in-mem db if it exists
                        return null;
                    }

                    File.Copy(Constants.DataStoreDbRestoreFilename, Constants.DataStoreInMemDbFilename);
                    _logger.Info(OspreyCommonLogs.CreatedInMemStreamingDataDb, "In memory data db for streaming created");
                }

                // FailIfMissing=true makes Open throw instead of creating an empty database if the
                // file vanished; pooling is off, so each call gets its own connection to this
                // file.
                var connStr = string.Format(
                    "Enlist=false;Pooling=false;Journal Mode=MEMORY;Data Source={0};Version=3;Synchronous=full;FailIfMissing=true",
                    Constants.DataStoreInMemDbFilename);

                IDbConnection conn = GetNewSqliteConnection(connStr);

                try
                {
                    conn.Open();
                }
                catch (Exception e)
                {
                    _logger.Warn(OspreyCommonLogs.InMemDbConnectionOpenFailed,
                        "Failed to open in-mem data db - deleting", e);

                    try
                    {
                        // DeleteDataInMemDb takes the same lock again, which a C# lock allows on
                        // the thread that already holds it.
                        DeleteDataInMemDb();
                    }
                    catch (Exception e1)
                    {
                        _logger.Warn(OspreyCommonLogs.UnableToDeleteInMemDb,
                            "Unable to delete data in-mem db", e1);
                    }

                    return null;
                }

                return conn;
            }
        }

        /// <summary>
        /// Takes the same lock as the getter, so a delete cannot run between its existence check
        /// and its copy; does nothing when the file is absent.
        /// </summary>
        public static void DeleteDataInMemDb()
        {
            lock (_imMemDataStoreLock)
            {
                // For streaming in server
                if (File.Exists(Constants.DataStoreInMemDbFilename))
                {
                    File.Delete(Constants.DataStoreInMemDbFilename);
                    _logger.Info(OspreyCommonLogs.DeletedInMemStreamingDataDb, "In memory data db for streaming deleted");
                }
            }
        }


        private static IDbConnection GetLogConnection()
        {
            if (MemoryDbLogConnection != null)
            {
                return MemoryDbLogConnection;
            }

            IDbConnection dbConnection = GetConnection(Constants.LogDbFilename);
            dbConnection.Open();
            return dbConnection;
        }

        /// <summary>
        /// Like the other getters, returns the shared in-memory connection unopened if set,
        /// otherwise opens a new file connection.
        /// </summary>
        public static IDbConnection GetTelemetryConnection()
        {
            if (MemoryDbTlmConnection != null)
            {
                return MemoryDbTlmConnection;
            }
            IDbConnection dbConnection = GetConnection(Constants.TelemetryDbFilename);
            dbConnection.Open();
            return dbConnection;
        }

        /// <summary>
        /// Renames only if the old name resolves and the new one does not. Relies on
        /// GetMeterPointId throwing for an unknown name: the first lookup lets that exception
        /// escape, while the second treats any exception as meaning the new name is free.
        /// </summary>
        public static void RenameMeterpoint(string meterpointNameOld, string meterpointNameNew)
        {
            GetMeterPointId(meterpointNameOld); // We expect meterpoint name new to fail! hence test for it afterwards

            bool meterpointNewNameExists = false;
            try
            {
                GetMeterPointId(meterpointNameNew);
                meterpointNewNameExists = true;
            }
            catch
            {
            }

            if (meterpointNewNameExists)
            {
                throw new Exception(string.Format("A meter point with name \"{0}\" already exists. Please choose another name.", meterpointNameNew));
            }

            using (IDbConnection conn = GetMetaConnection())
            using (IDbCommand cmd = conn.CreateCommand())
            {
                // The names travel as parameters, not SQL text; string.Format with no arguments
                // leaves the string unchanged.
                cmd.CommandText = string.Format("Update MeterPoints Set MeterPointName = @meterpointNameNew Where MeterPointName = @meterpointNameOld");

                cmd.AddNewParameter("meterpointNameNew", meterpointNameNew);
                cmd.AddNewParameter("meterpointNameOld", meterpointNameOld);
                cmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Both Local and Unspecified kinds are rejected, so values built without DateTimeKind.Utc
        /// fail even if they hold UTC ticks.
        /// </summary>
        public static void EnsureUniversalTime(DateTime value)
        {
            if (value.Kind != DateTimeKind.Utc)
            {
                throw new ArgumentException("UTC date time expected.");
            }
        }

        public static void ValidateUdpMessage(IPEndPoint groupEp, byte[] bytes)
        {
            // Packets need at least four bytes, but only the first three are compared with the
            // fixed signature; a null array fails the same way as a short one.
            if (bytes == null || bytes.Length < 4 || bytes[0] != 'J'
                || bytes[1] != 'v' || bytes[2] != 'Z')
            {
                throw new Exception("Unknown packet format from: " + groupEp.Address?.ToString());
            }
        }


        /// <summary>
        /// Finds events of the current configuration that were started but never closed, deletes
        /// the spike ones, and inserts a synthetic closing row with a binary payload for the rest,
        /// stamped with now minus startupOffset. The meter point must exist, since GetMeterPointId
        /// runs first; if the configuration for this index does not deserialize, nothing is
        /// changed.
        /// </summary>
        public static void CloseOpenEvents(string meterpointName, MeterIndex index, TimeSpan startupOffset = default(TimeSpan))
        {
            int meterpointId = GetMeterPointId(meterpointName);
            MeterConfig mc = LuaSerializers.InstrumentConfigSerializer.Deserialize(index, null);
            if (mc == null)
            {
                return;
            }

            // Parallel lists: entry i of each describes the same open event, so all of them except
            // eventsForDelete must grow together and stay the same length.
            List<int> eventsForDelete = new List<int>();
            List<int> segmentIds = new List<int>();
            List<int> monitorIds = new List<int>();
            List<int> severities = new List<int>();
            List<int> groupIds = new List<int>();
            List<long> pqtimestamps = new List<long>();
            List<MonitorTypes> monitorTyps = new List<MonitorTypes>();
            using (IDbConnection conn = GetDataConnection())
            {
                // PQROW_TYPE_MONITOR_STARTED - with no matching cycle started
                using (IDbCommand cmd = conn.CreateCommand())
                {
                    // Grouping by meter point, segment, monitor, severity and group, and keeping
                    // groups with one row and no payload, isolates start rows that have no closing
                    // row; MAX then just picks that single row's id and timestamp.
                    cmd.CommandText = string.Format(@"
SELECT t.MeterPointID, t.SegmentID, t.MonitorID, t.Severity, t.GroupID, MAX(t.PQEventID) AS PQEventID, MAX(t.Timestamp) AS Timestamp, s.ConfigKey,
       SUM(CASE WHEN Payload IS NULL THEN 0 ELSE 1 END) AS has_payload
  FROM PQEvents t, Segments s
WHERE t.MeterPointID = {0} and t.SegmentID = s.SegmentID
GROUP BY t.MeterPointID, t.SegmentID, t.MonitorID, t.Severity, t.GroupID
HAVING COUNT(*) = 1
   AND has_payload = 0
ORDER BY t.SegmentID, t.GroupID
", meterpointId);

                    using (IDataReader dr = cmd.ExecuteReader())
                    {
                        while (dr.Read())
                        {

                            // Events recorded under another configuration are left untouched.
                            if (dr.GetField<string>(7) == mc.ConfigKey) // Check matching scheme
                            {
                                int monitorId = dr.GetField<int>(2);
                                int pqEventId = dr.GetField<int>(5);
                                MonitorDefinition md = GetMonitorDefinition(monitorId);
                                // Unknown monitors are skipped entirely, neither deleted nor
                                // closed.
                                if (md == null)
                                {
                                    continue;
                                }
                                if (md.MonitorType == MonitorTypes.Spike) // delete it
                                {
                                    eventsForDelete.Add(pqEventId);
                                }
                                else
                                {
                                    segmentIds.Add(dr.GetField<int>(1));
                                    monitorTyps.Add(md.MonitorType);
                                    monitorIds.Add(monitorId);
                                    severities.Add(dr.GetField<int>(3));
                                    groupIds.Add(dr.GetField<int>(4));
                                    pqtimestamps.Add(dr.GetField<long>(6));
                                }
                            }
                        }
                    }
                }

                // clean up started transient events
                using (IDbCommand cmd = conn.CreateCommand())
                {
                    cmd.CommandText = "delete from pqevents where pqeventid = @pqeventid";
                    // One command is reused for every id; only the parameter value changes between
                    // executions.
                    IDbDataParameter p1 = cmd.AddNewParameter("pqeventid", DbType.Int32, 0);

                    foreach (var toDelete in eventsForDelete)
                    {
                        p1.Value = toDelete;
                        cmd.ExecuteNonQuery();
                    }
                }

                // create closed events
                long timestamp = DuoData.ConvertTimestamp(DateTime.UtcNow - startupOffset);
                using (IDbCommand cmd = conn.CreateCommand())
                {
                    cmd.CommandText = @"
insert into pqevents (meterpointid,  segmentid,  meterindex,  timestamp,  monitorid,  message,  severity,  groupid,  payload) 
             values (@meterpointid, @segmentid, @meterindex, @timestamp, @monitorid, @message, @severity, @groupid, @payload)";

                    // p holds the per-event parameters in a fixed order, so p[0] to p[5] below are
                    // segmentid, monitorid, message, severity, groupid and payload; meterpointid
                    // and meterindex stay constant for all rows.
                    List<IDbDataParameter> p = new List<IDbDataParameter>();

                    cmd.AddNewParameter("meterpointid", meterpointId);
                    p.Add(cmd.AddNewParameter("segmentid", DbType.Int32));
                    cmd.AddNewParameter("meterindex", (int)index);
                    IDbDataParameter piTimestamp = cmd.AddNewParameter("timestamp", timestamp);
                    p.Add(cmd.AddNewParameter("monitorid", DbType.Int32));
                    p.Add(cmd.AddNewParameter("message", DbType.String));
                    p.Add(cmd.AddNewParameter("severity", DbType.Int32));
                    p.Add(cmd.AddNewParameter("groupid", DbType.Int32));
                    p.Add(cmd.AddNewParameter("payload", DbType.Binary));
                    for (int i = 0; i < segmentIds.Count; i++)
                    {
                        // Span from the event start to now; if the start lies after now, a fixed
                        // span of 60000000 timestamp units is used instead. Example: now 1000 and
                        // start 400 give startSpan 600 and endTime 1000; start 1500 gives
                        // startSpan 60000000 and endTime 60001500.
                        long startSpan = timestamp < pqtimestamps[i] ? 60000000L : timestamp - pqtimestamps[i];
                        long endTime = pqtimestamps[i] + startSpan;
                        piTimestamp.Value = endTime;
                        MonitorConfig[] monitorConfigs = null;
                        // Picks the configured monitors of this type to find cycle-store counts;
                        // HyperTransient leaves the list null and falls to the else branch below,
                        // and any type not listed skips the event without writing a row.
                        switch (monitorTyps[i])
                        {
                            case MonitorTypes.Signal:
                                monitorConfigs = mc.SignalMonitors;
                                break;
                            case MonitorTypes.Trend:
                                monitorConfigs = mc.TrendMonitors;
                                break;
                            case MonitorTypes.Cycle:
                                monitorConfigs = mc.CycleMonitors;
                                break;
                            case MonitorTypes.Block:
                                monitorConfigs = mc.BlockMonitors;
                                break;
                            case MonitorTypes.BlockHarm:
                                monitorConfigs = mc.BlockHarmMonitors;
                                break;
                            case MonitorTypes.MainsSignalling:
                                monitorConfigs = new[] { mc.MainsSignallingMonitor };
                                break;
                            case MonitorTypes.DigitalIO:
                                monitorConfigs = new[] { mc.DigitalIOMonitor };
                                break;
                            case MonitorTypes.ThreePhase:
                                monitorConfigs = mc.ThreePhaseMonitors;
                                break;
                            case MonitorTypes.SmallSignalsV:
                                monitorConfigs = new[] { mc.SmallSignalsMonitorV };
                                break;
                            case MonitorTypes.SmallSignalsI:
                                monitorConfigs = new[] { mc.SmallSignalsMonitorI };
                                break;
                            case MonitorTypes.HyperTransient:
                                break;
                            default:
                                continue;
                        }

                        int startPreCycles = 0;
                        int stopPostCycles = 0;
                        int stopPreCycles = 0;
                        int stopPostCycles2 = 0;
                        if (monitorConfigs != null)
                        {
                            // If no config matches the monitor id, all four values stay 0.
                            foreach (var monitorConfig in monitorConfigs)
                            {
                                if (monitorConfig.ID == monitorIds[i])
                                {
                                    // Converts cycle counts to microseconds using one supply
                                    // period. Example: 50 Hz gives 20000 per cycle, so
                                    // NumStartPreCycleStore of 5 gives 100000; a null count gives
                                    // 0. stopPostCycles2 is filled from the same count as
                                    // stopPostCycles.
                                    double periodMicroSeconds = 1e6 / mc.SupplyFrequencyDouble;
                                    startPreCycles = (int)(periodMicroSeconds * (monitorConfig.NumStartPreCycleStore ?? 0));
                                    stopPostCycles = (int)(periodMicroSeconds * (monitorConfig.NumStopPostCycleStore ?? 0));
                                    stopPreCycles = (int)(periodMicroSeconds * (monitorConfig.NumStopPreCycleStore ?? 0));
                                    stopPostCycles2 = (int)(periodMicroSeconds * (monitorConfig.NumStopPostCycleStore ?? 0));
                                    break;
                                }
                            }
                        }
                        else
                        {
                            startPreCycles = 0;
                            stopPostCycles2 = 0;

                            // For monitor ID 57 without a config list, both stop values take the
                            // start-to-end span; any other id gets zeros.
                            if (monitorIds[i] == 57)
                            {
                                stopPostCycles = (int)startSpan;
                                stopPreCycles = (int)startSpan;
                            }
                            else
                            {
                                stopPostCycles = 0;
                                stopPreCycles = 0;
                            }
                        }

                        // Payload header, written little-endian by BinaryWriter: start timestamp
                        // and span (8 bytes each), monitor id and meter point id (4 each), four
                        // int cycle values (16), monitor type as a 2-byte short and 6 zero bytes,
                        // 48 bytes in all.
                        MemoryStream ms = new MemoryStream();
                        BinaryWriter bw = new BinaryWriter(ms);
                        bw.Write(pqtimestamps[i]);
                        bw.Write(startSpan);
                        bw.Write(monitorIds[i]);
                        bw.Write(meterpointId);

                        bw.Write(startPreCycles);

                        bw.Write(stopPostCycles);
                        bw.Write(stopPreCycles);
                        bw.Write(stopPostCycles2);

                        bw.Write((short)monitorTyps[i]);
                        bw.Write(new byte[6]);


                        // Zeroed tail whose size depends on the type: six doubles (48 bytes) for
                        // ThreePhase and MainsSignalling, two bytes for DigitalIO, otherwise four
                        // doubles, one byte and six padding bytes (39), giving payloads of 96, 50
                        // or 87 bytes.
                        switch (monitorTyps[i])
                        {
                            case MonitorTypes.ThreePhase:
                            case MonitorTypes.MainsSignalling:
                                for (int j = 0; j < 6; j++)
                                {
                                    bw.Write((double)0);
                                }
                                break;
                            case MonitorTypes.DigitalIO:
                                bw.Write((byte)0);
                                bw.Write((byte)0);
                                break;
                            default:
                                for (int j = 0; j < 4; j++)
                                {
                                    bw.Write((double)0);
                                }
                                bw.Write((byte)0);
                                bw.Write(new byte[6]);
                                break;
                        }
                        p[0].Value = segmentIds[i];
                        p[1].Value = monitorIds[i];
                        p[2].Value = string.Format("Auto closed event");
                        p[3].Value = severities[i];
                        p[4].Value = groupIds[i];
                        p[5].Value = ms.ToArray();
                        cmd.ExecuteNonQuery();

                        _logger.Info(OspreyCommonLogs.ClosedEventLeftOpen, "Closed event for monitor {0} left open after last shutdown for {1}", monitorIds[i], meterpointName);
                    }
                }
            }
        }

        /// <summary>
        /// Resolves a null key to the newest set and returns a cached entry when present; the whole
        /// lookup runs under the cache lock, so concurrent callers load a set only once. A folder
        /// named like the key takes precedence over the database. Once cached, a set is never
        /// reloaded.
        /// </summary>
        public static DecoderSetInfo GetDecoderSetInfo(string decoderSetKey)
        {
            DecoderSetInfo blobDecoderSetInfo;

            lock (_decoderSetInfoCache)
            {
                if (decoderSetKey == null)
                {
                    decoderSetKey = GetMostRecentDecoderSetKey();
                }

                if (!_decoderSetInfoCache.TryGetValue(decoderSetKey, out blobDecoderSetInfo))
                {
                    // Loading from disk also stores the decoders in the database and renames the
                    // folder, so on success this branch runs once per folder.
                    if (Directory.Exists(decoderSetKey))
                    {
                        Console.WriteLine("Loading decoder set from disk");
                        blobDecoderSetInfo = LoadDecoderSetFromDisk(decoderSetKey);
                    }
                    else
                    {
                        List<DecoderInfo> members = new List<DecoderInfo>();
                        using (IDbConnection con = GetMetaConnection())
                        using (IDbCommand cmd = con.CreateCommand())
                        {
                            cmd.CommandText = @"
SELECT bd.BLOB_DECODER_KEY, bd.BLOB_DECODER_TYPE 
  FROM BLOB_DECODERS bd, BLOB_DECODER_SET_MEMBERS bdsm
 WHERE bdsm.BLOB_DECODER_SET_KEY = @key AND bdsm.BLOB_DECODER_KEY = bd.BLOB_DECODER_KEY";

                            cmd.AddNewParameter("key", DbType.String, decoderSetKey);
                            using (IDataReader dr = cmd.ExecuteReader())
                            {
                                while (dr.Read())
                                {
                                    // Enum.Parse throws on a type name unknown to
                                    // BlobDecoderTypes, failing the whole load.
                                    BlobDecoderTypes btype = (BlobDecoderTypes)Enum.Parse(typeof(BlobDecoderTypes), dr.GetField<string>(1));
                                    members.Add(new DecoderInfo { BlobDecoderType = btype, BlobDecoderKey = dr.GetField<string>(0) });
                                }
                            }
                        }

                        // A set must have one decoder per enum value; on Unix a shortfall throws,
                        // elsewhere it only prints a warning and the partial set is cached.
                        if (members.Count != Enum.GetValues(typeof(BlobDecoderTypes)).Length)
                        {
                            if (Environment.OSVersion.Platform == PlatformID.Unix)
                            {
                                throw new Exception("Not all blobdecoders were defined in DB for " + decoderSetKey);
                            }
                            else
                            {
                                Console.WriteLine("Not all blobdecoders were defined in DB for " + decoderSetKey);
                            }
                        }
                        blobDecoderSetInfo = new DecoderSetInfo { DecoderSetKey = decoderSetKey };
                        blobDecoderSetInfo.AddRange(members.ToArray());
                    }
                    _decoderSetInfoCache[decoderSetKey] = blobDecoderSetInfo;
                }
            }
            return blobDecoderSetInfo;
        }

        /// <summary>
        /// Writes one Modbus XML file per meter index 0 and 1 for the analogue channel and signal
        /// decoders of the set, placing index 1 1000 registers above index 0. Example: the analogue
        /// channel decoder starts at 1001 for index 0 and 2001 for index 1, the signal decoder at
        /// 3001 and 4001. Other decoder types are ignored, and the output path is relative to the
        /// working directory.
        /// </summary>
        private static void GenerateMobBusXML(DecoderSetInfo decoderSet)
        {
            Dictionary<BlobDecoderTypes, int> mobBusRegs = new Dictionary<BlobDecoderTypes, int>();
            mobBusRegs[BlobDecoderTypes.AnalogueChannelMessageDecoder] = 1001;
            mobBusRegs[BlobDecoderTypes.SignalDecoder] = 3001;

            for (int i = 0; i < 2; i++)
            {
                foreach (DecoderInfo decInfo in decoderSet)
                {
                    if (mobBusRegs.ContainsKey(decInfo.BlobDecoderType))
                    {
                        BlobDecoder decoder = GetBlobDecoder(decInfo.BlobDecoderKey);
                        int firstReg = mobBusRegs[decInfo.BlobDecoderType] + (i * 1000);
                        string xml = decoder.GetModbusXml(decInfo.BlobDecoderType.ToString(),
                            ((MeterIndex)i).ToString(),
                            firstReg);
                        File.WriteAllText(
                            string.Format("../../MeterGateway/Modbus/Modbus_{0}_{1}.xml", (MeterIndex)i, decInfo.BlobDecoderType),
                            xml);
                    }
                }
            }
        }

        /// <summary>
        /// Requires one text file per decoder type, named after the type, and throws on the first
        /// missing file or mismatched type; decoders stored before such a failure stay stored.
        /// After all are loaded, the folder gets a .fin suffix, replacing any earlier one, and the
        /// set is written to the meta database under the original key.
        /// </summary>
        private static DecoderSetInfo LoadDecoderSetFromDisk(string decoderSetKey)
        {
            List<DecoderInfo> members = new List<DecoderInfo>();

            // For testing this is a folder containing .txt files!
            foreach (BlobDecoderTypes decoderType in Enum.GetValues(typeof(BlobDecoderTypes)))
            {
                string pth = Path.Combine(decoderSetKey, decoderType.ToString() + ".txt");
                if (!File.Exists(pth))
                {
                    throw new Exception("No decoder found for: " + pth);
                }
                Console.WriteLine("Loading decoder from " + pth);
                BlobDecoder d = BlobDecoder.CreateDecoder(File.ReadAllLines(pth));
                if (decoderType != d.DecoderType)
                {
                    throw new Exception(string.Format("Blobdecoder type for {0} expected to be {1} but was {2}", pth, decoderType, d.DecoderType));
                }

                StoreBlobDecoder(d);

                members.Add(new DecoderInfo { BlobDecoderKey = d.DecoderKey, BlobDecoderType = decoderType });
            }

            // Rename this folder so it doesn't get loaded again (although this method shouldn't be called if the decoder set is already from db)
            string fin = decoderSetKey + ".fin";
            // Rename failures are only printed, so the set is still stored and returned; the
            // folder then remains and is loaded again the next time this key misses the cache.
            try
            {
                if (Directory.Exists(fin))
                {
                    Directory.Delete(fin, true);
                }
                Console.WriteLine("Completing by renaming {0} to {1}", decoderSetKey, fin);
                Directory.Move(decoderSetKey, fin);
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
            }
            DecoderSetInfo blobDecoderSetInfo = new DecoderSetInfo { DecoderSetKey = decoderSetKey };
            blobDecoderSetInfo.AddRange(members.ToArray());
            StoreDecoderSetInfo(blobDecoderSetInfo);

            return blobDecoderSetInfo;
        }

        public static bool IsUnix => Environment.OSVersion.Platform == PlatformID.Unix;

        /// <summary>
        /// Lookup order: the trimmed contents of a marker file, then the key of the highest segment
        /// in the data database, then the last inserted set in the meta database, which can be null
        /// when none exist.
        /// </summary>
        public static string GetMostRecentDecoderSetKey()
        {
            string pth = IsUnix ? "/android/jaltenia/.decoderset" : ".decoderset";

            if (File.Exists(pth))
            {
                return File.ReadAllText(pth).Trim();
            }

            using (IDbConnection con = GetDataConnection())
            using (IDbCommand cmd = con.CreateCommand())
            {
                cmd.CommandText = "SELECT BlobDecoderSetKey FROM SEGMENTS WHERE SegmentID = (SELECT MAX(SegmentID) FROM Segments)";
                string key = cmd.ExecuteScalar<string>();
                if (key != null)
                {
                    return key;
                }
            }

            using (IDbConnection con = GetMetaConnection())
            using (IDbCommand cmd = con.CreateCommand())
            {
                cmd.CommandText = "SELECT BLOB_DECODER_SET_KEY FROM BLOB_DECODER_SETS ORDER BY ROWID DESC LIMIT 1";
                return cmd.ExecuteScalar<string>();
            }
        }

        /// <summary>
        /// Replaces the set in one transaction: the old member rows and set row are deleted, then
        /// the set and every member are inserted again. A failure rolls back to the previous state
        /// and the exception propagates to the caller.
        /// </summary>
        private static void StoreDecoderSetInfo(DecoderSetInfo blobDecoderSetInfo)
        {
            using (IDbConnection con = GetMetaConnection())
            using (IDbTransaction trns = con.BeginTransaction())
            using (IDbCommand cmd = con.CreateCommand())
            {
                try
                {
                    cmd.Transaction = trns;
                    cmd.CommandText = "DELETE FROM BLOB_DECODER_SET_MEMBERS WHERE BLOB_DECODER_SET_KEY = @BLOB_DECODER_SET_KEY";
                    cmd.AddNewParameter("BLOB_DECODER_SET_KEY", DbType.String, blobDecoderSetInfo.DecoderSetKey);
                    cmd.ExecuteNonQuery();

                    cmd.CommandText = "DELETE FROM BLOB_DECODER_SETS WHERE BLOB_DECODER_SET_KEY = @BLOB_DECODER_SET_KEY";
                    cmd.ExecuteNonQuery();

                    // The positional placeholder binds to the set key parameter already added
                    // above.
                    cmd.CommandText = "INSERT INTO BLOB_DECODER_SETS (BLOB_DECODER_SET_KEY) VALUES (?)";
                    cmd.ExecuteNonQuery();

                    cmd.CommandText = "INSERT INTO BLOB_DECODER_SET_MEMBERS (BLOB_DECODER_SET_KEY, BLOB_DECODER_KEY) VALUES (?,?)";
                    cmd.AddNewParameter("BLOB_DECODER_KEY", DbType.String);
                    foreach (var member in blobDecoderSetInfo)
                    {
                        // Index 1 is the member key parameter added just above; index 0 still
                        // holds the set key.
                        cmd.SetParameterValue(1, member.BlobDecoderKey);
                        cmd.ExecuteNonQuery();
                    }

                    trns.Commit();
                }
                catch (Exception e)
                {
                    trns.Rollback();
                    throw e;
                }
            }
        }

        /// <summary>
        /// Uses the indexer on the set returned by GetBlobDecoderSet, whereas TryGetBlobDecoder
        /// reports a missing type through its return value.
        /// </summary>
        public static BlobDecoder GetBlobDecoder(string decoderSetKey, BlobDecoderTypes decoderType)
        {
            return GetBlobDecoderSet(decoderSetKey)[decoderType];
        }

        public static bool TryGetBlobDecoder(string decoderSetKey, BlobDecoderTypes decoderType, out BlobDecoder decoder)
        {
            return GetBlobDecoderSet(decoderSetKey).TryGetValue(decoderType, out decoder);
        }

        /// <summary>
        /// Fetches the decoder blob for one set key and type under the decoder cache lock, and
        /// throws when no row or a null blob comes back. The blob is zlib-decompressed,
        /// deserialized with DataContractSerializer and given its field decoders, then cached under
        /// its own DecoderKey rather than the set key.
        /// </summary>
        private static BlobDecoder LoadBlobDecoderFromDB(string setKey, BlobDecoderTypes blobDecoderType)
        {
            BlobDecoder decoder;
            lock (_blobDecoderCache)
            {
                using (IDbConnection con = GetMetaConnection())
                using (IDbCommand cmd = con.CreateCommand())
                {
                    cmd.CommandText = @"
SELECT bd.BLOB_DECODER 
  FROM BLOB_DECODERS bd, BLOB_DECODER_SET_MEMBERS bdsm
 WHERE bdsm.BLOB_DECODER_SET_KEY = @key AND 
       bdsm.BLOB_DECODER_KEY = bd.BLOB_DECODER_KEY AND
       bd.BLOB_DECODER_TYPE = @BLOB_DECODER_TYPE";
                    cmd.AddNewParameter("key", DbType.String, setKey);
                    cmd.AddNewParameter("BLOB_DECODER_TYPE", DbType.String, blobDecoderType.ToString());
                    object got = cmd.ExecuteScalar();
                    if (got == null || got == DBNull.Value)
                    {
                        throw new Exception("No " + blobDecoderType.ToString() + " blobdecoder found for key: " + setKey);
                    }

                    DataContractSerializer serializer = new DataContractSerializer(typeof(BlobDecoder));
                    using (MemoryStream ms = new MemoryStream(Ionic.Zlib.ZlibStream.UncompressBuffer((byte[])got)))
                    {
                        decoder = (BlobDecoder)serializer.ReadObject(ms);
                        decoder.InitializeFieldDecoders();
                    }
                }

                _blobDecoderCache[decoder.DecoderKey] = decoder;
            }
            return decoder;
        }
    }


}
