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
        /// <summary>
        /// All the arrays are indexed in parallel from 0 to noRecords - 1, so each must hold at
        /// least noRecords entries. Each row either closes older open segments and is inserted, or,
        /// if it is already stored, only has its missing end time filled in.
        /// </summary>
        public static void Insert_Segments(int noRecords, string[] fileName, bool[] loadRow, int[] segmentId, int[] meterPointId, int[] meterIndex, long[] timestamp, long?[] segmentEndTimestamp, int[] configId, string[] configKey, string[] blobDecoderSetKey)
        {
            using (var mtr = GetDataConnection(false))
            {
                using (IDbTransaction trans = mtr.BeginTransaction())
                {
                    using (IDbCommand cmd2 = mtr.CreateCommand())
                    {
                        try
                        {
                            cmd2.Transaction = trans;

                            // Rows are handled in array order. A later row can close a segment
                            // inserted by an earlier row in this same call, because both run in
                            // one transaction.
                            for (int i = 0; i < noRecords; i++)
                            {
                                if (loadRow[i])
                                {
                                    // If a segment that is newer than this one has been loaded, then then update the prev segment end timestamp
                                    try
                                    {
                                        // Any open segment (end timestamp NULL) on the same meter
                                        // that started before this one is closed at this segment's
                                        // start. For example, an open segment at 1000 and a new
                                        // one at 2000 leaves the first with SegmentEndTimestamp =
                                        // 2000.
                                        cmd2.CommandText = "UPDATE Segments SET SegmentEndTimestamp = ? WHERE MeterIndex = ? AND SegmentEndTimestamp IS NULL and Timestamp < ?";
                                        cmd2.Parameters.Clear();
                                        cmd2.AddNewParameter("SegmentEndTimestamp");
                                        cmd2.AddNewParameter("MeterIndex");
                                        cmd2.AddNewParameter("Timestamp");

                                        int n = 0;
                                        ((IDbDataParameter) cmd2.Parameters[n++]).Value = timestamp[i];
                                        ((IDbDataParameter) cmd2.Parameters[n++]).Value = meterIndex[i];
                                        ((IDbDataParameter) cmd2.Parameters[n++]).Value = timestamp[i];

                                        cmd2.ExecuteNonQuery();


                                    }
                                    catch (Exception e)
                                    {
                                        // A failure here is logged, and the row still goes on to
                                        // the existence check and the insert.
                                        _logger.Error(OspreyCommonLogs.MeterDbacc043, "Error updating segments older than the one in file {0}", e,
                                                      fileName[i]);
                                    }

                                    // Only intersert the segmnent in if hasn't already been loaded
                                    if (RecordExists(mtr, "Segments", "SegmentID", segmentId[i], timestamp[i]))
                                    {
                                        try
                                        {
                                            // The segment is already stored, so only an end
                                            // timestamp that is still NULL is filled in. An end
                                            // time that is already set is never overwritten by a
                                            // reload.
                                            cmd2.CommandText = "UPDATE Segments SET SegmentEndTimestamp = ? WHERE SegmentId = ? AND SegmentEndTimestamp IS NULL";
                                            cmd2.Parameters.Clear();
                                            cmd2.AddNewParameter("SegmentEndTimestamp");
                                            cmd2.AddNewParameter("SegmentId");

                                            int n = 0;
                                            ((IDbDataParameter) cmd2.Parameters[n++]).Value = segmentEndTimestamp[i];
                                            ((IDbDataParameter) cmd2.Parameters[n++]).Value = segmentId[i];
                        
                                            cmd2.ExecuteNonQuery();
                                        }
                                        catch (Exception e)
                                        {
                                            _logger.Error(OspreyCommonLogs.MeterDbacc044, "Error updating segment for file {0}", e, fileName[i]);
                                        }
                                        // Skips the insert for a segment that already exists, so
                                        // reloading a file does not add duplicates.
                                        continue;
                                    }
                                    try
                                    {
                                        cmd2.CommandText =
                                            "INSERT INTO Segments(SegmentID, MeterPointID, MeterIndex, Timestamp, SegmentEndTimestamp, ConfigID, ConfigKey, BlobDecoderSetKey) " +
                                            "VALUES (?, ?, ?, ?, ?, ?, ?, ?)";
                                        cmd2.Parameters.Clear();
                                        cmd2.AddNewParameter("SegmentID");
                                        cmd2.AddNewParameter("MeterPointID");
                                        cmd2.AddNewParameter("MeterIndex");
                                        cmd2.AddNewParameter("Timestamp");
                                        cmd2.AddNewParameter("SegmentEndTimestamp");
                                        cmd2.AddNewParameter("ConfigId");
                                        cmd2.AddNewParameter("ConfigKey");
                                        cmd2.AddNewParameter("BlobDecoderSetKey");

                                        int n = 0;
                                        ((IDbDataParameter) cmd2.Parameters[n++]).Value = segmentId[i];
                                        ((IDbDataParameter) cmd2.Parameters[n++]).Value = meterPointId[i];
                                        ((IDbDataParameter) cmd2.Parameters[n++]).Value = meterIndex[i];
                                        ((IDbDataParameter) cmd2.Parameters[n++]).Value = timestamp[i];
                                        ((IDbDataParameter) cmd2.Parameters[n++]).Value = segmentEndTimestamp[i];
                                        ((IDbDataParameter) cmd2.Parameters[n++]).Value = configId[i];
                                        ((IDbDataParameter) cmd2.Parameters[n++]).Value = configKey[i];
                                        ((IDbDataParameter) cmd2.Parameters[n++]).Value = blobDecoderSetKey[i];

                                        cmd2.ExecuteNonQuery();
                                    }
                                    catch (Exception e)
                                    {
                                        _logger.Error(OspreyCommonLogs.MeterDbacc045, "Error loading segment file {0}", e, fileName[i]);
                                    }
                                }
                            }
                            trans.Commit();
                        }
                        catch (Exception e)
                        {
                            // Only an error outside the per-row try blocks reaches here. It undoes
                            // every row written in this call, not just the failing one.
                            trans.Rollback();
                            throw e;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// The caller supplies the connection, but this method disposes it when it finishes, so the
        /// caller must not reuse it afterwards. Rows are loaded only when loadRow is set and
        /// trendPeriodFilter accepts the row's trend period.
        /// </summary>
        public static void Insert_Trends(int noRecords, string[] fileName, bool[] loadRow, int[] trendId, int[] meterPointId, int[] segmentId, int[] meterIndex, long[] timestamp, int[] trendPeriod, int[] hasMinMax, int[] hasCurrentData, byte[][] trendRms, byte[][] trendHarmonics, byte[][] trendRmsMin, byte[][] trendRmsMax, byte[][] trendHarmonicsMin, byte[][] trendHarmonicsMax, IDbConnection connection, Func<int,bool> trendPeriodFilter )
        {
            using (connection)
            {
                using (IDbTransaction trans = connection.BeginTransaction())
                {
                    using (IDbCommand cmd = connection.CreateCommand())
                    {
                        try
                        {
                            cmd.Transaction = trans;

                            cmd.CommandText = "INSERT INTO Trends(TrendID, MeterPointID, SegmentID, MeterIndex, Timestamp, TrendPeriod, HasMinMax, HasCurrentData, TrendRms, TrendHarmonics, TrendRmsMin, TrendRmsMax, TrendHarmonicsMin, TrendHarmonicsMax) " +
                                              "VALUES (?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?)";
                            // Parameters are added once and reused for every row. The placeholders
                            // are positional "?", so the order of these calls must match both the
                            // column list in the INSERT and the order the values are assigned
                            // below.
                            cmd.AddNewParameter("TrendID");
                            cmd.AddNewParameter("MeterPointID");
                            cmd.AddNewParameter("SegmentID");
                            cmd.AddNewParameter("MeterIndex");
                            cmd.AddNewParameter("Timestamp");
                            cmd.AddNewParameter("TrendPeriod");
                            cmd.AddNewParameter("HasMinMax");
                            cmd.AddNewParameter("HasCurrentData");
                            cmd.AddNewParameter("TrendRms");
                            cmd.AddNewParameter("TrendHarmonics");
                            cmd.AddNewParameter("TrendRmsMin");
                            cmd.AddNewParameter("TrendRmsMax");
                            cmd.AddNewParameter("TrendHarmonicsMin");
                            cmd.AddNewParameter("TrendHarmonicsMax");

                            for (int i = 0; i < noRecords; i++)
                            {
                                // A row that is not loaded is skipped silently. The parameters
                                // still hold the previous row's values, but they are overwritten
                                // before the next execute.
                                if (loadRow[i] && trendPeriodFilter(trendPeriod[i]))
                                {
                                    // n restarts at 0 for each row, so the values line up with the
                                    // parameters added above.
                                    int n = 0;
                                    try
                                    {
                                        ((IDbDataParameter) cmd.Parameters[n++]).Value = trendId[i];
                                        ((IDbDataParameter) cmd.Parameters[n++]).Value = meterPointId[i];
                                        ((IDbDataParameter) cmd.Parameters[n++]).Value = segmentId[i];
                                        ((IDbDataParameter) cmd.Parameters[n++]).Value = meterIndex[i];
                                        ((IDbDataParameter) cmd.Parameters[n++]).Value = timestamp[i];
                                        ((IDbDataParameter) cmd.Parameters[n++]).Value = trendPeriod[i];
                                        ((IDbDataParameter) cmd.Parameters[n++]).Value = hasMinMax[i];
                                        ((IDbDataParameter) cmd.Parameters[n++]).Value = hasCurrentData[i];
                                        ((IDbDataParameter) cmd.Parameters[n++]).Value = trendRms[i].Length == 0 ? null : trendRms[i];
                                        ((IDbDataParameter) cmd.Parameters[n++]).Value = trendHarmonics[i].Length == 0 ? null : trendHarmonics[i];
                                        ((IDbDataParameter) cmd.Parameters[n++]).Value = trendRmsMin[i].Length == 0 ? null : trendRmsMin[i];
                                        ((IDbDataParameter) cmd.Parameters[n++]).Value = trendRmsMax[i].Length == 0 ? null : trendRmsMax[i];
                                        ((IDbDataParameter) cmd.Parameters[n++]).Value = trendHarmonicsMin[i].Length == 0 ? null : trendHarmonicsMin[i];
                                        ((IDbDataParameter) cmd.Parameters[n++]).Value = trendHarmonicsMax[i].Length == 0 ? null : trendHarmonicsMax[i];

                                        cmd.ExecuteNonQuery();
                                    }
                                    catch (Exception e)
                                    {
                                        // A primary key clash where the same TrendID and timestamp
                                        // are already stored is treated as a duplicate load and
                                        // skipped without logging. Any other failure is logged,
                                        // and the loop carries on with the next row.
                                        if (IsPkViolation(e) && RecordExists(connection, "Trends", "TrendID", trendId[i], timestamp[i]))
                                        {
                                            continue;
                                        }
                                        _logger.Error(OspreyCommonLogs.MeterDbacc046, "Error loading trend file {0}", e, fileName[i]);
                                    }
                                }
                            }
                            // Rows that failed individually were only logged, so this commit keeps
                            // every row that did insert.
                            trans.Commit();
                        }
                        catch (Exception e)
                        {
                            Console.WriteLine(e);
                            trans.Rollback();
                            throw e;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Follows the same pattern as Insert_Trends, but opens its own data connection and has no
        /// trend period filter.
        /// </summary>
        public static void Insert_FreqBands(int noRecords, string[] fileName, bool[] loadRow, int[] freqBandId, int[] meterPointId, int[] segmentId, int[] meterIndex, long[] timestamp, int[] trendPeriod, int[] hasMinMax, int[] hasCurrentData, byte[][] freqBands, byte[][] freqBandsMinMax)
        {
            using (var mtr = GetDataConnection(false))
            {
                using (IDbTransaction trans = mtr.BeginTransaction())
                {
                    using (IDbCommand cmd = mtr.CreateCommand())
                    {
                        try
                        {
                            cmd.Transaction = trans;

                            cmd.CommandText = 
                                "INSERT INTO FreqBands(FreqBandID, MeterPointID, SegmentID, MeterIndex, Timestamp, TrendPeriod, HasMinMax, HasCurrentData, FreqBand, FreqBandMinMax) " +
                                "VALUES (?, ?, ?, ?, ?, ?, ?, ?, ?, ?)";

                            cmd.AddNewParameter("FreqBandID");
                            cmd.AddNewParameter("MeterPointID");
                            cmd.AddNewParameter("SegmentID");
                            cmd.AddNewParameter("MeterIndex");
                            cmd.AddNewParameter("Timestamp");
                            cmd.AddNewParameter("TrendPeriod");
                            cmd.AddNewParameter("HasMinMax");
                            cmd.AddNewParameter("HasCurrentData");
                            cmd.AddNewParameter("FreqBand");
                            cmd.AddNewParameter("FreqBandMinMax");

                            for (int i = 0; i < noRecords; i++)
                            {
                                if (loadRow[i])
                                {
                                    int n = 0;

                                    try
                                    {
                                        ((IDbDataParameter) cmd.Parameters[n++]).Value = freqBandId[i];
                                        ((IDbDataParameter) cmd.Parameters[n++]).Value = meterPointId[i];
                                        ((IDbDataParameter) cmd.Parameters[n++]).Value = segmentId[i];
                                        ((IDbDataParameter) cmd.Parameters[n++]).Value = meterIndex[i];
                                        ((IDbDataParameter) cmd.Parameters[n++]).Value = timestamp[i];
                                        ((IDbDataParameter) cmd.Parameters[n++]).Value = trendPeriod[i];
                                        ((IDbDataParameter) cmd.Parameters[n++]).Value = hasMinMax[i];
                                        ((IDbDataParameter) cmd.Parameters[n++]).Value = hasCurrentData[i];
                                        ((IDbDataParameter) cmd.Parameters[n++]).Value = freqBands[i].Length == 0 ? null : freqBands[i];
                                        ((IDbDataParameter) cmd.Parameters[n++]).Value = freqBandsMinMax[i].Length == 0 ? null : freqBandsMinMax[i];

                                        cmd.ExecuteNonQuery();
                                    }
                                    catch (Exception e)
                                    {
                                        // Same duplicate rule as for trends: a key clash with a
                                        // row already stored under this FreqBandID and timestamp
                                        // is skipped quietly.
                                        if (IsPkViolation(e) && RecordExists(mtr, "FreqBands", "FreqBandID", freqBandId[i], timestamp[i]))
                                        {
                                            continue;
                                        }
                                        // This shares the log identifier with the trend load
                                        // error.
                                        _logger.Error(OspreyCommonLogs.MeterDbacc046, "Error loading FreqBand file {0}", e, fileName[i]);
                                    }
                                }
                            }
                            trans.Commit();
                        }
                        catch (Exception e)
                        {
                            Console.WriteLine(e);
                            trans.Rollback();
                            throw e;
                        }
                    }
                }
            }
        }
        public static void Insert_SmallSignals(int noRecords, string[] fileName, bool[] loadRow, int[] smallSignalId, int[] meterPointId, int[] segmentId, int[] meterIndex, long[] timestamp, int[] hasCurrentData, byte[][] vMag, byte[][] vAng, byte[][] iMag, byte[][] iAng, byte[][] vMagHD, byte[][] vAngHD, byte[][] iMagHD, byte[][] iAngHD, byte[][] hdStartFreq)
        {
            using (var mtr = GetDataConnection(false))
            {
                using (IDbTransaction trans = mtr.BeginTransaction())
                {
                    using (IDbCommand cmd = mtr.CreateCommand())
                    {
                        try
                        {
                            cmd.Transaction = trans;

                            // PrepareInsertCommand sets up one parameter per listed column. The
                            // assignments below must follow this exact column order.
                            PrepareInsertCommand("SmallSignals", cmd, "SmallSignalID", "MeterPointID", "SegmentID", "MeterIndex", "Timestamp",
                                "HasCurrentData", "VMag", "VAng", "IMag", "IAng", 
                                "VMagHD", "VAngHD", "IMagHD", "IAngHD", "HdStartFreq");
                            
                            for (int i = 0; i < noRecords; i++)
                            {
                                if (loadRow[i])
                                {
                                    var n = 0;

                                    try
                                    {
                                        ((IDbDataParameter)cmd.Parameters[n++]).Value = smallSignalId[i];
                                        ((IDbDataParameter)cmd.Parameters[n++]).Value = meterPointId[i];
                                        ((IDbDataParameter)cmd.Parameters[n++]).Value = segmentId[i];
                                        ((IDbDataParameter)cmd.Parameters[n++]).Value = meterIndex[i];
                                        ((IDbDataParameter)cmd.Parameters[n++]).Value = timestamp[i];
                                        ((IDbDataParameter)cmd.Parameters[n++]).Value = hasCurrentData[i];
                                        ((IDbDataParameter)cmd.Parameters[n++]).Value = (vMag[i].Length == 0) ? (object)DBNull.Value : vMag[i]; 
                                        ((IDbDataParameter)cmd.Parameters[n++]).Value = (vAng[i].Length == 0) ? (object)DBNull.Value : vAng[i]; 
                                        ((IDbDataParameter)cmd.Parameters[n++]).Value = (iMag[i].Length == 0) ? (object)DBNull.Value : iMag[i]; 
                                        ((IDbDataParameter)cmd.Parameters[n++]).Value = (iAng[i].Length == 0) ? (object)DBNull.Value : iAng[i]; 
                                        ((IDbDataParameter)cmd.Parameters[n++]).Value = (vMagHD[i].Length == 0) ? (object)DBNull.Value : vMagHD[i]; 
                                        ((IDbDataParameter)cmd.Parameters[n++]).Value = (vAngHD[i].Length == 0) ? (object)DBNull.Value : vAngHD[i]; 
                                        ((IDbDataParameter)cmd.Parameters[n++]).Value = (iMagHD[i].Length == 0) ? (object)DBNull.Value : iMagHD[i]; 
                                        ((IDbDataParameter)cmd.Parameters[n++]).Value = (iAngHD[i].Length == 0) ? (object)DBNull.Value : iAngHD[i]; 
                                        ((IDbDataParameter)cmd.Parameters[n++]).Value = (hdStartFreq[i].Length == 0) ? (object)DBNull.Value : hdStartFreq[i]; 
                                        
                                        cmd.ExecuteNonQuery();
                                    }
                                    catch (Exception ex)
                                    {
                                        // An existing row with the same SmallSignalID and
                                        // timestamp means the file was already loaded, so it is
                                        // skipped without logging.
                                        if (IsPkViolation(ex) && RecordExists(mtr, "SmallSignals", "SmallSignalID", smallSignalId[i], timestamp[i]))
                                        {
                                            continue;
                                        }
                                        _logger.Error(OspreyCommonLogs.MeterDbacc121, "Error loading SmallSignal file {0}", ex, fileName[i]);
                                    }
                                }
                            }
                            trans.Commit();
                        }
                        catch (Exception ex)
                        {
                            Console.WriteLine(ex);
                            trans.Rollback();
                            // A bare throw rethrows with the original stack after the rollback.
                            throw;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Same load pattern as small signals. The JSON text is stored as NULL when it is empty.
        /// </summary>
        public static void Insert_UserDefined(int noRecords, string[] fileName, bool[] loadRow, int[] userDefinedId, int[] meterPointId, int[] segmentId, int[] meterIndex,
            long[] timestamp, int[] hasCurrentData, int[] userDefinedTypeId, string[] userDefinedJson)
        {
            using (var mtr = GetDataConnection(false))
            {
                using (IDbTransaction trans = mtr.BeginTransaction())
                {
                    using (IDbCommand cmd = mtr.CreateCommand())
                    {
                        try
                        {
                            cmd.Transaction = trans;

                            PrepareInsertCommand("UserDefined", cmd, "UserDefinedID", "MeterPointID", "SegmentID", "MeterIndex", "Timestamp",
                                "HasCurrentData", "UserDefinedTypeId", "UserDefinedJson");

                            for (int i = 0; i < noRecords; i++)
                            {
                                if (loadRow[i])
                                {
                                    var n = 0;

                                    try
                                    {
                                        ((IDbDataParameter) cmd.Parameters[n++]).Value = userDefinedId[i];
                                        ((IDbDataParameter) cmd.Parameters[n++]).Value = meterPointId[i];
                                        ((IDbDataParameter) cmd.Parameters[n++]).Value = segmentId[i];
                                        ((IDbDataParameter) cmd.Parameters[n++]).Value = meterIndex[i];
                                        ((IDbDataParameter) cmd.Parameters[n++]).Value = timestamp[i];
                                        ((IDbDataParameter) cmd.Parameters[n++]).Value = hasCurrentData[i];
                                        ((IDbDataParameter) cmd.Parameters[n++]).Value = userDefinedTypeId[i];
                                        ((IDbDataParameter) cmd.Parameters[n++]).Value = (userDefinedJson[i].Length == 0) ? (object) DBNull.Value : userDefinedJson[i];

                                        cmd.ExecuteNonQuery();
                                    }
                                    catch (Exception ex)
                                    {
                                        if (IsPkViolation(ex) && RecordExists(mtr, "UserDefined", "UserDefinedID", userDefinedId[i], timestamp[i]))
                                        {
                                            continue;
                                        }
                                        _logger.Error(OspreyCommonLogs.MeterDbacc120, "Error loading UserDefined file {0}", ex, fileName[i]);
                                    }
                                }
                            }
                            trans.Commit();
                        }
                        catch (Exception ex)
                        {
                            Console.WriteLine(ex);
                            trans.Rollback();
                            throw;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Moves all meter data from meterPointNameMerge into meterPointNameKeep. It refuses the
        /// merge if both points hold trend rows at the same timestamp and trend period.
        /// </summary>
        public static void MergeMeterPointMeterData(string meterPointNameKeep, string meterPointNameMerge)
        {
            int keepId = GetMeterPointId(meterPointNameKeep);
            int mergeId = GetMeterPointId(meterPointNameMerge);

            _logger.DebugEnglish($"Merging Meter Point {meterPointNameMerge} (id={mergeId}" +
                                $" into Meter Point {meterPointNameKeep} (id={keepId})...");

            _logger.DebugEnglish($"Validating no date overlap exists in the meter data...");

            using (var connection = GetDataConnection(false))
            {
                // The query reads the trends table on every pass, whatever the value of table is.
                foreach (var table in DataStoreMergeTables)
                {
                    using (IDbCommand cmd = connection.CreateCommand())
                    {
                        
                        // The inner query finds each (timestamp, trendperiod) pair that appears
                        // more than once across the two points, meaning both points have data
                        // there. The outer MIN/MAX gives the span of those clashes, for example
                        // clashes at 1000 and 5000 give 1000 to 5000.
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
                            // An aggregate with no GROUP BY always returns exactly one row, so
                            // this Read always succeeds. When there is no clash, MIN and MAX are
                            // both NULL.
                            reader.Read();

                            // A non-NULL minimum means at least one clash exists.
                            if (!reader.IsDBNull(0))
                            {
                                DateTime start = DuoData.ConvertTimestamp(reader.GetInt64(0));
                                var end = DuoData.ConvertTimestamp(reader.GetInt64(1));

                                var errMsg = $"The meter points cannot be merged as their data overlap from {start} (UTC) to {end} (UTC). " +
                                             "First delete the data before merging.";
                                _logger.DebugEnglish(errMsg);
                                // Throwing here stops the merge before anything is written.
                                throw new Exception(errMsg);
                            }
                        }
                    }
                }
            }

            // Only runs once the check has found no clashes.
            MergeMeterPointMeterData(keepId, mergeId);
        }

        /// <summary>
        /// id2's rows are reassigned to id1 in the data store first, and then in the meta store.
        /// These are two separate transactions on two connections. If the meta step fails, the data
        /// step stays committed.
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
                                cmd.Transaction = transaction;

                                foreach (var table in DataStoreMergeTables)
                                {
                                    // The table names come from DataStoreMergeTables, and the ids
                                    // are ints, so both are placed directly into the SQL text.
                                    cmd.CommandText = $"Update {table} Set MeterPointID = {id1} Where MeterPointId = {id2}";
                                    _logger.DebugEnglish($"Merging table {table} in Data using SQL: {cmd.CommandText}");

                                    cmd.ExecuteNonQuery();
                                }
                            }

                            // Every table in the data store is reassigned in one transaction, so a
                            // failure leaves none of them changed.
                            transaction.Commit();
                        }
                        catch (Exception e)
                        {
                            transaction.Rollback();
                            throw e;
                        }
                    }
                }

                using (var connection = GetMetaConnection())
                {
                    using (IDbTransaction transaction = connection.BeginTransaction())
                    {
                        try
                        {
                            using (IDbCommand cmd = connection.CreateCommand())
                            {
                                cmd.Transaction = transaction;

                                // Besides the MeterPointID column, the stored meterconfig text is
                                // rewritten. For example, with id2 = 7 and id1 = 3, the text
                                // "MeterPointID = 7" becomes "MeterPointID = 3". Only that exact
                                // spacing is matched.
                                cmd.CommandText =
                                    $"Update Configurations Set MeterPointID = {id1}, meterconfig = REPLACE(meterconfig, 'MeterPointID = {id2}', 'MeterPointID = {id1}') Where MeterPointID = {id2}";
                                _logger.DebugEnglish($"Merging table Configurations in Meta using SQL: {cmd.CommandText}");

                                cmd.ExecuteNonQuery();

                                // The merged meter point row is removed after its configurations
                                // have been moved, all in the same transaction.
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
            // The connection from GetTelemetryConnection is not disposed by either overload.
            return LoadTelemetryChannels<T>(GetTelemetryConnection());
        }

        /// <summary>
        /// Loads the telemetry channels.
        /// </summary>
        /// <param name="conn">The connection.</param>
        /// <returns>The telemetry channels.</returns>
        public static IEnumerable<T> LoadTelemetryChannels<T>(IDbConnection conn) where T : TelemetryChannel, new()
        {
            // This is an iterator, so the null check, the Open call and the query run only when
            // enumeration starts, not at the call.
            if (conn == null)
            {
                throw new ArgumentNullException("conn");
            }
            if (conn.State != ConnectionState.Open)
            {
                // A closed connection is opened here and left open after enumeration.
                conn.Open();
            }
            using (IDbCommand command = conn.CreateCommand())
            {
                // Only channels with a positive polling period are returned, in ascending
                // CHANNEL_ID order.
                command.CommandText = "SELECT CHANNEL_ID, SOURCE_ID, SOURCE_CONFIG, POLLING_PERIOD, CHANNEL_NAME, " +
                    "MONITOR_PARAMETER_TYPE_ID " +
                    "FROM TELEMETRY_CHANNELS WHERE POLLING_PERIOD > 0 ORDER BY CHANNEL_ID";


                using (var reader = command.ExecuteReader())
                {
                    if (reader != null)
                    {
                        while (reader.Read())
                        {
                            // SOURCE_CONFIG and CHANNEL_NAME are read with GetString, so a NULL in
                            // either column raises an error while enumerating. The integer columns
                            // are cast straight to the enums without range checks.
                            T channel = new T
                            {
                                Id = reader.GetInt32(0),
                                Source = (TelemetrySources)reader.GetInt32(1),
                                SourceConfiguration = reader.GetString(2),
                                PollingPeriod = reader.GetInt32(3),
                                Name = reader.GetString(4),
                                MonitorParameterType = (MonitorParameterTypes)reader.GetInt32(5)
                            };
                            // The reader and command stay open until enumeration finishes or the
                            // enumerator is disposed.
                            yield return channel;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Writes one reading with no transaction of its own. EXT_SOURCE is left out of the insert
        /// when extSource is null.
        /// </summary>
        public static void LogTelemetryChannel(IDbConnection conn, long timestamp, int channelID, double channelValue,
            string extSource = null)
        {
            using (IDbCommand command = conn.CreateCommand())
            {
                if (extSource == null)
                {
                    command.CommandText = "INSERT INTO TELEMETRY_DATA (TIMESTAMP, CHANNEL_ID, CHANNEL_VALUE) VALUES (@timestamp,@channelID,@channelValue)";
                }
                else
                {
                    command.CommandText = "INSERT INTO TELEMETRY_DATA (TIMESTAMP, CHANNEL_ID, CHANNEL_VALUE, EXT_SOURCE) VALUES (@timestamp,@channelID,@channelValue, @extSource)";
                    // Named parameters are used here, so the order in which they are added does
                    // not have to match the SQL.
                    command.AddNewParameter("extSource", extSource);
                }
                command.AddNewParameter("timestamp", timestamp);
                command.AddNewParameter("channelID", channelID);
                command.AddNewParameter("channelValue", channelValue);
                
                command.ExecuteNonQuery();
            }
        }


        #endregion Telemetry
    }
}
