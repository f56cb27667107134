/*
 * Declares the database-side operations a meter worker offers. It holds a connection, opens
 * transactions and records highwater marks. It inserts segment, frequency, synchrophasor, wave,
 * continuous-wave and alert rows, and its Read methods each return a TableDataHandler built from
 * block, harmonic, cycle, trend or PQ event input. Most inserts and all readers share the same
 * kinds of int-keyed lookups: a segment id map, a meter point lookup and, for the readers and the
 * two wave inserts, scale factors. The readers also take decoders and a FieldMapper.
 */
using System;
using System.Collections.Generic;
using System.Data;

using Osprey.Common.DataContracts;
using Osprey.Common.DataContracts.DataTables;
using Osprey.Common.DataContracts.Framework;


namespace Osprey.Common.ServerGateway.Interfaces
{
    public interface IMeterWorkerInfo
    {
        /// <summary>
        /// Can be set here as well as through Init.
        /// </summary>
        IDbConnection DbConnection { get; set; }
        /// <summary>
        /// Has no setter, so callers can change the entries of the dictionary it returns but cannot
        /// replace it.
        /// </summary>
        Dictionary<string, object> Properties { get; }

        void Init(IDbConnection connection);
        /// <summary>
        /// Returns the kind of transaction that each ExecuteInsert*Command below, apart from the
        /// alert insert, takes as its last argument.
        /// </summary>
        IDbTransaction BeginTransaction();
        void UpdateDataHighwaterMarks(int meterId, HighwaterMarks highWaterMarks);
        /// <summary>
        /// Takes the meter name, highwater marks and a whole DuoData, while the insert and read
        /// methods below take ids plus lookup maps that are already built.
        /// </summary>
        void ProcessData(int meterId, string meterName, int serviceProviderId, HighwaterMarks highWaterMarks, DuoData data);

        /// <summary>
        /// The only insert that takes a datastoreDBId, and the only one without a segment id map.
        /// </summary>
        void ExecuteInsertSegmentsCommand(int meterId,
                                            int serviceProviderId,
                                            string datastoreDBId,
                                            SegmentsTable data,
											Dictionary<int, int> meterpointLookup,
                                            IDbTransaction transaction);

        /// <summary>
        /// Frequency data arrives as an MDATA_10SF value rather than a table class; it needs the
        /// segment map and meter point lookup but no scale factors.
        /// </summary>
        void ExecuteInsertFrequencyCommand(int meterId,
                                             int serviceProviderId,
                                             MDATA_10SF data,
                                             Dictionary<int, int> segmentIdToSegmentIdMap,
											 Dictionary<int, int> meterPointLookup,
                                             IDbTransaction transaction);

        /// <summary>
        /// Unlike the other inserts it gets the whole DuoData together with decoders and a
        /// FieldMapper, the same helpers the Read methods take.
        /// </summary>
        void ExecuteInsertSynchroPhasorsCommand(int meterId,
                                                    int serviceProviderId,
                                                    DuoData duoData,
                                                    Dictionary<int, DecoderSet> ospreySegToDecoderMap,
                                                    FieldMapper mapper,
                                                    Dictionary<int, int> segmentIdToSegmentIdMap,
                                                    Dictionary<int, int> meterPointLookup,
                                                    IDbTransaction transaction);

        /// <summary>
        /// Same parameters as ExecuteInsertContWavesCommand except for the data, a BlocksTable here
        /// and a ContWavesTable there.
        /// </summary>
        void ExecuteInsertWavesCommand(int meterId,
                                         int serviceProviderId,
                                         BlocksTable data,
                                         Dictionary<int, int> segmentIdToSegmentIdMap,
                                         Dictionary<int, int> meterPointLookup,
                                         Dictionary<int, ScaleFactors> scaleFactorLookup,
                                         IDbTransaction transaction);

        void ExecuteInsertContWavesCommand(int meterId,
                                             int serviceProviderId,
                                             ContWavesTable data,
                                             Dictionary<int, int> segmentIdToSegmentIdMap,
                                             Dictionary<int, int> meterPointLookup,
                                             Dictionary<int, ScaleFactors> scaleFactorLookup,
                                             IDbTransaction transaction);

        /// <summary>
        /// Carries its content as an XML string plus an exception message and takes no transaction
        /// argument, unlike the other inserts.
        /// </summary>
        void ExecuteInsertAlertCommand(int id, int serviceProviderId, string xmlData, string exceptionMessage);

        /// <summary>
        /// Creates a map from the given meter point names to their harmonic masks.
        /// </summary>
        Dictionary<string, HarmonicMask> CreateMeterPointNameToMaskMap(IEnumerable<string> meterPointNames, int serviceProviderId);

        /// <summary>
        /// Like every Read method, it takes no transaction and returns a TableDataHandler.
        /// </summary>
        TableDataHandler ReadBlockRmsData(int meterID,
                               int serviceProviderID,
                               BlocksTable blocksTable,
                               FieldMapper mapper,
                               Dictionary<int, DecoderSet> ospreySegToDecoderMap,
                               Dictionary<int, int> segmentIdToSegmentIdMap,
                               Dictionary<int, int> meterPointLookup,
                               Dictionary<int, ScaleFactors> scaleFactorLookup);

        /// <summary>
        /// This overload receives its input as separate arrays (three harmonics transfers, angles,
        /// meter point, segment and row ids, timestamps and trend periods) instead of the
        /// TrendsMeterTable that the other overload takes; both end with the doMinMax flag.
        /// </summary>
        TableDataHandler ReadHarmonicData(int meterID,
                                            int serviceProviderID,
                                            HarmonicsDataTransfer[] harmonicsTransfer,
                                            HarmonicsDataTransfer[] harmonicsTransferMin,
                                            HarmonicsDataTransfer[] harmonicsTransferMax,
                                            HarmonicsAngles[] harmonicsAngles,
                                            int[] meterpointIDs,
                                            int[] segmentIDs,
                                            int[] rowIDs,
                                            DateTime[] timestamps,
                                            int[] trendPeriods,
                                            FieldMapper mapper,
                                            Dictionary<int, DecoderSet> ospreySegToDecoderMap,
                                            Dictionary<int, int> segmentIdToSegmentIdMap,
                                            Dictionary<int, int> meterPointLookup,
                                            Dictionary<int, ScaleFactors> scaleFactorLookup,
                                            bool doMinMax);

        /// <summary>
        /// Takes the same BlocksTable and lookups as ReadBlockRmsData.
        /// </summary>
        TableDataHandler ReadCycleData(int meterID,
                                     int serviceProviderID,
                                     BlocksTable blocksTable,
                                     FieldMapper mapper,
                                     Dictionary<int, DecoderSet> ospreySegToDecoderMap,
                                     Dictionary<int, int> segmentIdToSegmentIdMap,
                                     Dictionary<int, int> meterPointLookup,
                                     Dictionary<int, ScaleFactors> scaleFactorLookup);

        /// <summary>
        /// Adds two inputs the other readers lack: trend filter arrays keyed by segment id, and one
        /// TrendPeriod for the whole call.
        /// </summary>
        TableDataHandler ReadTrendData(int meterID,
                                     int serviceProviderID,
                                     TrendsMeterTable trendTable,
                                     FieldMapper mapper,
                                     Dictionary<int, DecoderSet> ospreySegToDecoderMap,
                                     Dictionary<int, int> segmentIdToSegmentIdMap,
                                     Dictionary<int, int> meterPointLookup,
                                     Dictionary<int, ScaleFactors> scaleFactorLookup,
                                     Dictionary<int, TrendFilter[]> segmentIdToTrendFiltersMap,
                                     TrendPeriod trendPeriod);

        /// <summary>
        /// Its decoderCache and meterPointToMeterPointMap have the same types as
        /// ospreySegToDecoderMap and meterPointLookup in the other readers.
        /// </summary>
        TableDataHandler ReadHarmonicData(int meterId,
                                               int serviceProviderId,
                                               TrendsMeterTable trendsMeterTable,
                                               FieldMapper mapper,
                                               Dictionary<int, DecoderSet> decoderCache,
                                               Dictionary<int, int> segmentIdToSegmentIdMap,
                                               Dictionary<int, int> meterPointToMeterPointMap,
                                               Dictionary<int, ScaleFactors> scaleFactorLookup,
                                               bool doMinMax);

        /// <summary>
        /// monitorToInfoMap pairs each int key with a monitor type, a monitor parameter type, a PQ
        /// event type and an int.
        /// </summary>
        TableDataHandler ReadPQEventData(int meterID,
                           int serviceProviderID,
                           PQEventTable pqEventsTable,
                           FieldMapper mapper,
                           Dictionary<int, DecoderSet> ospreySegToDecoderMap,
                           Dictionary<int, int> segmentIdToSegmentIdMap,
                           Dictionary<int, int> meterPointLookup,
                           Dictionary<int, ScaleFactors> scaleFactorLookup,
                           IDictionary<int, Tuple<MonitorTypes, MonitorParameterTypes, PQEventTypes, int>> monitorToInfoMap);
    }
}
