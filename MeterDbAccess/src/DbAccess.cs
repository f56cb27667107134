/*
 * Opens the meter's SQLite databases and reads and writes the settings, meter points and
 * configurations they hold. GetConnection builds file connections from a file name. When a
 * database file is missing at type load, the static constructor can restore a backup file into an
 * in-memory connection held in a public static field, and it makes this choice for each database
 * before any member runs. Environment settings are name/value rows whose optional RequiredRole is
 * checked against the caller's role before each overwrite or delete. Meter configurations are
 * found through the data store's segments and the metastore's configurations, deserialized, and
 * cached per segment under a lock.
 */
using System.Collections.Concurrent;

namespace MeterDbAccess
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.IO;

    using JalteNia.Meter.Logging;
    using System.Data.SQLite;
    using System.Reflection;
    using System.Text;

    using Osprey.Common.DataContracts.Framework;
    using Osprey.Common;
    using Constants = Osprey.Common.Constants;
    using Osprey.Common.DataContracts;
    using Osprey.Common.DataContracts.Extensions;

    /// <summary>
    /// Used to access the database either on startup or to retrieve information for display
    /// </summary>
    public static partial class DbAccess
    {
        private static readonly Osprey.Common.DataContracts.IOspreyExceptions<OspreyCommonExceptions> _exFact =
            Osprey.Common.DataContracts.OspreyExceptionManager.CreateExceptionFactory<OspreyCommonExceptions>();

        #region Private Constants/Contatenations

        /// <summary>
        /// Number for a 10 minute trend period
        /// </summary>
        public const int TenMinTrendPeriod = 600000;

        /// <summary>
        /// Number for a 3 second trend period
        /// </summary>
        public const int ThreeSecPeriod = 3000;

        /// <summary>
        /// As this point in time these are the only tables that require IDs for import
        /// </summary>
        private static readonly string[] BlockTableNames =
            {
                "BlockCycleData", 
                "BlockHarmonicData", 
                "BlockRMSData",
                "BlockWaveHeader",
                "BlockWaves",
            };

        /// <summary>
        /// A list of data tables in the DB that need to be updated
        /// when a block is deleted
        /// </summary>
        private static readonly string[] DataTableNames =
            {
                "FrequencyData",
                "FreqBands",
                "SmallSignals",
                "UserDefined",
                "Phasors",
                "PQEvents",
                "Blocks",
                "Trends",
                "ContWaves",
            };

        /// <summary>
        /// A list of data tables in the DB that need timeshift data
        /// </summary>
        private static readonly string[] TimestampDataTableNames =
            {
                "FrequencyData",
                "FreqBands",
                "SmallSignals",
                "UserDefined",
                "Phasors",
                "PQEvents",
                "Blocks",
                "Trends",
                "Billing",
                "ContWaves"
            };

        /// <summary>
        /// Table names of the metastore database: the configurations and the meter points they
        /// belong to.
        /// </summary>
        private static readonly string[] MetaDataTables =
            {
                "Configurations",
                "MeterPoints"
            };

        private static readonly string[] LogTables =
            {
                "SysLogEvents"
            };

        private static readonly string[] TelemetryTables =
            {
                "Telemetry_Data"
            };

        /// <summary>
        /// Holds the same names as TimestampDataTableNames plus Segments, in a different order, so
        /// it has eleven entries.
        /// </summary>
        private static readonly String[] DataStoreMergeTables =
            {
                "Blocks",
                "FreqBands",
                "SmallSignals",
                "UserDefined",
                "FrequencyData",
                "Phasors",
                "PQEvents",
                "Segments",
                "Trends",
                "Billing",
                "ContWaves"
            };

        /// <summary>
        /// A ConcurrentQueue, so several threads can enqueue and dequeue delete requests without
        /// taking any of this class's locks.
        /// </summary>
        public static ConcurrentQueue<DeleteRequest> DeleteRequestQ = new ConcurrentQueue<DeleteRequest>();

        /// <summary>
        /// The connection is only constructed, not opened, so the caller must call Open before
        /// running commands.
        /// </summary>
        public static IDbConnection GetNewSqliteConnection(string connectionString)
        {
            return new SQLiteConnection(connectionString);
        }
        /// <summary>
        /// This is a plain cast, so it throws InvalidCastException for any connection that is not a
        /// SQLiteConnection.
        /// </summary>
        public static SQLiteConnection CastSqliteConnection(IDbConnection connection)
        {
            return (SQLiteConnection) connection;
        }

        /// <summary>
        /// Given a database filename, returns an connection to the data
        /// </summary>
        /// <param name="dbFilename">The filename of the database to load</param>
        /// <param name="failIfMissing">
        /// If true, don't create the database if it doesn't already exist.
        /// </param>
        /// <returns>Conection to the database </returns>
        public static IDbConnection GetConnection(string dbFilename, bool failIfMissing = true)
        {
                // Pooling is off, so each connection is a fresh handle. WAL journaling with
                // Synchronous=full trades write speed for durability. FailIfMissing comes from the
                // flag, so passing false creates an empty database file when none exists. The
                // returned connection is not yet open.
                return
                    GetNewSqliteConnection(
                        String.Format(
                            "Enlist=false;Pooling=false;Journal Mode=WAL;Data Source={0};Version=3;Synchronous=full;FailIfMissing={1}",
                            dbFilename, failIfMissing ? "true" : "false"));
        }

        /// <summary>
        /// Copies every page of the source's main database into the destination's main database in
        /// one pass, because a page count of -1 means all pages. There is no progress callback and
        /// no retry delay. Both connections must already be open, and they must be SQLiteConnection
        /// instances, or the casts throw.
        /// </summary>
        public static void BackupDatabase(IDbConnection destConnection, IDbConnection source)
        {
            ((SQLiteConnection) source).BackupDatabase((SQLiteConnection) destConnection, "main", "main", -1, null, 0);
        }


        private static object _syncLock = new object();
        private static Osprey.Common.IOspreyLogger<Osprey.Common.OspreyCommonLogs> _logger =
            Osprey.Common.OspreyLogManager.GetLogger<Osprey.Common.OspreyCommonLogs>();

        #endregion

        /// <summary>
        /// Has no body. Calling it forces the static constructor to run, so the missing-database
        /// checks happen at a point the caller chooses rather than on first use.
        /// </summary>
        public static void Init()
        {

        }

        #region Meter Config Deserialize Cache
        /// <summary>
        /// Database can be deserialized into a Meter.Configuration, but this is a slow process.  Most tasks will need to hit the config to deserialized the same configuration
        /// many times in a row.  Cache Configurations keyed by the segment.
        /// </summary>
        private static Dictionary<int, Osprey.Common.DataContracts.MeterConfig> _configLookup = new Dictionary<int, Osprey.Common.DataContracts.MeterConfig>();
        #endregion Meter Config Deserialize Cache

        /// <summary>
        /// The script creates the Environment table with a name index and seeds one row.
        /// RequiredRole is left NULL, which UpdateEnvironmentValue treats as no role restriction.
        /// The table is applied to in-memory Env databases in SetInMemoryDb.
        /// </summary>
        public const string EnvDbCreateSql = @"
CREATE TABLE Environment (
	'ID' INTEGER PRIMARY KEY AUTOINCREMENT,
	'Name' TEXT NOT NULL,
	'Value' TEXT NOT NULL,
    'RequiredRole' INTEGER
);

CREATE INDEX EnvironmentIndex ON Environment(Name);

INSERT INTO ENVIRONMENT(name,value) VALUES ('Meter.PreviousUpTime', '500');
";
        /// <summary>
        /// Runs once, before any member of DbAccess is used, and only when IsElveTec is false. For
        /// each database whose file is missing, it either restores a backup file into memory or
        /// only logs a critical message. The Environment database differs: it is created on disk
        /// when the metastore file exists, or else built empty in memory.
        /// </summary>
        static DbAccess()
        {
            if (!IsElveTec())
            {
                // Hands LogSysEvent to DbAccessWrapper before any database work, so the wrapper
                // has a log sink during the checks below.
                DbAccessWrapper.LogSysEventMethod = LogSysEvent;

                // The metastore is checked first. The Environment check below depends only on
                // whether the metastore file exists on disk, not on whether an in-memory metastore
                // was restored here.
                if (!File.Exists(Constants.MetaStoreDbFilename))
                {
                    if (File.Exists(Constants.MetaStoreDbRestoreFilename))
                    {
                        // The restore file is copied into a new in-memory database, and that
                        // database is used from then on. Later writes go to memory and are not
                        // written back to the file by this code.
                        SetInMemoryDb(MeterDatabases.Meta, Constants.MetaStoreDbRestoreFilename);
                        _logger.Critical(Osprey.Common.OspreyCommonLogs.MetaStoreMemDBCreated, "Metastore database not found - using in memory copy", null);
                    }
                    else
                    {
                        _logger.Critical(Osprey.Common.OspreyCommonLogs.MetaStoreNotFound, "Metastore DB missing!", null);
                    }
                }

                // Unlike the other databases, the Environment database has no restore file.
                if (!File.Exists(Constants.EnvDbFilename))
                {
                    if (File.Exists(Constants.MetaStoreDbFilename))
                    {
                        _logger.Warn(OspreyCommonLogs.EnvDbNotFound, "Environment database not found - creating new", null);
                        // A missing Environment file is recreated only when the metastore file is
                        // present. Otherwise the meter is treated as lacking its disk databases,
                        // and an in-memory copy is used instead.
                        CreateEnvironmentDb(Constants.EnvDbFilename);
                    }
                    else
                    {
                        _logger.Critical(OspreyCommonLogs.EnvMemDBCreated, "Environment database not found - using in memory copy", null);
                        // A null file name means nothing is copied in. SetInMemoryDb runs
                        // EnvDbCreateSql, so the in-memory copy starts with only the seeded row.
                        SetInMemoryDb(MeterDatabases.Env, null);
                    }
                }

                if(!File.Exists(Constants.DataStoreDbFilename))
                {
                    if (File.Exists(Constants.DataStoreDbRestoreFilename))
                    {
                        SetInMemoryDb(MeterDatabases.Data, Constants.DataStoreDbRestoreFilename);
                        _logger.Critical(Osprey.Common.OspreyCommonLogs.DataStoreMemDBCreated, "Datastore database not found - using in memory copy", null);
                    }
                    else
                    {
                        _logger.Critical(Osprey.Common.OspreyCommonLogs.DataStoreNotFound, "Datastore DB missing!", null);
                    }
                }

                if (!File.Exists(Constants.LogDbFilename))
                {
                    if (File.Exists(Constants.LogDbRestoreFilename))
                    {
                        SetInMemoryDb(MeterDatabases.Log, Constants.LogDbRestoreFilename);
                        _logger.Critical(Osprey.Common.OspreyCommonLogs.LogMemDBCreated, "Log database not found - using in memory copy", null);
                    }
                    else
                    {
                        _logger.Critical(Osprey.Common.OspreyCommonLogs.LogDbNotFound, "Log DB missing!", null);
                    }
                }


                if (!File.Exists(Constants.TelemetryDbFilename))
                {
                    if (File.Exists(Constants.TelemetryDbRestoreFilename))
                    {
                        SetInMemoryDb(MeterDatabases.Telemetry, Constants.TelemetryDbRestoreFilename);
                        _logger.Critical(Osprey.Common.OspreyCommonLogs.TlmMemDBCreated, "Telemetry database not found - using in memory copy", null);

                    }
                    else
                    {
                        _logger.Critical(OspreyCommonLogs.TlmDbNotFound, "Telemetry DB missing!", null);

                    }
                }
            }
        }

        /// <summary>
        /// Set to true by SetInMemoryDb whenever it replaces any database with an in-memory one.
        /// Nothing in this class sets it back to false.
        /// </summary>
        public static Boolean UsingInMemoryDB { get; set; }

        private static Nullable<Boolean> _isMongooseDualLite = null;

        /// <summary>
        /// Returns false only when this process is a meter host, so the static constructor does its
        /// database checks only there. When the entry assembly name contains the first host string
        /// checked, the result is false. Otherwise the result is true unless the name contains
        /// "Meter" and not "Mock". For example, a name containing "Meter" gives false, while one
        /// containing "Meter.Mock" gives true.
        /// </summary>
        private static Boolean IsElveTec()
        {
            // GetEntryAssembly is null when called from unmanaged code or a test host; such a
            // host is not the meter.
            string fullName = System.Reflection.Assembly.GetEntryAssembly()?.FullName ?? string.Empty;
            if (fullName.Contains("MongooseHMI"))
            {
                return false;
            }
            else
            {
                // An empty name from the null case contains neither string, so it yields true and
                // the constructor skips all initialization.
                return fullName.Contains("Meter") == false || fullName.Contains("Mock");
            }
        }

        /// <summary>
        /// Updates the metastore with new registration information (for fleet devices)
        /// </summary>
        /// <param name="registrationStatus">current registration status</param>
        /// <param name="fleetServer">fleet server url</param>
        /// <param name="fleetPassword">fleet password</param>
        /// <param name="devicePassword">device password</param>
        /// <param name="accountCode">account code</param>
        public static void UpdateRegistrationInfo(RegistrationStatus registrationStatus, string fleetServer, string fleetPassword, string devicePassword, string accountCode)
        {
            // All five settings are written on one connection inside one transaction, so a failure
            // on any write rolls back the earlier ones too.
            using (IDbConnection connection = GetEnvConnection())
            {
                using (IDbTransaction transaction = connection.BeginTransaction())
                {
                    try
                    {
                        //Update the Registration Status
                        UpdateEnvironmentValue(connection, transaction, "Security.RegistrationStatus", (int)registrationStatus);
                        // A null is written as an empty string because UpdateEnvironmentValue
                        // deletes the row when it gets a null value. Clearing a registration field
                        // therefore keeps the row with an empty value.
                        UpdateEnvironmentValue(connection, transaction, "Security.DomainServer", fleetServer ?? string.Empty);
                        UpdateEnvironmentValue(connection, transaction, "Security.DomainPassword", fleetPassword ?? string.Empty);
                        UpdateEnvironmentValue(connection, transaction, "Security.DevicePassword", devicePassword ?? string.Empty);
                        UpdateEnvironmentValue(connection, transaction, "Security.AccountCode", accountCode ?? string.Empty);
                        transaction.Commit();
                    }
                    catch
                    {
                        transaction.Rollback();
                        throw;
                    }
                }
            }
        }

        /// <summary>
        /// Writes a single setting without a transaction. A null value deletes the setting instead,
        /// once the role check passes.
        /// </summary>
        public static void SetEnvironmentValue(string name,
            object value,
            HmiRoles? userRole = null,
            HmiRoles? variableRole = null)
        {
            using (IDbConnection connection = GetEnvConnection())
            {
                UpdateEnvironmentValue(connection, null, name, value, userRole, variableRole);
            }
        }

        /// <summary>
        /// Returns emptyValue both when no row has this name and when the query or the conversion
        /// throws. In the second case the failure is logged first, so callers cannot tell a missing
        /// setting from an unreadable one.
        /// </summary>
        public static T GetEnvironmentValue<T>(string name, T emptyValue = default(T))
        {
            if (name == null)
            {
                throw new ArgumentNullException("name");
            }

            try
            {
                using (var db = GetEnvConnection())
                {
                    using (var cmd = db.CreateCommand())
                    {
                        cmd.CommandText = "SELECT Value FROM Environment WHERE Name = @Name";
                        cmd.AddNewParameter("Name", name);
                        using (var reader = cmd.ExecuteReader())
                        {
                            if (!reader.Read())
                            {
                                return emptyValue;
                            }

                            // Only the first matching row is read. Because the table's Name column
                            // has an index but is not unique, duplicate names resolve to whichever
                            // row SQLite returns first.
                            return reader.GetField<T>(0);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.WarnR(OspreyCommonLogs.UnableToLoadEnvironmentVar,
                    "Unable to load environmental variable {0}: returning default value", ex,
                    DateTime.UtcNow, true, name);
            }

            return emptyValue;
        }

        /// <summary>
        /// Deletes the setting when value is null, and otherwise inserts or updates it, checking
        /// RequiredRole first. Lower role numbers carry more authority: a stored RequiredRole of 1
        /// rejects userRole 2 but accepts userRole 0 or 1. When the row has no RequiredRole, anyone
        /// may change it. All commands run on the given transaction, or on none when it is null.
        /// </summary>
        private static void UpdateEnvironmentValue(IDbConnection connection,
            IDbTransaction transaction,
            string name,
            object value,
            HmiRoles? userRole = null,
            HmiRoles? variableRole = null)
        {
            using (var cmd = connection.CreateCommand())
            {
                // The transaction is assigned before any command runs, so the check and the write
                // below both take part in the caller's transaction.
                cmd.Transaction = transaction;
                cmd.AddNewParameter("Name", name);

                //If no value to set, then reset to default
                if (value == null)
                {
                    cmd.CommandText = "SELECT RequiredRole FROM Environment WHERE Name = @Name";
                    // ExecuteScalar gives null when no row matches and DBNull when the row's
                    // RequiredRole is NULL. The check below treats both as unrestricted, so
                    // deleting a name that does not exist simply runs a DELETE that removes
                    // nothing.
                    object query = cmd.ExecuteScalar();

                    if (query != DBNull.Value && query != null)
                    {
                        HmiRoles roleConstraint = (HmiRoles)Convert.ToInt32(query);

                        if (!userRole.HasValue)
                        {
                            throw new Exception("Role required but not specified");
                        }
                        else if (userRole.Value > roleConstraint)
                        {
                            throw new Exception("Variable required authorization not met");
                        }
                    }

                    cmd.CommandText = "DELETE FROM Environment WHERE Name = @Name";
                    cmd.ExecuteNonQuery();
                    return;
                }

                //Figure out if we need to INSERT or UPDATE
                cmd.CommandText = "SELECT Name, RequiredRole FROM Environment WHERE Name = @Name";
                bool hasValue = false;
                using (IDataReader reader = cmd.ExecuteReader())
                {
                    if (reader.Read())
                    {
                        hasValue = true;
                        // A NULL RequiredRole yields a null constraint, which lets any caller
                        // update the row, including callers that pass no userRole.
                        HmiRoles? roleConstraint = reader.GetField<int?>(1).HasValue ? (HmiRoles?) reader.GetField<int>(1) : null;
                        if (roleConstraint.HasValue)
                        {
                            //Account for RequiredRole of 0.
                            if (!userRole.HasValue || userRole.Value > roleConstraint.Value)
                            {
                                throw new Exception("Access Denied: Insufficient privileges");
                            }
                        }
                    }
                }

                //Run the correct SQL command for INSERT or UPDATE
                if (hasValue)
                {
                    // Both the update and the insert write RequiredRole from variableRole.
                    // Updating a protected row without a variableRole therefore stores NULL and
                    // lifts its restriction for later writers.
                    cmd.CommandText = "UPDATE Environment SET Value = @Value, RequiredRole = @Role WHERE Name = @Name";
                }
                else
                {
                    cmd.CommandText = "INSERT INTO Environment (Name, Value, RequiredRole) VALUES (@Name, @Value, @Role)";
                }

                // The Name parameter was already added for the SELECT, so the parameters are
                // cleared before all three are re-added. Otherwise Name would appear twice.
                cmd.Parameters.Clear();

                cmd.AddNewParameter("Name", name);
                // Every value is stored as text. For example, a RegistrationStatus cast to int 3
                // is stored as "3", and GetEnvironmentValue converts it back to the requested type
                // on read.
                cmd.AddNewParameter("Value", Convert.ToString(value));
                cmd.AddNewParameter("Role", variableRole.HasValue ? (int)variableRole.Value : (object)DBNull.Value);
                cmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Returns the meterpoint name for the associated id
        /// </summary>
        /// <param name="meterPointID">Does not check for null</param>
        /// <returns>Meterpoint name  if it exists</returns>
        public static string GetMeterPointName(int meterPointID)
        {
            using (var conn = GetMetaConnection())
            {
                using (var cmd = conn.CreateCommand())
                {
                    // The id is an int, so formatting it into the SQL text cannot change the
                    // statement's shape.
                    cmd.CommandText = String.Format(
                        "SELECT MeterPointName FROM MeterPoints WHERE MeterPointID = {0}", meterPointID);
                    object results = cmd.ExecuteScalar();

                    // Only a missing row is caught here. ExecuteScalar returns null in that case,
                    // and the method then throws an exception naming the id.
                    if (results == null)
                    {
                        throw new Exception("MeterPoint " + meterPointID + " not found");
                    }

                    return (string)results;
                }
            }
        }

        /// <summary>
        /// Returns the meterpoint name for the associated id
        /// </summary>
        /// <param name="meterPointName">Does not check for null</param>
        /// <returns>Meterpoint ID  if it exists</returns>
        public static int GetMeterPointId(string meterPointName)
        {
            using (var connection = GetMetaConnection())
            {
                return GetMeterPointId(connection, meterPointName);
            }
        }

        /// <summary>
        /// Shared by the public overload so other code in this class can reuse an open metastore
        /// connection.
        /// </summary>
        private static int GetMeterPointId(IDbConnection connection, string meterPointName)
        {
            using (var cmd = connection.CreateCommand())
            {
                cmd.CommandText = "SELECT MeterPointID FROM MeterPoints WHERE MeterPointName = @MeterPointName";
                cmd.AddNewParameter("MeterPointName", meterPointName);
                object results = cmd.ExecuteScalar();

                if (results == null)
                {
                    throw new Exception("MeterPoint " + meterPointName + " not found");
                }

                // SQLite returns integer columns as Int64, so Convert.ToInt32 is used instead of a
                // direct cast to int.
                return Convert.ToInt32(results);
            }

        }

        public static string GetMeterPointConfigScript(string meterPointName)
        {
            using (var conn = GetMetaConnection())
            {
                using (var cmd = conn.CreateCommand())
                {
                    // When a meter point has several configurations, the one with the highest
                    // ConfigID is chosen. The join runs on MeterPointID.
                    cmd.CommandText = @"
                        SELECT
                            cfg.MeterConfig
                        FROM
                            MeterPoints mp, Configurations cfg
                        WHERE
                            mp.MeterPointName = @MeterPointName AND
                            cfg.MeterPointID = mp.MeterPointID
                        ORDER BY
                            ConfigID DESC
                        LIMIT 1
                        ";
                    cmd.AddNewParameter("MeterPointName", meterPointName);

                    object val = cmd.ExecuteScalar();

                    if (val == null)
                    {
                        new Exception(String.Format("Meter Point '{0}' does not exists.", meterPointName));
                    }

                    // When no configuration matches, val is null and the method returns null,
                    // which ReadMeterPointConfigFile checks for.
                    return (string)val;
                }
            }
        }

        public static MeterConfigPair GetMeterPointConfig(string meterPointName)
        {
            return new MeterConfigPair(GetMeterPointConfigScript(meterPointName));
        }

        /// <summary>
        /// Gets a meter configuration name given an id
        /// </summary>
        /// <param name="segmentID">Does not check for null</param>
        /// <returns>The deserialized config</returns>
        public static Osprey.Common.DataContracts.MeterConfig GetMeterPointConfig(int segmentID)
        {
            // Returns the configuration that was active for a segment. It first finds the
            // segment's configid in the data store, then that configuration's text in the
            // metastore, deserializes the text and caches the result by segment id. A missing
            // segment, a NULL configid or an empty configuration returns null without caching. Any
            // exception is logged and also returns null.
            try
            {
                // The lock is held across both database queries and the deserialization, so
                // concurrent callers for different segments wait for each other. In return, only
                // one deserialization of a segment happens at a time.
                lock (_configLookup)
                {
                    Osprey.Common.DataContracts.MeterConfig config;
                    if (_configLookup.TryGetValue(segmentID, out config))
                    {
                        // Cached instances are handed out directly, so every caller for the same
                        // segment shares one MeterConfig object.
                        return config;
                    }

                    int? configId;


                    using (var dataConnection = GetDataConnection(false))
                    {
                        using (var cmd = dataConnection.CreateCommand())
                        {
                            cmd.CommandText = String.Format("select configid from segments where segmentid = {0}", segmentID);

                            configId = cmd.ExecuteScalar<int?>();

                            if (configId.HasValue == false)
                            {
                                return null;
                            }
                        }
                    }

                    using (var metaConnection = GetMetaConnection())
                    {
                        using (var cmd = metaConnection.CreateCommand())
                        {
                            cmd.CommandText = "select meterconfig from configurations where configid = " + configId.Value;

                            string result = cmd.ExecuteScalar<string>();

                            if (string.IsNullOrEmpty(result))
                            {
                                return null;
                            }

                            config = LuaSerializers.MeterConfigSerializer.DeserializeFromText(result);
                            // Instead of evicting single entries, the whole cache is emptied. The
                            // check runs before insertion: when the cache reaches 101 entries, the
                            // next miss clears it and stores just the new one, so the count drops
                            // to 1.
                            if (_configLookup.Count > 100)
                            {
                                _configLookup.Clear();
                            }
                            _configLookup[segmentID] = config;
                            return config;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // This catch also covers the lock and the connections, which have already been
                // released by the time it runs.
                _logger.ErrorR(Osprey.Common.OspreyCommonLogs.ErrorDeserializingConfig,
                    "An error occurred while deserializing config for segment {0}", e,
                    DateTime.UtcNow, true, segmentID);
                return null;
            }
        }

        /// <summary>
        /// Given a config ID, returns all configurations on the meterpoint
        /// </summary>
        /// <param name="meterPointId">Does not check for null</param>
        /// <returns>The deserialized config map by configID</returns>
        public static Dictionary<int, Osprey.Common.DataContracts.MeterConfig> GetMeterPointConfigMap(int meterPointId)
        {
            Dictionary<int, Osprey.Common.DataContracts.MeterConfig> result = new Dictionary<int, Osprey.Common.DataContracts.MeterConfig>();

            using (var connection = GetMetaConnection())
            {
                using (var cmd = connection.CreateCommand())
                {
                    // The id is an int, so concatenating it into the SQL is limited to a number.
                    cmd.CommandText = "select meterconfig from configurations where meterpointid = " + meterPointId;

                    using (var reader = cmd.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            string serialized = reader.GetString(0);
                            if (string.IsNullOrEmpty(serialized))
                            {
                                return null;
                            }
                            try
                            {
                                Osprey.Common.DataContracts.MeterConfig config = LuaSerializers.MeterConfigSerializer.DeserializeFromText(serialized);
                                result[config.ConfigID] = config;
                            }
                            catch (Exception e)
                            {
                                _logger.Error(Osprey.Common.OspreyCommonLogs.ErrorDeserializingConfig,
                                    "An error occurred while deserializing config for meterpoint {0}", e,
                                    DateTime.UtcNow, true, meterPointId);
                            }
                        }
                    }
                }
            }

            return result;
        }


        /// <summary>
        /// Despite its name, this method reads the newest configuration text from the metastore
        /// through GetMeterPointConfigScript. Only deserialization errors are caught and turned
        /// into null. Exceptions from the database query itself reach the caller.
        /// </summary>
        public static Osprey.Common.DataContracts.MeterConfig ReadMeterPointConfigFile(string meterPointName)
        {
            string configScript = GetMeterPointConfigScript(meterPointName);

            try
            {
                return configScript == null ? null : LuaSerializers.MeterConfigSerializer.DeserializeFromText(configScript);
            }
            catch (Exception exc)
            {
                _logger.Warn(Osprey.Common.OspreyCommonLogs.ErrorDeserializingMptConfig,
                    "An error occurred while deserializing config for meter point {0} from meta", exc, (object)meterPointName);
            } 
            return null;
        }

        /// <summary>
        /// The column ordinals must match the column order of the SELECT in GetMeterPoints.
        /// Reordering that query without changing this mapping would put values in the wrong
        /// properties.
        /// </summary>
        private static MeterPoint MapToMeterPoint(IDataReader reader)
        {
            return new MeterPoint
            {
                Id = reader.GetField<int>(0),
                Name = reader.GetString(1),
                Description = reader.GetString(2),
                TopologyId = reader.GetField<int>(3),
                SupplyFrequency = (SupplyFrequenciesEnum)reader.GetField<int>(4),
                VoltageLevel = reader.GetField<int>(5)
            };
        }

        public static MeterPoint[] GetMeterPoints()
        {
            using (var connection = GetMetaConnection())
            {
                using (var cmd = connection.CreateCommand())
                {
                    cmd.CommandText = @"
                        SELECT
                            MeterPointID,
                            MeterPointName,
                            Description,
                            Topology_ID,
                            SupplyFrequency,
                            VoltageLevel
                        FROM
                            MeterPoints
                        ";
                    using (var reader = cmd.ExecuteReader())
                    {
                        var result = new List<MeterPoint>();
                        while (reader.Read())
                        {
                            result.Add(MapToMeterPoint(reader));
                        }
                        return result.ToArray();
                    }
                }
            }

        }

        public static MonitorGroup[] ListMonitorGroups()
        {
            // Like MapToMeterPoint, this relies on ordinal 0 being the id and ordinal 1 the name,
            // as the SELECT below orders them.
            Func<IDataReader, MonitorGroup> MapToMonitorGroup = reader => new MonitorGroup
            {
                MonitorGroupId = reader.GetField<int>(0),
                MonitorGroupName = reader.GetString(1)
            };

            using (var connection = GetMetaConnection())
            {
                using (var cmd = connection.CreateCommand())
                {
                    cmd.CommandText = @"
                        SELECT
                            MONITOR_GROUP_ID,
                            MONITOR_GROUP_NAME
                        FROM
                            MONITOR_GROUPS
                        ";
                    using (var reader = cmd.ExecuteReader())
                    {
                        var result = new List<MonitorGroup>();
                        while (reader.Read())
                        {
                            result.Add(MapToMonitorGroup(reader));
                        }
                        return result.ToArray();
                    }
                }
            }
        }

        #region In Memory Db

        private static Dictionary<string, DecoderSet> _decoderSetCache = new Dictionary<string, DecoderSet>();

        public static IDbConnection MemoryDbMetaConnection;
        public static IDbConnection MemoryDbEnvConnection;
        public static IDbConnection MemoryDbDataConnection;
        private static object _imMemDataStoreLock = new object();
        public static IDbConnection MemoryDbLogConnection;
        public static IDbConnection MemoryDbTlmConnection;

        /// <summary>
        /// Creates an open in-memory database and can fill it with a full copy of a file database.
        /// It then stores the database in the static field for that database kind and marks the
        /// process as using in-memory storage. Invalid is ignored without changing anything.
        /// </summary>
        public static void SetInMemoryDb(MeterDatabases db, string filename)
        {
            if (db == MeterDatabases.Invalid)
            {
                return;
            }

            NonDisposableMemorySQLiteConnection memoryDb = new NonDisposableMemorySQLiteConnection();
            memoryDb.Open();

            if (filename != null)
            {
                // The file is opened with only a Data Source in the connection string, so the
                // default for FailIfMissing applies rather than the strict settings in
                // GetConnection.
                using (var fileConnection = GetNewSqliteConnection("Data Source=" + filename))
                {
                    fileConnection.Open();
                    // The copy completes before the connection is published in a static field, so
                    // no other caller can see a half-filled database.
                    BackupDatabase(memoryDb.Internal, fileConnection);
                    fileConnection.Close();
                }
            }

            switch (db)
            {
                case MeterDatabases.Meta:
                    MemoryDbMetaConnection = memoryDb;
                    break;
                case MeterDatabases.Data:
                    MemoryDbDataConnection = memoryDb;
                    break;
                case MeterDatabases.Log:
                    MemoryDbLogConnection = memoryDb;
                    break;
                case MeterDatabases.Telemetry:
                    MemoryDbTlmConnection = memoryDb;
                    break;
                case MeterDatabases.Env:
                    // The Env database is given the schema and seed row from EnvDbCreateSql. This
                    // suits the constructor's null-file call. Combined with a file that already
                    // holds the Environment table, the CREATE would fail.
                    using (var cmd = memoryDb.CreateCommand())
                    {
                        cmd.CommandText = EnvDbCreateSql;
                        cmd.ExecuteNonQuery();
                    }
                    MemoryDbEnvConnection = memoryDb;
                    break;
            }

            // The flag is set for any database kind that reaches this point, including kinds that
            // no case of the switch stores.
            UsingInMemoryDB = true;
        }
        #endregion

        private static Dictionary<string, DecoderSetInfo> _decoderSetInfoCache = new Dictionary<string, DecoderSetInfo>();
        private static Dictionary<string, BlobDecoder> _blobDecoderCache = new Dictionary<string, BlobDecoder>();

        #region GetMeterData
        #endregion GetMeterData

        #region Laptop Host
        private static object _laptopHostLock = new object();
        #endregion Laptop Host
        #region Decoders

        private static string _currentDecoderSet;

        #endregion Decoders

        private static object _tlmChannelLock = new object();
    }

}
