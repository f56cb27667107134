using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Data;
using System.Globalization;
using System.Linq;
using Osprey.Common.DataAccess;
using Osprey.Common.DataContracts;
using Osprey.Common.Interfaces.Providers;
using DbTypes = Osprey.Common.Interfaces.Providers.DbTypes;
using Constants = Osprey.Common.DataAccess.Constants;

namespace Osprey.Light.Providers
{
    /// <summary>
    /// SQL text of the Osprey Light server database on Firebird 3 (schema: Osprey.Common.DataAccess/db/OspreyLightDb.sql).
    /// Values reach the statements as parameters named with ParameterPrefix; the members whose
    /// signature carries ids, names or dates write those into the text, as the interface describes.
    /// </summary>
    [Export(typeof(IOspreySqlProvider))]
    [PartCreationPolicy(CreationPolicy.Shared)]
    public class FbOspreySqlProvider : IOspreySqlProvider
    {
        private const string MeterPointColumns =
            "mp.METER_POINT_ID, mp.METER_POINT_NAME, mp.METER_POINT_DESCRIPTION, mp.TOPOLOGY_ID, mp.SUPPLY_FREQUENCY, mp.VOLTAGE_LEVEL, " +
            "mp.TRANSPORT_PARAMETER, mp.METER_ID, mp.HARMONIC_MASK, mp.INTERHARMONIC_MASK, mp.SERVICE_PROVIDER_ID, " +
            "mp.ELVOLIO_EXPORT_ENABLED, mp.ELVOLIO_EXPORT_HWM_10M, mp.ELVOLIO_EXPORT_HWM_EVENTS, m.METER_SERIAL_NUMBER " +
            "FROM METER_POINTS mp LEFT JOIN METERS m ON m.METER_ID = mp.METER_ID";

        private const string MonitorColumns =
            "mo.MONITOR_ID, mo.MONITOR_NAME, mo.MONITOR_DESCRIPTION, mo.PHASE, mo.MONITOR_TYPE_ID, mo.PQ_PARAMETER_DESCRIPTION, " +
            "mo.MONITOR_TRANSFER_TYPE_ID, mo.TRANSFER_ARGUMENTS, mo.IS_MOVING_THRESHOLD, mo.NEXT_TRIGGER_HOLD_OFF, mo.CONT_THRESHOLD_UPDATE, " +
            "mo.IS_FRACTIONAL_THRESHOLDS, mo.TRANSFER_SETTLE_TIME, mo.IEC, mo.MONITOR_GROUP_ID, pq.MONITOR_PARAMETER_TYPE_ID, " +
            "pq.MONITOR_DATA_STRUCTURE_ID, pq.MONITOR_DATA_TYPE_ID, pq.MONITOR_PARAMETER_OFFSET, pq.PQ_PARAMETER_CHANNEL " +
            "FROM MONITORS mo LEFT JOIN PQ_PARAMETERS pq ON pq.PQ_PARAMETER_DESCRIPTION = mo.PQ_PARAMETER_DESCRIPTION";

        private const string MeteringConfigColumns =
            "mc.METERING_CONFIG_ID, mc.INSTRUMENT_CONFIG_KEY, mc.METER_POINT_ID, mc.DECLARED_VOLTAGE, mc.METERING_CONFIG_JSON, " +
            "mc.VT_RATIO_1, mc.VT_RATIO_2, mc.VT_RATIO_3, mc.VT_RATIO_4, mc.CT_RATIO_1, mc.CT_RATIO_2, mc.CT_RATIO_3, mc.CT_RATIO_4 " +
            "FROM METERING_CONFIG mc";

        private const string MeteringTemplateColumns =
            "t.TEMPLATE_ID, t.METERING_CONFIG_ID, t.TEMPLATE_NAME, t.TEMPLATE_DESCRIPTION, t.TEMPLATE_TYPE_ID, tt.TEMPLATE_TYPE_NAME " +
            "FROM METERING_TEMPLATES t LEFT JOIN METERING_TEMPLATE_TYPES tt ON tt.TEMPLATE_TYPE_ID = t.TEMPLATE_TYPE_ID";

        private static readonly string[] _dataTableNames =
        {
            "MDATA_10M", "MDATA_10SF", "MDATA_3S", "MDATA_VAR", "MDATA_BLOCKS", "MDATA_CYCLE", "MDATA_EVENTS",
            "MDATA_HARM_10M", "MDATA_HARM_3S", "MDATA_HARM_VAR", "MDATA_HARM_BLOCKS",
            "MDATA_FREQBANDS_10M", "MDATA_FREQBANDS_3S", "MDATA_FREQBANDS_VAR",
            "MDATA_SP", "MDATA_OP_L", "MDATA_OP_M", "MDATA_OP_H", "MDATA_WAVES", "MDATA_CONT_WAVES", "MDATA_HYPER_WAVES",
            "MDATA_BILLING", "MDATA_TREND_STATS"
        };

        private static readonly string[] _meterPointMetaDataTableNames =
        {
            "SPARK_LINE_CACHE", "TREND_DATE_RANGE_CACHE", "SEGMENTS", "INSTRUMENT_CONFIGURATIONS", "METER_POINTS"
        };

        private static readonly string[] _exportMetaTableNames =
        {
            "METERS", "METER_POINTS", "INSTRUMENT_CONFIGURATIONS", "METERING_CONFIG", "METERING_CONFIG_VECTO",
            "METERING_CONFIG_VECTO_META", "METER_MONITORS", "SEGMENTS", "BLOB_DECODERS", "BLOB_DECODER_SETS",
            "BLOB_DECODER_SET_MEMBERS", "METER_PACKAGES"
        };

        #region ISqlProvider

        public string ParameterPrefix => "@";

        public string DbName => Constants.OspreyLightDbName;

        public DbTypes DbType => DbTypes.Firebird;

        #endregion

        public string[] DataTableNames => _dataTableNames;

        public string[] MeterPointMetaDataTableNames => _meterPointMetaDataTableNames;

        public string[] ExportMetaTableNames => _exportMetaTableNames;

        #region Helpers

        /// <summary>
        /// Hard-codes the same "@" that ParameterPrefix returns, so the two must change together.
        /// </summary>
        private static string P(string name) => "@" + name;

        /// <summary>
        /// Doubles embedded single quotes and wraps the value, so "it's" becomes 'it''s'. A null
        /// becomes the bare keyword NULL, without quotes.
        /// </summary>
        private static string Quote(string value) => value == null ? "NULL" : "'" + value.Replace("'", "''") + "'";

        /// <summary>
        /// A null or empty sequence becomes "NULL", so the statement reads IN (NULL). That matches
        /// no row and avoids an empty IN (), which does not parse. For example, 3, 7 becomes "3,
        /// 7".
        /// </summary>
        private static string IdList(IEnumerable<int> ids)
        {
            var list = ids?.ToList() ?? new List<int>();
            return list.Count == 0 ? "NULL" : string.Join(", ", list);
        }

        /// <summary>
        /// Invariant culture keeps the decimal point a '.', so 2.5 is written as 2.5 and not 2,5,
        /// whatever the thread culture is.
        /// </summary>
        private static string Num(decimal value) => value.ToString(CultureInfo.InvariantCulture);

        /// <summary>
        /// Invariant culture with four fractional digits, which is the finest step a Firebird
        /// TIMESTAMP holds. Finer ticks are cut off by the format.
        /// </summary>
        private static string Literal(DateTime value) => "'" + value.ToString("yyyy-MM-dd HH:mm:ss.ffff", CultureInfo.InvariantCulture) + "'";

        /// <summary>
        /// The measurement table of a graph node for the trend period asked for: 3-second and
        /// variable trends live in the _3S and _VAR twins of the ten-minute tables.
        /// </summary>
        private static string TrendTable(string tableName, TrendPeriod trendPeriod)
        {
            // Works by replacing the "_10M" substring, so a table name without "_10M" is returned
            // unchanged for every period. For example, MDATA_HARM_10M with Three_Second becomes
            // MDATA_HARM_3S.
            switch (trendPeriod)
            {
                case TrendPeriod.Three_Second:
                    return tableName.Replace("_10M", "_3S");
                case TrendPeriod.Variable:
                    return tableName.Replace("_10M", "_VAR");
                // Ten-second trends use the _10SF twin, for example MDATA_10M becomes MDATA_10SF.
                case TrendPeriod.Ten_Second:
                    return tableName.Replace("_10M", "_10SF");
                default:
                    return tableName;
            }
        }

        /// <summary>
        /// TREND_PERIOD is only filtered on for tables whose name ends in _VAR or _BLOCKS. Other
        /// tables get no TREND_PERIOD condition.
        /// </summary>
        private static bool HasTrendPeriod(string table) => table.EndsWith("_VAR") || table.EndsWith("_BLOCKS");

        #endregion

        #region Stored procedures

        /// <summary>
        /// The returned object is handed back to GetQueryProcedureDataReader, which does not use
        /// it, so null is enough.
        /// </summary>
        public object PrepareQueryProcedureCommand(IDbCommand cmd)
        {
            cmd.CommandType = CommandType.StoredProcedure;
            return null;
        }

        public IDataReader GetQueryProcedureDataReader(IDbCommand cmd, object obj)
        {
            // Firebird returns the rows of a selectable procedure to ExecuteReader on a
            // StoredProcedure command (SELECT * FROM procedure).
            return cmd.ExecuteReader();
        }

        /// <summary>
        /// Firebird commands need no extra provider setup here.
        /// </summary>
        public void PrepDbCommand(IDbCommand command)
        {
        }

        #endregion

        #region Meter points

        public string SelectMeterPoints() => "SELECT " + MeterPointColumns + " ORDER BY mp.METER_POINT_NAME";

        public string SelectMeterPointTopologies() => "SELECT TOPOLOGY_ID, TOPOLOGY_NAME FROM METER_POINT_TOPOLOGIES_V ORDER BY TOPOLOGY_ID";

        /// <summary>
        /// Moves every row of meterPointId1 in the given table over to meterPointId2.
        /// </summary>
        public string MergeMeterPointData(int meterPointId1, int meterPointId2, string tableName) =>
            $"UPDATE {tableName} SET METER_POINT_ID = {meterPointId2} WHERE METER_POINT_ID = {meterPointId1}";

        public string UpdateMeterPoint() =>
            "UPDATE METER_POINTS SET METER_POINT_NAME = @METER_POINT_NAME, METER_POINT_DESCRIPTION = @METER_POINT_DESCRIPTION, " +
            "SUPPLY_FREQUENCY = @SUPPLY_FREQUENCY, TOPOLOGY_ID = @TOPOLOGY_ID, VOLTAGE_LEVEL = @VOLTAGE_LEVEL, METER_ID = @METER_ID, " +
            "HARMONIC_MASK = @HARMONIC_MASK, INTERHARMONIC_MASK = @INTERHARMONIC_MASK WHERE METER_POINT_ID = @METER_POINT_ID";

        /// <summary>
        /// A null id writes NULL, which detaches the meter from the meter point with that name.
        /// </summary>
        public string UpdateMeterPointMeterId(int? Id) =>
            $"UPDATE METER_POINTS SET METER_ID = {(Id.HasValue ? Id.Value.ToString() : "NULL")} WHERE METER_POINT_NAME = @METER_POINT_NAME";

        public string UpdateMeterPointHarmonicMasks() =>
            "UPDATE METER_POINTS SET HARMONIC_MASK = @HARMONIC_MASK, INTERHARMONIC_MASK = @INTERHARMONIC_MASK WHERE METER_POINT_ID = @METER_POINT_ID";

        public string ListMeterPointHarmonicMasks(IEnumerable<int> meterPointIds) =>
            $"SELECT METER_POINT_ID, HARMONIC_MASK, INTERHARMONIC_MASK FROM METER_POINTS WHERE METER_POINT_ID IN ({IdList(meterPointIds)})";

        /// <summary>
        /// New meter points start with export off ('F') and both export high-water marks at 0, so a
        /// first export reads from ROW_ID &gt; 0.
        /// </summary>
        public string CreateMeterPoint() =>
            "INSERT INTO METER_POINTS (METER_POINT_NAME, METER_POINT_DESCRIPTION, SUPPLY_FREQUENCY, TOPOLOGY_ID, VOLTAGE_LEVEL, METER_ID, " +
            "HARMONIC_MASK, INTERHARMONIC_MASK, SERVICE_PROVIDER_ID, ELVOLIO_EXPORT_ENABLED, ELVOLIO_EXPORT_HWM_10M, ELVOLIO_EXPORT_HWM_EVENTS) " +
            "VALUES (@METER_POINT_NAME, @METER_POINT_DESCRIPTION, @SUPPLY_FREQUENCY, @TOPOLOGY_ID, @VOLTAGE_LEVEL, @METER_ID, " +
            "@HARMONIC_MASK, @INTERHARMONIC_MASK, @SERVICE_PROVIDER_ID, 'F', 0, 0)";

        public string GetNumberOfMeterPointsWithName() =>
            "SELECT COUNT(*) FROM METER_POINTS WHERE METER_POINT_NAME = @METER_POINT_NAME AND SERVICE_PROVIDER_ID = @SERVICE_PROVIDER_ID";

        public string DeleteMeterPoint() => "DELETE FROM METER_POINTS WHERE METER_POINT_ID = @METER_POINT_ID";

        public string GetMeterPoint(int meterPointId) => "SELECT " + MeterPointColumns + $" WHERE mp.METER_POINT_ID = {meterPointId}";

        public string GetConnectedMeterPointByName() =>
            "SELECT " + MeterPointColumns + " WHERE mp.METER_POINT_NAME = @METER_POINT_NAME AND mp.SERVICE_PROVIDER_ID = @SERVICE_PROVIDER_ID AND mp.METER_ID IS NOT NULL";

        public string GetMeterPointByName() =>
            "SELECT " + MeterPointColumns + " WHERE mp.METER_POINT_NAME = @METER_POINT_NAME AND mp.SERVICE_PROVIDER_ID = @SERVICE_PROVIDER_ID";

        public string GetMeterMeterPoints() => "SELECT " + MeterPointColumns + " WHERE mp.METER_ID = @METER_ID ORDER BY mp.METER_POINT_NAME";

        public string GetMeterPointIDByName() =>
            "SELECT METER_POINT_ID FROM METER_POINTS WHERE METER_POINT_NAME = @METER_POINT_NAME AND SERVICE_PROVIDER_ID = @SERVICE_PROVIDER_ID";

        /// <summary>
        /// Same count query as GetNumberOfMeterPointsWithName; a result above 0 means the name is
        /// already used for that service provider.
        /// </summary>
        public string CheckMeterPointExistsByName() => GetNumberOfMeterPointsWithName();

        public string GetMeterIdByMeterPointName() =>
            "SELECT METER_ID FROM METER_POINTS WHERE METER_POINT_NAME = @METER_POINT_NAME AND SERVICE_PROVIDER_ID = @SERVICE_PROVIDER_ID";

        public string RelocateMeterPoint(int meterPointId, int meterId) =>
            $"UPDATE METER_POINTS SET METER_ID = {meterId} WHERE METER_POINT_ID = {meterPointId}";

        /// <summary>
        /// An empty array gives IN (NULL) and so returns no rows. Each name is passed through
        /// Quote. The array must not be null, because its Length is read.
        /// </summary>
        public string SelectMeterpointNames(string[] meterpointNames) =>
            $"SELECT METER_POINT_NAME FROM METER_POINTS WHERE METER_POINT_NAME IN ({(meterpointNames.Length == 0 ? "NULL" : string.Join(", ", meterpointNames.Select(Quote)))})";

        public string UpdateMeterPointElvolioExportEnabled() =>
            "UPDATE METER_POINTS SET ELVOLIO_EXPORT_ENABLED = @ELVOLIO_EXPORT_ENABLED WHERE METER_POINT_ID = @METER_POINT_ID";

        public string UpdateMeterPointElvolioHwms() =>
            "UPDATE METER_POINTS SET ELVOLIO_EXPORT_HWM_10M = @ELVOLIO_EXPORT_HWM_10M, ELVOLIO_EXPORT_HWM_EVENTS = @ELVOLIO_EXPORT_HWM_EVENTS WHERE METER_POINT_ID = @METER_POINT_ID";

        #endregion

        #region Segments and meter point data

        public string SelectMeterPointDataSegments(int meterPointId) =>
            "SELECT s.SEG_ID, s.INSERT_TIME_UTC, s.METER_SERIAL_NUMBER, mc.METERING_CONFIG_ID FROM SEGMENTS s " +
            "JOIN METERING_CONFIG mc ON mc.INSTRUMENT_CONFIG_KEY = s.INSTRUMENT_CONFIG_KEY AND mc.METER_POINT_ID = s.METER_POINT_ID " +
            $"WHERE s.METER_POINT_ID = {meterPointId} ORDER BY s.INSERT_TIME_UTC";

        public string SelectMeterPointFirstDataSegment() =>
            "SELECT FIRST 1 s.SEG_ID, s.INSERT_TIME_UTC, s.METER_SERIAL_NUMBER, mc.METERING_CONFIG_ID FROM SEGMENTS s " +
            "JOIN METERING_CONFIG mc ON mc.INSTRUMENT_CONFIG_KEY = s.INSTRUMENT_CONFIG_KEY AND mc.METER_POINT_ID = s.METER_POINT_ID " +
            "WHERE s.METER_POINT_ID = @METER_POINT_ID ORDER BY s.INSERT_TIME_UTC";

        public string DeleteMeterPointData(string tableName, int meterPointID) => $"DELETE FROM {tableName} WHERE METER_POINT_ID = {meterPointID}";

        /// <summary>
        /// With a null meterPointID, the date-range delete applies to every meter point in the
        /// table.
        /// </summary>
        public string DeleteMeterPointDataByDate(string tableName, int? meterPointID) =>
            $"DELETE FROM {tableName} WHERE MEASUREMENT_DATE_UTC >= @BEGIN_DATE AND MEASUREMENT_DATE_UTC <= @END_DATE" +
            (meterPointID.HasValue ? $" AND METER_POINT_ID = {meterPointID.Value}" : "");

        public string SelectMeterPointData(string tableName, int meterPointID) => $"SELECT * FROM {tableName} WHERE METER_POINT_ID = {meterPointID}";

        public string SelectMeterPointDataByDate(string tableName, int meterPointID) =>
            $"SELECT * FROM {tableName} WHERE METER_POINT_ID = {meterPointID} AND MEASUREMENT_DATE_UTC >= @BEGIN_DATE AND MEASUREMENT_DATE_UTC <= @END_DATE";

        /// <summary>
        /// All four deletes run as one EXECUTE BLOCK statement. Rows that point at METERING_CONFIG
        /// (monitors, then Vecto metadata and Vecto configs) are removed before the METERING_CONFIG
        /// rows themselves. The monitor delete has to come before the config delete, because it
        /// finds its rows through METERING_CONFIG.
        /// </summary>
        public string DeleteMeterPointMeteringConfig(int meterPointID) =>
            "EXECUTE BLOCK AS BEGIN " +
            $"DELETE FROM METER_MONITORS WHERE METERING_CONFIG_ID IN (SELECT METERING_CONFIG_ID FROM METERING_CONFIG WHERE METER_POINT_ID = {meterPointID}); " +
            $"DELETE FROM METERING_CONFIG_VECTO_META WHERE METER_POINT_ID = {meterPointID}; " +
            $"DELETE FROM METERING_CONFIG_VECTO WHERE METER_POINT_ID = {meterPointID}; " +
            $"DELETE FROM METERING_CONFIG WHERE METER_POINT_ID = {meterPointID}; END";

        public string GetSegIDByMeterSegmentID() =>
            "SELECT SEG_ID FROM SEGMENTS WHERE METER_ID = @METER_ID AND METER_SEGMENT_ID = @METER_SEGMENT_ID AND DATASTORE_DB_KEY = @DATASTORE_DB_KEY";

        /// <summary>
        /// The datastore key is bound under the lower-case name "dbKey", not the upper-case style
        /// used elsewhere. Segment ids go through IdList, so an empty array matches nothing.
        /// </summary>
        public string SelectMeterSegmentIds(int meterId, int[] segmentids) =>
            $"SELECT METER_SEGMENT_ID FROM SEGMENTS WHERE METER_ID = {meterId} AND DATASTORE_DB_KEY = @dbKey AND METER_SEGMENT_ID IN ({IdList(segmentids)})";

        /// <summary>
        /// Same rule as for meter point names: an empty array matches nothing, and the keys are
        /// quoted.
        /// </summary>
        public string SelectConfigKeys(string[] configKeys) =>
            $"SELECT INSTRUMENT_CONFIG_KEY FROM INSTRUMENT_CONFIGURATIONS WHERE INSTRUMENT_CONFIG_KEY IN ({(configKeys.Length == 0 ? "NULL" : string.Join(", ", configKeys.Select(Quote)))})";

        public string InsertSegment() =>
            "INSERT INTO SEGMENTS (METER_ID, METER_SEGMENT_ID, INSERT_TIME_UTC, METER_SERIAL_NUMBER, METER_POINT_ID, INSTRUMENT_CONFIG_KEY, BLOB_DECODER_SET_KEY, DATASTORE_DB_KEY) " +
            "VALUES (@METER_ID, @METER_SEGMENT_ID, @INSERT_TIME_UTC, (SELECT METER_SERIAL_NUMBER FROM METERS WHERE METER_ID = @METER_ID), @METER_POINT_ID, @INSTRUMENT_CONFIG_KEY, @BLOB_DECODER_SET_KEY, @DATASTORE_DB_KEY)";

        public string GetVtCtRatios() =>
            "SELECT " + MeteringConfigColumns + " JOIN SEGMENTS s ON s.INSTRUMENT_CONFIG_KEY = mc.INSTRUMENT_CONFIG_KEY AND s.METER_POINT_ID = mc.METER_POINT_ID " +
            "WHERE s.SEG_ID = @SEG_ID AND s.METER_POINT_ID = @METER_POINT_ID";

        #endregion

        #region Metering configurations and templates

        /// <summary>
        /// FIRST 1 with a descending id returns only the row with the highest METERING_CONFIG_ID
        /// for the meter point.
        /// </summary>
        public string GetMeteringConfigForMeterPoint() =>
            "SELECT FIRST 1 " + MeteringConfigColumns + " WHERE mc.METER_POINT_ID = @METER_POINT_ID ORDER BY mc.METERING_CONFIG_ID DESC";

        public string ListMeteringConfigForMeterPoint(int meterPointId) =>
            "SELECT " + MeteringConfigColumns + $" WHERE mc.METER_POINT_ID = {meterPointId} ORDER BY mc.METERING_CONFIG_ID";

        public string ListMeteringConfigForIds(int[] ids) =>
            "SELECT " + MeteringConfigColumns + $" WHERE mc.METERING_CONFIG_ID IN ({IdList(ids)}) ORDER BY mc.METERING_CONFIG_ID";

        public string GetMeteringConfigByMeterPointAndKey() =>
            "SELECT " + MeteringConfigColumns + " WHERE mc.METER_POINT_ID = @METER_POINT_ID AND mc.INSTRUMENT_CONFIG_KEY = @INSTRUMENT_CONFIG_KEY";

        public string GetMeteringConfigByConfigKey() =>
            "SELECT " + MeteringConfigColumns + " WHERE mc.INSTRUMENT_CONFIG_KEY = @INSTRUMENT_CONFIG_KEY";

        public string GetMeteringConfigTemplate() => "SELECT " + MeteringConfigColumns + " WHERE mc.METERING_CONFIG_ID = @METERING_CONFIG_ID";

        /// <summary>
        /// RETURNING yields the new METERING_CONFIG_ID, so the caller reads it back as a result.
        /// </summary>
        public string InsertMeteringConfig() =>
            "INSERT INTO METERING_CONFIG (INSTRUMENT_CONFIG_KEY, METER_POINT_ID, DECLARED_VOLTAGE, METERING_CONFIG_JSON, VT_RATIO_1, VT_RATIO_2, VT_RATIO_3, VT_RATIO_4, " +
            "CT_RATIO_1, CT_RATIO_2, CT_RATIO_3, CT_RATIO_4) VALUES (@INSTRUMENT_CONFIG_KEY, @METER_POINT_ID, @DECLARED_VOLTAGE, @METERING_CONFIG_JSON, " +
            "@VT_RATIO_1, @VT_RATIO_2, @VT_RATIO_3, @VT_RATIO_4, @CT_RATIO_1, @CT_RATIO_2, @CT_RATIO_3, @CT_RATIO_4) RETURNING METERING_CONFIG_ID";

        public string GetMeterConfigSerialized(int meteringConfigId) =>
            $"SELECT ic.CONFIGURATION FROM METERING_CONFIG mc JOIN INSTRUMENT_CONFIGURATIONS ic ON ic.INSTRUMENT_CONFIG_KEY = mc.INSTRUMENT_CONFIG_KEY WHERE mc.METERING_CONFIG_ID = {meteringConfigId}";

        public string GetMeterConfigsSerialized(int meterPointId) =>
            $"SELECT ic.INSTRUMENT_CONFIG_KEY, ic.INSERT_TIME, ic.CONFIGURATION FROM INSTRUMENT_CONFIGURATIONS ic WHERE ic.METER_POINT_ID = {meterPointId} ORDER BY ic.INSERT_TIME";

        public string ListCurrentSensorTypes() =>
            "SELECT CURRENT_SENSOR_TYPE_ID, CURRENT_SENSOR_TYPE_NAME, CURRENT_SENSOR_TYPE_UNIT FROM CURRENT_SENSOR_TYPES ORDER BY CURRENT_SENSOR_TYPE_ID";

        public string SaveToTemplate() =>
            "INSERT INTO METERING_TEMPLATES (METERING_CONFIG_ID, TEMPLATE_NAME, TEMPLATE_DESCRIPTION, TEMPLATE_TYPE_ID) " +
            "VALUES (@METERING_CONFIG_ID, @TEMPLATE_NAME, @TEMPLATE_DESCRIPTION, @TEMPLATE_TYPE_ID)";

        public string GetAllMeteringTemplates() => "SELECT " + MeteringTemplateColumns + " ORDER BY t.TEMPLATE_NAME";

        public string GetMeteringTemplateByName() =>
            "SELECT " + MeteringTemplateColumns + " WHERE t.TEMPLATE_NAME = @TEMPLATE_NAME AND t.TEMPLATE_TYPE_ID = @TEMPLATE_TYPE_ID";

        public string GetMeteringTemplateIDByName() => "SELECT TEMPLATE_ID FROM METERING_TEMPLATES WHERE TEMPLATE_NAME = @TEMPLATE_NAME";

        public string UpdateTemplateName() =>
            "UPDATE METERING_TEMPLATES SET TEMPLATE_NAME = @TEMPLATE_NAME, TEMPLATE_DESCRIPTION = @TEMPLATE_DESCRIPTION WHERE TEMPLATE_ID = @TEMPLATE_ID";

        public string DeleteMeteringTemplate(int configId) => $"DELETE FROM METERING_TEMPLATES WHERE METERING_CONFIG_ID = {configId}";

        public string DeleteMeterMonitors(int configId) => $"DELETE FROM METER_MONITORS WHERE METERING_CONFIG_ID = {configId}";

        public string DeleteTemplateConfig(int configId) => $"DELETE FROM METERING_CONFIG WHERE METERING_CONFIG_ID = {configId}";

        public string DeleteTemplateConfig_Vecto(int configId) => $"DELETE FROM METERING_CONFIG_VECTO WHERE METERING_CONFIG_ID = {configId}";

        public string DeleteTemplateConfig_VectoMetadata(int configId) => $"DELETE FROM METERING_CONFIG_VECTO_META WHERE METERING_CONFIG_ID = {configId}";

        public string InsertInstrumentConfig() =>
            "INSERT INTO INSTRUMENT_CONFIGURATIONS (METER_ID, INSTRUMENT_CONFIG_KEY, METER_POINT_ID, INSERT_TIME, CONFIGURATION) " +
            "VALUES (@METER_ID, @INSTRUMENT_CONFIG_KEY, @METER_POINT_ID, @INSERT_TIME, @CONFIGURATION)";

        public string GetInstrumentConfigCount() => "SELECT COUNT(*) FROM INSTRUMENT_CONFIGURATIONS WHERE INSTRUMENT_CONFIG_KEY = @INSTRUMENT_CONFIG_KEY";

        public string GetInstrumentConfigsForMeterPoint(int meterPointId) =>
            $"SELECT METER_ID, INSTRUMENT_CONFIG_KEY, METER_POINT_ID, INSERT_TIME, CONFIGURATION FROM INSTRUMENT_CONFIGURATIONS WHERE METER_POINT_ID = {meterPointId} ORDER BY INSERT_TIME";

        public string GetInstrumentConfig(int meterId, string instrumentConfigKey) =>
            $"SELECT METER_ID, INSTRUMENT_CONFIG_KEY, METER_POINT_ID, INSERT_TIME, CONFIGURATION FROM INSTRUMENT_CONFIGURATIONS WHERE METER_ID = {meterId} AND INSTRUMENT_CONFIG_KEY = {Quote(instrumentConfigKey)}";

        #endregion

        #region Monitors

        public string ListMonitorParameterTypes() =>
            "SELECT MONITOR_PARAMETER_TYPE_ID, MONITOR_PARAMETER_TYPE_NAME, MONITOR_PARAMETER_TYPE_UNIT, MONITOR_PARAMETER_TYPE_SI, MONITOR_PARAMETER_TYPE_SYMBOL " +
            "FROM MONITOR_PARAMETER_TYPES_V ORDER BY MONITOR_PARAMETER_TYPE_ID";

        public string GetAllMonitors() => "SELECT " + MonitorColumns + " ORDER BY mo.MONITOR_ID";

        public string GetMonitors() =>
            "SELECT " + MonitorColumns + " WHERE mo.MONITOR_ID IN (SELECT MONITOR_ID FROM METER_MONITORS WHERE METERING_CONFIG_ID = @METERING_CONFIG_ID) ORDER BY mo.MONITOR_ID";

        public string GetMonitorGroups() => "SELECT MONITOR_GROUP_ID, MONITOR_GROUP_NAME FROM MONITOR_GROUPS_V ORDER BY MONITOR_GROUP_ID";

        public string GetMeterMonitorGroups() =>
            "SELECT DISTINCT g.MONITOR_GROUP_ID, g.MONITOR_GROUP_NAME FROM MONITOR_GROUPS_V g JOIN MONITORS mo ON mo.MONITOR_GROUP_ID = g.MONITOR_GROUP_ID " +
            "JOIN METER_MONITORS mm ON mm.MONITOR_ID = mo.MONITOR_ID WHERE mm.METERING_CONFIG_ID = @METERING_CONFIG_ID";

        public string GetMonitorsByGroup() => "SELECT " + MonitorColumns + " WHERE mo.MONITOR_GROUP_ID = @MONITOR_GROUP_ID ORDER BY mo.MONITOR_ID";

        public string GetMeterMonitors() =>
            "SELECT mm.METER_MONITOR_ID, mm.MONITOR_ID, mm.METERING_CONFIG_ID, mm.METER_MONITOR_JSON, g.MONITOR_GROUP_NAME FROM METER_MONITORS mm " +
            "LEFT JOIN MONITORS mo ON mo.MONITOR_ID = mm.MONITOR_ID LEFT JOIN MONITOR_GROUPS_V g ON g.MONITOR_GROUP_ID = mo.MONITOR_GROUP_ID " +
            "WHERE mm.METERING_CONFIG_ID = @METERING_CONFIG_ID ORDER BY mm.METER_MONITOR_ID";

        public string ListMeterMonitors(IList<int> ids) =>
            $"SELECT METER_MONITOR_ID, MONITOR_ID, METERING_CONFIG_ID, METER_MONITOR_JSON FROM METER_MONITORS WHERE METER_MONITOR_ID IN ({IdList(ids)})";

        public string GetSelectedMeterMonitor() =>
            "SELECT METER_MONITOR_ID, MONITOR_ID, METERING_CONFIG_ID, METER_MONITOR_JSON FROM METER_MONITORS WHERE METER_MONITOR_ID = @MONITOR_ID";

        public string GetMeterMonitorByIds() =>
            "SELECT METER_MONITOR_ID, MONITOR_ID, METERING_CONFIG_ID, METER_MONITOR_JSON FROM METER_MONITORS WHERE MONITOR_ID = @MONITOR_ID AND METERING_CONFIG_ID = @METERING_CONFIG_ID";

        public string CheckMeterMonitorExists() =>
            "SELECT COUNT(*) FROM METER_MONITORS WHERE MONITOR_ID = @MONITOR_ID AND METERING_CONFIG_ID = @METERING_CONFIG_ID";

        /// <summary>
        /// The id comes from the GEN_METER_MONITORS_ID sequence, and RETURNING hands it back, so
        /// the command has to be run in a way that reads a result.
        /// </summary>
        public string InsertMeterMonitor() =>
            "INSERT INTO METER_MONITORS (METER_MONITOR_ID, MONITOR_ID, METERING_CONFIG_ID, METER_MONITOR_JSON) " +
            "VALUES (NEXT VALUE FOR GEN_METER_MONITORS_ID, @MONITOR_ID, @METERING_CONFIG_ID, @METER_MONITOR_JSON) RETURNING METER_MONITOR_ID";

        public string DeleteMeterMonitor() => "DELETE FROM METER_MONITORS WHERE METER_MONITOR_ID = @METER_MONITOR_ID";

        public string DeleteAllMeterMonitors() => "DELETE FROM METER_MONITORS WHERE METERING_CONFIG_ID = @METERING_CONFIG_ID";

        public string UpdateMeterMonitor() =>
            "UPDATE METER_MONITORS SET MONITOR_ID = @MONITOR_ID, METERING_CONFIG_ID = @METERING_CONFIG_ID, METER_MONITOR_JSON = @METER_MONITOR_JSON " +
            "WHERE METER_MONITOR_ID = @METER_MONITOR_ID";

        /// <summary>
        /// COALESCE turns missing type names and monitor descriptions into empty strings. MIN and
        /// MAX give the first and last timestamp of each event type and monitor pair inside the
        /// inclusive range.
        /// </summary>
        public string GetMonitorActivePeriods(int meterPointId, DateTime dateFrom, DateTime dateTo) =>
            "SELECT e.EVENT_TYPE_ID, e.MONITOR_ID, COALESCE(et.EVENT_TYPE_NAME, ''), COALESCE(mo.MONITOR_DESCRIPTION, ''), " +
            "MIN(e.MEASUREMENT_DATE_UTC), MAX(e.MEASUREMENT_DATE_UTC) FROM MDATA_EVENTS e " +
            "LEFT JOIN PQ_EVENT_TYPES et ON et.EVENT_TYPE_ID = e.EVENT_TYPE_ID LEFT JOIN MONITORS mo ON mo.MONITOR_ID = e.MONITOR_ID " +
            $"WHERE e.METER_POINT_ID = {meterPointId} AND e.MEASUREMENT_DATE_UTC >= {Literal(dateFrom)} AND e.MEASUREMENT_DATE_UTC <= {Literal(dateTo)} " +
            "GROUP BY e.EVENT_TYPE_ID, e.MONITOR_ID, et.EVENT_TYPE_NAME, mo.MONITOR_DESCRIPTION";

        public string GetExceedanceParameters() => "SELECT PARAMETER_ID, PARAMETER_NAME FROM EXCEEDANCE_PARAMETERS ORDER BY PARAMETER_ID";

        #endregion

        #region Meters

        private const string MeterColumns = "SELECT m.* FROM METERS m";

        public string SelectMeters() => MeterColumns + " ORDER BY m.METER_SERIAL_NUMBER";

        public string GetMeter() => MeterColumns + " WHERE m.METER_ID = @METER_ID";

        public string GetMeterPointMeter() => MeterColumns + " JOIN METER_POINTS mp ON mp.METER_ID = m.METER_ID WHERE mp.METER_POINT_ID = @METER_POINT_ID";

        public string GetMeterWithSerialNumber() => MeterColumns + " WHERE m.METER_SERIAL_NUMBER = @METER_SERIAL_NUMBER";

        public string GetMeterIdByMeterPointId() => "SELECT METER_ID FROM METER_POINTS WHERE METER_POINT_ID = @METER_POINT_ID";

        public string GetMeterIdBySerialNumber() => "SELECT METER_ID FROM METERS WHERE METER_SERIAL_NUMBER = @METER_SERIAL_NUMBER";

        /// <summary>
        /// The count is 0 when the meter point has no meter attached or does not exist.
        /// </summary>
        public string MeterIdExists() => "SELECT COUNT(*) FROM METER_POINTS WHERE METER_POINT_ID = @METER_POINT_ID AND METER_ID IS NOT NULL";

        public string MeterConfigExists() =>
            "SELECT COUNT(*) FROM METERING_CONFIG mc JOIN METER_POINTS mp ON mp.METER_POINT_ID = mc.METER_POINT_ID WHERE mp.METER_ID = @METER_ID";

        public string GetMeterPassKey() => "SELECT PASSWORD FROM METERS WHERE METER_SERIAL_NUMBER = @METER_SERIAL_NUMBER";

        public string GetMeterPackageCount() => "SELECT COUNT(*) FROM METER_PACKAGES WHERE METER_ID = @METER_ID AND NAME = @NAME";

        public string InsertMeterPackage() =>
            "INSERT INTO METER_PACKAGES (METER_ID, NAME, VERSION, INSTALL_TIMESTAMP_UTC) VALUES (@METER_ID, @NAME, @VERSION, @INSTALL_TIMESTAMP_UTC)";

        public string UpdateMeterPackage() =>
            "UPDATE METER_PACKAGES SET VERSION = @VERSION, INSTALL_TIMESTAMP_UTC = @INSTALL_TIMESTAMP_UTC WHERE METER_ID = @METER_ID AND NAME = @NAME";

        public string UpdateMeterMeterPointsHighwater(int meterId, int maxID) => $"UPDATE METERS SET METER_POINTS_HIGHWATER = {maxID} WHERE METER_ID = {meterId}";

        public string UpdateMeterConfigurationsHighwater(int meterId, int maxID) => $"UPDATE METERS SET CONFIGURATIONS_HIGHWATER = {maxID} WHERE METER_ID = {meterId}";

        public string UpdateMeterMetaDatabaseId(int meterId) => $"UPDATE METERS SET META_DB_ID = @META_DB_ID WHERE METER_ID = {meterId}";

        /// <summary>
        /// New meters start with AUTO_CONNECT 'F' and VECTO_HWM 0.
        /// </summary>
        public string InsertNewMeter(int serviceProviderId) =>
            "INSERT INTO METERS (METER_SERIAL_NUMBER, PASSWORD, SERVICE_PROVIDER_ID, AUTO_CONNECT, VECTO_HWM) " +
            $"VALUES (@METER_SERIAL_NUMBER, @PASSWORD, {serviceProviderId}, 'F', 0)";

        public string UpdateMeterKey(int meterId, int serviceProviderId) =>
            $"UPDATE METERS SET PASSWORD = @PASSWORD, SERVICE_PROVIDER_ID = {serviceProviderId} WHERE METER_ID = {meterId}";

        public string UpdateMeter() => "UPDATE METERS SET TRANSPORT_PARAMETER = @TRANSPORT_PARAMETER, AUTO_CONNECT = @AUTO_CONNECT WHERE METER_ID = @METER_ID";

        public string UpdateMeterAssetInfo() =>
            "UPDATE METERS SET CALIBRATION_DATE = @CALIBRATION_DATE, CALIBRATOR = @CALIBRATOR, FIRMWARE = @FIRMWARE WHERE METER_ID = @METER_ID";

        /// <summary>
        /// Detaches the meter from every meter point that points at it. The meter row itself stays.
        /// </summary>
        public string DisconnectMeter(int meterId) => $"UPDATE METER_POINTS SET METER_ID = NULL WHERE METER_ID = {meterId}";

        #endregion

        #region Configuration, cultures, environment

        public string GetCultures() => ListCultures();

        public string ListOspreyConfig() =>
            "SELECT FIRST 1 CULTURE_ID, DOMAIN_PASSWORD, ENCRYPTED_DOMAIN_PASSWORD, ENCRYPTED_WRITE_PASSWORD, USE_WRITE_PASSWORD FROM OSPREY_CONFIG";

        public string ListCultures() => "SELECT CULTURE_ID, CULTURE_NAME, DESCRIPTION, DISPLAY_NAME FROM CULTURES ORDER BY CULTURE_ID";

        public string UpdateOspreyConfig() =>
            "UPDATE OSPREY_CONFIG SET CULTURE_ID = @CULTURE_ID, DOMAIN_PASSWORD = @DOMAIN_PASSWORD, ENCRYPTED_DOMAIN_PASSWORD = @ENCRYPTED_DOMAIN_PASSWORD, " +
            "ENCRYPTED_WRITE_PASSWORD = @ENCRYPTED_WRITE_PASSWORD, USE_WRITE_PASSWORD = @USE_WRITE_PASSWORD";

        [Obsolete("ListFleetPassword is deprecated, please use ListEncryptedFleetPassword instead.")]
        public string ListFleetPassword() => "SELECT FIRST 1 DOMAIN_PASSWORD FROM OSPREY_CONFIG";

        public string ListEncryptedFleetPassword() => "SELECT FIRST 1 ENCRYPTED_DOMAIN_PASSWORD FROM OSPREY_CONFIG";

        public string GetDatabaseVersion() => "SELECT FIRST 1 VERSION_NUMBER FROM DATABASE_VERSION ORDER BY VERSION_NUMBER DESC";

        public string GetEnvironmentValue() => "SELECT VARIABLE_VALUE FROM ENVIRONMENT WHERE VARIABLE_NAME = @VARIABLE_NAME";

        public string UpdateEnvironmentValue() => "UPDATE ENVIRONMENT SET VARIABLE_VALUE = @VARIABLE_VALUE WHERE VARIABLE_NAME = @VARIABLE_NAME";

        public string InsertEnvironmentValue() => "INSERT INTO ENVIRONMENT (VARIABLE_NAME, VARIABLE_VALUE) VALUES (@VARIABLE_NAME, @VARIABLE_VALUE)";

        public string DeleteEnvironmentValue() => "DELETE FROM ENVIRONMENT WHERE VARIABLE_NAME = @VARIABLE_NAME";

        public string GetAllGraphNodes() =>
            "SELECT NAME, SHORT_NAME, LONG_NAME, SEQUENCE_NUMBER, IS_DEFAULT, PARENT, SQL_COLUMN, SQL_TABLE, MONITOR_DATA_STRUCTURE_ID, " +
            "MONITOR_PARAMETER_TYPE_ID, CHANNEL_NUMBER, IS_HARMONIC, IS_FREQ_BAND, IS_TEN_MIN_PERIOD_ONLY, IS_SPECTRUM, IS_PHASOR FROM GRAPH_NODES ORDER BY SEQUENCE_NUMBER";

        /// <summary>
        /// When the flag is false, only channels that have at least one row in TELEMETRY_DATA are
        /// listed.
        /// </summary>
        public string GetAllTelemetryChannels(bool includeMeterTelemetry) =>
            "SELECT TELEMETRY_CHANNEL_ID, TELEMETRY_CHANNEL_NAME, MONITOR_PARAMETER_TYPE_ID, TELEMETRY_CHANNEL_DESCRIPTION FROM TELEMETRY_CHANNELS" +
            (includeMeterTelemetry ? "" : " WHERE TELEMETRY_CHANNEL_ID IN (SELECT DISTINCT TELEMETRY_CHANNEL_ID FROM TELEMETRY_DATA)") +
            " ORDER BY TELEMETRY_CHANNEL_ID";

        public string GetReportTypes() => "SELECT REPORT_TYPE_ID, REPORT_TYPE_NAME FROM REPORT_TYPES ORDER BY REPORT_TYPE_ID";

        #endregion

        #region Log entries

        private const string LogEntryColumns =
            "DATE_LOGGED, LOG_MESSAGE, LOG_LEVEL, LOGGER, EXCEPTION_MSG, THREAD_NAME, MACHINE_NAME, LOG_LEVEL_ID, LOG_TYPE_ID, LOG_NAMESPACE, LOG_CODE, " +
            "LOG_PARAMETERS, EXCEPTION, HASH, USERNAME, OSPREY_USER";

        /// <summary>
        /// FIRST and SKIP page through the entries, newest first. For example, first 50 and skip
        /// 100 return the third page of 50.
        /// </summary>
        public string GetLogEntries(int first, int skip) =>
            $"SELECT FIRST {first} SKIP {skip} {LogEntryColumns} FROM LOG_ENTRIES WHERE DATE_LOGGED >= @PERIOD_START AND DATE_LOGGED <= @PERIOD_END ORDER BY DATE_LOGGED DESC";

        public string GetCountLogEntries() => "SELECT COUNT(*) FROM LOG_ENTRIES WHERE DATE_LOGGED >= @PERIOD_START AND DATE_LOGGED <= @PERIOD_END";

        public string InsertElveTecLogEntry() =>
            $"INSERT INTO LOG_ENTRIES ({LogEntryColumns}) VALUES (@DATE_LOGGED, @LOG_MESSAGE, @LOG_LEVEL, @LOGGER, @EXCEPTION_MSG, @THREAD_NAME, @MACHINE_NAME, " +
            "@LOG_LEVEL_ID, @LOG_TYPE_ID, @LOG_NAMESPACE, @LOG_CODE, @LOG_PARAMETERS, @EXCEPTION, @HASH, @USERNAME, @OSPREY_USER)";

        #endregion

        #region Events

        public string ListClassificationStandards() => "SELECT CLASSIF_STANDARD_ID, NAME, DESCRIPTION FROM CLASSIFICATION_STANDARDS ORDER BY CLASSIF_STANDARD_ID";

        private const string SixthCycleColumns =
            "TIMESTAMP_UTC, FREQ, V_RMS_1, V_RMS_2, V_RMS_3, V_RMS_4, V_AVG_1, V_AVG_2, V_AVG_3, V_AVG_4, V_RMS_PCT_1, V_RMS_PCT_2, V_RMS_PCT_3, V_RMS_PCT_4, " +
            "V_RMS_ALT_1, V_RMS_ALT_2, V_RMS_ALT_3, V_RMS_ALT_PCT_1, V_RMS_ALT_PCT_2, V_RMS_ALT_PCT_3, I_RMS_1, I_RMS_2, I_RMS_3, I_RMS_4, " +
            "I_AVG_1, I_AVG_2, I_AVG_3, I_AVG_4, I_RIPPLE_1, I_RIPPLE_2, I_RIPPLE_3, I_RIPPLE_4, P_1, P_2, P_3, P_4, P_TOTAL, Q_1, Q_2, Q_3, Q_4, Q_TOTAL, " +
            "S_1, S_2, S_3, S_4, S_TOTAL, P_ANGLE_1, P_ANGLE_2, P_ANGLE_3, P_ANGLE_4, P_ANGLE_TOTAL, P_FACTOR_1, P_FACTOR_2, P_FACTOR_3, P_FACTOR_4, P_FACTOR_TOTAL, " +
            "CREST_1, CREST_2, CREST_3, CREST_4, V_FUND_MAG_1, V_FUND_MAG_2, V_FUND_MAG_3, V_FUND_MAG_4, V_FUND_ANGLE_1, V_FUND_ANGLE_2, V_FUND_ANGLE_3, V_FUND_ANGLE_4, " +
            "I_FUND_MAG_1, I_FUND_MAG_2, I_FUND_MAG_3, I_FUND_MAG_4, I_FUND_ANGLE_1, I_FUND_ANGLE_2, I_FUND_ANGLE_3, I_FUND_ANGLE_4, " +
            "P_FUND_1, P_FUND_2, P_FUND_3, P_FUND_4, P_FUND_TOTAL, Q_FUND_1, Q_FUND_2, Q_FUND_3, Q_FUND_4, Q_FUND_TOTAL, " +
            "S_FUND_1, S_FUND_2, S_FUND_3, S_FUND_4, S_FUND_TOTAL, P_ANGLE_FUND_1, P_ANGLE_FUND_2, P_ANGLE_FUND_3, P_ANGLE_FUND_4, P_ANGLE_FUND_TOTAL, " +
            "P_FACTOR_FUND_1, P_FACTOR_FUND_2, P_FACTOR_FUND_3, P_FACTOR_FUND_4, P_FACTOR_FUND_TOTAL";

        /// <summary>
        /// Cycle data inside the store windows of the meter point's events.
        /// </summary>
        public string ListOneSixthCycleSamples() =>
            $"SELECT {SixthCycleColumns} FROM MDATA_CYCLE c WHERE c.METER_POINT_ID = @METER_POINT_ID AND c.TIMESTAMP_UTC >= @PERIOD_START AND c.TIMESTAMP_UTC <= @PERIOD_END " +
            "AND EXISTS (SELECT 1 FROM MDATA_EVENTS e WHERE e.METER_POINT_ID = c.METER_POINT_ID AND c.TIMESTAMP_UTC >= COALESCE(e.START_PRE_STORE_TIME, e.TIMESTAMP_UTC) " +
            "AND c.TIMESTAMP_UTC <= COALESCE(e.STOP_POST_STORE_TIME, e.TIMESTAMP_UTC)) ORDER BY c.TIMESTAMP_UTC";

        public string ListSixthCycleSamples() =>
            $"SELECT {SixthCycleColumns} FROM MDATA_CYCLE WHERE METER_POINT_ID = @METER_POINT_ID AND TIMESTAMP_UTC >= @PERIOD_START AND TIMESTAMP_UTC <= @PERIOD_END ORDER BY TIMESTAMP_UTC";

        public string ListSixthCycleSamples(string paramName) =>
            $"SELECT TIMESTAMP_UTC, {paramName} FROM MDATA_CYCLE WHERE METER_POINT_ID = @METER_POINT_ID AND TIMESTAMP_UTC >= @PERIOD_START AND TIMESTAMP_UTC <= @PERIOD_END ORDER BY TIMESTAMP_UTC";

        public string ListWaveforms() =>
            "SELECT WAVEFORM, TIMESTAMP_UTC FROM MDATA_WAVES WHERE METER_POINT_ID = @METER_POINT_ID AND TIMESTAMP_UTC >= @PERIOD_START AND TIMESTAMP_UTC <= @PERIOD_END ORDER BY TIMESTAMP_UTC";

        public string GetSparklineImage() =>
            "SELECT IMAGE, IS_COMPLETE, REC_COUNT FROM SPARK_LINE_CACHE WHERE CLASSIF_STANDARD_ID = @CLASSIF_STANDARD_ID AND METER_POINT_ID = @METER_POINT_ID " +
            "AND MONITOR_ID = @MONITOR_ID AND TIME_STAMP = @TIME_STAMP AND CATEGORY = @CATEGORY";

        public string InsertSparklineImage() =>
            "INSERT INTO SPARK_LINE_CACHE (CLASSIF_STANDARD_ID, METER_POINT_ID, MONITOR_ID, TIME_STAMP, CATEGORY, IMAGE, REC_COUNT, IS_COMPLETE) " +
            "VALUES (@CLASSIF_STANDARD_ID, @METER_POINT_ID, @MONITOR_ID, @TIME_STAMP, @CATEGORY, @IMAGE, @REC_COUNT, @IS_COMPLETE)";

        public string UpdateSparklineImage() =>
            "UPDATE SPARK_LINE_CACHE SET IMAGE = @IMAGE, REC_COUNT = @REC_COUNT, IS_COMPLETE = @IS_COMPLETE WHERE CLASSIF_STANDARD_ID = @CLASSIF_STANDARD_ID " +
            "AND METER_POINT_ID = @METER_POINT_ID AND MONITOR_ID = @MONITOR_ID AND TIME_STAMP = @TIME_STAMP AND CATEGORY = @CATEGORY";

        public string DeleteSelectedEvent(int meterpointId, DateTime eventStartTime, int monitorId) =>
            $"DELETE FROM MDATA_EVENTS WHERE METER_POINT_ID = {meterpointId} AND MONITOR_ID = {monitorId} AND START_TIMESTAMP_UTC = {DuoData.ConvertTimestamp(eventStartTime)}";

        /// <summary>
        /// Several rows can share a start timestamp; only the one with the latest TIMESTAMP_UTC is
        /// returned.
        /// </summary>
        public string GetRawEvent(int meterPointId, long startTimestamp, int monitorId) =>
            "SELECT FIRST 1 TIMESTAMP_UTC, START_TIMESTAMP_UTC, METER_POINT_ID, MONITOR_ID, COMPLETED, EVENT_TYPE_ID, MIN1, MIN2, MIN3, MAX1, MAX2, MAX3, DURATION " +
            $"FROM MDATA_EVENTS WHERE METER_POINT_ID = {meterPointId} AND START_TIMESTAMP_UTC = {startTimestamp} AND MONITOR_ID = {monitorId} ORDER BY TIMESTAMP_UTC DESC";

        #endregion

        #region Trends and graphs

        /// <summary>
        /// The table is chosen by TABLE_ID through TrendTableById. TREND_PERIOD is added only for
        /// _VAR and _BLOCKS tables, and HARM_NUMBER only when the table name contains "_HARM_". The
        /// decimal trend period is written with Num so that it keeps a '.' separator.
        /// </summary>
        public string GetTrendDataParamsWithDateRange(string sqlPhrase, int tableId, decimal trendPeriod, int harmonicNumber) =>
            $"SELECT {sqlPhrase} FROM {TrendTableById(tableId)} WHERE METER_POINT_ID = @METER_POINT_ID AND MEASUREMENT_DATE_UTC >= @PERIOD_START_UTC " +
            $"AND MEASUREMENT_DATE_UTC <= @PERIOD_END_UTC" + (HasTrendPeriod(TrendTableById(tableId)) ? $" AND TREND_PERIOD = {Num(trendPeriod)}" : "") +
            (TrendTableById(tableId).Contains("_HARM_") ? $" AND HARM_NUMBER = {harmonicNumber}" : "");

        /// <summary>
        /// TABLE_ID of the trend template parameters and of the availability spans.
        /// </summary>
        private static readonly string[] TrendTablesById = { "MDATA_10M", "MDATA_3S", "MDATA_VAR", "MDATA_HARM_10M", "MDATA_HARM_3S", "MDATA_HARM_VAR", "MDATA_10SF" };

        /// <summary>
        /// Maps a TABLE_ID (1-based) to its table and clamps out-of-range ids instead of throwing.
        /// For example, 1 gives MDATA_10M and 7 gives MDATA_10SF; 9 is clamped to 7, so it also
        /// gives MDATA_10SF; 0 or a negative id becomes index -1, which is clamped to 0, so it
        /// gives MDATA_10M.
        /// </summary>
        private static string TrendTableById(int tableId) => TrendTablesById[Math.Max(0, Math.Min(TrendTablesById.Length, tableId) - 1)];

        /// <summary>
        /// With no column names, only MEASUREMENT_DATE_UTC is selected.
        /// </summary>
        public string ListTrendDataParams(string tableName, string[] columnNames) =>
            $"SELECT MEASUREMENT_DATE_UTC{string.Concat(columnNames.Select(c => ", " + c))} FROM {tableName} WHERE METER_POINT_ID = @METER_POINT_ID " +
            "AND MEASUREMENT_DATE_UTC >= @PERIOD_START AND MEASUREMENT_DATE_UTC <= @PERIOD_END ORDER BY MEASUREMENT_DATE_UTC";

        /// <summary>
        /// One SELECT per entry of TrendTablesById, joined with UNION ALL. The first column is the
        /// entry's 1-based position, so it matches the ids read by TrendTableById. Without the
        /// HAVING, an aggregate with no GROUP BY would still return one row with NULL MIN and MAX
        /// for an empty table. With it, only tables that have rows in the range appear.
        /// </summary>
        public string GetTrendDataAvailability(int meterPointId, DateTime dateFrom, DateTime dateTo) =>
            string.Join(" UNION ALL ", TrendTablesById.Select((t, i) =>
                $"SELECT CAST({i + 1} AS SMALLINT), MIN(MEASUREMENT_DATE_UTC), MAX(MEASUREMENT_DATE_UTC) FROM {t} WHERE METER_POINT_ID = {meterPointId} " +
                $"AND MEASUREMENT_DATE_UTC >= {Literal(dateFrom)} AND MEASUREMENT_DATE_UTC <= {Literal(dateTo)} HAVING COUNT(*) > 0"));

        public string GetChartParams() =>
            "SELECT p.PARAM_ID, p.CHART_ID, p.PARAM_NAME, p.HARM_NUMBER, p.TREND_PERIOD, p.TABLE_ID FROM TREND_TEMP_CHART_PARAMS p WHERE p.CHART_ID = @CHART_ID";

        public string GetGraphData(int meterPointId, GraphNode leafNode, TrendPeriod trendPeriod, int period, decimal harmonicNumber, int graphDataLimit)
        {
            var table = TrendTable(leafNode.SqlTableName, trendPeriod);
            // The harmonic filter follows leafNode.IsHarmonic and not the table name. The
            // trend-period filter follows the resolved table. FIRST caps the number of rows at
            // graphDataLimit.
            return $"SELECT FIRST {graphDataLimit} TIMESTAMP_UTC, {leafNode.SqlColumnName} FROM {table} WHERE METER_POINT_ID = {meterPointId} " +
                   "AND MEASUREMENT_DATE_UTC >= @RANGE_START AND MEASUREMENT_DATE_UTC <= @RANGE_END" +
                   (HasTrendPeriod(table) ? $" AND TREND_PERIOD = {period}" : "") +
                   (leafNode.IsHarmonic ? $" AND HARM_NUMBER = {Num(harmonicNumber)}" : "") +
                   " ORDER BY TIMESTAMP_UTC";
        }

        /// <summary>
        /// IS_HOURLY is stored as a 'T' or 'F' character.
        /// </summary>
        public string GetStatsData(int meterPointId, bool isHourly, int period, int graphDataLimit) =>
            $"SELECT FIRST {graphDataLimit} TIMESTAMP_UTC, STATS_JSON FROM MDATA_TREND_STATS WHERE METER_POINT_ID = {meterPointId} AND IS_HOURLY = '{(isHourly ? "T" : "F")}' " +
            $"AND PERIOD = {period} AND STAT_PARAMETER = @STAT_PARAMETER AND MEASUREMENT_DATE_UTC >= @RANGE_START AND MEASUREMENT_DATE_UTC <= @RANGE_END ORDER BY TIMESTAMP_UTC";

        public string GetStatSpectrumData(int meterPointId, bool isHourly, int period, int graphDataLimit, bool isVoltage) =>
            $"SELECT FIRST {graphDataLimit} TIMESTAMP_UTC, STATS_JSON, STAT_PARAMETER FROM MDATA_TREND_STATS WHERE METER_POINT_ID = {meterPointId} " +
            $"AND IS_HOURLY = '{(isHourly ? "T" : "F")}' AND PERIOD = {period} AND (STAT_PARAMETER LIKE 'H\\_{(isVoltage ? "VRms" : "IRms")}\\_%' ESCAPE '\\' " +
            $"OR STAT_PARAMETER LIKE 'I\\_{(isVoltage ? "VRms" : "IRms")}\\_%' ESCAPE '\\') AND MEASUREMENT_DATE_UTC >= @RANGE_START AND MEASUREMENT_DATE_UTC <= @RANGE_END " +
            "ORDER BY TIMESTAMP_UTC, STAT_PARAMETER";

        /// <summary>
        /// This is an overlap test: a waveform that starts before RANGE_START but ends inside the
        /// range is still returned.
        /// </summary>
        public string GetWaveformGraphData(int meterPointId, int graphDataLimit) =>
            $"SELECT FIRST {graphDataLimit} WAVEFORM, TIMESTAMP_UTC FROM MDATA_WAVES WHERE METER_POINT_ID = {meterPointId} " +
            "AND TIMESTAMP_END_UTC >= @RANGE_START AND TIMESTAMP_UTC <= @RANGE_END ORDER BY TIMESTAMP_UTC";

        public string GetHyperWaveGraphData(int meterPointId, int graphDataLimit, bool voltage, bool is500kHzOnly)
        {
            var prefix = voltage ? "V" : "I";
            // Column order depends on the flag, and the reader must follow it: with the flag set,
            // 500 kHz comes before 50 kHz; otherwise the order is 5 MHz, 50 kHz, 500 kHz. In both
            // cases TIMESTAMP_UTC and SEG_ID come first.
            var columns = is500kHzOnly
                ? $"{prefix}_WAVES_500KHZ, {prefix}_WAVES_50KHZ"
                : $"{prefix}_WAVES_5MHZ, {prefix}_WAVES_50KHZ, {prefix}_WAVES_500KHZ";
            return $"SELECT FIRST {graphDataLimit} TIMESTAMP_UTC, SEG_ID, {columns} FROM MDATA_HYPER_WAVES WHERE METER_POINT_ID = {meterPointId} " +
                   "AND TIMESTAMP_UTC >= @RANGE_START AND TIMESTAMP_UTC <= @RANGE_END ORDER BY TIMESTAMP_UTC";
        }

        public string GetHarmonicSpectrumGraphData(int meterPointId, GraphNode leafNode, TrendPeriod trendPeriod, int period, int graphDataLimit)
        {
            var table = TrendTable(leafNode.SqlTableName, trendPeriod);
            var columns = leafNode.SqlColumnName.Split(',').Select(c => c.Trim()).ToList();
            // Pads to exactly three value columns with a typed NULL so that the reader always sees
            // HARM_NUMBER, three values and TIMESTAMP_UTC in the same positions. For example,
            // "V_1, V_2" gets a NULL third column. Entries past the third are not selected.
            while (columns.Count < 3)
                columns.Add("CAST(NULL AS DOUBLE PRECISION)");
            return $"SELECT FIRST {graphDataLimit} HARM_NUMBER, {columns[0]}, {columns[1]}, {columns[2]}, TIMESTAMP_UTC FROM {table} " +
                   $"WHERE METER_POINT_ID = {meterPointId} AND MEASUREMENT_DATE_UTC >= @RANGE_START AND MEASUREMENT_DATE_UTC <= @RANGE_END" +
                   (HasTrendPeriod(table) ? $" AND TREND_PERIOD = {period}" : "") + " ORDER BY TIMESTAMP_UTC, HARM_NUMBER";
        }

        public Tuple<string, List<string>, int> GetPhasorGraphData(int meterPointId, GraphNode leafNode, int graphDataLimit)
        {
            // Blank entries are dropped, so "A, ,B," gives the columns A and B. The list is
            // returned so that the caller knows the order of the value columns. A null
            // ChannelNumber is returned as 0.
            var columns = leafNode.SqlColumnName.Split(',').Select(c => c.Trim()).Where(c => c.Length > 0).ToList();
            var sql = $"SELECT FIRST {graphDataLimit} TIMESTAMP_UTC, {string.Join(", ", columns)} FROM {leafNode.SqlTableName} " +
                      $"WHERE METER_POINT_ID = {meterPointId} AND MEASUREMENT_DATE_UTC >= @RANGE_START AND MEASUREMENT_DATE_UTC <= @RANGE_END ORDER BY TIMESTAMP_UTC";
            return Tuple.Create(sql, columns, leafNode.ChannelNumber.GetValueOrDefault());
        }

        public string GetContWaveData(int meterPointId, GraphNode leafNode)
        {
            var ch = leafNode.ChannelNumber.GetValueOrDefault(1);
            var prefix = leafNode.ParameterType != null && leafNode.ParameterType.Id == 1 ? "V" : "I";
            return $"SELECT SEG_ID, PERIODS, {prefix}_COMP_{ch}, {prefix}_WAVES_{ch}, NUM_COMPONENTS_{prefix}, NUM_CYCLES, TIMESTAMP_UTC FROM MDATA_CONT_WAVES " +
                   $"WHERE METER_POINT_ID = {meterPointId} AND MEASUREMENT_DATE_UTC >= @RANGE_START AND MEASUREMENT_DATE_UTC <= @RANGE_END ORDER BY TIMESTAMP_UTC";
        }

        public string GetContCycleData(int meterPointId, GraphNode leafNode)
        {
            var ch = leafNode.ChannelNumber.GetValueOrDefault(1);
            var prefix = leafNode.ParameterType != null && leafNode.ParameterType.Id == 2 ? "I" : "V";
            return $"SELECT SEG_ID, PERIODS, {prefix}_CYCLES_{ch}, NUM_CHANNELS, NUM_CYCLES, TIMESTAMP_UTC FROM MDATA_CONT_WAVES " +
                   $"WHERE METER_POINT_ID = {meterPointId} AND MEASUREMENT_DATE_UTC >= @RANGE_START AND MEASUREMENT_DATE_UTC <= @RANGE_END ORDER BY TIMESTAMP_UTC";
        }

        public string GetTelemetryData(int graphDataLimit) =>
            $"SELECT FIRST {graphDataLimit} MEASUREMENT_DATE_UTC, CHANNEL_VALUE FROM TELEMETRY_DATA WHERE TELEMETRY_CHANNEL_ID = @TELEMETRY_CHANNEL_ID " +
            "AND METER_ID = @METER_ID AND MEASUREMENT_DATE_UTC >= @RANGE_START AND MEASUREMENT_DATE_UTC <= @RANGE_END ORDER BY MEASUREMENT_DATE_UTC";

        /// <summary>
        /// MAXVALUE yields NULL as soon as one argument is NULL, so each MAX is wrapped in COALESCE
        /// with the lowest timestamp. That way a table with no rows for the key cannot blank out
        /// the whole result. The parameter is named after the column, so the caller must bind "@"
        /// plus columnName. RDB$DATABASE is the single-row system table, so exactly one row comes
        /// back.
        /// </summary>
        public string GetMaxAvailableGraphDate(string[] tables, string columnName) =>
            "SELECT MAXVALUE(" + string.Join(", ", tables.Select(t => $"COALESCE((SELECT MAX(MEASUREMENT_DATE_UTC) FROM {t} WHERE {columnName} = @{columnName}), TIMESTAMP '0001-01-01')")) +
            ") FROM RDB$DATABASE";

        public string DeleteTrendDateRangeCache() => "DELETE FROM TREND_DATE_RANGE_CACHE WHERE METER_POINT_ID = @METER_POINT_ID";

        public string DeleteEntireTrendDateRangeCache() => "DELETE FROM TREND_DATE_RANGE_CACHE";

        public string DeleteTrendTemplate() => "DELETE FROM TREND_TEMPLATES WHERE TEMPLATE_ID = @TEMPLATE_ID";

        #endregion

        #region Graph templates

        public string InsertGraphTemplate() => "INSERT INTO TREND_TEMPLATES (TEMPLATE_NAME, TEMPLATE_TYPE) VALUES (@TEMPLATE_NAME, @TEMPLATE_TYPE) RETURNING TEMPLATE_ID";

        public string InsertGraphTemplateChart() => "INSERT INTO TREND_TEMPLATE_CHARTS (TEMPLATE_ID) VALUES (@TEMPLATE_ID) RETURNING CHART_ID";

        public string InsertGraphTemplateParams() =>
            "INSERT INTO TREND_TEMP_CHART_PARAMS (CHART_ID, PARAM_NAME, HARM_NUMBER, TREND_PERIOD) VALUES (@CHART_ID, @PARAM_NAME, @HARM_NUMBER, @TREND_PERIOD)";

        public string GetGraphTemplates() => "SELECT TEMPLATE_ID, TEMPLATE_NAME, TEMPLATE_TYPE FROM TREND_TEMPLATES WHERE TEMPLATE_TYPE = @TEMPLATE_TYPE ORDER BY TEMPLATE_NAME";

        public string GetGraphTemplateCharts() => "SELECT TEMPLATE_ID, CHART_ID FROM TREND_TEMPLATE_CHARTS WHERE TEMPLATE_ID = @TEMPLATE_ID ORDER BY CHART_ID";

        public string GetGraphTemplateParameters() =>
            "SELECT p.PARAM_ID, p.CHART_ID, p.PARAM_NAME, p.HARM_NUMBER, p.TREND_PERIOD, p.TABLE_ID FROM TREND_TEMP_CHART_PARAMS p " +
            "JOIN TREND_TEMPLATE_CHARTS c ON c.CHART_ID = p.CHART_ID WHERE c.TEMPLATE_ID = @TEMPLATE_ID AND p.CHART_ID = @CHART_ID ORDER BY p.PARAM_ID";

        public string DeleteGraphTemplate() => "DELETE FROM TREND_TEMPLATES WHERE TEMPLATE_ID = @TEMPLATE_ID";

        public string DeleteGraphTemplateCharts() => "DELETE FROM TREND_TEMPLATE_CHARTS WHERE TEMPLATE_ID = @TEMPLATE_ID";

        /// <summary>
        /// Removes the parameters through the template's charts, so it has to run before
        /// DeleteGraphTemplateCharts; once the charts are gone, the subquery no longer finds them.
        /// </summary>
        public string DeleteGraphTemplateParameters() =>
            "DELETE FROM TREND_TEMP_CHART_PARAMS WHERE CHART_ID IN (SELECT CHART_ID FROM TREND_TEMPLATE_CHARTS WHERE TEMPLATE_ID = @TEMPLATE_ID)";

        #endregion

        #region Blob decoders

        public string GetBlobDecoder() => "SELECT BLOB_DECODER_KEY, BLOB_DECODER, BLOB_DECODER_TYPE FROM BLOB_DECODERS WHERE BLOB_DECODER_KEY = @BLOB_DECODER_KEY";

        public string GetFieldMapper() => "SELECT FIELD_MAPPER_TYPE, FIELD_MAPPER FROM FIELD_MAPPERS WHERE FIELD_MAPPER_TYPE = @FIELD_MAPPER_TYPE";

        /// <summary>
        /// Rerunning this with the same key replaces the stored decoder instead of failing on a
        /// duplicate.
        /// </summary>
        public string InsertBlobDecoder() =>
            "UPDATE OR INSERT INTO BLOB_DECODERS (BLOB_DECODER_KEY, BLOB_DECODER, BLOB_DECODER_TYPE) VALUES (@BLOB_DECODER_KEY, @BLOB_DECODER, @BLOB_DECODER_TYPE)";

        public string InsertFieldMapper() => "UPDATE OR INSERT INTO FIELD_MAPPERS (FIELD_MAPPER_TYPE, FIELD_MAPPER) VALUES (@FIELD_MAPPER_TYPE, @FIELD_MAPPER)";

        public string GetBlobDecoderSetCount() => "SELECT COUNT(*) FROM BLOB_DECODER_SETS WHERE BLOB_DECODER_SET_KEY = @BLOB_DECODER_SET_KEY";

        public string GetBlobDecoderCount() => "SELECT COUNT(*) FROM BLOB_DECODERS WHERE BLOB_DECODER_KEY = @BLOB_DECODER_KEY";

        /// <summary>
        /// Storing a member that already exists again leaves a single membership row.
        /// </summary>
        public string InsertBlobDecoderSetMember() =>
            "UPDATE OR INSERT INTO BLOB_DECODER_SET_MEMBERS (BLOB_DECODER_SET_KEY, BLOB_DECODER_KEY) VALUES (@BLOB_DECODER_SET_KEY, @BLOB_DECODER_KEY)";

        public string InsertBlobDecoderSet() => "UPDATE OR INSERT INTO BLOB_DECODER_SETS (BLOB_DECODER_SET_KEY) VALUES (@BLOB_DECODER_SET_KEY)";

        public string GetBlobDecoderSet() =>
            "SELECT d.BLOB_DECODER_KEY, d.BLOB_DECODER, d.BLOB_DECODER_TYPE FROM BLOB_DECODER_SET_MEMBERS m " +
            "JOIN BLOB_DECODERS d ON d.BLOB_DECODER_KEY = m.BLOB_DECODER_KEY WHERE m.BLOB_DECODER_SET_KEY = @BLOB_DECODER_SET_KEY";

        public string GetBlobDecoderSetBySegmentID() =>
            "SELECT d.BLOB_DECODER_KEY, d.BLOB_DECODER, d.BLOB_DECODER_TYPE, s.BLOB_DECODER_SET_KEY FROM SEGMENTS s " +
            "JOIN BLOB_DECODER_SET_MEMBERS m ON m.BLOB_DECODER_SET_KEY = s.BLOB_DECODER_SET_KEY " +
            "JOIN BLOB_DECODERS d ON d.BLOB_DECODER_KEY = m.BLOB_DECODER_KEY WHERE s.SEG_ID = @SEG_ID";

        #endregion

        #region Vecto

        private const string VectoConfigSelect =
            "SELECT v.* FROM METERING_CONFIG_VECTO v";

        public string GetVectoConfig() => VectoConfigSelect + " WHERE v.METERING_CONFIG_ID = @METERING_CONFIG_ID";

        /// <summary>
        /// Rows with the same CONFIGURATION_DATE are ordered by the higher METERING_CONFIG_ID, so
        /// the choice does not vary between runs.
        /// </summary>
        public string GetVectoConfigLatest() => "SELECT FIRST 1 v.* FROM METERING_CONFIG_VECTO v WHERE v.METER_POINT_ID = @METER_POINT_ID ORDER BY v.CONFIGURATION_DATE DESC, v.METERING_CONFIG_ID DESC";

        private static readonly string[] VectoColumns =
        {
            "METERING_CONFIG_ID", "INSTRUMENT_CONFIG_KEY", "METER_POINT_ID", "IS_VECTO", "FIRMWARE_VERSION", "CALIBRATION_LOCATION", "CALIBRATION_DATE",
            "CALIBRATOR", "CALIBRATION_IS_VALID", "SYSTEM_EVENTS_ON", "CONFIGURATION_DATE", "CYCLIC_DATA_BUFFER", "TOPOLOGY", "FREQUENCY",
            "HARM_ON_02", "HARM_ON_03", "HARM_ON_04", "HARM_ON_05", "HARM_ON_06", "HARM_ON_07", "HARM_ON_08", "HARM_ON_09", "HARM_ON_10", "HARM_ON_11",
            "HARM_ON_12", "HARM_ON_13", "HARM_ON_14", "HARM_ON_15", "HARM_ON_16", "HARM_ON_17", "HARM_ON_18", "HARM_ON_19", "HARM_ON_20", "HARM_ON_21",
            "HARM_ON_22", "HARM_ON_23", "HARM_ON_24", "HARM_ON_25", "TIME_FROM_FREQUENCY", "VT_RATIO", "DECLARED_VOLTAGE", "TREND_ON", "TREND_DISCARD_SECONDS",
            "TREND_DISCARD_PCT", "TREND_RMS_ON", "TREND_PHASORS_ON", "TREND_HARMONICS_ON", "TREND_THD_ON", "TREND_UNBALANCE_ON", "DIPSURGE_ON",
            "DIPSURGE_LOWER_THRES_PCT", "DIPSURGE_UPPER_THRES_PCT", "DIPSURGE_MOVING_THRES", "DIPSURGE_MOVING_THRES_MAX_PCT", "DIPSURGE_PROFILES_ON",
            "DIPSURGE_PROFILE_SECONDS", "PHASOR_ON", "PHASOR_LOWER_THRES_PCT", "PHASOR_UPPER_THRES_PCT", "PHASOR_ANGLE_THRES", "PHASOR_PROFILES_ON",
            "PHASOR_PROFILE_SECONDS", "IMPULSE_ON", "IMPULSE_MULTIPLIER", "RELAYS_ON", "RELAY1_OPEN_BY_DEFAULT", "RELAY1_TOGGLE_ON_DIPSURGE",
            "RELAY1_TOGGLE_ON_THD", "RELAY1_TOGGLE_ON_UNBALANCE", "RELAY1_TOGGLE_ON_REGULATION", "RELAY1_THD_THRES_PCT", "RELAY1_UNBALANCE_THRES_PCT",
            "RELAY1_REGUL_LOWER_THRES_PCT", "RELAY1_REGUL_UPPER_THRES_PCT", "RELAY2_OPEN_BY_DEFAULT", "RELAY2_TOGGLE_ON_DIPSURGE", "RELAY2_TOGGLE_ON_THD",
            "RELAY2_TOGGLE_ON_UNBALANCE", "RELAY2_TOGGLE_ON_REGULATION", "RELAY2_THD_THRES_PCT", "RELAY2_UNBALANCE_THRES_PCT", "RELAY2_REGUL_LOWER_THRES_PCT",
            "RELAY2_REGUL_UPPER_THRES_PCT", "LEGACY_COMPATIBLE", "VOLTAGE_LEVEL", "METER_POINT_NAME", "METER_POINT_DESCRIPTION"
        };

        /// <summary>
        /// With no MATCHING clause, UPDATE OR INSERT matches on the table's primary key. Every name
        /// in VectoColumns becomes both a column and a parameter of the same name, so adding an
        /// entry requires the caller to bind that parameter.
        /// </summary>
        public string InsertVectoConfig() =>
            $"UPDATE OR INSERT INTO METERING_CONFIG_VECTO ({string.Join(", ", VectoColumns)}) VALUES ({string.Join(", ", VectoColumns.Select(P))})";

        public string GetVectoMetaData() => "SELECT FIELD_KEY, FIELD_VALUE FROM METERING_CONFIG_VECTO_META WHERE METERING_CONFIG_ID = @METERING_CONFIG_ID";

        public string InsertVectoMetaData() =>
            "UPDATE OR INSERT INTO METERING_CONFIG_VECTO_META (METERING_CONFIG_ID, INSTRUMENT_CONFIG_KEY, METER_POINT_ID, FIELD_KEY, FIELD_VALUE) " +
            "VALUES (@METERING_CONFIG_ID, @INSTRUMENT_CONFIG_KEY, @METER_POINT_ID, @FIELD_KEY, @FIELD_VALUE)";

        #endregion

        #region Elvolio export

        /// <summary>
        /// Rows come back in ROW_ID order above the high-water mark, so the last ROW_ID read can be
        /// stored as the next mark. A null noRows leaves out FIRST and returns every remaining row.
        /// Each timestamp bound is applied only when it is given.
        /// </summary>
        public string GetElvolioExport_10M(int meterPointId, long rowIdHwm, int? noRows, long? timestampFrom, long? timestampTo) =>
            $"SELECT {(noRows.HasValue ? $"FIRST {noRows.Value} " : "")}* FROM MDATA_10M WHERE METER_POINT_ID = {meterPointId} AND ROW_ID > {rowIdHwm}" +
            (timestampFrom.HasValue ? $" AND TIMESTAMP_UTC >= {timestampFrom.Value}" : "") +
            (timestampTo.HasValue ? $" AND TIMESTAMP_UTC <= {timestampTo.Value}" : "") + " ORDER BY ROW_ID";

        public string GetElvolioExport_Harm_10M(int meterPointId, long timestampFrom, long timestampTo) =>
            $"SELECT * FROM MDATA_HARM_10M WHERE METER_POINT_ID = {meterPointId} AND TIMESTAMP_UTC >= {timestampFrom} AND TIMESTAMP_UTC <= {timestampTo} ORDER BY TIMESTAMP_UTC, HARM_NUMBER";

        /// <summary>
        /// Same paging rule as the ten-minute export: ROW_ID above the mark, ascending, and FIRST
        /// only when noRows has a value.
        /// </summary>
        public string GetElvolioExport_Events(int meterPointId, long rowIdHwm, int? noRows, long? timestampFrom, long? timestampTo) =>
            $"SELECT {(noRows.HasValue ? $"FIRST {noRows.Value} " : "")}* FROM MDATA_EVENTS WHERE METER_POINT_ID = {meterPointId} AND ROW_ID > {rowIdHwm}" +
            (timestampFrom.HasValue ? $" AND TIMESTAMP_UTC >= {timestampFrom.Value}" : "") +
            (timestampTo.HasValue ? $" AND TIMESTAMP_UTC <= {timestampTo.Value}" : "") + " ORDER BY ROW_ID";

        /// <summary>
        /// Returns cycles that fall in either of the two inclusive windows, one around the start
        /// and one around the end.
        /// </summary>
        public string GetElvolioExport_Cycles(int meterPointId, long timestampStartFrom, long timestampStartTo, long timestampEndFrom, long timestampEndTo) =>
            $"SELECT * FROM MDATA_CYCLE WHERE METER_POINT_ID = {meterPointId} AND ((TIMESTAMP_UTC >= {timestampStartFrom} AND TIMESTAMP_UTC <= {timestampStartTo}) " +
            $"OR (TIMESTAMP_UTC >= {timestampEndFrom} AND TIMESTAMP_UTC <= {timestampEndTo})) ORDER BY TIMESTAMP_UTC";

        #endregion

        #region Transducers

        public string GetTransduscerTypes() =>
            "SELECT TRANSDUCER_TYPE_ID, TRANSDUCER_TYPE_NAME, MAG_POLY_1, MAG_POLY_2, MAG_POLY_3, MAG_POLY_4, MAG_POLY_5, ANGLE_POLY_1, ANGLE_POLY_2, " +
            "ANGLE_POLY_3, ANGLE_POLY_4, CURRENT_STREAM_OFFSET_US, INPUT_TYPE FROM TRANSDUCER_TYPES ORDER BY TRANSDUCER_TYPE_ID";

        public string DeleteTransduserTypes(int id) => $"DELETE FROM TRANSDUCER_TYPES WHERE TRANSDUCER_TYPE_ID = {id}";

        /// <summary>
        /// MATCHING on TRANSDUCER_TYPE_ID updates the row with that id or inserts it when no such
        /// row exists.
        /// </summary>
        public string UpsertTransduscerType() =>
            "UPDATE OR INSERT INTO TRANSDUCER_TYPES (TRANSDUCER_TYPE_ID, TRANSDUCER_TYPE_NAME, MAG_POLY_1, MAG_POLY_2, MAG_POLY_3, MAG_POLY_4, MAG_POLY_5, " +
            "ANGLE_POLY_1, ANGLE_POLY_2, ANGLE_POLY_3, ANGLE_POLY_4, CURRENT_STREAM_OFFSET_US, INPUT_TYPE) VALUES (@TRANSDUCER_TYPE_ID, @TRANSDUCER_TYPE_NAME, " +
            "@MAG_POLY_1, @MAG_POLY_2, @MAG_POLY_3, @MAG_POLY_4, @MAG_POLY_5, @ANGLE_POLY_1, @ANGLE_POLY_2, @ANGLE_POLY_3, @ANGLE_POLY_4, " +
            "@CURRENT_STREAM_OFFSET_US, @INPUT_TYPE) MATCHING (TRANSDUCER_TYPE_ID)";

        #endregion
    }
}
