/*
 * Reads meter point identities, writes a meter point's data tables as CSV or XML entries of a zip,
 * and imports a DbTransfer stream into the local database. The text export runs one query per data
 * table on a single connection and adds each table's file to the zip once it is read, with the
 * waveform tables going to helpers of their own. The import reads one stream in a fixed order:
 * ImportMetaTables reads the leading meta tables in one transaction and builds a map per key
 * column from exported key to local key, then ImportDataTables inserts the remaining tables
 * through those maps. The two passes share _pendingSchema, which carries the first data table's
 * header from the meta pass to the data pass.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using GZipStream = System.IO.Compression.GZipStream;
using CompressionMode = System.IO.Compression.CompressionMode;
using System.Linq;
using System.Text;
using System.Threading;
using ICSharpCode.SharpZipLib.Zip;
using Osprey.Common.Data;
using Osprey.Common.DataContracts;
using Osprey.Common.DataContracts.Extensions;
using Osprey.Common.Helpers;
using Osprey.Common.Interfaces.DataAccess;
using Osprey.Common.Interfaces.Providers;
using Osprey.Common.Interfaces.Services;

namespace Osprey.Common.DataAccess
{
    /// <summary>
    /// Meter point look-ups by name and key, the text (CSV/XML) export, and the DbTransfer / database
    /// link import: the meta tables first (keys matched to the local rows or inserted, old key to new
    /// key kept per key column), then the data tables with their keys mapped.
    /// </summary>
    public partial class MeterPointsDal
    {
        /// <summary>
        /// Sortable 24-hour stamp with milliseconds, used for every date the text export writes.
        /// </summary>
        private const string TxtDateFormat = "yyyy-MM-dd HH:mm:ss.fff";

        /// <summary>A schema the meta import read that belongs to the data import.</summary>
        private DataTable _pendingSchema;

        /// <summary>
        /// Only the Kind is checked: a Local or Unspecified value throws even when its clock time
        /// is already UTC, so callers must build or convert their values with DateTimeKind.Utc.
        /// </summary>
        static void EnsureUniversalTime(DateTime value)
        {
            if (value.Kind != DateTimeKind.Utc)
                throw new ArgumentException("UTC date time expected.");
        }

        #region Look-ups

        /// <summary>
        /// Opens a connection of its own and runs the look-up with no transaction; the private
        /// overload below does the work.
        /// </summary>
        public int? GetMeterPointIDByName(string meterPointName, int serviceProviderId)
        {
            using (var conn = CreateConnection())
            {
                conn.Open();
                return GetMeterPointIDByName(conn, null, meterPointName, serviceProviderId);
            }
        }

        /// <summary>
        /// Overload that runs on a caller's connection and transaction, so the import can match
        /// rows inside its open meta transaction. The name and service provider id travel in a
        /// MeterPoint that ToMeterPointNameParams turns into parameters; the result is the
        /// METER_POINT_ID column read as int?.
        /// </summary>
        private int? GetMeterPointIDByName(IDbConnection connection, IDbTransaction transaction, string meterPointName, int serviceProviderId)
        {
            return ExecuteReaderSingle(SqlProvider.GetMeterPointIDByName(), new MeterPoint { Name = meterPointName, ServiceProviderId = serviceProviderId },
                ToMeterPointNameParams, r => r.GetField<int?>("METER_POINT_ID"), connection, transaction);
        }

        /// <summary>
        /// Same pattern as the name look-up: a fresh connection, no transaction, then the private
        /// overload.
        /// </summary>
        public int? GetMeteringConfigByMeterPointAndKey(int? meterPointId, string instrumentConfigKey)
        {
            using (var conn = CreateConnection())
            {
                conn.Open();
                return GetMeteringConfigByMeterPointAndKey(conn, null, meterPointId, instrumentConfigKey);
            }
        }

        /// <summary>
        /// Matches a metering config on the pair of meter point id and instrument config key; the
        /// meter point id may be null and is passed through as the parameter value.
        /// </summary>
        private int? GetMeteringConfigByMeterPointAndKey(IDbConnection connection, IDbTransaction transaction, int? meterPointId, string instrumentConfigKey)
        {
            return ExecuteReaderSingle(SqlProvider.GetMeteringConfigByMeterPointAndKey(), Tuple.Create(meterPointId, instrumentConfigKey),
                p => new[]
                {
                    DbParameterMapping.Create("METER_POINT_ID", DbType.Int32, p.Item1),
                    DbParameterMapping.Create("INSTRUMENT_CONFIG_KEY", DbType.String, p.Item2)
                },
                r => r.GetField<int?>("METERING_CONFIG_ID"), connection, transaction);
        }

        /// <summary>
        /// The meter point id goes into the SQL builder rather than into a parameter; each row's
        /// CONFIGURATION string becomes one list entry.
        /// </summary>
        public List<string> GetMeterConfigsSerialized(int meterPointId)
        {
            return ExecuteReader(SqlProvider.GetMeterConfigsSerialized(meterPointId), r => r.GetField<string>("CONFIGURATION"));
        }

        /// <summary>
        /// Look-up the METERS import uses to find an existing local meter by its serial number,
        /// inside the import transaction.
        /// </summary>
        private int? GetMeterIdBySerialNumber(IDbConnection connection, IDbTransaction transaction, string serialNumber, int serviceProviderId)
        {
            return ExecuteReaderSingle(SqlProvider.GetMeterIdBySerialNumber(), serialNumber,
                s => new[] { DbParameterMapping.Create("METER_SERIAL_NUMBER", DbType.String, s) },
                r => r.GetField<int?>("METER_ID"), connection, transaction);
        }

        /// <summary>
        /// Finds a local meter monitor by the pair of monitor id and metering config id; both ids
        /// are expected to be local ones already.
        /// </summary>
        private int? GetMeterMonitorIdByIds(IDbConnection connection, IDbTransaction transaction, int monitorId, int meteringConfigId)
        {
            return ExecuteReaderSingle(SqlProvider.GetMeterMonitorByIds(), Tuple.Create(monitorId, meteringConfigId),
                p => new[]
                {
                    DbParameterMapping.Create("MONITOR_ID", DbType.Int32, p.Item1),
                    DbParameterMapping.Create("METERING_CONFIG_ID", DbType.Int32, p.Item2)
                },
                r => r.GetField<int?>("METER_MONITOR_ID"), connection, transaction);
        }

        /// <summary>
        /// Finds a local segment by meter id, meter segment id and data store key, the three
        /// columns the SEGMENTS import matches on.
        /// </summary>
        private int? GetSegIdByMeterSegmentId(IDbConnection connection, IDbTransaction transaction, int meterId, int meterSegmentId, string dataStoreDbKey)
        {
            return ExecuteReaderSingle(SqlProvider.GetSegIDByMeterSegmentID(), Tuple.Create(meterId, meterSegmentId, dataStoreDbKey),
                p => new[]
                {
                    DbParameterMapping.Create("METER_ID", DbType.Int32, p.Item1),
                    DbParameterMapping.Create("METER_SEGMENT_ID", DbType.Int32, p.Item2),
                    DbParameterMapping.Create("DATASTORE_DB_KEY", DbType.String, p.Item3)
                },
                r => r.GetField<int?>("SEG_ID"), connection, transaction);
        }

        #endregion

        #region Text export

        /// <summary>
        /// Whole-history export: passing null for both period bounds selects the unfiltered query
        /// in the private overload.
        /// </summary>
        public void ExportMeterPointDataToTxt(string filename, int meterPointId, string clientId, bool isXml, bool includeContDiagnostics,
            IProgressIndicator progressIndicator, ICancellation cancelToken)
        {
            ExportMeterPointDataToTxt(filename, meterPointId, null, null, isXml, includeContDiagnostics, progressIndicator, cancelToken);
        }

        /// <summary>
        /// Both bounds are checked before any file or connection is opened, so a non-UTC bound
        /// leaves no zip behind.
        /// </summary>
        public void ExportMeterPointDataByRangeToTxt(string filename, int meterPointID, DateTime periodStartUtc, DateTime periodEndUtc, string clientId,
            bool isXml, bool includeContDiagnostics, IProgressIndicator progressIndicator, ICancellation cancelToken)
        {
            EnsureUniversalTime(periodStartUtc);
            EnsureUniversalTime(periodEndUtc);
            ExportMeterPointDataToTxt(filename, meterPointID, periodStartUtc, periodEndUtc, isXml, includeContDiagnostics, progressIndicator, cancelToken);
        }

        /// <summary>
        /// One zip: a CSV (or XML) file per data table of the meter point, the waveform tables split
        /// into files of their own; the continuous waves only with includeContDiagnostics.
        /// </summary>
        private void ExportMeterPointDataToTxt(string filename, int meterPointId, DateTime? periodStartUtc, DateTime? periodEndUtc, bool isXml,
            bool includeContDiagnostics, IProgressIndicator progressIndicator, ICancellation cancelToken)
        {
            // The meter point is read once for its name, which prefixes every entry; when it is
            // not found the numeric id is used, e.g. id 12 gives entries such as 12_<table>.csv.
            var meterPoint = GetMeterPoint(meterPointId);
            string filenamebase = meterPoint?.Name ?? meterPointId.ToString();
            // ZipFile.Create makes a new archive at filename; all tables share this archive and
            // one open connection.
            using (var zipFile = ZipFile.Create(filename))
            using (var conn = CreateConnection())
            {
                conn.Open();
                // Tables are written in the order SqlProvider.DataTableNames lists them, one query
                // and one zip entry (or set of entries) per table.
                foreach (var tableName in SqlProvider.DataTableNames)
                {
                    // Cancellation is checked only between tables, so a table already being read
                    // is finished first; what was committed to the zip up to then stays in it.
                    if (cancelToken != null && cancelToken.IsCancellationRequested)
                        break;
                    // Continuous waveform data is left out unless includeContDiagnostics is set.
                    if (tableName == "MDATA_CONT_WAVES" && !includeContDiagnostics)
                        continue;
                    progressIndicator?.Update("Processing table: " + tableName);
                    using (var cmd = DbHelper.CreateDbCommand(conn))
                    {
                        // Both date parameters are added whenever a start is given; the public
                        // callers pass both bounds or neither, so periodEndUtc.Value is present
                        // here.
                        if (periodStartUtc.HasValue)
                        {
                            cmd.CommandText = SqlProvider.SelectMeterPointDataByDate(tableName, meterPointId);
                            cmd.AddNewParameter("BEGIN_DATE", DbType.DateTime, periodStartUtc.Value);
                            cmd.AddNewParameter("END_DATE", DbType.DateTime, periodEndUtc.Value);
                        }
                        else
                            cmd.CommandText = SqlProvider.SelectMeterPointData(tableName, meterPointId);
                        using (var reader = cmd.ExecuteReader())
                        {
                            // The waveform tables are handed the open reader and the zip itself;
                            // those helpers add their own entries, so the continue skips the
                            // single-entry step below.
                            if (tableName == "MDATA_WAVES")
                            {
                                if (isXml)
                                    ExportWavesToXmlZip(zipFile, filenamebase, reader, TxtDateFormat, progressIndicator, cancelToken);
                                else
                                    ExportWavesToCsvZip(zipFile, filenamebase, reader, TxtDateFormat, progressIndicator, cancelToken);
                                continue;
                            }
                            if (tableName == "MDATA_HYPER_WAVES")
                            {
                                if (isXml)
                                    ExportHyperWavesToXmlZip(zipFile, filenamebase, reader, TxtDateFormat, progressIndicator, cancelToken);
                                else
                                    ExportHyperWavesToCsvZip(zipFile, filenamebase, reader, TxtDateFormat, progressIndicator, cancelToken);
                                continue;
                            }
                            // Every other table is first written whole into memory, then added as
                            // one entry.
                            var memoryStream = new MemoryStreamSource();
                            if (isXml)
                                WriteStreamData(memoryStream, sw => ExportTableToXml(sw, reader, TxtDateFormat, cancelToken));
                            else
                                WriteStreamData(memoryStream, sw => ExportTableToCsv(sw, reader, TxtDateFormat, cancelToken));
                            // Rewinds the stream so the zip reads the table from its start rather
                            // than from the end where the writer stopped.
                            memoryStream.Position = 0;
                            // Each table gets its own BeginUpdate/CommitUpdate, so the archive is
                            // rewritten once per table and a later failure keeps the entries
                            // already committed.
                            zipFile.BeginUpdate();
                            zipFile.Add(memoryStream, $"{filenamebase}_{tableName}.{(isXml ? "xml" : "csv")}");
                            zipFile.CommitUpdate();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Writes one query's result as CSV to a caller's stream; the caller supplies the SQL and
        /// owns outputStream, which stays open afterwards.
        /// </summary>
        public void ExportDataToTxtRawStream(string commandText, string tableName, string dateFormat, DateTime? periodStartUtc, DateTime? periodEndUtc, Stream outputStream)
        {
            using (var conn = CreateConnection())
            {
                conn.Open();
                using (var cmd = DbHelper.CreateDbCommand(conn))
                {
                    cmd.CommandText = commandText;
                    // Unlike the meter point export, each bound is optional on its own, so the SQL
                    // may use fromDate, toDate, both or neither.
                    if (periodStartUtc.HasValue)
                        cmd.AddNewParameter("fromDate", DbType.DateTime, periodStartUtc.Value);
                    if (periodEndUtc.HasValue)
                        cmd.AddNewParameter("toDate", DbType.DateTime, periodEndUtc.Value);
                    using (var reader = cmd.ExecuteReader())
                    {
                        // MDATA_WAVES rows go through the raw waveform writer instead of the plain
                        // table CSV, and no StreamWriter is created for them.
                        if (tableName == "MDATA_WAVES")
                        {
                            ExportWavesToCsvRaw(tableName, reader, dateFormat, null, null, outputStream);
                            return;
                        }
                        // UTF-8 without a byte order mark, 4096-character buffer, and leaveOpen
                        // true: disposing the writer flushes it but leaves outputStream open for
                        // the caller.
                        var writer = new StreamWriter(outputStream, new UTF8Encoding(false), 4096, true);
                        using (writer)
                            ExportTableToCsv(writer, reader, dateFormat, null);
                    }
                }
            }
        }

        #endregion

        #region DbTransfer import

        /// <summary>
        /// Imports a whole DbTransfer file. Meta tables are committed in one transaction before any
        /// data is read, so a failure there commits nothing; data packets then commit one by one,
        /// so a later failure keeps the packets before it.
        /// </summary>
        public void ImportDataFromDbTransferFile(string filename, string clientId, IProgressIndicator progressIndicator, ICancellation cancelToken,
            bool useNrbf = true, bool useJalteNiaFormat = false)
        {
            using (var fs = new FileStream(filename, FileMode.Open, FileAccess.Read))
            {
                Stream stream = fs;
                // Any name ending in "gz" is read through a decompressor; all others are read as
                // the file itself.
                if (filename.EndsWith("gz"))
                    stream = new GZipStream(fs, CompressionMode.Decompress);
                using (stream)
                using (var conn = CreateConnection())
                {
                    conn.Open();
                    Dictionary<string, Dictionary<int, int>> lookup;
                    // The meta import must finish and commit before ImportDataTables starts: the
                    // data rows are mapped through the lookup it returns and begin with the schema
                    // it leaves in _pendingSchema.
                    using (var metaTx = conn.BeginTransaction())
                    {
                        progressIndicator?.Update("Importing meta data from " + Path.GetFileName(filename));
                        lookup = ImportMetaTables(conn, stream, metaTx, useNrbf, useJalteNiaFormat);
                        metaTx.Commit();
                    }
                    // The file ends after the last table: the data import stops at the end of the file.
                    // A compressed file's position cannot tell (the decompressor may already hold its
                    // end with tables still unread), so there the import stops at the end of stream.
                    ImportDataTables(conn, stream, lookup, s => stream == fs && fs.Position >= fs.Length,
                        (s, t) => progressIndicator?.Update(string.Format("Importing data for {0} : {1:F3} MB read", t, fs.Position / 1048576.0F)),
                        null, false, cancelToken, useNrbf, useJalteNiaFormat);
                }
            }
        }

        /// <summary>
        /// Chooses the decoding of the stream: the JalteNiaFormatHelper set only when useNrbf is
        /// false and useJalteNiaFormat is true; any other pair, the defaults (true, false)
        /// included, gives NrbfHelper.
        /// </summary>
        private void GetDecoders(bool useNrbf, bool useJalteNiaFormat, out DecodeDataTableDelegate decodeTable, out DecodeBoolDelegate decodeBool,
            out DecodeDataTableValuesDelegate decodeValues)
        {
            // Both flags true still selects NRBF, since the first test needs useNrbf false.
            if (!useNrbf && useJalteNiaFormat)
            {
                decodeTable = JalteNiaFormatHelper.DecodeDataTable;
                decodeBool = JalteNiaFormatHelper.DecodeBool;
                decodeValues = JalteNiaFormatHelper.DecodeDataTableValues;
            }
            else
            {
                decodeTable = NrbfHelper.DecodeDataTable;
                decodeBool = NrbfHelper.DecodeBool;
                decodeValues = NrbfHelper.DecodeDataTableValues;
            }
        }

        /// <summary>
        /// Reads the meta tables at the head of the stream, up to the first data table. Each key column
        /// gets the map of exported key to local key (METER_ID, METER_POINT_ID, METERING_CONFIG_ID,
        /// METER_MONITOR_ID, SEG_ID); the data import maps its rows through them.
        /// </summary>
        private Dictionary<string, Dictionary<int, int>> ImportMetaTables(IDbConnection conn, Stream stream, IDbTransaction transaction,
            bool useNrbf, bool useJalteNiaFormat)
        {
            // The same three decoders serve every meta table: a schema, then per row a "more rows"
            // flag followed by the row's values.
            GetDecoders(useNrbf, useJalteNiaFormat, out var decodeTable, out var decodeBool, out var decodeValues);
            var lookup = new Dictionary<string, Dictionary<int, int>>();
            // LOG_ENTRIES counts as a data table here too, so meeting it also ends the meta pass.
            var dataTables = new HashSet<string>(SqlProvider.DataTableNames) { "LOG_ENTRIES" };
            // Cleared so a schema left by an earlier import cannot reach this one.
            _pendingSchema = null;
            // ROW_ID in the file is the other database's; the insert draws a new one.
            var rowId = new[] { Constants.Tables.RowIdColumn };
            // Meta tables are read one after another until the first data table or the end of the
            // stream; a file holding only meta tables ends through EndOfStreamException with
            // _pendingSchema still null.
            while (true)
            {
                DataTable schema;
                try
                {
                    // The header is already consumed from the stream when it turns out to belong
                    // to a data table, which is why it is kept rather than read again.
                    schema = decodeTable(stream, CancellationToken.None);
                }
                catch (EndOfStreamException)
                {
                    break;
                }
                if (dataTables.Contains(schema.TableName))
                {
                    // Handing the header over keeps the stream aligned: without it
                    // ImportDataTables would read that table's first row as a schema.
                    _pendingSchema = schema;
                    break;
                }
                // The first map for a column is stored as it is; a later table giving the same
                // column adds to it, overwriting any key already present, so the last mapping for
                // an exported key wins.
                void Merge(string column, Dictionary<int, int> keys)
                {
                    if (!lookup.TryGetValue(column, out var existing))
                        lookup[column] = keys;
                    else
                        foreach (var pair in keys)
                            existing[pair.Key] = pair.Value;
                }
                switch (schema.TableName)
                {
                    case "METERS":
                        // METERS rows are matched to local meters by serial number; the returned
                        // map becomes the METER_ID lookup that later tables and the data rows use.
                        Merge("METER_ID", ImportMeteringTemplatesTable("METER_ID", "METER_SERIAL_NUMBER", new Dictionary<string, string>(), lookup,
                            GetMeterIdBySerialNumber, conn, transaction, stream, schema, rowId, useNrbf, useJalteNiaFormat));
                        break;
                    case "METER_POINTS":
                        // METER_POINTS rows are matched by name; the METER_ID column is paired
                        // with the METERS table and the current lookup is passed in, so the METERS
                        // table has to come earlier in the stream for those ids to map.
                        Merge("METER_POINT_ID", ImportMeteringTemplatesTable("METER_POINT_ID", "METER_POINT_NAME",
                            new Dictionary<string, string> { { "METER_ID", "METERS" } }, lookup,
                            GetMeterPointIDByName, conn, transaction, stream, schema, rowId, useNrbf, useJalteNiaFormat));
                        break;
                    case "METERING_CONFIG":
                        Merge("METERING_CONFIG_ID", ImportMeteringConfigTable("METERING_CONFIG_ID", "METER_POINT_ID", "INSTRUMENT_CONFIG_KEY",
                            GetMeteringConfigByMeterPointAndKey, conn, transaction, stream, schema, rowId, lookup, useNrbf, useJalteNiaFormat));
                        break;
                    case "METERING_CONFIG_VECTO":
                    case "METERING_CONFIG_VECTO_META":
                        // The VECTO tables add no key map of their own; they receive lookup to map
                        // the keys they hold.
                        ImportVectoTable(conn, transaction, stream, schema, rowId, lookup, useNrbf, useJalteNiaFormat);
                        break;
                    case "METER_MONITORS":
                        Merge("METER_MONITOR_ID", ImportMeterMonitorsTable("METER_MONITOR_ID", "MONITOR_ID", "METERING_CONFIG_ID",
                            GetMeterMonitorIdByIds, conn, transaction, stream, schema, rowId, lookup, useNrbf, useJalteNiaFormat));
                        break;
                    case "SEGMENTS":
                        Merge("SEG_ID", ImportSegmentsTable("SEG_ID", "METER_ID", "METER_SEGMENT_ID", "DATASTORE_DB_KEY",
                            GetSegIdByMeterSegmentId, conn, transaction, stream, schema, rowId, lookup, useNrbf, useJalteNiaFormat));
                        break;
                    case "INSTRUMENT_CONFIGURATIONS":
                        // These configuration tables are keyed by the columns in the array rather
                        // than by an integer id, so nothing is merged into lookup.
                        ImportInstrumentConfigurationsTable(lookup, conn, transaction, stream, schema, new[] { "INSTRUMENT_CONFIG_KEY" }, useNrbf, useJalteNiaFormat);
                        break;
                    case "BLOB_DECODERS":
                        ImportInstrumentConfigurationsTable(lookup, conn, transaction, stream, schema, new[] { "BLOB_DECODER_KEY" }, useNrbf, useJalteNiaFormat);
                        break;
                    case "BLOB_DECODER_SETS":
                        ImportInstrumentConfigurationsTable(lookup, conn, transaction, stream, schema, new[] { "BLOB_DECODER_SET_KEY" }, useNrbf, useJalteNiaFormat);
                        break;
                    case "BLOB_DECODER_SET_MEMBERS":
                        // Set members are identified by the pair of set key and decoder key.
                        ImportInstrumentConfigurationsTable(lookup, conn, transaction, stream, schema, new[] { "BLOB_DECODER_SET_KEY", "BLOB_DECODER_KEY" }, useNrbf, useJalteNiaFormat);
                        break;
                    case "METER_PACKAGES":
                        ImportInstrumentConfigurationsTable(lookup, conn, transaction, stream, schema, new[] { "METER_ID", "PACKAGE_NAME" }, useNrbf, useJalteNiaFormat);
                        break;
                    default:
                        // a table this server does not keep: its rows are read past
                        while (decodeBool(stream, CancellationToken.None))
                            decodeValues(stream, CancellationToken.None);
                        break;
                }
            }
            // The result maps each key column name to exported id → local id, e.g.
            // lookup["METER_POINT_ID"][17] == 42 when exported point 17 was matched to or inserted
            // as local point 42.
            return lookup;
        }

        /// <summary>
        /// Reads the data tables (one or more packets each: schema, rows, end mark) until isDone says
        /// the stream is exhausted. The keys of each row are mapped through lookup; a row whose key has
        /// no local counterpart is left out. Each packet commits on its own; with trackHighwater the
        /// largest ROW_ID of the packet is handed to setHighwater after the commit.
        /// </summary>
        private void ImportDataTables(IDbConnection conn, Stream stream, Dictionary<string, Dictionary<int, int>> lookup,
            Func<Stream, bool> isDone, Action<Stream, string> progress, Action<string, long> setHighwater, bool trackHighwater,
            ICancellation cancelToken, bool useNrbf, bool useJalteNiaFormat)
        {
            // Each pass of the loop imports one packet: a schema, its rows, and the false flag
            // that ends them.
            GetDecoders(useNrbf, useJalteNiaFormat, out var decodeTable, out var decodeBool, out var decodeValues);
            // Cancellation is seen only between packets; a packet being read is finished and
            // committed first.
            while (cancelToken == null || !cancelToken.IsCancellationRequested)
            {
                // The pending schema from the meta pass is used once and cleared, so the next pass
                // reads a fresh header from the stream.
                DataTable schema = _pendingSchema;
                _pendingSchema = null;
                if (schema == null)
                {
                    // isDone is asked only before reading a new header; for the gzip import it is
                    // always false and the loop ends on EndOfStreamException instead.
                    if (isDone(stream))
                        break;
                    try
                    {
                        schema = decodeTable(stream, CancellationToken.None);
                    }
                    catch (EndOfStreamException)
                    {
                        break;
                    }
                }
                progress?.Invoke(stream, schema.TableName);
                // long.MinValue marks that no ROW_ID has been seen in this packet yet.
                long highwater = long.MinValue;
                using (var transaction = conn.BeginTransaction())
                {
                    // ROW_ID is left to the local insert, the same as in the meta import; the
                    // file's value is still read for the highwater.
                    var excluded = new HashSet<string> { Constants.Tables.RowIdColumn };
                    // The insert command's parameters are taken in schema column order with the
                    // excluded columns skipped; the param counter below relies on that order.
                    var cmd = BuildInsertCommand(conn, transaction, schema, excluded, null, false);
                    // A null command aborts the import; the packet's transaction is disposed
                    // uncommitted, while packets committed before it stay in the database.
                    if (cmd == null)
                        throw new Exception("Unable to import: file not as expected for " + schema.TableName);
                    using (cmd)
                    {
                        cmd.Transaction = transaction;
                        // The schema is a column-description table, one row per column, so its
                        // ColumnName values give the name of each position in a decoded row.
                        var columns = schema.DefaultView.Cast<DataRowView>().Select(r => (string)r["ColumnName"]).ToArray();
                        // Position of ROW_ID in a decoded row, or -1 when the table has none, in
                        // which case no highwater is gathered.
                        int rowIdOrdinal = Array.IndexOf(columns, Constants.Tables.RowIdColumn);
                        // Each true flag announces one more row; the false flag closes the packet.
                        while (decodeBool(stream, CancellationToken.None))
                        {
                            var row = decodeValues(stream, CancellationToken.None);
                            bool keep = true;
                            int param = 0;
                            // The loop also stops at the first unmapped key: the rest of the
                            // parameters are left unset, but that row is skipped below and never
                            // executed.
                            for (int ordinal = 0; ordinal < row.Length && keep; ordinal++)
                            {
                                // Excluded columns use no parameter, so param is not advanced for
                                // them.
                                if (excluded.Contains(columns[ordinal]))
                                    continue;
                                object value = row[ordinal];
                                // Only columns named in lookup are mapped; any other value, and
                                // any null, is written as it is (null as DBNull).
                                if (value != null && value != DBNull.Value && lookup.TryGetValue(columns[ordinal], out var keys))
                                {
                                    // Exported keys are read as Int32, e.g. METER_ID 17 with
                                    // lookup mapping 17 → 42 is written as 42; with no entry for
                                    // 17 the row refers to something not imported and is dropped.
                                    if (keys.TryGetValue(Convert.ToInt32(value), out var local))
                                        value = local;
                                    else
                                        keep = false;
                                }
                                ((IDbDataParameter)cmd.Parameters[param++]).Value = value ?? DBNull.Value;
                            }
                            // Dropped rows neither reach the database nor count toward the
                            // highwater.
                            if (!keep)
                                continue;
                            cmd.ExecuteNonQuery();
                            // The highwater is the largest ROW_ID among the inserted rows, taken
                            // from the file, not from the new local ids.
                            if (rowIdOrdinal >= 0 && row[rowIdOrdinal] != DBNull.Value)
                                highwater = Math.Max(highwater, Convert.ToInt64(row[rowIdOrdinal]));
                        }
                    }
                    // One commit per packet: rows of a packet appear together, and a failure in a
                    // later packet leaves this one in place.
                    transaction.Commit();
                }
                // Reported only after a successful commit, only when tracking is on with a
                // callback, and only when an inserted row carried a ROW_ID; the file import passes
                // false and null, so it never reports one.
                if (trackHighwater && setHighwater != null && highwater != long.MinValue)
                    setHighwater(schema.TableName, highwater);
            }
        }

        #endregion
    }
}
