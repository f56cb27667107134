/*
 * Declares a provider that hands back SQL text as strings for meter points, meters, monitors,
 * metering configs and templates, blob decoders, graph data, exports and logs, on top of
 * ISqlProvider's parameter prefix, database name and type. Most members return a string and take
 * either nothing or the values that shape the text: ids, id collections, table names, date ranges
 * and row limits. A few act on an IDbCommand instead. PrepareQueryProcedureCommand returns an
 * untyped object, and GetQueryProcedureDataReader takes a command plus an object and returns an
 * IDataReader. Three string-array properties list table names.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Osprey.Common.DataContracts;

namespace Osprey.Common.Interfaces.Providers
{
    public interface IOspreySqlProvider : ISqlProvider
    {

        /// <summary>
        /// The result is typed only as object, which is also the type of the second argument of
        /// GetQueryProcedureDataReader.
        /// </summary>
        object PrepareQueryProcedureCommand(IDbCommand cmd);

        IDataReader GetQueryProcedureDataReader(IDbCommand cmd, object obj);

        /// <summary>
        /// Returns nothing, so any preparation can only show up as changes on the command passed
        /// in.
        /// </summary>
        void PrepDbCommand(IDbCommand command);

        string SelectMeterPoints();

        string SelectMeterPointTopologies();

        string MergeMeterPointData(int meterPointId1, int meterPointId2, string tableName);

        #region Configuration

        string UpdateMeterPoint();

        /// <summary>
        /// The id is an int?, so a caller may pass null; what null produces depends on the
        /// implementation.
        /// </summary>
        string UpdateMeterPointMeterId(int? Id);

        string UpdateMeterPointHarmonicMasks();

        /// <summary>
        /// The id-list members take their ids in different collection types: IEnumerable&lt;int&gt;
        /// here, int[] for ListMeteringConfigForIds and IList&lt;int&gt; for ListMeterMonitors.
        /// </summary>
        string ListMeterPointHarmonicMasks(IEnumerable<int> meterPointIds);

        string CreateMeterPoint();

        string GetNumberOfMeterPointsWithName();

        string DeleteMeterPoint();

        string GetMeteringConfigForMeterPoint();

        string ListMeteringConfigForMeterPoint(int meterPointId);

        string ListMeteringConfigForIds(int[] ids);

        string GetMeterPoint(int meterPointId);

        string GetConnectedMeterPointByName();

        string GetMeterPointByName();

        string GetMeter();

        string GetMeterPointMeter();

        string GetMeterWithSerialNumber();

        string GetMeterIdByMeterPointId();

        string ListMonitorParameterTypes();

        string GetMonitors();

        string GetMonitorGroups();

        string GetMeterMonitorGroups();

        string GetMonitorsByGroup();

        string GetSelectedMeterMonitor();

        string CheckMeterMonitorExists();

        string InsertMeterMonitor();

        string DeleteMeterMonitor();

        string DeleteAllMeterMonitors();

        string UpdateMeterMonitor();

        string MeterIdExists();

        string MeterConfigExists();

        string GetMeterMonitors();

        string ListMeterMonitors(IList<int> ids);

        string SaveToTemplate();

        string InsertMeteringConfig();

        string GetAllMeteringTemplates();

        string GetMeteringConfigTemplate();

        /// <summary>
        /// Returns the serialized bytes of the meter configuration
        /// </summary>
        string GetMeterConfigSerialized(int meteringConfigId);

        string GetMeterConfigsSerialized(int meterPointId);

        /// <summary>
        /// These table-name arrays are read-only properties, while the per-table members below take
        /// a single table name as a plain string.
        /// </summary>
        string[] DataTableNames { get; }

        string[] MeterPointMetaDataTableNames { get; }

        string[] ExportMetaTableNames { get; }

        string ListCurrentSensorTypes();

        string DeleteMeterPointData(string tableName, int meterPointID);

        /// <summary>
        /// Unlike DeleteMeterPointData, this takes the meter point id as an int?, so null can be
        /// passed.
        /// </summary>
        string DeleteMeterPointDataByDate(string tableName, int? meterPointID);

        string SelectMeterPointData(string tableName, int meterPointID);

        string SelectMeterPointDataByDate(string tableName, int meterPointID);

        string GetCultures();
        
        string GetMeterPassKey();
        
        string GetMeterPackageCount();

        string InsertMeterPackage();

        string UpdateMeterPackage();


        string ListOspreyConfig();
        string ListCultures();
        string UpdateOspreyConfig();
        /// <summary>
        /// Because of the Obsolete attribute, every call compiles with a warning that names
        /// ListEncryptedFleetPassword.
        /// </summary>
        [Obsolete("ListFleetPassword is deprecated, please use ListEncryptedFleetPassword instead.")]
        string ListFleetPassword();
        string ListEncryptedFleetPassword();
        string GetExceedanceParameters();
        #endregion

        string SelectMeterPointDataSegments(int meterPointId);

        string SelectMeterPointFirstDataSegment();

        string SelectMeters();


        string GetMeterMeterPoints();


        /// <summary>
        /// Takes a ready piece of SQL text in sqlPhrase, together with a table id, a decimal trend
        /// period and an int harmonic number.
        /// </summary>
        string GetTrendDataParamsWithDateRange(string sqlPhrase, int tableId, decimal trendPeriod, int harmonicNumber);

        string ListTrendDataParams(string tableName, string[] columnNames);
        string GetDatabaseVersion();
        
        string InsertInstrumentConfig();
            
        string GetInstrumentConfigCount();
            
        string GetInstrumentConfigsForMeterPoint(int meterPointId);
            
        string GetInstrumentConfig(int meterId, string instrumentConfigKey);


        string UpdateMeterMeterPointsHighwater(int meterId, int maxID);

        string UpdateMeterConfigurationsHighwater(int meterId, int maxID);

        string UpdateMeterMetaDatabaseId(int meterId);

        string InsertNewMeter(int serviceProviderId);
        string UpdateMeterKey(int meterId, int serviceProviderId);

        string GetAllMonitors();
        string GetAllGraphNodes();


        string RelocateMeterPoint(int meterPointId, int meterId);

        string GetLogEntries(int first, int skip);

        string GetCountLogEntries();

        string UpdateMeter();

        string UpdateMeterAssetInfo();

        string ListClassificationStandards();

        string ListOneSixthCycleSamples();

        /// <summary>
        /// This overload takes no arguments, and the next one takes a parameter name.
        /// </summary>
        string ListSixthCycleSamples();

        string ListSixthCycleSamples(string paramName);

        string ListWaveforms();

        string GetVtCtRatios();

        string GetChartParams();

        string DeleteMeterPointMeteringConfig(int meterPointID);

        string GetMeterPointIDByName();

        string GetMeteringConfigByMeterPointAndKey();

        string GetMeteringConfigByConfigKey();

        string GetMeterMonitorByIds();
        string GetSegIDByMeterSegmentID();
        string GetMeterIdByMeterPointName();
        string GetMeteringTemplateIDByName();
        string DisconnectMeter(int meterId);
        string CheckMeterPointExistsByName();
        string GetMeterIdBySerialNumber();
        string UpdateTemplateName();
        string DeleteMeteringTemplate(int configId);
        string DeleteMeterMonitors(int configId);
        string DeleteTemplateConfig(int configId);
        string DeleteTemplateConfig_Vecto(int configId);
        string DeleteTemplateConfig_VectoMetadata(int configId);

        string GetTrendDataAvailability(int meterPointId, DateTime dateFrom, DateTime dateTo);
        string GetMonitorActivePeriods(int meterPointId, DateTime dateFrom, DateTime dateTo);

        string GetAllTelemetryChannels(bool includeMeterTelemetry);

        string GetEnvironmentValue();
        string UpdateEnvironmentValue();
        string InsertEnvironmentValue();
        string DeleteEnvironmentValue();

        #region New Autobahn Client Proc Generators For Osprey 8
        /// <summary>
        /// Every member in this region takes a graphDataLimit. GetGraphData and
        /// GetHarmonicSpectrumGraphData also take a GraphNode leaf and a TrendPeriod.
        /// </summary>
        string GetGraphData(int meterPointId, GraphNode leafNode, TrendPeriod trendPeriod, int period, decimal harmonicNumber, int graphDataLimit);
        string GetStatsData(int meterPointId, bool isHourly, int period, int graphDataLimit);
        string GetStatSpectrumData(int meterPointId, bool isHourly, int period, int graphDataLimit, bool isVoltage);
        string GetWaveformGraphData(int meterPointId, int graphDataLimit);
        string GetHyperWaveGraphData(int meterPointId, int graphDataLimit, bool voltage, bool is500kHzOnly);
        string GetHarmonicSpectrumGraphData(int meterPointId, GraphNode leafNode, TrendPeriod trendPeriod, int period, int graphDataLimit);
        #endregion

        string DeleteTrendTemplate();

        string GetBlobDecoder();
        string GetFieldMapper();
        string InsertBlobDecoder();
        string InsertFieldMapper();
        string GetBlobDecoderSetCount();

        string GetBlobDecoderCount();

        string InsertBlobDecoderSetMember();

        string InsertBlobDecoderSet();

        string GetBlobDecoderSet();

        string GetBlobDecoderSetBySegmentID();

        /// <summary>
        /// These three selectors each take an array of keys: segment ids for one meter, config
        /// keys, or meter point names.
        /// </summary>
        string SelectMeterSegmentIds(int meterId, int[] segmentids);

        string SelectConfigKeys(string[] configKeys);

        string SelectMeterpointNames(string[] meterpointNames);

        string GetSparklineImage();

        string InsertSparklineImage();

        string UpdateSparklineImage();

        string InsertGraphTemplate();

        string InsertGraphTemplateChart();

        string InsertGraphTemplateParams();

        string GetGraphTemplates();

        string GetGraphTemplateCharts();

        string GetGraphTemplateParameters();

        string DeleteGraphTemplate();

        string DeleteGraphTemplateCharts();

        string DeleteGraphTemplateParameters();
     
        string GetTelemetryData(int graphDataLimit);

        string GetMeteringTemplateByName();

        string InsertSegment();

        string GetVectoConfig();
        string GetVectoConfigLatest();

        string InsertVectoConfig();

        string GetVectoMetaData();

        string InsertVectoMetaData();

        #region Elvolio Export Commands
        /// <summary>
        /// The 10M and Events exports take a long row-id high-water mark with an optional row count
        /// and optional timestamp bounds. Harm_10M requires one timestamp range, and Cycles
        /// requires separate ranges for start and end.
        /// </summary>
        string GetElvolioExport_10M(int meterPointId, long rowIdHwm, int? noRows, long? timestampFrom, long? timestampTo);
        string GetElvolioExport_Harm_10M(int meterPointId, long timestampFrom, long timestampTo);
        string GetElvolioExport_Events(int meterPointId, long rowIdHwm, int? noRows, long? timestampFrom, long? timestampTo);
        string GetElvolioExport_Cycles(int meterPointId, long timestampStartFrom, long timestampStartTo, long timestampEndFrom, long timestampEndTo);
        string UpdateMeterPointElvolioExportEnabled();
        string UpdateMeterPointElvolioHwms();
        /// <summary>
        /// This is the only member in this region that returns more than a string: a Tuple of a
        /// string, a list of strings and an int.
        /// </summary>
        Tuple<string, List<string>, int> GetPhasorGraphData(int meterPointId, GraphNode leafNode, int graphDataLimit);
        #endregion

        string GetReportTypes();

        string GetMaxAvailableGraphDate(string[] tables, string columnName);
        string DeleteTrendDateRangeCache();
        string DeleteEntireTrendDateRangeCache();

        string InsertElveTecLogEntry();

        /// <summary>
        /// Identifies the event by a DateTime start, whereas GetRawEvent below takes the start as a
        /// long timestamp.
        /// </summary>
        string DeleteSelectedEvent(int meterpointId, DateTime eventStartTime, int monitorId);

        string GetRawEvent(int meterPointId, long startTimestamp, int monitorId);

        string GetTransduscerTypes();

        string DeleteTransduserTypes(int id);

        string UpsertTransduscerType();

        /// <summary>
        /// This and GetContCycleData take a meter point id and a GraphNode but no graphDataLimit,
        /// unlike the graph members above.
        /// </summary>
        string GetContWaveData(int meterPointId, GraphNode leafNode);

        string GetContCycleData(int meterPointId, GraphNode leafNode);

    }
}
