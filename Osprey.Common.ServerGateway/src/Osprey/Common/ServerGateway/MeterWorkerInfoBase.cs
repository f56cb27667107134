/*
 * Abstract base for a meter data loader that decodes a meter's downloaded data and writes it to a
 * database over one connection. Init stores the connection and builds the reusable insert and
 * update commands; the subclass supplies the provider-specific parameters, any SQL rewriting and
 * the row-level inserts. ProcessData then runs one transaction: it maps meter point and segment
 * ids to database ids, decodes block, cycle, trend, harmonic, frequency band and PQ event blobs
 * into column tables through the Read* methods, and passes those tables to the abstract insert
 * methods. On failure it rolls back, stores the serialized input and the exception as an alert,
 * and rethrows; ProcessTelemetry follows the same pattern for telemetry.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Data;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Threading;
using NLog;
using Osprey.Common.DataAccess;
using Osprey.Common.DataContracts;
using Osprey.Common.DataContracts.DataTables;
using Osprey.Common.DataContracts.Extensions;
using Osprey.Common.DataContracts.Framework;
using Osprey.Common.DataContracts.Interfaces;
using Osprey.Common.Interfaces.Services;
using Osprey.Common.Services;
using Osprey.Common.ServerGateway.Interfaces;
using static MeterDbAccess.LuaSerializers;

namespace Osprey.Common.ServerGateway
{
    /// <summary>
    /// Subclasses provide the database-specific parts: parameter creation, command text fixups and
    /// the row inserts. This class owns the id mapping, blob decoding and transaction flow. One
    /// instance holds one connection and its prepared commands. ProcessData also writes into
    /// dictionaries passed in by its caller (unity scale factors), so those dictionaries are not
    /// left untouched.
    /// </summary>
    public abstract class MeterWorkerInfoBase : IMeterWorkerInfo
    {
        /// <summary>
        /// Class logger. Lookup misses and decode failures are written here as warnings or errors
        /// and are not thrown, so a skipped or nulled row is visible mostly through this log.
        /// </summary>
        private readonly Logger _log = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// The single connection that every prepared command is created on and every transaction is
        /// begun on. Init sets it first, because each Create* method calls
        /// DbConnection.CreateCommand.
        /// </summary>
        private IDbConnection _dbConnection;

        /// <summary>
        /// Prepared commands. Each Create* method builds one on DbConnection with its parameters
        /// already added, so per-row code only assigns values. Init creates them once and they are
        /// reused for every row and every run.
        /// </summary>
        private IDbCommand _updateHighwaterCommand;

        private IDbCommand _insertWavesCommand;

        private IDbCommand _insertContWavesCommand;

        private IDbCommand _insertSegmentsCommand;

        private IDbCommand _insertSystemEventsCommand;

        private IDbCommand _insertFrequencyCommand;

        private IDbCommand _insertBillingCommand;

        private IDbCommand _insertAlertDataCommand;

        private IDbCommand _updateMetaHighwaterCommand;

        private IDbCommand _insertProvoTrendCommand;

        private IDbCommand _insertVectoTrendCommand;

        private IDbCommand _insertVectoTrendHarmonicsCommand;

        /// <summary>
        /// The hourly and daily trend stats commands come from the same builder and differ only in
        /// the IS_HOURLY literal placed in their text.
        /// </summary>
        private IDbCommand _insertTrendStatsHourlyCommand;

        private IDbCommand _insertTrendStatsDailyCommand;

        private IDbCommand _insertHyperWavesCommand;

        /// <summary>
        /// Free-form settings bag. ProcessData reads its "MeterPointName" entry to limit a run to
        /// one meter point, so it must be assigned before ProcessData runs, because it is read
        /// there with no null check.
        /// </summary>
        private Dictionary<string, object> _properties;

        protected MeterWorkerInfoBase()
        {
        }

        /// <summary>
        /// ProcessData calls this first, before it loads the segment id map. It receives the data
        /// database id as text and the meter point lookup after any selective-download filtering.
        /// </summary>
        public abstract void ExecuteInsertSegmentsCommand(int meterId, int serviceProviderId, string datastoreDBId, SegmentsTable data, Dictionary<int, int> meterPointLookup, IDbTransaction transaction);

        public abstract void ExecuteInsertWavesCommand(int meterId, int serviceProviderId, BlocksTable data, Dictionary<int, int> segmentIdToSegmentIdMap, Dictionary<int, int> meterPointLookup, Dictionary<int, ScaleFactors> scaleFactorLookup, IDbTransaction transaction);

        public abstract void ExecuteInsertContWavesCommand(int meterId, int serviceProviderId, ContWavesTable data, Dictionary<int, int> segmentIdToSegmentIdMap, Dictionary<int, int> meterPointLookup, Dictionary<int, ScaleFactors> scaleFactorLookup, IDbTransaction transaction);

        public abstract void ExecuteInsertFrequencyCommand(int meterId, int serviceProviderId, MDATA_10SF data, Dictionary<int, int> segmentIdToSegmentIdMap, Dictionary<int, int> meterPointLookup, IDbTransaction transaction);

        public abstract void ExecuteInsertBillingCommand(int meterId, int serviceProviderId, BillingMeterTable data, Dictionary<int, int> meterPointLookup, IDbTransaction transaction);

        public abstract void ExecuteInsertTrendStatsHourlyCommand(int meterId, int serviceProviderId, TrendStatsTable data, Dictionary<int, int> meterPointLookup, IDbTransaction transaction);

        public abstract void ExecuteInsertTrendStatsDailyCommand(int meterId, int serviceProviderId, TrendStatsTable data, Dictionary<int, int> meterPointLookup, IDbTransaction transaction);

        public abstract void ExecuteInsertHyperWavesCommand(int meterId, int serviceProviderId, HyperWavesTable data, Dictionary<int, int> segmentIdToSegmentIdMap, Dictionary<int, int> meterPointLookup, Dictionary<int, ScaleFactors> scaleFactorLookup, IDbTransaction transaction);

        /// <summary>
        /// Unlike the other inserts it receives the whole DuoData along with the decoder sets and
        /// field mapper, so the subclass does its own synchrophasor decoding.
        /// </summary>
        public abstract void ExecuteInsertSynchroPhasorsCommand(int meterId, int serviceProviderId, DuoData duoData, Dictionary<int, DecoderSet> ospreySegToDecoderMap, FieldMapper mapper, Dictionary<int, int> segmentIdToSegmentIdMap, Dictionary<int, int> meterPointLookup, IDbTransaction transaction);

        /// <summary>
        /// This is the last insert ProcessData makes before committing, and it is the only one that
        /// also receives the meter's name.
        /// </summary>
        public abstract void InsertSystemEvents(int meterId, string meterName, int serviceProviderId, SysLogEventTable data, IDbTransaction transaction);

        /// <summary>
        /// ProcessTelemetry calls this inside its own transaction. An exception here triggers a
        /// rollback, an alert insert and a wrapped rethrow.
        /// </summary>
        protected abstract void InsertTelemetry(int meterId, TelemetryData data, IDbTransaction transaction);

        /// <summary>
        /// Takes no transaction. ProcessData and ProcessTelemetry call it after rolling back, so
        /// the alert row is written outside the failed transaction.
        /// </summary>
        public abstract void ExecuteInsertAlertCommand(int id, int serviceProviderId, string xmlData, string exceptionMessage);

        /// <summary>
        /// Builds an input parameter of the provider's type. Every Create* method and AddParameter
        /// go through it, using parameter names exactly as given here.
        /// </summary>
        protected abstract IDbDataParameter CreateInputParameter(IDbCommand command, string parameterName, DbType dbType);

        /// <summary>
        /// Rewrites a command's text for the provider. Only some builders call it: segments, alert
        /// data, both highwater commands, trend stats and hyper waves. The others keep their text
        /// unchanged.
        /// </summary>
        protected abstract void FixCommandText(IDbCommand command);

        /// <summary>
        /// Writes one decoded column table. ProcessData passes one of its InsertKind strings as
        /// insertKind so the subclass can tell which kind of table is being inserted.
        /// </summary>
        public abstract void ExecuteInsertTableDataCommand(string insertKind, TableDataHandler trendData, IDbTransaction transaction);

        /// <summary>
        /// Decodes one trend table into a column table presized to the source row count. Row i of
        /// the result matches row i of trendTable. Rows that cannot be mapped or decoded are not
        /// removed; they keep a null estimate-id cell instead.
        /// </summary>
        public TableDataHandler ReadTrendData(int meterID, int serviceProviderID, TrendsMeterTable trendTable,
            FieldMapper mapper,
            Dictionary<int, DecoderSet> ospreySegToDecoderMap,
            Dictionary<int, int> meterSegIdToOspreySegIdMap,
            Dictionary<int, int> meterPointLookup,
            Dictionary<int, ScaleFactors> scaleFactorLookup,
            Dictionary<int, TrendFilter[]> meterSegIdToTrendFilterMap,
            TrendPeriod trendPeriod)
        {
            // A positive MaxRow is trusted as the row count. Otherwise the nonzero TrendIDs are
            // counted: for example, MaxRow 0 and TrendID [5, 7, 0, 0] gives 2 rows. Every per-row
            // array must hold at least this many entries.
            int numRows = trendTable.MaxRow > 0 ? trendTable.MaxRow : trendTable.TrendID.Count(v => v != 0);

            // The table is created with all rows up front, so each cell is set by index i and no
            // AddRow calls are needed.
            TableDataHandler reader = new TableDataHandler(numRows, mapper);

            for (int i = 0; i < numRows; i++)
            {
                // Each row has its own try, so one bad blob or a missing decoder only affects its
                // own row and the loop continues with the next row.
                try
                {
                    int meterPointId = trendTable.MeterPointID[i];

                    BlobDecoder trendDecoder, minDecoder, maxDecoder;
                    int ospreyMeterPointId, ospreySegId;
                    ScaleFactors scaleFactors;
                    // The row needs all three lookups to succeed: the segment id map and the scale
                    // factors are both keyed by the meter's SegmentID, and the meter point map by
                    // MeterPointID.
                    if (!meterSegIdToOspreySegIdMap.TryGetValue(trendTable.SegmentID[i], out ospreySegId) ||
                        !meterPointLookup.TryGetValue(meterPointId, out ospreyMeterPointId) || 
                        !scaleFactorLookup.TryGetValue(trendTable.SegmentID[i], out scaleFactors))
                    {
                        // Rows with TrendID 0 are skipped without a warning. Only a real trend row
                        // whose segment or meter point is unknown is logged.
                        if (trendTable.TrendID[i] != 0)
                        {
                            _log.Warn(String.Format(Strings.MeterWorkerInfoBase_ReadTrendData_WARNING__SegmentID_0__not_in_SEGMENT_table_, trendTable.SegmentID[i]));
                        }
                        // A null estimate-id cell is how a skipped row is marked in this table.
                        // The same marker is set for a missing RMS blob and after a caught
                        // exception.
                        reader.SetCellValue(Strings.MeterWorkerInfoBase_ReadTrendData_fieldName_estimateIdFieldName, i, null);
                        continue;
                    }
                    if (trendTable.TrendRms[i] == null)
                    {
                        reader.SetCellValue(Strings.MeterWorkerInfoBase_ReadTrendData_fieldName_estimateIdFieldName, i, null);
                        continue;
                    }
                    // The decoder set is reached through dictionary indexers. A segment without a
                    // decoder set, or a set without these decoder types, throws; the catch below
                    // then logs the row and marks it null.
                    trendDecoder = ospreySegToDecoderMap[meterSegIdToOspreySegIdMap[trendTable.SegmentID[i]]][BlobDecoderTypes.TrendRms];
                    minDecoder = ospreySegToDecoderMap[meterSegIdToOspreySegIdMap[trendTable.SegmentID[i]]][BlobDecoderTypes.TrendRmsMin];
                    maxDecoder = ospreySegToDecoderMap[meterSegIdToOspreySegIdMap[trendTable.SegmentID[i]]][BlobDecoderTypes.TrendRmsMax];

                    reader.SetCellValue(Strings.MeterWorkerInfoBase_ReadTrendData_fieldName_estimateIdFieldName, i, ospreyMeterPointId);
                    reader.SetCellValue(Strings.MeterWorkerInfoBase_ReadTrendData_fieldName_trendIdFieldName, i, ospreySegId);
                    reader.SetCellValue(Strings.MeterWorkerInfoBase_ReadTrendData_fieldName_meterIdFieldName, i, meterID);
                    reader.SetCellValue(Strings.MeterWorkerInfoBase_ReadTrendData_fieldName_serviceProviderIdFieldName, i, serviceProviderID);
                    // The period id is written only for variable-period trends. For ten-minute and
                    // three-second tables the period is not set here.
                    if (trendPeriod == TrendPeriod.Variable)
                    {
                        reader.SetCellValue(Strings.MeterWorkerInfoBase_ReadTrendData_fieldName_periodIdFieldName, i, trendTable.TrendPeriod[i]);
                    }

                    TrendFilter[] filters = null;
                    TrendFilter filter = null;
                    // If several filters for this segment have the row's TrendPeriod, the loop
                    // keeps the last one it finds, because it does not stop at the first match.
                    if (meterSegIdToTrendFilterMap.TryGetValue(trendTable.SegmentID[i], out filters))
                    {
                        for (int j = 0; j < filters.Length; j++)
                        {
                            if (filters[j].TrendPeriod == trendTable.TrendPeriod[i])
                            {
                                filter = filters[j];
                            }
                        }
                    }
                    // With a filter, the timestamp cell is set here and only the filtered RMS blob
                    // is read; the min and max blobs are not read on this path even when HasMinMax
                    // is set.
                    if (filter != null)
                    {
                        reader.SetCellValue(Strings.MeterWorkerInfoBase_ReadTrendData_timestamp, i, DuoData.ConvertTimestamp(trendTable.Timestamp[i]));
                        reader.ReadFilteredBlob(trendDecoder, trendTable.TrendRms[i], i, scaleFactors, trendTable.HasCurrentData[i], filter);
                    }
                    else
                    {
                        // Without a filter, the RMS blob is read, and the min and max blobs are
                        // added when the row says it has them. All three are decoded with the same
                        // scale factors and current-data flag.
                        reader.ReadBlob(trendDecoder, trendTable.TrendRms[i], i, scaleFactors, trendTable.HasCurrentData[i]);
                        if (trendTable.HasMinMax[i])
                        {
                            reader.ReadBlob(minDecoder, trendTable.TrendRmsMin[i], i, scaleFactors, trendTable.HasCurrentData[i]);
                            reader.ReadBlob(maxDecoder, trendTable.TrendRmsMax[i], i, scaleFactors, trendTable.HasCurrentData[i]);
                        }
                    }
                }
                catch (Exception exception)
                {
                    // The log entry carries the meter id, trend id, meter point and timestamp, so
                    // a failing row can be traced back to its source data.
                    _log.WarnException(String.Format(Strings.MeterWorkerInfoBase_ReadTrendData_Metername__0__TrendId__1__Meterpoint__2___Timestamp__3__, meterID, trendTable.TrendID[i], trendTable.MeterPointID[i], trendTable.Timestamp[i]), exception);
                    try
                    {
                        // The header and this row's current cells are written to the console as
                        // CSV to show what was decoded before the failure. Any exception from the
                        // dump is swallowed so the loop goes on.
                        using (StringWriter header = new StringWriter())
                        {
                            reader.WriteCsvHeader(header, Strings.MeterWorkerInfoBase_ListSeparator);
                            reader.WriteCsvRow(header, i, Strings.MeterWorkerInfoBase_ListSeparator);
                            Console.WriteLine(header.ToString());
                        }
                        // This marker sits after the dump in the same inner try. If the dump
                        // throws, the row keeps whatever cells it already has and is not marked
                        // null.
                        reader.SetCellValue(Strings.MeterWorkerInfoBase_ReadTrendData_fieldName_estimateIdFieldName, i, null);
                    }
                    catch (Exception)
                    {
                    }
                }
            }
            return reader;
        }

        /// <summary>
        /// Unlike ReadTrendData, the table starts empty and only mapped rows with RMS data are
        /// appended, so result row indexes do not match blocksTable indexes. There is no try/catch
        /// here, so a decode error propagates to ProcessData and rolls back the whole run.
        /// </summary>
        public TableDataHandler ReadBlockRmsData(int meterID, int serviceProviderID, BlocksTable blocksTable,
            FieldMapper mapper,
            Dictionary<int, DecoderSet> ospreySegToDecoderMap,
            Dictionary<int, int> segmentIdToSegmentIdMap,
            Dictionary<int, int> meterPointLookup,
            Dictionary<int, ScaleFactors> scaleFactorLookup)
        {
            // The number of blocks comes from the BlockID length. RmsData, SegmentID, MeterPointID
            // and HasCurrentData are indexed with the same i.
            int numBlobs = blocksTable.BlockID.Length;

            TableDataHandler reader = new TableDataHandler(0, mapper);

            for (int i = 0; i < numBlobs; i++)
            {
                // Blocks without an RMS blob are skipped without a log entry. Blocks with a blob
                // but an unknown id are logged below when their BlockID is nonzero.
                if (blocksTable.RmsData[i] != null)
                {
                    int ospreyMeterPointId, ospreySegId;
                    if (!segmentIdToSegmentIdMap.TryGetValue(blocksTable.SegmentID[i], out ospreySegId) ||
                        !meterPointLookup.TryGetValue(blocksTable.MeterPointID[i], out ospreyMeterPointId) ||
                        !scaleFactorLookup.TryGetValue(blocksTable.SegmentID[i], out var scaleFactors))
                    {
                        if (blocksTable.BlockID[i] != 0)
                        {
                            _log.Warn(String.Format(Strings.MeterWorkerInfoBase_ReadTrendData_WARNING__SegmentID_0__not_in_SEGMENT_table_, blocksTable.SegmentID[i]));
                        }
                        continue;
                    }
                    // A new row is appended only after all lookups succeed, and j is its index
                    // (NumRows - 1). Every cell below targets this row.
                    reader.AddRow();
                    int j = reader.NumRows - 1;
                    var decoder = ospreySegToDecoderMap[segmentIdToSegmentIdMap[blocksTable.SegmentID[i]]][BlobDecoderTypes.BlockRms];

                    reader.SetCellValue(Strings.MeterWorkerInfoBase_ReadTrendData_fieldName_estimateIdFieldName, j, ospreyMeterPointId);
                    reader.SetCellValue(Strings.MeterWorkerInfoBase_ReadTrendData_fieldName_trendIdFieldName, j, ospreySegId);
                    reader.SetCellValue(Strings.MeterWorkerInfoBase_ReadTrendData_fieldName_meterIdFieldName, j, meterID);
                    reader.SetCellValue(Strings.MeterWorkerInfoBase_ReadTrendData_fieldName_serviceProviderIdFieldName, j, serviceProviderID);
                    // Block RMS rows get the fixed period id 200. ProcessData uses the same value
                    // for every block harmonic row.
                    reader.SetCellValue(Strings.MeterWorkerInfoBase_ReadTrendData_fieldName_periodIdFieldName, j, 200);
                    reader.ReadBlob(decoder, blocksTable.RmsData[i], j, scaleFactors, blocksTable.HasCurrentData[i]);
                }
            }
            return reader;
        }

        /// <summary>
        /// An adapter that feeds the trend table's harmonic columns to the general overload. It
        /// passes no angles, and TrendID serves as the row id that controls the missing-segment
        /// warning.
        /// </summary>
        public TableDataHandler ReadHarmonicData(int meterId, int serviceProviderId, TrendsMeterTable trendsMeterTable,
            FieldMapper mapper,
            Dictionary<int, DecoderSet> ospreySegToDecoderMap,
            Dictionary<int, int> segmentIdToSegmentIdMap,
            Dictionary<int, int> meterPointToMeterPointMap,
            Dictionary<int, ScaleFactors> scaleFactorLookup,
            bool doMinMax)
        {
            return ReadHarmonicData(meterId, serviceProviderId, trendsMeterTable.Harmonics,
                trendsMeterTable.HarmonicsMin, trendsMeterTable.HarmonicsMax, null, trendsMeterTable.MeterPointID,
                trendsMeterTable.SegmentID, trendsMeterTable.TrendID, trendsMeterTable.Timestamp,
                trendsMeterTable.TrendPeriod, mapper,
                ospreySegToDecoderMap, segmentIdToSegmentIdMap, meterPointToMeterPointMap, scaleFactorLookup,
                doMinMax);
        }

        /// <summary>
        /// Builds a harmonic table by appending rows. For each mapped source row, the decoded blob
        /// yields some number of result rows, and every column is then brought to the same length
        /// by AddConstantData. The parameter arrays are parallel and indexed by source row.
        /// FixupColumns runs once at the end.
        /// </summary>
        public TableDataHandler ReadHarmonicData(int meterID, int serviceProviderID,
            HarmonicsDataTransfer[] harmonicsTransfer, HarmonicsDataTransfer[] harmonicsTransferMin,
            HarmonicsDataTransfer[] harmonicsTransferMax,
            HarmonicsAngles[] harmonicsAngles,
            int[] meterpointIDs, int[] segmentIDs, int[] rowIDs, DateTime[] timestamps, int[] trendPeriods,
            FieldMapper mapper,
            Dictionary<int, DecoderSet> ospreySegToDecoderMap,
            Dictionary<int, int> segmentIdToSegmentIdMap,
            Dictionary<int, int> meterPointLookup,
            Dictionary<int, ScaleFactors> scaleFactorLookup,
            bool doMinMax)
        {
            TableDataHandler harmonicsTable = new TableDataHandler(0, mapper);

            // Every database column the mapper defines. AddConstantData pads with nulls any of
            // these that a source row did not fill, which keeps all columns the same length.
            HashSet<string> fieldNamesPresent = new HashSet<string>(mapper.DbColumnNames);

            for (int i = 0; i < harmonicsTransfer.Length; i++)
            {
                if (harmonicsTransfer[i] == null)
                {
                    continue;
                }

                // Tracks the columns filled for this source row only. AddConstantData uses it to
                // work out how many rows were added and which columns need null padding.
                var fieldsAdded = new HashSet<string>();

                int ospreyMeterPointId;
                // An unknown meter point is always logged, whatever the row id. An unknown segment
                // below is logged only when the row id is nonzero.
                if (!meterPointLookup.TryGetValue(meterpointIDs[i], out ospreyMeterPointId))
                {
                    _log.Warn(Strings.MeterWorkerInfoBase_ReadHarmonicData_WARNING__MeterPoint___0___could_not_be_found_for_meter___1___, meterpointIDs[i], meterID);
                    continue;
                }
                int ospreySegId;
                if (!segmentIdToSegmentIdMap.TryGetValue(segmentIDs[i], out ospreySegId))
                {
                    if (rowIDs[i] != 0)
                    {
                        _log.Warn(Strings.MeterWorkerInfoBase_ReadHarmonicData_WARNING__MeterPoint___0___for_meter___1___references_segment_id___2______but_it_was_not_found_, ospreyMeterPointId, meterID, segmentIDs[i]);
                    }
                    continue;
                }
                ScaleFactors scaleFactors;
                // A missing scale factor does not skip the row. Unity factors are created and
                // stored in the caller's dictionary, so later readers in the same ProcessData run
                // find this segment.
                if (!scaleFactorLookup.TryGetValue(segmentIDs[i], out scaleFactors))
                {
                    _log.Warn(Strings.MeterWorkerInfoBase_ReadHarmonicData_INFO__MeterPoint___0___for_meter___1___references_segment_id___2______but_it_was_not_found__so_initializing_scales_to_unity_, ospreyMeterPointId, meterID, segmentIDs[i]);
                    scaleFactors = new ScaleFactors();
                    scaleFactors.SetUnity();
                    scaleFactorLookup[segmentIDs[i]] = scaleFactors;
                }
                // All three decoders are resolved even when only the first pass runs. A missing
                // decoder set or type throws here, and because this method has no catch, the
                // exception reaches ProcessData.
                var harmonicsDecoder = ospreySegToDecoderMap[segmentIdToSegmentIdMap[segmentIDs[i]]][BlobDecoderTypes.HarmRms];
                var harmonicsMinDecoder = ospreySegToDecoderMap[segmentIdToSegmentIdMap[segmentIDs[i]]][BlobDecoderTypes.HarmRmsMin];
                var harmonicsMaxDecoder = ospreySegToDecoderMap[segmentIdToSegmentIdMap[segmentIDs[i]]][BlobDecoderTypes.HarmRmsMax];

                // Pass 0 reads the main harmonics, pass 1 the minimum and pass 2 the maximum, each
                // with its own decoder, and all three append to the same table.
                for (int j = 0; j < 3; j++)
                {
                    HarmonicsDataTransfer harmonicsData;
                    BlobDecoder decoder;

                    switch (j)
                    {
                        case 0:
                            harmonicsData = harmonicsTransfer[i];
                            decoder = harmonicsDecoder;
                            break;
                        case 1:
                            harmonicsData = harmonicsTransferMin[i];
                            decoder = harmonicsMinDecoder;
                            break;
                        case 2:
                            harmonicsData = harmonicsTransferMax[i];
                            decoder = harmonicsMaxDecoder;
                            break;
                        default:
                            throw new Exception(Strings.MeterWorkerInfoBase_ReadHarmonicData_J_SWITCH_SHOULD_BE_PART_OF_SINGLE_THREAD_);
                    }

                    if (harmonicsData != null)
                    {
                        // GetAllData returns rows[resultRow][sourceColumn]. Each pass appends
                        // rows.Length values to every column it maps.
                        object[][] rows = harmonicsData.GetAllData(decoder);
                        // With current data, every source field is read. Without it, only the
                        // first NumVoltageFields fields are read, so the other columns get nulls
                        // later from AddConstantData.
                        int numColumns = harmonicsData.HasCurrentData ? decoder.SourceFieldNames.Count : decoder.NumVoltageFields;                       
                        for (int columnIndex = 0; columnIndex < numColumns; columnIndex++)
                        {
                            string sourceFieldName = decoder.SourceFieldNames[columnIndex];

                            // don't decode voltage fields on 2nd and 3rd pass 
                            if (sourceFieldName == Strings.MeterWorkerInfoBase_ReadHarmonicData_FieldName_Volatge && j > 0)
                            {
                                continue;
                            }

                            string dbFieldName;
                            // Source fields with no mapping are dropped. A mapped field must have
                            // a column in the table, because the ColumnLookup indexer throws on an
                            // unknown name.
                            if (mapper.TryGetValue(sourceFieldName, out dbFieldName))
                            {
                                int columnId = harmonicsTable.ColumnLookup[dbFieldName];
                                List<Object> col = harmonicsTable.Columns[columnId];
                                fieldsAdded.Add(dbFieldName);
                                for (int ii = 0; ii < rows.Length; ii++)
                                {
                                    col.Add(rows[ii][columnIndex]);
                                }
                            }
                        }
                    }

                    // With doMinMax false the min and max arrays are never indexed, which is why
                    // block data can pass null for both.
                    if (!doMinMax)
                    {
                        // Super dirty hack -- if we don't need min/max, don't bother generating null min/max columns.
                        // We're cutting the work in half!
                        break;
                    }
                }

                // Add harmonics angles
                if (harmonicsAngles != null && harmonicsAngles[i] != null)
                {
                    // The sector for each new row is read from the column named AnglesRadsField,
                    // which was filled in the passes above. That is why angles are added after
                    // decoding and before AddConstantData.
                    HarmonicsAngles angles = harmonicsAngles[i];
                    var anglesColumn = harmonicsTable.GetColumn(Strings.MeterWorkerInfoBase_ReadHarmonicData_AnglesRadsField);
                    var radNames = Strings.MeterWorkerInfoBase_ReadHarmonicData_fieldName_meterAngle;
                    float[][] lookup = angles.VAngles;

                    // The first pass writes voltage angles from VAngles under the meter-angle
                    // name, and the second writes current angles from IAngles under the
                    // current-angle name. Each pass writes four columns, suffixed _1 to _4.
                    for (int radType = 0; radType < 2; radType++)
                    {
                        for (int radNumber = 1; radNumber < 5; radNumber++)
                        {
                            string newColumn = radNames + "_" + radNumber;
                            List<object> radColumn = harmonicsTable.GetColumn(newColumn);
                            fieldsAdded.Add(newColumn);
                            // Only rows this angle column does not yet have are filled, from its
                            // current length up to the length of the angles column, so earlier
                            // source rows are left untouched.
                            for (int j = radColumn.Count; j < anglesColumn.Count; j++)
                            {
                                double sector = Convert.ToDouble(anglesColumn[j]);
                                int intSector = (int)sector;
                                // Only whole-numbered sectors are used. For example, 3.0 picks
                                // lookup[3], 3.05 also picks lookup[3], and 2.5 gives null because
                                // 0.5 is more than 0.1 away from 2. A sector with a null entry in
                                // the lookup also gives null.
                                if (Math.Abs(sector - intSector) > 0.1 || lookup[intSector] == null)
                                {
                                    radColumn.Add(null);
                                }
                                else
                                {
                                    // Column _n takes element n - 1 of the sector's entry. For
                                    // example, sector 3 column _2 reads lookup[3][1], and a NaN
                                    // value is stored as null.
                                    float angle = lookup[intSector][radNumber - 1];
                                    if (float.IsNaN(angle))
                                    {
                                        radColumn.Add(null);
                                    }
                                    else
                                    {
                                        radColumn.Add(angle);
                                    }
                                }
                            }
                        }
                        lookup = angles.IAngles;
                        radNames = Strings.MeterWorkerInfoBase_ReadHarmonicData_fieldName_meterAngleCurrent;
                        // A row with voltage angles but no current angles stops after the first
                        // pass, so the current-angle columns are left to AddConstantData's null
                        // padding.
                        if (lookup == null)
                        {
                            break;
                        }
                    }
                }

                // Add constant data
                AddConstantData(harmonicsTable, fieldsAdded, fieldNamesPresent, i,
                    trendPeriods, ospreyMeterPointId, ospreySegId,
                    timestamps,
                    meterID, serviceProviderID, mapper);
            }

            // Runs once after all source rows have been appended, on the completed table.
            harmonicsTable.FixupColumns();

            return harmonicsTable;
        }

        /// <summary>
        /// Splits frequency band rows into three tables by period: ten-minute, three-second and
        /// variable. Each table has its own mapper and its own set of expected columns. The
        /// returned dictionary always holds all three tables, even empty ones.
        /// </summary>
        public Dictionary<TrendPeriod, TableDataHandler> ReadFreqBands(
             int meterID, int serviceProviderID, FreqBandsMeterTable freqBands,
            FieldMapper mapper10M, FieldMapper mapper3S, FieldMapper mapperVar,
            Dictionary<int, DecoderSet> ospreySegToDecoderMap,
            Dictionary<int, int> segmentIdToSegmentIdMap,
            Dictionary<int, int> meterPointLookup,
            Dictionary<int, ScaleFactors> scaleFactorLookup)
        {
            // These arrays are parallel and indexed by source row i. FreqBandsMinMax supplies the
            // second pass, and Period supplies the duration column.
            HarmonicsDataTransfer[] dataSource = freqBands.FreqBands;
            HarmonicsDataTransfer[] dataSourceMax = freqBands.FreqBandsMinMax;
            int[] meterPointIDs = freqBands.MeterPointID;
            int[] segmentIDs = freqBands.SegmentID;
            int[] freqBandIDs = freqBands.FreqBandID;
            DateTime[] timestamps = freqBands.Timestamp;
            int[] periods = freqBands.TrendPeriod;

            // Initialize the resulting tables -- one for each period.
            Dictionary<TrendPeriod, TableDataHandler> tables = new Dictionary<TrendPeriod, TableDataHandler>();
            tables[TrendPeriod.Ten_Minute] = new TableDataHandler(0, mapper10M);
            tables[TrendPeriod.Three_Second] = new TableDataHandler(0, mapper3S);
            tables[TrendPeriod.Variable] = new TableDataHandler(0, mapperVar);

            // Collect the list of field names present
            Dictionary<TrendPeriod, HashSet<string>> tablesFieldNames = new Dictionary<TrendPeriod, HashSet<string>>();
            tablesFieldNames[TrendPeriod.Ten_Minute] = new HashSet<string>(mapper10M.DbColumnNames);
            tablesFieldNames[TrendPeriod.Three_Second] = new HashSet<string>(mapper3S.DbColumnNames);
            tablesFieldNames[TrendPeriod.Variable] = new HashSet<string>(mapperVar.DbColumnNames);

            for (int i = 0; i < dataSource.Length; i++)
            {
                // The skip rules mirror ReadHarmonicData: a null blob is skipped silently, an
                // unknown meter point is always logged, an unknown segment is logged only for a
                // nonzero FreqBandID, and missing scale factors are set to unity and stored back.
                if (dataSource[i] == null)
                {
                    continue;
                }

                HashSet<string> fieldsAdded = new HashSet<string>();

                int meterPointId;
                if (!meterPointLookup.TryGetValue(meterPointIDs[i], out meterPointId))
                {
                    _log.Warn(Strings.MeterWorkerInfoBase_ReadFreqBands_WARNING__MeterPoint___0___could_not_be_found_for_meter___1___, meterPointIDs[i], meterID);
                    continue;
                }

                int segmentId;
                if (!segmentIdToSegmentIdMap.TryGetValue(segmentIDs[i], out segmentId))
                {
                    if (freqBandIDs[i] != 0)
                    {
                        _log.Warn(Strings.MeterWorkerInfoBase_ReadFreqBands_WARNING__MeterPoint___0___for_meter___1___references_segment_id___2______but_it_was_not_found_, meterPointId, meterID, segmentIDs[i]);
                    }
                    continue;
                }

                ScaleFactors scaleFactors;
                if (!scaleFactorLookup.TryGetValue(segmentIDs[i], out scaleFactors))
                {
                    _log.Warn(Strings.MeterWorkerInfoBase_ReadFreqBands_INFO__MeterPoint___0___for_meter___1___references_segment_id___2______but_it_was_not_found__so_initializing_scales_to_unity_, meterPointId, meterID, segmentIDs[i]);
                    scaleFactors = new ScaleFactors();
                    scaleFactors.SetUnity();
                    scaleFactorLookup[segmentIDs[i]] = scaleFactors;
                }

                FieldMapper mapper;
                HashSet<string> fieldNamesPresent;
                TableDataHandler harmonicsTable;

                // A period code of 3000 goes to the three-second table and 600000 to the
                // ten-minute table. Any other code, including 0, goes to the variable table.
                switch (periods[i])
                {
                    case 3000:
                        mapper = mapper3S;
                        fieldNamesPresent = tablesFieldNames[TrendPeriod.Three_Second];
                        harmonicsTable = tables[TrendPeriod.Three_Second];
                        break;
                    case 600000:
                        mapper = mapper10M;
                        fieldNamesPresent = tablesFieldNames[TrendPeriod.Ten_Minute];
                        harmonicsTable = tables[TrendPeriod.Ten_Minute];
                        break;
                    default:
                        mapper = mapperVar;
                        fieldNamesPresent = tablesFieldNames[TrendPeriod.Variable];
                        harmonicsTable = tables[TrendPeriod.Variable];
                        break;
                }

                // Both decoders are resolved before any pass, so a missing decoder set throws
                // here. There is no catch in this method.
                var freqBandsDecoder = ospreySegToDecoderMap[segmentIdToSegmentIdMap[segmentIDs[i]]][BlobDecoderTypes.FreqBands];
                var freqBandsMinMaxDecoder = ospreySegToDecoderMap[segmentIdToSegmentIdMap[segmentIDs[i]]][BlobDecoderTypes.FreqBandsMinMax];

                // Pass 0 reads the band values, and pass 1 reads the min/max blob with its own
                // decoder. The break at the end of the loop lets only the ten-minute table reach
                // pass 1.
                for (int j = 0; j < 2; j++)
                {
                    HarmonicsDataTransfer harmonicsData;
                    BlobDecoder decoder;

                    switch (j)
                    {
                        case 0:
                            harmonicsData = dataSource[i];
                            decoder = freqBandsDecoder;
                            break;
                        case 1:
                            harmonicsData = dataSourceMax[i];
                            decoder = freqBandsMinMaxDecoder;
                            break;
                        default:
                            throw new Exception(Strings.MeterWorkerInfoBase_ReadHarmonicData_J_SWITCH_SHOULD_BE_PART_OF_SINGLE_THREAD_);
                    }

                    if (harmonicsData != null)
                    {
                        object[][] rows = harmonicsData.GetAllData(decoder);
                        int numColumns = harmonicsData.HasCurrentData ? decoder.SourceFieldNames.Count : decoder.NumVoltageFields;
                        for (int columnIndex = 0; columnIndex < numColumns; columnIndex++)
                        {
                            string sourceFieldName = decoder.SourceFieldNames[columnIndex];

                            // don't decode voltage fields on 2nd and 3rd pass 
                            if (sourceFieldName == Strings.MeterWorkerInfoBase_ReadHarmonicData_FieldName_Volatge && j > 0)
                            {
                                continue;
                            }

                            string columnname;
                            // See if the column name is in the mapper, and get the corresponding alias in Entity
                            if (mapper.TryGetValue(sourceFieldName, out columnname))
                            {
                                // A mapped column starting with the frequency prefix expands into
                                // a series of columns that all take their values from the same
                                // source cell. Any other mapped column is copied directly further
                                // down.
                                if (columnname.StartsWith(Strings.MeterWorkerInfoBase_ReadFreqBands_freqStringFieldName))
                                {
                                    int index = 0;
                                    // The loop tries the base name first, then the format string
                                    // with index 0, 1, 2 and so on. It stops at the first missing
                                    // suffixed name: if the index-0 name is missing, index has
                                    // already become 1 and the loop breaks, so it cannot run
                                    // forever.
                                    for (string fieldName = columnname; ; fieldName = string.Format(Strings.MeterWorkerInfoBase_ReadFreqBands_FreqBandsFormatString, columnname, index++))
                                    {
                                        if (mapper.ContainsKey(fieldName))
                                        {
                                            string dbFieldName = mapper[fieldName];
                                            List<object> column = harmonicsTable.GetColumn(dbFieldName);

                                            fieldsAdded.Add(dbFieldName);
                                            for (int jj = 0; jj < rows.Length; jj++)
                                            {
                                                // GetFieldValue gets the field name and the raw
                                                // cell, so each expanded column can take its own
                                                // value from the same decoded source value.
                                                object sourceval = mapper.GetFieldValue(fieldName, rows[jj][columnIndex], null);
                                                column.Add(sourceval);
                                            }
                                        }
                                        else if (index > 0)
                                        {
                                            break;
                                        }
                                    }
                                }
                                else
                                {
                                    int columnId = harmonicsTable.ColumnLookup[columnname];
                                    List<Object> column = harmonicsTable.Columns[columnId];
                                    fieldsAdded.Add(columnname);
                                    for (int ii = 0; ii < rows.Length; ii++)
                                    {
                                        column.Add(rows[ii][columnIndex]);
                                    }
                                }
                            }
                        }

                        // The duration column is filled only on pass 0 when band data is present.
                        // It gets one copy of the source row's Period for each decoded row.
                        if (j == 0)
                        {
                            var durationColumn = harmonicsTable.GetColumn(Strings.MeterWorkerInfoBase_ReadFreqBands_PeriodDurationAliasField);
                            for (int ii = 0; ii < rows.Length; ii++)
                            {
                                durationColumn.Add(freqBands.Period[i]);
                            }
                            fieldsAdded.Add(Strings.MeterWorkerInfoBase_ReadFreqBands_PeriodDurationAliasField);
                        }
                    }

                    // Only the 10 minute table gets min/max columns.
                    if (harmonicsTable != tables[TrendPeriod.Ten_Minute])
                        break;
                }

                // Pads the constant id columns and any unfilled columns for the rows this source
                // row added to the table it was routed to.
                AddConstantData(harmonicsTable, fieldsAdded, fieldNamesPresent, i,
                    periods, meterPointId, segmentId,
                    timestamps,
                    meterID, serviceProviderID, mapper);
            }

            // Each of the three tables is fixed up, including tables that received no rows.
            foreach (TableDataHandler table in tables.Values)
            {
                table.FixupColumns();
            }

            return tables;
        }

        /// <summary>
        /// Completes the rows a source row has just appended. It fills the id, period and timestamp
        /// columns, applies the mapper's derivations, and pads every other expected column with
        /// nulls, so all columns end at the same length.
        /// </summary>
        private void AddConstantData(TableDataHandler walltrendTable,
            HashSet<string> fieldsAdded, HashSet<string> fieldNamesPresent, int i,
            int[] periods, int meterPointId, int segmentId,
            DateTime[] timestamps, int meterID, int serviceProviderID,
            FieldMapper mapper)
        {
            int missingRowCount;

            List<object> meterPointIdColumn = walltrendTable.GetColumn(Strings.MeterWorkerInfoBase_ReadHarmonicData_estimateIdFieldName);
            List<object> segmentIdColumn = walltrendTable.GetColumn(Strings.MeterWorkerInfoBase_ReadHarmonicData_trendIdFieldName);
            List<object> periodIdColumn = walltrendTable.GetColumn(Strings.MeterWorkerInfoBase_ReadHarmonicData_periodIdFieldName);
            List<object> timestampColumn = walltrendTable.GetColumn(Strings.MeterWorkerInfoBase_ReadHarmonicData_timestampFieldName);
            List<object> meterIdColumn = walltrendTable.GetColumn(Strings.MeterWorkerInfoBase_ReadHarmonicData_meterIdFieldName);
            List<object> serviceProviderIdColumn = walltrendTable.GetColumn(Strings.MeterWorkerInfoBase_ReadHarmonicData_serviceProviderIdFieldName);

            // The row count comes from whichever column the set enumerates first, minus the rows
            // the meter point column already has. For example, 14 minus 10 gives 4 new rows.
            // fieldsAdded must not be empty, because First() throws on an empty set.
            missingRowCount = walltrendTable.Columns[walltrendTable.ColumnLookup[fieldsAdded.First()]].Count - meterPointIdColumn.Count;

            for (int j = 0; j < missingRowCount; j++)
            {
                // The period column is filled only when GetColumn returns a list for it; the other
                // constant columns are used without that check.
                if (periodIdColumn != null)
                {
                    periodIdColumn.Add(periods[i]);
                }
                meterPointIdColumn.Add(meterPointId);
                segmentIdColumn.Add(segmentId);
                // Every new row gets the same converted timestamp, the source row's own, so all
                // rows decoded from one blob share that timestamp.
                timestampColumn.Add(DuoData.ConvertTimestamp(timestamps[i]));
                meterIdColumn.Add(meterID);
                serviceProviderIdColumn.Add(serviceProviderID);
            }
            // Marking the constant columns as filled keeps them out of the null padding at the
            // end.
            fieldsAdded.Add(Strings.MeterWorkerInfoBase_ReadHarmonicData_estimateIdFieldName);
            fieldsAdded.Add(Strings.MeterWorkerInfoBase_ReadHarmonicData_trendIdFieldName);
            fieldsAdded.Add(Strings.MeterWorkerInfoBase_ReadHarmonicData_periodIdFieldName);
            fieldsAdded.Add(Strings.MeterWorkerInfoBase_ReadHarmonicData_timestampFieldName);
            fieldsAdded.Add(Strings.MeterWorkerInfoBase_ReadHarmonicData_meterIdFieldName);
            fieldsAdded.Add(Strings.MeterWorkerInfoBase_ReadHarmonicData_serviceProviderIdFieldName);

            foreach (var derivation in mapper.Derivations)
            {
                var srcCol = walltrendTable.GetColumn(derivation.SourceFieldName);
                var destCol = walltrendTable.GetColumn(derivation.DestFieldName);

                var type = mapper.SystemType[derivation.SourceFieldName];
                // A derivation is skipped when its source column is not the same length as the
                // rows completed so far, for example when this source row did not fill that
                // column.
                if (srcCol.Count != meterPointIdColumn.Count)
                {
                    continue;
                }

                fieldsAdded.Add(derivation.DestFieldName);

                // An in-place derivation (same source and destination) rewrites only the new rows:
                // with a 14-row column and 4 missing rows, it rewrites rows 10 to 13. A derivation
                // into another column appends, starting at that column's current length.
                for (int jj = derivation.SourceFieldName == derivation.DestFieldName ? srcCol.Count - missingRowCount : destCol.Count; jj < srcCol.Count; jj++)
                {
                    var srcVal = srcCol[jj];
                    if (srcVal != null) // Note: converting from null to a non-nullable System.Int64 does not work.
                    {
                        // The raw value is first converted to the mapper's system type for the
                        // source field, then derived. A null value is passed through as null.
                        srcVal = derivation.Derive(Convert.ChangeType(srcVal, type));
                    }
                    if (derivation.SourceFieldName == derivation.DestFieldName) 
                    {
                        destCol[jj] = srcVal;
                    }
                    else
                    {
                        destCol.Add(srcVal);
                    }
                }
            }

            // Add null column data if not present
            object[] nullObj = new object[missingRowCount];
            // Each expected column not filled for this source row gets missingRowCount nulls, so
            // the next source row starts with every column at the same length.
            foreach (string fieldNotPopulated in fieldNamesPresent)
            {
                if (!fieldsAdded.Contains(fieldNotPopulated))
                {
                    walltrendTable.GetColumn(fieldNotPopulated).AddRange(nullObj);
                }
            }
        }

        /// <summary>
        /// Decodes PQ events into a table presized to one row per event, so row i matches
        /// pqEventsTable row i. Rows that are unmapped or fail to decode keep a null estimate-id
        /// cell. monitorToInfoMap supplies, per monitor id, the monitor type, parameter type, event
        /// type and decoder index.
        /// </summary>
        public TableDataHandler ReadPQEventData(int meterID, int serviceProviderID, PQEventTable pqEventsTable, FieldMapper mapper,
            Dictionary<int, DecoderSet> ospreySegToDecoderMap,
            Dictionary<int, int> segmentIdToSegmentIdMap,
            Dictionary<int, int> meterPointLookup,
            Dictionary<int, ScaleFactors> scaleFactorLookup,
            IDictionary<int, Tuple<MonitorTypes, MonitorParameterTypes, PQEventTypes, int>> monitorToInfoMap)
        {
            int numBlobs = pqEventsTable.PQEventID.Length;

            TableDataHandler reader = new TableDataHandler(numBlobs, mapper);

            for (int i = 0; i < numBlobs; i++)
            {
                int ospreyMeterPointId, ospreySegId;
                Tuple<MonitorTypes, MonitorParameterTypes, PQEventTypes, int> info;
                // These lookups happen before the try, so they cannot throw here. A miss marks the
                // row null and logs only for a nonzero PQEventID.
                if (!segmentIdToSegmentIdMap.TryGetValue(pqEventsTable.SegmentID[i], out ospreySegId) ||
                    !meterPointLookup.TryGetValue(pqEventsTable.MeterPointID[i], out ospreyMeterPointId) || 
                    !scaleFactorLookup.TryGetValue(pqEventsTable.SegmentID[i], out ScaleFactors scaleFactors))
                {
                    if (pqEventsTable.PQEventID[i] != 0)
                    {
                        _log.Warn(String.Format(Strings.MeterWorkerInfoBase_ReadTrendData_WARNING__SegmentID_0__not_in_SEGMENT_table_, pqEventsTable.SegmentID[i]));
                    }
                    reader.SetCellValue(Strings.MeterWorkerInfoBase_ReadTrendData_fieldName_estimateIdFieldName, i, null);
                    continue;
                }

                try
                {
                    var decoder = ospreySegToDecoderMap[segmentIdToSegmentIdMap[pqEventsTable.SegmentID[i]]][BlobDecoderTypes.PQEvents];

                    // The event time is stored twice: converted to a timestamp, and in its raw
                    // source form under the epoch field.
                    reader.SetCellValue(Strings.MeterWorkerInfoBase_ReadPQEventData_fieldName_timestamp, i, DuoData.ConvertTimestamp(pqEventsTable.Timestamp[i]));
                    reader.SetCellValue(Strings.MeterWorkerInfoBase_ReadPQEventData_fieldName_epochTimestamp, i, pqEventsTable.Timestamp[i]);
                    reader.SetCellValue(Strings.MeterWorkerInfoBase_ReadPQEventData_fieldName_estimateIdFieldName, i, ospreyMeterPointId);
                    reader.SetCellValue(Strings.MeterWorkerInfoBase_ReadTrendData_fieldName_trendIdFieldName, i, ospreySegId);
                    reader.SetCellValue(Strings.MeterWorkerInfoBase_ReadTrendData_fieldName_meterIdFieldName, i, meterID);
                    reader.SetCellValue(Strings.MeterWorkerInfoBase_ReadTrendData_fieldName_serviceProviderIdFieldName, i, serviceProviderID);
                    // An unknown MonitorID makes the indexer throw. The catch below then logs the
                    // row and marks it null.
                    info = monitorToInfoMap[pqEventsTable.MonitorID[i]];
                    reader.SetCellValue(Strings.MeterWorkerInfoBase_ReadPQEventData_fieldName_eventType, i, (int)info.Item3);
                    reader.SetCellValue(Strings.MeterWorkerInfoBase_ReadPQEventData_fieldName_monitorID, i, pqEventsTable.MonitorID[i]);
                    reader.SetCellValue(Strings.MeterWorkerInfoBase_ReadPQEventData_fieldName_groupID, i, pqEventsTable.GroupID[i]);
                    // The payload cell records only whether a payload exists. The payload bytes
                    // are decoded below.
                    reader.SetCellValue(Strings.MeterWorkerInfoBase_ReadPQEventData_fieldName_payload, i, pqEventsTable.Payload[i] != null);
                    if (pqEventsTable.Payload[i] != null)
                    {
                        // The sub-decoder name depends on the monitor type. A type without a name
                        // is logged, and the row keeps its header cells without payload fields.
                        string subDecoderName = TableDataHandler.GetSubDecoderName(info.Item1);

                        if (subDecoderName == null)
                        {
                            _log.Warn(Strings.MeterWorkerInfoBase_ReadPQEventData_ERROR__Cannot_find_sub_blob_decoder_name_for__ + info.Item1.ToString() +
                                Strings.MeterWorkerInfoBase_ReadPQEventData__Perhaps_you_might_need_to_add_an_entry_to__TableDataHandler_GetSubDecoderName_Include__MeterWorkerInfoBase_ReadPQEventData__);
                        }
                        else
                        {
                            // The payload is decoded with the monitor's parameter type and decoder
                            // index (Item2, Item4). The decoder writes its fields straight into
                            // row i of this table.
                            var payloadReader = new BinaryReader(new MemoryStream(pqEventsTable.Payload[i]));
                            decoder.DecodeAndMapEvent(subDecoderName, info.Item2, info.Item4, payloadReader, reader, i,
                                scaleFactors, mapper, false);

                            // This runs after DecodeAndMapEvent, so the nulls overwrite whatever
                            // the decoder wrote for these two cells in spike events.
                            if (info.Item1 == MonitorTypes.Spike)
                            {
                                //Temporary solution to set irrelevent fields to null
                                reader.SetCellValue(Strings.MeterWorkerInfoBase_ReadPQEventData_fieldName_parameterType, i, null);
                                reader.SetCellValue(Strings.MeterWorkerInfoBase_ReadPQEventData_fieldName_threshold, i, null);
                            }
                        }
                    }
                }
                catch (Exception exception)
                {
                    // The timestamp in the message is read with GetCellValueSafe, because the
                    // failure can happen before the timestamp cell was set.
                    _log.ErrorException(String.Format(Strings.MeterWorkerInfoBase_ReadPQEventData_Error_reading_timestamp___0___on_meter___1_, reader.GetCellValueSafe("timestamp", i), meterID), exception);
                    reader.SetCellValue(Strings.MeterWorkerInfoBase_ReadTrendData_fieldName_estimateIdFieldName, i, null);
                }
            }
            return reader;
        }

        /// <summary>
        /// Loads each segment's trend filters from the JSON metering configuration in column 1 of
        /// the query result, keyed by the segment id in column 0. It expects a non-null list;
        /// ProcessData passes the segment map's values. An empty list adds no IN clause, so the
        /// query runs with only the METER_ID parameter.
        /// </summary>
        internal Dictionary<int, TrendFilter[]> LoadTrendFilters(int meterId, List<int> segmentIds, IDbTransaction transaction)
        {
            Dictionary<int, TrendFilter[]> trendFilterMap;
            // Ids are queried in chunks of at most 500 by recursing on the tail first. For 1200
            // ids, the calls query ids 1000–1199, then 500–999, then 0–499, all writing into one
            // shared dictionary.
            if (segmentIds.Count > 500)
            {
                trendFilterMap = LoadTrendFilters(meterId, segmentIds.GetRange(500, segmentIds.Count - 500), transaction);
                segmentIds = segmentIds.GetRange(0, 500);
            }
            else
            {
                trendFilterMap = new Dictionary<int, TrendFilter[]>();
            }

            IDbCommand command = DbConnection.CreateCommand();
            command.CommandText = Strings.MeterWorkerInfoBase_LoadTrendFilters_Select;
            AddParameter(command, "METER_ID", DbType.Int32, meterId);
            if (segmentIds != null && segmentIds.Count > 0)
            {
                // One parameter is added per id (SEG_ID0, SEG_ID1, ...), and their placeholders
                // are inserted into the IN-clause format string.
                command.CommandText += String.Format(Strings.MeterWorkerInfoBase_LoadTrendFilters_SegmentIdIn, AddListParameters(command, "SEG_ID", DbType.Int32, segmentIds));
            }
            command.Transaction = transaction;

            using (IDataReader reader = command.ExecuteReader())
            {
                while (reader.Read())
                {
                    // The filters are the Lua text TrendFilterString of the segment's metering configuration (stored as JSON).
                    string serializedFilters = reader.IsDBNull(1) ? null : Newtonsoft.Json.JsonConvert.DeserializeObject<MeteringConfigExt>(reader.GetString(1))?.TrendFilterString;
                    if (!string.IsNullOrWhiteSpace(serializedFilters))
                    {
                        int segmentId = reader.GetField<int>(0);
                        TrendFilter[] filters = MeterConfigSerializer.DeserializeTrendFilters(serializedFilters);
                        // A segment id returned more than once keeps the filters from the last row
                        // read.
                        trendFilterMap[segmentId] = filters;
                    }
                }
            }
            return trendFilterMap;
        }

        /// <summary>
        /// Maps each meter-side meter point id to a database id by running one scalar query per
        /// meter point name for this service provider. The parameters are created once and only the
        /// name value changes on each iteration.
        /// </summary>
        public Dictionary<int, int> CreateMeterPointToMeterPointMap(MeterPointsMeterTable data, int serviceProviderId, IDbTransaction transaction)
        {
            Dictionary<int, int> meterPointToMeterPointMap = new Dictionary<int, int>(data.MeterPointID.Length);
            IDbCommand command = DbConnection.CreateCommand();
            IDbDataParameter nameParameter = AddParameter(command, "METER_POINT_NAME", DbType.String, null);
            AddParameter(command, "SERVICE_PROVIDER_ID", DbType.Int32, serviceProviderId);
            for (int i = 0; i < data.MeterPointID.Length; i++)
            {
                string meterPointName = data.MeterPointName[i];

                command.CommandText = Strings.MeterWorkerInfoBase_CreateMeterPointToMeterPointMap;
                nameParameter.Value = meterPointName;
                command.Transaction = transaction;
                object scalar = command.ExecuteScalar();
                // A name with no match maps to -1 rather than being left out. Lookups on that id
                // therefore succeed, so readers do not skip those rows. If a meter point id
                // appears twice, the later name's result wins.
                meterPointToMeterPointMap[data.MeterPointID[i]] = (scalar != null && scalar != DBNull.Value ? Convert.ToInt32(scalar) : -1);
            }

            return meterPointToMeterPointMap;
        }

        /// <summary>
        /// Reads every monitor row into a map of monitor id to (monitor type, parameter type, event
        /// type, decoder index). The columns are read as 64-bit integers and narrowed to int.
        /// </summary>
        public IDictionary<int, Tuple<MonitorTypes, MonitorParameterTypes, PQEventTypes, int>> CreateMonitorToInfoMap(IDbTransaction transaction)
        {
            using (IDbCommand command = DbConnection.CreateCommand())
            {
                Dictionary<int, Tuple<MonitorTypes, MonitorParameterTypes, PQEventTypes, int>> monitorToInfoMap = new Dictionary<int, Tuple<MonitorTypes, MonitorParameterTypes, PQEventTypes, int>>();

                command.CommandText = Strings.MeterWorkerInfoBase_CreateMonitorToInfoMap;
                command.Transaction = transaction;
                using (IDataReader reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        int decoder = reader.IsDBNull(4) ? 1 : (int)reader.GetField<long>(4); // Decoder == 1 means use LEGACY.
                        decoder--; // subtract one to make the value the index rather than the actual value.
                        // For example, a stored decoder value of 3 becomes index 2, and a NULL
                        // becomes 1 and then index 0. A duplicate monitor id makes Add throw and
                        // aborts the load.
                        monitorToInfoMap.Add((int)reader.GetInt64(0), Tuple.Create((MonitorTypes)(int)reader.GetInt64(1), (MonitorParameterTypes)(int)reader.GetInt64(2), (PQEventTypes)(int)reader.GetInt64(3), decoder));
                    }
                }
                return monitorToInfoMap;
            }
        }

        /// <summary>
        /// Assigned by Init; setting it later does not move commands that were already created to
        /// the new connection.
        /// </summary>
        public IDbConnection DbConnection
        {
            get { return _dbConnection; }
            set { _dbConnection = value; }
        }

        public IDbCommand UpdateHighwaterCommand
        {
            get { return _updateHighwaterCommand; }
            set { _updateHighwaterCommand = value; }
        }

        public IDbCommand InsertWavesCommand
        {
            get { return _insertWavesCommand; }
            set { _insertWavesCommand = value; }
        }

        public IDbCommand InsertContWavesCommand
        {
            get { return _insertContWavesCommand; }
            set { _insertContWavesCommand = value; }
        }

        public IDbCommand InsertSegmentsCommand
        {
            get { return _insertSegmentsCommand; }
            set { _insertSegmentsCommand = value; }
        }

        public IDbCommand InsertSystemEventsCommand
        {
            get { return _insertSystemEventsCommand; }
            set { _insertSystemEventsCommand = value; }
        }

        public IDbCommand InsertFrequencyCommand
        {
            get { return _insertFrequencyCommand; }
            set { _insertFrequencyCommand = value; }
        }

        public IDbCommand InsertBillingCommand
        {
            get { return _insertBillingCommand; }
            set { _insertBillingCommand = value; }
        }

        public IDbCommand InsertAlertDataCommand
        {
            get { return _insertAlertDataCommand; }
            set { _insertAlertDataCommand = value; }
        }

        public IDbCommand UpdateMetaHighwaterCommand
        {
            get { return _updateMetaHighwaterCommand; }
            set { _updateMetaHighwaterCommand = value; }
        }

        public IDbCommand InsertProvoTrendCommand
        {
            get { return _insertProvoTrendCommand; }
            set { _insertProvoTrendCommand = value; }
        }

        public IDbCommand InsertVectoTrendCommand
        {
            get { return _insertVectoTrendCommand; }
            set { _insertVectoTrendCommand = value; }
        }

        public IDbCommand InsertVectoTrendHarmonicsCommand
        {
            get { return _insertVectoTrendHarmonicsCommand; }
            set { _insertVectoTrendHarmonicsCommand = value; }
        }

        public IDbCommand InsertTrendStatsHourlyCommand
        {
            get { return _insertTrendStatsHourlyCommand; }
            set { _insertTrendStatsHourlyCommand = value; }
        }

        public IDbCommand InsertTrendStatsDailyCommand
        {
            get { return _insertTrendStatsDailyCommand; }
            set { _insertTrendStatsDailyCommand = value; }
        }

        public IDbCommand InsertHyperWavesCommand
        {
            get { return _insertHyperWavesCommand; }
            set { _insertHyperWavesCommand = value; }
        }

        /// <summary>
        /// Virtual so a subclass can change how transactions start. ProcessData and
        /// ProcessTelemetry both begin their work here.
        /// </summary>
        public virtual IDbTransaction BeginTransaction()
        {
            return DbConnection.BeginTransaction();
        }

        public Dictionary<string, object> Properties
        {
            get { return _properties; }
            set { _properties = value; }
        }

        /// <summary>
        /// Builds every prepared command on the given connection; it must run before ProcessData or
        /// any insert. The system events and trend stats builders return their commands, which are
        /// assigned here, while the other builders assign their own properties.
        /// </summary>
        public virtual void Init(IDbConnection connection)
        {
            DbConnection = connection;
            CreateUpdateHighwaterCommand();
            CreateUpdateMetaHighwater();
            CreateInsertWavesCommand();
            CreateInsertContWavesCommand();
            CreateInsertSegmentsCommand();
            CreateInsertBillingCommand();
            CreateInsertFrequencyCommand();
            CreateInsertAlertDataCommand();
            CreateInsertVectoTrendCommand();
            CreateInsertVectoTrendHarmonicsCommand();
            CreateInsertProvoTrendCommand();
            InsertSystemEventsCommand = CreateInsertSystemEventsCommand();
            InsertTrendStatsHourlyCommand = CreateInsertTrendStatsCommand(true);
            InsertTrendStatsDailyCommand = CreateInsertTrendStatsCommand(false);
            CreateInsertHyperWavesCommand();
        }

        /// <summary>
        /// Loads one download for a meter in a single transaction. Ids are mapped first, then each
        /// data family present is decoded and inserted in a fixed order, and finally the
        /// transaction is committed. Any exception rolls back every insert of the run.
        /// </summary>
        public void ProcessData(int meterId, string meterName, int serviceProviderId, HighwaterMarks highWaterMarks, DuoData data)
        {
            // The blob decoder data access is taken from the MEF container. It supplies the field
            // mappers and fills the decoder sets used by the readers.
            IBlobDecoderDal blobDecoderDal = MefComposer.Instance.Container.GetExport<IBlobDecoderDal>().Value;
            // A fresh key for this run, set as the low-water mark before any work and cleared in
            // finally, whatever the outcome.
            string lowWaterMarkKey = Guid.NewGuid().ToString();

            using (IDbTransaction transaction = BeginTransaction())
            {
                try
                {
                    LowWaterMarkManager.SetLowWaterMark(lowWaterMarkKey);

                    Dictionary<int, int> meterPointLookup = CreateMeterPointToMeterPointMap(data.MeterPoints, serviceProviderId, transaction);
                    // A selective download (the named meter point only) leaves the other points' rows out.
                    if (Properties.TryGetValue("MeterPointName", out object selected) && selected != null)
                        for (int i = 0; i < data.MeterPoints.MeterPointID.Length; i++)
                            if (data.MeterPoints.MeterPointName[i] != (string)selected)
                                meterPointLookup.Remove(data.MeterPoints.MeterPointID[i]);
                    // Segments are inserted before the segment id map is loaded, both within this
                    // transaction.
                    if (data.SegmentsData != null && data.SegmentsData.MeterPointID.Length != 0)
                    {
                        ExecuteInsertSegmentsCommand(meterId, serviceProviderId, data.DataDatabaseId.ToString(), data.SegmentsData, meterPointLookup, transaction);
                    }

                    // Without a scale factor lookup, the id list stays null and the segment query
                    // gets no IN clause. The readers then receive a null lookup.
                    List<int> scaleFactorSegmentIds = null;
                    if (data.ScaleFactorLookup != null)
                    {
                        scaleFactorSegmentIds = data.ScaleFactorLookup.Keys.ToList();
                    }
                    // Maps each meter segment id to the highest database segment id found for it.
                    // Every reader below uses this map.
                    Dictionary<int, int> segmentIdToSegmentIdMap = LoadMaxSegmentHighwaters(meterId, data.DataDatabaseId.ToString(), scaleFactorSegmentIds, transaction);
                    // The trend filters are loaded for the mapped segment ids (the map's values)
                    // and keyed by the segment id the query returns in column 0.
                    Dictionary<int, TrendFilter[]> trendFilterMap = LoadTrendFilters(meterId, segmentIdToSegmentIdMap.Values.ToList(), transaction);
                    // This starts empty. The blob-decoding branches call UpdateDecoderSets for the
                    // mapped segments before they read.
                    Dictionary<int, DecoderSet> decoderSets = new Dictionary<int, DecoderSet>();

                    if (data.BlockData != null && data.BlockData.MeterPointID.Length != 0)
                    {
                        FieldMapper mapper = blobDecoderDal.GetFieldMapper(FieldMapperTypes.MDATA_BLOCKS);
                        blobDecoderDal.UpdateDecoderSets(decoderSets, segmentIdToSegmentIdMap.Values, DbConnection, transaction);
                        TableDataHandler tableData = ReadBlockRmsData(meterId, serviceProviderId, data.BlockData, mapper, decoderSets, segmentIdToSegmentIdMap, meterPointLookup, data.ScaleFactorLookup);
                        // Block RMS and block harmonic tables are inserted only when they have
                        // rows. The cycle table below is inserted without that check.
                        if (tableData.NumRows > 0)
                        {
                            ExecuteInsertTableDataCommand(Strings.MeterWorkerInfoBase_ProcessData_InsertKind_BlockRms, tableData, transaction);
                        }

                        mapper = blobDecoderDal.GetFieldMapper(FieldMapperTypes.MDATA_HARM_BLOCKS);
                        // Every block harmonic row gets period 200, matching the fixed period id
                        // that ReadBlockRmsData writes.
                        int[] periods = new int[data.BlockData.BlockID.Length];
                        for (int i = 0; i < periods.Length; i++)
                        {
                            periods[i] = 200;
                        }
                        // Block harmonics pass no min or max arrays, with doMinMax false, but do
                        // include angles. BlockID serves as the row id for the missing-segment
                        // warning.
                        tableData = ReadHarmonicData(meterId, serviceProviderId, data.BlockData.Harmonics, null, null, data.BlockData.HarmonicsAngles,
                            data.BlockData.MeterPointID, data.BlockData.SegmentID, data.BlockData.BlockID, data.BlockData.Timestamp, periods,
                            mapper, decoderSets, segmentIdToSegmentIdMap, meterPointLookup, data.ScaleFactorLookup, false);
                        if (tableData.NumRows > 0)
                        {
                            ExecuteInsertTableDataCommand(Strings.MeterWorkerInfoBase_ProcessData_InsertKind_BlockHarmonics, tableData, transaction);
                        }

                        ExecuteInsertWavesCommand(meterId, serviceProviderId, data.BlockData, segmentIdToSegmentIdMap, meterPointLookup, data.ScaleFactorLookup, transaction);

                        mapper = blobDecoderDal.GetFieldMapper(FieldMapperTypes.MDATA_CYCLE);
                        tableData = ReadCycleData(meterId, serviceProviderId, data.BlockData, mapper, decoderSets, segmentIdToSegmentIdMap, meterPointLookup, data.ScaleFactorLookup);
                        ExecuteInsertTableDataCommand(Strings.MeterWorkerInfoBase_ProcessData_InsertKind_CycleData, tableData, transaction);
                    }

                    // Continuous waves are checked only for null, not for length, and are handed
                    // straight to the subclass without decoding here.
                    if (data.ContWaves != null)
                    {
                        ExecuteInsertContWavesCommand(meterId, serviceProviderId, data.ContWaves, segmentIdToSegmentIdMap, meterPointLookup, data.ScaleFactorLookup, transaction);
                    }

                    if (data.TrendData10Min != null)
                    {
                        FieldMapper mapper = blobDecoderDal.GetFieldMapper(FieldMapperTypes.MDATA_10M);
                        blobDecoderDal.UpdateDecoderSets(decoderSets, segmentIdToSegmentIdMap.Values, DbConnection, transaction);
                        TableDataHandler trendData = ReadTrendData(meterId, serviceProviderId, data.TrendData10Min, mapper, decoderSets, segmentIdToSegmentIdMap, meterPointLookup, data.ScaleFactorLookup, trendFilterMap, TrendPeriod.Ten_Minute);
                        ExecuteInsertTableDataCommand(Strings.MeterWorkerInfoBase_ProcessData_InsertKind_Trend10Min, trendData, transaction);

                        mapper = blobDecoderDal.GetFieldMapper(FieldMapperTypes.MDATA_HARM_10M);
                        // Only ten-minute harmonics are read with min and max columns; the
                        // three-second and variable branches below pass false.
                        trendData = ReadHarmonicData(meterId, serviceProviderId, data.TrendData10Min, mapper, decoderSets, segmentIdToSegmentIdMap, meterPointLookup, data.ScaleFactorLookup, true);
                        ExecuteInsertTableDataCommand(Strings.MeterWorkerInfoBase_ProcessData_InsertKind_Harmonics10Min, trendData, transaction);
                    }

                    if (data.TrendData3Sec != null)
                    {
                        FieldMapper mapper = blobDecoderDal.GetFieldMapper(FieldMapperTypes.MDATA_3S);
                        blobDecoderDal.UpdateDecoderSets(decoderSets, segmentIdToSegmentIdMap.Values, DbConnection, transaction);
                        TableDataHandler trendData = ReadTrendData(meterId, serviceProviderId, data.TrendData3Sec, mapper, decoderSets, segmentIdToSegmentIdMap, meterPointLookup, data.ScaleFactorLookup, trendFilterMap, TrendPeriod.Three_Second);
                        ExecuteInsertTableDataCommand(Strings.MeterWorkerInfoBase_ProcessData_InsertKind_Trend3Sec, trendData, transaction);

                        mapper = blobDecoderDal.GetFieldMapper(FieldMapperTypes.MDATA_HARM_3S);
                        trendData = ReadHarmonicData(meterId, serviceProviderId, data.TrendData3Sec, mapper, decoderSets, segmentIdToSegmentIdMap, meterPointLookup, data.ScaleFactorLookup, false);
                        ExecuteInsertTableDataCommand(Strings.MeterWorkerInfoBase_ProcessData_InsertKind_Harmonics3Sec, trendData, transaction);
                    }

                    if (data.TrendDataVar != null)
                    {
                        FieldMapper mapper = blobDecoderDal.GetFieldMapper(FieldMapperTypes.MDATA_VAR);
                        blobDecoderDal.UpdateDecoderSets(decoderSets, segmentIdToSegmentIdMap.Values, DbConnection, transaction);
                        TableDataHandler trendData = ReadTrendData(meterId, serviceProviderId, data.TrendDataVar, mapper, decoderSets, segmentIdToSegmentIdMap, meterPointLookup, data.ScaleFactorLookup, trendFilterMap, TrendPeriod.Variable);
                        ExecuteInsertTableDataCommand(Strings.MeterWorkerInfoBase_ProcessData_InsertKind_TrendVariable, trendData, transaction);

                        mapper = blobDecoderDal.GetFieldMapper(FieldMapperTypes.MDATA_HARM_VAR);
                        trendData = ReadHarmonicData(meterId, serviceProviderId, data.TrendDataVar, mapper, decoderSets, segmentIdToSegmentIdMap, meterPointLookup, data.ScaleFactorLookup, false);
                        ExecuteInsertTableDataCommand(Strings.MeterWorkerInfoBase_ProcessData_InsertKind_HarmonicsVariable, trendData, transaction);
                    }

                    // This branch makes no UpdateDecoderSets call of its own. It uses the decoder
                    // sets as the earlier branches left them.
                    if (data.FreqBands != null && data.FreqBands.MaxRow > 0)
                    {
                        Dictionary<TrendPeriod, TableDataHandler> freqBandTables = ReadFreqBands(meterId, serviceProviderId, data.FreqBands,
                            blobDecoderDal.GetFieldMapper(FieldMapperTypes.MDATA_FREQBANDS_10M),
                            blobDecoderDal.GetFieldMapper(FieldMapperTypes.MDATA_FREQBANDS_3S),
                            blobDecoderDal.GetFieldMapper(FieldMapperTypes.MDATA_FREQBANDS_VAR),
                            decoderSets, segmentIdToSegmentIdMap, meterPointLookup, data.ScaleFactorLookup);
                        // Each period's table is inserted only when it holds rows.
                        if (freqBandTables[TrendPeriod.Ten_Minute].NumRows > 0)
                        {
                            ExecuteInsertTableDataCommand(Strings.MeterWorkerInfoBase_ProcessData_InsertKind_FreqBands10Min, freqBandTables[TrendPeriod.Ten_Minute], transaction);
                        }
                        if (freqBandTables[TrendPeriod.Three_Second].NumRows > 0)
                        {
                            ExecuteInsertTableDataCommand(Strings.MeterWorkerInfoBase_ProcessData_InsertKind_FreqBands3Sec, freqBandTables[TrendPeriod.Three_Second], transaction);
                        }
                        if (freqBandTables[TrendPeriod.Variable].NumRows > 0)
                        {
                            ExecuteInsertTableDataCommand(Strings.MeterWorkerInfoBase_ProcessData_InsertKind_FreqBandsVariable, freqBandTables[TrendPeriod.Variable], transaction);
                        }
                    }

                    if (data.FrequencyData != null && data.FrequencyData.METER_POINT_ID.Length != 0)
                    {
                        ExecuteInsertFrequencyCommand(meterId, serviceProviderId, data.FrequencyData, segmentIdToSegmentIdMap, meterPointLookup, transaction);
                    }

                    if (data.BillingData != null && data.BillingData.BillingID.Length != 0)
                    {
                        ExecuteInsertBillingCommand(meterId, serviceProviderId, data.BillingData, meterPointLookup, transaction);
                    }

                    if (data.SynchroPhasorData != null && data.SynchroPhasorData.PhasorID.Length != 0)
                    {
                        blobDecoderDal.UpdateDecoderSets(decoderSets, segmentIdToSegmentIdMap.Values, DbConnection, transaction);
                        FieldMapper mapper = blobDecoderDal.GetFieldMapper(FieldMapperTypes.MDATA_SP);
                        ExecuteInsertSynchroPhasorsCommand(meterId, serviceProviderId, data, decoderSets, mapper, segmentIdToSegmentIdMap, meterPointLookup, transaction);
                    }

                    if (data.PQEventData != null && data.PQEventData.MeterPointID.Length != 0)
                    {
                        FieldMapper mapper = blobDecoderDal.GetFieldMapper(FieldMapperTypes.MDATA_EVENTS);
                        blobDecoderDal.UpdateDecoderSets(decoderSets, segmentIdToSegmentIdMap.Values, DbConnection, transaction);
                        // The monitor info map is loaded fresh inside the transaction for each run
                        // that has PQ events.
                        IDictionary<int, Tuple<MonitorTypes, MonitorParameterTypes, PQEventTypes, int>> monitorToInfoMap = CreateMonitorToInfoMap(transaction);
                        TableDataHandler pqEventData = ReadPQEventData(meterId, serviceProviderId, data.PQEventData, mapper, decoderSets, segmentIdToSegmentIdMap, meterPointLookup, data.ScaleFactorLookup, monitorToInfoMap);
                        ExecuteInsertTableDataCommand(Strings.MeterWorkerInfoBase_ProcessData_InsertKind_PQEvents, pqEventData, transaction);
                    }

                    if (data.SysLogEventData != null)
                    {
                        InsertSystemEvents(meterId, meterName, serviceProviderId, data.SysLogEventData, transaction);
                    }

                    // UpdateDataHighwaterMarks on the data runs only after Commit returns, so it
                    // is skipped for a run that fails before commit.
                    transaction.Commit();
                    data.UpdateDataHighwaterMarks(highWaterMarks);
                }
                catch (Exception exception)
                {
                    // Rollback comes first. A ThreadAbortException is rethrown as is, without an
                    // alert; any other exception is recorded and wrapped.
                    transaction.Rollback();
                    if (exception is ThreadAbortException)
                    {
                        throw;
                    }

                    // The whole input is serialized to XML with the data contract serializer. The
                    // stream is rewound before reading, because writing leaves its position at the
                    // end.
                    DataContractSerializer serializer = new DataContractSerializer(typeof(DuoData));
                    MemoryStream stream = new MemoryStream();
                    serializer.WriteObject(stream, data);
                    StreamReader streamReader = new StreamReader(stream);
                    stream.Seek(0L, SeekOrigin.Begin);
                    // The alert stores the serialized input and the exception text, and it is
                    // written after the rollback with no transaction.
                    ExecuteInsertAlertCommand(meterId, serviceProviderId, streamReader.ReadToEnd(), exception.ToString());
                    throw new Exception(Strings.MeterWorkerInfoBase_Error_processing_data, exception);
                }
                finally
                {
                    // Clears the low-water mark set at the start, on success or failure alike.
                    LowWaterMarkManager.ClearLowWaterMark(lowWaterMarkKey);
                }
            }
        }

        /// <summary>
        /// Decodes cycle blobs into an appended table. Each block's blob holds several records, and
        /// each record becomes one row. The row counter runs across all blocks, so result rows do
        /// not line up with block indexes.
        /// </summary>
        public TableDataHandler ReadCycleData(int meterID, int serviceProviderID, BlocksTable blocksTable,
            FieldMapper mapper,
            Dictionary<int, DecoderSet> ospreySegToDecoderMap,
            Dictionary<int, int> segmentIdToSegmentIdMap,
            Dictionary<int, int> meterPointLookup,
            Dictionary<int, ScaleFactors> scaleFactorLookup)
        {
            TableDataHandler reader = new TableDataHandler(0, mapper);
            int row = 0;

            for (int i = 0; i < blocksTable.CycleData.Length; i++)
            {
                // Blocks without cycle data are skipped silently. The same three lookups as the
                // RMS reader decide whether a block is used.
                if (blocksTable.CycleData[i] != null)
                {
                    int ospreyMeterPointId, ospreySegId;
                    ScaleFactors scaleFactors;
                    if (!segmentIdToSegmentIdMap.TryGetValue(blocksTable.SegmentID[i], out ospreySegId) ||
                        !meterPointLookup.TryGetValue(blocksTable.MeterPointID[i], out ospreyMeterPointId) ||
                        !scaleFactorLookup.TryGetValue(blocksTable.SegmentID[i], out scaleFactors))
                    {
                        if (blocksTable.BlockID[i] != 0)
                        {
                            _log.Warn(String.Format(Strings.MeterWorkerInfoBase_ReadTrendData_WARNING__SegmentID_0__not_in_SEGMENT_table_, blocksTable.SegmentID[i]));
                        }
                        continue;
                    }

                    BlobDecoder decoder = ospreySegToDecoderMap[segmentIdToSegmentIdMap[blocksTable.SegmentID[i]]][BlobDecoderTypes.CycleRms];
                    BinaryReader cycleReader = new BinaryReader(new MemoryStream(blocksTable.CycleData[i]));
                    try
                    {
                        // Records are decoded until the reader has no more data. Each new row
                        // first gets its id cells, and then the decoder fills the measured fields.
                        while (cycleReader.HasMoreData())
                        {
                            reader.AddRow();
                            reader.SetCellValue(Strings.MeterWorkerInfoBase_ReadTrendData_fieldName_estimateIdFieldName, row, ospreyMeterPointId);
                            reader.SetCellValue(Strings.MeterWorkerInfoBase_ReadTrendData_fieldName_trendIdFieldName, row, ospreySegId);
                            reader.SetCellValue(Strings.MeterWorkerInfoBase_ReadTrendData_fieldName_meterIdFieldName, row, meterID);
                            reader.SetCellValue(Strings.MeterWorkerInfoBase_ReadTrendData_fieldName_serviceProviderIdFieldName, row, serviceProviderID);
                            decoder.DecodeAndMap(cycleReader, reader, row, scaleFactors, mapper, blocksTable.HasCurrentData[i]);
                            row++;
                        }
                    }
                    catch (Exception exception)
                    {
                        _log.ErrorException(Strings.MeterWorkerInfoBase_ReadCycleData_Error_reading_cycle_data, exception);
                        // The row that failed part way is removed, and the counter is not
                        // advanced: with rows 0 to 4 complete, a failure on row 5 deletes it and
                        // leaves row at 5, so the next block reuses that index. The rest of this
                        // block's records are abandoned.
                        reader.DeleteLastRow();
                    }
                }
            }
            return reader;
        }

        /// <summary>
        /// Maps each meter segment id to a database segment id for this meter and data store,
        /// keeping the largest when several rows match. A null or empty list adds no IN clause.
        /// </summary>
        internal Dictionary<int, int> LoadMaxSegmentHighwaters(int meterId, string dataDatabaseId, List<int> segmentIds, IDbTransaction transaction)
        {
            Dictionary<int, int> segmentIdToSegmentIdMap;
            // Chunks of 500 ids, tail first, as in LoadTrendFilters. Here a null list is allowed
            // and is queried without an id filter.
            if (segmentIds != null && segmentIds.Count > 500)
            {
                segmentIdToSegmentIdMap = LoadMaxSegmentHighwaters(meterId, dataDatabaseId, segmentIds.GetRange(500, segmentIds.Count - 500), transaction);
                segmentIds = segmentIds.GetRange(0, 500);
            }
            else
            {
                segmentIdToSegmentIdMap = new Dictionary<int, int>();
            }

            IDbCommand command = DbConnection.CreateCommand();
            command.CommandText = Strings.MeterWorkerInfoBase_LoadMaxSegmentHighwaters_Select;
            AddParameter(command, "METER_ID", DbType.Int32, meterId);
            AddParameter(command, "DATASTORE_DB_KEY", DbType.String, dataDatabaseId);
            if (segmentIds != null && segmentIds.Count > 0)
            {
                command.CommandText += String.Format(Strings.MeterWorkerInfoBase_LoadMaxSegmentHighwaters_SegmentIdIn, AddListParameters(command, "METER_SEGMENT_ID", DbType.Int32, segmentIds));
            }
            command.Transaction = transaction;

            using (IDataReader reader = command.ExecuteReader())
            {
                while (reader.Read())
                {
                    int meterSegId = reader.GetField<int>(0);
                    int ospreySegId = reader.GetField<int>(1);
                    int existingSegId;
                    // For example, result rows (4, 10), (4, 12) and (4, 11) leave segment 4 mapped
                    // to 12. The comparison also applies across chunks, because they share the
                    // dictionary.
                    if (segmentIdToSegmentIdMap.TryGetValue(meterSegId, out existingSegId))
                    {
                        if (ospreySegId > existingSegId)
                        {
                            segmentIdToSegmentIdMap[meterSegId] = ospreySegId;
                        }
                    }
                    else
                    {
                        segmentIdToSegmentIdMap.Add(meterSegId, ospreySegId);
                    }
                }
            }
            return segmentIdToSegmentIdMap;
        }

        /// <summary>
        /// Telemetry follows the ProcessData pattern: one transaction, a rollback on error, an XML
        /// alert for anything but a thread abort, then a wrapped rethrow. No low-water mark is set.
        /// </summary>
        public void ProcessTelemetry(IMeterClient meterClient, TelemetryData telemetry)
        {
            using (IDbTransaction transaction = BeginTransaction())
            {
                try
                {
                    InsertTelemetry(meterClient.Id, telemetry, transaction);
                    transaction.Commit();
                }
                catch (Exception exception)
                {
                    transaction.Rollback();
                    if (exception is ThreadAbortException)
                    {
                        throw;
                    }

                    DataContractSerializer serializer = new DataContractSerializer(typeof(TelemetryData));
                    MemoryStream stream = new MemoryStream();
                    serializer.WriteObject(stream, telemetry);
                    StreamReader streamReader = new StreamReader(stream);
                    stream.Seek(0L, SeekOrigin.Begin);
                    ExecuteInsertAlertCommand(meterClient.Id, meterClient.ServiceProviderId, streamReader.ReadToEnd(), exception.ToString());
                    throw new Exception(Strings.MeterWorkerInfoBase_Error_processing_data, exception);
                }
            }
        }

        /// <summary>
        /// Reads the harmonic mask for each named meter point of the provider. The mask is unpacked
        /// from the two 64-bit columns that follow the name. This query is run without a
        /// transaction.
        /// </summary>
        public Dictionary<string, HarmonicMask> CreateMeterPointNameToMaskMap(IEnumerable<string> meterPointNames, int serviceProviderId)
        {
            using (IDbCommand command = DbConnection.CreateCommand())
            {
                Dictionary<string, HarmonicMask> meterPointNameToMaskMap = new Dictionary<string, HarmonicMask>();
                // An empty name list returns an empty map before any parameter is added or any
                // query runs.
                if (meterPointNames.Count() == 0)
                {
                    return meterPointNameToMaskMap;
                }

                AddParameter(command, "SERVICE_PROVIDER_ID", DbType.Int32, serviceProviderId);
                command.CommandText = String.Format(Strings.MeterWorkerInfoBase_CreateMeterPointNameToMaskMap, AddListParameters(command, "METER_POINT_NAME", DbType.String, meterPointNames));
                using (IDataReader reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        // A name returned twice makes Add throw.
                        meterPointNameToMaskMap.Add(reader.GetField<string>(0), HarmonicMask.Unpack(reader.GetField<long>(1), reader.GetField<long>(2)));
                    }
                }
                return meterPointNameToMaskMap;
            }
        }

        /// <summary>
        /// Fills the highwater command's parameters by position, so the order here must match the
        /// order CreateUpdateHighwaterCommand adds them in: 21 values, with the meter id last. The
        /// command is run without a transaction.
        /// </summary>
        public void ExecuteUpdateHighwaterCommand(int meterId, HighwaterMarks highWaterMarks)
        {
            IDataParameterCollection parameters = UpdateHighwaterCommand.Parameters;
            int index = 0;

            ((IDbDataParameter)parameters[index++]).Value = highWaterMarks.BlockHighwater;
            ((IDbDataParameter)parameters[index++]).Value = highWaterMarks.TrendHighwater;
            ((IDbDataParameter)parameters[index++]).Value = highWaterMarks.PQEventsHighwater;
            ((IDbDataParameter)parameters[index++]).Value = highWaterMarks.SynchroPhasorHighwater;
            ((IDbDataParameter)parameters[index++]).Value = highWaterMarks.SysLogEventsHighwater;
            ((IDbDataParameter)parameters[index++]).Value = highWaterMarks.FreqHighwater;
            ((IDbDataParameter)parameters[index++]).Value = highWaterMarks.FreqBandsHighwater;
            ((IDbDataParameter)parameters[index++]).Value = highWaterMarks.BillingHighwater;
            ((IDbDataParameter)parameters[index++]).Value = highWaterMarks.SegHighwater;
            ((IDbDataParameter)parameters[index++]).Value = highWaterMarks.TelemetryHighwater;
            ((IDbDataParameter)parameters[index++]).Value = highWaterMarks.DataDatabaseId;
            ((IDbDataParameter)parameters[index++]).Value = highWaterMarks.LogDatabaseId;
            ((IDbDataParameter)parameters[index++]).Value = highWaterMarks.TelemetryDatabaseId;
            ((IDbDataParameter)parameters[index++]).Value = highWaterMarks.VectoHighwater;
            ((IDbDataParameter)parameters[index++]).Value = ToByteArray(highWaterMarks.VectoSystemPartialRecord);
            ((IDbDataParameter)parameters[index++]).Value = ToByteArray(highWaterMarks.VectoDipSurgePartialRecord);
            ((IDbDataParameter)parameters[index++]).Value = ToByteArray(highWaterMarks.VectoPhasorPartialRecord);
            ((IDbDataParameter)parameters[index++]).Value = ToByteArray(highWaterMarks.VectoImpulsePartialRecord);
            ((IDbDataParameter)parameters[index++]).Value = ToByteArray(highWaterMarks.VectoTrendPartialRecord);
            ((IDbDataParameter)parameters[index++]).Value = ToByteArray(highWaterMarks.VectoRelayPartialRecord);
            ((IDbDataParameter)parameters[index++]).Value = meterId;

            // Nothing checks how many rows were updated, so a meter id that matches no row
            // finishes without an error.
            UpdateHighwaterCommand.ExecuteNonQuery();
        }

        /// <summary>
        /// Wraps any failure from the highwater update in an exception with a fixed message and
        /// keeps the original as the inner exception.
        /// </summary>
        public void UpdateDataHighwaterMarks(int meterId, HighwaterMarks highWaterMarks)
        {
            try
            {
                ExecuteUpdateHighwaterCommand(meterId, highWaterMarks);
            }
            catch (Exception exception)
            {
                throw new Exception(Strings.MeterWorkerInfoBase_UpdateDataHighwaterMarks_Error_updating_highwater_marks, exception);
            }
        }

        /// <summary>
        /// The segments insert command is text passed through FixCommandText. Its seven parameters
        /// are the meter point, provider, start date, meter segment id and three fixed-length
        /// string fields.
        /// </summary>
        protected void CreateInsertSegmentsCommand()
        {
            InsertSegmentsCommand = DbConnection.CreateCommand();

            IDbCommand command = InsertSegmentsCommand;

            command.CommandText = Strings.MeterWorkerInfoBase_CreateInsertSegmentsCommand_SQL;

            FixCommandText(command);

            command.Parameters.Add(CreateInputParameter(command, Strings.MeterWorkerInfoBase_InsertSegmentsCommand_procedure_complete_Oracle_requires_param_name_to_match_sql__METER_POINT_ID, DbType.Int32));
            command.Parameters.Add(CreateInputParameter(command, Strings.MeterWorkerInfoBase_InsertSegmentsCommand_procedure_complete_Oracle_requires_param_name_to_match_sql__SERVICE_PROVIDER_ID, DbType.Int32));
            command.Parameters.Add(CreateInputParameter(command, Strings.MeterWorkerInfoBase_InsertSegmentsCommand_procedure_complete_Oracle_requires_param_name_to_match_sql__START_DATE, DbType.DateTime));
            command.Parameters.Add(CreateInputParameter(command, Strings.MeterWorkerInfoBase_InsertSegmentsCommand_procedure_complete_Oracle_requires_param_name_to_match_sql__METER_SEGMENT_ID, DbType.Int32));
            command.Parameters.Add(CreateInputParameter(command, Strings.MeterWorkerInfoBase_InsertSegmentsCommand_procedure_complete_Oracle_requires_param_name_to_match_sql__YCOMP, DbType.StringFixedLength));
            command.Parameters.Add(CreateInputParameter(command, Strings.MeterWorkerInfoBase_InsertSegmentsCommand_procedure_complete_Oracle_requires_param_name_to_match_sql__YMAX, DbType.StringFixedLength));
            command.Parameters.Add(CreateInputParameter(command, Strings.MeterWorkerInfoBase_InsertSegmentsCommand_procedure_complete_Oracle_requires_param_name_to_match_sql__THRESHOLD, DbType.StringFixedLength));
        }

        /// <summary>
        /// The Vecto trend insert gets 28 positional parameters. Its text is not passed through
        /// FixCommandText.
        /// </summary>
        protected void CreateInsertVectoTrendCommand()
        {
            IDbCommand command = DbConnection.CreateCommand();
            InsertVectoTrendCommand = command;

            command.CommandText = Strings.CreateInsertVectoTrendCommand_insert_into_voltro_trend_meter__DATETIME___WALLTREND_ID___SERVICE_PROVIDER_ID___METER_POINT_ID___METER_ID___METER_SEGMENT_ID___HASVOLTAGEDATA___NUMSIGMA___ISAMP___VFREQ___IRMS___VRMS___IFREQ___IA___IB___IC___IN___VA___VB___VC___VN___PFA___PFB___PFC___PFTOT___VTHD___ITHD___PKVRMS___PKURMS___PKIRMS___PKIN__;

            command.Parameters.Add(CreateInputParameter(command, Strings.MeterWorkerInfoBase_InsertWalltrendsCommand_procedure_complete_Oracle_requires_param_name_to_match_sql__DATETIME, DbType.DateTime));
            command.Parameters.Add(CreateInputParameter(command, Strings.MeterWorkerInfoBase_InsertWalltrendsCommand_procedure_complete_Oracle_requires_param_name_to_match_sql__WALLTREND_ID, DbType.Int64));
            command.Parameters.Add(CreateInputParameter(command, Strings.MeterWorkerInfoBase_InsertWalltrendsCommand_procedure_complete_Oracle_requires_param_name_to_match_sql__SERVICE_PROVIDER_ID, DbType.Int32));
            command.Parameters.Add(CreateInputParameter(command, Strings.MeterWorkerInfoBase_InsertWalltrendsCommand_procedure_complete_Oracle_requires_param_name_to_match_sql__METER_POINT_ID, DbType.Int32));
            command.Parameters.Add(CreateInputParameter(command, Strings.MeterWorkerInfoBase_InsertWalltrendsCommand_procedure_complete_Oracle_requires_param_name_to_match_sql__METER_ID, DbType.Int32));
            command.Parameters.Add(CreateInputParameter(command, Strings.MeterWorkerInfoBase_InsertWalltrendsCommand_procedure_complete_Oracle_requires_param_name_to_match_sql__METER_SEGMENT_ID, DbType.Int32));
            command.Parameters.Add(CreateInputParameter(command, Strings.MeterWorkerInfoBase_InsertWalltrendsCommand_procedure_complete_Oracle_requires_param_name_to_match_sql__HASVOLTAGEDATA, DbType.Double));
            command.Parameters.Add(CreateInputParameter(command, Strings.MeterWorkerInfoBase_InsertWalltrendsCommand_procedure_complete_Oracle_requires_param_name_to_match_sql__NUMSIGMA, DbType.Double));
            command.Parameters.Add(CreateInputParameter(command, Strings.MeterWorkerInfoBase_InsertWalltrendsCommand_procedure_complete_Oracle_requires_param_name_to_match_sql__ISAMP, DbType.Double));
            command.Parameters.Add(CreateInputParameter(command, Strings.MeterWorkerInfoBase_InsertWalltrendsCommand_procedure_complete_Oracle_requires_param_name_to_match_sql__VFREQ, DbType.Double));
            command.Parameters.Add(CreateInputParameter(command, Strings.MeterWorkerInfoBase_InsertWalltrendsCommand_procedure_complete_Oracle_requires_param_name_to_match_sql__IRMS, DbType.Double));
            command.Parameters.Add(CreateInputParameter(command, Strings.MeterWorkerInfoBase_InsertWalltrendsCommand_procedure_complete_Oracle_requires_param_name_to_match_sql__VRMS, DbType.Double));
            command.Parameters.Add(CreateInputParameter(command, Strings.MeterWorkerInfoBase_InsertWalltrendsCommand_procedure_complete_Oracle_requires_param_name_to_match_sql__IFREQ, DbType.Double));
            command.Parameters.Add(CreateInputParameter(command, Strings.MeterWorkerInfoBase_InsertWalltrendsCommand_procedure_complete_Oracle_requires_param_name_to_match_sql__IA, DbType.Double));
            command.Parameters.Add(CreateInputParameter(command, Strings.MeterWorkerInfoBase_InsertWalltrendsCommand_procedure_complete_Oracle_requires_param_name_to_match_sql__IB, DbType.Double));
            command.Parameters.Add(CreateInputParameter(command, Strings.MeterWorkerInfoBase_InsertWalltrendsCommand_procedure_complete_Oracle_requires_param_name_to_match_sql__IC, DbType.Double));
            command.Parameters.Add(CreateInputParameter(command, Strings.MeterWorkerInfoBase_InsertWalltrendsCommand_procedure_complete_Oracle_requires_param_name_to_match_sql__IN, DbType.Double));
            command.Parameters.Add(CreateInputParameter(command, Strings.MeterWorkerInfoBase_InsertWalltrendsCommand_procedure_complete_Oracle_requires_param_name_to_match_sql__VA, DbType.Double));
            command.Parameters.Add(CreateInputParameter(command, Strings.MeterWorkerInfoBase_InsertWalltrendsCommand_procedure_complete_Oracle_requires_param_name_to_match_sql__VB, DbType.Double));
            command.Parameters.Add(CreateInputParameter(command, Strings.MeterWorkerInfoBase_InsertWalltrendsCommand_procedure_complete_Oracle_requires_param_name_to_match_sql__VC, DbType.Double));
            command.Parameters.Add(CreateInputParameter(command, Strings.MeterWorkerInfoBase_InsertWalltrendsCommand_procedure_complete_Oracle_requires_param_name_to_match_sql__VN, DbType.Double));
            command.Parameters.Add(CreateInputParameter(command, Strings.MeterWorkerInfoBase_InsertWalltrendsCommand_procedure_complete_Oracle_requires_param_name_to_match_sql__PFA, DbType.Double));
            command.Parameters.Add(CreateInputParameter(command, Strings.MeterWorkerInfoBase_InsertWalltrendsCommand_procedure_complete_Oracle_requires_param_name_to_match_sql__PFB, DbType.Double));
            command.Parameters.Add(CreateInputParameter(command, Strings.MeterWorkerInfoBase_InsertWalltrendsCommand_procedure_complete_Oracle_requires_param_name_to_match_sql__PFC, DbType.Double));
            command.Parameters.Add(CreateInputParameter(command, Strings.MeterWorkerInfoBase_InsertWalltrendsCommand_procedure_complete_Oracle_requires_param_name_to_match_sql__PFTOT, DbType.Double));
            command.Parameters.Add(CreateInputParameter(command, Strings.MeterWorkerInfoBase_InsertWalltrendsCommand_procedure_complete_Oracle_requires_param_name_to_match_sql__VTHD, DbType.Double));
            command.Parameters.Add(CreateInputParameter(command, Strings.MeterWorkerInfoBase_InsertWalltrendsCommand_procedure_complete_Oracle_requires_param_name_to_match_sql__ITHD, DbType.Double));
            command.Parameters.Add(CreateInputParameter(command, Strings.MeterWorkerInfoBase_InsertWalltrendsCommand_procedure_complete_Oracle_requires_param_name_to_match_sql__PKVRMS, DbType.Double));
        }

        /// <summary>
        /// Frequency insert with eight positional parameters, the last of which is a single byte.
        /// Its text is not passed through FixCommandText.
        /// </summary>
        protected void CreateInsertFrequencyCommand()
        {
            InsertFrequencyCommand = DbConnection.CreateCommand();

            InsertFrequencyCommand.CommandText = Strings.Insert_Into_Frequency___TIMESTAMP___WALLTREND_ID___SERVICE_PROVIDER_ID___METER_POINT_ID___METER_ID___METER_SEGMENT_ID___PERIOD__;

            IDbCommand command = InsertFrequencyCommand;

            command.Parameters.Add(CreateInputParameter(command, Strings.Param_Datetime, DbType.DateTime));
            command.Parameters.Add(CreateInputParameter(command, Strings.Param_trend_id, DbType.Int64));
            command.Parameters.Add(CreateInputParameter(command, Strings.Param_serviceProviderId, DbType.Int32));
            command.Parameters.Add(CreateInputParameter(command, Strings.Param_meterId, DbType.Int32));
            command.Parameters.Add(CreateInputParameter(command, Strings.Param_meterpointId, DbType.Int32));
            command.Parameters.Add(CreateInputParameter(command, Strings.Param_meter_segmentId, DbType.Int32));
            command.Parameters.Add(CreateInputParameter(command, Strings.Param_Period, DbType.Double));
            // The loader also sets each row's IEC flag (the table's M_IEC_FLAGGED, as MDATA_10SF's export names it).
            command.Parameters.Add(CreateInputParameter(command, "M_IEC_FLAGGED", DbType.Byte));
        }

        /// <summary>
        /// Billing insert with nine positional parameters: energy is a 64-bit integer, and the
        /// demand and peak-time values are doubles.
        /// </summary>
        protected void CreateInsertBillingCommand()
        {
            InsertBillingCommand = DbConnection.CreateCommand();

            InsertBillingCommand.CommandText = Strings.Insert_Into_Peaks___TIMESTAMP___WALLTREND_ID___SERVICE_PROVIDER_ID___METER_POINT_ID___METER_ID___ENERGY___AVGDEMAND___PEAKDEMAND___PEAKDTTM__;

            IDbCommand command = InsertBillingCommand;

            command.Parameters.Add(CreateInputParameter(command, Strings.Param_Datetime, DbType.DateTime));
            command.Parameters.Add(CreateInputParameter(command, Strings.Param_trend_id, DbType.Int64));
            command.Parameters.Add(CreateInputParameter(command, Strings.Param_serviceProviderId, DbType.Int32));
            command.Parameters.Add(CreateInputParameter(command, Strings.Param_meterId, DbType.Int32));
            command.Parameters.Add(CreateInputParameter(command, Strings.Param_meterpointId, DbType.Int32));
            command.Parameters.Add(CreateInputParameter(command, Strings.Param_Energy, DbType.Int64));
            command.Parameters.Add(CreateInputParameter(command, Strings.Param_AvgDemand, DbType.Double));
            command.Parameters.Add(CreateInputParameter(command, Strings.Param_PeakDemand, DbType.Double));
            command.Parameters.Add(CreateInputParameter(command, Strings.Param_PeakDTtm, DbType.Double));
        }

        /// <summary>
        /// Vecto harmonics insert with 16 positional parameters. VANG is typed Decimal, and the
        /// angle and distortion values are doubles.
        /// </summary>
        protected void CreateInsertVectoTrendHarmonicsCommand()
        {
            IDbCommand command = DbConnection.CreateCommand();
            InsertVectoTrendHarmonicsCommand = command;

            command.CommandText = Strings.CreateInsertVectoTrendHarmonicsCommand_insert_into_voltro_trend_meter_harmonics__DATETIME___WALLTREND_ID___SERVICE_PROVIDER_ID___METER_POINT_ID___METER_ID___METER_SEGMENT_ID___VANG__ANG1___ANG2___ANG3___ANG4___ANG5___ANG6___ANG7___ANG8___VTHD1___VTHD2___VTHD3___VTHD4___VTHD5___VTHD6___VTHD7___VTHD8___ITHD1___ITHD2___ITHD3___ITHD4___ITHD5___ITHD6___ITHD7___ITHD8__;

            command.Parameters.Add(CreateInputParameter(command, Strings.MeterWorkerInfoBase_InsertWalltrendHarmonicsCommand_procedure_complete__DATETIME, DbType.DateTime));
            command.Parameters.Add(CreateInputParameter(command, Strings.MeterWorkerInfoBase_InsertWalltrendHarmonicsCommand_procedure_complete__WALLTREND_ID, DbType.Int64));
            command.Parameters.Add(CreateInputParameter(command, Strings.MeterWorkerInfoBase_InsertWalltrendHarmonicsCommand_procedure_complete__SERVICE_PROVIDER_ID, DbType.Int32));
            command.Parameters.Add(CreateInputParameter(command, Strings.MeterWorkerInfoBase_InsertWalltrendHarmonicsCommand_procedure_complete__METER_POINT_ID, DbType.Int32));
            command.Parameters.Add(CreateInputParameter(command, Strings.MeterWorkerInfoBase_InsertWalltrendHarmonicsCommand_procedure_complete__METER_ID, DbType.Int32));
            command.Parameters.Add(CreateInputParameter(command, Strings.MeterWorkerInfoBase_InsertWalltrendHarmonicsCommand_procedure_complete__METER_SEGMENT_ID, DbType.Int32));
            command.Parameters.Add(CreateInputParameter(command, Strings.MeterWorkerInfoBase_InsertWalltrendHarmonicsCommand_procedure_complete__VANG, DbType.Decimal));
            command.Parameters.Add(CreateInputParameter(command, Strings.MeterWorkerInfoBase_InsertWalltrendHarmonicsCommand_c_procedure_complete_Orcle_requires_param_name_to_match_sql__ANG1, DbType.Double));
            command.Parameters.Add(CreateInputParameter(command, Strings.MeterWorkerInfoBase_InsertWalltrendHarmonicsCommand_c_procedure_complete_Orcle_requires_param_name_to_match_sql__ANG2, DbType.Double));
            command.Parameters.Add(CreateInputParameter(command, Strings.MeterWorkerInfoBase_InsertWalltrendHarmonicsCommand_c_procedure_complete_Orcle_requires_param_name_to_match_sql__ANG3, DbType.Double));
            command.Parameters.Add(CreateInputParameter(command, Strings.MeterWorkerInfoBase_InsertWalltrendHarmonicsCommand_c_procedure_complete_Orcle_requires_param_name_to_match_sql__ANG4, DbType.Double));
            command.Parameters.Add(CreateInputParameter(command, Strings.MeterWorkerInfoBase_InsertWalltrendHarmonicsCommand_c_procedure_complete_Orcle_requires_param_name_to_match_sql__ANG5, DbType.Double));
            command.Parameters.Add(CreateInputParameter(command, Strings.MeterWorkerInfoBase_InsertWalltrendHarmonicsCommand_c_procedure_complete_Orcle_requires_param_name_to_match_sql__ANG6, DbType.Double));
            command.Parameters.Add(CreateInputParameter(command, Strings.MeterWorkerInfoBase_InsertWalltrendHarmonicsCommand_c_procedure_complete_Orcle_requires_param_name_to_match_sql__ANG7, DbType.Double));
            command.Parameters.Add(CreateInputParameter(command, Strings.MeterWorkerInfoBase_InsertWalltrendHarmonicsCommand_c_procedure_complete_Orcle_requires_param_name_to_match_sql__ANG8, DbType.Double));
            command.Parameters.Add(CreateInputParameter(command, Strings.MeterWorkerInfoBase_InsertWalltrendHarmonicsCommand_c_procedure_complete_Orcle_requires_param_name_to_match_sql__VTHD1, DbType.Double));
        }

        /// <summary>
        /// The Provo trend insert gets 19 positional parameters. Its text is not passed through
        /// FixCommandText.
        /// </summary>
        protected void CreateInsertProvoTrendCommand()
        {
            IDbCommand command = DbConnection.CreateCommand();
            InsertProvoTrendCommand = command;

            command.CommandText = Strings.CreateInsertProvoTrendCommand_insert_into_provoltro_trend_meter__DATETIME___WALLTREND_ID___SERVICE_PROVIDER_ID___METER_POINT_ID___METER_ID___METER_SEGMENT_ID___VFREQ___IRMS___VRMS___IFREQ___IA___IB___IC___IN___VA___VB___VC___VN___PFA___PFB___PFC___PFTOT___VTHD___ITHD__;

            command.Parameters.Add(CreateInputParameter(command, Strings.MeterWorkerInfoBase_InsertProvoTrendCommand_procedure_complete__DATETIME, DbType.DateTime));
            command.Parameters.Add(CreateInputParameter(command, Strings.MeterWorkerInfoBase_InsertProvoTrendCommand_procedure_complete__WALLTREND_ID, DbType.Int64));
            command.Parameters.Add(CreateInputParameter(command, Strings.MeterWorkerInfoBase_InsertProvoTrendCommand_procedure_complete__SERVICE_PROVIDER_ID, DbType.Int32));
            command.Parameters.Add(CreateInputParameter(command, Strings.MeterWorkerInfoBase_InsertProvoTrendCommand_procedure_complete__METER_POINT_ID, DbType.Int32));
            command.Parameters.Add(CreateInputParameter(command, Strings.MeterWorkerInfoBase_InsertProvoTrendCommand_c_procedure_complete_Orcle_requires_param_name_to_match_sql__METER_ID, DbType.Int32));
            command.Parameters.Add(CreateInputParameter(command, Strings.MeterWorkerInfoBase_InsertProvoTrendCommand_c_procedure_complete_Orcle_requires_param_name_to_match_sql__METER_SEGMENT_ID, DbType.Int32));
            command.Parameters.Add(CreateInputParameter(command, Strings.MeterWorkerInfoBase_InsertProvoTrendCommand_procedure_complete__VFREQ, DbType.Double));
            command.Parameters.Add(CreateInputParameter(command, Strings.MeterWorkerInfoBase_InsertProvoTrendCommand_procedure_complete__IRMS, DbType.Double));
            command.Parameters.Add(CreateInputParameter(command, Strings.MeterWorkerInfoBase_InsertProvoTrendCommand_procedure_complete__VRMS, DbType.Double));
            command.Parameters.Add(CreateInputParameter(command, Strings.MeterWorkerInfoBase_InsertProvoTrendCommand_procedure_complete__IFREQ, DbType.Double));
            command.Parameters.Add(CreateInputParameter(command, Strings.MeterWorkerInfoBase_InsertProvoTrendCommand_procedure_complete__IA, DbType.Double));
            command.Parameters.Add(CreateInputParameter(command, Strings.MeterWorkerInfoBase_InsertProvoTrendCommand_procedure_complete__IB, DbType.Double));
            command.Parameters.Add(CreateInputParameter(command, Strings.MeterWorkerInfoBase_InsertProvoTrendCommand_procedure_complete__IC, DbType.Double));
            command.Parameters.Add(CreateInputParameter(command, Strings.MeterWorkerInfoBase_InsertProvoTrendCommand_procedure_complete__IN, DbType.Double));
            command.Parameters.Add(CreateInputParameter(command, Strings.MeterWorkerInfoBase_InsertProvoTrendCommand_procedure_complete__VA, DbType.Double));
            command.Parameters.Add(CreateInputParameter(command, Strings.MeterWorkerInfoBase_InsertProvoTrendCommand_procedure_complete__VB, DbType.Double));
            command.Parameters.Add(CreateInputParameter(command, Strings.MeterWorkerInfoBase_InsertProvoTrendCommand_procedure_complete__VC, DbType.Double));
            command.Parameters.Add(CreateInputParameter(command, Strings.MeterWorkerInfoBase_InsertProvoTrendCommand_procedure_complete__VN, DbType.Double));
            command.Parameters.Add(CreateInputParameter(command, Strings.MeterWorkerInfoBase_InsertProvoTrendCommand_procedure_complete__PFA, DbType.Double));
        }

        /// <summary>
        /// Waves insert. The waveform itself is the last parameter, sent as binary, after the
        /// duration and the sample frequency.
        /// </summary>
        protected void CreateInsertWavesCommand()
        {
            InsertWavesCommand = DbConnection.CreateCommand();

            InsertWavesCommand.CommandText = Strings.Insert_Into_Waves___TIMESTAMP___WALLTREND_ID___SERVICE_PROVIDER_ID___METER_POINT_ID___METER_ID___DURATION___SAMPLEFREQ___WAVEFORM__;

            IDbCommand command = InsertWavesCommand;

            command.Parameters.Add(CreateInputParameter(command, Strings.Param_Datetime, DbType.DateTime));
            command.Parameters.Add(CreateInputParameter(command, Strings.Param_trend_id, DbType.Int64));
            command.Parameters.Add(CreateInputParameter(command, Strings.Param_serviceProviderId, DbType.Int32));
            command.Parameters.Add(CreateInputParameter(command, Strings.Param_meterId, DbType.Int32));
            command.Parameters.Add(CreateInputParameter(command, Strings.Param_meterpointId, DbType.Int32));
            command.Parameters.Add(CreateInputParameter(command, Strings.Param_meter_segmentId, DbType.Int32));
            command.Parameters.Add(CreateInputParameter(command, Strings.Param_Duration, DbType.Double));
            command.Parameters.Add(CreateInputParameter(command, Strings.Param_SampleFreq, DbType.Int64));
            command.Parameters.Add(CreateInputParameter(command, Strings.Param_Waveform, DbType.Binary));
        }

        /// <summary>
        /// Continuous waves insert with 37 positional parameters. The min maps are Int32, while the
        /// max maps, the channel data and the nine extra-data slots are binary.
        /// </summary>
        protected void CreateInsertContWavesCommand()
        {
            InsertContWavesCommand = DbConnection.CreateCommand();

            InsertContWavesCommand.CommandText = Strings.Insert_Into_ContWaves___TIMESTAMP___WALLTREND_ID___SERVICE_PROVIDER_ID___METER_POINT_ID___METER_ID___ORIG_FRAMERATE___STORED_FRAMERATE___CHANAMAP__MIN___CHANBMAP__MIN___CHANCMAP__MIN___CHANNMAP__MIN___CHANAMAP__MAX___CHANBMAP__MAX___CHANCMAP__MAX___CHANNMAP__MAX___CHANADATA__MIN___CHANBDATA__MIN___CHANCDATA__MIN___CHANNDATA__MIN___CHANADATA__MAX___CHANBDATA__MAX___CHANCDATA__MAX___CHANNDATA__MAX___CHANADATA__AVG___CHANBDATA__AVG___CHANCDATA__AVG___CHANNDATA__AVG__;

            IDbCommand command = InsertContWavesCommand;

            command.Parameters.Add(CreateInputParameter(command, Strings.Param_Datetime, DbType.DateTime));
            command.Parameters.Add(CreateInputParameter(command, Strings.Param_trend_id, DbType.Int64));
            command.Parameters.Add(CreateInputParameter(command, Strings.Param_serviceProviderId, DbType.Int32));
            command.Parameters.Add(CreateInputParameter(command, Strings.Param_meterId, DbType.Int32));
            command.Parameters.Add(CreateInputParameter(command, Strings.Param_meterpointId, DbType.Int32));
            command.Parameters.Add(CreateInputParameter(command, Strings.Param_meter_segmentId, DbType.Int32));
            command.Parameters.Add(CreateInputParameter(command, Strings.MeterWorkerInfoBase_CreateInsertContWavesCommand_Param_OrigFrameRate, DbType.Int64));
            command.Parameters.Add(CreateInputParameter(command, Strings.MeterWorkerInfoBase_CreateInsertContWavesCommand_Param_StoredFrameRate, DbType.Int32));
            command.Parameters.Add(CreateInputParameter(command, Strings.MeterWorkerInfoBase_CreateInsertContWavesCommand_Param_ChanAmapMin, DbType.Int32));
            command.Parameters.Add(CreateInputParameter(command, Strings.MeterWorkerInfoBase_CreateInsertContWavesCommand_Param_ChanBmapMin, DbType.Int32));
            command.Parameters.Add(CreateInputParameter(command, Strings.MeterWorkerInfoBase_CreateInsertContWavesCommand_Param_ChanCmapMin, DbType.Int32));
            command.Parameters.Add(CreateInputParameter(command, Strings.MeterWorkerInfoBase_CreateInsertContWavesCommand_Param_ChanNmapMin, DbType.Int32));
            command.Parameters.Add(CreateInputParameter(command, Strings.MeterWorkerInfoBase_CreateInsertContWavesCommand_Param_ChanAmapMax, DbType.Binary));
            command.Parameters.Add(CreateInputParameter(command, Strings.MeterWorkerInfoBase_CreateInsertContWavesCommand_Param_ChanBmapMax, DbType.Binary));
            command.Parameters.Add(CreateInputParameter(command, Strings.MeterWorkerInfoBase_CreateInsertContWavesCommand_Param_ChanCmapMax, DbType.Binary));
            command.Parameters.Add(CreateInputParameter(command, Strings.MeterWorkerInfoBase_CreateInsertContWavesCommand_Param_ChanNmapMax, DbType.Binary));
            command.Parameters.Add(CreateInputParameter(command, Strings.MeterWorkerInfoBase_CreateInsertContWavesCommand_Param_ChanAdataMin, DbType.Binary));
            command.Parameters.Add(CreateInputParameter(command, Strings.MeterWorkerInfoBase_CreateInsertContWavesCommand_Param_ChanBdataMin, DbType.Binary));
            command.Parameters.Add(CreateInputParameter(command, Strings.MeterWorkerInfoBase_CreateInsertContWavesCommand_Param_ChanCdataMin, DbType.Binary));
            command.Parameters.Add(CreateInputParameter(command, Strings.MeterWorkerInfoBase_CreateInsertContWavesCommand_Param_ChanNdataMin, DbType.Binary));
            command.Parameters.Add(CreateInputParameter(command, Strings.MeterWorkerInfoBase_CreateInsertContWavesCommand_Param_ChanAdataMax, DbType.Binary));
            command.Parameters.Add(CreateInputParameter(command, Strings.MeterWorkerInfoBase_CreateInsertContWavesCommand_Param_ChanBdataMax, DbType.Binary));
            command.Parameters.Add(CreateInputParameter(command, Strings.MeterWorkerInfoBase_CreateInsertContWavesCommand_Param_ChanCdataMax, DbType.Binary));
            command.Parameters.Add(CreateInputParameter(command, Strings.MeterWorkerInfoBase_CreateInsertContWavesCommand_Param_ChanNdataMax, DbType.Binary));
            command.Parameters.Add(CreateInputParameter(command, Strings.MeterWorkerInfoBase_CreateInsertContWavesCommand_Param_ChanAdataAvg, DbType.Binary));
            command.Parameters.Add(CreateInputParameter(command, Strings.MeterWorkerInfoBase_CreateInsertContWavesCommand_Param_ChanBdataAvg, DbType.Binary));
            command.Parameters.Add(CreateInputParameter(command, Strings.MeterWorkerInfoBase_CreateInsertContWavesCommand_Param_ChanCdataAvg, DbType.Binary));
            command.Parameters.Add(CreateInputParameter(command, Strings.MeterWorkerInfoBase_CreateInsertContWavesCommand_Param_ChanNdataAvg, DbType.Binary));
            command.Parameters.Add(CreateInputParameter(command, Strings.MeterWorkerInfoBase_CreateInsertContWavesCommand_Param_ExtraData1, DbType.Binary));
            command.Parameters.Add(CreateInputParameter(command, Strings.MeterWorkerInfoBase_CreateInsertContWavesCommand_Param_ExtraData2, DbType.Binary));
            command.Parameters.Add(CreateInputParameter(command, Strings.MeterWorkerInfoBase_CreateInsertContWavesCommand_Param_ExtraData3, DbType.Binary));
            command.Parameters.Add(CreateInputParameter(command, Strings.MeterWorkerInfoBase_CreateInsertContWavesCommand_Param_ExtraData4, DbType.Binary));
            command.Parameters.Add(CreateInputParameter(command, Strings.MeterWorkerInfoBase_CreateInsertContWavesCommand_Param_ExtraData5, DbType.Binary));
            command.Parameters.Add(CreateInputParameter(command, Strings.MeterWorkerInfoBase_CreateInsertContWavesCommand_Param_ExtraData6, DbType.Binary));
            command.Parameters.Add(CreateInputParameter(command, Strings.MeterWorkerInfoBase_CreateInsertContWavesCommand_Param_ExtraData7, DbType.Binary));
            command.Parameters.Add(CreateInputParameter(command, Strings.MeterWorkerInfoBase_CreateInsertContWavesCommand_Param_ExtraData8, DbType.Binary));
            command.Parameters.Add(CreateInputParameter(command, Strings.MeterWorkerInfoBase_CreateInsertContWavesCommand_Param_ExtraData9, DbType.Binary));
        }

        /// <summary>
        /// Alert insert used after rollbacks. Both the serialized XML and the exception text are
        /// sent as AnsiString.
        /// </summary>
        protected void CreateInsertAlertDataCommand()
        {
            InsertAlertDataCommand = DbConnection.CreateCommand();

            InsertAlertDataCommand.CommandText = Strings.Insert_Into_Alert_Data___Timestamp___Service_Provider_Id___Meter_Id___Xml_Data___Exception_Message__;

            IDbCommand command = InsertAlertDataCommand;

            FixCommandText(command);

            command.Parameters.Add(CreateInputParameter(command, Strings.Param_Datetime, DbType.DateTime));
            command.Parameters.Add(CreateInputParameter(command, Strings.Param_serviceProviderId, DbType.Int32));
            command.Parameters.Add(CreateInputParameter(command, Strings.Param_meterId, DbType.Int32));
            command.Parameters.Add(CreateInputParameter(command, Strings.MeterWorkerInfoBase_CreateInsertAlertDataCommand_Param_XmlData, DbType.AnsiString));
            command.Parameters.Add(CreateInputParameter(command, Strings.MeterWorkerInfoBase_CreateInsertAlertDataCommand_Param_ExceptionMessage, DbType.AnsiString));
        }

        /// <summary>
        /// The highwater update has 21 parameters, and their order is the one
        /// ExecuteUpdateHighwaterCommand follows when it assigns values by index.
        /// </summary>
        protected void CreateUpdateHighwaterCommand()
        {
            UpdateHighwaterCommand = DbConnection.CreateCommand();

            UpdateHighwaterCommand.CommandText =
                Strings.MeterWorkerInfoBase_CreateUpdateHighwaterCommand__BEGIN_update_service_provider_meter_History_block_hwm___block_highwater__trend_hwm___trend_highwater__pq_event_hwm___pq_events_highwater__synchro_phasor_hwm___synchro_phasor_highwater__syslog_event_hwm___syslog_event_highwater__freq_band_hwm___freq_band_highwater__billing_hwm___billing_highwater__seg_hwm___seg_highwater__data_db_id___data_database_id__log_db_id___log_database_id___vecto_hwm___vecto_highwater__vecto_system_partial_record___vecto_system_partial_record__vecto_dipsurge_partial_record___vecto_dipsurge_partial_record__vecto_phasor_partial_record___vecto_phasor_partial_record__vecto_impulse_partial_record___vecto_impulse_partial_record__vecto_trend_partial_record___vecto_trend_partial_record__vecto_relay_partial_record___vecto_relay_partial_record__telemetry_db_id___telemetry_database_id__telem_hwm___telemetry_highwater__Waveforms_Highwater___Waveforms_Highwater____________where_id___meter_id_____END__;



            IDbCommand command = UpdateHighwaterCommand;

            FixCommandText(command);

            command.Parameters.Add(CreateInputParameter(command, Strings.MeterWorkerInfoBase_UpdateHighwaterCommand_procedure_complete_Oracle_requires_param_name_to_match_sql__Block_highwater, DbType.Int64));
            command.Parameters.Add(CreateInputParameter(command, Strings.MeterWorkerInfoBase_UpdateHighwaterCommand_procedure_complete__Trend_highwater, DbType.Int64));
            command.Parameters.Add(CreateInputParameter(command, Strings.MeterWorkerInfoBase_UpdateHighwaterCommand_procedure_complete__PQEvents_highwater, DbType.Int64));
            command.Parameters.Add(CreateInputParameter(command, Strings.MeterWorkerInfoBase_UpdateHighwaterCommand_procedure_complete__SynchroPhasor_processedThru, DbType.Int64));
            command.Parameters.Add(CreateInputParameter(command, Strings.MeterWorkerInfoBase_UpdateHighwaterCommand_procedure_complete__SyslogEvent_highwater, DbType.Int64));
            command.Parameters.Add(CreateInputParameter(command, Strings.MeterWorkerInfoBase_UpdateHighwaterCommand_freq_highwater_for_service_provider_meter_history, DbType.Int64));
            command.Parameters.Add(CreateInputParameter(command, Strings.MeterWorkerInfoBase_UpdateHighwaterCommand_FreqBand_highwater_for_service_provider_meter_history, DbType.Int64));
            command.Parameters.Add(CreateInputParameter(command, Strings.MeterWorkerInfoBase_UpdateHighwaterCommand_Billing_highwater_for_service_provider_meter_history, DbType.Int64));
            command.Parameters.Add(CreateInputParameter(command, Strings.MeterWorkerInfoBase_UpdateHighwaterCommand_Segments_highwater_for_service_provider_meter_history, DbType.Int64));
            command.Parameters.Add(CreateInputParameter(command, Strings.MeterWorkerInfoBase_UpdateHighwaterCommand_Waveforms_highwater_for_service_provider_meter_history, DbType.Int64));
            command.Parameters.Add(CreateInputParameter(command, Strings.MeterWorkerInfoBase_UpdateHighwaterCommand_Identity_of_active_data_database_store_for_waveforms_trends, DbType.StringFixedLength));
            command.Parameters.Add(CreateInputParameter(command, Strings.MeterWorkerInfoBase_UpdateHighwaterCommand_Identity_of_active_data_database_store_for_syslogs_pq_events, DbType.StringFixedLength));
            command.Parameters.Add(CreateInputParameter(command, Strings.MeterWorkerInfoBase_UpdateHighwaterCommand_Identity_of_active_data_database_store_for_telemetry, DbType.StringFixedLength));
            command.Parameters.Add(CreateInputParameter(command, Strings.MeterWorkerInfoBase_UpdateHighwaterCommand_Vecto_highwater, DbType.Int64));
            command.Parameters.Add(CreateInputParameter(command, Strings.MeterWorkerInfoBase_UpdateHighwaterCommand_Vecto_system_partial_record, DbType.Binary));
            command.Parameters.Add(CreateInputParameter(command, Strings.MeterWorkerInfoBase_UpdateHighwaterCommand_Vecto_dipsurge_partial_record, DbType.Binary));
            command.Parameters.Add(CreateInputParameter(command, Strings.MeterWorkerInfoBase_UpdateHighwaterCommand_Vecto_phasor_partial_record, DbType.Binary));
            command.Parameters.Add(CreateInputParameter(command, Strings.MeterWorkerInfoBase_UpdateHighwaterCommand_Vecto_impulse_partial_record, DbType.Binary));
            command.Parameters.Add(CreateInputParameter(command, Strings.MeterWorkerInfoBase_UpdateHighwaterCommand_Vecto_trend_partial_record, DbType.Binary));
            command.Parameters.Add(CreateInputParameter(command, Strings.MeterWorkerInfoBase_UpdateHighwaterCommand_Vecto_relay_partial_record, DbType.Binary));
            command.Parameters.Add(CreateInputParameter(command, Strings.MeterWorkerInfoBase_UpdateHighwaterCommand_Meter_id, DbType.Int32));
        }

        /// <summary>
        /// The meta highwater update takes four parameters, ending with the meter id. No method
        /// here fills or runs it.
        /// </summary>
        protected void CreateUpdateMetaHighwater()
        {
            UpdateMetaHighwaterCommand = DbConnection.CreateCommand();

            UpdateMetaHighwaterCommand.CommandText =
                Strings.MeterWorkerInfoBase_CreateUpdateMetaHighwater_BEGIN_update_service_provider_meter_History_Meta_hwm___meta_highwater__installed_version___installed_version__agent_version___agent_version_where_id___meter_id_AND_version_id___versionID_END_;

            IDbCommand command = UpdateMetaHighwaterCommand;

            FixCommandText(command);

            command.Parameters.Add(CreateInputParameter(command, Strings.MeterWorkerInfoBase_UpdateMetaHighwaterCommand_param_Meta_Highwater, DbType.Int32));
            command.Parameters.Add(CreateInputParameter(command, Strings.MeterWorkerInfoBase_UpdateMetaHighwaterCommand_param_Installed_Version, DbType.Int32));
            command.Parameters.Add(CreateInputParameter(command, Strings.MeterWorkerInfoBase_UpdateMetaHighwaterCommand_param_Agent_Version, DbType.StringFixedLength));
            command.Parameters.Add(CreateInputParameter(command, Strings.MeterWorkerInfoBase_UpdateHighwaterCommand_Meter_id, DbType.Int32));
        }

        /// <summary>
        /// Virtual, and it returns the command rather than setting the property itself, so a
        /// subclass can supply a different system events command.
        /// </summary>
        protected virtual IDbCommand CreateInsertSystemEventsCommand()
        {
            IDbCommand command = DbConnection.CreateCommand();
            command.CommandText = Strings.Insert_Into_Syslog___Service_Provider_Id___Timestamp___Sublog_Id___Log_Number___Log_Name___Sensor_Location___Level___Text___Provider_GUID___Name_Space___Task___Task_GUID___Opcode__;

            command.Parameters.Add(CreateInputParameter(command, Strings.CreateInsertSystemEventsCommand_param_tm, DbType.DateTime));
            command.Parameters.Add(CreateInputParameter(command, Strings.CreateInsertSystemEventsCommand_param_sublogId, DbType.String));
            command.Parameters.Add(CreateInputParameter(command, Strings.CreateInsertSystemEventsCommand_param_logNumber, DbType.Int32));
            command.Parameters.Add(CreateInputParameter(command, Strings.CreateInsertSystemEventsCommand_param_logName, DbType.String));
            command.Parameters.Add(CreateInputParameter(command, Strings.CreateInsertSystemEventsCommand_param_systemPath, DbType.String));
            command.Parameters.Add(CreateInputParameter(command, Strings.CreateInsertSystemEventsCommand_param_eventLevel, DbType.Int32));
            command.Parameters.Add(CreateInputParameter(command, Strings.CreateInsertSystemEventsCommand_param_text, DbType.String));
            command.Parameters.Add(CreateInputParameter(command, Strings.CreateInsertSystemEventsCommand_param_providerGuid, DbType.String));
            command.Parameters.Add(CreateInputParameter(command, Strings.CreateInsertSystemEventsCommand_param_nameSpace, DbType.String));
            command.Parameters.Add(CreateInputParameter(command, Strings.CreateInsertSystemEventsCommand_param_eventTask, DbType.String));
            command.Parameters.Add(CreateInputParameter(command, Strings.CreateInsertSystemEventsCommand_param_eventTaskGUID, DbType.Int32));
            command.Parameters.Add(CreateInputParameter(command, Strings.CreateInsertSystemEventsCommand_param_eventOpCode, DbType.Int32));
            command.Parameters.Add(CreateInputParameter(command, Strings.CreateInsertSystemEventsCommand_param_portServiceNumber, DbType.String));
            command.Parameters.Add(CreateInputParameter(command, Strings.CreateInsertSystemEventsCommand_param_eventLogStartTime, DbType.String));
            command.Parameters.Add(CreateInputParameter(command, Strings.CreateInsertSystemEventsCommand_param_eventLogRunTime, DbType.String));
            return command;
        }

        /// <summary>
        /// One MDATA_TREND_STATS row per statistic of a trend row: the hourly and the daily command differ only in
        /// IS_HOURLY ('T' or 'F'). Parameters in the order the loader sets them.
        /// </summary>
        protected IDbCommand CreateInsertTrendStatsCommand(bool isHourly)
        {
            IDbCommand command = DbConnection.CreateCommand();

            // The hourly flag is written into the SQL as the literal 'T' or 'F', so it has no
            // parameter. The other columns are filled through the eight named parameters.
            command.CommandText = "INSERT INTO MDATA_TREND_STATS (MEASUREMENT_DATE_UTC, TIMESTAMP_UTC, SERVICE_PROVIDER_ID, METER_ID, METER_POINT_ID, IS_HOURLY, PERIOD, STAT_PARAMETER, STATS_JSON) " +
                                  "VALUES (@MEASUREMENT_DATE_UTC, @TIMESTAMP_UTC, @SERVICE_PROVIDER_ID, @METER_ID, @METER_POINT_ID, '" + (isHourly ? "T" : "F") + "', @PERIOD, @STAT_PARAMETER, @STATS_JSON)";

            // Passed through FixCommandText so the provider can adapt the @-prefixed placeholders
            // written here.
            FixCommandText(command);

            command.Parameters.Add(CreateInputParameter(command, "MEASUREMENT_DATE_UTC", DbType.DateTime));
            command.Parameters.Add(CreateInputParameter(command, "TIMESTAMP_UTC", DbType.Int64));
            command.Parameters.Add(CreateInputParameter(command, "SERVICE_PROVIDER_ID", DbType.Int32));
            command.Parameters.Add(CreateInputParameter(command, "METER_ID", DbType.Int32));
            command.Parameters.Add(CreateInputParameter(command, "METER_POINT_ID", DbType.Int32));
            command.Parameters.Add(CreateInputParameter(command, "PERIOD", DbType.Int32));
            command.Parameters.Add(CreateInputParameter(command, "STAT_PARAMETER", DbType.String));
            command.Parameters.Add(CreateInputParameter(command, "STATS_JSON", DbType.String));
            return command;
        }

        /// <summary>One MDATA_HYPER_WAVES row per hyper wave segment: the 50 kHz, 500 kHz and 5 MHz voltage and current waves.</summary>
        protected void CreateInsertHyperWavesCommand()
        {
            InsertHyperWavesCommand = DbConnection.CreateCommand();

            IDbCommand command = InsertHyperWavesCommand;

            // Six id and time columns followed by six binary wave columns. The parameters are
            // added in the same order as the VALUES list.
            command.CommandText = "INSERT INTO MDATA_HYPER_WAVES (MEASUREMENT_DATE_UTC, TIMESTAMP_UTC, SERVICE_PROVIDER_ID, METER_ID, METER_POINT_ID, SEG_ID, " +
                                  "V_WAVES_50KHZ, I_WAVES_50KHZ, V_WAVES_500KHZ, I_WAVES_500KHZ, V_WAVES_5MHZ, I_WAVES_5MHZ) " +
                                  "VALUES (@MEASUREMENT_DATE_UTC, @TIMESTAMP_UTC, @SERVICE_PROVIDER_ID, @METER_ID, @METER_POINT_ID, @SEG_ID, " +
                                  "@V_WAVES_50KHZ, @I_WAVES_50KHZ, @V_WAVES_500KHZ, @I_WAVES_500KHZ, @V_WAVES_5MHZ, @I_WAVES_5MHZ)";

            FixCommandText(command);

            command.Parameters.Add(CreateInputParameter(command, "MEASUREMENT_DATE_UTC", DbType.DateTime));
            command.Parameters.Add(CreateInputParameter(command, "TIMESTAMP_UTC", DbType.Int64));
            command.Parameters.Add(CreateInputParameter(command, "SERVICE_PROVIDER_ID", DbType.Int32));
            command.Parameters.Add(CreateInputParameter(command, "METER_ID", DbType.Int32));
            command.Parameters.Add(CreateInputParameter(command, "METER_POINT_ID", DbType.Int32));
            command.Parameters.Add(CreateInputParameter(command, "SEG_ID", DbType.Int32));
            command.Parameters.Add(CreateInputParameter(command, "V_WAVES_50KHZ", DbType.Binary));
            command.Parameters.Add(CreateInputParameter(command, "I_WAVES_50KHZ", DbType.Binary));
            command.Parameters.Add(CreateInputParameter(command, "V_WAVES_500KHZ", DbType.Binary));
            command.Parameters.Add(CreateInputParameter(command, "I_WAVES_500KHZ", DbType.Binary));
            command.Parameters.Add(CreateInputParameter(command, "V_WAVES_5MHZ", DbType.Binary));
            command.Parameters.Add(CreateInputParameter(command, "I_WAVES_5MHZ", DbType.Binary));
        }

        /// <summary>Adds an input parameter with its value (SQL NULL for null).</summary>
        private IDbDataParameter AddParameter(IDbCommand command, string name, DbType dbType, object value)
        {
            IDbDataParameter parameter = CreateInputParameter(command, name, dbType);
            // A null value is stored as DBNull.Value, so the database receives SQL NULL and not a
            // missing value.
            parameter.Value = value ?? DBNull.Value;
            command.Parameters.Add(parameter);
            return parameter;
        }

        /// <summary>One parameter per value (name0, name1, ...) for an IN list; returns their placeholders, separated.</summary>
        private string AddListParameters<T>(IDbCommand command, string name, DbType dbType, IEnumerable<T> values)
        {
            // Parameters are named by appending the index to the name: values [7, 9] with "SEG_ID"
            // add SEG_ID0 = 7 and SEG_ID1 = 9. Their names are then joined with the list
            // separator, ready to drop into an IN clause.
            return values.Select((value, i) => AddParameter(command, name + i, dbType, value).ParameterName).Concat(Strings.MeterWorkerInfoBase_ListSeparator);
        }

        /// <summary>A partial record as stored in the meter history: the binary-formatted int[] (null stays null).</summary>
        private static byte[] ToByteArray(int[] partialRecord)
        {
            if (partialRecord == null) return null;
            using (var stream = new MemoryStream())
            {
                // The array is serialized with BinaryFormatter into a byte array for a binary
                // column. A null record stays null rather than becoming an empty array.
                new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter().Serialize(stream, partialRecord);
                return stream.ToArray();
            }
        }
    }
}
