/*
 * Deletes and resets meter data held in the SQLite databases that DbAccess manages, and adds a few
 * lookup queries and typed-read helpers. Most public delete entry points turn a meter point name
 * into an id and DateTime bounds into long timestamps. They then pass the work to the private
 * DeleteRecords, which picks a table list per database, builds one WHERE clause for all of them
 * and runs every DELETE inside a single transaction. Whole-database resets instead replace the
 * file with a restore copy through RestoreEmptyDatabase, which also clears the shared
 * _configLookup cache. Several segment deletion paths keep each meter point's highest SegmentId.
 */
using Osprey.Common;
using Osprey.Common.DataContracts;
using Osprey.Common.DataContracts.Extensions;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;

namespace MeterDbAccess
{
    public static partial class DbAccess
    {
        /// <summary>
        /// Collects ContWaveId values for one meter point with timestamps from start up to stop,
        /// plus the first row read that lies past stop. The query's upper bound is widened by
        /// TimeSpan.FromSeconds(40).Ticks / 10, which is 400,000,000 / 10 = 40,000,000 added to
        /// stop, so rows just beyond stop can come back from the database at all.
        /// </summary>
        public static List<int> GetContBlocks(int meterPointId, long start, long stop)
        {
            var result = new List<int>();

            using (IDbConnection conn = GetDataConnection(false))
            {
                using (IDbCommand cmd = conn.CreateCommand())
                {
                    cmd.CommandText = "SELECT ContWaveId, timestamp from ContWaves where timestamp >= @start and timestamp <= @stop and meterpointid = " + meterPointId;
                    cmd.AddNewParameter("start", start);
                    cmd.AddNewParameter("stop", stop + TimeSpan.FromSeconds(40).Ticks / 10);
                    using (IDataReader reader = cmd.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            result.Add(reader.GetField<int>(0));

                            // The id is added before this check, so the list ends with the first
                            // row whose timestamp passes stop, and reading stops there.
                            if (reader.GetField<long>(1) > stop)
                            {
                                break;
                            }
                        }
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Finds where a physical PQ parameter sits in a monitor data structure for the current
        /// blob decoder set. It returns the offset, data type and parameter type from the first
        /// matching pq_parameters row. Rows flagged is_min_max 'T' are excluded, and a null channel
        /// or null harmType matches only NULL columns; neither acts as a wildcard.
        /// </summary>
        public static Tuple<int, MonitorDataTypes, MonitorParameterTypes> GetPQParameterOffset(
            PQPhysicalParameters parameter, int? channel, MonitorDataStructureType dataStructure, string harmType)
        {
            using (IDbConnection conn = GetMetaConnection())
            {
                using (IDbCommand cmd = conn.CreateCommand())
                {
                    cmd.CommandText = @"
select monitor_parameter_offset, monitor_data_type_id, monitor_parameter_type_id
  from pq_parameters 
 where pq_physical_parameter = @pqPhysicalParameter and monitor_data_structure_id = @dataStructure and is_min_max is not 'T' and BLOB_DECODER_SET_KEY = @BlobDecoderSetKey";
                    cmd.AddNewParameter("pqPhysicalParameter", (int)parameter);
                    cmd.AddNewParameter("dataStructure", (int)dataStructure);
                    // CurrentDecoderSet restricts matches to the decoder set in use, so the same
                    // parameter defined under another decoder set is not returned.
                    cmd.AddNewParameter("BlobDecoderSetKey", CurrentDecoderSet);
                    // Each optional clause adds either a named parameter or an IS NULL test, so
                    // the bound parameters always match the placeholders in the final text.
                    if (!channel.HasValue)
                    {
                        cmd.CommandText += " and pq_parameter_channel is null";
                    }
                    else
                    {
                        cmd.CommandText += " and pq_parameter_channel = @channel";
                        // Channels are stored one-based in pq_parameters: a caller's channel 0 is
                        // matched against pq_parameter_channel 1, and channel 2 against 3.
                        cmd.AddNewParameter("channel", channel.Value + 1);
                    }
                    if (harmType == null)
                    {
                        cmd.CommandText += " and harmonic_type is NULL";
                    }
                    else
                    {
                        cmd.CommandText += " and harmonic_type = @harmType";
                        cmd.AddNewParameter("harmType", harmType);
                    }

                    using (IDataReader reader = cmd.ExecuteReader())
                    {
                        // Only the first row is read; any further matching rows are ignored, and
                        // no match at all throws.
                        if (!reader.Read())
                        {
                            throw new Exception($"Could not find parameter for ({parameter}, {channel},{dataStructure},{harmType})");
                        }
                        // The casts to the enum types are unchecked, so any stored integer comes
                        // back as an enum value even if it has no named member.
                        return Tuple.Create(reader.GetInt32(0), (MonitorDataTypes)reader.GetInt32(1), (MonitorParameterTypes)reader.GetInt32(2));
                    }
                }
            }
        }

        /// <summary>
        /// Selects the maximum value of SegmentId in the Segments table from default database.
        /// </summary>
        /// <remarks>This method queries the Segments table in default database for the maximum SegmentId value.</remarks>
        /// <returns>The maximum SegmentId value found.</returns>
        public static int SelectMaxSegmentId()
        {
            using (IDbConnection conn = GetDataConnection(false))
            {
                using (IDbCommand cmd = conn.CreateCommand())
                {
                    cmd.CommandText = @"SELECT MAX(SEGMENTID) FROM SEGMENTS";

                    return cmd.ExecuteScalar<int>();
                }
            }
        }

        /// <summary>
        /// Selects the max MeterPointId from the MeterPoints table in meters.db.
        /// </summary>
        /// <returns>The maximum MeterPointId</returns>
        /// <remarks>This method queries the MeterPoints table in meters.db for the maximum MeterPointId value.</remarks>
        public static int SelectMaxMeterPointId()
        {
            using (IDbConnection conn = GetMetaConnection())
            {
                using (IDbCommand cmd = conn.CreateCommand())
                {
                    cmd.CommandText = @"SELECT MAX(METERPOINTID) FROM METERPOINTS";

                    return cmd.ExecuteScalar<int>();
                }
            }
        }

        /// <summary>
        /// Restores the specified database.
        /// </summary>
        /// <param name="database">The database.</param>
        public static void RestoreEmptyDatabase(MeterDatabases database)
        {
            // SourceCopy returns before any logging or file work, so no file for it is touched.
            if (database == MeterDatabases.SourceCopy)
            {
                // not needed
                return;
            }

            try
            {
                // Logging failures are swallowed so a failing logger cannot stop the restore; the
                // completion and error messages use the same pattern.
                try
                {
                    _logger.Info(OspreyCommonLogs.RestoringDatabaseStarted, "Restoring database {0}...", database);
                }
                catch { }

                string filename = GetDatabaseFileName(database);

                // Delete the file in case one is already there.
                // We don't want an old file with different schema or data left around after the copy.
                if (File.Exists(filename)) File.Delete(filename);

                // SQLite keeps write-ahead-log state in the -shm and -wal side files next to the
                // database; removing them too keeps stale journal content from being applied to
                // the freshly copied file.
                string shm = filename + "-shm";
                if (File.Exists(shm)) File.Delete(shm);

                string wal = filename + "-wal";
                if (File.Exists(wal)) File.Delete(wal);

                // File.Copy without overwrite depends on the deletes above; if the target still
                // existed, the copy would throw and end in the outer catch.
                File.Copy(GetDatabaseRestoreFileName(database), filename);

                //dispose in-mem db, as it has been used (if it has been created) and open connections might still exist
                if (database == MeterDatabases.Data)
                {
                    // A failure to drop the in-memory database is logged but does not fail the
                    // restore, so the file copy still counts as done.
                    try
                    {
                        DeleteDataInMemDb();
                    }
                    catch (Exception ex)
                    {
                        _logger.Error(OspreyCommonLogs.FailedToDeleteInMemDb, "Failed to delete in-mem db", ex);
                    }
                }

                try
                {
                    _logger.Info(OspreyCommonLogs.RestoringDatabaseCompleted, "Restoring database {0} completed", database);
                }
                catch { }

                // This is reached only when the copy succeeded; the cache is cleared under its own
                // lock object so other code locking _configLookup never sees it partly cleared.
                lock (_configLookup)
                {
                    _configLookup.Clear();
                }
            }
            catch (Exception ex)
            {
                // Errors are not rethrown, so callers such as RestoreEmptyDatabases carry on with
                // the next database. For the Log database only the stack trace is written to the
                // console instead of going through _logger.
                if (database == MeterDatabases.Log)
                {
                    Console.WriteLine(String.Format("Error restoring database {0}: {1}", database, ex.StackTrace));
                }
                else
                {
                    try
                    {
                        _logger.Error(OspreyCommonLogs.ErrorRestoringDB, "Error restoring database {0}", ex, database);
                    }
                    catch { }
                }
            }
        }

        /// <summary>
        /// Deletes all records for the specified meter point.
        /// </summary>
        /// <param name="database">The database.</param>
        private static void DeleteRecords(MeterDatabases database, int meterPointId)
        {
            // Null bounds mean no Timestamp filter, so every row of this meter point in the
            // database's table list is removed.
            DeleteRecords(database, null, null, new[] { meterPointId });
        }

        /// <summary>
        /// Deletes all records for the specified meter point and date range
        /// </summary>
        /// <param name="database">The database.</param>
        private static void DeleteRecords(MeterDatabases database, long timestampFrom, long timestampTo, int meterPointId, string[] tables = null)
        {
            // Both bounds end up inclusive in the WHERE clause built by the main overload.
            DeleteRecords(database, timestampFrom, timestampTo, new[] { meterPointId }, tables);
        }

        /// <summary>
        /// Deleting data for this given database. Method will remove data with specific time range if provided. If meterPointIds is sent, only those meters will have data deleted.
        /// Method will NOT remove datatypes or units from the db.
        /// </summary>
        /// <param name="database">targeted database</param>
        /// <param name="timestampFrom">this is an optional param, if it is not present, method will delete from the beggining.</param>
        /// <param name="timestampTo">this is an optional param, if it is not present, method will delete to the end.</param>
        /// <param name="meterPointIds">this is an optional param, if it is not present, method will delete regardless of the meter.</param>
        private static void DeleteRecords(MeterDatabases database, long? timestampFrom, long? timestampTo, int[] meterPointIds, string[] tablesToDelete = null)
        {
            string[] tables;
            // Each supported database maps to a fixed table list; SourceCopy is a no-op, and any
            // other value throws before anything is deleted.
            switch (database)
            {
                case MeterDatabases.Data:
                    tables = TimestampDataTableNames;
                    break;
                case MeterDatabases.Log:
                    tables = LogTables;
                    break;
                case MeterDatabases.Meta:
                    tables = MetaDataTables;
                    break;
                case MeterDatabases.Telemetry:
                    tables = TelemetryTables;
                    break;
                case MeterDatabases.SourceCopy:
                    return;
                default:
                    throw new Exception("Database " + database + " not supported");
            }

            // if tables was passed in, then we only want to delete data for these tables.
            if (tablesToDelete != null)
            {
                // Null means all tables of the database, while an empty array is rejected with an
                // exception.
                if (tablesToDelete.Length == 0)
                {
                    throw new Exception($"tablesToDelete list is empty");
                }
                List<string> tablesToDeleteFrom = new List<string>();
                foreach (var tableToDelete in tablesToDelete)
                {
                    // Names are matched case-insensitively, but the name as written in the
                    // database's own list is kept. Later exact checks such as
                    // tables.Contains("Blocks") therefore compare against that form. A name not in
                    // the list throws, so only listed table names reach the SQL text.
                    var target = tables.FirstOrDefault(x => x.ToLower() == tableToDelete.ToLower());
                    if (target == null)
                    {
                        throw new Exception("Cannot delete from table: illegal table name: " + tableToDelete);
                    }
                    tablesToDeleteFrom.Add(target);
                }
                tables = tablesToDeleteFrom.ToArray();
                tablesToDelete = null;  // just to make sure nothing else uses it by mistake
            }

            string meterPointIdsForLogging = null;
            // Meter point filtering applies only to Data and Meta; for Log and Telemetry any ids
            // passed in are ignored and all meter points are affected. A null or empty ids array
            // also means no meter filter.
            if (database.Equals(MeterDatabases.Data) || database.Equals(MeterDatabases.Meta))
            {
                if (meterPointIds != null && meterPointIds.Length > 0)
                {
                    meterPointIdsForLogging = string.Join(",", meterPointIds);
                }
            }

            string debugMessage = $"Deleting data from {database}";

            if (timestampFrom != null)
            {
                debugMessage += $" for timestamp >= {timestampFrom.Value}";
            }
            if (timestampTo != null)
            {
                if (timestampFrom != null)
                {
                    debugMessage += $" and timestamp <= {timestampTo.Value}";
                }
                else
                {
                    debugMessage += $" for timestamp <= {timestampTo.Value}";
                }
            }
            if (meterPointIdsForLogging != null)
            {
                debugMessage += $" for meterPoints ids ({meterPointIdsForLogging})"; ;
            }

            _logger.DebugEnglish(debugMessage);

            string whereClause = "";

            // Each condition is written with a leading AND, and the first one is then fixed by
            // replacing "WHERE AND" with "WHERE". For example, from 100, to 200 and ids {3,5} give
            // " WHERE Timestamp >= 100 AND Timestamp <= 200 AND MeterPointID IN (3,5)". With no
            // bounds and no ids the clause stays empty and each table is cleared completely.
            if (timestampFrom != null || timestampTo != null || meterPointIdsForLogging != null)
            {
                whereClause = " WHERE";

                if (timestampFrom != null)
                {
                    whereClause += $" AND Timestamp >= {timestampFrom}";
                }

                if (timestampTo != null)
                {
                    whereClause += $" AND Timestamp <= {timestampTo}";
                }

                if (meterPointIdsForLogging != null)
                {
                    whereClause += $" AND MeterPointID IN ({meterPointIdsForLogging})";
                }

                whereClause = whereClause.Replace("WHERE AND", "WHERE");
            }

            // Use a transaction, as the default behavior of SQLite is to wrap each command in its own transaction
            using (IDbConnection conn = GetConnection(database))
            {
                // BeginTransaction needs an open connection, so this path opens it explicitly
                // after GetConnection.
                conn.Open();

                using (IDbTransaction transaction = conn.BeginTransaction())
                {
                    using (IDbCommand cmd = conn.CreateCommand())
                    {
                        try
                        {
                            cmd.Transaction = transaction;

                            // This runs only when Blocks is among the selected tables. The block
                            // child tables are cleared before the table loop below, because once
                            // the Blocks rows are deleted the subquery could no longer find them.
                            if (database.Equals(MeterDatabases.Data) && tables.Contains("Blocks"))
                            {
                                // Must join Blocks to get MeterPointID data
                                foreach (var deleteTableName in BlockTableNames)
                                {
                                    cmd.CommandText = string.Format("DELETE FROM {0} WHERE BlockID in (SELECT BlockID FROM Blocks {1})", deleteTableName, whereClause);
                                    _logger.DebugEnglish(String.Format("Deleting from {0} using SQL: {1}", deleteTableName, cmd.CommandText));
                                    cmd.ExecuteNonQuery();
                                }
                            }

                            foreach (var deleteTableName in tables)
                            {
                                cmd.CommandText = string.Format("DELETE FROM {0} {1}", deleteTableName, whereClause);
                                // For the Log database the SQL is echoed to the console instead of
                                // _logger.
                                if (database.Equals(MeterDatabases.Log))
                                {
                                    Console.WriteLine(String.Format("Deleting from {0} using SQL: {1}", deleteTableName, cmd.CommandText));
                                }
                                else
                                {
                                    _logger.DebugEnglish(String.Format("Deleting from {0} using SQL: {1}", deleteTableName, cmd.CommandText));
                                }
                                cmd.ExecuteNonQuery();
                            }

                            if (database.Equals(MeterDatabases.Data))
                            {
                                // if we are deleting data within a timestamp range
                                // then delete segments no longer included in an
                                // inner join with Data for any meter point
                                if (timestampFrom != null || timestampTo != null)
                                {
                                    long from = timestampFrom != null ? timestampFrom.Value : DuoData.ConvertTimestamp(DateTime.MinValue);
                                    long to = timestampTo != null ? timestampTo.Value : DuoData.ConvertTimestamp(DateTime.MaxValue);

                                    cmd.CommandText = $"DELETE FROM Segments WHERE Timestamp >= {from} AND SegmentEndTimestamp <= {to} AND SegmentId NOT IN (SELECT MAX(SegmentId) FROM Segments GROUP BY MeterPointId)";
                                    if (meterPointIdsForLogging != null)
                                    {
                                        // The meter filter is appended with AND, limiting segment
                                        // deletion to the same meter points as the data deletes.
                                        cmd.CommandText += $" AND MeterPointID IN ({meterPointIdsForLogging})";
                                    }
                                    _logger.DebugEnglish(String.Format("Deleting from {0} using SQL: {1}", "Segments", cmd.CommandText));
                                    cmd.ExecuteNonQuery();
                                }
                            }

                            _logger.DebugEnglish($"Committing...");
                            // The commit runs only after every statement succeeded. Any exception
                            // rolls back all deletes from this call and is rethrown, so a partial
                            // deletion is never committed.
                            transaction.Commit();
                            _logger.DebugEnglish("Done");
                        }
                        catch
                        {
                            _logger.DebugEnglish($"Rolling back...");
                            transaction.Rollback();
                            _logger.DebugEnglish("Done");
                            throw;
                        }
                    }
                }
            }

            _logger.DebugEnglish($"Finished deleting data from {database}");
        }

        /// <summary>
        /// Deletes a meter point's Segments rows from the Data database in one statement, with no
        /// explicit transaction. With leaveLatestSegment, the highest SegmentId of that meter point
        /// survives: segments 4, 7 and 9 leave only 9. Without it, all three are removed.
        /// </summary>
        private static void DeleteSegmentsForMeterPoint(int meterPointId, bool leaveLatestSegment)
        {
            // Delete segments for meterpoint from database Data
            // When full database migration takes time it is important the data database is empty so that the adapter can receive current data.
            // If previous segments are not deleted the adapter will remain offline and also usually restart itself. Since the adapter will
            // not find a file with the given FileID in Segments and again think the file might be corrupted and restart. This is important for 
            // full migration if it takes time, in other scenarios the database should not need to be emptied. That is why the parameter leaveLatestSegment.
            _logger.DebugEnglish($"Deleting segments for meterPoint with id {meterPointId} from {MeterDatabases.Data}");
            using (IDbConnection conn = GetDataConnection(false))
            {
                using (IDbCommand cmd = conn.CreateCommand())
                {
                    string commandText = $"DELETE FROM Segments WHERE MeterPointID = {meterPointId}" +
                        (leaveLatestSegment ? $" AND SegmentId NOT IN (SELECT MAX(SegmentId) FROM Segments WHERE MeterPointID = {meterPointId} GROUP BY MeterPointId)" : "");
                    cmd.CommandText = commandText;
                    _logger.DebugEnglish($"Deleting from Segments using SQL: {cmd.CommandText}");
                    cmd.ExecuteNonQuery();
                }
            }
            _logger.DebugEnglish($"Finished deleting data from {MeterDatabases.Data}");
        }

        /// <summary>
        /// Delete all the log and telemetry records which have a timestamp earlier than <paramref name="timestamp"/>
        /// </summary>
        /// <param name="timestamp">the first timestamp to keep</param>
        public static void DeleteDataForTelemetryAndLogDB(long timestamp)
        {
            // DeleteRecords compares Timestamp <= to, so subtracting one keeps rows at exactly
            // timestamp: for 1000 the delete covers Timestamp <= 999. No meter filter is passed.
            // Log is handled first, then Telemetry, each in its own transaction, so a failure on
            // Telemetry leaves the Log deletion committed.
            DeleteRecords(MeterDatabases.Log, null, timestamp - 1, null);
            DeleteRecords(MeterDatabases.Telemetry, null, timestamp - 1, null);
        }

        /// <summary>
        /// Removes rows from the data and block tables whose parent Segments or Blocks row no
        /// longer exists. All of this runs in one transaction, which is rolled back and rethrown on
        /// any failure.
        /// </summary>
        public static void DeleteOrphanData()
        {
            _logger.DebugEnglish("Deleting orphan data from Data...");

            // Use a transaction, as the default behavior of SQLite is to wrap each command in its own transaction
            using (IDbConnection conn = GetDataConnection(false))
            {
                using (IDbTransaction transaction = conn.BeginTransaction())
                {
                    using (IDbCommand cmd = conn.CreateCommand())
                    {
                        try
                        {
                            cmd.Transaction = transaction;

                            foreach (var deleteTableName in DataTableNames)
                            {
                                // Every table in DataTableNames is filtered on a SegmentID column
                                // here.
                                cmd.CommandText = string.Format("DELETE FROM {0} WHERE SegmentID NOT IN (SELECT SegmentID FROM Segments)", deleteTableName);
                                _logger.DebugEnglish(String.Format("Deleting from {0} using SQL: {1}", deleteTableName, cmd.CommandText));
                                cmd.ExecuteNonQuery();
                            }

                            foreach (var blockTableName in BlockTableNames)
                            {
                                // A block row is deleted only if its BlockID is missing from
                                // Blocks and lower than the current highest BlockID. With
                                // MAX(BlockID) of 50, an orphan with BlockID 30 is removed and one
                                // with 60 stays. On an empty Blocks table MAX is NULL, the
                                // comparison is never true and nothing is deleted.
                                cmd.CommandText = $@"DELETE FROM {blockTableName} WHERE BlockID NOT IN (SELECT BlockID FROM Blocks) AND BlockID < (SELECT MAX(BlockID) FROM Blocks)";
                                _logger.DebugEnglish(String.Format("Deleting from {0} using SQL: {1}", blockTableName, cmd.CommandText));
                                cmd.ExecuteNonQuery();
                            }

                            _logger.DebugEnglish($"Committing...");
                            transaction.Commit();
                            _logger.DebugEnglish("Done");
                        }
                        catch
                        {
                            _logger.DebugEnglish($"Rolling back...");
                            transaction.Rollback();
                            _logger.DebugEnglish("Done");
                            throw;
                        }
                    }
                }
            }

            _logger.DebugEnglish("Deleting orphan data completed");
        }

        /// <summary>
        /// Restores all databases to empty state.
        /// </summary>
        public static void RestoreEmptyDatabases()
        {
            // SourceCopy returns at once inside RestoreEmptyDatabase, and a failure on one
            // database is only logged there, so the loop always reaches every value.
            // ValidateDatabaseIDs runs once after all files have been handled.
            foreach (MeterDatabases database in Enum.GetValues(typeof(MeterDatabases)))
            {
                RestoreEmptyDatabase(database);
            }

            ValidateDatabaseIDs();
        }

        public static void DeleteEverythingForAllMeterPoints()
        {
            // Meta is cleared row by row across all its tables with no filter, while Data is
            // replaced as a whole by its empty restore copy; ValidateDatabaseIDs runs after both.
            DeleteRecords(MeterDatabases.Meta, null, null, null);
            RestoreEmptyDatabase(MeterDatabases.Data);
            ValidateDatabaseIDs();
        }

        public static void DeleteEverythingForSingleMeterPoint(string meterPointName)
        {
            // The name is resolved with GetMeterPointId and then follows the id overload.
            DeleteEverythingForSingleMeterPoint(GetMeterPointId(meterPointName));
        }

        public static void DeleteEverythingForSingleMeterPoint(int meterPointId)
        {
            // Data rows are removed first, then all of the meter point's segments with none kept,
            // then its Meta rows. Each step commits on its own, so a failure in a later step
            // leaves the earlier deletions in place.
            DeleteRecords(MeterDatabases.Data, meterPointId);
            DeleteSegmentsForMeterPoint(meterPointId, false);
            DeleteRecords(MeterDatabases.Meta, meterPointId);
        }

        public static void DeleteDataForAllMeterPoints()
        {
            // The whole Data file is replaced, so unlike the single meter point path no latest
            // segment is kept; Meta stays untouched.
            RestoreEmptyDatabase(MeterDatabases.Data);
            ValidateDatabaseIDs();
        }

        public static void DeleteDataForSingleMeterPoint(string meterPointName)
        {
            DeleteDataForSingleMeterPoint(GetMeterPointId(meterPointName));
        }

        public static void DeleteDataForSingleMeterPoint(int meterPointId)
        {
            // Unlike DeleteEverythingForSingleMeterPoint, the Meta rows stay and the meter point's
            // latest segment is kept.
            DeleteRecords(MeterDatabases.Data, meterPointId);
            DeleteSegmentsForMeterPoint(meterPointId, true);
        }

        /// <summary>
        /// Deletes one segment's data from the Data database in a single transaction. Block child
        /// tables are cleared through Blocks first, then every table in DataTableNames, then the
        /// Segments row itself; any failure rolls back all of it and rethrows.
        /// </summary>
        public static void DeleteDataForSegment(int segmentId)
        {
            _logger.DebugEnglish($"Deleting data from {MeterDatabases.Data} for segment id {segmentId}...");

            string whereClause = $" WHERE SegmentId = {segmentId}";

            // Use a transaction, as the default behavior of SQLite is to wrap each command in its own transaction
            using (IDbConnection conn = GetDataConnection(false))
            {
                using (IDbTransaction transaction = conn.BeginTransaction())
                {
                    using (IDbCommand cmd = conn.CreateCommand())
                    {
                        try
                        {
                            cmd.Transaction = transaction;

                            // Must join Blocks to get SegmentID data
                            foreach (var deleteTableName in BlockTableNames)
                            {
                                // These run before the data tables so the Blocks subquery can
                                // still match the rows for the segment.
                                cmd.CommandText = string.Format("DELETE FROM {0} WHERE BlockID in (SELECT BlockID FROM Blocks {1})", deleteTableName, whereClause);
                                _logger.DebugEnglish(String.Format("Deleting from {0} using SQL: {1}", deleteTableName, cmd.CommandText));
                                cmd.ExecuteNonQuery();
                            }

                            foreach (var deleteTableName in DataTableNames)
                            {
                                cmd.CommandText = string.Format("DELETE FROM {0} {1}", deleteTableName, whereClause);
                                _logger.DebugEnglish(String.Format("Deleting from {0} using SQL: {1}", deleteTableName, cmd.CommandText));
                                cmd.ExecuteNonQuery();
                            }

                            // The segment row survives if it is its meter point's highest
                            // SegmentId; in that case only its data is removed.
                            cmd.CommandText = $"DELETE FROM Segments WHERE SegmentId = {segmentId} AND SegmentId NOT IN (SELECT MAX(SegmentId) FROM Segments GROUP BY MeterPointId)";
                            _logger.DebugEnglish(String.Format("Deleting from {0} using SQL: {1}", "Segments", cmd.CommandText));
                            cmd.ExecuteNonQuery();

                            _logger.DebugEnglish($"Committing...");
                            transaction.Commit();
                            _logger.DebugEnglish("Done");
                        }
                        catch
                        {
                            _logger.DebugEnglish($"Rolling back...");
                            transaction.Rollback();
                            _logger.DebugEnglish("Done");
                            throw;
                        }
                    }
                }
            }

            _logger.DebugEnglish($"Deleting data for segment id {segmentId} completed");
        }

        public static void DeleteDataForSingleMeterPointForDateRange(string meterPointName
            , DateTime timestampFrom
            , DateTime timestampTo
            , string[] tablesToDelete = null)
        {
            DeleteDataForSingleMeterPointForDateRange(GetMeterPointId(meterPointName), timestampFrom, timestampTo, tablesToDelete);
        }

        public static void DeleteDataForSingleMeterPointForDateRange(int meterPointId, DateTime timestampFrom, DateTime timestampTo, string[] tablesToDelete = null)
        {
            _logger.DebugEnglish(string.Format("Enter Method DeleteDataForSingleMeterPointForDateRange with timestampFrom = {0} and timestampTo = {1} and tablesToDelete = {2}",
                                               timestampFrom.ToString("yyyy-MM-dd HH:mm:ss.FFFFFFF"),
                                               timestampTo.ToString("yyyy-MM-dd HH:mm:ss.FFFFFFF"),
                                               tablesToDelete == null ? "empty" : tablesToDelete.Concat(",")));

            // Both values pass through EnsureUniversalTime before DuoData.ConvertTimestamp turns
            // them into the long timestamps that DeleteRecords compares, both ends inclusive.
            EnsureUniversalTime(timestampFrom);
            EnsureUniversalTime(timestampTo);

            DeleteDataForSingleMeterPointForDateRange(meterPointId, DuoData.ConvertTimestamp(timestampFrom), DuoData.ConvertTimestamp(timestampTo), tablesToDelete);
        }

        public static void DeleteDataForSingleMeterPointForDateRange(string meterPointName, long timestampFrom, long timestampTo, string[] tablesToDelete = null)
        {
            DeleteDataForSingleMeterPointForDateRange(GetMeterPointId(meterPointName), timestampFrom, timestampTo, tablesToDelete);
        }

        public static void DeleteDataForSingleMeterPointForDateRange(int meterPointId, long timestampFrom, long timestampTo, string[] tablesToDelete = null)
        {
            // The single-id DeleteRecords overload is used here, so the meter filter, the optional
            // table subset and the range-based Segments cleanup all apply.
            DeleteRecords(MeterDatabases.Data, timestampFrom, timestampTo, meterPointId, tablesToDelete);
        }

        public static void DeleteDataForAllMeterPointsForDateRange(DateTime timestampFrom, DateTime timestampTo, string[] tablesToDelete = null)
        {
            _logger.DebugEnglish(string.Format("Enter Method DeleteDataForSingleMeterPointForDateRange with timestampFrom = {0} and timestampTo = {1} and tablesToDelete = {2}",
                                               timestampFrom.ToString("yyyy-MM-dd HH:mm:ss.FFFFFFF"),
                                               timestampTo.ToString("yyyy-MM-dd HH:mm:ss.FFFFFFF"),
                                               tablesToDelete == null ? "empty" : tablesToDelete.Concat(",")));

            // The same conversion as the single meter point overload, before the all-meter-points
            // long overload is called.
            EnsureUniversalTime(timestampFrom);
            EnsureUniversalTime(timestampTo);

            DeleteDataForAllMeterPointsForDateRange(DuoData.ConvertTimestamp(timestampFrom), DuoData.ConvertTimestamp(timestampTo), tablesToDelete);
        }

        public static void DeleteDataForAllMeterPointsForDateRange(long timestampFrom, long timestampTo, string[] tablesToDelete = null)
        {
            // Null meter ids mean DeleteRecords adds no meter filter; the range still applies
            // inclusively to every selected table and to Segments.
            DeleteRecords(MeterDatabases.Data, timestampFrom, timestampTo, null, tablesToDelete);
        }

        /// <summary>
        /// Trims a table in the in-memory data database by primary key. It reads MIN(primaryKey)
        /// and deletes keys below MIN + numRows: with a minimum of 100 and numRows of 50, keys 100
        /// through 149 are removed, which is 50 rows only when the keys have no gaps. A numRows of
        /// zero or less deletes nothing.
        /// </summary>
        public static void DeleteOldestRowsFromInMemDb(string table, string primaryKey, int numRows)
        {
            using (IDbConnection conn = GetDataInMemConnection(false))
            {
                // A null connection ends the call without error, and nothing is deleted.
                if (conn == null) return;

                using (IDbCommand cmd = conn.CreateCommand())
                {
                    cmd.CommandText = "SELECT MIN (" + primaryKey + ") FROM " + table;
                    var minPK = cmd.ExecuteScalar<int?>();
                    // An empty table gives a NULL minimum, so no delete is run.
                    if (minPK != null)
                    {
                        cmd.CommandText = string.Format("DELETE FROM {0} WHERE {1}<{2}", table, primaryKey, minPK + numRows);
                        cmd.ExecuteNonQuery();
                    }
                }
            }
        }

        #region try_ ... SQL Select expressions

        /// <summary>
        /// Reads column i as a nullable Boolean. A database NULL gives null and returns true. A
        /// value that throws InvalidCastException, directly or as the inner exception, gives null
        /// and returns false. Any other exception propagates.
        /// </summary>
        static bool tryReadBoolean(IDataReader reader, int i, out Nullable<Boolean> value)
        {
            value = null;

            if (!reader.IsDBNull(i))
            {
                try
                {
                    value = reader.GetBoolean(i);
                }
                catch (Exception ex)
                {
                    if (ex is InvalidCastException || (ex.InnerException != null && ex.InnerException is InvalidCastException))
                        return false;
                    else
                        throw;
                }
            }

            return true;
        }

        /// <summary>
        /// Same contract as tryReadBoolean, for a Byte column.
        /// </summary>
        static bool tryReadByte(IDataReader reader, int i, out Nullable<Byte> value)
        {
            value = null;

            if (!reader.IsDBNull(i))
            {
                try
                {
                    value = reader.GetByte(i);
                }
                catch (Exception ex)
                {
                    if (ex is InvalidCastException || (ex.InnerException != null && ex.InnerException is InvalidCastException))
                        return false;
                    else
                        throw;
                }
            }

            return true;
        }

        /// <summary>
        /// Same contract as tryReadBoolean, for an Int32 column.
        /// </summary>
        static bool tryReadInt32(IDataReader reader, int i, out Nullable<Int32> value)
        {
            value = null;

            if (!reader.IsDBNull(i))
            {
                try
                {
                    value = reader.GetInt32(i);
                }
                catch (Exception ex)
                {
                    if (ex is InvalidCastException || (ex.InnerException != null && ex.InnerException is InvalidCastException))
                        return false;
                    else
                        throw;
                }
            }

            return true;
        }

        /// <summary>
        /// Same contract as tryReadBoolean, for a String column; NULL yields a null string and
        /// true.
        /// </summary>
        static bool tryReadString(IDataReader reader, int i, out String value)
        {
            value = null;

            if (!reader.IsDBNull(i))
            {
                try
                {
                    value = reader.GetString(i);
                }
                catch (Exception ex)
                {
                    if (ex is InvalidCastException || (ex.InnerException != null && ex.InnerException is InvalidCastException))
                        return false;
                    else
                        throw;
                }
            }

            return true;
        }

        /// <summary>
        /// Same contract as tryReadBoolean, for an Int64 column.
        /// </summary>
        static bool tryReadInt64(IDataReader reader, int i, out Nullable<Int64> value)
        {
            value = null;

            if (!reader.IsDBNull(i))
            {
                try
                {
                    value = reader.GetInt64(i);
                }
                catch (Exception ex)
                {
                    if (ex is InvalidCastException || (ex.InnerException != null && ex.InnerException is InvalidCastException))
                        return false;
                    else
                        throw;
                }
            }

            return true;
        }

        /// <summary>
        /// Same contract as tryReadBoolean, for a Single column.
        /// </summary>
        static bool tryReadFloat(IDataReader reader, int i, out Nullable<Single> value)
        {
            value = null;

            if (!reader.IsDBNull(i))
            {
                try
                {
                    value = reader.GetFloat(i);
                }
                catch (Exception ex)
                {
                    if (ex is InvalidCastException || (ex.InnerException != null && ex.InnerException is InvalidCastException))
                        return false;
                    else
                        throw;
                }
            }

            return true;
        }

        /// <summary>
        /// Same contract as tryReadBoolean, for a Double column.
        /// </summary>
        static bool tryReadDouble(IDataReader reader, int i, out Nullable<Double> value)
        {
            value = null;

            if (!reader.IsDBNull(i))
            {
                try
                {
                    value = reader.GetDouble(i);
                }
                catch (Exception ex)
                {
                    if (ex is InvalidCastException || (ex.InnerException != null && ex.InnerException is InvalidCastException))
                        return false;
                    else
                        throw;
                }
            }

            return true;
        }

        #endregion

        /// <summary>
        /// Scans Billing and, inside one transaction, deletes every row whose columns cannot be
        /// read as their expected types. On any exception it logs the message and rolls back
        /// without rethrowing, so callers see no failure and none of the deletions from that run
        /// are kept.
        /// </summary>
        static void FixDatastore_Billing()
        {
            Boolean goodData = true;

            using (IDbConnection conn = GetDataConnection(false))
            {
                using (IDbTransaction transaction = conn.BeginTransaction())
                {
                    try
                    {
                        using (IDbCommand cmd = conn.CreateCommand())
                        {
                            cmd.Transaction = transaction;

                            cmd.CommandText = @"SELECT BillingID, MeterPointID, Timestamp, SampleCount, VAh, Wh FROM Billing";
                            _logger.DebugEnglish(String.Format("Querying records from Billing for fixing using SQL: {0}", cmd.CommandText));

                            using (IDataReader reader = cmd.ExecuteReader())
                            {
                                while (reader.Read())
                                {
                                    Nullable<Int32> outBillingId, outMeterPointId;
                                    Nullable<Int64> outTimestamp, outSampleCount;
                                    Nullable<Single> outVAh, outWh;

                                    // The single & operators run every tryRead call even after one
                                    // fails, so each column is checked, every out variable counts
                                    // as assigned for the log line below, and the values are there
                                    // to log. A row that gets past this check has at least one
                                    // column that failed to cast.
                                    if (goodData &
                                        tryReadInt32(reader, 0, out outBillingId) &
                                        tryReadInt32(reader, 1, out outMeterPointId) &
                                        tryReadInt64(reader, 2, out outTimestamp) &
                                        tryReadInt64(reader, 3, out outSampleCount) &
                                        tryReadFloat(reader, 4, out outVAh) &
                                        tryReadFloat(reader, 5, out outWh)
                                       ) continue;

                                    _logger.DebugEnglish("Purging corrupt record in table Billing: BillingID=[{0}], MeterPointID=[{1}], Timestamp=[{2}], SampleCount=[{3}], VAh=[{4}], Wh=[{5}]...",
                                        outBillingId, outMeterPointId, outTimestamp, outSampleCount, outVAh, outWh);

                                    // A separate command on the same connection and transaction
                                    // deletes the bad row while the reader is still open, so the
                                    // delete is part of the same commit or rollback.
                                    using (IDbCommand del = conn.CreateCommand())
                                    {
                                        del.Transaction = transaction;
                                        del.CommandText = @"DELETE FROM Billing WHERE BillingID = " + outBillingId.ToString();
                                        del.ExecuteNonQuery();
                                    }
                                }
                            }
                        }

                        _logger.DebugEnglish($"Committing...");
                        transaction.Commit();
                    }
                    catch (Exception cex)
                    {
                        _logger.DebugEnglish("Error: {0}", cex.Message);

                        _logger.DebugEnglish($"Rolling back...");
                        transaction.Rollback();
                    }
                    finally
                    {
                        _logger.DebugEnglish("Done");
                    }
                }
            }
        }
    }
}
