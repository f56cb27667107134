/*
 * Manages meter point records and their configurations in the meta database, and reads segment and
 * frequency-band data from the data database. Meter points are created or updated by name, either
 * alone or inside a transaction that also inserts a new configuration row. Before a configuration
 * is saved, each monitor's parameter data type and offset are looked up in PQ_PARAMETERS for the
 * current decoder set. Other helpers fill a segments table, add meter point names from a second
 * query, write frequency rows as CSV, and work out the ID range of frequency-band blobs to load.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using static MeterDbAccess.LuaSerializers;
using Osprey.Common;
using Osprey.Common.Data;
using Osprey.Common.DataContracts;
using Osprey.Common.DataContracts.DataTables;
using Osprey.Common.DataContracts.Extensions;

namespace MeterDbAccess
{
#pragma warning disable

    public static partial class DbAccess
    {
        #region Load Blobs

        /// <summary>
        /// Fills a SegmentsTable from an already prepared command, then looks up the names of every
        /// meter point it saw. numRows is the table's capacity; row i is written at index i, so the
        /// command must return no more than numRows rows.
        /// </summary>
        private static SegmentsTable LoadSegments(IDbCommand command, int numRows)
        {
            var table = new SegmentsTable(numRows);

            // The set collects each distinct meter point ID from the segment rows, so the later
            // name query lists each ID only once.
            HashSet<int> meterPoints = new HashSet<int>();

            using (IDataReader reader = command.ExecuteReader())
            {
                int i = 0;
                while (reader.Read())
                {
                    table.SegmentID[i] = reader.GetField<int>(0);
                    table.Timestamp[i] = DuoData.ConvertTimestamp(reader.GetField<long>(1));
                    table.ConfigKey[i] = reader.GetField<string>(2);
                    table.MeterPointID[i] = reader.GetField<int>(3);

                    // A null end timestamp leaves SegmentEndTimestamp at whatever value the table
                    // holds by default for that row.
                    long? segmentEndTimestamp = reader.GetField<long?>(4);
                    if (segmentEndTimestamp != null)
                        table.SegmentEndTimestamp[i] = DuoData.ConvertTimestamp((long)segmentEndTimestamp);

                    table.BlobDecoderSetKey[i] = reader.GetField<string>(5);
                    table.ConfigId[i] = reader.GetField<int>(6);

                    meterPoints.Add(table.MeterPointID[i]);

                    i++;
                }
            }

            // The segment reader is closed before this point; names come from a separate meta
            // connection, keyed by ID into MeterpointNameLookup.
            using (IDbConnection meta = GetMetaConnection())
            {
                using (IDbCommand mcommand = meta.CreateCommand())
                {
                    // The IDs are joined with commas into the IN list, e.g. IDs 3, 7 and 9 give
                    // "in (3,7,9)".
                    mcommand.CommandText = string.Format("SELECT MeterPointID, MeterPointName from Meterpoints WHERE MeterPointID in ({0})", meterPoints.Concat(","));
                    using (IDataReader reader = mcommand.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            int id = reader.GetField<int>(0);
                            string name = reader.GetField<string>(1);
                            table.MeterpointNameLookup[id] = name;
                        }
                    }
                }
            }

            return table;
        }
        #endregion

        #region Database Builder

        /// <summary>
        /// Inserts a meter point on its own meta connection with no transaction, and returns the ID
        /// the database assigned to it. Unlike the overload that takes a connection, this one
        /// refuses a name that is already present.
        /// </summary>
        public static int CreateMeterPoint(MeterPoint meterPoint)
        {
            using (var connection = GetMetaConnection())
            {
                using (IDbCommand command = connection.CreateCommand())
                {
                    command.CommandText = "SELECT COUNT(*) FROM MeterPoints WHERE MeterPointName = @MeterPointName";
                    command.AddNewParameter("MeterPointName", meterPoint.Name);
                    // A count above zero means the name is already taken, so nothing is inserted.
                    if (Convert.ToInt32(command.ExecuteScalar()) > 0)
                        throw new Exception(string.Format("Meterpoint {0} already in database", meterPoint.Name));

                    // AddNewParameter adds a parameter each time, so the command's parameters are
                    // cleared before it is reused for the insert.
                    command.Parameters.Clear();

                    command.CommandText =
                    @"
INSERT INTO MeterPoints 
(
    MeterPointName,  
    Description,
    Topology_ID,
    SupplyFrequency,
    Voltagelevel,
    Timestamp
) 
VALUES 
(
    @MeterPointName,
    @Description,
    @Topology_ID,
    @SupplyFrequency,
    @Voltagelevel,
    @Timestamp
)";

                    command.AddNewParameter("MeterPointName", meterPoint.Name);
                    command.AddNewParameter("Description", meterPoint.Description);
                    command.AddNewParameter("Topology_ID", meterPoint.TopologyId);
                    command.AddNewParameter("SupplyFrequency", (int)meterPoint.SupplyFrequency);
                    command.AddNewParameter("Voltagelevel", meterPoint.VoltageLevel);
                    // The creation time is stored in the converted form that
                    // DuoData.ConvertTimestamp produces from the current UTC time.
                    command.AddNewParameter("Timestamp", DuoData.ConvertTimestamp(DateTime.UtcNow));
                    command.ExecuteNonQuery();
                }
                // The new ID is read back by name, which works because the duplicate check above
                // keeps names unique for this insert.
                using (IDbCommand selectCommand = connection.CreateCommand())
                {
                    selectCommand.CommandText =
                    @"
SELECT
    MeterPointID 
FROM
    MeterPoints 
WHERE 
    MeterPointName = @MeterPointName
";
                    selectCommand.AddNewParameter("MeterPointName", meterPoint.Name);
                    return Convert.ToInt32(selectCommand.ExecuteScalar());

                }
            }
        }
        /// <summary>
        /// Creates or updates a MeterPoint, depending on whether or not it already exists.
        /// </summary>
        public static MeterConfigPair CreateOrUpdateMeterPoint(MeterPoint meterPoint, MeteringConfig meterPointConfig, MonitorConfig[] monitorConfigs)
        {
            // Runs the existence check, insert or update, and the configuration insert in one
            // transaction, so a failed configuration save also undoes the meter point change.
            using (var connection = GetMetaConnection())
            {
                using (var transaction = connection.BeginTransaction())
                {
                    try
                    {
                        // An existing meter point keeps its ID and has its details overwritten. A
                        // new one gets the ID returned by the insert. In both cases the ID is
                        // written back onto the caller's meterPoint.
                        if (GetMeterPointExists(meterPoint.Name, connection))
                        {
                            meterPoint.Id = GetMeterPointId(connection, meterPoint.Name);
                            UpdateMeterPoint(meterPoint, connection);
                        }
                        else
                            meterPoint.Id = CreateMeterPoint(meterPoint, connection);

                        // The configuration is built from the meter point, metering config and
                        // monitors, and inserted on the same connection.
                        var pair = CreateMeterPointConfig(meterPoint, meterPointConfig, monitorConfigs, connection);

                        transaction.Commit();
                        return pair;
                    }

                    catch
                    {
                        // Rollback followed by a bare throw re-raises the original exception with
                        // its stack trace.
                        transaction.Rollback();
                        throw;
                    }
                }
            }
        }

        /// <summary>
        /// Creates or updates a MeterPoint, depending on whether or not it already exists.
        /// </summary>
        public static MeterConfigPair CreateOrUpdateMeterPoint(MeterPoint meterPoint, MeterConfig meterConfig)
        {
            // Same flow as the overload above, but it stores a MeterConfig the caller has already
            // built instead of building one from parts.
            using (var connection = GetMetaConnection())
            {
                using (var transaction = connection.BeginTransaction())
                {
                    try
                    {
                        if (GetMeterPointExists(meterPoint.Name, connection))
                        {
                            meterPoint.Id = GetMeterPointId(connection, meterPoint.Name);
                            UpdateMeterPoint(meterPoint, connection);
                        }
                        else
                            meterPoint.Id = CreateMeterPoint(meterPoint, connection);

                        // The resolved ID is copied onto the config before it is saved, so the
                        // configuration row points at the right meter point whether it was just
                        // created or already existed.
                        meterConfig.MeterPointID = meterPoint.Id;

                        var pair = CreateMeterPointConfig(meterConfig, connection);

                        transaction.Commit();
                        return pair;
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
        /// Throws when a meter point with this name is already present.
        /// </summary>
        private static void EnsureMeterPointDoesNotExists(string meterPointName, IDbConnection connection)
        {
            if (GetMeterPointExists(meterPointName, connection))
                throw new Exception(string.Format("Meter Point '{0}' does already exists.", meterPointName));
        }

        /// <summary>
        /// Throws when no meter point has this name.
        /// </summary>
        private static void EnsureMeterPointExists(string meterPointName, IDbConnection connection)
        {
            if (!GetMeterPointExists(meterPointName, connection))
                throw new Exception(string.Format("Meter Point '{0}' does not exists.", meterPointName));
        }

        /// <summary>
        /// Meter points are identified by name here, and any count above zero counts as existing.
        /// </summary>
        private static bool GetMeterPointExists(string meterPointName, IDbConnection connection)
        {
            using (var command = connection.CreateCommand())
            {
                command.CommandText =
                @"
                    SELECT
                        COUNT(*)
                    FROM
                        MeterPoints
                    WHERE
                        MeterPointName = @MeterPointName
                    ";
                command.AddNewParameter("MeterPointName", meterPointName);

                return Convert.ToInt32(command.ExecuteScalar()) > 0;
            }
        }

        /// <summary>
        /// Inserts a meter point on the caller's connection without checking for duplicates;
        /// callers such as CreateOrUpdateMeterPoint check first. It returns the ID read back by
        /// name.
        /// </summary>
        public static int CreateMeterPoint(MeterPoint meterPoint, IDbConnection connection)
        {
            using (IDbCommand command = connection.CreateCommand())
            {
                command.CommandText =
                @"
                    INSERT INTO MeterPoints 
                    (
                        MeterPointName,  
                        Description,
                        Topology_ID,
                        SupplyFrequency,
                        Voltagelevel,
                        Timestamp
                    ) 
                    VALUES 
                    (
                        @MeterPointName,
                        @Description,
                        @Topology_ID,
                        @SupplyFrequency,
                        @Voltagelevel,
                        @Timestamp
                    )
                    ";
                command.AddNewParameter("MeterPointName", meterPoint.Name);
                command.AddNewParameter("Description", meterPoint.Description);
                command.AddNewParameter("Topology_ID", meterPoint.TopologyId);
                command.AddNewParameter("SupplyFrequency", (int)meterPoint.SupplyFrequency);
                command.AddNewParameter("Voltagelevel", meterPoint.VoltageLevel);
                command.AddNewParameter("Timestamp", DuoData.ConvertTimestamp(DateTime.UtcNow));
                command.ExecuteNonQuery();

                // One command is reused for the insert and the ID lookup, so the parameters are
                // cleared between them.
                command.Parameters.Clear();

                command.CommandText =
                @"
                    SELECT
                        MeterPointID 
                    FROM
                        MeterPoints 
                    WHERE 
                        MeterPointName = @MeterPointName
                    ";
                command.AddNewParameter("MeterPointName", meterPoint.Name);
                return Convert.ToInt32(command.ExecuteScalar());
            }
        }

        /// <summary>
        /// Overwrites the descriptive fields of the meter point that matches by name. The name
        /// itself and the stored Timestamp are not changed.
        /// </summary>
        private static void UpdateMeterPoint(MeterPoint meterPoint, IDbConnection connection)
        {
            using (IDbCommand command = connection.CreateCommand())
            {
                command.CommandText =
                @"
                    UPDATE
                        MeterPoints
                    SET
                        Description = @Description,
                        Topology_ID = @Topology_ID,
                        SupplyFrequency = @SupplyFrequency,
                        VoltageLevel = @VoltageLevel
                    WHERE
                        MeterPointName = @MeterPointName
                    ";
                command.AddNewParameter("MeterPointName", meterPoint.Name);
                command.AddNewParameter("Description", meterPoint.Description);
                command.AddNewParameter("Topology_ID", meterPoint.TopologyId);
                command.AddNewParameter("SupplyFrequency", (int)meterPoint.SupplyFrequency);
                command.AddNewParameter("Voltagelevel", meterPoint.VoltageLevel);

                command.ExecuteNonQuery();
            }
        }
        
        /// <summary>
        /// Saves a meter point configuration to the meta database.
        /// </summary>
        private static MeterConfigPair CreateMeterPointConfig(MeterPoint meterPoint, MeteringConfig meteringConfig, MonitorConfig[] monitors, IDbConnection metaConnection)
        {
            // MeterConfig.Create puts together one config from the meter point, metering settings
            // and monitors. TrendFilters is then rebuilt from the config's TrendFilterString.
            var meterConfig = MeterConfig.Create(meterPoint, meteringConfig, monitors);

            meterConfig.TrendFilters = MeterConfigSerializer.DeserializeTrendFilters(meterConfig.TrendFilterString);
            return CreateMeterPointConfig(meterConfig, metaConnection);
        }

        /// <summary>
        /// Saves a meter point configuration to the meta database.
        /// </summary>
        public static MeterConfigPair CreateMeterPointConfig(MeterConfig meterConfig, IDbConnection metaConnection)
        {
            // VtRatios and CurrentSensorTypes must each hold exactly four entries, one per channel
            // column. CtRatios may be null, but if present it also needs four.
            if (meterConfig.VtRatios.Length != 4)
                throw new ArgumentException("config.VtRatios must have a length of 4.");
            if (meterConfig.CtRatios != null && meterConfig.CtRatios.Length != 4)
                throw new ArgumentException("config.CtRatios must have a length of 4.");
            if (meterConfig.CurrentSensorTypes == null || meterConfig.CurrentSensorTypes.Length != 4)
                throw new ArgumentException("config.CurrentSensorTypes must have a length of 4.");

            // ConfigID, ConfigKey and Timestamp are all assigned here, overwriting any values the
            // caller set, so every save produces a new configuration identity.
            meterConfig.ConfigID = GetNextMeterConfigId(metaConnection);
            meterConfig.ConfigKey = Guid.NewGuid().ToString();
            meterConfig.Timestamp = DuoData.ConvertTimestamp(DateTime.UtcNow);

            // Monitor data types and offsets are looked up before serialization. A monitor with no
            // match for the current decoder set has its ID set to -1.
            UpdateMonitorParameterOffsets(metaConnection, meterConfig.GetAllMonitors());

            string meterConfigString = InstrumentConfigSerializer.Serialize(meterConfig, null);

            using (IDbCommand command = metaConnection.CreateCommand())
            {
                command.CommandText =

                    @"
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

                command.AddNewParameter("ConfigKey", meterConfig.ConfigKey);
                command.AddNewParameter("Timestamp", meterConfig.Timestamp);
                command.AddNewParameter("MeterPointID", meterConfig.MeterPointID);
                command.AddNewParameter("MeterConfig", meterConfigString);

                command.AddNewParameter("VtRatio1", meterConfig.VtRatios[0]);
                command.AddNewParameter("VtRatio2", meterConfig.VtRatios[1]);
                command.AddNewParameter("VtRatio3", meterConfig.VtRatios[2]);
                command.AddNewParameter("VtRatio4", meterConfig.VtRatios[3]);

                // Sensor types are stored as their integer enum values.
                command.AddNewParameter("CurrentSensorType1", (int)meterConfig.CurrentSensorTypes[0]);
                command.AddNewParameter("CurrentSensorType2", (int)meterConfig.CurrentSensorTypes[1]);
                command.AddNewParameter("CurrentSensorType3", (int)meterConfig.CurrentSensorTypes[2]);
                command.AddNewParameter("CurrentSensorType4", (int)meterConfig.CurrentSensorTypes[3]);

                // When CtRatios is null, all four CtRatio columns are written as database NULL.
                // Otherwise each column takes the matching array element.
                if (meterConfig.CtRatios != null)
                {
                    command.AddNewParameter("CtRatio1", meterConfig.CtRatios[0]);
                    command.AddNewParameter("CtRatio2", meterConfig.CtRatios[1]);
                    command.AddNewParameter("CtRatio3", meterConfig.CtRatios[2]);
                    command.AddNewParameter("CtRatio4", meterConfig.CtRatios[3]);
                }
                else
                {
                    command.AddNewParameter("CtRatio1", DBNull.Value);
                    command.AddNewParameter("CtRatio2", DBNull.Value);
                    command.AddNewParameter("CtRatio3", DBNull.Value);
                    command.AddNewParameter("CtRatio4", DBNull.Value);
                }
                command.ExecuteNonQuery();
            }

            return new MeterConfigPair(meterConfig, meterConfigString);
        }

        #endregion
                
        /// <summary>
        /// Looks up the PQ Parameter by its description for the current decoder set
        /// </summary>
        /// <param name="pqParameterDescription"></param>
        public static PQParameter GetPQParameter(string pqParameterDescription)
        {
            using (var connection = GetMetaConnection())
            using (var command = connection.CreateCommand())
            {
                command.CommandText = @"SELECT * FROM PQ_PARAMETERS WHERE PQ_PARAMETER_DESCRIPTION = @pqParameterDescription and BLOB_DECODER_SET_KEY = @BlobDecoderSetKey";
                command.AddNewParameter("pqParameterDescription", pqParameterDescription);
                // CurrentDecoderSet limits the lookup to parameters of the active decoder set; the
                // same description may exist under other keys.
                command.AddNewParameter("BlobDecoderSetKey", CurrentDecoderSet);
                using (var reader = command.ExecuteReader())
                {
                    if (!reader.Read())
                    {
                        _logger.Warn(OspreyCommonLogs.ParameterNotFound, "Parameter not found: {0}", null, pqParameterDescription);
                        return null;
                    }

                    return MapPQParameter(reader);
                }
            }
        }

        /// <summary>
        /// Maps a row of IDataReader to PQParameter
        /// </summary>
        private static PQParameter MapPQParameter(IDataReader reader)
        {
            var param = new PQParameter
                {
                    BlobDecoderSetKey = reader.GetField<string>("BLOB_DECODER_SET_KEY"),
                    MonitorParameterType = reader.GetField<MonitorParameterTypes>("MONITOR_PARAMETER_TYPE_ID"),
                    MonitorDataStructure = reader.GetField<MonitorDataStructureType>("MONITOR_DATA_STRUCTURE_ID"),
                    MonitorDataType = reader.GetField<MonitorDataTypes>("MONITOR_DATA_TYPE_ID"),
                    ParameterOffset = reader.GetField<int>("MONITOR_PARAMETER_OFFSET"),
                    IsMinMax = reader.GetField<bool>("IS_MIN_MAX"),
                    PQPhysicalParameter = (PQPhysicalParameters)reader.GetField<int>("PQ_PHYSICAL_PARAMETER"),
                    HarmonicType = reader.GetField<string>("HARMONIC_TYPE"),
                    Channel = reader.GetField<int?>("PQ_PARAMETER_CHANNEL"),
                    PQParameterDescription = reader.GetField<string>("PQ_PARAMETER_DESCRIPTION")
                };
            
            return param;
        }

        /// <summary>
        /// Sets ParameterDataType and ParameterOffset on each monitor from the PQ_PARAMETERS row
        /// that matches its description and the current decoder set. One command is reused for all
        /// monitors, and only the description parameter's value changes between runs.
        /// </summary>
        private static void UpdateMonitorParameterOffsets(IDbConnection metaConnection, List<MonitorConfig> monitors)
        {
            using (IDbCommand getParams = metaConnection.CreateCommand())
            {
                getParams.CommandText =
@"
SELECT MONITOR_DATA_TYPE_ID, MONITOR_PARAMETER_OFFSET
  FROM PQ_PARAMETERS
 WHERE PQ_PARAMETER_DESCRIPTION = @desc AND BLOB_DECODER_SET_KEY = @key";
                // The description parameter is created without a value and filled in for each
                // monitor inside the loop.
                var descParam = getParams.AddNewParameter("desc");

                getParams.AddNewParameter("key", CurrentDecoderSet);

                foreach (var monitor in monitors)
                {
                    // A monitor with no description gets one from the MONITORS table, by joining
                    // on its ID to a known PQ parameter.
                    if (monitor.ParameterDescription == null)
                    {
                        using (var getDescription = metaConnection.CreateCommand())
                        {
                            getDescription.AddNewParameter("id", monitor.ID);
                            getDescription.CommandText =
@"
SELECT p.PQ_PARAMETER_DESCRIPTION FROM MONITORS M, PQ_PARAMETERS P
WHERE M.MONITOR_ID = @id AND M.PQ_PARAMETER_DESCRIPTION = P.PQ_PARAMETER_DESCRIPTION
";
                            // When the join finds nothing, the literal string "null" is stored.
                            // The lookup below then finds no row unless a parameter has exactly
                            // that description, and the monitor is disabled.
                            monitor.ParameterDescription = getDescription.ExecuteScalar<string>() ?? "null";
                        }
                    }

                    descParam.Value = monitor.ParameterDescription;

                    using (var reader = getParams.ExecuteReader())
                    {
                        // Only the first matching row is used. The data type column is read as an
                        // int and cast to MonitorDataTypes.
                        if (reader.Read())
                        {
                            monitor.ParameterDataType = (MonitorDataTypes)reader.GetField<int>(0);
                            monitor.ParameterOffset = reader.GetField<int>(1);
                        }
                        else
                        {
                            _logger.Warn(OspreyCommonLogs.CouldNotUpdateMonitor, "Could not update monitor parameter definition for monitor {0} ({1}) for decoder set {2} - disabling monitor",
                                null, monitor.ID, monitor.ParameterDescription, CurrentDecoderSet);
                            // With no matching parameter definition, the ID is set to -1, which
                            // the log message describes as disabling the monitor.
                            monitor.ID = -1;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Public form of the update that opens its own meta connection and runs without a
        /// transaction. As in the private overload, rows are matched by MeterPointName.
        /// </summary>
        public static void UpdateMeterPoint(MeterPoint meterPoint)
        {
            using (var connection = GetMetaConnection())
            {
                using (IDbCommand command = connection.CreateCommand())
                {
                    command.CommandText =
                        @"
UPDATE
    MeterPoints
SET
    Description = @Description,
    Topology_ID = @Topology_ID,
    SupplyFrequency = @SupplyFrequency,
    VoltageLevel = @VoltageLevel
WHERE
    MeterPointName = @MeterPointName
";
                    command.AddNewParameter("MeterPointName", meterPoint.Name);
                    command.AddNewParameter("Description", meterPoint.Description);
                    command.AddNewParameter("Topology_ID", meterPoint.TopologyId);
                    command.AddNewParameter("SupplyFrequency", (int)meterPoint.SupplyFrequency);
                    command.AddNewParameter("Voltagelevel", meterPoint.VoltageLevel);

                    command.ExecuteNonQuery();
                }
            }
        }

        #region Csv

        #region Frequency

        /// <summary>
        /// Writes a "Frequency" section to the CSV: a title line, the MDATA_10SF header, one row
        /// per FrequencyData record of the given segments, and a blank line. Each row's meter point
        /// ID is added to the caller's meterPointSet, which builds up across calls.
        /// </summary>
        private static void WriteFrequencyDataToCsv(StreamWriter writer, int[] segmentIDs, HashSet<int> meterPointSet, IDbConnection dbDataConnection)
        {
            using (IDbCommand freqCommand = dbDataConnection.CreateCommand())
            {
                string whereSegmentIdToInteger = segmentIDs.Concat(",");

                writer.WriteLine("Frequency");
                MDATA_10SF.WriteCsvHeader(writer, ",");

                freqCommand.CommandText = string.Format("SELECT Timestamp, MeterPointID, SegmentID, Frequency FROM FrequencyData WHERE SegmentID in ({0})", whereSegmentIdToInteger);

                // A single-row record is reused: each database row overwrites index 0 and is
                // written out at once, so memory use does not grow with the result size.
                MDATA_10SF record = new MDATA_10SF(1);
                using (IDataReader reader = freqCommand.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        record.MEASUREMENT_DATE_UTC[0] = DuoData.ConvertTimestamp(reader.GetField<long>(0));
                        record.METER_POINT_ID[0] = reader.GetField<int>(1);
                        record.SEG_ID[0] = reader.GetField<int>(2);
                        record.M_FREQUENCY[0] = reader.GetDouble(3);

                        meterPointSet.Add(record.METER_POINT_ID[0]);

                        record.WriteCsvRow(writer, 0, ",");
                    }
                }
                // The blank line ends the section, which keeps it apart from any section written
                // after it.
                writer.WriteLine();
            }   
        }

        #endregion
              

        #endregion

        /// <summary>
        /// Works out the range of FreqBandID values to load and hands it to the LoadFreqBands
        /// overload that takes that range. It returns 0 with an empty table when frequency bands
        /// are turned off or no blob falls in the window.
        /// </summary>
        private static int LoadFreqBands(
            int highwaterMark, DateTime highwaterTime, DateTime stopTime,
            HashSet<int> segmentIDs, out FreqBandsMeterTable freqBands,
            string meterpointWhereClause, DataDownloadSettings downloadSettings, IDbConnection dbDataConnection)
        {
            if (!downloadSettings.GetFreqBands)
            {
                freqBands = new FreqBandsMeterTable(0);
                return 0;
            }
            
            using (IDbCommand command = dbDataConnection.CreateCommand())
            {
                long timespanStop = DuoData.ConvertTimestamp(stopTime);
                long timespanStart = DuoData.ConvertTimestamp(highwaterTime);

                // The lower bound is the smallest ID above the high-water mark whose timestamp is
                // at or after highwaterTime.
                command.CommandText = string.Format("SELECT FreqBandID FROM FreqBands WHERE Timestamp >= {0} AND FreqBandID > {1}", timespanStart, highwaterMark);
                
                // With DisableHFTrends set, only rows with a TrendPeriod of 600000 are considered,
                // both here and in the upper-bound query.
                if (downloadSettings.DisableHFTrends)
                    command.CommandText += " AND TrendPeriod = 600000";

                var minBlobID = QueryReaderGetMin(command);
                // A null minimum is treated as no new blobs in the window.
                if (minBlobID == null)
                {
                    freqBands = new FreqBandsMeterTable(0);
                    return 0;
                }
              
                // The range passed on starts one below the smallest matching ID. For example, with
                // highwaterMark 1000 and a smallest match of 1005, fbtMin is 1004.
                int fbtMin = (int)minBlobID - 1;// FIRST BLOB ID IN THE NEXT DATA PULL

                // The upper bound is the largest ID above the high-water mark whose timestamp is
                // at or before stopTime.
                command.CommandText = string.Format("SELECT FreqBandID FROM FreqBands WHERE Timestamp <= {0} AND FreqBandID > {1}", timespanStop, highwaterMark);
                if (downloadSettings.DisableHFTrends)
                    command.CommandText += " AND TrendPeriod = 600000";

                var maxblbid = QueryReaderGetMax(command);
                if (maxblbid == null)
                {
                    freqBands = new FreqBandsMeterTable(0);
                    return 0;
                }
                
                // Continuing the example, a largest match of 1200 passes the range 1004 to 1200 to
                // the overload, along with the segment set, meter point filter and settings.
                return LoadFreqBands(fbtMin, (int)maxblbid, segmentIDs, out freqBands, meterpointWhereClause, downloadSettings, dbDataConnection);
            }
        }
    }
#pragma warning restore
}
