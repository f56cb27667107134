/*
 * Merges one meter point's stored data into another's, and reads and writes telemetry channel
 * records. The public merge first resolves both names to ids. It then refuses to proceed if the
 * two points share any timestamp and trend period in the trends table. Otherwise it calls the
 * private overload, which rewrites meter point ids in the data store tables in one transaction. A
 * separate transaction on the meta store then repoints configurations and deletes the merged
 * point. The telemetry methods load polled channel definitions as a lazy sequence and insert
 * single readings with parameterized commands.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Osprey.Common;
using Osprey.Common.DataContracts;
using Osprey.Common.DataContracts.Extensions;

namespace MeterDbAccess
{
    public static partial class DbAccess
    {
        public static void MergeMeterPointMeterData(string meterPointNameKeep, string meterPointNameMerge)
        {
            int keepId = GetMeterPointId(meterPointNameKeep);
            int mergeId = GetMeterPointId(meterPointNameMerge);

            _logger.DebugEnglish($"Merging Meter Point {meterPointNameMerge} (id={mergeId}" +
                                $" into Meter Point {meterPointNameKeep} (id={keepId})...");

            _logger.DebugEnglish($"Validating no date overlap exists in the meter data...");

            using (var connection = GetDataConnection(false))
            {
                foreach (var table in DataStoreMergeTables)
                {
                    using (IDbCommand cmd = connection.CreateCommand())
                    {
                        
                        // The inner query groups the rows of both meter points by timestamp and
                        // trend period and keeps groups with more than one row. The outer MIN and
                        // MAX give the span of those clashes, so clashes at timestamps 100 and 300
                        // report 100 to 300.
                        cmd.CommandText = $@"
                                            SELECT MIN(timestamp), MAX(timestamp)
                                              FROM (
                                                        SELECT timestamp, trendperiod, COUNT(*)
                                                          FROM trends
                                                         WHERE meterPointid IN ({keepId}, {mergeId})
                                                         GROUP BY timestamp, trendperiod
                                                         HAVING COUNT(*) > 1
                                                   )
                                            ";
                        using (var reader = cmd.ExecuteReader())
                        {
                            // An aggregate without GROUP BY returns exactly one row even when
                            // nothing matches, so Read is called once unchecked and a NULL minimum
                            // means there is no overlap.
                            reader.Read();

                            if (!reader.IsDBNull(0))
                            {
                                // Both bounds are converted from stored integer timestamps to
                                // DateTime for the message, which labels them UTC.
                                DateTime start = DuoData.ConvertTimestamp(reader.GetInt64(0));
                                var end = DuoData.ConvertTimestamp(reader.GetInt64(1));

                                var errMsg = $"The meter points cannot be merged as their data overlap from {start} (UTC) to {end} (UTC). " +
                                             "First delete the data before merging.";
                                _logger.DebugEnglish(errMsg);
                                throw new Exception(errMsg);
                            }
                        }
                    }
                }
            }

            // Reached only when no clash was found; the ids are passed so the names are not
            // resolved again.
            MergeMeterPointMeterData(keepId, mergeId);
        }

        /// <summary>
        /// id1 is the kept point and id2 the merged one; both ids are interpolated directly into
        /// the SQL text.
        /// </summary>
        private static void MergeMeterPointMeterData(int id1, int id2)
        {
            try
            {
                using (var connection = GetDataConnection(false))
                {
                    using (IDbTransaction transaction = connection.BeginTransaction())
                    {
                        try
                        {
                            using (IDbCommand cmd = connection.CreateCommand())
                            {
                                // Assigning the transaction to the command makes its updates part
                                // of that transaction, so they commit or roll back together.
                                cmd.Transaction = transaction;

                                foreach (var table in DataStoreMergeTables)
                                {
                                    // Every table in DataStoreMergeTables gets the same update
                                    // through one reused command object; rows of id2 become rows
                                    // of id1.
                                    cmd.CommandText = $"Update {table} Set MeterPointID = {id1} Where MeterPointId = {id2}";
                                    _logger.DebugEnglish($"Merging table {table} in Data using SQL: {cmd.CommandText}");

                                    cmd.ExecuteNonQuery();
                                }
                            }

                            transaction.Commit();
                        }
                        catch (Exception e)
                        {
                            // On any failure, all table updates made so far are undone before the
                            // exception is rethrown.
                            transaction.Rollback();
                            throw e;
                        }
                    }
                }

                // This runs only after the data store transaction has committed, so a failure here
                // rolls back only the Configurations and MeterPoints changes.
                using (var connection = GetMetaConnection())
                {
                    using (IDbTransaction transaction = connection.BeginTransaction())
                    {
                        try
                        {
                            using (IDbCommand cmd = connection.CreateCommand())
                            {
                                cmd.Transaction = transaction;

                                // Besides the column, the id text embedded in meterconfig is
                                // replaced. With id2 7 and id1 3, 'MeterPointID = 7' becomes
                                // 'MeterPointID = 3'.
                                cmd.CommandText =
                                    $"Update Configurations Set MeterPointID = {id1}, meterconfig = REPLACE(meterconfig, 'MeterPointID = {id2}', 'MeterPointID = {id1}') Where MeterPointID = {id2}";
                                _logger.DebugEnglish($"Merging table Configurations in Meta using SQL: {cmd.CommandText}");

                                cmd.ExecuteNonQuery();

                                // The merged point is deleted after its configurations were moved,
                                // inside the same transaction.
                                cmd.CommandText = $"Delete from MeterPoints Where MeterPointId = {id2}";
                                _logger.DebugEnglish($"Merging table MeterPoints in Meta using SQL: {cmd.CommandText}");

                                cmd.ExecuteNonQuery();
                            }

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
            catch
            {
                throw;
            }
        }


        #region Telemetry

        /// <summary>
        /// Loads the telemetry channels.
        /// </summary>
        /// <returns>
        /// The telemetry channels.
        /// </returns>
        public static IEnumerable<T> LoadTelemetryChannels<T>() where T: TelemetryChannel, new()
        {
            // Delegates to the overload, which opens the connection if it is not already open.
            return LoadTelemetryChannels<T>(GetTelemetryConnection());
        }

        /// <summary>
        /// Loads the telemetry channels.
        /// </summary>
        /// <param name="conn">The connection.</param>
        /// <returns>The telemetry channels.</returns>
        public static IEnumerable<T> LoadTelemetryChannels<T>(IDbConnection conn) where T : TelemetryChannel, new()
        {
            // Because this method is an iterator, this check, the open and the query run only when
            // enumeration begins, not at the call.
            if (conn == null)
            {
                throw new ArgumentNullException("conn");
            }
            if (conn.State != ConnectionState.Open)
            {
                // The connection is opened here but never closed in this method.
                conn.Open();
            }
            using (IDbCommand command = conn.CreateCommand())
            {
                // Only channels with a positive polling period are returned, in ascending
                // CHANNEL_ID order; the column order matches the ordinal reads below.
                command.CommandText = "SELECT CHANNEL_ID, SOURCE_ID, SOURCE_CONFIG, POLLING_PERIOD, CHANNEL_NAME, " +
                    "MONITOR_PARAMETER_TYPE_ID " +
                    "FROM TELEMETRY_CHANNELS WHERE POLLING_PERIOD > 0 ORDER BY CHANNEL_ID";


                using (var reader = command.ExecuteReader())
                {
                    if (reader != null)
                    {
                        while (reader.Read())
                        {
                            // The integer codes in columns 1 and 5 are cast straight to the
                            // TelemetrySources and MonitorParameterTypes enum types.
                            T channel = new T
                            {
                                Id = reader.GetInt32(0),
                                Source = (TelemetrySources)reader.GetInt32(1),
                                SourceConfiguration = reader.GetString(2),
                                PollingPeriod = reader.GetInt32(3),
                                Name = reader.GetString(4),
                                MonitorParameterType = (MonitorParameterTypes)reader.GetInt32(5)
                            };
                            // Each channel is yielded as its row is read, so the reader and
                            // command stay open until enumeration finishes or the enumerator is
                            // disposed.
                            yield return channel;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Inserts one reading per call on the connection as given; this method does not open it.
        /// </summary>
        public static void LogTelemetryChannel(IDbConnection conn, long timestamp, int channelID, double channelValue,
            string extSource = null)
        {
            using (IDbCommand command = conn.CreateCommand())
            {
                // With no external source, the EXT_SOURCE column is left out of the insert, so the
                // row gets whatever the table supplies for it.
                if (extSource == null)
                {
                    command.CommandText = "INSERT INTO TELEMETRY_DATA (TIMESTAMP, CHANNEL_ID, CHANNEL_VALUE) VALUES (@timestamp,@channelID,@channelValue)";
                }
                else
                {
                    command.CommandText = "INSERT INTO TELEMETRY_DATA (TIMESTAMP, CHANNEL_ID, CHANNEL_VALUE, EXT_SOURCE) VALUES (@timestamp,@channelID,@channelValue, @extSource)";
                    command.AddNewParameter("extSource", extSource);
                }
                // The three shared values are added after the branch so both statements bind them
                // by the same names.
                command.AddNewParameter("timestamp", timestamp);
                command.AddNewParameter("channelID", channelID);
                command.AddNewParameter("channelValue", channelValue);
                
                command.ExecuteNonQuery();
            }
        }


        #endregion Telemetry
    }
}
