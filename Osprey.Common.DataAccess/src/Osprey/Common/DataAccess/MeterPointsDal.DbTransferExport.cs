/*
 * Moves meter data between databases as a "DbTransfer" stream, either written by BinaryFormatter
 * or by JalteNiaFormatHelper, and reads such a stream from a database link into the local
 * database; it also holds a few small meter point queries and updates. Both export paths choose
 * one per-table writer and call it once per table on a shared command and stream. Each writer
 * emits a schema table, then a true flag plus a row-values array per row, then a false flag,
 * starting a new schema-headed packet when a row limit is reached. The range export first gathers
 * the meters, configuration keys and configuration IDs behind a meter point, then exports the
 * metadata tables, the date-filtered data tables and the log entries in that order.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization.Formatters.Binary;
using System.Text;
using Osprey.Common.Data;
using Osprey.Common.DataContracts;
using Osprey.Common.DataContracts.Extensions;
using Osprey.Common.Helpers;
using Osprey.Common.Interfaces.DataAccess;
using Osprey.Common.Interfaces.Services;
using Osprey.Common.Interfaces.Providers;
using Osprey.Common;
using System.IO.Compression;

namespace Osprey.Common.DataAccess
{
    public partial class MeterPointsDal : DalBase<IOspreySqlProvider>, IMeterPointsDal
    {
        /// <summary>
        /// Writes every table named in the list to the stream, in list order, by reusing the one
        /// command and replacing its text for each table. When meter keys are not exported, METERS
        /// is read with every column except PASSWORD. Other tables are read in full with SELECT *.
        /// The row limit and the cancellation token are passed to the chosen writer unchanged.
        /// </summary>
        void ExportAllDataToDbTransfer(List<string> tables, 
                                       IProgressIndicator progressIndicator, 
                                       ICancellation cancelToken,
                                       Boolean exportMeterKeys, 
                                       IDbCommand command, 
                                       Stream stream, 
                                       Boolean limitRowNum,
                                       bool useNrbf = true, 
                                       bool useJalteNiaFormat = false)
        {
            ExportTableDelegate exportTableDelegate = null;
            // The condition reduces to useNrbf || !useJalteNiaFormat. With both flags false, the
            // BinaryFormatter writer is chosen. The JalteNia writer is used only when useNrbf is
            // false and useJalteNiaFormat is true, and in that case the else-if always matches, so
            // the delegate is never left null.
            if (useNrbf || ((!useJalteNiaFormat) && !useNrbf))
            {
                exportTableDelegate = ExportTableToStream;
            }
            else if (useJalteNiaFormat)
            {
                exportTableDelegate = ExportTableToJalteNiaFormat;
            }
            foreach (var tableName in tables)
            {
                if (progressIndicator != null)
                    progressIndicator.Update("Processing table: " + tableName);
                if (!exportMeterKeys && tableName == "METERS")
                    command.CommandText = String.Format("SELECT {0} FROM {1}", Constants.Tables.Meters.Columns.AllColumns().Where(x => x != "PASSWORD").Concat(","), "METERS");
                else
                    command.CommandText = "SELECT * FROM " + tableName;

                exportTableDelegate(stream, command, tableName, limitRowNum, cancelToken);
            }
        }
        public void ImportDataFromDBLink(IOspreyDatabaseLinkService linkService, 
                                         Stream linkStream, 
                                         string remoteAddress, 
                                         IProgressIndicator progressIndicator,
                                         ICancellation cancelToken,
                                         bool useNrbf = true, 
                                         bool useJalteNiaFormat = false)
        {
            // Refuses the download unless the remote and local database version strings are
            // exactly equal. The highwater read here belongs to the remote database ID and is
            // passed to the link service, so that side can prepare its stream from that point.
            string remoteDbVersion = linkService.GetDatabaseVersion();
            string localDbVersion = ConfigDal.GetDatabaseVersion();
            if (remoteDbVersion != localDbVersion)
                throw new Exception(String.Format("Cannot download from DB link because DB versions do not match.\nThe local DB's version is {0} and the remote DB's version is {1}", localDbVersion, remoteDbVersion));
            var remoteDbID = linkService.GetDatabaseId();
            var highwater = ConfigDal.GetDbHighwater(remoteDbID);

            using (var conn = CreateConnection())
            {
                conn.Open();
                var lowWaterMarkRequestID = Guid.NewGuid().ToString();
                // The low water mark is keyed by a fresh GUID, and the finally block clears that
                // same key whether the import succeeds or throws.
                LowWaterMarkManager.SetLowWaterMark(lowWaterMarkRequestID);
                try
                {
                    Dictionary<string, Dictionary<int, int>> hyperTables;
                    // The metadata is imported and committed in its own transaction before any
                    // data table is read, so the rows that the data tables refer to are already in
                    // place when the data arrives.
                    using (var meta_tx = conn.BeginTransaction())
                    {
                        progressIndicator?.Update("Importing meta data from " + remoteAddress);
                        linkService.PrepareForDownload(highwater, useNrbf, useJalteNiaFormat);
                        // downloads all meta data in a transaction
                        hyperTables = ImportMetaTables(conn, linkStream, meta_tx, useNrbf, useJalteNiaFormat);
                        // now if we committed the meta data, we can start downloading the data we need
                        meta_tx.Commit();
                    }

                    if (hyperTables != null) // nrbf or useJalteNiaFormat
                        ImportDataTables(conn, linkStream, hyperTables, (s) =>
                        {
                            return linkService.IsDownloadComplete();
                        }, (s, t) =>
                        {
                            progressIndicator?.Update(string.Format("Importing data for {0} : {1:F3} MB read", t, ((float)s.Position / (1048576.0F))));
                        },
                           (tableName, h) =>
                           {
                               ConfigDal.SetDbHighwater(remoteDbID, tableName, h);
                           }, true, cancelToken, useNrbf, useJalteNiaFormat);
                }
                finally
                {
                    LowWaterMarkManager.ClearLowWaterMark(lowWaterMarkRequestID);
                }
            }
        }

        /// <summary>
        /// Writes one table with BinaryFormatter in this order: the schema table renamed to the
        /// table name, then a true flag plus the values array for each row, then a final false.
        /// With limitRowNum set and 10,000 rows per packet, 25,000 rows come out as packets of
        /// 10,000, 10,000 and 5,000, each headed by the same schema. Exactly 10,000 rows gives a
        /// single packet, because the limit is only checked when a further row is read.
        /// </summary>
        void ExportTableToStream(Stream stream, IDbCommand command, string tableName, bool limitRowNum, ICancellation cancelToken)
        {
            var formatter = new BinaryFormatter();
            using (var reader = command.ExecuteReader())
            {
                var schemaTable = reader.GetSchemaTable();
                schemaTable.TableName = tableName;
                formatter.Serialize(stream, schemaTable);

                // The schema table has one row per result column, so its view count gives the
                // column count. The one array is refilled and serialized for each row.
                var valuesArray = new object[schemaTable.DefaultView.Count];
                int tableRowNum = 0;
                int limit = (tableName == "MDATA_WAVES" || tableName == "MDATA_HYPER_WAVES") ? 500 : 10000; // keep hyperwaves packets small (< 2GB) so the client can get one enitre packet in the new service
                // Cancellation is checked after Read, so the row just read is dropped. The closing
                // false flag is still written, which leaves the stream ending on a complete
                // packet.
                while (reader.Read() && (cancelToken == null || !cancelToken.IsCancellationRequested))
                {
                    if (limitRowNum && tableRowNum == limit)
                    {
                        // row limit reached, time to serialize another packet of data
                        formatter.Serialize(stream, false); // no more data in this packet
                        // now serialize another schema table to to switch to a new packet of data (more efficient than putting it in the stream manually)
                        formatter.Serialize(stream, schemaTable);
                        tableRowNum = 0;
                    }
                    formatter.Serialize(stream, true); // this packet has a row in it
                    reader.GetValues(valuesArray);
                    formatter.Serialize(stream, valuesArray);
                    tableRowNum++;
                }
                // main table is done
                formatter.Serialize(stream, false); // no more data in this packet
            }
        }

        /// <summary>
        /// Writes the same packet sequence as ExportTableToStream, but through
        /// JalteNiaFormatHelper. The cancellation token's underlying token, or the default token
        /// when there is none, is passed to each write.
        /// </summary>
        private void ExportTableToJalteNiaFormat(Stream stream, IDbCommand command, string tableName, bool limitRowNum, ICancellation cancelToken)
        {
            using (var reader = command.ExecuteReader())
            {
                var schemaTable = reader.GetSchemaTable();
                schemaTable.TableName = tableName;
                JalteNiaFormatHelper.SerializeNext(stream, schemaTable, cancelToken?.TokenSource.Token ?? default);

                var valuesArray = new object[schemaTable.DefaultView.Count];
                int tableRowNum = 0;
                int limit = (tableName == "MDATA_WAVES" || tableName == "MDATA_HYPER_WAVES") ? 500 : 10000; // keep hyperwaves packets small (< 2GB) so the client can get one enitre packet in the new service
                while (reader.Read() && (cancelToken == null || !cancelToken.IsCancellationRequested))
                {
                    if (limitRowNum && tableRowNum == limit)
                    {
                        // row limit reached, time to serialize another packet of data
                        JalteNiaFormatHelper.SerializeNext(stream, false, cancelToken?.TokenSource.Token ?? default); // no more data in this packet
                        // now serialize another schema table to to switch to a new packet of data (more efficient than putting it in the stream manually)
                        JalteNiaFormatHelper.SerializeNext(stream, schemaTable, cancelToken?.TokenSource.Token ?? default);
                        tableRowNum = 0;
                    }
                    JalteNiaFormatHelper.SerializeNext(stream, true, cancelToken?.TokenSource.Token ?? default); // this packet has a row in it
                    reader.GetValues(valuesArray);
                    if (tableName == "MDATA_WAVES")
                    {
                        // The waveform column is found by its position among the public fields of
                        // Constants.Tables.MDataWaves.Columns. That class's field order must match
                        // the column order of SELECT * on MDATA_WAVES, or a different value is
                        // converted.
                        int waveformIndex = typeof(Constants.Tables.MDataWaves.Columns).GetFields().ToList().FindIndex(propInfo => propInfo.Name == "Waveform");
                        // A stored waveform is decoded from its NRBF-compressed bytes and
                        // re-encoded in the binary form with unity scale factors. The result is
                        // zlib-compressed at the optimal level. Null and DBNull values become an
                        // empty byte array, so every row carries a byte array in that column.
                        if (valuesArray[waveformIndex] != null && typeof(DBNull) != valuesArray[waveformIndex].GetType())
                        {
                            byte[] waveformNrbfCompressed = (byte[])valuesArray[waveformIndex];
                            valuesArray[waveformIndex] = ZlibStream.CompressBuffer(Waveform.ToBinaryFormatted(Waveform.FromNrbfCompressed(waveformNrbfCompressed), true, ScaleFactors.UnityFactorsWithCurrent, 1), CompressionLevel.Optimal);
                        }
                        else
                        {
                            valuesArray[waveformIndex] = Array.Empty<byte>();
                        }
                    }
                    JalteNiaFormatHelper.SerializeNext(stream, valuesArray, cancelToken?.TokenSource.Token ?? default);
                    tableRowNum++;
                }
                // main table is done
                JalteNiaFormatHelper.SerializeNext(stream, false, cancelToken?.TokenSource.Token ?? default); // no more data in this packet
            }
        }

        /// <summary>
        /// Exports the whole history of a meter point by calling the range export with the full
        /// DateTime range converted to UTC.
        /// </summary>
        public void ExportMeterPointDataToDbTransfer(string filename, 
                                                     int meterPointId,
                                                     string clientId,
                                                     IProgressIndicator progressIndicator, 
                                                     ICancellation cancelToken,
                                                     bool exportMeterKeys,
                                                     bool useNrbf = true, 
                                                     bool useJalteNiaFormat = false)
        {
            ExportMeterPointRangeDataToDbTransfer(filename, meterPointId, DateTime.MinValue.ToUniversalTime(), DateTime.MaxValue.ToUniversalTime(), clientId, progressIndicator, cancelToken, exportMeterKeys, useNrbf, useJalteNiaFormat);
        }

        /* Reduction with date filter.
 * All dates given to the function must be in UTC.
 * Only data which is greater than or equal to the PeriodStart and less
 * than the EndPeriod will be exported.
 * Log entries are filtered using the logged date.
 * All other data tables are filtered using the measurement date, in combination
 * with the meterpoint ID.
 */
        public void ExportMeterPointRangeDataToDbTransfer(string filename,
                                                     int meterPointId,
                                                    DateTime periodStartUtc,
                                                    DateTime periodEndUtc,
                                                     string clientId,
                                                     IProgressIndicator progressIndicator,
                                                     ICancellation cancelToken,
                                                     bool exportMeterKeys,
                                                     bool useNrbf = true,
                                                     bool useJalteNiaFormat = false)
        {
            // Both bounds are checked before any query runs. The range is half-open: a row dated
            // exactly at periodEndUtc is excluded from the data tables and the log entries.
            EnsureUniversalTime(periodStartUtc);
            EnsureUniversalTime(periodEndUtc);

            if (progressIndicator != null)
                progressIndicator.Update("Determining data scope");
            var meterPoint =  GetMeterPoint(meterPointId);
            var meterPointName = meterPoint.Name;
            // Returns null when cancelled. The cancellation test therefore has to come before the
            // Count check, or Count would be read on null.
            var meterSerialNumbers = GetMeterSerialNumbersForMeterPoint(meterPointId, periodStartUtc, periodEndUtc, cancelToken);
            // Both early returns happen before the FileStream is opened, so a cancelled or empty
            // export creates no file and leaves any existing file at that path untouched.
            if (cancelToken != null && cancelToken.IsCancellationRequested)
                return; // This function doesn't give us a way to know that the user cancelled the operation so just give them an empty export
            if (meterSerialNumbers.Count == 0)
            {
                _logger.Info("No data found for {0}, terminating export", meterPointName);
                return;
            }

            ExportTableDelegate exportTableDelegate = null;
            if (useNrbf || (!useJalteNiaFormat && !useNrbf))
            {
                exportTableDelegate = ExportTableToStream;
            }
            else if (useJalteNiaFormat)
            {
                exportTableDelegate = ExportTableToJalteNiaFormat;
            }
            using (FileStream fs = new FileStream(filename, FileMode.Create))
            {
                using (IDbConnection conn = CreateConnection())
                {
                    conn.Open();
                    Stream stream = fs;
                    // A name ending in "gz" wraps the file in a GZipStream. Disposing that wrapper
                    // at the end of the using block writes out the remaining compressed data.
                    if (filename.EndsWith("gz"))
                    {
                        stream = new GZipStream(fs, CompressionMode.Compress);
                    }
                    using (stream)
                    using (IDbCommand command = DbHelper.CreateDbCommand(conn))
                    {
                        string meterIDs = null;
                        string configKeys = null;
                        string configIDs = null;
                        List<int> meterIDArray = new List<int>();
                        // Each single quote is doubled so that every serial number stays a single
                        // SQL string literal; for example, O'B becomes 'O''B'. The values are
                        // joined with "','" inside the outer quotes.
                        string exportMetersSql = string.Format("SELECT * FROM METERS WHERE METER_SERIAL_NUMBER IN ('{0}')", meterSerialNumbers.Select(x => x?.Replace("'", "''")).Concat("','"));
                        command.CommandText = exportMetersSql;
                        using (var reader = command.ExecuteReader())
                        {
                            while (reader.Read())
                            {
                                // Assumes METER_ID is the first column that SELECT * returns from
                                // METERS.
                                meterIDArray.Add(reader.GetInt32(0));
                            }
                        }
                        // Builds a parenthesised SQL list; for example, IDs 3 and 7 give "(3,7)".
                        // This list is reused by the configuration key query and by the METERS
                        // export.
                        meterIDs = $"({meterIDArray.Concat(",")})";

                        command.CommandText = @$"
select INSTRUMENT_CONFIG_KEY from INSTRUMENT_CONFIGURATIONS
where METER_ID in {meterIDs} and METER_POINT_ID = {meterPointId}";

                        List<string> configKeyArray = new List<string>();
                        using (var reader = command.ExecuteReader())
                        {
                            while (reader.Read())
                            {
                                configKeyArray.Add(reader.GetString(0));
                            }
                        }
                        // Configuration keys are quoted and escaped in the same way as serial
                        // numbers; for example, keys A and B give ('A','B').
                        configKeys = $"('{configKeyArray.Select(x => x?.Replace("'", "''")).Concat("','")}')";

                        command.CommandText = $"select METERING_CONFIG_ID from METERING_CONFIG WHERE INSTRUMENT_CONFIG_KEY in {configKeys}";
                        List<int> configIDsArray = new List<int>();
                        using (var reader = command.ExecuteReader())
                        {
                            while (reader.Read())
                            {
                                configIDsArray.Add(reader.GetInt32(0));
                            }
                        }
                        
                        // IDs from METERING_CONFIG_VECTO are appended to the same list as those
                        // from METERING_CONFIG. The combined list then filters the
                        // METERING_CONFIG, VECTO, VECTO_META and METER_MONITORS exports alike.
                        command.CommandText = $"select METERING_CONFIG_ID from METERING_CONFIG_VECTO WHERE INSTRUMENT_CONFIG_KEY in {configKeys}";
                        using (var reader = command.ExecuteReader())
                        {
                            while (reader.Read())
                            {
                                configIDsArray.Add(reader.GetInt32(0));
                            }
                        }

                        configIDs = $"({configIDsArray.Concat(",")})";

                        // first export the meters, meter points, configurations, etc...
                        if (progressIndicator != null)
                            progressIndicator.Update("Processing meta data");
                        if (exportMeterKeys)
                            command.CommandText = string.Format($"SELECT * FROM METERS WHERE METER_ID in {meterIDs}");
                        else
                            command.CommandText = String.Format($"SELECT {Constants.Tables.Meters.Columns.AllColumns().Where(x => x != "PASSWORD").Concat(",")} FROM METERS WHERE METER_ID in {meterIDs}");
                        // Metadata tables are written without a row limit and with no cancellation
                        // token, so each one is a single packet that cannot be stopped partway
                        // through.
                        exportTableDelegate(stream, command, "METERS", false, null);

                        command.CommandText = "SELECT * FROM METER_POINTS WHERE METER_POINT_ID = " + meterPointId;
                        exportTableDelegate(stream, command, "METER_POINTS", false, null);

                        command.CommandText = "SELECT * FROM METERING_CONFIG WHERE METERING_CONFIG_ID IN " + configIDs;
                        exportTableDelegate(stream, command, "METERING_CONFIG", false, null);

                        command.CommandText = "SELECT * FROM METERING_CONFIG_VECTO WHERE METERING_CONFIG_ID IN " + configIDs;
                        exportTableDelegate(stream, command, "METERING_CONFIG_VECTO", false, null);

                        command.CommandText = "SELECT * FROM METERING_CONFIG_VECTO_META WHERE METERING_CONFIG_ID IN " + configIDs;
                        exportTableDelegate(stream, command, "METERING_CONFIG_VECTO_META", false, null);

                        command.CommandText = "SELECT * FROM METER_MONITORS WHERE METERING_CONFIG_ID IN " + configIDs;
                        exportTableDelegate(stream, command, "METER_MONITORS", false, null);

                        command.CommandText = "SELECT * FROM INSTRUMENT_CONFIGURATIONS WHERE INSTRUMENT_CONFIG_KEY IN " + configKeys;
                        exportTableDelegate(stream, command, "INSTRUMENT_CONFIGURATIONS", false, null);

                        command.CommandText = "SELECT * FROM SEGMENTS WHERE INSTRUMENT_CONFIG_KEY IN " + configKeys;
                        exportTableDelegate(stream, command, "SEGMENTS", false, null);

                        // Both date parameters are added to the command once. They stay attached
                        // while the command text changes, so the same values serve every data
                        // table and the LOG_ENTRIES query. Data tables are filtered by meter point
                        // and MEASUREMENT_DATE_UTC.
                        var dateFilter = $" WHERE METER_POINT_ID = {meterPointId} AND MEASUREMENT_DATE_UTC >= @fromDate AND MEASUREMENT_DATE_UTC < @toDate";
                        command.AddNewParameter("fromDate", periodStartUtc);
                        command.AddNewParameter("toDate", periodEndUtc);
                        foreach (var tableTag in SqlProvider.DataTableNames)
                        {
                            if (progressIndicator != null)
                                progressIndicator.Update("Processing " + tableTag);
                            command.CommandText = "SELECT * FROM " + tableTag + dateFilter;
                            // Data tables use the row limit and the cancellation token. A cancel
                            // therefore ends the current table early, with a closing packet, and
                            // each later table then writes only its schema and a false flag.
                            exportTableDelegate(stream, command, tableTag, true, cancelToken);
                        }
                        // and finally dump the log entries
                        if (progressIndicator != null)
                            progressIndicator.Update("Processing LOG_ENTRIES");
                        // Log entries are chosen by serial number, LOGGER matching any exported
                        // meter, and by DATE_LOGGED in the same half-open range. They are not
                        // filtered by meter point.
                        command.CommandText = String.Format("SELECT * FROM {0} WHERE {1} IN ('{2}') AND {3} >= @fromDate AND {3} < @toDate",
                                "LOG_ENTRIES", "LOGGER", meterSerialNumbers.Select(x => x?.Replace("'", "''")).Concat("','"), "DATE_LOGGED");
                        exportTableDelegate(stream, command, "LOG_ENTRIES", true, cancelToken);
                    }
                }
            }
        }

        /// <summary>
        /// Collects the distinct meter IDs that have rows for the meter point in any data table,
        /// then maps them to serial numbers through METERS. The HashSet removes IDs found in
        /// several tables. Returns null when cancellation is seen before a table query, and an
        /// empty list when no IDs are found.
        /// </summary>
        private List<string> GetMeterSerialNumbersForMeterPoint(int meterPointId, DateTime periodStartUtc, DateTime periodEndUtc, ICancellation cancelToken)
        {
            using (var conn = CreateConnection())
            {
                conn.Open();
                using (var command = conn.CreateCommand())
                {
                    var meterIDs = new HashSet<int>();
                    foreach (var table in SqlProvider.DataTableNames)
                    {
                        if (cancelToken != null && cancelToken.IsCancellationRequested)
                            return null;

                        command.CommandText = String.Format("SELECT DISTINCT METER_ID FROM {0} WHERE METER_POINT_ID = {1}", table, meterPointId);
                        // The timestamp filter is added only when the start is not
                        // DateTime.MinValue. Unlike the export, it uses TIMESTAMP_UTC with an
                        // inclusive upper bound, and the converted timestamps are placed into the
                        // text directly rather than as parameters.
                        if(periodStartUtc != DateTime.MinValue)
                        {
                            command.CommandText += String.Format(" AND TIMESTAMP_UTC >= {0} AND TIMESTAMP_UTC <= {1}", DuoData.ConvertTimestamp(periodStartUtc), DuoData.ConvertTimestamp(periodEndUtc));
                        }
                        using (var reader = command.ExecuteReader())
                        {
                            while (reader.Read())
                                meterIDs.Add(reader.GetField<int>(0)); // using this extension function for safe boxing
                        }
                    }
                    List<string> meterSerialNumbers = new List<string>();
                    if (meterIDs.Count == 0)
                        return meterSerialNumbers; // no data!

                    command.CommandText = String.Format("SELECT METER_SERIAL_NUMBER FROM METERS WHERE METER_ID in ({0})", meterIDs.Concat(","));
                    using (var reader = command.ExecuteReader())
                    {
                        while (reader.Read())
                            meterSerialNumbers.Add(reader.GetField<string>(0));
                        return meterSerialNumbers;
                    }
                }
            }
        }

        /// <summary>
        /// Returns an array of the meterpoint names which DO NOT match an existing meter point in the local Osprey configuration database.
        /// </summary>
        /// <param name="meterpointNames"></param>
        /// <returns>All meterpoint names which do NOT match an existing meter point.</returns>
        public string[] VerifyMeterpointsExist(string[] meterpointNames)
        {
            // Starts with every requested name, with duplicates collapsed, and removes each name
            // the query returns. Whatever is left was not found. The result is null when nothing
            // is left, which includes an empty input. Otherwise the array order follows the
            // HashSet and may differ from the input order.
            HashSet<string> notFoundMPNames = new HashSet<string>(meterpointNames);
            // Select all meterpoint names from the local Osprey configuration db which match any of the names given.
            using (IDbConnection conn = this.CreateConnection())
            {
                conn.Open();
                using (var command = conn.CreateCommand())
                {
                    command.CommandText = this.SqlProvider.SelectMeterpointNames(meterpointNames);
                    using (var reader = command.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            notFoundMPNames.Remove(reader.GetField<string>(0));
                        }
                    }
                }
            }
            if (0 == notFoundMPNames.Count)
                return null; // All meterpoints exist in the local Osprey configuration db.
            else
            {
                string[] notFoundMPNamesArray = new string[notFoundMPNames.Count];
                notFoundMPNames.CopyTo(notFoundMPNamesArray);
                return notFoundMPNamesArray;
            }
        }

        /// <summary>
        /// Maps the meter point's flag to the strings "T" or "F" for ELVOLIO_EXPORT_ENABLED, keyed
        /// by METER_POINT_ID.
        /// </summary>
        static IEnumerable<DbParameterMapping> ToMeterPointUpdateElvolioExportEnabledParams(MeterPoint meterPoint)
        {
            return new List<DbParameterMapping>
            {
                DbParameterMapping.Create("METER_POINT_ID", DbType.Int32, meterPoint.Id),
                DbParameterMapping.Create("ELVOLIO_EXPORT_ENABLED", DbType.String, meterPoint.ElvolioExportEnabled ? "T" : "F")
            };
        }

        public void UpdateMeterPointElvolioExportEnabled(int meterPointId, bool enabled)
        {
            // Only Id and the flag are set on this MeterPoint. The parameter mapping reads only
            // those two members, so no other meter point column is supplied to the update.
            var meterPoint = new MeterPoint { Id = meterPointId, ElvolioExportEnabled = enabled };
            this.ExecuteUpdate(this.SqlProvider.UpdateMeterPointElvolioExportEnabled(), meterPoint, ToMeterPointUpdateElvolioExportEnabledParams);
        }

        static IEnumerable<DbParameterMapping> ToMeterPointUpdateElvolioHwmsParams(MeterPoint meterPoint)
        {
            // Both high-water marks are bound as Int64, so values beyond the Int32 range are
            // passed through unchanged.
            return new List<DbParameterMapping>
            {
                DbParameterMapping.Create("METER_POINT_ID", DbType.Int32, meterPoint.Id),
                DbParameterMapping.Create("ELVOLIO_EXPORT_HWM_10M", DbType.Int64, meterPoint.ElvolioExportHwm10M),
                DbParameterMapping.Create("ELVOLIO_EXPORT_HWM_EVENTS", DbType.Int64, meterPoint.ElvolioExportHwmEvents)
            };
        }

        public void UpdateMeterPointElvolioHwms(int meterPointId, long hwm10M, long hwmEvents)
        {
            // A partial MeterPoint carries just the ID and the two high-water marks into the
            // provider's update statement.
            var meterPoint = new MeterPoint { Id = meterPointId, ElvolioExportHwm10M = hwm10M, ElvolioExportHwmEvents = hwmEvents };
            this.ExecuteUpdate(this.SqlProvider.UpdateMeterPointElvolioHwms(), meterPoint, ToMeterPointUpdateElvolioHwmsParams);
        }

        public void DeleteSelectedEvent(int meterpointId, DateTime eventStartTime, int monitorId)
        {
            using (IDbConnection conn = this.CreateConnection())
            {
                conn.Open();
                using (var command = conn.CreateCommand())
                {
                    // The provider builds the complete delete statement from the meter point,
                    // start time and monitor ID. It runs outside any transaction, and the affected
                    // row count is ignored.
                    command.CommandText = this.SqlProvider.DeleteSelectedEvent(meterpointId, eventStartTime, monitorId);
                    command.ExecuteNonQuery();
                }
            }

        }

        public List<HarmonicLinearization> GetTransducerTypes()
        {
            // Each row is mapped by ToTransducerType, and the results are collected into a list.
            return ExecuteReader<HarmonicLinearization>(SqlProvider.GetTransduscerTypes(), ToTransducerType).ToList();
        }
    }
}
