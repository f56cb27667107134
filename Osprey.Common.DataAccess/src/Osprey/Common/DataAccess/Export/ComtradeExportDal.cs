/*
 * Exports one meter point's stored measurements for a time range into a single zip file of
 * COMTRADE records. ExportComtrade opens the outer archive and, for each selected data kind, adds
 * a nested zip entry filled by one of the table exporters, deleting that entry again when nothing
 * was written. The phasor, oscillation-phasor and cycle exporters all delegate to ExportTableData,
 * which reads rows in timestamp order into a reused TableData buffer and splits them into chunks.
 * The waveform exporter instead expands each stored waveform into per-sample rows. Each non-empty
 * chunk becomes a .dat/.cfg pair through AddTableDataToZipComtrade, using column mappings loaded
 * from an embedded tab-separated resource.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Data;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Reflection;
using GSF.COMTRADE;
using FileFormats = Osprey.Common.DataContracts.FileFormats;
using Newtonsoft.Json;
using Osprey.Common.DataAccess;
using Osprey.Common.DataContracts;
using Osprey.Common.Interfaces;
using Osprey.Common.Interfaces.DataAccess;
using Osprey.Common.Services;
using Osprey.Common.DataContracts.Extensions;
using Osprey.Common.Interfaces.Providers;
using Osprey.Common.Interfaces.Services;
using System.Runtime.CompilerServices;
using System.Text;

namespace Osprey.Common.DataAccess.Export
{
    /// <summary>
    /// NonShared gives every import its own instance, so the constructor's mapping load runs once
    /// per instance.
    /// </summary>
    [Export(typeof(IComtradeExportDal))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public class ComtradeExportDal : DalBase<IOspreySqlProvider>, IComtradeExportDal
    {
        /// <summary>
        /// Column mappings per data kind, filled by LoadMappings from the resource's second column.
        /// The oscillation list is shared by the low, medium and high tables.
        /// </summary>
        private List<DataExportFieldMapping> _phasorFields;
        private List<DataExportFieldMapping> _oscPhasorFields;
        private List<DataExportFieldMapping> _cycleFields;

        /// <summary>
        /// Wave mappings must yield the columns V_1..V_4 and I_1..I_4, because
        /// ExportComtradeWaveforms looks those columns up by name.
        /// </summary>
        private List<DataExportFieldMapping> _waveFields;

        IOspreyLogger<OspreyCommonLogs> _logger = OspreyLogManager.GetLogger<OspreyCommonLogs>(true);

        /// <summary>
        /// Filled by MEF import after construction, so none of these can be used from the
        /// constructor.
        /// </summary>
        [Import(typeof(IOspreySqlProvider))]
        public override IOspreySqlProvider SqlProvider { get; set; }

        [Import(typeof(IMeterPointsDal))]
        public IMeterPointsDal MeterPointsDal { get; set; }

        [Import(typeof(IMeteringConfigDal))]
        public IMeteringConfigDal MeteringConfigDal { get; set; }

        /// <summary>
        /// LoadMappings needs only the embedded resource, not the imported DALs, so it can run
        /// before the imports are set.
        /// </summary>
        public ComtradeExportDal()
        {
            LoadMappings();
        }

        /// <summary>
        /// Each selected group goes into its own nested zip entry. Cancellation is checked before
        /// each group starts, and inside the readers.
        /// </summary>
        public void ExportComtrade(string fileFullName, int meterPointId, DateTime fromIncl, DateTime toExcl,
            bool exportPhasors = true, bool exportWaves = true, bool exportCycles = true, ICancellation cancellation = null, IProgressIndicator progressIndicator = null)
        {
            // The existing file is removed first because FileMode.CreateNew below throws if the
            // path already exists.
            if (File.Exists(fileFullName))
            {
                File.Delete(fileFullName);
            }
            // Null cancellation or progress arguments are replaced with default instances, so the
            // exporters can call them without null checks.
            cancellation ??= CancellationFactory.Create();
            progressIndicator ??= ProgressIndicatorFactory.Create( null);

            using (var fileStream = new FileStream(fileFullName, FileMode.CreateNew))
            {
                // Update mode is needed because ZipArchiveEntry.Delete is not supported on an
                // archive opened in Create mode. leaveOpen is true, so the outer using block
                // disposes the file stream.
                using (var archive = new ZipArchive(fileStream, ZipArchiveMode.Update, true))
                {
                    // All four phasor tables share one try block. An exception in one skips the
                    // tables after it in this group, is logged as a warning rather than rethrown,
                    // and still lets waves and cycles run.
                    if (exportPhasors && !cancellation.IsCancellationRequested)
                    {
                        try
                        {
                            // Each entry is created before its data is known. It is deleted when
                            // the exporter reports that no chunk was written, so empty tables
                            // leave no entry.
                            var zipArchiveEntry = archive.CreateEntry("phasors.zip");
                            if (!ExportComtradePhasorData(zipArchiveEntry, fileStream, meterPointId, fromIncl, toExcl, _phasorFields, cancellation, progressIndicator))
                            {
                                zipArchiveEntry.Delete();
                            }

                            // The low, medium and high oscillation tables all use the same
                            // _oscPhasorFields column list.
                            var zipArchiveEntryOscLow = archive.CreateEntry("osc_phasors_low.zip");
                            if (!ExportComtradeOscPhasorDataLow(zipArchiveEntryOscLow, fileStream, meterPointId, fromIncl, toExcl, _oscPhasorFields, cancellation, progressIndicator))
                            {
                                zipArchiveEntryOscLow.Delete();
                            }
                            var zipArchiveEntryOscMed = archive.CreateEntry("osc_phasors_med.zip");
                            if (!ExportComtradeOscPhasorDataMed(zipArchiveEntryOscMed, fileStream, meterPointId, fromIncl, toExcl, _oscPhasorFields, cancellation, progressIndicator))
                            {
                                zipArchiveEntryOscMed.Delete();
                            }
                            var zipArchiveEntryOscHigh = archive.CreateEntry("osc_phasors_high.zip");
                            if (!ExportComtradeOscPhasorDataHigh(zipArchiveEntryOscHigh, fileStream, meterPointId, fromIncl, toExcl, _oscPhasorFields, cancellation, progressIndicator))
                            {
                                zipArchiveEntryOscHigh.Delete();
                            }

                        }
                        catch (Exception ex)
                        {
                            _logger.Warn(OspreyCommonLogs.ErrorExportingComtradePhasors, "Error exporting COMTRADE phasors", ex);
                        }
                    }
                    // Runs even if the phasor group failed, because that failure was caught and
                    // logged above.
                    if (exportWaves && !cancellation.IsCancellationRequested)
                    {
                        try
                        {
                            var zipArchiveEntry = archive.CreateEntry("waves.zip");
                            if (!ExportComtradeWaveforms(zipArchiveEntry, fileStream, meterPointId, fromIncl, toExcl, _waveFields, cancellation, progressIndicator))
                            {
                                zipArchiveEntry.Delete();
                            }
                        }
                        catch (Exception ex)
                        {
                            _logger.Warn(OspreyCommonLogs.ErrorExportingComtradeWaves, "Error exporting COMTRADE phasors", ex);
                        }
                    }
                    if (exportCycles && !cancellation.IsCancellationRequested)
                    {
                        try
                        {
                            var zipArchiveEntry = archive.CreateEntry("cycles.zip");
                            if (!ExportComtradeCycleData(zipArchiveEntry, fileStream, meterPointId, fromIncl, toExcl, _cycleFields, cancellation, progressIndicator))
                            {
                                zipArchiveEntry.Delete();
                            }

                        }
                        catch (Exception ex)
                        {
                            _logger.Warn(OspreyCommonLogs.ErrorExportingComtradeCycles, "Error exporting COMTRADE phasors", ex);
                        }
                    }
                }

            }

            
        }

        /// <summary>
        /// Rebuilds all four lists from scratch. Each line is split on tabs into dest field, kind,
        /// source field, channel, description and unit.
        /// </summary>
        private void LoadMappings()
        {
            _phasorFields = new();
            _oscPhasorFields = new();
            _cycleFields = new();
            _waveFields = new();

            // Reads the mapping table compiled into this assembly as a manifest resource.
            var stream = Assembly.GetExecutingAssembly().GetManifestResourceStream(
                "Osprey.Common.DataAccess.ComtradeFieldMappings.txt");
            using StreamReader reader = new StreamReader(stream);
            // Splitting on '\n' and trimming only a trailing '\r' lets files with CRLF line endings
            // parse the same way, and keeps the tab before an empty last column.
            var lines = reader.ReadToEnd().Split('\n').Select(x=> x.TrimEnd('\r'));
            foreach (var line in lines)
            {
                var bits = line.Split('\t');
                // Lines with fewer than six columns, such as blank lines, are skipped.
                if (bits.Length < 6)
                    continue;

                // Lines whose kind column names none of the four known kinds map to null and are
                // skipped below.
                var list = bits[1] switch
                {
                    "Wave" => _waveFields,
                    "Cycle" => _cycleFields,
                    "Phasor" => _phasorFields,
                    "OscPhasor" => _oscPhasorFields,
                    _=>null
                };
                if (list == null)
                    continue;


                // Empty description or unit columns become null rather than empty strings. Channel
                // is null when the fourth column does not parse as an int.
                var mapping = new DataExportFieldMapping()
                {
                    DestField = bits[0].Trim(),
                    SourceField = bits[2].Trim(),
                    Channel = int.TryParse(bits[3], out var channel) ? channel : (int?)null,
                    Description = bits.Length>4 && bits[4].Length>0?bits[4] : null,
                    Unit = bits.Length>5 && bits[5].Length>0?bits[5] : null,
                };

                // A null Channel makes this lifted comparison false, so only numbered channels get
                // a suffix. For example, source "V" with channel 2 becomes "V_2" for both source
                // and destination.
                if (mapping.Channel >= 0)
                {
                    mapping.SourceField += "_" + mapping.Channel;
                    mapping.DestField += "_" + mapping.Channel;
                }

                list.Add(mapping);
            }
        }
        /// <summary>
        /// Writes rows startRow..startRow+numRowsToWrite-1 of the table as one COMTRADE record pair
        /// in the given archive.
        /// </summary>
        private void AddTableDataToZipComtrade(ZipArchive archive, MeterConfig mptConfig, TableData table,
            MonitorParameterTypes[] monitorParameterTypes, string[] unitsLookup,
            int startRow, int numRowsToWrite)
        {
            // Zero rows produce no entries, so an empty chunk never creates a file pair.
            if (numRowsToWrite == 0) return;

            // With ASCII output and no inline config, the data entry is named ".dat" and the
            // config goes into a separate ".cfg" entry.
            FileType fileType = FileType.Ascii;
            bool includeInlineConfig = false;
            
            // The first row's Timestamp value names both entries, which keeps each .dat and .cfg
            // pair matched by name.
            var startTimestamp = (long)table.GetCellValue<long>("Timestamp", startRow);

            string comtradeConfigFileContents = string.Empty;

            using (var dataFileEntryStream = archive.CreateEntry( $"{startTimestamp}{(includeInlineConfig?".cff":".dat")}").Open())
            {
                
                // EncodeTable writes the data rows to the open entry stream and returns the config
                // text. That is why the .cfg entry can only be written after this call.
                comtradeConfigFileContents= FileFormats.Comtrade.EncodeTable(mptConfig.MeterPointID.ToString(),
                    mptConfig,
                    table, monitorParameterTypes,unitsLookup,
                    dataFileEntryStream, fileType, includeInlineConfig,
                    startRow: startRow, numRowsToWrite: numRowsToWrite);
            }
            // The config entry is opened only after the data entry stream is disposed. A zip
            // archive allows one open entry stream at a time while writing.
            using (var dataFileEntryStream = archive.CreateEntry($"{startTimestamp}.cfg").Open())
            {
                using var streamWriter = new StreamWriter(dataFileEntryStream);
                streamWriter.Write(comtradeConfigFileContents);
            }
        }

        /// <summary>
        /// Shared reader for the row tables. It returns true when at least one chunk was written to
        /// the nested archive inside zipArchiveEntry.
        /// </summary>
        private bool ExportTableData(ZipArchiveEntry zipArchiveEntry,
            FileStream fileStream, int meterPointId, string tableName, string timestampCol, int maxRows,
            DateTime startTime, DateTime stopTime, List<DataExportFieldMapping> fields,
            ICancellation cancellation, IProgressIndicator progressIndicator)
        {

            var meterPoint = MeterPointsDal.GetMeterPoint(meterPointId);
            var meteringConfig = MeteringConfigDal.GetMeteringConfigForMeterPoint(meterPointId);
            var mptConfig = MeterConfig.Create(meterPoint, meteringConfig,
                Array.Empty<MonitorConfig>(), false);

            // A Timestamp column is prepended, so column 0 of both the query and the table is
            // TIMESTAMP_UTC. The GetInt64(0) call below depends on this order.
            fields = new List<DataExportFieldMapping>() {
                new DataExportFieldMapping(){SourceField = "TIMESTAMP_UTC", DestField = "Timestamp",Unit = "S", ParamType = MonitorParameterTypes.Time}
            }.Concat(fields).ToList();
            
            bool wroteData = false;

            using (var zipArchiveStream = zipArchiveEntry.Open())
            {
                using (var innerArchive = new ZipArchive(zipArchiveStream, ZipArchiveMode.Create, true))
                {

                    using (var connection = CreateConnection())
                    {
                        using (var command = connection.CreateCommand())
                        {
                            // The source field names, in mapping order, form the select list. The
                            // reader's columns therefore line up with the values array and the
                            // table's destination columns.
                            var fieldsString = fields.Select(x=>x.SourceField).Concat(",");

                            // Table and column names are spliced into the SQL text. Only the time
                            // bounds and meter point are bound as parameters.
                            command.CommandText = $"SELECT {fieldsString} FROM {tableName}" +
                                                  $" WHERE {timestampCol} >= @startTime AND {timestampCol} <= @stopTime AND METER_POINT_ID = @meterPointId" +
                                                  $" ORDER BY {timestampCol}";
                            command.AddNewParameter( "startTime", DbType.DateTime, startTime);
                            command.AddNewParameter("stopTime", DbType.DateTime, stopTime);
                            command.AddNewParameter("meterPointId", DbType.Int32, meterPointId);
                            connection.Open();
                            var dataReader = command.ExecuteReader();
                            
                            // One slot per selected column, reused for every row read.
                            var values = new object[fields.Count];
                            
                            // The buffer holds maxRows rows and is reused for every chunk.
                            // SetNumRows limits each chunk to the rows it actually filled.
                            var tableData = TableDataHandler.Create(maxRows, fields.Select(x => x.DestField));
                            // Starts at 1 only so the outer loop runs at least once. The outer
                            // loop ends after a pass that reads no rows.
                            int numRows = 1;

                            // Holds the first timestamp of the current chunk. MinValue marks that
                            // no row has been read yet in this chunk.
                            DateTime lastEntryTime = DateTime.MinValue;
                            while (numRows > 0)
                            {
                                numRows = 0;
                                DateTime lastEntryTime2 = DateTime.MinValue;
                                // A chunk ends on cancellation, when maxRows is reached, when the
                                // reader is exhausted, or on the time-span break below.
                                while (!cancellation.IsCancellationRequested && numRows < maxRows && dataReader.Read())
                                {
                                    dataReader.GetValues(values);
                                    tableData.SetRow(numRows,values);            
                                    numRows++;
                                    
                                    //Stop when we hit a gap in data
                                    lastEntryTime2 = DuoData.ConvertTimestamp(dataReader.GetInt64(0));
                                    // The span is measured from the chunk's first row, not from
                                    // the previous row. For example, rows at 10:00, 10:20 and
                                    // 10:31 close the chunk at 10:31, and that row is kept in the
                                    // chunk because it was already stored.
                                    if (lastEntryTime == DateTime.MinValue)
                                    {
                                        lastEntryTime = lastEntryTime2;
                                    }
                                    else if ((lastEntryTime2 - lastEntryTime).TotalMinutes > 30)
                                    {
                                        //more than half an hour has passed since last sample
                                        break;
                                    }

                                }
                                // After cancellation a partly filled chunk is still written. The
                                // next outer pass then reads nothing and the loop exits.
                                if (numRows > 0)
                                {
                                    tableData.SetNumRows(numRows);
                                    AddTableDataToZipComtrade(innerArchive, mptConfig, tableData,
                                        fields.Select(x => x.ParamType).ToArray(), 
                                        fields.Select(x=>x.Unit).ToArray(), 
                                        0, numRows);
                                    wroteData = true;
                                    progressIndicator.Update($"Added entry for {tableName} with {numRows} rows between {lastEntryTime} and {lastEntryTime2}");
                                    // Resetting the start time lets the next row begin a new
                                    // 30-minute window.
                                    lastEntryTime = DateTime.MinValue;
                                }
                            }
                        }
                    }
                }
            }

            return wroteData;
        }
        /// <summary>
        /// Phasor rows are chunked at up to 100,000 rows each.
        /// </summary>
        private bool ExportComtradePhasorData(ZipArchiveEntry zipArchiveEntry,
            FileStream fileStream, int meterPointId, DateTime startTime, DateTime stopTime,
            List<DataExportFieldMapping> fields,
            ICancellation cancellation, IProgressIndicator progressIndicator)
        {
            string tableName = "MDATA_SP";
            string timestampCol = "MEASUREMENT_DATE_UTC";
            int maxRows = 100000;
            return ExportTableData(zipArchiveEntry, fileStream, meterPointId, tableName, timestampCol, maxRows, startTime, stopTime, fields, cancellation, progressIndicator);
        }

        /// <summary>
        /// The three oscillation exporters differ only in table name. All use 100,000-row chunks.
        /// </summary>
        private bool ExportComtradeOscPhasorDataLow(ZipArchiveEntry zipArchiveEntry,
            FileStream fileStream, int meterPointId, DateTime startTime, DateTime stopTime,
            List<DataExportFieldMapping> fields,
            ICancellation cancellation, IProgressIndicator progressIndicator)
        {
            string tableName = "MDATA_OP_L";
            string timestampCol = "MEASUREMENT_DATE_UTC";
            int maxRows = 100000;
            return ExportTableData(zipArchiveEntry, fileStream, meterPointId, tableName, timestampCol, maxRows, startTime, stopTime, fields, cancellation, progressIndicator);
        }

        private bool ExportComtradeOscPhasorDataMed(ZipArchiveEntry zipArchiveEntry,
            FileStream fileStream, int meterPointId, DateTime startTime, DateTime stopTime,
            List<DataExportFieldMapping> fields,
            ICancellation cancellation, IProgressIndicator progressIndicator)
        {
            string tableName = "MDATA_OP_M";
            string timestampCol = "MEASUREMENT_DATE_UTC";
            int maxRows = 100000;
            return ExportTableData(zipArchiveEntry, fileStream, meterPointId, tableName, timestampCol, maxRows, startTime, stopTime, fields, cancellation, progressIndicator);
        }

        private bool ExportComtradeOscPhasorDataHigh(ZipArchiveEntry zipArchiveEntry,
            FileStream fileStream, int meterPointId, DateTime startTime, DateTime stopTime,
            List<DataExportFieldMapping> fields,
            ICancellation cancellation, IProgressIndicator progressIndicator)
        {
            string tableName = "MDATA_OP_H";
            string timestampCol = "MEASUREMENT_DATE_UTC";
            int maxRows = 100000;
            return ExportTableData(zipArchiveEntry, fileStream, meterPointId, tableName, timestampCol, maxRows, startTime, stopTime, fields, cancellation, progressIndicator);
        }

        /// <summary>
        /// Cycle rows use a smaller chunk of 10,000 rows.
        /// </summary>
        private bool ExportComtradeCycleData(ZipArchiveEntry zipArchiveEntry,
            FileStream fileStream, int meterPointId, DateTime startTime, DateTime stopTime,
            List<DataExportFieldMapping> fields,
            ICancellation cancellation, IProgressIndicator progressIndicator)
        {

            string tableName = "MDATA_CYCLE";
            string timestampCol = "MEASUREMENT_DATE_UTC";
            int maxRows = 10000;
            return ExportTableData(zipArchiveEntry, fileStream, meterPointId, tableName, timestampCol, maxRows, startTime, stopTime, fields, cancellation, progressIndicator);
        }

        /// <summary>
        /// Each database row holds a whole compressed waveform. Every sample becomes one table row,
        /// so chunking is counted in samples rather than records.
        /// </summary>
        private bool ExportComtradeWaveforms(ZipArchiveEntry zipArchiveEntry,
            FileStream fileStream, int meterPointId, DateTime startTime, DateTime stopTime,
            List<DataExportFieldMapping> fields,
            ICancellation cancellation, IProgressIndicator progressIndicator)
        {

            var meterPoint = MeterPointsDal.GetMeterPoint(meterPointId);
            var meteringConfig = MeteringConfigDal.GetMeteringConfigForMeterPoint(meterPointId);
            var mptConfig = MeterConfig.Create(meterPoint, meteringConfig,
                Array.Empty<MonitorConfig>(), false);

            string tableName = "MDATA_WAVES";
            string timestampCol = "MEASUREMENT_DATE_UTC";
            string waveformCol = "WAVEFORM";

            // maxRows works out to 100 × 10,000 = 1,000,000 sample rows per chunk.
            int thousands = 100;
            int maxRows = thousands * 10000;
            // The prepended Timestamp field becomes the first column, which is why Columns[0] is
            // used as the timestamp column below.
            fields = new List<DataExportFieldMapping>()
            {
                new DataExportFieldMapping(){SourceField = "TIMESTAMP_UTC", DestField = "Timestamp",Unit = "S", ParamType = MonitorParameterTypes.Time}
            }.Concat(fields).ToList();

            bool wroteData = false;

            using (var zipArchiveStream = zipArchiveEntry.Open())
            {
                using (var innerArchive = new ZipArchive(zipArchiveStream, ZipArchiveMode.Create, true))
                {

                    using (var connection = CreateConnection())
                    {
                        using (var command = connection.CreateCommand())
                        {

                            // Only the waveform blob column is selected. Timestamps come from the
                            // decoded waveform, not from a table column.
                            command.CommandText = $"SELECT {waveformCol} FROM {tableName}" +
                                                  $" WHERE {timestampCol} >= @startTime AND {timestampCol} <= @stopTime AND METER_POINT_ID = @meterPointId" +
                                                  $" ORDER BY {timestampCol}";
                            command.AddNewParameter("startTime", DbType.DateTime, startTime);
                            command.AddNewParameter("stopTime", DbType.DateTime, stopTime);
                            command.AddNewParameter("meterPointId", DbType.Int32, meterPointId);
                            connection.Open();
                            var dataReader = command.ExecuteReader();

                            // Capacity is 2,000,000, twice maxRows. The row limit is checked only
                            // before reading a record, and a whole waveform is then appended. For
                            // example, at 999,999 rows one more waveform still fits if it has at
                            // most 1,000,001 samples.
                            var tableData = TableDataHandler.Create(thousands * 20000, fields.Select(x => x.DestField));

                            // numRows is set to 1 only to enter the loop. maxRows is reassigned to
                            // the same 1,000,000.
                            int numRows = 0;

                            maxRows = thousands*10000;
                            numRows = 1;


                            while (numRows > 0)
                            {
                                numRows = 0;
                                (DateTime startTime, DateTime endTime)? firstLast = null;
                                while (!cancellation.IsCancellationRequested && numRows < maxRows && dataReader.Read())
                                {
                                    
                                    // The blob is decoded into a Waveform that carries its start
                                    // time, sample count, sample spacing and up to four voltage
                                    // and current channels.
                                    byte[] waveBytes = (byte[])dataReader.GetValue(0);

                                    var waveForm = Waveform.FromNrbfCompressed(waveBytes);
                                    var timestampColumn = tableData.Columns[0];
                                    // These lookups need mapped columns named V_1..V_4 and
                                    // I_1..I_4 to exist in the table.
                                    var vCol = new[]{
                                        tableData.GetColumn("V_1"),
                                        tableData.GetColumn("V_2"),
                                        tableData.GetColumn("V_3"),
                                        tableData.GetColumn("V_4"),
                                    };
                                    var iCol = new[]{
                                        tableData.GetColumn("I_1"),
                                        tableData.GetColumn("I_2"),
                                        tableData.GetColumn("I_3"),
                                        tableData.GetColumn("I_4"),
                                    };

                                    // Converts the waveform's DateTime start into the numeric form
                                    // stored in the timestamp column, so sample offsets can be
                                    // added to it.
                                    var startMs = DuoData.ConvertTimestamp(waveForm.StartTime);

                                    if (!firstLast.HasValue)
                                    {
                                        firstLast = (waveForm.StartTime, waveForm.StartTime);
                                    }

                                    // Samples are appended after the rows already in this chunk.
                                    int row = numRows;
                                    for (int i = 0; i < waveForm.SampleCount; i++)
                                    {
                                        // Each sample's time offset is i × SubSampleIncr ×
                                        // DuoInterSampleTicks / 10, truncated to long. For
                                        // example, i = 3, SubSampleIncr = 2 and
                                        // DuoInterSampleTicks = 50 give an offset of 30.
                                        timestampColumn[row] = startMs + (long)(i * waveForm.SubSampleIncr * waveForm.DuoInterSampleTicks / 10d);
                                        for (int j=0;j<4;j++)
                                        {
                                            // A missing sample array or channel leaves a null cell
                                            // instead of throwing.
                                            vCol[j][row] = waveForm.VSamples?[j]?[i];
                                            iCol[j][row] = waveForm.ISamples?[j]?[i];
                                        }

                                        row++;

                                    }

                                    numRows += waveForm.SampleCount;
                                    wroteData = true;

                                    //Stop when we hit a gap in data
                                    firstLast = (firstLast.Value.startTime, waveForm.StartTime);
                                    if ((firstLast.Value.endTime - firstLast.Value.startTime).TotalMinutes > 30)
                                    {
                                        //more than half an hour has passed since last sample
                                        break;
                                    }
                                }
                                // Rows beyond numRows may still hold values from an earlier chunk.
                                // SetNumRows keeps them out of the output.
                                if (numRows > 0)
                                {
                                    tableData.SetNumRows(numRows);
                                    AddTableDataToZipComtrade(innerArchive, mptConfig, tableData,
                                        fields.Select(x => x.ParamType).ToArray(), 
                                        fields.Select(x=>x.Unit).ToArray(), 
                                        0, numRows);

                                    // firstLast is always set here, because any counted rows came
                                    // from at least one waveform in this pass.
                                    progressIndicator.Update($"Added entry for {tableName} with {numRows} rows between {firstLast.Value.startTime} and {firstLast.Value.endTime}");
                                    wroteData = true;
                                }
                            }
                        }
                    }
                }
            }
            
            return wroteData;
        }
    }



}
