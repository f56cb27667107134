/*
 * Provides static data-access helpers over the meta, data, log, telemetry and user-store databases
 * and over an environment key-value store. Blob decoders are stored in the meta database as
 * zlib-compressed DataContract XML. They are kept in a shared in-memory cache, which both the read
 * and store paths update under a lock. Highwater marks come from scanning ID columns below a
 * timestamp through small min/max reader helpers. Laptop host names live in one pipe-delimited
 * environment value, with a second value carrying them across a restart. User methods hash
 * passwords and map stored roles to authorisation levels, and trend filters are deserialised
 * lazily from meter-point configuration.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Osprey.Common;
using Osprey.Common.DataContracts;
using System.Data;
using MoonSharp.Interpreter;
using Osprey.Common.DataContracts.Framework;
using System.Xml.Serialization;
using System.Data.SqlClient;
using System.IO;
using System.Data.Common;
using Osprey.Common.DataContracts.Extensions;
using Ionic.Zlib;
using ZlibStream = Ionic.Zlib.ZlibStream;
using System.IO.Compression;
using System.Security.Cryptography;
using System.Runtime.Serialization;
using System.Reflection;

namespace MeterDbAccess
{
    public static partial class DbAccess
    {
        /// <summary>
        /// Returns the cached decoder for the key, or loads it from BLOB_DECODERS, decompresses it
        /// with zlib, deserialises it with DataContractSerializer and caches it. The lock covers
        /// the database fetch as well, so concurrent callers asking for an uncached key wait rather
        /// than both loading it.
        /// </summary>
        public static BlobDecoder GetBlobDecoder(string decoderKey)
        {
            BlobDecoder ret;

            lock (_blobDecoderCache)
            {
                // The cache is checked first, so the database is only queried once per key for the
                // life of the process.
                if (!_blobDecoderCache.TryGetValue(decoderKey, out ret))
                {
                    using (var cn = GetMetaConnection())
                    {
                        using (var cmd = cn.CreateCommand())
                        {
                            cmd.CommandText = @"SELECT BLOB_DECODER FROM BLOB_DECODERS WHERE BLOB_DECODER_KEY = @BLOB_DECODER_KEY";
                            cmd.AddNewParameter("BLOB_DECODER_KEY", DbType.String, decoderKey);
                            object blobSerialized = cmd.ExecuteScalar();
                            // A missing row gives null and a NULL column gives DBNull.Value; both
                            // cases mean the key has no stored decoder, so an exception is thrown
                            // and nothing is cached.
                            if (blobSerialized == null || (blobSerialized == DBNull.Value))
                                throw new Exception("No decoder found for key: " + decoderKey);
                            var serializer = new DataContractSerializer(typeof(Osprey.Common.DataContracts.Framework.BlobDecoder));

                            {
                                // The stored column holds zlib-compressed bytes, matching the
                                // CompressBuffer call in StoreBlobDecoder.
                                var uncompressedData = ZlibStream.UncompressBuffer((byte[])blobSerialized);
                                var ms = new System.IO.MemoryStream(uncompressedData);

                                ret = (Osprey.Common.DataContracts.Framework.BlobDecoder)serializer.ReadObject(ms);
                                // Field decoders are initialised before the object goes into the
                                // cache, so every cached decoder is ready to use.
                                ret.InitializeFieldDecoders();
                            }
                        }
                    }

                    _blobDecoderCache[decoderKey] = ret;
                }
            }
            return ret;
        }

        /// <summary>
        /// Writes a decoder to the cache and upserts its compressed serialised form in
        /// BLOB_DECODERS inside one transaction; any failure rolls the transaction back and
        /// rethrows.
        /// </summary>
        public static void StoreBlobDecoder(BlobDecoder decoder)
        {
            lock (_blobDecoderCache)
            {
                // The cache entry is replaced before the database write, so it holds the new
                // decoder even if the write below rolls back.
                _blobDecoderCache[decoder.DecoderKey] = decoder;
            }

            using (var cn = GetMetaConnection())
            {
                using (var transaction = cn.BeginTransaction())
                {
                    using (var cmd = cn.CreateCommand())
                    {
                        try
                        {
                            cmd.Transaction = transaction;
                            cmd.CommandText = @"SELECT COUNT(1) FROM BLOB_DECODERS WHERE BLOB_DECODER_KEY = @BLOB_DECODER_KEY";
                            cmd.AddNewParameter("BLOB_DECODER_KEY", DbType.String, decoder.DecoderKey);

                            // The existence check runs inside the same transaction as the write,
                            // which decides between UPDATE and INSERT.
                            bool blobDecoderExists = cmd.ExecuteScalar<int>() > 0;

                            var serializer = new DataContractSerializer(typeof(Osprey.Common.DataContracts.Framework.BlobDecoder));
                            var s = new MemoryStream();
                            serializer.WriteObject(s, decoder);

                            // Serialised XML is zlib-compressed before storage; GetBlobDecoder
                            // reverses this with UncompressBuffer.
                            var compressedData = ZlibStream.CompressBuffer(s.ToArray());

                            if (blobDecoderExists)
                            {
                                cmd.CommandText = @"
UPDATE BLOB_DECODERS 
   SET BLOB_DECODER = @BLOB_DECODER, BLOB_DECODER_TYPE = @BLOB_DECODER_TYPE 
 WHERE BLOB_DECODER_KEY = @BLOB_DECODER_KEY";
                                // The parameter added for the SELECT is cleared so the three named
                                // parameters can be added in the order of the UPDATE statement.
                                cmd.Parameters.Clear();
                                cmd.AddNewParameter("BLOB_DECODER", DbType.Binary, compressedData);
                                cmd.AddNewParameter("BLOB_DECODER_TYPE", DbType.String, decoder.DecoderType.ToString());

                                cmd.AddNewParameter("BLOB_DECODER_KEY", DbType.String, decoder.DecoderKey);
                            }
                            else
                            {
                                // This INSERT uses positional placeholders, and the
                                // BLOB_DECODER_KEY parameter added for the SELECT is kept. The
                                // parameter order is therefore key, blob, type, which matches the
                                // column list.
                                cmd.CommandText = @"INSERT INTO BLOB_DECODERS (BLOB_DECODER_KEY, BLOB_DECODER, BLOB_DECODER_TYPE) VALUES (?, ?, ?)";
                                cmd.AddNewParameter("BLOB_DECODER", DbType.Binary, compressedData);
                                cmd.AddNewParameter("BLOB_DECODER_TYPE", DbType.String, decoder.DecoderType.ToString());
                            }

                            cmd.ExecuteNonQuery();
                            transaction.Commit();
                        }
                        catch (Exception ex)
                        {
                            transaction.Rollback();
                            throw ex;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Reads every row of the query and returns the smallest integer in column 0, or null when
        /// there are no rows. For example, rows 5, 2 and 9 give 2.
        /// </summary>
        private static int? QueryReaderGetMin(IDbCommand cmd)
        {
            using (var rdr = cmd.ExecuteReader())
            {
                var ret = int.MaxValue;
                while (rdr.Read())
                {
                    var curr = rdr.GetField<int>(0);
                    if (curr < ret)
                        ret = curr;
                }
                // int.MaxValue is the start value, so it is left unchanged when no rows were read,
                // and that case is reported as null.
                return (ret != int.MaxValue) ? (int?)ret : null;
            }
        }

        /// <summary>
        /// Reads every row of the query and returns the largest integer in column 0, or null when
        /// there are no rows. For example, rows 5, 2 and 9 give 9; the highwater queries use this
        /// on unaggregated ID columns.
        /// </summary>
        private static int? QueryReaderGetMax(IDbCommand cmd)
        {
            using (var rdr = cmd.ExecuteReader())
            {
                var ret = int.MinValue;
                while (rdr.Read())
                {
                    var curr = rdr.GetField<int>(0);
                    if (curr > ret)
                        ret = curr;
                }
                // int.MinValue is the start value, so it is left unchanged when no rows were read,
                // and that case is reported as null.
                return (ret != int.MinValue) ? (int?)ret : null;
            }
        }

        /// <summary>
        /// Try get the highwater-mark timestamps for the ContWaves table
        /// for the Meter Point.
        /// </summary>
        /// <returns>Returns true if highwater-marks could be retrieved.</returns>
        public static bool TryGetContWaveHighwaterForDates(int meterPointId, long startTime, long endTime, out int hwStart, out int hwEnd)
        {
            using (var cn = GetDataConnection(false))
            {
                using (var cmd = cn.CreateCommand())
                {
                    // MAX and MIN are selected in that order, and the reader below takes the MAX
                    // from column 0 and the MIN from column 1.
                    cmd.CommandText = $"SELECT max(Timestamp), min(Timestamp) FROM ContWaves WHERE Timestamp >= {startTime} and Timestamp <= {endTime} and MeterPointID = {meterPointId}";
                    using (var rdr = cmd.ExecuteReader())
                    {
                        // An aggregate query returns one row even when no rows match, with NULL in
                        // both columns. The null checks below are what detect that there are no
                        // waves in the range.
                        if (rdr.Read())
                        {
                            var wavesMaxTs = rdr.GetField<int?>(0);
                            var wavesMinTs = rdr.GetField<int?>(1);

                            if (wavesMaxTs != null && wavesMinTs != null)
                            {
                                // hwStart takes the earliest timestamp and hwEnd the latest, so
                                // the out parameters span the waves found in the range.
                                hwStart = wavesMinTs.Value;
                                hwEnd = wavesMaxTs.Value;
                                return true;
                            }
                        }
                    }
                }
            }
            // Both out parameters must be assigned on the failure path; they are set to 0 when no
            // waves are found.
            hwEnd = 0;
            hwStart = 0;
            return false;
        }

        /// <summary>
        /// Only EPMP will use this function, as it is the only instrument which has transferred
        /// all its files directly into this database.
        /// </summary>
        public static HighwaterMarks GetHighwaterMarksForDate(DateTime timestamp)
        {
            // Collects, for each table, the largest row ID whose timestamp is before the given
            // time, defaulting to 0 when none exist. It also records the ID of each database
            // queried so the marks can be tied to it.
            var ret = new HighwaterMarks();

            using (var cn = GetDataConnection(false))
            {
                using (var cmd = cn.CreateCommand())
                {
                    ret.DataDatabaseId = GetDatabaseId(cn).ToString();
                    // The converted timestamp is appended to the query text once, and each query
                    // below fills in only the ID column and the table name.
                    var queryFormat = "SELECT {0} FROM {1} WHERE timestamp < " + timestamp.ConvertTimestamp().ToString();

                    cmd.CommandText = string.Format(queryFormat, "BlockID", "Blocks");
                    // The same command is reused for each table by replacing only CommandText, and
                    // each max is read with QueryReaderGetMax.
                    var max = QueryReaderGetMax(cmd);
                    ret.BlockHighwater = max.HasValue ? max.Value : 0;

                    cmd.CommandText = string.Format(queryFormat, "FrequencyDataID", "FrequencyData");
                    max = QueryReaderGetMax(cmd);
                    ret.FreqHighwater = max.HasValue ? max.Value : 0;

                    cmd.CommandText = string.Format(queryFormat, "PQEventID", "PQEvents");
                    max = QueryReaderGetMax(cmd);
                    ret.PQEventsHighwater = max.HasValue ? max.Value : 0;

                    cmd.CommandText = string.Format(queryFormat, "PhasorID", "Phasors");
                    max = QueryReaderGetMax(cmd);
                    ret.SynchroPhasorHighwater = max.HasValue ? max.Value : 0;

                    cmd.CommandText = string.Format(queryFormat, "ContWaveID", "ContWaves");
                    max = QueryReaderGetMax(cmd);
                    ret.ContWavesHighwater = max.HasValue ? max.Value : 0;
                    
                    cmd.CommandText = string.Format(queryFormat, "TrendID", "Trends");
                    max = QueryReaderGetMax(cmd);
                    ret.TrendHighwater = max.HasValue ? max.Value : 0;

                    cmd.CommandText = string.Format(queryFormat, "BillingID", "Billing");
                    max = QueryReaderGetMax(cmd);
                    ret.BillingHighwater = max.HasValue ? max.Value : 0;
                    
                    cmd.CommandText = string.Format(queryFormat, "FreqBandID", "FreqBands");
                    max = QueryReaderGetMax(cmd);
                    ret.FreqBandsHighwater = max.HasValue ? max.Value : 0;
                    
                    cmd.CommandText = string.Format(queryFormat, "SmallSignalID", "SmallSignals");
                    max = QueryReaderGetMax(cmd);
                    ret.SmallSignalsHighwater = max.HasValue ? max.Value : 0;
                    
                    cmd.CommandText = string.Format(queryFormat, "UserDefinedID", "UserDefined");
                    max = QueryReaderGetMax(cmd);
                    ret.UserDefinedHighwater = max.HasValue ? max.Value : 0;
                }
            }

            // The log database is queried on its own connection, with the same timestamp filter,
            // for system-log event IDs.
            using (var cn = GetLogConnection())
            { 
                using (var cmd = cn.CreateCommand())
                {
                    var queryFormat = "SELECT {0} FROM {1} WHERE timestamp < " + timestamp.ConvertTimestamp().ToString();
                    ret.LogDatabaseId = GetDatabaseId(cn).ToString();
                    cmd.CommandText = string.Format(queryFormat, "SysLogEventID", "SysLogEvents");
                    var max = QueryReaderGetMax(cmd);
                    ret.SysLogEventsHighwater = max.HasValue ? max.Value : 0;
                }
            }

            // The telemetry database uses its own row-ID column and table, so its query text is
            // built directly instead of from the shared format.
            using (var cn = GetTelemetryConnection())
            {                 
                using (var cmd = cn.CreateCommand())
                {
                    ret.TelemetryDatabaseId = GetDatabaseId(cn).ToString();
                    cmd.CommandText = @"SELECT DATA_ROW_ID FROM TELEMETRY_DATA WHERE timestamp < " + timestamp.ConvertTimestamp().ToString();
                    var max = QueryReaderGetMax(cmd);
                    ret.TelemetryHighwater = max.HasValue ? max.Value : 0;
                }
            }
            return ret;
        }

        /// <summary>
        /// For meters that have monitors
        /// </summary>
        public static void PopulateMonitorNames(Dictionary<int, string> monitorNames)
        {
            // Adds or overwrites an entry for every monitor row, keyed by monitor_id. The
            // dictionary is not cleared, so entries for IDs absent from the table are kept.
            using (var cn = GetMetaConnection())
            {
                using (var cmd = cn.CreateCommand())
                {
                    cmd.CommandText = @"SELECT monitor_id, monitor_description FROM monitors";
                    using (var rdr = cmd.ExecuteReader())
                    {
                        while (rdr.Read())
                        {
                            monitorNames[rdr.GetField<int>(0)] = rdr.GetField<string>(1);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The lock is held across read, add and write so concurrent additions do not overwrite
        /// each other. GetLaptopHosts takes the same lock again, which is allowed because C# locks
        /// are reentrant on the same thread.
        /// </summary>
        public static void AddLaptopHost(string hostName)
        {
            lock (_laptopHostLock)
            {
                var ohs = GetLaptopHosts();
                ohs.Add(hostName);
                // Host names are stored as a single pipe-delimited environment value, which
                // GetLaptopHosts splits again on '|'.
                SetEnvironmentValue("Meter.LastOspreyLaptopHosts", ohs.Concat("|"));
            }
        }

        /// <summary>
        /// Uses the same locked read-modify-write as AddLaptopHost; removing a name that is not
        /// present leaves the stored list unchanged.
        /// </summary>
        public static void RemoveLaptopHost(string hostName)
        {
            lock (_laptopHostLock)
            {
                var ohs = GetLaptopHosts();
                ohs.Remove(hostName);
                SetEnvironmentValue("Meter.LastOspreyLaptopHosts", ohs.Concat("|"));
            }
        }

        /// <summary>
        /// Copies the current host list to a separate restart key; an empty list is not copied, so
        /// an earlier saved restart list is kept.
        /// </summary>
        public static void SaveLaptopHostsForRestart()
        {
            var hostList = GetEnvironmentValue("Meter.LastOspreyLaptopHosts", string.Empty);
            if (!string.IsNullOrEmpty(hostList))
            {
                SetEnvironmentValue("Meter.RestartLastOspreyLaptopHosts", hostList);
            }
        }

        /// <summary>
        /// Restores the host list saved by SaveLaptopHostsForRestart and then clears the restart
        /// key, so a later load does not apply the same list again.
        /// </summary>
        public static void LoadLaptopHostsForRestart()
        {
            var hostList = GetEnvironmentValue("Meter.RestartLastOspreyLaptopHosts", string.Empty);
            if (!string.IsNullOrEmpty(hostList))
            {
                SetEnvironmentValue("Meter.LastOspreyLaptopHosts", hostList);
                SetEnvironmentValue("Meter.RestartLastOspreyLaptopHosts", "");
            }
        }

        public static HashSet<string> GetLaptopHosts()
        {
            lock (_laptopHostLock)
            {
                var hostList = GetEnvironmentValue("Meter.LastOspreyLaptopHosts", string.Empty);
                if (!string.IsNullOrEmpty(hostList))
                {
                    // Splitting into a HashSet drops duplicate names. For example, "a|b|a" gives
                    // the set {a, b}.
                    return new HashSet<string>(hostList.Split('|'));
                }
                else
                {
                    return new HashSet<string>();
                }
            }
        }

        /// <summary>
        /// Reads all monitor IDs first and then builds a full definition for each one on the same
        /// connection.
        /// </summary>
        public static List<MonitorDefinition> GetMonitorDefinitions()
        {
            using (var cn = GetMetaConnection())
            {
                var ids = new List<int>();
                using (var cmd = cn.CreateCommand())
                {
                    cmd.CommandText = @"SELECT monitor_id from monitors";
                    using (var rdr = cmd.ExecuteReader())
                    {
                        while (rdr.Read())
                            ids.Add(rdr.GetInt32(0));
                    }
                }
                // The ID reader is already disposed here, so no two readers are open on the
                // connection at once while each definition is queried.
                return ids.Select(x => GetMonitorDefinition(x, cn)).ToList();
            }
        }

        /// <summary>
        /// Loads one monitor joined to its PQ parameter by parameter description and maps the
        /// columns onto a MonitorDefinition. It returns null when no row matches, and only the
        /// first row is used if the join yields several.
        /// </summary>
        public static MonitorDefinition GetMonitorDefinition(int monitorId, IDbConnection metaConnection)
        {
            MonitorDefinition ret = null;

            string sql = @"
select m.monitor_id
      ,m.monitor_name
      ,m.monitor_description
      ,m.monitor_type_id
      ,m.monitor_transfer_type_id
      ,m.transfer_arguments
      ,m.iec
      ,m.is_moving_threshold
      ,m.cont_threshold_update
      ,m.is_fractional_thresholds
      ,m.transfer_settle_time
      ,m.next_trigger_hold_off
      ,pqp.monitor_parameter_type_id
      ,pqp.monitor_data_type_id
      ,pqp.monitor_data_structure_id
      ,pqp.pq_parameter_channel
      ,pqp.pq_parameter_description
  from monitors m
  join pq_parameters pqp
    on m.PQ_PARAMETER_DESCRIPTION = pqp.PQ_PARAMETER_DESCRIPTION
  where monitor_id = " + monitorId.ToString();

            using (var cmd = metaConnection.CreateCommand())
            {
                cmd.CommandText = sql;
                using (var rdr = cmd.ExecuteReader())
                {
                    if (rdr.Read())
                    {
                        // Integer columns are cast directly to their enum types, and nullable
                        // columns stay nullable in the definition.
                        ret = new MonitorDefinition()
                        {
                            MonitorId = rdr.GetField<int>("monitor_id"),
                            Name = rdr.GetField<string>("monitor_name"),

                            MonitorDescription = rdr.GetField<string>("monitor_description"),

                            MonitorType = (MonitorTypes)rdr.GetField<int>("monitor_type_id"),
                            ParameterDataType = (MonitorDataTypes)rdr.GetField<int>("monitor_data_type_id"),
                            ParameterType = (MonitorParameterTypes)rdr.GetField<int>("monitor_parameter_type_id"),

                            // Description of the parameter e.g. Voltage, Frequency, ...
                            ParameterDescription = rdr.GetField<string>("pq_parameter_description"),

                            // How will the source-value be transfered to a trigger level?
                            TransferFunction = (MonitorTransferFunctions)rdr.GetField<int>("monitor_transfer_type_id"),
                            TransferFunctionArguments = GetNumberArray(rdr.GetField<string>("transfer_arguments")),

                            // Flag to continue Threshold updating at maximum or minimum deviation after initial threshold exceedence
                            ContinueThresholdUpdateOnExceedence = rdr.GetField<bool>("cont_threshold_update"),

                            IsFractionalThresholds = rdr.GetField<bool>("is_fractional_thresholds"),
                            TransferFunctionSettleTime = rdr.GetField<int>("transfer_settle_time"),

                            // Flag to enable moving threshold update at maximum or minimum value during threshold exceedence events
                            IsMovingThreshold = rdr.GetField<bool>("is_moving_threshold"),

                            NextTriggerHoldOff = rdr.GetField<int?>("next_trigger_hold_off"),

                            IEC = rdr.GetField<int?>("iec"),
                        };

                        var chan = rdr.GetField<int?>("pq_parameter_channel");
                        // The stored channel is converted to a zero-based index: a stored 3
                        // becomes 2, and NULL stays null.
                        ret.Channel = chan == null ? null : (int?)(chan - 1);
                    }
                }
            }

            return ret;
        }

        public static MonitorDefinition GetMonitorDefinition(int monitorId)
        {
            using (var cn = GetMetaConnection())
            {
                return GetMonitorDefinition(monitorId, cn);
            }
        }

        /// <summary>
        /// Parses a comma- or space-separated list of numbers, returning null for a null or blank
        /// string. For example, "1.5, 2 ,3" gives {1.5, 2, 3}; double.Parse throws on any token
        /// that is not a number.
        /// </summary>
        private static double[] GetNumberArray(string numberArrayString)
        {
            if (string.IsNullOrWhiteSpace(numberArrayString))
                return null;

            // RemoveEmptyEntries drops the empty tokens left by adjacent separators such as ", ".
            string[] nums = numberArrayString.Split(new char[] { ',', ' ' }, StringSplitOptions.RemoveEmptyEntries);
            var ret = new List<double>();
            foreach (string val in nums)
            {
                if (!string.IsNullOrWhiteSpace(val))
                {
                    ret.Add(double.Parse(val));
                }
            }

            return ret.ToArray();
        }

        /// <summary>
        /// Copies a database into a new SQLite file by running BackupDatabase from the opened
        /// source connection into a new destination connection.
        /// </summary>
        public static void CloneDb(MeterDatabases db, string destFile)
        {
            using (var cn = CastSqliteConnection(GetConnection(db)))
            {
                cn.Open();

                int pageSize = 1024;
                using (var cmd = cn.CreateCommand())
                {
                    cmd.CommandText = @"pragma page_size";
                    // The source page size is read so that the destination file is created with
                    // the same page size; the 1024 start value is always overwritten by the query.
                    pageSize = cmd.ExecuteScalar<int>();
                }

                // Pooling and enlistment are off and Synchronous is full for the destination
                // connection, whose file path and page size are built into the connection string.
                using (var dstInner = GetNewSqliteConnection($"Enlist=false;Pooling=false;Data Source={destFile};Version=3;Page Size={pageSize};Synchronous=full"))
                {
                    dstInner.Open();
                    Console.WriteLine("source = {0}", cn.ConnectionString);
                    BackupDatabase(dstInner, cn);
                    cn.Close();
                }
            }
        }

        /// <summary>
        /// Lazily resolves the decoder-set key. On first read it loads the most recent key and
        /// calls GetDecoderSetInfo for it; the setter replaces the key without that call.
        /// </summary>
        public static string CurrentDecoderSet
        {
            get
            {
                if (_currentDecoderSet == null)
                {
                    _currentDecoderSet = GetMostRecentDecoderSetKey();
                    GetDecoderSetInfo(_currentDecoderSet);
                }
                return _currentDecoderSet;
            }
            set { _currentDecoderSet = value; }
        }

        /// <summary>
        /// Looks up the user's ID by name, throws if there is no such user, then hashes the
        /// plain-text password and delegates to the Guid overload.
        /// </summary>
        public static void UpdateUserCredentials(string username, string password, bool isDisabled, AuthorisationLevels authLevel, HmiRoles role)
        {
            using (var userStore = GetUserStoreConnection())
            {
                using (var cmd = userStore.CreateCommand())
                {
                    cmd.CommandText = @"select userid from users where username = @Username";
                    cmd.AddNewParameter("Username", username);
                    var userId = cmd.ExecuteScalar<Guid?>();
                    if (!userId.HasValue)
                        throw new Exception("No such user: " + username);

                    var newPasswordHash = HashPassword(password);
                    UpdateUserCredentials(userId.Value, newPasswordHash, isDisabled, authLevel, role);
                }
            }
        }

        /// <summary>
        /// Produces the stored password form: an MD5 digest of the ASCII bytes, Base64-encoded.
        /// GetUserAuthorisation compares against this same form, so both must stay in step.
        /// </summary>
        private static string HashPassword(string password)
        {
            var hasher = MD5.Create();
            return Convert.ToBase64String(hasher.ComputeHash(Encoding.ASCII.GetBytes(password)));
        }

        /// <summary>
        /// Updates the password hash, disabled flag, role and authorisation level for the user.
        /// Each call also writes a fresh security stamp and the current UTC time in ticks.
        /// </summary>
        public static void UpdateUserCredentials(Guid userId, string newPasswordHash, bool isDisabled, AuthorisationLevels authLevel, HmiRoles role)
        {
            using (var userStore = GetUserStoreConnection())
            {
                using (var updateCmd = userStore.CreateCommand())
                {
                    updateCmd.CommandText = @"
UPDATE Users SET 
    Password = @PasswordHash, 
    SecurityStamp = @SecurityStamp,
    IsDisabled = @IsDisabled,
    UserRole = @UserRole,
    AuthLevel = @AuthLevel,
    UpdatedTsTicks = @UpdatedTsTicks 
WHERE lower(UserId) = @UserId";

                    updateCmd.AddNewParameter("PasswordHash", newPasswordHash);
                    updateCmd.AddNewParameter("SecurityStamp", Guid.NewGuid());
                    updateCmd.AddNewParameter("IsDisabled", isDisabled);
                    updateCmd.AddNewParameter("UserRole", (int)role);
                    updateCmd.AddNewParameter("AuthLevel", (int)authLevel);
                    updateCmd.AddNewParameter("UpdatedTsTicks", DateTime.UtcNow.Ticks);
                    // Both sides of the UserId comparison are lowercased, so the match does not
                    // depend on the letter case of the stored GUID string.
                    updateCmd.AddNewParameter("UserId", userId.ToString().ToLower());

                    updateCmd.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// Returns the authorisation level of the first row found for the username. When a password
        /// is required, a missing password or one whose hash does not match the stored value throws
        /// an authentication failure.
        /// </summary>
        public static AuthorisationLevels GetUserAuthorisation(string username, bool requiresPassword, string password = null)
        {
            using (var userStore = GetUserStoreConnection())
            {
                using (var cmd = userStore.CreateCommand())
                {
                    cmd.CommandText = "select password, authlevel, userrole from users where username = @username";
                    cmd.AddNewParameter("username", username);

                    using (var rdr = cmd.ExecuteReader())
                    {
                        while (rdr.Read())
                        {
                            if (requiresPassword)
                            {
                                var pw = rdr.GetString(0);
                                if (string.IsNullOrEmpty(password) || (HashPassword(password) != pw))
                                    throw OspreyExceptionManager.CreateException(OspreyMeterExceptions.LocalAuthenticationFailure, "Local user authentication failed for user {0}", username);
                            }
                            var authlevel = rdr.GetField<AuthorisationLevels>(1);
                            // A stored level of None falls back to the user's HMI role:
                            // Administrator maps to Admin, InstrumentManager to ConfigChange and
                            // StandardUser to ViewConfig. Any other role, or a null role, leaves
                            // the level at None.
                            if (authlevel == AuthorisationLevels.None)
                            {
                                var hmiRole = rdr.GetField<HmiRoles?>(2);
                                if (hmiRole != null)
                                {
                                    switch (hmiRole)
                                    {
                                    
                                    case HmiRoles.Administrator:
                                        authlevel = AuthorisationLevels.Admin;
                                        break;

                                    case HmiRoles.InstrumentManager:
                                        authlevel = AuthorisationLevels.ConfigChange;
                                        break;

                                    case HmiRoles.StandardUser:
                                        authlevel = AuthorisationLevels.ViewConfig;
                                        break;

                                    default:
                                        break;
                                    }
                                }
                            }
                            return authlevel;
                        }
                    }
                }
            }
            // This is reached only when no user row was read, and it throws a different exception
            // code from the password failure above.
            throw OspreyExceptionManager.CreateException(OspreyMeterExceptions.LocalAuthenticationFailure2, "Local user authentication failed for user {0}", username);
        }

        /// <summary>
        /// Returns every username in the USERS table except one hard-coded name, which is never
        /// listed.
        /// </summary>
        public static List<string> GetUsers()
        {
            var sql = "SELECT * FROM USERS";

            var ret = new List<string>();

            using (var userStore = GetUserStoreConnection())
            {
                using (var cmd = userStore.CreateCommand())
                {
                    cmd.CommandText = sql;

                    using (var rdr = cmd.ExecuteReader())
                    {
                        while (rdr.Read())
                        {
                            var username = rdr.GetField<string>("username");
                            if (username != "jaltenia")
                                ret.Add(username);
                        }
                    }
                }
            }
            return ret;
        }

        /// <summary>
        /// Deletes the named users in one statement, after removing two hard-coded usernames from
        /// the input so they are never deleted.
        /// </summary>
        public static void DeleteInstrumentUsers(string[] usernames)
        {
            var sql = "DELETE FROM USERS WHERE USERNAME IN ({0})";

            using (var userStore = GetUserStoreConnection())
            {
                using (var cmd = userStore.CreateCommand())
                {
                    StringBuilder usernamesList = new StringBuilder();
                    usernames = usernames.Except(new[] { "super", "jaltenia" }).ToArray();
                    // Builds one named parameter per user, with a comma after all but the last.
                    // For example, two names give "@Username0, @Username1" and the parameters
                    // Username0 and Username1.
                    for (int i = 0; i < usernames.Length; i++)
                    {
                        var delim = i == usernames.Length - 1 ? String.Empty : ", ";
                        usernamesList.AppendFormat("@Username{0}{1}", i, delim);
                        cmd.AddNewParameter("Username" + i, usernames[i]);
                    }

                    cmd.CommandText = string.Format(sql, usernamesList);
                    cmd.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// Get the trend-filter definitions for the segment-id.
        /// Deserialises the filter definitions if they are not yet loaded.
        /// </summary>
        public static TrendFilter GetTrendFilter(int segmentId, int trendPeriod)
        {
            // Each config lookup goes through GetMeterPointConfig, and the filters deserialised
            // below are assigned back onto that config object.
            MeterConfig mc = GetMeterPointConfig(segmentId);
            if (mc == null || mc.TrendFilterString == null)
                return null;
            // Filters are deserialised from the config string only once and stored on the config,
            // so later calls reuse the array.
            if (mc.TrendFilters == null)
            {
                mc.TrendFilters = LuaSerializers.MeterConfigSerializer.DeserializeTrendFilters(mc.TrendFilterString);
            }
            if (mc.TrendFilters == null)
                return null;

            // The first filter whose TrendPeriod matches is used, and if none match the result is
            // null.
            for (int i = 0; i < mc.TrendFilters.Length; i++)
            {
                if (mc.TrendFilters[i].TrendPeriod == trendPeriod)
                {
                    // A negative TotalLen marks a filter that has not been initialised. The
                    // TrendRms decoder from the current decoder set initialises it on first use.
                    if (mc.TrendFilters[i].TotalLen < 0)
                    {
                        var d = GetBlobDecoderSet(CurrentDecoderSet);
                        d[BlobDecoderTypes.TrendRms].InitializeTrendFilter(mc.TrendFilters[i]);
                    }

                    // A filter whose TotalLen is 0, including after initialisation, is treated as
                    // no filter and gives null.
                    if (mc.TrendFilters[i].TotalLen == 0)
                        return null;

                    return mc.TrendFilters[i];
                }
            }
            return null;
        }

        public static RegistrationStatus GetRegistrationStatus()
        {
            // The environment value is cast to the enum, and a missing setting gives the default
            // of 0.
            return (RegistrationStatus)GetEnvironmentValue("Security.RegistrationStatus", 0);
        }
    }
}
