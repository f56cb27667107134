/*
 * Loads per-record values, passed as parallel arrays that share one index, into segment, trend,
 * frequency-band, small-signal, user-defined and system-log tables, and records single diagnostic
 * log events. Each loader opens a connection, starts one transaction and skips rows whose loadRow
 * flag is false. It fills positional command parameters in the order of the column list and
 * commits once after the loop. A failure on one row is caught and logged so the batch carries on,
 * while a failure outside the row loop rolls the transaction back and rethrows. LogSysEvent writes
 * one event either straight to the log database, when MemoryDbLogConnection is set, or as a binary
 * .dat file under the storer data path.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Threading;
using Osprey.Common;
using Osprey.Common.DataContracts;
using Osprey.Common.DataContracts.DataTables;
using Osprey.Common.DataContracts.Extensions;
using Constants = Osprey.Common.Constants;

namespace MeterDbAccess
{
    public static partial class DbAccess
    {
        #region Segments

        /// <summary>
        /// For each loaded row, first closes any open segments of the same meter that started
        /// earlier, then closes the row's own segment if it already exists, or inserts it
        /// otherwise. Every array must hold at least noRecords entries.
        /// </summary>
        public static void Insert_Segments(int noRecords, string[] fileName, bool[] loadRow, int[] segmentId, int[] meterPointId, int[] meterIndex, long[] timestamp, long?[] segmentEndTimestamp, int[] configId, string[] configKey, string [] blobDecoderSetKey)
        {
            // All row statements share this one transaction, so the rows only become visible
            // together at the final commit.
            using (var conn = GetDataConnection(false))
            using (var tr = conn.BeginTransaction())
            using (var cmd = conn.CreateCommand())
            {
                try
                {
                    // Binding the command to the transaction puts every statement run in the loop
                    // inside it.
                    cmd.Transaction = tr;

                    for (var i = 0; i < noRecords; ++i)
                    {
                        // A row flagged false runs no statement at all, not even the update of
                        // older segments.
                        if (false == loadRow[i]) continue;

                        try
                        {
                            //end any segments still running for this meter...state may have been lost...
                            cmd.CommandText = "UPDATE Segments SET SegmentEndTimestamp = @SegmentEndTimestamp WHERE MeterIndex = @MeterIndex AND SegmentEndTimestamp IS NULL and Timestamp < @Timestamp";
                            // Example: meter 7 has an open segment that started at 100 and this
                            // row starts at 200, so that segment gets SegmentEndTimestamp 200. The
                            // strict Timestamp < @Timestamp test leaves a segment with the same
                            // start, including this row's own, untouched.
                            cmd.Parameters.Clear();
                            cmd.AddNewParameter("SegmentEndTimestamp", timestamp[i]);
                            cmd.AddNewParameter("MeterIndex", meterIndex[i]);
                            cmd.AddNewParameter("Timestamp", timestamp[i]);
                            cmd.ExecuteNonQuery();
                        }
                        catch (Exception ex)
                        {
                            // A failed close of older segments is only logged, and the row still
                            // goes on to the existence check and insert.
                            Logger.Error(OspreyCommonLogs.ErrorUpdatingSegments, "Error updating segments older than the one in file {0}", ex, fileName[i]);
                        }

                        // If the segment is already stored, only its end timestamp is updated, so
                        // reloading the same row never inserts it twice.
                        if (RecordExists(conn, "Segments", "SegmentID", segmentId[i], timestamp[i]))
                        {
                            try
                            {
                                // The IS NULL test means a segment that already has an end keeps
                                // it, and only a still-open segment takes this row's end value.
                                cmd.CommandText = "UPDATE Segments SET SegmentEndTimestamp = @SegmentEndTimestamp WHERE SegmentId = @SegmentId AND SegmentEndTimestamp IS NULL";
                                cmd.Parameters.Clear();
                                cmd.AddNewParameter("SegmentEndTimestamp", segmentEndTimestamp[i]);
                                cmd.AddNewParameter("SegmentId", segmentId[i]);
                                cmd.ExecuteNonQuery();
                                // Skips the insert below, because the segment is already in the
                                // table.
                                continue;
                            }
                            catch (Exception ex)
                            {
                                Logger.Error(OspreyCommonLogs.ErrorUpdatingSegment, "Error updating segment for file {0}", ex, fileName[i]);
                                // The insert is skipped even when the update fails, since the row
                                // is known to exist.
                                continue;
                            }
                        }

                        try
                        {
                            // The updates above replaced CommandText and added their own
                            // parameters, so the insert command is rebuilt from scratch for every
                            // row instead of once before the loop.
                            cmd.Parameters.Clear();
                            PrepareInsertCommand("Segments", cmd, "SegmentID", "MeterPointID", "MeterIndex", "Timestamp", "SegmentEndTimestamp", "ConfigID", "ConfigKey", "BlobDecoderSetKey");

                            var param = 0;
                            ((IDataParameter)cmd.Parameters[param++]).Value = segmentId[i];
                            ((IDataParameter)cmd.Parameters[param++]).Value = meterPointId[i];
                            ((IDataParameter)cmd.Parameters[param++]).Value = meterIndex[i];
                            ((IDataParameter)cmd.Parameters[param++]).Value = timestamp[i];
                            ((IDataParameter)cmd.Parameters[param++]).Value = (object)segmentEndTimestamp[i] ?? DBNull.Value;
                            ((IDataParameter)cmd.Parameters[param++]).Value = configId[i];
                            ((IDataParameter)cmd.Parameters[param++]).Value = configKey[i];
                            ((IDataParameter)cmd.Parameters[param++]).Value = blobDecoderSetKey[i];

                            cmd.ExecuteNonQuery();
                        }
                        catch (Exception ex)
                        {
                            // An insert failure is logged against the row's file and the loop
                            // moves on, so one bad row does not stop the batch.
                            Logger.Error(OspreyCommonLogs.ErrorLoadingSegment, "Error loading segment file {0}", ex, fileName[i]);
                        }
                    }
                    // Row errors are caught inside the loop, so the commit keeps every statement
                    // that succeeded.
                    tr.Commit();
                }
                catch
                {
                    // Reached when the transaction, the command or the commit itself fails; the
                    // whole batch is rolled back and the error is passed to the caller.
                    tr.Rollback();
                    throw;
                }
            }
        }

        #endregion

        #region Trends

        /// <summary>
        /// Inserts trend rows over a connection the caller supplies, and the `using` disposes that
        /// connection when the method ends. Rows whose period fails trendPeriodFilter are skipped.
        /// The index of every row whose insert throws is added to recordsNotLoaded when that set is
        /// given.
        /// </summary>
        public static void Insert_Trends(int noRecords, string[] fileName, bool[] loadRow, int[] trendId, int[] meterPointId, int[] segmentId, int[] meterIndex, long[] timestamp, int[] trendPeriod, int[] hasMinMax, int[] hasCurrentData, byte[][] trendRms, byte[][] trendHarmonics, byte[][] trendRmsMin, byte[][] trendRmsMax, byte[][] trendHarmonicsMin, byte[][] trendHarmonicsMax, IDbConnection connection, Func<int, bool> trendPeriodFilter, HashSet<int> recordsNotLoaded)
        {
            // Ownership of the connection passes to this method, so the caller must not use it
            // after the call returns.
            using (connection)
            using (var tr = connection.BeginTransaction())
            using (var cmd = connection.CreateCommand())
            {
                try
                {
                    cmd.Transaction = tr;

                    // The insert is prepared once before the loop; each row only overwrites the
                    // parameter values, which are set by position and so must follow this column
                    // order.
                    PrepareInsertCommand("Trends", cmd, "TrendID", "MeterPointID", "SegmentID", "MeterIndex", "Timestamp", "TrendPeriod", "HasMinMax", "HasCurrentData", "TrendRms", "TrendHarmonics", "TrendRmsMin", "TrendRmsMax", "TrendHarmonicsMin", "TrendHarmonicsMax");

                    for (var i = 0; i < noRecords; ++i)
                    {
                        if (false == loadRow[i]) continue;

                        // Example: a filter of p => p == 600 loads only rows whose trend period is
                        // 600 and skips all others without recording them as not loaded.
                        if (false == trendPeriodFilter(trendPeriod[i]))
                        {
                            continue;
                        }

                        var param = 0;

                        // An empty byte array is stored as NULL. A null array throws here and is
                        // handled like any other row failure in the catch below.
                        try
                        {
                            ((IDataParameter)cmd.Parameters[param++]).Value = trendId[i];
                            ((IDataParameter)cmd.Parameters[param++]).Value = meterPointId[i];
                            ((IDataParameter)cmd.Parameters[param++]).Value = segmentId[i];
                            ((IDataParameter)cmd.Parameters[param++]).Value = meterIndex[i];
                            ((IDataParameter)cmd.Parameters[param++]).Value = timestamp[i];
                            ((IDataParameter)cmd.Parameters[param++]).Value = trendPeriod[i];
                            ((IDataParameter)cmd.Parameters[param++]).Value = hasMinMax[i];
                            ((IDataParameter)cmd.Parameters[param++]).Value = hasCurrentData[i];
                            ((IDataParameter)cmd.Parameters[param++]).Value = trendRms[i].Length > 0 ? trendRms[i] : DBNull.Value;
                            ((IDataParameter)cmd.Parameters[param++]).Value = trendHarmonics[i].Length > 0 ? trendHarmonics[i] : DBNull.Value;
                            ((IDataParameter)cmd.Parameters[param++]).Value = trendRmsMin[i].Length > 0 ? trendRmsMin[i] : DBNull.Value;
                            ((IDataParameter)cmd.Parameters[param++]).Value = trendRmsMax[i].Length > 0 ? trendRmsMax[i] : DBNull.Value;
                            ((IDataParameter)cmd.Parameters[param++]).Value = trendHarmonicsMin[i].Length > 0 ? trendHarmonicsMin[i] : DBNull.Value;
                            ((IDataParameter)cmd.Parameters[param++]).Value = trendHarmonicsMax[i].Length > 0 ? trendHarmonicsMax[i] : DBNull.Value;

                            cmd.ExecuteNonQuery();
                        }
                        catch (Exception ex)
                        {
                            // The index is recorded before the duplicate check, so a row that
                            // already exists is also reported as not loaded by this call.
                            recordsNotLoaded?.Add(i);

                            // A key violation on a row that RecordExists finds by ID and timestamp
                            // counts as already loaded, and it is not logged.
                            if (IsPkViolation(ex) && RecordExists(connection, "Trends", "TrendID", trendId[i], timestamp[i]))
                            {
                                continue;
                            }
                            // Any other failure is logged with the row's file name, and the loop
                            // continues with the next row.
                            Logger.Error(OspreyCommonLogs.ErrorLoadingTrend, "Error loading trend file {0}", ex, fileName[i]);
                        }
                    }
                    tr.Commit();
                }
                catch (Exception ex)
                {
                    // Errors outside the row loop, including a failed commit, are printed, then
                    // the batch is rolled back and the error rethrown.
                    Console.WriteLine(ex);
                    tr.Rollback();
                    throw;
                }
            }
        }

        #endregion

        #region FreqBands

        /// <summary>
        /// Inserts frequency-band rows with the same flow as the trend loader, but on its own data
        /// connection and with no period filter or report of rows not loaded.
        /// </summary>
        public static void Insert_FreqBands(int noRecords, string[] fileName, bool[] loadRow, int[] freqBandId, int[] meterPointId, int[] segmentId, int[] meterIndex, long[] timestamp, int[] trendPeriod, int[] hasMinMax, int[] hasCurrentData, byte[][] freqBands, byte[][] freqBandsMinMax)
        {
            using (var conn = GetDataConnection(false))
            using (var tr = conn.BeginTransaction())
            using (var cmd = conn.CreateCommand())
            {
                try
                {
                    cmd.Transaction = tr;

                    // Ten columns are prepared once, and the positional parameter assignments
                    // below must keep this order.
                    PrepareInsertCommand("FreqBands", cmd, "FreqBandID", "MeterPointID", "SegmentID", "MeterIndex", "Timestamp", "TrendPeriod", "HasMinMax", "HasCurrentData", "FreqBand", "FreqBandMinMax");

                    for (var i = 0; i < noRecords; ++i)
                    {
                        if (false == loadRow[i]) continue;

                        var param = 0;
                        // An empty FreqBand or FreqBandMinMax array is stored as NULL, while a
                        // null array throws and is caught as a row failure.
                        try
                        {
                            ((IDataParameter)cmd.Parameters[param++]).Value = freqBandId[i];
                            ((IDataParameter)cmd.Parameters[param++]).Value = meterPointId[i];
                            ((IDataParameter)cmd.Parameters[param++]).Value = segmentId[i];
                            ((IDataParameter)cmd.Parameters[param++]).Value = meterIndex[i];
                            ((IDataParameter)cmd.Parameters[param++]).Value = timestamp[i];
                            ((IDataParameter)cmd.Parameters[param++]).Value = trendPeriod[i];
                            ((IDataParameter)cmd.Parameters[param++]).Value = hasMinMax[i];
                            ((IDataParameter)cmd.Parameters[param++]).Value = hasCurrentData[i];
                            ((IDataParameter)cmd.Parameters[param++]).Value = freqBands[i].Length > 0 ? freqBands[i] : DBNull.Value;
                            ((IDataParameter)cmd.Parameters[param++]).Value = freqBandsMinMax[i].Length > 0 ? freqBandsMinMax[i] : DBNull.Value;

                            cmd.ExecuteNonQuery();
                        }
                        catch (Exception ex)
                        {
                            // A duplicate key on a row that is already stored is skipped silently,
                            // which lets a batch be reloaded after a partial run.
                            if (IsPkViolation(ex) && RecordExists(conn, "FreqBands", "FreqBandID", freqBandId[i], timestamp[i]))
                            {
                                continue;
                            }
                            // Logged under the same log code that the trend loader uses, with its
                            // own message text.
                            Logger.Error(OspreyCommonLogs.ErrorLoadingTrend, "Error loading FreqBand file {0}", ex, fileName[i]);
                        }
                    }
                    // Commits every row that did not throw.
                    tr.Commit();
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex);
                    tr.Rollback();
                    throw;
                }
            }
        }

        #endregion

        #region SmallSignals

        /// <summary>
        /// Inserts small-signal rows with the same per-row pattern as the frequency-band loader,
        /// covering voltage and current magnitude and angle arrays and their HD variants.
        /// </summary>
        public static void Insert_SmallSignals(int noRecords, string[] fileName, bool[] loadRow, int[] smallSignalId, int[] meterPointId, int[] segmentId, int[] meterIndex, long[] timestamp, int[] hasCurrentData, byte[][] vMag, byte[][] vAng, byte[][] iMag, byte[][] iAng, byte[][] vMagHD, byte[][] vAngHD, byte[][] iMagHD, byte[][] iAngHD, byte[][] hdStartFreq)
        {
            using (var conn = GetDataConnection(false))
            using (var tr = conn.BeginTransaction())
            using (var cmd = conn.CreateCommand())
            {
                try
                {
                    cmd.Transaction = tr;

                    // Fifteen columns are prepared once; the parameter assignments in the loop
                    // rely on this exact order.
                    PrepareInsertCommand("SmallSignals", cmd, "SmallSignalID", "MeterPointID", "SegmentID", "MeterIndex", "Timestamp", "HasCurrentData", "VMag", "VAng", "IMag", "IAng", "VMagHD", "VAngHD", "IMagHD", "IAngHD", "HdStartFreq");

                    for (var i = 0; i < noRecords; ++i)
                    {
                        if (false == loadRow[i]) continue;

                        var param = 0;
                        // Each of the nine byte-array columns is stored as NULL when its array is
                        // empty.
                        try
                        {
                            ((IDataParameter)cmd.Parameters[param++]).Value = smallSignalId[i];
                            ((IDataParameter)cmd.Parameters[param++]).Value = meterPointId[i];
                            ((IDataParameter)cmd.Parameters[param++]).Value = segmentId[i];
                            ((IDataParameter)cmd.Parameters[param++]).Value = meterIndex[i];
                            ((IDataParameter)cmd.Parameters[param++]).Value = timestamp[i];
                            ((IDataParameter)cmd.Parameters[param++]).Value = hasCurrentData[i];
                            ((IDataParameter)cmd.Parameters[param++]).Value = vMag[i].Length > 0 ? vMag[i] : DBNull.Value;
                            ((IDataParameter)cmd.Parameters[param++]).Value = vAng[i].Length > 0 ? vAng[i] : DBNull.Value;
                            ((IDataParameter)cmd.Parameters[param++]).Value = iMag[i].Length > 0 ? iMag[i] : DBNull.Value;
                            ((IDataParameter)cmd.Parameters[param++]).Value = iAng[i].Length > 0 ? iAng[i] : DBNull.Value;
                            ((IDataParameter)cmd.Parameters[param++]).Value = vMagHD[i].Length > 0 ? vMagHD[i] : DBNull.Value;
                            ((IDataParameter)cmd.Parameters[param++]).Value = vAngHD[i].Length > 0 ? vAngHD[i] : DBNull.Value;
                            ((IDataParameter)cmd.Parameters[param++]).Value = iMagHD[i].Length > 0 ? iMagHD[i] : DBNull.Value;
                            ((IDataParameter)cmd.Parameters[param++]).Value = iAngHD[i].Length > 0 ? iAngHD[i] : DBNull.Value;
                            ((IDataParameter)cmd.Parameters[param++]).Value = hdStartFreq[i].Length > 0 ? hdStartFreq[i] : DBNull.Value;

                            cmd.ExecuteNonQuery();
                        }
                        catch (Exception ex)
                        {
                            // A row that failed only because it is already in the table is skipped
                            // without being logged.
                            if (IsPkViolation(ex) && RecordExists(conn, "SmallSignals", "SmallSignalID", smallSignalId[i], timestamp[i]))
                            {
                                continue;
                            }

                            Logger.Error(OspreyCommonLogs.ErrorLoadingSmallSignal, "Error loading SmallSignal file {0}", ex, fileName[i]);
                        }
                    }
                    tr.Commit();
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex);
                    tr.Rollback();
                    throw;
                }
            }
        }

        #endregion

        #region UserDefined

        /// <summary>
        /// Inserts user-defined rows, storing the type ID, the HD flag and the JSON text for each
        /// record.
        /// </summary>
        public static void Insert_UserDefined(int noRecords, string[] fileName, bool[] loadRow, int[] userDefinedId, int[] meterPointId, int[] segmentId, int[] meterIndex, long[] timestamp, int[] hasCurrentData, int[] isHDField, int[] userDefinedTypeId, string[] userDefinedJson)
        {
            using (var conn = GetDataConnection(false))
            using (var tr = conn.BeginTransaction())
            using (var cmd = conn.CreateCommand())
            {
                try
                {
                    cmd.Transaction = tr;

                    PrepareInsertCommand("UserDefined", cmd, "UserDefinedID", "MeterPointID", "SegmentID", "MeterIndex", "Timestamp", "HasCurrentData", "IsHDField", "UserDefinedTypeId", "UserDefinedJson");

                    for (var i = 0; i < noRecords; ++i)
                    {
                        if (false == loadRow[i]) continue;

                        var param = 0;
                        // An empty JSON string is stored as NULL, while a null string throws on
                        // Length and is caught as a row failure.
                        try
                        {
                            ((IDataParameter)cmd.Parameters[param++]).Value = userDefinedId[i];
                            ((IDataParameter)cmd.Parameters[param++]).Value = meterPointId[i];
                            ((IDataParameter)cmd.Parameters[param++]).Value = segmentId[i];
                            ((IDataParameter)cmd.Parameters[param++]).Value = meterIndex[i];
                            ((IDataParameter)cmd.Parameters[param++]).Value = timestamp[i];
                            ((IDataParameter)cmd.Parameters[param++]).Value = hasCurrentData[i];
                            ((IDataParameter)cmd.Parameters[param++]).Value = isHDField[i];
                            ((IDataParameter)cmd.Parameters[param++]).Value = userDefinedTypeId[i];
                            ((IDataParameter)cmd.Parameters[param++]).Value = userDefinedJson[i].Length > 0 ? userDefinedJson[i] : DBNull.Value;

                            cmd.ExecuteNonQuery();
                        }
                        catch (Exception ex)
                        {
                            // A duplicate key on an existing row is treated as already loaded and
                            // is not logged.
                            if (IsPkViolation(ex) && RecordExists(conn, "UserDefined", "UserDefinedID", userDefinedId[i], timestamp[i]))
                            {
                                continue;
                            }

                            Logger.Error(OspreyCommonLogs.ErrorLoadingUserDefined, "Error loading UserDefined file {0}", ex, fileName[i]);
                        }
                    }
                    tr.Commit();
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex);
                    tr.Rollback();
                    throw;
                }
            }
        }

        #endregion

        #region SysLog

        /// <summary>
        /// Inserts system-log rows over the log connection. Unlike the other loaders, it makes no
        /// duplicate check, and row failures go to standard output instead of Logger.
        /// </summary>
        public static void Insert_SysLogEvents(int noRecords, string[] fileName, bool[] loadRow, long[] timestamp, string[] message, int[] type, int[] severity, string[] thread, int[] logNameSpace, int[] logCode, string[] logParameters, string[] exceptionMessage, string[] exception, string[] username, string[] ospreyUser)
        {
            using (var conn = GetLogConnection())
            using (var tr = conn.BeginTransaction())
            using (var cmd = conn.CreateCommand())
            {
                try
                {
                    cmd.Transaction = tr;

                    // The column list matches the fields LogSysEvent writes into its .dat files,
                    // in the same order.
                    PrepareInsertCommand("SysLogEvents", cmd, "Timestamp", "Message", "Type", "Severity", "Thread", "LogNamespace", "LogCode", "LogParameters", "ExceptionMessage", "Exception", "Username", "OspreyUser");

                    // The counter is declared once here and reset to zero for each row below, so
                    // each row starts again at the first parameter.
                    var param = 0;

                    for (var i = 0; i < noRecords; ++i)
                    {
                        if (false == loadRow[i]) continue;

                        param = 0;

                        // A null thread name becomes "anon". For the optional strings,
                        // null?.Length > 0 evaluates to false, so both null and empty values are
                        // stored as NULL.
                        try
                        {
                            ((IDataParameter)cmd.Parameters[param++]).Value = timestamp[i];
                            ((IDataParameter)cmd.Parameters[param++]).Value = message[i];
                            ((IDataParameter)cmd.Parameters[param++]).Value = type[i];
                            ((IDataParameter)cmd.Parameters[param++]).Value = severity[i];
                            ((IDataParameter)cmd.Parameters[param++]).Value = thread[i] ?? "anon";
                            ((IDataParameter)cmd.Parameters[param++]).Value = logNameSpace[i];
                            ((IDataParameter)cmd.Parameters[param++]).Value = logCode[i];
                            ((IDataParameter)cmd.Parameters[param++]).Value = logParameters[i]?.Length > 0 ? logParameters[i] : DBNull.Value;
                            ((IDataParameter)cmd.Parameters[param++]).Value = exceptionMessage[i]?.Length > 0 ? exceptionMessage[i] : DBNull.Value;
                            ((IDataParameter)cmd.Parameters[param++]).Value = exception[i]?.Length > 0 ? exception[i] : DBNull.Value;
                            ((IDataParameter)cmd.Parameters[param++]).Value = username[i]?.Length > 0 ? username[i] : DBNull.Value;
                            ((IDataParameter)cmd.Parameters[param++]).Value = ospreyUser[i]?.Length > 0 ? ospreyUser[i] : DBNull.Value;

                            cmd.ExecuteNonQuery();
                        }
                        catch (Exception ex)
                        {
                            // A failed row is only printed and is left out of the commit, while
                            // the loop goes on.
                            Console.Out.WriteLine("Error loading log file {0}", ex, fileName[i]);
                        }
                    }
                    // Commits all rows that were inserted.
                    tr.Commit();
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex);
                    tr.Rollback();
                    throw;
                }
            }
        }

        #region Diagnostics

        /// <summary>
        /// Records one log event and never throws, because every failure is swallowed by the outer
        /// catch. When MemoryDbLogConnection is set, it inserts the event directly. Otherwise it
        /// writes the same fields to a new file in the storer data folder.
        /// </summary>
        public static void LogSysEvent(DateTime timestamp, SysLogEventTable.LogSeverity severity, SysLogEventTable.LogType logType, string formatString, Exception exception, OspreyLogNamespaces logNamespace, int logCode, string username, string ospreyUser, params object[] parameters)
        {
            // Logging must not disturb its caller, so any error here, including a FormatException
            // from a format string that does not match its parameters, is dropped.
            try
            {
                // The direct insert needs no transaction, because it is a single statement.
                if (MemoryDbLogConnection != null)
                {
                    using (var conn = GetLogConnection())
                    using (var cmd = conn.CreateCommand())
                    {
                        // The parameters use the colon prefix, and the names match the column list
                        // used by Insert_SysLogEvents.
                        cmd.CommandText = @"INSERT INTO SysLogEvents(Timestamp,  Message,  Type,  Severity,  Thread,  LogNamespace,  LogCode,  LogParameters,  ExceptionMessage,  Exception,  Username,  OspreyUser)
                                              VALUES (:Timestamp, :Message, :Type, :Severity, :Thread, :LogNamespace, :LogCode, :LogParameters, :ExceptionMessage, :Exception, :Username, :OspreyUser)";
                        cmd.AddNewParameter("Timestamp", DbType.Int64, DuoData.ConvertTimestamp(timestamp));
                        // The message is formatted here, and the raw parameters are also stored
                        // separately as an XML string below.
                        cmd.AddNewParameter("Message", DbType.String, string.Format(formatString, parameters));
                        cmd.AddNewParameter("Type", DbType.Int32, logType);
                        cmd.AddNewParameter("Severity", DbType.Int32, (int)severity);
                        // An unnamed thread is recorded as "Anon".
                        cmd.AddNewParameter("Thread", DbType.String, Thread.CurrentThread.Name ?? "Anon");
                        cmd.AddNewParameter("LogNamespace", DbType.Int32, (int)logNamespace);
                        cmd.AddNewParameter("LogCode", DbType.Int32, logCode);
                        // A null XML string is stored as NULL.
                        cmd.AddNewParameter("LogParameters", DbType.String, (object)OspreyLogManager.GetXmlStringForParameters(parameters) ?? DBNull.Value);

                        // Without an exception, both exception columns are stored as NULL rather
                        // than empty strings.
                        if (exception != null)
                        {
                            cmd.AddNewParameter("ExceptionMessage", DbType.String, exception.ToString());
                            cmd.AddNewParameter("Exception", DbType.String, OspreyExceptionManager.EncodeException(exception));
                        }
                        else
                        {
                            cmd.AddNewParameter("ExceptionMessage", DBNull.Value);
                            cmd.AddNewParameter("Exception", DBNull.Value);
                        }

                        // A null user name or Osprey user is stored as NULL.
                        cmd.AddNewParameter("Username", DbType.String, username ?? (object)DBNull.Value);
                        cmd.AddNewParameter("OspreyUser", DbType.String, ospreyUser ?? (object)DBNull.Value);

                        cmd.ExecuteNonQuery();
                    }

                    // Returns so that the event is not written to a file as well.
                    return;
                }

                // The event goes into a SysLogEvents subfolder of the storer data path, which is
                // created if it is missing.
                var storerDataPath = Path.Combine(Constants.StorerDataFilePath, "SysLogEvents");
                if (!Directory.Exists(storerDataPath)) Directory.CreateDirectory(storerDataPath);

                var dicCheck = new DirectoryInfo(storerDataPath);
                // If the folder cannot be confirmed, or already holds 1000 or more subdirectories,
                // the event is dropped without being written.
                if (!dicCheck.Exists || dicCheck.EnumerateDirectories().Count() >= 1000)
                {
                    return;
                }

                string fileName;
                // Random is not thread-safe, so the shared generator is locked. The random suffix
                // keeps two events with the same tick count from sharing a file name.
                lock (_logRnd)
                {
                    // Example: Ticks 638000000000000000 and a random value of 12345 give
                    // table-SysLogEvents-timestamp-638000000000000000-12345.
                    fileName = Path.Combine(storerDataPath, $"table-SysLogEvents-timestamp-{timestamp.Ticks}-{_logRnd.Next()}");
                }

                // The file is written under a .tmp name and with FileShare.None, so no other
                // reader can open it while it is incomplete.
                using (var fs = new FileStream(fileName + ".tmp", FileMode.Create, FileAccess.Write, FileShare.None))
                using (var bw = new BinaryWriter(fs))
                {
                    // The timestamp is converted the same way as in the database branch, so both
                    // paths store the same value.
                    var tmspLog = DuoData.ConvertTimestamp(timestamp);

                    //write data!
                    bw.Write(_logHeader);
                    bw.Write(tmspLog);
                    // The fields are written in the same order as the SysLogEvents columns,
                    // starting right after the header, and any change must keep the two in step.
                    WriteStorerDataString(bw, string.Format(formatString, parameters));
                    bw.Write((int)logType);
                    bw.Write((int)severity);
                    WriteStorerDataString(bw, Thread.CurrentThread.Name ?? "Anon");
                    bw.Write((int)logNamespace);
                    bw.Write(logCode);
                    WriteStorerDataString(
                        bw,
                        OspreyLogManager.GetXmlStringForParameters(parameters));
                    // With no exception, a null exception message is passed to
                    // WriteStorerDataString.
                    WriteStorerDataString(bw, exception == null ? null : exception.ToString());
                    WriteStorerDataString(bw, OspreyExceptionManager.EncodeException(exception));
                    WriteStorerDataString(bw, username);
                    WriteStorerDataString(bw, ospreyUser);
                }

                // The rename runs only after the writer and stream are disposed, so a .dat file is
                // always fully written.
                File.Move(fileName + ".tmp", fileName + ".dat");
            }
            catch
            {
                //couldnt log this error...do nothing.
            }
        }

        #endregion

        #endregion
    }
}
