using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Data;
using System.Linq;
using System.Text;
using MeterDbAccess;
using Newtonsoft.Json;
using Osprey.Common.Data;
using Osprey.Common.DataContracts;
using Osprey.Common.DataContracts.Extensions;
using Osprey.Common.Interfaces.DataAccess;
using Osprey.Common.Interfaces.Providers;
using Osprey.Common.Interfaces.Services;

namespace Osprey.Common.DataAccess
{
    /// <summary>
    /// The metering configurations in METERING_CONFIG: the whole MeteringConfigExt is kept as JSON in
    /// METERING_CONFIG_JSON (as MeterPointsDal.GetScalefactors reads it), beside the key, the meter point
    /// and the ratios. The trend filters travel to the meter as the Lua text TrendFilterString
    /// (MeterConfigSerializer); the client edits them as graph nodes (the *TrendFilters lists), which
    /// are matched to the trend record's fields through the trend tables' field mappers.
    /// </summary>
    [Export(typeof(IMeteringConfigDal))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public class MeteringConfigDal : DalBase<IOspreySqlProvider>, IMeteringConfigDal
    {
        /// <summary>Trend periods (ms) of the ten-minute and three-second trends, as TrendFilter.TrendPeriod holds them.</summary>
        private const int TenMinutePeriod = 600000;
        private const int ThreeSecondPeriod = 3000;
        /// <summary>A block is 10 cycles at 50 Hz (12 at 60 Hz): 200 ms; 15 blocks make the three-second trend.</summary>
        private const int BlockPeriod = 200;
        private const string TrendTable = "MDATA_10M";

        [Import(typeof(IOspreySqlProvider))]
        public override IOspreySqlProvider SqlProvider { get; set; }

        [Import(typeof(IMeterMonitorsDal))]
        public IMeterMonitorsDal MeterMonitorsDal { get; set; }

        [Import(typeof(IMeteringTemplateDal))]
        public IMeteringTemplateDal MeteringTemplateDal { get; set; }

        [Import(typeof(IVectoDal))]
        public IVectoDal VectoDal { get; set; }

        [Import(typeof(IMonitorsDal))]
        public IMonitorsDal MonitorsDal { get; set; }

        [Import(typeof(IBlobDecoderDal))]
        public IBlobDecoderDal BlobDecoderDal { get; set; }

        public MeteringConfigExt GetMeteringConfigForMeterPoint(int meterPointId)
        {
            return ExecuteReaderSingle(SqlProvider.GetMeteringConfigForMeterPoint(), meterPointId, ToMeterPointParams, ToMeteringConfig);
        }

        public int GetMeterId(int meterPointId)
        {
            return ExecuteScalar<int, int>(SqlProvider.GetMeterIdByMeterPointId(), meterPointId, ToMeterPointParams);
        }

        public bool MeterIdExists(int meterPointId)
        {
            return ExecuteScalar<int, int>(SqlProvider.MeterIdExists(), meterPointId, ToMeterPointParams) > 0;
        }

        public bool MeterConfigExists(int meterId)
        {
            return ExecuteScalar<int, int>(SqlProvider.MeterConfigExists(), meterId,
                id => new[] { DbParameterMapping.Create("METER_ID", DbType.Int32, id) }) > 0;
        }

        public int InsertMeteringConfig(MeteringConfigExt meteringConfig)
        {
            using (var connection = CreateConnection())
            {
                connection.Open();
                using (var transaction = connection.BeginTransaction())
                {
                    var id = InsertMeteringConfig(meteringConfig, connection, transaction);
                    transaction.Commit();
                    return id;
                }
            }
        }

        public int InsertMeteringConfig(MeteringConfigExt meteringConfig, IDbConnection connection, IDbTransaction transaction)
        {
            return ExecuteScalar<MeteringConfigExt, int>(SqlProvider.InsertMeteringConfig(), meteringConfig, ToInsertParams, connection, transaction);
        }

        /// <summary>
        /// Stores a template's configuration: the configuration, its meter monitors and the template
        /// row that points at it, in one transaction.
        /// </summary>
        public void InsertMeteringConfig(MeteringConfigExt meteringConfig, List<MeterMonitor> meterMonitors, MeteringTemplates meteringTemplate)
        {
            using (var connection = CreateConnection())
            {
                connection.Open();
                using (var transaction = connection.BeginTransaction())
                {
                    meteringConfig.MeteringConfigID = InsertMeteringConfig(meteringConfig, connection, transaction);
                    foreach (var meterMonitor in meterMonitors ?? new List<MeterMonitor>())
                    {
                        meterMonitor.MeteringConfigId = meteringConfig.MeteringConfigID;
                        meterMonitor.MeterMonitorId = MeterMonitorsDal.InsertMeterMonitor(meterMonitor, connection, transaction);
                    }

                    if (meteringTemplate != null)
                    {
                        meteringTemplate.MeteringConfigID = meteringConfig.MeteringConfigID;
                        MeteringTemplateDal.SaveToTemplate(meteringTemplate, connection, transaction);
                    }

                    transaction.Commit();
                }
            }
        }

        /// <summary>
        /// A Vecto/ProVo configuration lives in METERING_CONFIG_VECTO under the id of a METERING_CONFIG
        /// row: that row is composed from the Vecto configuration's key, meter point and declared
        /// voltage, then the Vecto configuration and the template row are stored under its id.
        /// </summary>
        public void InsertMeteringConfig(VectoConfiguration config, MeteringTemplates meteringTemplate)
        {
            var meteringConfig = new MeteringConfigExt
            {
                InstrumentConfigKey = config.InstrumentConfigKey,
                MeterPointID = config.MeterPointId,
                DeclaredVoltage = (float)config.DeclaredVoltage
            };

            using (var connection = CreateConnection())
            {
                connection.Open();
                using (var transaction = connection.BeginTransaction())
                {
                    config.MeteringConfigId = InsertMeteringConfig(meteringConfig, connection, transaction);
                    VectoDal.InsertVectoConfig(config, connection, transaction);
                    if (meteringTemplate != null)
                    {
                        meteringTemplate.MeteringConfigID = config.MeteringConfigId;
                        MeteringTemplateDal.SaveToTemplate(meteringTemplate, connection, transaction);
                    }

                    transaction.Commit();
                }
            }
        }

        /// <summary>
        /// Turns the trend filter selections (graph nodes per trend) into the TrendFilters the meter
        /// reads, and their Lua text TrendFilterString. Filters that came from the meter as text and
        /// were never turned into graph nodes are read first, so they survive the round trip. Legacy
        /// instruments (Vecto, ProVo) take no metering configuration file.
        /// </summary>
        public void PrepareMeteringConfigForUpload(MeterTypeEnum meterType, MeteringConfigExt meteringConfig, float meterGatewayVersion)
        {
            if (MetersDal.IsLegacy(meterType))
                return;

            InitializeTrendFilters(meteringConfig);

            var filters = new List<TrendFilter>();
            AddTrendFilter(filters, TenMinutePeriod, meteringConfig.TenMinuteTrendFilters);
            AddTrendFilter(filters, ThreeSecondPeriod, meteringConfig.ThreeSecondTrendFilters);
            if (meteringConfig.VarBlocksPerPeriod.HasValue)
                AddTrendFilter(filters, meteringConfig.VarBlocksPerPeriod.Value * BlockPeriod, meteringConfig.VariableBlockTrendFilters);
            if (meteringConfig.VarTimeTrendInterVal.HasValue)
                AddTrendFilter(filters, meteringConfig.VarTimeTrendInterVal.Value * 60000, meteringConfig.VariableTimeTrendFilters);

            meteringConfig.TrendFilters = filters.Count > 0 ? filters.ToArray() : null;
            meteringConfig.TrendFilterString = LuaSerializers.MeterConfigSerializer.SerializeTrendFilters(meteringConfig.TrendFilters);
        }

        public MeteringConfigExt GetMeteringConfig(int meteringConfigId)
        {
            return ExecuteReaderSingle(SqlProvider.GetMeteringConfigTemplate(), meteringConfigId,
                id => new[] { DbParameterMapping.Create("METERING_CONFIG_ID", DbType.Int32, id) }, ToMeteringConfig);
        }

        public int? GetMeteringTemplateIDByName(IDbConnection conn, IDbTransaction transaction, string meterPointName, int serviceProviderId)
        {
            return ExecuteScalar<string, int?>(SqlProvider.GetMeteringTemplateIDByName(), meterPointName,
                name => new[] { DbParameterMapping.Create("TEMPLATE_NAME", DbType.String, name) }, conn, transaction);
        }

        public List<CurrentSensorType> ListCurrentSensorTypes()
        {
            return ExecuteReader(SqlProvider.ListCurrentSensorTypes(), reader => new CurrentSensorType
            {
                Id = reader.GetField<int>("CURRENT_SENSOR_TYPE_ID"),
                Name = reader.GetField<string>("CURRENT_SENSOR_TYPE_NAME"),
                MeasurementUnit = reader.GetField<string>("CURRENT_SENSOR_TYPE_UNIT")
            });
        }

        public List<MeteringConfigExt> ListMeteringConfigsForMeterPoint(int meterPointId)
        {
            return ExecuteReader(SqlProvider.ListMeteringConfigForMeterPoint(meterPointId), ToMeteringConfig);
        }

        public List<MeteringConfigExt> ListMeteringConfigForIds(int[] meteringConfigIds)
        {
            return ExecuteReader(SqlProvider.ListMeteringConfigForIds(meteringConfigIds), ToMeteringConfig);
        }

        /// <summary>
        /// The graph nodes (GRAPH_NODES) of the trend record's fields, under the groups they belong
        /// to, below a root node; groups without such a field are left out.
        /// </summary>
        public GraphNode GetTrendFilterGraph()
        {
            var root = new GraphNode { Name = "Root", ShortName = "Root", LongName = "Root" };
            var nodes = ReadGraphNodes();
            var lookup = new Dictionary<string, GraphNode>();
            nodes.ForEach(n => lookup[n.Name] = n);

            var kept = new HashSet<GraphNode>();
            foreach (var leaf in nodes.Where(n => n.SqlTableName == TrendTable))
            {
                for (var node = leaf; node != null && kept.Add(node); )
                    node = node.ParentName != null && lookup.TryGetValue(node.ParentName, out var parent) ? parent : null;
            }

            foreach (var node in nodes.Where(kept.Contains))
            {
                node.Parent = node.ParentName != null && lookup.TryGetValue(node.ParentName, out var parent) ? parent : root;
                node.Parent.Children.Add(node);
            }

            return root;
        }

        /// <summary>
        /// A configuration whose trend filters exist only as the meter's Lua text gets its filters
        /// and the graph nodes of their fields (matched through the trend table's field mapper; without
        /// a mapper the fields are named like the columns). A configuration whose filter lists are
        /// already set, or that has no filters, is left as it is.
        /// </summary>
        public void InitializeTrendFilters(MeteringConfigExt meteringConfig)
        {
            if (meteringConfig == null || string.IsNullOrWhiteSpace(meteringConfig.TrendFilterString))
                return;
            if (meteringConfig.TenMinuteTrendFilters != null || meteringConfig.ThreeSecondTrendFilters != null ||
                meteringConfig.VariableBlockTrendFilters != null || meteringConfig.VariableTimeTrendFilters != null)
                return;

            var filters = meteringConfig.TrendFilters ?? LuaSerializers.MeterConfigSerializer.DeserializeTrendFilters(meteringConfig.TrendFilterString);
            meteringConfig.TrendFilters = filters;
            if (filters == null)
                return;

            var nodes = ReadGraphNodes();
            foreach (var filter in filters)
            {
                var mapper = BlobDecoderDal.GetFieldMapper(MapperFor(filter.TrendPeriod));
                var columns = new HashSet<string>((filter.IncludedFields ?? new string[0])
                    .Select(f => mapper != null && mapper.TryGetValue(f, out var column) ? column : f));
                meteringConfig.AddTrendFilterNodes(filter.TrendPeriod, nodes.Where(n => Columns(n).Any(columns.Contains)).ToList());
            }
        }

        public string GetMeterConfigSerialized(int meteringConfigId)
        {
            return ExecuteScalar<string>(SqlProvider.GetMeterConfigSerialized(meteringConfigId));
        }

        #region Helpers

        private void AddTrendFilter(List<TrendFilter> filters, int trendPeriod, List<GraphNode> nodes)
        {
            if (nodes == null || nodes.Count == 0)
                return;

            var mapper = BlobDecoderDal.GetFieldMapper(MapperFor(trendPeriod));
            var fields = nodes.SelectMany(Columns)
                .Select(c => mapper == null ? c : mapper.ReverseLookup(c))
                .Where(f => f != null)
                .Distinct()
                .ToArray();
            if (fields.Length > 0)
                filters.Add(new TrendFilter { TrendPeriod = trendPeriod, IncludedFields = fields });
        }

        /// <summary>
        /// The trend table whose field mapper names a trend's fields: the period is read as
        /// MeteringConfigExt.AddTrendFilterNodes reads it.
        /// </summary>
        private static FieldMapperTypes MapperFor(int trendPeriod)
        {
            switch (trendPeriod)
            {
                case ThreeSecondPeriod:
                    return FieldMapperTypes.MDATA_3S;
                case TenMinutePeriod:
                    return FieldMapperTypes.MDATA_10M;
                default:
                    return FieldMapperTypes.MDATA_VAR;
            }
        }

        private static IEnumerable<string> Columns(GraphNode node)
        {
            return (node.SqlColumnName ?? string.Empty).Split(',').Select(c => c.Trim()).Where(c => c.Length > 0);
        }

        /// <summary>
        /// The graph nodes of GRAPH_NODES, unlinked (the trend filter lists keep them without parents).
        /// </summary>
        private List<GraphNode> ReadGraphNodes()
        {
            var parameterTypes = MonitorsDal.ListMonitorParameterTypes().ToDictionary(t => t.Id);
            return ExecuteReader(SqlProvider.GetAllGraphNodes(), reader =>
            {
                var node = new GraphNode
                {
                    Name = reader.GetField<string>("NAME"),
                    ShortName = reader.GetField<string>("SHORT_NAME"),
                    LongName = reader.GetField<string>("LONG_NAME"),
                    ParentName = reader.GetField<string>("PARENT"),
                    SqlColumnName = reader.GetField<string>("SQL_COLUMN"),
                    SqlTableName = reader.GetField<string>("SQL_TABLE"),
                    ChannelNumber = reader.GetField<int?>("CHANNEL_NUMBER"),
                    IsDefaultSelection = reader.ParseBool("IS_DEFAULT"),
                    IsHarmonic = reader.ParseBool("IS_HARMONIC"),
                    IsFreqBand = reader.ParseBool("IS_FREQ_BAND"),
                    IsSpectrum = reader.ParseBool("IS_SPECTRUM"),
                    IsPhasor = reader.ParseBool("IS_PHASOR"),
                    IsTenMinPeriodOnly = reader.ParseBool("IS_TEN_MIN_PERIOD_ONLY")
                };
                var dataStructure = reader.GetField<int?>("MONITOR_DATA_STRUCTURE_ID");
                if (dataStructure.HasValue)
                    node.DataSource = (MonitorDataStructureType)dataStructure.Value;
                var parameterType = reader.GetField<int?>("MONITOR_PARAMETER_TYPE_ID");
                if (parameterType.HasValue && parameterTypes.TryGetValue(parameterType.Value, out var type))
                    node.ParameterType = type;
                return node;
            });
        }

        private static IEnumerable<DbParameterMapping> ToMeterPointParams(int meterPointId)
        {
            return new[] { DbParameterMapping.Create("METER_POINT_ID", DbType.Int32, meterPointId) };
        }

        private static IEnumerable<DbParameterMapping> ToInsertParams(MeteringConfigExt config)
        {
            object Ratio(float[] ratios, int i) => ratios != null && ratios.Length > i ? (object)(double)ratios[i] : null;
            return new[]
            {
                DbParameterMapping.Create("INSTRUMENT_CONFIG_KEY", DbType.String, config.InstrumentConfigKey),
                DbParameterMapping.Create("METER_POINT_ID", DbType.Int32, config.MeterPointID),
                DbParameterMapping.Create("DECLARED_VOLTAGE", DbType.Double, (double)config.DeclaredVoltage),
                DbParameterMapping.Create("METERING_CONFIG_JSON", DbType.String, JsonConvert.SerializeObject(config)),
                DbParameterMapping.Create("VT_RATIO_1", DbType.Double, Ratio(config.VtRatios, 0)),
                DbParameterMapping.Create("VT_RATIO_2", DbType.Double, Ratio(config.VtRatios, 1)),
                DbParameterMapping.Create("VT_RATIO_3", DbType.Double, Ratio(config.VtRatios, 2)),
                DbParameterMapping.Create("VT_RATIO_4", DbType.Double, Ratio(config.VtRatios, 3)),
                DbParameterMapping.Create("CT_RATIO_1", DbType.Double, Ratio(config.CtRatios, 0)),
                DbParameterMapping.Create("CT_RATIO_2", DbType.Double, Ratio(config.CtRatios, 1)),
                DbParameterMapping.Create("CT_RATIO_3", DbType.Double, Ratio(config.CtRatios, 2)),
                DbParameterMapping.Create("CT_RATIO_4", DbType.Double, Ratio(config.CtRatios, 3))
            };
        }

        /// <summary>
        /// The stored JSON, with the row's own id, key and meter point (the JSON was written before
        /// the id existed). A row without JSON gives the bare row.
        /// </summary>
        private static MeteringConfigExt ToMeteringConfig(IDataReader reader)
        {
            var ordinal = reader.GetOrdinal("METERING_CONFIG_JSON");
            var value = reader.IsDBNull(ordinal) ? null : reader.GetValue(ordinal);
            var json = value as string ?? (value is byte[] bytes ? Encoding.UTF8.GetString(bytes) : null);
            var config = json != null ? JsonConvert.DeserializeObject<MeteringConfigExt>(json) : new MeteringConfigExt();
            config.MeteringConfigID = reader.GetField<int>("METERING_CONFIG_ID");
            config.InstrumentConfigKey = reader.GetField<string>("INSTRUMENT_CONFIG_KEY");
            config.MeterPointID = reader.GetField<int?>("METER_POINT_ID");
            return config;
        }

        #endregion
    }
}
