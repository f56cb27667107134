/*
 * Repairs unreadable rows in the meter data and log databases, and bulk-inserts block child blobs
 * such as cycle, harmonic and RMS data. FixDatastore runs one fixer per table. Each data-table
 * fixer reads every row inside one transaction and tries to read each column as its expected type
 * through the tryRead helpers. It deletes any row with a column that fails, then commits, or logs
 * and rolls back on an exception. The log fixer runs without a transaction: it moves an ID cursor
 * past unreadable rows, and when it cannot, it falls back to RestoreEmptyDatabase. The Insert_
 * methods take parallel arrays indexed by record and insert the rows flagged in loadRow in one
 * transaction; they skip a failed row silently only when IsPkViolation and BlockChildRecordExists
 * show that an identical row is already stored.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.Linq;
using System.Text;
using SystemTimeZone = System.TimeZone;
using IODirectory = System.IO.Directory;
using Ds = Osprey.Common.DataContracts;
using System.Collections.Concurrent;
using System.Runtime.CompilerServices;
using System.IO;
using System.IO.Compression;
using System.Security.Cryptography;
using System.Data.Common;
using Osprey.Common.DataContracts;
using Osprey.Common.DataContracts.Extensions;
using Osprey.Common;
using System.Xml.Serialization;

namespace MeterDbAccess
{
    public static partial class DbAccess
    {
        /// <summary>
        /// Deletes every Blocks row whose columns cannot all be read as their expected types,
        /// together with the rows that share its BlockID in five other block tables. All reads and
        /// deletes run in one transaction, so an exception at any point leaves every table as it
        /// was. The exception is logged and not rethrown, so FixDatastore goes on to the next
        /// table.
        /// </summary>
        private static void FixDatastore_Blocks()
        {
            using (IDbConnection connection = GetDataConnection(false))
            {
                using (IDbTransaction transaction = connection.BeginTransaction())
                {
                    try
                    {
                        using (IDbCommand command = connection.CreateCommand())
                        {
                            // The select is bound to the same transaction as the deletes, which
                            // run while this reader is still open on the same connection, so the
                            // scan and the purge form one unit of work.
                            command.Transaction = transaction;
                            command.CommandText = "SELECT BlockID, MeterPointID, SegmentID, MeterIndex, Timestamp, Period, HasCurrentData FROM Blocks";
                            _logger.DebugEnglish($"Querying records from Blocks for fixing using SQL: {command.CommandText}");
                            using (IDataReader reader = command.ExecuteReader())
                            {
                                while (reader.Read())
                                {
                                    // parseSucess starts true and is ANDed with each column's
                                    // result. Because &= always evaluates its right side, every
                                    // column is still read after the first failure, so the log
                                    // line below shows all seven values. For example, if column 2
                                    // fails, columns 3 to 6 are still read and logged.
                                    bool parseSucess = true;
                                    // The ordinals 0 to 6 follow the column order of the SELECT
                                    // above, so reordering the query means reordering these reads
                                    // as well.
                                    parseSucess &= tryReadInt32(reader, 0, out int? BlockID);
                                    parseSucess &= tryReadInt32(reader, 1, out int? MeterPointID);
                                    parseSucess &= tryReadInt32(reader, 2, out int? SegmentID);
                                    parseSucess &= tryReadByte(reader, 3, out byte? MeterIndex);
                                    parseSucess &= tryReadInt64(reader, 4, out long? Timestamp);
                                    parseSucess &= tryReadInt32(reader, 5, out int? Period);
                                    parseSucess &= tryReadBoolean(reader, 6, out bool? HasCurrentData);

                                    // A row is purged only when a read fails; the values that do
                                    // read are not range-checked here.
                                    if (!parseSucess)
                                    {
                                        _logger.DebugEnglish("Purging corrupt record in table Blocks: BlockID=[{0}], MeterPointID=[{1}], SegmentID=[{2}], MeterIndex=[{3}], Timestamp=[{4}], Period=[{5}], HasCurrentData=[{6}]...", BlockID, MeterPointID, SegmentID, MeterIndex, Timestamp, Period, HasCurrentData);
                                        using (IDbCommand fixCommand = connection.CreateCommand())
                                        {
                                            fixCommand.Transaction = transaction;
                                            // The child rows in BlockCycleData, BlockHarmonicData
                                            // and BlockRmsData are removed by the same BlockID
                                            // before the Blocks row, and the two wave tables after
                                            // it. Because all six deletes share the transaction,
                                            // they take effect together at commit or not at all.
                                            fixCommand.CommandText = "DELETE FROM BlockCycleData WHERE BlockID = " + BlockID;
                                            fixCommand.ExecuteNonQuery();
                                            fixCommand.CommandText = "DELETE FROM BlockHarmonicData WHERE BlockID = " + BlockID;
                                            fixCommand.ExecuteNonQuery();
                                            fixCommand.CommandText = "DELETE FROM BlockRmsData WHERE BlockID = " + BlockID;
                                            fixCommand.ExecuteNonQuery();
                                            fixCommand.CommandText = "DELETE FROM Blocks WHERE BlockID = " + BlockID;
                                            fixCommand.ExecuteNonQuery();
                                            fixCommand.CommandText = "DELETE FROM BlockWaveHeader WHERE BlockID = " + BlockID;
                                            fixCommand.ExecuteNonQuery();
                                            fixCommand.CommandText = "DELETE FROM BlockWaves WHERE BlockID = " + BlockID;
                                            fixCommand.ExecuteNonQuery();
                                        }
                                    }
                                }
                            }
                        }

                        _logger.DebugEnglish($"Committing...");
                        // Commit is reached only when the whole scan and every delete finish
                        // without an exception.
                        transaction.Commit();
                    }
                    catch (Exception ex)
                    {
                        // Only the message text is logged; after the rollback, the exception goes
                        // no further.
                        _logger.DebugEnglish("Error: {0}", ex.Message);
                        _logger.DebugEnglish($"Rolling back...");
                        transaction.Rollback();
                    }
                    // Logged after either a commit or a rollback.
                    _logger.DebugEnglish("Done");
                }
            }
        }


        /// <summary>
        /// Applies the Blocks pattern to FrequencyData: eight columns, with Frequency read as a
        /// double. A failing row is deleted by FrequencyDataID alone, and no other table is
        /// touched. Errors roll back this table's changes only and are not rethrown.
        /// </summary>
        private static void FixDatastore_FrequencyData()
        {
            using (IDbConnection connection = GetDataConnection(false))
            {
                using (IDbTransaction transaction = connection.BeginTransaction())
                {
                    try
                    {
                        using (IDbCommand command = connection.CreateCommand())
                        {
                            command.Transaction = transaction;
                            command.CommandText = "SELECT FrequencyDataID, MeterPointID, SegmentID, MeterIndex, Timestamp, Frequency, NumCycles, Duration FROM FrequencyData";
                            _logger.DebugEnglish($"Querying records from FrequencyData for fixing using SQL: {command.CommandText}");
                            using (IDataReader reader = command.ExecuteReader())
                            {
                                while (reader.Read())
                                {
                                    bool parseSucess = true;
                                    // The ordinals must follow the SELECT column list. &= keeps
                                    // reading the later columns after a failure, so the log shows
                                    // every value.
                                    parseSucess &= tryReadInt32(reader, 0, out int? FrequencyDataID);
                                    parseSucess &= tryReadInt32(reader, 1, out int? MeterPointID);
                                    parseSucess &= tryReadInt32(reader, 2, out int? SegmentID);
                                    parseSucess &= tryReadByte(reader, 3, out byte? MeterIndex);
                                    parseSucess &= tryReadInt64(reader, 4, out long? Timestamp);
                                    parseSucess &= tryReadDouble(reader, 5, out double? Frequency);
                                    parseSucess &= tryReadInt32(reader, 6, out int? NumCycles);
                                    parseSucess &= tryReadInt32(reader, 7, out int? Duration);

                                    if (!parseSucess)
                                    {
                                        _logger.DebugEnglish("Purging corrupt record in table FrequencyData: FrequencyData=[{0}], MeterPointID=[{1}], SegmentID=[{2}], MeterIndex=[{3}], Timestamp=[{4}], Frequency=[{5}], NumCycles=[{6}], Duration=[{7}]...", FrequencyDataID, MeterPointID, SegmentID, MeterIndex, Timestamp, Frequency, NumCycles, Duration);
                                        using (IDbCommand fixCommand = connection.CreateCommand())
                                        {
                                            fixCommand.Transaction = transaction;
                                            // Only the failing row itself is removed;
                                            // FrequencyData has no child tables cleaned up here.
                                            fixCommand.CommandText = "DELETE FROM FrequencyData WHERE FrequencyDataID = " + FrequencyDataID;
                                            fixCommand.ExecuteNonQuery();
                                        }
                                    }
                                }
                            }
                        }

                        _logger.DebugEnglish($"Committing...");
                        transaction.Commit();
                    }
                    catch (Exception ex)
                    {
                        _logger.DebugEnglish("Error: {0}", ex.Message);
                        _logger.DebugEnglish($"Rolling back...");
                        transaction.Rollback();
                    }
                    _logger.DebugEnglish("Done");
                }
            }
        }


        /// <summary>
        /// Applies the same scan-and-purge pattern to Phasors over six columns, deleting a failing
        /// row by PhasorID only. It uses its own transaction, so its commit or rollback does not
        /// depend on the other fixers.
        /// </summary>
        private static void FixDatastore_Phasors()
        {
            using (IDbConnection connection = GetDataConnection(false))
            {
                using (IDbTransaction transaction = connection.BeginTransaction())
                {
                    try
                    {
                        using (IDbCommand command = connection.CreateCommand())
                        {
                            command.Transaction = transaction;
                            command.CommandText = "SELECT PhasorID, MeterPointID, SegmentID, MeterIndex, Timestamp, NumPhasors FROM Phasors";
                            _logger.DebugEnglish($"Querying records from Phasors for fixing using SQL: {command.CommandText}");
                            using (IDataReader reader = command.ExecuteReader())
                            {
                                while (reader.Read())
                                {
                                    bool parseSucess = true;
                                    parseSucess &= tryReadInt32(reader, 0, out int? PhasorID);
                                    parseSucess &= tryReadInt32(reader, 1, out int? MeterPointID);
                                    parseSucess &= tryReadInt32(reader, 2, out int? SegmentID);
                                    parseSucess &= tryReadByte(reader, 3, out byte? MeterIndex);
                                    parseSucess &= tryReadInt64(reader, 4, out long? Timestamp);
                                    parseSucess &= tryReadInt32(reader, 5, out int? NumPhasors);

                                    if (!parseSucess)
                                    {
                                        _logger.DebugEnglish("Purging corrupt record in table Phasors: FrequencyData=[{0}], MeterPointID=[{1}], SegmentID=[{2}], MeterIndex=[{3}], Timestamp=[{4}], NumPhasors=[{5}]...", PhasorID, MeterPointID, SegmentID, MeterIndex, Timestamp, NumPhasors);
                                        using (IDbCommand fixCommand = connection.CreateCommand())
                                        {
                                            fixCommand.Transaction = transaction;
                                            // This single delete is the whole repair for a Phasors
                                            // row; no other table is touched.
                                            fixCommand.CommandText = "DELETE FROM Phasors WHERE PhasorID = " + PhasorID;
                                            fixCommand.ExecuteNonQuery();
                                        }
                                    }
                                }
                            }
                        }

                        _logger.DebugEnglish($"Committing...");
                        transaction.Commit();
                    }
                    catch (Exception ex)
                    {
                        _logger.DebugEnglish("Error: {0}", ex.Message);
                        _logger.DebugEnglish($"Rolling back...");
                        transaction.Rollback();
                    }
                    _logger.DebugEnglish("Done");
                }
            }
        }


        /// <summary>
        /// Applies the same pattern to PQEvents over eight columns. Severity is read as a byte like
        /// MeterIndex, and MonitorID and GroupID as 32-bit integers. A failing row is deleted by
        /// PQEventID only, inside this method's own transaction.
        /// </summary>
        private static void FixDatastore_PQEvents()
        {
            using (IDbConnection connection = GetDataConnection(false))
            {
                using (IDbTransaction transaction = connection.BeginTransaction())
                {
                    try
                    {
                        using (IDbCommand command = connection.CreateCommand())
                        {
                            command.Transaction = transaction;
                            command.CommandText = "SELECT PQEventID, MeterPointID, SegmentID, MeterIndex, Timestamp, MonitorID, Severity, GroupID FROM PQEvents";
                            _logger.DebugEnglish($"Querying records from PQEvents for fixing using SQL: {command.CommandText}");
                            using (IDataReader reader = command.ExecuteReader())
                            {
                                while (reader.Read())
                                {
                                    bool parseSucess = true;
                                    parseSucess &= tryReadInt32(reader, 0, out int? PQEventID);
                                    parseSucess &= tryReadInt32(reader, 1, out int? MeterPointID);
                                    parseSucess &= tryReadInt32(reader, 2, out int? SegmentID);
                                    parseSucess &= tryReadByte(reader, 3, out byte? MeterIndex);
                                    parseSucess &= tryReadInt64(reader, 4, out long? Timestamp);
                                    parseSucess &= tryReadInt32(reader, 5, out int? MonitorID);
                                    parseSucess &= tryReadByte(reader, 6, out byte? Severity);
                                    parseSucess &= tryReadInt32(reader, 7, out int? GroupID);

                                    if (!parseSucess)
                                    {
                                        _logger.DebugEnglish("Purging corrupt record in table PQEvents: PQEventID=[{0}], MeterPointID=[{1}], SegmentID=[{2}], MeterIndex=[{3}], Timestamp=[{4}], MonitorID=[{5}], Severity=[{6}], GroupID=[{7}]...", PQEventID, MeterPointID, SegmentID, MeterIndex, Timestamp, MonitorID, Severity, GroupID);
                                        using (IDbCommand fixCommand = connection.CreateCommand())
                                        {
                                            fixCommand.Transaction = transaction;
                                            // Only the PQEvents row is removed; nothing that
                                            // references it is deleted here.
                                            fixCommand.CommandText = "DELETE FROM PQEvents WHERE PQEventID = " + PQEventID;
                                            fixCommand.ExecuteNonQuery();
                                        }
                                    }
                                }
                            }
                        }

                        _logger.DebugEnglish($"Committing...");
                        transaction.Commit();
                    }
                    catch (Exception ex)
                    {
                        _logger.DebugEnglish("Error: {0}", ex.Message);
                        _logger.DebugEnglish($"Rolling back...");
                        transaction.Rollback();
                    }
                    _logger.DebugEnglish("Done");
                }
            }
        }


        /// <summary>
        /// Applies the same pattern to Segments. This table has no SegmentID read besides its own
        /// key, and both timestamps are read as 64-bit values. Only the Segments row is deleted;
        /// rows in other tables that carry the same SegmentID are left as they are.
        /// </summary>
        private static void FixDatastore_Segments()
        {
            using (IDbConnection connection = GetDataConnection(false))
            {
                using (IDbTransaction transaction = connection.BeginTransaction())
                {
                    try
                    {
                        using (IDbCommand command = connection.CreateCommand())
                        {
                            command.Transaction = transaction;
                            command.CommandText = "SELECT SegmentID, MeterPointID, MeterIndex, Timestamp, SegmentEndTimestamp, ConfigID FROM Segments";
                            _logger.DebugEnglish($"Querying records from Segments for fixing using SQL: {command.CommandText}");
                            using (IDataReader reader = command.ExecuteReader())
                            {
                                while (reader.Read())
                                {
                                    bool parseSucess = true;
                                    parseSucess &= tryReadInt32(reader, 0, out int? SegmentID);
                                    parseSucess &= tryReadInt32(reader, 1, out int? MeterPointID);
                                    parseSucess &= tryReadByte(reader, 2, out byte? MeterIndex);
                                    // Timestamp and SegmentEndTimestamp are both read with
                                    // tryReadInt64; either one failing marks the row for deletion.
                                    parseSucess &= tryReadInt64(reader, 3, out long? Timestamp);
                                    parseSucess &= tryReadInt64(reader, 4, out long? SegmentEndTimestamp);
                                    parseSucess &= tryReadInt32(reader, 5, out int? ConfigID);

                                    if (!parseSucess)
                                    {
                                        _logger.DebugEnglish("Purging corrupt record in table Segments: SegmentID=[{0}], MeterPointID=[{1}], MeterIndex=[{2}], Timestamp=[{3}], SegmentEndTimestamp=[{4}], ConfigID=[{5}]...", SegmentID, MeterPointID, MeterIndex, Timestamp, SegmentEndTimestamp, ConfigID);
                                        using (IDbCommand fixCommand = connection.CreateCommand())
                                        {
                                            fixCommand.Transaction = transaction;
                                            // The delete targets the Segments row only, by its own
                                            // SegmentID.
                                            fixCommand.CommandText = "DELETE FROM Segments WHERE SegmentID = " + SegmentID;
                                            fixCommand.ExecuteNonQuery();
                                        }
                                    }
                                }
                            }
                        }

                        _logger.DebugEnglish($"Committing...");
                        transaction.Commit();
                    }
                    catch (Exception ex)
                    {
                        _logger.DebugEnglish("Error: {0}", ex.Message);
                        _logger.DebugEnglish($"Rolling back...");
                        transaction.Rollback();
                    }
                    _logger.DebugEnglish("Done");
                }
            }
        }


        /// <summary>
        /// Applies the same pattern to Trends, reading HasMinMax and HasCurrentData as booleans. A
        /// failing row is deleted by TrendID inside this method's own transaction.
        /// </summary>
        private static void FixDatastore_Trends()
        {
            using (IDbConnection connection = GetDataConnection(false))
            {
                using (IDbTransaction transaction = connection.BeginTransaction())
                {
                    try
                    {
                        using (IDbCommand command = connection.CreateCommand())
                        {
                            command.Transaction = transaction;
                            command.CommandText = "SELECT TrendID, MeterPointID, SegmentID, MeterIndex, Timestamp, TrendPeriod, HasMinMax, HasCurrentData FROM Trends";
                            _logger.DebugEnglish($"Querying records from Trends for fixing using SQL: {command.CommandText}");
                            using (IDataReader reader = command.ExecuteReader())
                            {
                                while (reader.Read())
                                {
                                    bool parseSucess = true;
                                    parseSucess &= tryReadInt32(reader, 0, out int? TrendID);
                                    parseSucess &= tryReadInt32(reader, 1, out int? MeterPointID);
                                    parseSucess &= tryReadInt32(reader, 2, out int? SegmentID);
                                    parseSucess &= tryReadByte(reader, 3, out byte? MeterIndex);
                                    parseSucess &= tryReadInt64(reader, 4, out long? Timestamp);
                                    parseSucess &= tryReadInt32(reader, 5, out int? TrendPeriod);
                                    parseSucess &= tryReadBoolean(reader, 6, out bool? HasMinMax);
                                    parseSucess &= tryReadBoolean(reader, 7, out bool? HasCurrentData);

                                    if (!parseSucess)
                                    {
                                        _logger.DebugEnglish("Purging corrupt record in table Trends: TrendID=[{0}], MeterPointID=[{1}], SegmentID=[{2}], MeterIndex=[{3}], Timestamp=[{4}], TrendPeriod=[{5}], HasMinMax=[{6}], HasCurrentData=[{7}]...", TrendID, MeterPointID, SegmentID, MeterIndex, Timestamp, TrendPeriod, HasMinMax, HasCurrentData);
                                        using (IDbCommand fixCommand = connection.CreateCommand())
                                        {
                                            fixCommand.Transaction = transaction;
                                            // Only the Trends row is deleted; no related table is
                                            // touched.
                                            fixCommand.CommandText = "DELETE FROM Trends WHERE TrendID = " + TrendID;
                                            fixCommand.ExecuteNonQuery();
                                        }
                                    }
                                }
                            }
                        }

                        _logger.DebugEnglish($"Committing...");
                        transaction.Commit();
                    }
                    catch (Exception ex)
                    {
                        _logger.DebugEnglish("Error: {0}", ex.Message);
                        _logger.DebugEnglish($"Rolling back...");
                        transaction.Rollback();
                    }
                    _logger.DebugEnglish("Done");
                }
            }
        }

        /// <summary>
        /// Removes unreadable rows from SysLogEvents in the log database through GetLogConnection,
        /// with no transaction, so each delete is permanent as soon as it runs. It reads rows with
        /// an ID above a cursor and moves the cursor to each row it reads. If reading throws, it
        /// treats the next ID above the cursor as the broken row, deletes it, and reads again past
        /// it. If no such ID is found, or the lookup or delete fails, it hands the log database to
        /// RestoreEmptyDatabase.
        /// </summary>
        private static void FixDatastore_Logging()
        {
            // tryDeleteRow is the stop flag. It becomes true only when cursor-based recovery gives
            // up, and it then triggers the restore after the loop.
            bool tryDeleteRow = false;

            using (IDbConnection connection = GetLogConnection())
            {
                _logger.Info(OspreyCommonLogs.ScanningLogs, "Started log read scanning");
                // cursor holds the last SysLogEventID handled, starting at 0, so the first pass
                // reads every row with a positive ID. i counts rows read across all passes and is
                // used only in the error log.
                int cursor = 0;
                int i = 0;
                // The loop ends in one of two ways: a return after a pass reads to the end with no
                // exception, or tryDeleteRow being set.
                for (; !tryDeleteRow; )
                {
                    using (IDbCommand command = connection.CreateCommand())
                    {
                        // Each pass restarts the query just above the cursor, so rows already
                        // handled or deleted are not read again.
                        command.CommandText = "SELECT SysLogEventID,Timestamp,Message,Type,Severity,Thread,LogNamespace,LogCode,LogParameters,ExceptionMessage,Exception,Username,OspreyUser FROM SysLogEvents where SysLogEventID>" + cursor;
                        using (IDataReader reader = command.ExecuteReader())
                        {
                            try
                            {
                                while (reader.Read())
                                {
                                    i++;
                                    bool parseSucess = true;
                                    // The first five columns must be readable and non-null. The
                                    // remaining columns may hold null and only need to read
                                    // successfully.
                                    parseSucess &= tryReadInt32(reader, 0, out int? SysLogEventID) && SysLogEventID != null;
                                    parseSucess &= tryReadInt64(reader, 1, out long? Timestamp) && Timestamp != null;
                                    parseSucess &= tryReadString(reader, 2, out string Message) && Message != null;
                                    parseSucess &= tryReadByte(reader, 3, out byte? Type) && Type != null;
                                    parseSucess &= tryReadByte(reader, 4, out byte? Severity) && Severity != null;
                                    parseSucess &= tryReadString(reader, 5, out string Thread);
                                    parseSucess &= tryReadInt32(reader, 6, out int? LogNamespace);
                                    parseSucess &= tryReadInt32(reader, 7, out int? LogCode);
                                    parseSucess &= tryReadString(reader, 8, out string LogParameters);
                                    parseSucess &= tryReadString(reader, 9, out string ExceptionMessage);
                                    parseSucess &= tryReadString(reader, 10, out string Exception);
                                    parseSucess &= tryReadString(reader, 11, out string Username);
                                    parseSucess &= tryReadString(reader, 12, out string OspreyUser);
                                    // A row whose ID is unreadable or null cannot be targeted by
                                    // ID, so it is not deleted here; the throw below handles it
                                    // instead.
                                    if (!parseSucess && SysLogEventID != null)
                                    {
                                        _logger.DebugEnglish("Purging corrupt record in table SysLogEvents: SysLogEventID=[{0}], Timestamp=[{1}], Message=[{2}], Type=[{3}], Severity=[{4}], Thread=[{5}], LogNamespace=[{6}], LogCode=[{7}], LogParameters=[{8}], ExceptionMessage=[{9}], Exception=[{10}], Username=[{11}]], OspreyUser=[{12}]...", SysLogEventID, Timestamp, Message, Type, Severity, Thread, LogNamespace, LogCode, LogParameters, ExceptionMessage, Exception, Username, OspreyUser);
                                        using (IDbCommand fixCommand = connection.CreateCommand())
                                        {
                                            // With no transaction on this connection, this delete
                                            // stays in effect even if a later step fails.
                                            fixCommand.CommandText = "DELETE FROM SysLogEvents WHERE SysLogEventID = " + SysLogEventID;
                                            fixCommand.ExecuteNonQuery();
                                            _logger.DebugEnglish("Delete query on row {0} succeeded", SysLogEventID);
                                        }
                                    }
                                    // Moving cursor row by row is what lets the error path find
                                    // the failing row: it is the next ID above cursor. A null ID
                                    // throws with cursor still at the previous row.
                                    if (SysLogEventID != null) cursor = (int)SysLogEventID;
                                    else throw new System.Exception("SysLogEventID returned null on query");
                                }
                                // Reaching the end of the reader without an exception means the
                                // table was fully scanned, so the method returns and nothing is
                                // restored.
                                _logger.Info(OspreyCommonLogs.CompletedLogRecovery, "Completed log recovery");
                                return;
                            }
                            catch (Exception ex)
                            {
                                // After logging, control falls through to the recovery steps below
                                // instead of leaving the method.
                                _logger.Error(OspreyCommonLogs.ErrorRecoveringSysLog, "Error while recovering syslog IDs, last ID = {0}, IDs read = {1}", ex, cursor, i);
                            }
                        }
                    }

                    using (IDbCommand command = connection.CreateCommand())
                    {
                        try
                        {
                            // The smallest ID above cursor is taken to be the row that broke the
                            // read. Example: rows 1 to 5, and reading row 3 throws with cursor at
                            // 2. This query returns 3, row 3 is deleted, and the next pass reads
                            // IDs above 3, which are rows 4 and 5.
                            command.CommandText = "SELECT MIN (SysLogEventID) FROM SysLogEvents WHERE SysLogEventID > " + cursor;
                            var nextId = command.ExecuteScalar<int?>();
                            // A null, zero or negative result, or one not above cursor, leaves no
                            // row to blame, so recovery switches to the restore path.
                            if (nextId != null && nextId > 0 && nextId > cursor)
                            {
                                cursor = (int)nextId;
                            }
                            else
                            {
                                tryDeleteRow = true;
                            }
                        }
                        catch (Exception ex)
                        {
                            // If the lookup itself fails, cursor-based recovery ends as well.
                            _logger.Error(OspreyCommonLogs.FailedToDeterminteIdToRead, "Failed to determine ID to read, continuing with brute data recovery", ex);
                            tryDeleteRow = true;
                        }
                    }

                    if (!tryDeleteRow)
                    {
                        _logger.Info(OspreyCommonLogs.RemovingLogRow, "Attempting to remove row with ID {0}", cursor);
                        using (IDbCommand command = connection.CreateCommand())
                        {
                            try
                            {
                                // cursor was just set to the failing ID, so this removes that row,
                                // and the next pass starts right after it.
                                command.CommandText = "DELETE FROM SysLogEvents WHERE SysLogEventID = " + cursor;
                                command.ExecuteNonQuery();
                                _logger.DebugEnglish("Delete query on row {0} succeeded", cursor);
                                // continue goes back to the loop test, which is still false, so a
                                // fresh read pass begins.
                                continue;
                            }
                            catch (Exception ex)
                            {
                                _logger.Error(OspreyCommonLogs.FailedToRemoveLogRow, "Failed to remove row with ID {0}, continuing with brute data recovery", ex, cursor);
                                // If the suspected row cannot even be deleted, cursor-based
                                // recovery stops.
                                tryDeleteRow = true;
                            }
                        }
                    }
                }
            }

            // This is true only when the loop ended without the success path, because that path
            // returns before reaching here.
            if (tryDeleteRow)
            {
                Console.WriteLine("Failed to recover log DB, attempting recovery by restoring original log DB");
                // The fallback passes the log database to RestoreEmptyDatabase; what ends up
                // stored is decided there.
                RestoreEmptyDatabase(Ds.MeterDatabases.Log);
                // A null exception is passed because this outcome is not tied to any one caught
                // exception.
                _logger.Warn(OspreyCommonLogs.FailedToRemoveLogDB, "Failed to recover log DB, attempted recovery by restoring original log DB.", (System.Exception)null);
            }

        }

        /// <summary>
        /// Runs every table fixer in a fixed order, with the log database last. FixDatastore_Blocks
        /// through FixDatastore_Trends each catch their own exceptions and roll back only their own
        /// transaction, so a failure in one does not stop the ones after it.
        /// </summary>
        public static void FixDatastore()
        {
            FixDatastore_Billing();
            FixDatastore_Blocks();
            FixDatastore_FrequencyData();
            FixDatastore_Phasors();
            FixDatastore_PQEvents();
            FixDatastore_Segments();
            FixDatastore_Trends();
            FixDatastore_Logging();
        }


        /// <summary>
        /// Test whether an exception is a violation of a unique constraint.
        /// </summary>
        /// <param name="ex">
        /// The exception to be tested. 
        /// </param>
        /// <returns>
        /// Returns true values if the given exception indicates a violation of a unique constraint 
        /// which indicates that the specified record to be inserted is already present in the database.
        /// </returns>
        private static bool IsPkViolation(Exception ex)
        {
            // Recognises a uniqueness failure only from the message text: any of three substrings,
            // matched case-sensitively by string.Contains. Any other wording returns false, even
            // if the row is in fact a duplicate.
            if (ex.Message.Contains("UNIQUE constraint failed") ||
                ex.Message.Contains("PRIMARY KEY must be unique") ||
                ex.Message.Contains("are not unique"))
            {
                return true;
            }
            return false;
        }


        /// <summary>
        /// Test whether a child record for a block already exists in the database.
        /// </summary>
        /// <param name="connection">
        /// The connection to the database. 
        /// </param>
        /// <param name="tableName">
        /// The name of the table. 
        /// </param>
        /// <param name="idValue">
        /// The foreign key that points back to the block. Typically, this will be the BlockId itself. 
        /// </param>
        /// <param name="blobColName">
        /// The name of the blob field within the child record. 
        /// </param>
        /// <param name="blob">
        /// The blob within the child record. 
        /// </param>
        /// <returns>
        /// Returns true values if the child record that points back to the specified BlockId and which
        /// contains the specified blob content already exists within the database.
        /// </returns>
        public static bool BlockChildRecordExists(IDbConnection connection, string tableName, int idValue, string blobColName, byte[] blob)
        {
            // Wraps the single column name and blob in one-element arrays so both overloads share
            // one query builder.
            return BlockChildRecordExists(connection, tableName, idValue, new string[] { blobColName }, new byte[][] { blob });
        }

        /// <summary>
        /// Test whether a child record for a block already exists in the database.
        /// </summary>
        /// <param name="connection">
        /// The connection to the database. 
        /// </param>
        /// <param name="tableName">
        /// The name of the table. 
        /// </param>
        /// <param name="idValue">
        /// The foreign key that points back to the block. Typically, this will be the BlockId itself. 
        /// </param>
        /// <param name="blobColName">
        /// The names of the blob fields within the child record. 
        /// </param>
        /// <param name="blob">
        /// The blobs within the child record. 
        /// </param>
        /// <returns>
        /// Returns true values if the child record that points back to the specified BlockId and which
        /// contains the specified blob content already exists within the database.
        /// </returns>
        public static bool BlockChildRecordExists(IDbConnection connection, string tableName, int idValue, string[] blobColName, byte[][] blob)
        {
            // blobColName and blob are paired by index, so blob needs at least as many entries as
            // blobColName. tableName, the column names and idValue are written into the SQL text;
            // only non-empty blobs are passed as parameters.
            using (IDbCommand command = connection.CreateCommand())
            {
                command.CommandText = string.Format("SELECT COUNT(*) FROM {0} WHERE BlockId = {1}", tableName, idValue);

                // j counts only the parameters actually added, which falls behind i when a blob is
                // empty. Example: blobs of length 0 and 12 add no parameter for the first and
                // parameter 0 for the second, so j is 0 while i is 1.
                int j = 0;
                for (int i = 0; i < blobColName.Length; i++)
                {
                    // An empty blob matches a stored NULL or a zero-length value, in line with the
                    // Insert_ methods, which store empty arrays as null.
                    if (blob[i].Length == 0)
                        command.CommandText += string.Format(" AND ({0} IS NULL OR length({0}) = 0)", blobColName[i]);
                    else
                    {
                        // A non-empty blob must match in both length and byte content. The ?
                        // placeholder is positional, so parameters must be added in the same order
                        // the placeholders appear in the text.
                        command.CommandText += string.Format(" AND length({0}) = {1} AND {0} = ?", blobColName[i], blob[i].Length);
                        command.AddNewParameter(blobColName[i]);
                        ((IDataParameter)command.Parameters[j++]).Value = blob[i];
                    }
                }

                // Returns true only for exactly one matching row; zero matches, or two or more,
                // give false.
                return command.ExecuteScalar<int>() == 1;
            }
        }


        /// <summary>
        /// Test whether a record already exists in the database.
        /// </summary>
        /// <param name="connection">
        /// The connection to the database. 
        /// </param>
        /// <param name="tableName">
        /// The name of the table. 
        /// </param>
        /// <param name="idColName">
        /// The name of the column that contains the ID value in the table. 
        /// </param>
        /// <param name="idValue">
        /// The ID value to be queried.
        /// </param>
        /// <param name="timestampValue">
        /// The timestamp value to be queried.
        /// </param>
        public static bool RecordExists(IDbConnection connection, string tableName, string idColName, int idValue, long timestampValue)
        {
            using (IDbCommand command = connection.CreateCommand())
            {
                // The timestamp column name is fixed while the ID column is supplied by the
                // caller. As with the block check, only a count of exactly 1 returns true.
                command.CommandText = string.Format("SELECT COUNT(*) FROM {0} WHERE {1} = {2} AND timestamp = {3}", tableName, idColName, idValue, timestampValue);
                return command.ExecuteScalar<int>() == 1;
            }
        }

        private static void PrepareInsertCommand(string table, IDbCommand command, params string[] parameters)
        {
            System.Text.StringBuilder columns = new System.Text.StringBuilder();
            System.Text.StringBuilder values = new System.Text.StringBuilder();

            // Each name appends a trailing ", " to both lists, and the two Remove calls below
            // strip the last one. At least one name is therefore required: with none, Remove gets
            // a start of -2 and throws ArgumentOutOfRangeException.
            foreach (string parameter in parameters)
            {
                command.AddNewParameter(parameter);

                values.Append("@");
                values.Append(parameter);
                values.Append(", ");

                columns.Append(parameter);
                columns.Append(", ");
            }

            //remove trailing comma
            columns.Remove(columns.Length - 2, 2);
            values.Remove(values.Length - 2, 2);

            command.CommandText = string.Format("INSERT INTO {0} ({1}) VALUES ({2})", table, columns, values);
        }

        /// <summary>
        /// Inserts cycle data for records 0 to noRecords-1 whose loadRow flag is true. fileName,
        /// loadRow, blockId and cycleData are parallel arrays, each needing at least noRecords
        /// entries. One command is prepared once and reused with new values for each row. A failed
        /// row is either skipped as already present or logged, and the loop carries on. Only
        /// failures outside the per-row try, including the commit, roll back the whole batch.
        /// </summary>
        public static void Insert_BlockCycleData(int noRecords, string[] fileName, bool[] loadRow, int[] blockId, byte[][] cycleData)
        {
            using (IDbConnection connection = GetDataConnection(false))
            {
                using (IDbTransaction transaction = connection.BeginTransaction())
                using (IDbCommand command = connection.CreateCommand())
                {
                    try
                    {
                        command.Transaction = transaction;
                        //cycleData always has a value, but always (can) be 0 bytes so only assign null value when byte length 0
                        command.CommandText = "INSERT INTO BlockCycleData (BlockID, CycleData) VALUES (?, ?)";
                        // The parameters are added in the order of the ? placeholders, which is
                        // the order paramIndex fills them below.
                        command.AddNewParameter("BlockID");
                        command.AddNewParameter("CycleData");

                        for (int i = 0; i < noRecords; i++)
                        {
                            if (loadRow[i])
                            {
                                // paramIndex restarts at 0 on every row, so values land in BlockID
                                // and then CycleData.
                                int paramIndex = 0;
                                try
                                {
                                    ((IDataParameter)command.Parameters[paramIndex++]).Value = blockId[i];
                                    ((IDataParameter)command.Parameters[paramIndex++]).Value = (cycleData[i].Length == 0) ? null : cycleData[i];

                                    command.ExecuteNonQuery();
                                }
                                catch (Exception ex)
                                {

                                    //In this part of the code we want to specifically handle PK violations that only relate to Data Overlaps,
                                    // All other unique constraint violations will occur if the trans db is incomplete and loaded more than once.
                                    // We want to notify the user of either error or any other, and not ignore the issue and rollback the transaction
                                    if (IsPkViolation(ex) && BlockChildRecordExists(connection, "BlockCycleData", blockId[i], "CycleData", cycleData[i]))
                                    {
                                        // Reached only when the error was a uniqueness failure and
                                        // an identical row is already stored, so the row counts as
                                        // loaded. An exception from the BlockChildRecordExists
                                        // query itself is not caught here; it reaches the outer
                                        // catch and rolls back the batch.
                                        continue;
                                    }
                                    else
                                    {
                                        // Any other row failure is logged with that row's file
                                        // name. The row is left out, the loop continues, and the
                                        // transaction still commits the other rows.
                                        _logger.Error(OspreyCommonLogs.ErrorLoadingCycleFile, "Error loading block cycle file {0}", ex, fileName[i]);
                                    }
                                }
                            }
                        }

                        // The commit covers every row that was inserted in this call.
                        transaction.Commit();
                    }
                    catch (Exception ex)
                    {
                        transaction.Rollback();
                        // The rollback discards every row inserted so far in this call, and the
                        // exception then goes to the caller.
                        throw ex;
                    }
                }
            }
        }


        /// <summary>
        /// Works like Insert_BlockCycleData but with two blobs per row. harmonicData and
        /// harmonicAngles are parallel to the other arrays, and each empty array is stored as null
        /// on its own. The duplicate check requires both blobs to match an existing row for the
        /// same BlockID.
        /// </summary>
        public static void Insert_BlockHarmonicData(int noRecords, string[] fileName, bool[] loadRow, int[] blockId, byte[][] harmonicData, byte[][] harmonicAngles)
        {
            using (IDbConnection connection = GetDataConnection(false))
            {
                using (IDbTransaction transaction = connection.BeginTransaction())
                using (IDbCommand command = connection.CreateCommand())
                {
                    try
                    {
                        command.Transaction = transaction;
                        command.CommandText = "INSERT INTO BlockHarmonicData (BlockID, HarmonicData, HarmonicAngles) VALUES (?, ?, ?)";
                        command.AddNewParameter("BlockID");
                        command.AddNewParameter("HarmonicData");
                        command.AddNewParameter("HarmonicAngles");

                        for (int i = 0; i < noRecords; i++)
                        {
                            if (loadRow[i])
                            {
                                // paramIndex restarts each row, so the three values follow the
                                // placeholder order: BlockID, HarmonicData, HarmonicAngles.
                                int paramIndex = 0;
                                try
                                {
                                    ((IDataParameter)command.Parameters[paramIndex++]).Value = blockId[i];
                                    ((IDataParameter)command.Parameters[paramIndex++]).Value = (harmonicData[i].Length == 0) ? null : harmonicData[i];
                                    ((IDataParameter)command.Parameters[paramIndex++]).Value = (harmonicAngles[i].Length == 0) ? null : harmonicAngles[i];
                                    command.ExecuteNonQuery();
                                }
                                catch (Exception ex)
                                {
                                    //In this part of the code we want to specifically handle PK violations that only relate to Data Overlaps,
                                    // All other unique constraint violations will occur if the trans db is incomplete and loaded more than once.
                                    // We want to notify the user of either error or any other, and not ignore the issue and rollback the transaction
                                    if (IsPkViolation(ex) && BlockChildRecordExists(connection, "BlockHarmonicData", blockId[i], new string[] { "HarmonicData", "HarmonicAngles" }, new byte[][] { harmonicData[i], harmonicAngles[i] }))
                                    {
                                        // A skip happens only when a row with this BlockID holds
                                        // both identical blobs. A row with the same BlockID but
                                        // different content falls through to the error log.
                                        continue;
                                    }
                                    // Logged with the row's file name; the row is left out, and
                                    // the loop and the commit go ahead.
                                    _logger.Error(OspreyCommonLogs.ErrorLoadingBlockHarm, "Error loading block harmonic file {0}", ex, fileName[i]);
                                }
                            }
                        }
                        // The commit covers all harmonic rows inserted in this call.
                        transaction.Commit();
                    }
                    catch (Exception ex)
                    {
                        transaction.Rollback();
                        // The rollback undoes the whole call before the exception goes to the
                        // caller.
                        throw ex;
                    }
                }

            }
        }


        /// <summary>
        /// Works like Insert_BlockCycleData for RMS data: one blob per row, stored as null when
        /// empty, with the same skip rule for duplicates of identical content.
        /// </summary>
        public static void Insert_BlockRmsData(int noRecords, string[] fileName, bool[] loadRow, int[] blockId, byte[][] rmsData)
        {
            using (IDbConnection connection = GetDataConnection(false))
            {
                using (IDbTransaction transaction = connection.BeginTransaction())
                using (IDbCommand command = connection.CreateCommand())
                {
                    try
                    {
                        command.Transaction = transaction;
                        command.CommandText = "INSERT INTO BlockRmsData (BlockID, RmsData) VALUES (?, ?)";
                        command.AddNewParameter("BlockID");
                        command.AddNewParameter("RmsData");

                        for (int i = 0; i < noRecords; i++)
                        {
                            if (loadRow[i])
                            {
                                // paramIndex restarts each row, so the values go to BlockID and
                                // then RmsData, following the placeholder order.
                                int paramIndex = 0;
                                try
                                {
                                    ((IDataParameter)command.Parameters[paramIndex++]).Value = blockId[i];
                                    ((IDataParameter)command.Parameters[paramIndex++]).Value = (rmsData[i].Length == 0) ? null : rmsData[i];
                                    command.ExecuteNonQuery();
                                }
                                catch (Exception ex)
                                {
                                    //In this part of the code we want to specifically handle PK violations that only relate to Data Overlaps,
                                    // All other unique constraint violations will occur if the trans db is incomplete and loaded more than once.
                                    // We want to notify the user of either error or any other, and not ignore the issue and rollback the transaction
                                    if (IsPkViolation(ex) && BlockChildRecordExists(connection, "BlockRmsData", blockId[i], "RmsData", rmsData[i]))
                                    {
                                        // Skipped only when a uniqueness error coincides with an
                                        // identical stored row for this BlockID.
                                        continue;
                                    }
                                    // Other failures are logged with the file name, and the
                                    // remaining rows are still attempted and committed.
                                    _logger.Error(OspreyCommonLogs.ErrorLoadingBlockRms, "Error loading block rms file {0}", ex, fileName[i]);
                                }
                            }
                        }
                        // The commit covers all RMS rows inserted in this call.
                        transaction.Commit();
                    }
                    catch (Exception ex)
                    {
                        // The rollback discards every RMS row from this call, and the exception is
                        // then passed on to the caller.
                        transaction.Rollback();
                        throw ex;
                    }
                }
            }
        }

    }
}
