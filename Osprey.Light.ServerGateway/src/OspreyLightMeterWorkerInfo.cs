/*
 * Writes decoded meter data into a Firebird database: segments, frequency, trend statistics,
 * billing, synchro and oscillation phasors, system events, telemetry, waveforms and alerts. Most
 * writers use a prepared command from the base class, assign the caller's transaction and fill
 * parameters by position for each row. Each row's meter point and segment IDs are first translated
 * through caller-supplied lookups, and a row whose ID is missing is logged and skipped. Firebird
 * error 335544665, or a message about a primary or unique key violation, is ignored, while other
 * failures are logged or rethrown. Phasors are decoded into per-band table handlers and then
 * upserted in bulk through ExecuteInsertTableDataCommand.
 */
using FirebirdSql.Data.FirebirdClient;
using Osprey.Common;
using Osprey.Common.DataContracts;
using Osprey.Common.DataContracts.DataTables;
using Osprey.Common.DataContracts.Extensions;
using Osprey.Common.DataContracts.Framework;
using Osprey.Common.Interfaces.DataAccess;
using Osprey.Common.Interfaces.Services;
using Osprey.Common.ServerGateway;
using Osprey.Common.Services;
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition.Hosting;
using System.ComponentModel.Design;
using System.Data;
using System.Diagnostics;
using System.Linq;
using System.IO.Compression;
using System.Text.Json;
using System.Reflection.Emit;
using System.Runtime.Serialization.Formatters.Binary;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.IO;

namespace Osprey.Light.ServerGateway
{
    /// <summary>
    /// Firebird flavour of the meter worker. The base class owns the connection and the prepared
    /// insert commands, and this class casts them to the Firebird provider's types, so DbConnection
    /// and every command must really be Firebird objects.
    /// </summary>
    public class OspreyLightMeterWorkerInfo : MeterWorkerInfoBase
    {
        /// <summary>
        /// Each instance fetches its own logger. It serves the warnings and errors for skipped rows
        /// and failed commands.
        /// </summary>
        private IOspreyNLogger _logger = OspreyLogManager.GetNLogger();
        /// <summary>
        /// Shared by all instances. InsertSystemEvents drops meter log entries whose mapped level
        /// is below this value. It starts at Info until the static constructor has run.
        /// </summary>
        private static LogLevelEnum _minLogLevel=LogLevelEnum.Info;

        /// <summary>
        /// Runs once when the type is first used, so a change to the environment value takes effect
        /// only after a restart.
        /// </summary>
        static OspreyLightMeterWorkerInfo()
        {
            SetMinLogLevel();
        }

        /// <summary>
        /// Resolves the configuration service through the MEF container. Reading the level here
        /// rather than per call means every event import in the process uses the same threshold.
        /// </summary>
        private static void SetMinLogLevel()
        {
            try
            {
                // The environment value "Osprey.ElveTecLogLevel" overrides the Info default.
                // Any failure while composing or reading it leaves the default in place.
                _minLogLevel = MefComposer.Instance.Container.GetExport<IOspreyConfigDal>().Value.GetEnvironmentValue<LogLevelEnum>("Osprey.ElveTecLogLevel", _minLogLevel);
            }
            catch (Exception ex)
            {
                // A failure is written to the console instead of the logger, and type
                // initialisation goes on with Info as the level.
                Console.WriteLine(ex);
            }
        }

        /// <summary>
        /// ReadCommitted lets each insert see rows committed by other transactions. The existence
        /// check in ExecuteInsertSegmentsCommand depends on that.
        /// </summary>
        public override IDbTransaction BeginTransaction()
        {
            return ((FbConnection)this.DbConnection).BeginTransaction(IsolationLevel.ReadCommitted);
        }

        protected override IDbDataParameter CreateInputParameter(IDbCommand command, string parameterName, DbType dbType)
        {
            FbParameter paramater = (FbParameter)command.CreateParameter();
            paramater.ParameterName = '@' + parameterName;
            paramater.Direction = ParameterDirection.Input;
            // DateTime maps to TIMESTAMP, Double to DOUBLE PRECISION, and Binary to the binary
            // type with a UTF-8 charset. Any other type is passed through as a DbType.
            switch (dbType)
            {
                case DbType.DateTime:
                    paramater.FbDbType = FbDbType.TimeStamp;
                    break;
                case DbType.Double:
                    paramater.FbDbType = FbDbType.Double;
                    break;
                case DbType.Binary:
                    paramater.FbDbType = FbDbType.Binary;
                    paramater.Charset = FbCharset.Utf8;
                    break;
                // AnsiString is left alone, so the provider's default type for a new parameter
                // applies.
                case DbType.AnsiString:
                    break;
                default:
                    paramater.DbType = dbType;
                    break;
            }

            return paramater;
        }

        /// <summary>
        /// The Firebird SQL text needs no rewriting, so the base class hook does nothing here.
        /// </summary>
        protected override void FixCommandText(IDbCommand command)
        {

        }

        /// <summary>
        /// Inserts each segment only when no row already matches its meter, segment ID,
        /// configuration key and datastore key. Re-importing the same data does not create
        /// duplicates.
        /// </summary>
        public override void ExecuteInsertSegmentsCommand(int meterId,
                                                          int serviceProviderId,
                                                          string datastoreDBId,
                                                          SegmentsTable data,
                                                          Dictionary<int, int> meterPointLookup,
                                                          IDbTransaction transaction)
        {
            // The prepared insert is shared between calls, so the transaction has to be assigned
            // again on each call.
            FbCommand command = (FbCommand)this.InsertSegmentsCommand;
            command.Transaction = (FbTransaction)transaction;

            // A separate counting query runs in the same transaction, so it sees segments inserted
            // earlier in this loop.
            var checkCommand = this.DbConnection.CreateCommand();
            checkCommand.Transaction = transaction;
            const string sqlCheckStatement = "SELECT COUNT(1) FROM SEGMENTS WHERE METER_ID = @METER_ID" +
                " AND METER_SEGMENT_ID = @METER_SEGMENT_ID AND INSTRUMENT_CONFIG_KEY = @INSTRUMENT_CONFIG_KEY AND DATASTORE_DB_KEY = @DATASTORE_DB_KEY";
            checkCommand.CommandText = sqlCheckStatement;
            checkCommand.AddNewParameter("METER_ID", meterId);
            // These two parameters get no value yet. They are filled for each segment below, by
            // position: 1 is METER_SEGMENT_ID and 2 is INSTRUMENT_CONFIG_KEY, following the order
            // in which they are added.
            checkCommand.AddNewParameter("METER_SEGMENT_ID");
            checkCommand.AddNewParameter("INSTRUMENT_CONFIG_KEY");
            checkCommand.AddNewParameter("DATASTORE_DB_KEY", datastoreDBId);

            for (int i = 0; i < data.SegmentID.Length; i++)
            {
                ((IDataParameter)checkCommand.Parameters[1]).Value = data.SegmentID[i];
                ((IDataParameter)checkCommand.Parameters[2]).Value = data.ConfigKey[i];
                // Convert.ToInt32 accepts the 64-bit count that comes back as a long. A direct
                // cast of the boxed value to int would throw.
                var count = Convert.ToInt32(checkCommand.ExecuteScalar()); // COUNT is a BIGINT in Firebird 3
                if (count == 0)
                {
                    // The counter restarts at zero for every row, so the values line up with the
                    // insert's parameter order: meter, segment, timestamp, meter point, config
                    // key, decoder set key, datastore.
                    int index = 0; //this is important!
                    command.Parameters[index++].Value = meterId;
                    command.Parameters[index++].Value = data.SegmentID[i];
                    command.Parameters[index++].Value = data.Timestamp[i];

                    int meterpointId;
                    // The instrument's meter point ID has to be translated into the database's
                    // meter point ID. Without a mapping the segment is logged and not inserted.
                    if (!meterPointLookup.TryGetValue(data.MeterPointID[i], out meterpointId))
                    {
                        _logger.Warn("Unable to insert segment {0} created at {1} - meter point could not be looked up for instrument meterpointid={2}",
                                     data.SegmentID[i], data.Timestamp[i], data.MeterPointID[i]);
                        continue;
                    }

                    command.Parameters[index++].Value = meterpointId;
                    command.Parameters[index++].Value = data.ConfigKey[i];
                    command.Parameters[index++].Value = data.BlobDecoderSetKey[i];
                    command.Parameters[index++].Value = datastoreDBId;
                    try
                    {
                        command.ExecuteNonQuery();
                    }
                    catch (Exception ex)
                    {
                        // Only a duplicate-key message is tolerated, matched by text. Any other
                        // failure is rethrown, which stops the remaining segments and leaves the
                        // transaction to the caller.
                        if (!ex.Message.StartsWith("violation of PRIMARY or UNIQUE KEY constraint"))
                        {
                            throw;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Writes one frequency row per data entry, using the translated meter point and segment
        /// IDs. The serviceProviderId argument is stored with each row.
        /// </summary>
        public override void ExecuteInsertFrequencyCommand(int meterId, int serviceProviderId, MDATA_10SF data, Dictionary<int, int> segmentIdToSegmentIdMap, Dictionary<int, int> meterPointLookup, IDbTransaction transaction)
        {
            FbCommand command = (FbCommand)this.InsertFrequencyCommand;
            for (int i = 0; i < data.FrequencyDataID.Length; i++)
            {
                // A zero ID marks an empty slot. It is skipped, and the loop carries on with later
                // entries.
                if (data.FrequencyDataID[i] == 0)
                    continue;

                int meterpointId;
                if (!meterPointLookup.TryGetValue(data.METER_POINT_ID[i], out meterpointId))
                {
                    _logger.Error(string.Format("Unable to load frequency row at {0} - meterpoint ID {1} not found in lookup ",
                                                data.MEASUREMENT_DATE_UTC[i], data.METER_POINT_ID[i]));
                    continue;
                }

                int segmentId;
                if (!segmentIdToSegmentIdMap.TryGetValue(data.SEG_ID[i], out segmentId))
                {
                    _logger.Error(string.Format("Unable to load frequency row at {0} - segment ID {1} not found in lookup ",
                                                data.MEASUREMENT_DATE_UTC[i], data.SEG_ID[i]));
                    continue;
                }

                {
                    int index = 0; //this is important!
                    command.Parameters[index++].Value = data.MEASUREMENT_DATE_UTC[i];
                    // The measurement date is stored twice: as a date and in the numeric form
                    // produced by DuoData.ConvertTimestamp.
                    command.Parameters[index++].Value = DuoData.ConvertTimestamp(data.MEASUREMENT_DATE_UTC[i]);
                    command.Parameters[index++].Value = serviceProviderId;
                    command.Parameters[index++].Value = meterId;
                    command.Parameters[index++].Value = meterpointId;
                    command.Parameters[index++].Value = segmentId;
                    command.Parameters[index++].Value = data.M_FREQUENCY[i];
                    // A missing or short IEC flag array stores 0 for that row instead of failing.
                    // For example, a 3-element array gives 0 for row index 5.
                    command.Parameters[index++].Value = (data.IecFlagged != null && data.IecFlagged.Length > i) ? data.IecFlagged[i] : (byte)0;

                    command.Transaction = (FbTransaction)transaction;
                    try
                    {
                        command.ExecuteNonQuery();
                    }
                    catch (Exception ex)
                    {
                        // Error 335544665 is dropped silently. Any other failure is logged with
                        // the SQL text and parameter values, and the loop moves on to the next
                        // row.
                        if (ex is not FbException fbException || fbException.ErrorCode != 335544665)
                        {
                            LogCommandError(command, ex);
                        }
                    }
                }
            }
        }


        /// <summary>
        /// Shared body for the hourly and daily trend statistics. Each statistic in a row becomes
        /// its own database row, keyed by channel name and holding the statistic serialised as
        /// JSON.
        /// </summary>
        private void ExecuteInsertTrendStatsCommand(int meterId, int serviceProviderId, TrendStatsTable data,
            Dictionary<int, int> meterPointLookup, bool isHourly, IDbTransaction transaction)
        {
            // The flag only chooses which prepared command is used. Both commands take the same
            // parameter layout.
            var command = (FbCommand)(isHourly ? this.InsertTrendStatsHourlyCommand : this.InsertTrendStatsDailyCommand);

            for (int i = 0; i < data.TrendStatsID.Length; i++)
            {
                if (data.TrendStatsID[i] == 0)
                {
                    continue;
                }

                // GetStats may return null, and the `?.` checks on the loops below then give no
                // inserts for that row.
                var row = data.GetStats(i);

                int meterpointId;
                if (!meterPointLookup.TryGetValue(data.MeterPointID[i], out meterpointId))
                {
                    _logger.Error($"Unable to load TrendStats (Hourly = {isHourly}) row at {data.Timestamp[i]} - meterpoint ID {data.MeterPointID[i]} not found in lookup ");
                    continue;
                }

                // The first six parameters (timestamp, converted timestamp, provider, meter, meter
                // point, trend period) are the same for every statistic of this row. After these
                // lines `index` points at the name slot.
                int index = 0; //this is important!
                command.Parameters[index++].Value = data.Timestamp[i];
                command.Parameters[index++].Value = DuoData.ConvertTimestamp(data.Timestamp[i]);
                command.Parameters[index++].Value = serviceProviderId;
                command.Parameters[index++].Value = meterId;
                command.Parameters[index++].Value = meterpointId;
                command.Parameters[index++].Value = data.TrendPeriod[i];

                command.Transaction = (FbTransaction)transaction;

                // Only slots index and index+1 change inside these loops, so one row's statistics
                // reuse the fixed values already set. For example, Rms {"V1"} plus Harm {"V1"}
                // executes twice, with names "V1" and "H_V1".
                foreach (var pair in row?.Rms ?? new Dictionary<string, TrendStatistics.Statistics>())
                {
                    command.Parameters[index].Value = pair.Key;
                    command.Parameters[index + 1].Value = JsonSerializer.Serialize(pair.Value);
                    try
                    {
                        command.ExecuteNonQuery();
                    }
                    catch (Exception ex)
                    {
                        if (ex is not FbException fbException || fbException.ErrorCode != 335544665)
                        {
                            LogCommandError(command, ex);
                        }
                    }
                }

                // The "H_" prefix keeps harmonic entries apart from the RMS entry of the same
                // channel. The value is an array of statistics serialised as one JSON string.
                foreach (var pair in row?.Harm ?? new Dictionary<string, TrendStatistics.Statistics[]>())
                {
                    command.Parameters[index].Value = "H_" + pair.Key;
                    command.Parameters[index + 1].Value = JsonSerializer.Serialize(pair.Value);
                    try
                    {
                        command.ExecuteNonQuery();
                    }
                    catch (Exception ex)
                    {
                        if (ex is not FbException fbException || fbException.ErrorCode != 335544665)
                        {
                            LogCommandError(command, ex);
                        }
                    }
                }

                // The "I_" prefix marks the IHarm set. Apart from that, these entries are stored
                // the same way as the H_ ones.
                foreach (var pair in row?.IHarm ?? new Dictionary<string, TrendStatistics.Statistics[]>())
                {
                    command.Parameters[index].Value = "I_" + pair.Key;
                    command.Parameters[index + 1].Value = JsonSerializer.Serialize(pair.Value);
                    try
                    {
                        command.ExecuteNonQuery();
                    }
                    catch (Exception ex)
                    {
                        if (ex is not FbException fbException || fbException.ErrorCode != 335544665)
                        {
                            LogCommandError(command, ex);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Thin entry point that picks the hourly command.
        /// </summary>
        public override void ExecuteInsertTrendStatsHourlyCommand(int meterId, int serviceProviderId, TrendStatsTable data, Dictionary<int, int> meterPointLookup, IDbTransaction transaction)
        {
            ExecuteInsertTrendStatsCommand(meterId, serviceProviderId, data, meterPointLookup, true, transaction);
        }

        /// <summary>
        /// Thin entry point that picks the daily command.
        /// </summary>
        public override void ExecuteInsertTrendStatsDailyCommand(int meterId, int serviceProviderId, TrendStatsTable data, Dictionary<int, int> meterPointLookup, IDbTransaction transaction)
        {
            ExecuteInsertTrendStatsCommand(meterId, serviceProviderId, data, meterPointLookup, false, transaction);
        }

        /// <summary>
        /// Writes one billing row per entry. Unlike the frequency and trend writers, it does not
        /// skip entries by a zero ID.
        /// </summary>
        public override void ExecuteInsertBillingCommand(int meterId, int serviceProviderId, BillingMeterTable data, Dictionary<int, int> meterPointLookup, IDbTransaction transaction)
        {
            FbCommand command = (FbCommand)this.InsertBillingCommand;
            for (int i = 0; i < data.BillingID.Length; i++)
            {
                int meterpointId;
                if (!meterPointLookup.TryGetValue(data.MeterPointID[i], out meterpointId))
                {
                    _logger.Error(string.Format("Unable to load billing row at {0} - meterpoint ID {1} not found in lookup ",
                                                data.Timestamp[i], data.MeterPointID[i]));
                    continue;
                }

                int index = 0; //this is important!
                command.Parameters[index++].Value = data.Timestamp[i];
                command.Parameters[index++].Value = DuoData.ConvertTimestamp(data.Timestamp[i]);
                command.Parameters[index++].Value = serviceProviderId;
                command.Parameters[index++].Value = meterId;
                command.Parameters[index++].Value = meterpointId;
                command.Parameters[index++].Value = data.SampleCount[i];
                // When the floating-point energy arrays are present they take priority over the
                // older integer arrays, index for index.
                command.Parameters[index++].Value = data.VAhDouble != null ? data.VAhDouble[i] : data.VAh[i];
                command.Parameters[index++].Value = data.WhDouble != null ? data.WhDouble[i] : data.Wh[i];
                // VARh has no integer fallback, so a table without the double array stores NULL.
                command.Parameters[index++].Value = data.VARhDouble != null ? data.VARhDouble[i] : (object)null;

                command.Transaction = (FbTransaction)transaction;
                try
                {
                    command.ExecuteNonQuery();
                }
                catch (Exception ex)
                {
                    if (ex is not FbException fbException || fbException.ErrorCode != 335544665)
                    {
                        LogCommandError(command, ex);
                    }
                }
            }
        }


        /// <summary>
        /// Decodes compressed synchro and oscillation phasor blobs into four table handlers, one
        /// for each band. Each non-empty handler is then upserted in bulk. Rows go into the
        /// handlers' buffers first, and nothing reaches the database until the loop has finished.
        /// </summary>
        public void ExecuteInsertSynchroPhasorsCommand(
            int meterId,
            int serviceProviderId,
            DuoData duoData,
            PhasorsTable phasorData,
            Dictionary<int, DecoderSet> ospreySegToDecoderMap,
            Dictionary<int, int> segmentIdToSegmentIdMap,
            Dictionary<int, int> meterPointLookup,
            Dictionary<int, MeterConfig> segmentIdToConfigMap,
            IDbTransaction transaction,
            CancellationTokenSource cancelToken,
            Version? firmwareVersion = null)
        {
            // The four field mappers describe the column layout for the core synchro phasor band
            // and the high, mid and low oscillation bands. Each handler keeps to its own mapper.
            var service = MefComposer.Instance.Container.GetExport<IBlobDecoderDal>().Value;
            var core = service.GetFieldMapper(FieldMapperTypes.MDATA_SP);
            var high = service.GetFieldMapper(FieldMapperTypes.MDATA_OP_H);
            var mid = service.GetFieldMapper(FieldMapperTypes.MDATA_OP_M);
            var low = service.GetFieldMapper(FieldMapperTypes.MDATA_OP_L);
            var tableDataCore = new TableDataHandler(0, core);
            var tableDataHigh = new TableDataHandler(0, high);
            var tableDataMid = new TableDataHandler(0, mid);
            var tableDataLow = new TableDataHandler(0, low);

            // The window is 9.0.0 inclusive to 10.6.0 exclusive. For example, 10.5.2 gives true,
            // and 10.6.0 or 8.9 give false. A null version makes both lifted comparisons false, so
            // no correction is applied.
            bool v10_FixPQAngle = firmwareVersion >= new Version(9, 0, 0) && firmwareVersion < new Version(10, 6, 0);
            // Lets the old-database warning scan in GetOldDbSynchroPhasorReader run only for the
            // first row that needs it.
            bool loggedOldDbWarn = false;

            if (phasorData == null)
                return;

            for (int i = 0; i < phasorData.PhasorID.Length; i++)
            {
                // A zero ID ends the whole loop, treating the rest of the arrays as unused.
                if (phasorData.PhasorID[i] == 0)
                    break;

                ScaleFactors scaleFactors;
                // A missing entry is replaced by unity factors and written back into the shared
                // lookup. Later rows of the same segment find it there, so the warning appears
                // once per segment.
                if (!duoData.ScaleFactorLookup.TryGetValue(phasorData.SEG_ID[i], out scaleFactors))
                {
                    scaleFactors = new ScaleFactors();
                    scaleFactors.SetUnity();
                    duoData.ScaleFactorLookup[phasorData.SEG_ID[i]] = scaleFactors;
                    _logger.Warn(string.Format("Unable to lookup scalefactors for segment {0}: using unity factors", phasorData.SEG_ID[i]));
                }

                int meterpointId;
                if (!meterPointLookup.TryGetValue(phasorData.METER_POINT_ID[i], out meterpointId))
                {
                    _logger.Error(string.Format("Unable to load sychrophasor at {0} - meterpoint ID {1} not found in meterpoint id lookup ",
                                                phasorData.MEASUREMENT_DATE_UTC[i], phasorData.METER_POINT_ID[i]));
                    continue;
                }

                int segmentId;
                if (!segmentIdToSegmentIdMap.TryGetValue(phasorData.SEG_ID[i], out segmentId))
                {
                    _logger.Error(string.Format("Unable to load sychrophasor row at {0} - segmend ID {1} not found in segment id lookup ",
                                                phasorData.MEASUREMENT_DATE_UTC[i], phasorData.SEG_ID[i]));
                    continue;
                }

                MeterConfig meterConfig;
                if (!segmentIdToConfigMap.TryGetValue(phasorData.SEG_ID[i], out meterConfig))
                {
                    _logger.Error(string.Format("Unable to load sychrophasor row at {0} - segmend ID {1} not found in meterConfigLookup", phasorData.MEASUREMENT_DATE_UTC[i], phasorData.SEG_ID[i]));
                    continue;
                }

                // Indexed directly, without TryGetValue. The map is keyed by the translated
                // segment ID, not by the raw SEG_ID used by the other lookups, and a missing key
                // throws.
                var decoder = ospreySegToDecoderMap[segmentId][BlobDecoderTypes.SynchroPhasor];

                List<string>? decoderOnlyChannels = null;
                // Without current scale factors, every decoder field past the voltage fields is
                // collected. Those channels are cleared later in each decoded row.
                if (!scaleFactors.HasCurrent)
                {
                    decoderOnlyChannels = new List<string>();
                    for (int j = decoder.NumVoltageFields; j < decoder.SourceFieldNames.Count; j++)
                    {
                        decoderOnlyChannels.Add(decoder.SourceFieldNames[j]);
                    }
                }


                // A present Phasors column means the newer single-blob layout, with one zlib
                // buffer per row. Otherwise the data comes from the older voltage and current
                // columns on DuoData.
                bool binaryData = phasorData.Phasors != null;
                BinaryReader reader;
                if (binaryData)
                {
                    try
                    {
                        // A buffer that fails to decompress is reported on the console, and only
                        // that phasor row is skipped.
                        reader = new BinaryReader(new MemoryStream(ZlibStream.UncompressBuffer(phasorData.Phasors[i])));
                    }
                    catch
                    {
                        System.Console.WriteLine($"Broken Phasor: {phasorData.PhasorID[i]} / {phasorData.MEASUREMENT_DATE_UTC[i]}");
                        continue;
                    }
                }
                else
                {
                    // A null reader ends the whole method at once, before the insert calls at the
                    // end. Rows already buffered by this call are then not written.
                    reader = GetOldDbSynchroPhasorReader(duoData, i, loggedOldDbWarn);
                    if (reader == null)
                        return;

                    loggedOldDbWarn = true;
                }

                TableDataHandler tableData;
                FieldMapper mapper;
                // Without a PhasorType column every row counts as core synchro phasor data. Any
                // type value not listed also falls back to the core handler and mapper.
                switch (phasorData.PhasorType == null ? PhasorBands.SynchroPhasor : (PhasorBands)phasorData.PhasorType[i])
                {
                    case PhasorBands.SynchroPhasor:
                        tableData = tableDataCore;
                        mapper = core;
                        break;
                    case PhasorBands.High:
                        tableData = tableDataHigh;
                        mapper = high;
                        break;
                    case PhasorBands.Mid:
                        tableData = tableDataMid;
                        mapper = mid;
                        break;
                    case PhasorBands.Low:
                        tableData = tableDataLow;
                        mapper = low;
                        break;
                    default:
                        tableData = tableDataCore;
                        mapper = core;
                        break;
                }

                // FCAS rows are loaded by LoadFcasRows instead of the per-phasor decoder. The
                // callback appends a row, fills the identifying columns and returns the new row
                // index for the loader to complete.
                if (phasorData?.PhasorType != null && phasorData.PhasorType[i] == (int)PhasorBands.FCAS)
                {
                    // Example: with a 50 Hz supply this is 10000 / 10 / 50 = 20, and at 60 Hz it
                    // is about 16.67. A supply frequency of zero makes the decimal division throw.
                    var loadOhms = ((decimal)10000) / ((decimal)10) / (decimal)meterConfig.SupplyFrequencyDouble; // Fixed 10 Hz fcas, with RN of 10MO
                    var count = phasorData.LoadFcasRows(reader, tableData, scaleFactors, mapper, scaleFactors.HasCurrent, phasorData.MEASUREMENT_DATE_UTC[i],
                        loadOhms,
                        timestamp =>
                        {
                            var index = tableData.Count;
                            tableData.AddRow();
                            tableData.SetCellValue("TIMESTAMP_UTC", index, DuoData.ConvertTimestamp(timestamp));
                            tableData.SetCellValue("MEASUREMENT_DATE_UTC", index, timestamp);
                            tableData.SetCellValue("METER_POINT_ID", index, meterpointId);
                            tableData.SetCellValue("SEG_ID", index, segmentId);
                            tableData.SetCellValue("METER_ID", index, meterId);
                            tableData.SetCellValue("SERVICE_PROVIDER_ID", index, serviceProviderId);
                            return index;
                        });
                    // A count of zero only adds a warning. Both branches go on to the next row, so
                    // FCAS rows never reach the normal decode loop.
                    if (count == 0)
                    {
                        _logger.Warn("Loading FCAS rows error prevented loading");
                        continue;
                    }
                    continue;
                }


                // Band 3 keeps its power values inside the firmware window; every other band has
                // the six total power and angle columns set to null. A missing PhasorType column
                // means Core (band 3), as in the switch above.
                var v10NeedsOff = v10_FixPQAngle && phasorData.PhasorType != null && phasorData.PhasorType[i] != 3;
                // One handler row per phasor in the blob. The reader moves forward as each phasor
                // is decoded, so this count has to match the blob's contents.
                for (int j = 0; j < phasorData.NumPhasors[i]; j++)
                {
                    var index = tableData.Count;
                    tableData.AddRow();

                    // The last argument is true for binary blobs and for segments with current
                    // factors. It is passed on to DecodeAndMap.
                    decoder.DecodeAndMap(reader, tableData, index, scaleFactors, mapper, binaryData || scaleFactors.HasCurrent);

                    tableData.SetCellValue("METER_POINT_ID", index, meterpointId);
                    tableData.SetCellValue("SEG_ID", index, segmentId);
                    tableData.SetCellValue("METER_ID", index, meterId);
                    tableData.SetCellValue("SERVICE_PROVIDER_ID", index, serviceProviderId);
                
                    // For binary data without current scale factors, the current channels are set
                    // to null. decoderOnlyChannels is always built when HasCurrent is false, so it
                    // is not null here.
                    if (binaryData && !scaleFactors.HasCurrent)
                    {
                        foreach (var decoderOnlyChannel in decoderOnlyChannels)
                        {
                            tableData.SetDecoderCellValue(decoderOnlyChannel, index, null, mapper);
                        }
                    }

                    // Clears the six fundamental and total power and angle columns, found by
                    // logical name through the mapper, for the affected rows.
                    if (v10NeedsOff)
                    {
                        tableData.SetCellValue((string)mapper["PFundamTotal"], index, null);
                        tableData.SetCellValue((string)mapper["QFundamTotal"], index, null);
                        tableData.SetCellValue((string)mapper["FundamPowerAngleTotal"], index, null);
                        tableData.SetCellValue((string)mapper["PTotal"], index, null);
                        tableData.SetCellValue((string)mapper["QTotal"], index, null);
                        tableData.SetCellValue((string)mapper["PowerAngleTotal"], index, null);
                    }
                }
            }

            // Each band is written only if it got rows, and the first argument gives the label
            // used in the debug timing message.
            if (tableDataCore.Count > 0)
            {
                this.ExecuteInsertTableDataCommand("SynchroPhasors", tableDataCore, transaction, cancelToken);
            }

            if (tableDataHigh.Count > 0)
            {
                this.ExecuteInsertTableDataCommand("Oscillation Phasors High", tableDataHigh, transaction, cancelToken);
            }

            if (tableDataMid.Count > 0)
            {
                this.ExecuteInsertTableDataCommand("Oscillation Phasors Mid", tableDataMid, transaction, cancelToken);
            }

            if (tableDataLow.Count > 0)
            {
                this.ExecuteInsertTableDataCommand("Oscillation Phasors Low", tableDataLow, transaction, cancelToken);
            }
        }

        /// <summary>
        /// Returns a reader over one row of the older phasor columns. If the voltage column is
        /// absent it returns null and warns, naming the meter point.
        /// </summary>
        private BinaryReader? GetOldDbSynchroPhasorReader(DuoData duoData, int index, bool loggedOldDbWarn)
        {
            // The null-forgiving operator presumes the caller only reaches here when DuoData
            // carries synchro phasor data.
            var table = duoData.SynchroPhasorData!;

            if (!loggedOldDbWarn)
            {
                // Finds the meter point of the current row so the warning can name it. This runs
                // only until the caller records that the warning was logged.
                for (int i = 0; i < duoData.MeterPoints.MeterPointID.Length; i++)
                {
                    if (table.METER_POINT_ID[index] == duoData.MeterPoints.MeterPointID[i])
                    {
                        if (table.VoltagePhasors == null)
                        {
                            this._logger.Warn("Meter DB for " + duoData.MeterPoints.MeterPointName[i] + " is too old for this version of ElveTec - unable to load synchro phasors");
                            return null;
                        }

                        this._logger.Warn("Meter DB for " + duoData.MeterPoints.MeterPointName[i] + " is old");
                        break;
                    }
                }

            }

            // Checked again because after the first call the scan above is skipped, and an absent
            // voltage column must still yield null.
            if (table.VoltagePhasors == null)
                return null;

            // A current blob for this row means voltage and current were stored separately. They
            // are interleaved below into the single layout that the decoder reads.
            if (table.CurrentPhasors![index] != null)
            {
                //Old format where voltage and current phasors are decoded separately then mergedback later
                byte[] voltageData = ZlibStream.UncompressBuffer(table.VoltagePhasors![index]);
                byte[] currentData = ZlibStream.UncompressBuffer(table.CurrentPhasors![index]);

                MemoryStream mergedData = new MemoryStream();
                // Each phasor's share of the voltage buffer. For example, 480 bytes over 4 phasors
                // gives 120. The merge then writes V0, I0, V1, I1 and so on, in 120-byte blocks.
                var size = voltageData.Length / table.NumPhasors[index];
                // A length that does not split evenly is rejected. For example, 481 bytes over 4
                // phasors gives 120 against 120.25 and throws. A phasor count of zero fails
                // earlier, in the integer division.
                if (size != ((double)voltageData.Length) / (double)table.NumPhasors[index])
                {
                    throw new Exception("Unknown synchrophasor format");
                }
                var bytesWritten = 0;
                while (bytesWritten < voltageData.Length)
                {
                    mergedData.Write(voltageData, bytesWritten, size);
                    mergedData.Write(currentData, bytesWritten, size);
                    bytesWritten += size;
                }

                // Rewinds so the decoder starts reading at the first merged block.
                mergedData.Position = 0;
                return new BinaryReader(mergedData);
            }
            else
            {
                // A row with voltage data only is already in the combined layout and just needs to
                // be decompressed.
                return new BinaryReader(new MemoryStream(ZlibStream.UncompressBuffer(table.VoltagePhasors[index])));
            }
        }


        /// <summary>
        /// Imports meter log events. Each row's severity becomes a log level, rows below the
        /// configured minimum are dropped, and thread, message and exception text are pulled apart
        /// before the prepared insert runs.
        /// </summary>
        public override void InsertSystemEvents(int meterId, string meterName, int serviceProviderId, SysLogEventTable table, IDbTransaction transaction)
        {
            FbCommand command = (FbCommand)this.InsertSystemEventsCommand;
            command.Transaction = (FbTransaction)transaction;

            int n = table.SysLogEventID.Length;

            // One hash instance is reused for all rows and disposed at the end.
            using (MD5 md5 = MD5.Create())
            {
                for (int i = 0; i < n; i++)
                {
                    //Ignore if the message is null otherwise assume we have a valid row
                    var message = table.Message[i];
                    if (message != null)
                    {
                        LogLevelEnum level;
                        var thread = meterName;
                        var code = 0;
                        var logNamespace = 0;
                        string? logParameters = null;
                        string? exceptionMessage = null;
                        string? exception = null;

                        // A LogNamespace column marks the structured format, in which thread,
                        // exception, code and parameters come from separate columns instead of
                        // being parsed out of the message.
                        if (table.LogNamespace != null) //new style
                        {
                            try
                            {
                                // Severities from the OspreyMeter namespace are shifted up one
                                // level and other namespaces are taken as they are. For example, a
                                // meter severity of 1 becomes level 2.
                                level = (LogLevelEnum)(table.LogNamespace[i] == (uint)OspreyLogNamespaces.OspreyMeter ? (table.Severity[i]+1) : table.Severity[i]);
                                if (level < _minLogLevel)
                                {
                                    //ignore this log entry as we are only interested in info or higher
                                    continue;
                                }
                            }
                            catch (Exception)
                            {
                                // If the mapping throws, the row is kept at Info instead of being
                                // dropped.
                                level = LogLevelEnum.Info;
                            }
                            thread = table.Thread![i];
                            exceptionMessage = table.ExceptionMessage![i];
                            exception = table.Exception![i];
                            code = (int)table.LogCode![i];
                            logNamespace = (int)table.LogNamespace[i];
                            logParameters = table.LogParameters![i];
                        }
                        else //old style
                        {
                            //Map the meter firmware s/D (log type) value to something that makes more sense
                            //if the event is a meter generated toolbox event (type 4-6) and any other event (which is a critical alert from
                            //this version of the firmware until issue 3291765 is fixed) then change any generated sev 0 events to sev 1
                            //as the meter firmware is too pessimistic on some events
                            try
                            {
                                // Example: type 5 with severity 0 becomes level 1, and type 5 with
                                // severity 3 stays 3. A type below 4 is never raised.
                                if ((table.Type[i] >= 4) && (table.Severity[i] < 2))
                                {
                                    level = (LogLevelEnum)(table.Severity[i] + 1);
                                }
                                else
                                {
                                    level = (LogLevelEnum)table.Severity[i];
                                }
                                if (level < _minLogLevel)
                                {
                                    //ignore this log entry as we are only interested in info or higher
                                    continue;
                                }
                            }
                            catch (Exception)
                            {
                                level = LogLevelEnum.Info;
                            }

                            // A leading "[name]" is cut off and used as the thread. For example,
                            // "[Main]Started" gives thread "Main" and message "Started". With no
                            // closing bracket the message stays whole and the thread stays the
                            // meter name.
                            if (message.StartsWith("["))
                            {
                                for (int j = 0; j < message.Length; j++)
                                {
                                    if (message[j] == ']')
                                    {
                                        thread = message.Substring(1, j - 1);
                                        message = message.Substring(j + 1);
                                        break;
                                    }
                                }
                            }
                            //Split error message into message and exception stacktrace - also for some crazy reason
                            //toolbox puts the message before the exception data
                            if (level != LogLevelEnum.Debug && message.Contains("Exception"))
                            {
                                // Splits at the first newline only, so everything after it,
                                // including further lines, becomes the exception text. Debug
                                // entries are never split.
                                var split = message.Split(new[] { '\n' }, 2, StringSplitOptions.RemoveEmptyEntries);
                                if (split.Length == 2)
                                {
                                    message = split[0];
                                    exceptionMessage = split[1];
                                }
                            }
                        }

                        int index = 0;
                        command.Parameters[index++].Value = table.Timestamp[i];
                        command.Parameters[index++].Value = message;
                        // The raw severity is stored next to the mapped level name, so the
                        // original firmware value is kept.
                        command.Parameters[index++].Value = table.Severity[i];
                        command.Parameters[index++].Value = level.ToString();
                        command.Parameters[index++].Value = meterName;
                        command.Parameters[index++].Value = table.Type[i];
                        command.Parameters[index++].Value = thread;
                        command.Parameters[index++].Value = exceptionMessage;
                        // Hash of the message joined with the meter name, so the same text from
                        // the same meter always gives the same value whatever its timestamp. The
                        // ASCII encoding turns any non-ASCII character into '?' before hashing.
                        command.Parameters[index++].Value = Convert.ToBase64String(md5.ComputeHash(Encoding.ASCII.GetBytes(message + meterName)));
                        command.Parameters[index++].Value = exception;
                        command.Parameters[index++].Value = code;
                        command.Parameters[index++].Value = logNamespace;
                        command.Parameters[index++].Value = logParameters;
                        // Older tables may have no user columns. The null-conditional index then
                        // stores NULL.
                        command.Parameters[index++].Value = table.Username?[i];
                        command.Parameters[index++].Value = table.OspreyUser?[i];
                        try
                        {
                            command.ExecuteNonQuery();
                        }
                        catch (Exception e)
                        {
                            // Duplicate-key failures are ignored. Other failures stop in an
                            // attached debugger and are written to the console, and the import
                            // goes on with the next event.
                            if (!e.Message.StartsWith("violation of PRIMARY or UNIQUE KEY constraint"))
                            {
                                if (Debugger.IsAttached)
                                {
                                    Debugger.Break();
                                }
                                Console.WriteLine("unable to load log: {0} {1} due to {2}", message, exception, e);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Upserts telemetry samples through a command created and disposed inside this call.
        /// UPDATE OR INSERT replaces a matching row instead of failing on it.
        /// </summary>
        protected override void InsertTelemetry(int meterId, TelemetryData telemetry, IDbTransaction transaction)
        {
            using FbCommand command = (FbCommand)this.DbConnection.CreateCommand();
            command.Transaction = (FbTransaction)transaction;

            command.CommandText = "UPDATE OR INSERT INTO TELEMETRY_DATA (MEASUREMENT_DATE_UTC, TELEMETRY_CHANNEL_ID, CHANNEL_VALUE, METER_ID) " +
                    "VALUES (@MEASUREMENT_DATE_UTC, @TELEMETRY_CHANNEL_ID, @CHANNEL_VALUE, @METER_ID)";

            command.AddNewParameter("MEASUREMENT_DATE_UTC");
            command.AddNewParameter("TELEMETRY_CHANNEL_ID");
            command.AddNewParameter("CHANNEL_VALUE");
            // METER_ID gets its value here and again inside the loop, so each row carries the
            // meter ID either way.
            command.AddNewParameter("METER_ID", meterId);

            foreach (var row in telemetry.Data)
            {
                // Samples dated before 2010 are skipped without a log entry.
                if (row.Timestamp.Year >= 2010)
                {
                    int index = 0; //Keep this here - it is necessary!
                    command.Parameters[index++].Value = row.Timestamp;
                    command.Parameters[index++].Value = row.ChannelID;
                    command.Parameters[index++].Value = row.Value;
                    command.Parameters[index++].Value = meterId;
                    try
                    {
                        command.ExecuteNonQuery();
                    }
                    catch (Exception e)
                    {
                        // Outside a debugger, non-duplicate failures are logged as warnings and
                        // the remaining samples are still sent. With a debugger attached the
                        // exception is rethrown.
                        if (!e.Message.StartsWith("violation of PRIMARY or UNIQUE KEY constraint"))
                        {
                            if (Debugger.IsAttached)
                            {
                                throw;
                            }
                            _logger.WarnException("Unable to load telemetry", e);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Parses each wave block with its segment's scale factors, serialises the resulting
        /// Waveform with BinaryFormatter, zlib-compresses it and stores it with timing columns. The
        /// elapsed time is logged at debug level.
        /// </summary>
        public override void ExecuteInsertWavesCommand(int meterId, int serviceProviderId, BlocksTable data, Dictionary<int, int> segmentIdToSegmentIdMap, Dictionary<int, int> meterPointLookup, Dictionary<int, ScaleFactors> scaleFactorLookup, IDbTransaction transaction)
        {
            var start = DateTime.Now;
            FbCommand command = (FbCommand)InsertWavesCommand;
            BinaryFormatter formatter = new BinaryFormatter();
            command.Transaction = (FbTransaction)transaction;
            int count = 0;

            for (int i = 0; i < data.BlockID.Length; i++)
            {
                int meterpointId;
                if (!meterPointLookup.TryGetValue(data.MeterPointID[i], out meterpointId))
                {
                    _logger.Error(string.Format("Unable to load wave data at {0} - meterpoint ID {1} not found in lookup", data.Timestamp[i], data.MeterPointID[i]));
                    continue;
                }

                int segmentId;
                if (!segmentIdToSegmentIdMap.TryGetValue(data.SegmentID[i], out segmentId))
                {
                    _logger.Error(string.Format("Unable to load wave data at {0} - segment ID {1} not found in lookup", data.Timestamp[i], data.SegmentID[i]));
                    continue;
                }

                ScaleFactors scaleFactors;
                // The scale factors must exist for the segment. The parse below reads them again
                // from the same lookup, with the same key.
                if (!scaleFactorLookup.TryGetValue(data.SegmentID[i], out scaleFactors))
                {
                    _logger.Error(string.Format("Unable to load wave data at {0} - configuration for segment {1} not found", data.Timestamp[i], data.SegmentID[i]));
                    continue;
                }

                {
                    // Blocks without a header are skipped silently and not counted.
                    if (data.WaveHeader[i] != null)
                    {
                        Waveform waveform = WaveParser.Parse(data.WaveHeader[i], data.Waves[i], scaleFactorLookup[data.SegmentID[i]]);
                        int index = 0; //this is important!
                        command.Parameters[index++].Value = waveform.StartTime;
                        command.Parameters[index++].Value = DuoData.ConvertTimestamp(waveform.StartTime);
                        command.Parameters[index++].Value = serviceProviderId;
                        command.Parameters[index++].Value = meterId;
                        command.Parameters[index++].Value = meterpointId;
                        command.Parameters[index++].Value = segmentId;
                        // The period is divided by one million. For example, 20000 becomes 0.02.
                        command.Parameters[index++].Value = data.Period[i] / 1000000d;
                        command.Parameters[index++].Value = DuoData.ConvertTimestamp(data.Timestamp[i]);
                        MemoryStream memoryStream = new MemoryStream();
                        formatter.Serialize(memoryStream, waveform);
                        command.Parameters[index++].Value = ZlibStream.CompressBuffer(memoryStream.ToArray(), CompressionLevel.Optimal);
                        // Counted before the insert, so the debug total includes blocks whose
                        // insert then fails.
                        count++;

                        try
                        {
                            command.ExecuteNonQuery();
                        }
                        catch (Exception ex)
                        {
                            if (ex is not FbException fbException || fbException.ErrorCode != 335544665)
                            {
                                LogCommandError(command, ex);
                            }
                        }
                    }
                }
            }
            _logger.Debug(string.Format("Inserting {0} waveforms took {1} ms", count, (DateTime.Now - start).TotalMilliseconds));
        }

        /// <summary>
        /// Stores continuous waveforms. Each row has a header of counts and timing followed by
        /// fixed slots for four voltage and four current channels, with three encoded blobs per
        /// channel.
        /// </summary>
        public override void ExecuteInsertContWavesCommand(int meterId, int serviceProviderId, ContWavesTable data,
            Dictionary<int, int> segmentIdToSegmentIdMap, Dictionary<int, int> meterPointLookup,
            Dictionary<int, ScaleFactors> scaleFactorLookup, IDbTransaction transaction)
        {
            var start = DateTime.Now;
            FbCommand command = (FbCommand)this.InsertContWavesCommand;
            command.Transaction = (FbTransaction)transaction;

            int count = 0;
            for (int i = 0; i < data.ContWaveID.Length; i++)
            {
                // Decoding and parameter filling share one try, so a corrupt row logs a warning
                // and is skipped before anything is executed.
                try
                {
                    // A zero ID ends the loop, and entries after it are not read.
                    if (data.ContWaveID[i] == 0)
                        break;

                    int meterpointId;
                    if (!meterPointLookup.TryGetValue(data.MeterPointID[i], out meterpointId))
                    {
                        _logger.Error(string.Format("Unable to load wave data at {0} - meterpoint ID {1} not found in lookup", data.Timestamp[i], data.MeterPointID[i]));
                        continue;
                    }

                    int segmentId;
                    if (!segmentIdToSegmentIdMap.TryGetValue(data.SegmentID[i], out segmentId))
                    {
                        _logger.Error(string.Format("Unable to load wave data at {0} - segment ID {1} not found in lookup", data.Timestamp[i], data.SegmentID[i]));
                        continue;
                    }

                    ScaleFactors scaleFactors;
                    if (!scaleFactorLookup.TryGetValue(data.SegmentID[i], out scaleFactors))
                    {
                        _logger.Error(string.Format("Unable to load wave data at {0} - configuration for segment {1} not found", data.Timestamp[i], data.SegmentID[i]));
                        continue;
                    }

                    var vWaves = data.GetVChannelComponents(i, true);
                    var vCycles = data.GetVEncodedChannelCycles(i);
                    var iWaves = data.GetIChannelComponents(i, true);
                    var iCycles = data.GetIEncodedChannelCycles(i);

                    List<int> periods = data.GetPeriods(i);
                    // The requested number of components is the row's maximum, as the existing
                    // comment says. This keeps every channel's sampled waves the same size.
                    var vSampledWaves = data.GetVEncodedSampledWaves(i, periods, data.NumComponentsV[i]); // numComponents will be the max number of components as the waves have been sumarised.
                    var iSampledWaves = data.GetIEncodedSampledWaves(i, periods, data.NumComponentsI[i]);
                    int index = 0; //this is important!
                    command.Parameters[index++].Value = data.Timestamp[i];
                    command.Parameters[index++].Value = DuoData.ConvertTimestamp(data.Timestamp[i]);
                    command.Parameters[index++].Value = serviceProviderId;
                    command.Parameters[index++].Value = meterId;
                    command.Parameters[index++].Value = meterpointId;
                    command.Parameters[index++].Value = segmentId;
                    // End time equals the converted start plus the sum of the row's periods. For
                    // example, periods of 20, 20 and 20 add 60 to the start value.
                    command.Parameters[index++].Value = DuoData.ConvertTimestamp(data.Timestamp[i]) + periods.Sum();
                    command.Parameters[index++].Value = data.NumPackets[i];
                    command.Parameters[index++].Value = data.NumComponentsV[i];
                    command.Parameters[index++].Value = data.NumComponentsI[i];
                    command.Parameters[index++].Value = data.NumChannels[i];
                    command.Parameters[index++].Value = data.NumCycles[i];
                    command.Parameters[index++].Value = data.Periods[i];
                    int ic;
                    // Three values per channel: components, sampled waves and cycles. A null set
                    // fills those slots with NULL while keeping the position count intact.
                    for (ic = 0; ic < data.NumChannels[i]; ic++)
                    {
                        command.Parameters[index++].Value = vWaves == null ? null : vWaves[ic];
                        command.Parameters[index++].Value = vSampledWaves == null ? null : vSampledWaves[ic];
                        command.Parameters[index++].Value = vCycles == null ? null : vCycles[ic];
                    }

                    // Pads the slots up to four voltage channels. For example, with three channels
                    // slot 3 gets three NULLs, which puts the current block at the same parameter
                    // position whatever the channel count.
                    for (; ic < 4; ic++)
                    {
                        command.Parameters[index++].Value = null;
                        command.Parameters[index++].Value = null;
                        command.Parameters[index++].Value = null;
                    }

                    // The current channels fill the next four slot groups in the same way, giving
                    // 13 header values plus 12 voltage and 12 current parameters.
                    for (ic = 0; ic < data.NumChannels[i]; ic++)
                    {
                        command.Parameters[index++].Value = iWaves == null ? null : iWaves[ic];
                        command.Parameters[index++].Value = iSampledWaves == null ? null : iSampledWaves[ic];
                        command.Parameters[index++].Value = iCycles == null ? null : iCycles[ic];
                    }

                    for (; ic < 4; ic++)
                    {
                        command.Parameters[index++].Value = null;
                        command.Parameters[index++].Value = null;
                        command.Parameters[index++].Value = null;
                    }
                }
                catch (Exception ex)
                {
                    _logger.Warn("Failed to decode continuous trend at ID {0} on {1}: {2}", data.ContWaveID[i], data.Timestamp[i], ex.Message);
                    // Skipping this row - corrupt
                    continue;
                }

                // Counts rows whose parameters were filled, including any whose insert then fails.
                count++;
                try
                {
                    command.ExecuteNonQuery();
                }
                catch (Exception ex)
                {
                    if (ex is not FbException fbException || fbException.ErrorCode != 335544665)
                    {
                        LogCommandError(command, ex);
                    }
                }
            }
            _logger.Debug(string.Format("Inserting {0} continuous waveforms/cycles took {1} ms", count, (DateTime.Now - start).TotalMilliseconds));
        }

        /// <summary>
        /// Stores the 50 kHz, 500 kHz and 5 MHz voltage and current arrays for each hyper wave row.
        /// It uses the same skip, break and error rules as the continuous wave writer.
        /// </summary>
        public override void ExecuteInsertHyperWavesCommand(int meterId, int serviceProviderId, HyperWavesTable data,
            Dictionary<int, int> segmentIdToSegmentIdMap, Dictionary<int, int> meterPointLookup,
            Dictionary<int, ScaleFactors> scaleFactorLookup, IDbTransaction transaction)
        {
            var start = DateTime.Now;
            FbCommand command = (FbCommand)this.InsertHyperWavesCommand;
            command.Transaction = (FbTransaction)transaction;

            int count = 0;
            for (int i = 0; i < data.HyperWaveID.Length; i++)
            {
                try
                {
                    // A zero ID ends the loop, as in the continuous wave writer.
                    if (data.HyperWaveID[i] == 0)
                        break;

                    int meterpointId;
                    if (!meterPointLookup.TryGetValue(data.MeterPointID[i], out meterpointId))
                    {
                        _logger.Error(string.Format("Unable to load hyper wave data at {0} - meterpoint ID {1} not found in lookup", 
                            data.Timestamp[i], data.MeterPointID[i]));
                        continue;
                    }

                    int segmentId;
                    if (!segmentIdToSegmentIdMap.TryGetValue(data.SegmentID[i], out segmentId))
                    {
                        _logger.Error(string.Format("Unable to load hyper wave data at {0} - segment ID {1} not found in lookup", 
                            data.Timestamp[i], data.SegmentID[i]));
                        continue;
                    }

                    ScaleFactors scaleFactors;
                    // Here the scale factors only act as a presence check. A segment without them
                    // is logged and skipped, although none of the values below use them.
                    if (!scaleFactorLookup.TryGetValue(data.SegmentID[i], out scaleFactors))
                    {
                        _logger.Error(string.Format("Unable to load hyper wave data at {0} - configuration for segment {1} not found", 
                            data.Timestamp[i], data.SegmentID[i]));
                        continue;
                    }

                    int index = 0; //Do not remove - this is makes sure each index after is correctly aligned.
                    command.Parameters[index++].Value = data.Timestamp[i]; // MEASUREMENT_DATE_UTC
                    command.Parameters[index++].Value = DuoData.ConvertTimestamp(data.Timestamp[i]); // TIMESTAMP_UTC
                    command.Parameters[index++].Value = serviceProviderId; // SERVICE_PROVIDER_ID
                    command.Parameters[index++].Value = meterId; // METER_ID
                    command.Parameters[index++].Value = meterpointId; // METER_POINT_ID
                    command.Parameters[index++].Value = segmentId; // SEG_ID
                    command.Parameters[index++].Value = data.VWaves50kHz[i]; // V_50KHZ_WAVES
                    command.Parameters[index++].Value = data.IWaves50kHz[i]; // I_50KHZ_WAVES
                    command.Parameters[index++].Value = data.VWaves500kHz[i]; // V_500KHZ_WAVES
                    command.Parameters[index++].Value = data.IWaves500kHz[i]; // I_500KHZ_WAVES
                    command.Parameters[index++].Value = data.VWaves5MHz[i]; // V_5MHZ_WAVES
                    command.Parameters[index++].Value = data.IWaves5MHz[i]; // I_5MHZ_WAVES
                }
                catch (Exception ex)
                {
                    _logger.Warn("Failed to handle hyper wave at ID {0} on {1}: {2}", data.HyperWaveID[i], data.Timestamp[i], ex.Message);
                    // Skipping this row - corrupt
                    continue;
                }

                count++;
                try
                {
                    command.ExecuteNonQuery();
                }
                catch (Exception ex)
                {
                    if (ex is not FbException fbException || fbException.ErrorCode != 335544665)
                    {
                        LogCommandError(command, ex);
                    }
                }
            }
            _logger.Debug(string.Format("Inserting {0} hyper wave segments took {1} ms", count, (DateTime.Now - start).TotalMilliseconds));
        }

        /// <summary>
        /// Writes one error entry that holds the exception, the SQL text and every parameter's name
        /// and current value, so the row that failed can be rebuilt from the log.
        /// </summary>
        private void LogCommandError(IDbCommand command, Exception? ex)
        {
            var errorForLogStringBuilder = new StringBuilder();
            errorForLogStringBuilder.AppendLine("An error occurred while executing sql command: " + (ex == null ? "" : ex.ToString()));
            errorForLogStringBuilder.AppendLine(command.CommandText);

            foreach (IDataParameter parameter in command.Parameters)
            {
                errorForLogStringBuilder.AppendFormat("{0} = {1}\n", parameter.ParameterName, parameter.Value);
            }
            // The null-forgiving operator passes the exception on as it is. Every caller here
            // supplies a caught exception.
            _logger.ErrorException(errorForLogStringBuilder.ToString(), ex!);
        }

        /// <summary>
        /// Inserts one alert record stamped with the current UTC time. No transaction is assigned
        /// here, and a failure is not caught, so it reaches the caller.
        /// </summary>
        public override void ExecuteInsertAlertCommand(int id, int serviceProviderId, string xmlData, string exceptionMessage)
        {
            FbCommand command = (FbCommand)this.InsertAlertDataCommand;

            int index = 0; //Keep this here - it is necessary!
            command.Parameters[index++].Value = DateTime.UtcNow;
            command.Parameters[index++].Value = serviceProviderId;
            command.Parameters[index++].Value = id;
            command.Parameters[index++].Value = xmlData;
            command.Parameters[index++].Value = exceptionMessage;
            command.ExecuteNonQuery();

        }

        /// <summary>The base class's (older) form: the insert runs without a cancellation request.</summary>
        public override void ExecuteInsertTableDataCommand(string insertKind, TableDataHandler tableData, IDbTransaction transaction)
        {
            // The fresh token is never cancelled, so failures are only logged and loading runs to
            // the end.
            ExecuteInsertTableDataCommand(insertKind, tableData, transaction, new CancellationTokenSource());
        }

        /// <summary>The base class's (older) form: phasors come from the DuoData; no segment has a known configuration here.</summary>
        public override void ExecuteInsertSynchroPhasorsCommand(int meterId, int serviceProviderId, DuoData duoData, Dictionary<int, DecoderSet> ospreySegToDecoderMap, FieldMapper mapper,
                                                                Dictionary<int, int> segmentIdToSegmentIdMap, Dictionary<int, int> meterPointLookup, IDbTransaction transaction)
        {
            // Passes the DuoData phasor table and an empty configuration map on to the full
            // overload. The firmware version stays null there, so the power-angle correction is
            // off.
            ExecuteInsertSynchroPhasorsCommand(meterId, serviceProviderId, duoData, duoData.SynchroPhasorData, ospreySegToDecoderMap, segmentIdToSegmentIdMap, meterPointLookup,
                                               new Dictionary<int, MeterConfig>(), transaction, new CancellationTokenSource());
        }

        /// <summary>
        /// Upserts every buffered row of a table handler into the mapper's destination table, using
        /// one command built from the mapper's column list.
        /// </summary>
        public void ExecuteInsertTableDataCommand(string insertKind, TableDataHandler tableData, IDbTransaction transaction, CancellationTokenSource cancelToken)
        {
            //Check if there is any data first
            var data = tableData.GetColumn("METER_POINT_ID");
            // METER_POINT_ID serves as the row marker, and an empty column means there is nothing
            // to write.
            if (data.Count == 0)
                return;

            int added = 0;
            using var command = DbConnection.CreateCommand();
            var mapper = tableData.GetMapper();
            List<string>? fields = mapper.DbColumnNames.ToList();
            // With columns A and B this gives "UPDATE OR INSERT INTO T (A,B, ROW_ID) Values
            // (@A,@B, ...)". The leading '@' plus the ",@" separator give every column a matching
            // placeholder, and ROW_ID takes the next gen_row_id value on each execution.
            command.CommandText = string.Format("UPDATE OR INSERT INTO {0} ({1}, ROW_ID) Values (@{2}, (select next value for gen_row_id FROM RDB$DATABASE))", mapper.DestinationTable, fields.Concat(","), fields.Concat(",@"));
            command.Transaction = transaction;
            
            foreach (string? field in fields)
            {
                // Parameters are added in the same column order as the SQL text, with types from
                // the mapper, so SetCommandParameters can fill them per row.
                command.AddNewParameter(field, mapper.DbColumnTypes[field]);
            }

            var start = DateTime.Now;
            for (int i = 0; i < data.Count; i++) //Only check one column to make sure we dont catch some null column cell value
            {
                // Rows with a null meter point are skipped, even when other cells hold values.
                if (data[i] != null)
                {
                    try
                    {
                        tableData.SetCommandParameters(command, i);
                        command.ExecuteNonQuery();
                        added++;
                    }
                    catch (Exception ex)
                    {
                        if (ex is not FbException fbException || fbException.ErrorCode != 335544665)
                        {
                            LogCommandError(command, ex);
                        }
                        // Cancellation is checked only after a failed row. A successful run of
                        // inserts is never interrupted, and a failure while cancellation is
                        // requested aborts with an exception.
                        if (cancelToken.IsCancellationRequested)
                        {
                            throw new Exception("Error while loading data, stopping because cancellation is requested");
                        }
                    }
                }
            }

            // The count covers successful executions only. Skipped and failed rows are left out of
            // the timing message.
            _logger.Debug("Inserting {0} {1} took {2} ms", added, insertKind, (DateTime.Now - start).TotalMilliseconds);
        }
    }
}
