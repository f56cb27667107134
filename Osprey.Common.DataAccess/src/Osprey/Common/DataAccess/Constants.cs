/*
 * Names the databases, tables, columns, stored key strings and setting keys that the data access
 * code uses, as plain string values grouped in nested static classes. Tables holds one class per
 * table, usually a TableName with a Columns class beside it, and Environment holds setting keys.
 * Nothing here checks a value against the database, so a wrong name only shows up where it is
 * used. A column name found in several tables is declared again in each table class, so one value
 * lives in many places. BlobDecoderDal in this document writes names such as BLOB_DECODER_KEY and
 * SEG_ID as literals of its own, so those literals and the values here must agree.
 */
using System.Collections.Generic;
using System.Linq;

namespace Osprey.Common.DataAccess;

/// <summary>
/// Every const here is copied into the calling assemblies when they compile, so changing a value
/// only takes effect in assemblies that are rebuilt against this one.
/// </summary>
public static class Constants
{
    /// <summary>
    /// These two names, and the setting keys in Environment, are lookup keys. They are never built
    /// from other values, so renaming one breaks every reader that looks it up by the old string.
    /// </summary>
    public const string OspreyLightDbName = "OspreyLightDb";
    /// <summary>
    /// The two database names have distinct values, so a lookup by one never matches the other.
    /// Environment.OspreyLightDbVersion starts with the same text as OspreyLightDbName but is a
    /// separate string and is not built from it, so renaming the database name leaves that setting
    /// key as it is.
    /// </summary>
    public const string OspreyProDbName = "OspreyProDb";

    /// <summary>
    /// This is one shared cap for graph data. Raising or lowering it changes the limit for every
    /// caller that reads it, not just for one chart.
    /// </summary>
    public const int GraphDataLimit = 100000;

    /// <summary>
    /// A column found in several tables, such as METER_ID, SEG_ID or MEASUREMENT_DATE_UTC, is
    /// declared separately in each table class. Editing the value in one class leaves the copies in
    /// the others unchanged, so search by the string value to find every copy before changing one.
    /// </summary>
    public static class Tables
    {
        /// <summary>
        /// This matches the ROW_ID column that each measurement table also declares as
        /// Columns.RowId. Keep the two spellings identical.
        /// </summary>
        public const string RowIdColumn = "ROW_ID";
        /// <summary>
        /// This is the only table class whose Columns class has a method that lists its own names.
        /// The shape of its Columns class therefore matters more than elsewhere, because every
        /// public static field placed in it, whatever it holds, joins the output of AllColumns.
        /// </summary>
        public static class Meters
        {
            /// <summary>
            /// METERS is the meter table. Its key name METER_ID is also declared under MeterId in
            /// the measurement tables, Segments, MeterPoints and InstrumentConfigurations, each as
            /// a separate const.
            /// </summary>
            public const string TableName = "METERS";

            /// <summary>
            /// There are 38 fields here, so AllColumns returns 38 strings, one per field, and grows
            /// by one for each const added. No two fields share a value, so the result holds no
            /// duplicate names.
            /// </summary>
            public static class Columns
            {
                /// <summary>
                /// METER_ID is the meter key. The same value is declared again in many other table
                /// classes rather than referenced from here.
                /// </summary>
                public const string MeterId = "METER_ID";
                /// <summary>
                /// This holds METER_SERIAL_NUMBER, the same value as Segments.Columns.MeterSerial,
                /// which declares it under a shorter member name.
                /// </summary>
                public const string MeterSerialNumber = "METER_SERIAL_NUMBER";
                /// <summary>
                /// The member ends in ID in capitals, while the measurement tables declare the same
                /// SERVICE_PROVIDER_ID value as ServiceProviderId. Code that picks a member by name
                /// has to follow the casing of the class it reads.
                /// </summary>
                public const string ServiceProviderID = "SERVICE_PROVIDER_ID";
                /// <summary>
                /// AllColumns returns this name along with every other field. A caller that selects
                /// or copies all listed columns therefore takes PASSWORD too, unless it leaves that
                /// name out itself.
                /// </summary>
                public const string Password = "PASSWORD";
                /// <summary>
                /// The highwater columns are all stored on the meter row. Each one is set apart by
                /// the data stream in its name, so adding a stream means adding a column here and
                /// one in the table.
                /// </summary>
                public const string BlockHighwater = "BLOCK_HIGHWATER";
                /// <summary>
                /// TREND_HIGHWATER is a separate column from TREND_STATS_DAILY_HIGHWATER and
                /// TREND_STATS_HOURLY_HIGHWATER further down. The three share the TREND_ prefix, so
                /// a prefix search matches all of them.
                /// </summary>
                public const string TrendHighwater = "TREND_HIGHWATER";
                /// <summary>
                /// The value has no underscore between PQ and EVENTS, so a name built as
                /// PQ_EVENTS_HIGHWATER would not match this column.
                /// </summary>
                public const string PQEventsHighwater = "PQEVENTS_HIGHWATER";
                /// <summary>
                /// The member is written SysLogevents with a lowercase e, while the value is
                /// SYSLOGEVENTS_HIGHWATER. Go by the value when mapping a column back to this
                /// member.
                /// </summary>
                public const string SysLogeventsHighwater = "SYSLOGEVENTS_HIGHWATER";
                /// <summary>
                /// FREQUENCY_HIGHWATER and the FREQBANDS_HIGHWATER column that follows are two
                /// separate columns. The second shortens FREQUENCY to FREQ.
                /// </summary>
                public const string FrequencyHighwater = "FREQUENCY_HIGHWATER";
                public const string FreqBandsHighwater = "FREQBANDS_HIGHWATER";
                /// <summary>
                /// SYNCHRO_PHASOR_HIGHWATER and OSC_PHASOR_HIGHWATER both end in PHASOR_HIGHWATER.
                /// The second shortens the member's Oscillation to OSC, so a search on the full
                /// word misses it.
                /// </summary>
                public const string SynchroPhasorHighwater = "SYNCHRO_PHASOR_HIGHWATER";
                public const string OscillationPhasorHighwater = "OSC_PHASOR_HIGHWATER";
                /// <summary>
                /// SEGMENTS_HIGHWATER shares the word SEGMENTS with Segments.TableName, but neither
                /// value is derived from the other.
                /// </summary>
                public const string SegmentsHighwater = "SEGMENTS_HIGHWATER";
                /// <summary>
                /// TRANSPORT_PARAMETER sits among the highwater names but does not end in
                /// _HIGHWATER. Code that picks highwater columns by suffix leaves it out, while
                /// AllColumns still returns it. MeterPoints.Columns.TransportParams holds the same
                /// value for the meter point table.
                /// </summary>
                public const string TransportParameter = "TRANSPORT_PARAMETER";
                /// <summary>
                /// METER_POINTS_HIGHWATER and CONFIGURATIONS_HIGHWATER take their stream words from
                /// the table names METER_POINTS and INSTRUMENT_CONFIGURATIONS only loosely. The
                /// second has no INSTRUMENT_ prefix.
                /// </summary>
                public const string MeterPointsHighwater = "METER_POINTS_HIGHWATER";
                public const string ConfigurationsHighwater = "CONFIGURATIONS_HIGHWATER";
                /// <summary>
                /// TELEMETRY_HIGHWATER spells TELEMETRY in full, while the database id column
                /// further down shortens it to TLM. A search on one spelling misses the other.
                /// </summary>
                public const string TelemetryHighwater = "TELEMETRY_HIGHWATER";
                /// <summary>
                /// BILLING_HIGHWATER belongs to the meter row. MDataBilling declares only the table
                /// name MDATA_BILLING, and nothing here links the two values.
                /// </summary>
                public const string BillingHighwater = "BILLING_HIGHWATER";
                /// <summary>
                /// CONT_WAVES_HIGHWATER and HYPER_WAVES_HIGHWATER echo the table names
                /// MDATA_CONT_WAVES and MDATA_HYPER_WAVES, but neither value is built from the
                /// other.
                /// </summary>
                public const string ContWavesHighwater = "CONT_WAVES_HIGHWATER";
                public const string HyperWavesHighwater = "HYPER_WAVES_HIGHWATER";
                /// <summary>
                /// The daily and hourly trend statistics highwaters differ only in DAILY and
                /// HOURLY. Both keep the full TREND_STATS_ prefix.
                /// </summary>
                public const string TrendStatsDailyHighwater = "TREND_STATS_DAILY_HIGHWATER";
                public const string TrendStatsHourlyHighwater = "TREND_STATS_HOURLY_HIGHWATER";
                /// <summary>
                /// These four are ids of databases, not data columns.
                /// </summary>
                public const string DataDatabaseId = "DATA_DB_ID";
                /// <summary>
                /// Like DATA_DB_ID, these names end in _DB_ID, while the member names spell
                /// Database in full. The value is the more reliable thing to search for.
                /// </summary>
                public const string MetaDatabaseId = "META_DB_ID";
                public const string LogDatabaseId = "LOG_DB_ID";
                /// <summary>
                /// The value shortens Telemetry to TLM, unlike the member name and unlike
                /// TELEMETRY_HIGHWATER above.
                /// </summary>
                public const string TelemetryDatabaseId = "TLM_DB_ID";
                /// <summary>
                /// This one is stored as VECTO_HWM and does not follow the _HIGHWATER naming of the
                /// others, so search by value as well as by name.
                /// </summary>
                public const string VectoHighwater = "VECTO_HWM";
                /// <summary>
                /// The six partial columns all follow the VECTO_&lt;name&gt;_PARTIAL shape. Unlike
                /// VECTO_HWM, they keep a whole word at the end, and a search for the VECTO_ prefix
                /// finds all seven of these columns.
                /// </summary>
                public const string VectoSystemPartial = "VECTO_SYSTEM_PARTIAL";
                public const string VectoDipsurgePartial = "VECTO_DIPSURGE_PARTIAL";
                public const string VectoPhasorPartial = "VECTO_PHASOR_PARTIAL";
                public const string VectoImpulsePartial = "VECTO_IMPULSE_PARTIAL";
                public const string VectoTrendPartial = "VECTO_TREND_PARTIAL";
                public const string VectoRelayPartial = "VECTO_RELAY_PARTIAL";
                /// <summary>
                /// AUTO_CONNECT and the names after it are listed by AllColumns like the highwater
                /// and id columns. AllColumns draws no line between the groups.
                /// </summary>
                public const string AutoConnect = "AUTO_CONNECT";
                /// <summary>
                /// CALIBRATION_DATE and the CALIBRATOR column that follows have the same values in
                /// MeteringConfigVecto.Columns. Each class keeps its own copy, so a change in one
                /// does not carry to the other.
                /// </summary>
                public const string CalibrationDate = "CALIBRATION_DATE";
                public const string Calibrator = "CALIBRATOR";
                /// <summary>
                /// This holds FIRMWARE, while MeteringConfigVecto.Columns.FirmwareVersion holds
                /// FIRMWARE_VERSION. These are two different column names, not two spellings of
                /// one.
                /// </summary>
                public const string Firmware = "FIRMWARE";
                /// <summary>
                /// Master data: left out of the database link when ExportMasterData is off.
                /// </summary>
                public const string Rnet = "RNET";

                /// <summary>
                /// This builds the list by reflection over every public static field of Columns, so
                /// a new column added above appears in the result without further edits. Reflection
                /// does not promise declaration order, so callers must not rely on the position of
                /// a name.
                /// </summary>
                public static string[] AllColumns()
                {
                    // Only fields are returned. A nested class or a property added to Columns
                    // would not be listed.
                    var fields = typeof(Columns).GetFields();

                    // The fields are static, so GetValue takes null for the instance. A field
                    // whose value is null would make ToString throw and fail the whole call.
                    return fields.Select(x => x.GetValue(null).ToString()).ToArray();
                }
            }
        }

        /// <summary>
        /// This table stores settings as rows rather than as one column per setting. Each row pairs
        /// a FIELD_KEY, one of the Keys strings, with a FIELD_VALUE, and carries
        /// METERING_CONFIG_ID, INSTRUMENT_CONFIG_KEY and METER_POINT_ID alongside.
        /// </summary>
        public static class MeteringConfigVectoMetaData
        {
            /// <summary>
            /// The name extends METERING_CONFIG_VECTO with _META, so a prefix search on
            /// METERING_CONFIG also matches METERING_CONFIG and METERING_CONFIG_VECTO.
            /// </summary>
            public const string TableName = "METERING_CONFIG_VECTO_META";

            /// <summary>
            /// These are the values stored in FIELD_KEY rows of METERING_CONFIG_VECTO_META. They
            /// are matched as exact strings, spaces and case included, so "CalibrationPerson" must
            /// stay without a space while the others keep theirs.
            /// </summary>
            public static class Keys
            {
                /// <summary>
                /// MPK is the first entry of GetAllKeys. AllKeys is filled from that list literal,
                /// so its order is the order written there, unlike the reflection-built
                /// Meters.Columns.AllColumns.
                /// </summary>
                public const string MPK = "MPK";
                public const string Substation = "Substation";
                /// <summary>
                /// The member drops the spaces that the value keeps. A key read back from a row
                /// maps to this member only through its value, not through its name.
                /// </summary>
                public const string VTConnectionPoint = "VT Connection Point";
                public const string Panel = "Panel";
                public const string ContactPerson = "Contact Person";
                public const string ContactNumber = "Contact Number";
                /// <summary>
                /// Both the member and the value use the spelling Auxilary. Rows are matched as
                /// exact strings, so a different spelling here would stop matching keys that are
                /// already stored.
                /// </summary>
                public const string AuxilarySupply = "Auxilary Supply";
                /// <summary>
                /// Template Name, with a space, is a key value and not a column. MeteringTemplates
                /// and TrendTemplates hold a TEMPLATE_NAME column under a member of the same name,
                /// and that value is a different string.
                /// </summary>
                public const string TemplateName = "Template Name";
                /// <summary>
                /// This key begins with VT in capitals, as VT Connection Point does. Exact matching
                /// keeps that case, so a key read as vt or Vt would not match.
                /// </summary>
                public const string VTHarmonics = "VT Harmonics";
                /// <summary>
                /// The upper and lower threshold keys differ only in the words Upper and Lower.
                /// Each must be written out in full, spaces and case included, to match a stored
                /// row.
                /// </summary>
                public const string EventUpperTriggerThreshold = "Event Upper Trigger Threshold";
                public const string EventLowerTriggerThreshold = "Event Lower Trigger Threshold";
                /// <summary>
                /// Max Event Profile Duration is kept as a key like the others. The setting itself
                /// is stored as text in FIELD_VALUE on the same row.
                /// </summary>
                public const string MaxEventProfileDuration = "Max Event Profile Duration";
                /// <summary>
                /// CalibrationPerson also differs from the Calibrator column in Meters and
                /// MeteringConfigVecto. That column stores CALIBRATOR, while this is a key value
                /// stored in FIELD_KEY rows.
                /// </summary>
                public const string CalibrationPerson = "CalibrationPerson";
                public const string PreferDefaultFields = "Prefer Default Fields";

                /// <summary>
                /// This list is kept by hand, unlike Meters.Columns.AllColumns. A key added as a
                /// const above is left out of AllKeys unless it is also added here.
                /// </summary>
                static List<string> GetAllKeys() => new List<string>()
                {
                    MPK,
                    Substation,
                    VTConnectionPoint,
                    Panel,
                    ContactPerson,
                    ContactNumber,
                    AuxilarySupply,
                    TemplateName,
                    VTHarmonics,
                    EventUpperTriggerThreshold,
                    EventLowerTriggerThreshold,
                    MaxEventProfileDuration,
                    CalibrationPerson,
                    PreferDefaultFields
                };

                /// <summary>
                /// This is filled once, when the class is first used. It is a shared mutable List,
                /// so a caller that adds to it or removes from it changes it for everyone else in
                /// the process.
                /// </summary>
                public static List<string> AllKeys = GetAllKeys();
            }

            public static class Columns
            {
                /// <summary>
                /// METERING_CONFIG_ID is also declared in MeteringConfig, MeteringConfigVecto,
                /// MeteringTemplates and MeterMonitors. It is the shared column name that these
                /// tables carry for a configuration.
                /// </summary>
                public const string MeteringConfigId = "METERING_CONFIG_ID";
                /// <summary>
                /// INSTRUMENT_CONFIG_KEY is declared here and in MeteringConfig,
                /// MeteringConfigVecto, InstrumentConfigurations and Segments.
                /// </summary>
                public const string InstrumentConfigKey = "INSTRUMENT_CONFIG_KEY";
                /// <summary>
                /// METER_POINT_ID appears in many table classes. MeterPoints.Columns.MeterPointId
                /// declares it for the meter point table itself, and InstrumentConfigurations
                /// spells the member MeterPointID.
                /// </summary>
                public const string MeterPointId = "METER_POINT_ID";
                /// <summary>
                /// These two columns hold one key/value pair per row. Each key is one of the
                /// strings in Keys.
                /// </summary>
                public const string FieldKey = "FIELD_KEY";                    
                public const string FieldValue = "FIELD_VALUE";                
            }
        }

        /// <summary>
        /// Template rows carry their type through TEMPLATE_TYPE_ID, a name declared here and in
        /// MeteringTemplateTypes. They also carry a configuration through METERING_CONFIG_ID.
        /// </summary>
        public static class MeteringTemplates
        {
            public const string TableName = "METERING_TEMPLATES";

            public static class Columns
            {
                /// <summary>
                /// TEMPLATE_ID is also the key name in TrendTemplates and TrendTemplateCharts, so
                /// one string names the id in both kinds of template table.
                /// </summary>
                public const string TemplateId = "TEMPLATE_ID";
                /// <summary>
                /// Same METERING_CONFIG_ID value as the configuration tables, declared here as a
                /// const, unlike the two static fields below.
                /// </summary>
                public const string MeteringConfigId = "METERING_CONFIG_ID";
                /// <summary>
                /// Same TEMPLATE_NAME value as TrendTemplates.Columns.TemplateName, and a different
                /// string from the Template Name key of MeteringConfigVectoMetaData.
                /// </summary>
                public const string TemplateName = "TEMPLATE_NAME";
                /// <summary>
                /// TEMPLATE_DESCRIPTION is declared only here in this file.
                /// </summary>
                public const string TemplateDescription = "TEMPLATE_DESCRIPTION";
                /// <summary>
                /// This and TemplateTypeId are static fields rather than constants. They cannot be
                /// used where C# requires a compile-time constant, such as a switch case label or
                /// an attribute argument.
                /// </summary>
                public static string ServiceProviderId = "SERVICE_PROVIDER_ID";
                /// <summary>
                /// Both fields are public, static and not readonly, so any code can reassign them
                /// at run time. A const with the same value elsewhere, such as
                /// MeteringTemplateTypes usage or the measurement tables' ServiceProviderId, would
                /// not follow such a change.
                /// </summary>
                public static string TemplateTypeId = "TEMPLATE_TYPE_ID";
            }
        }

        /// <summary>
        /// This table gives template types a name under TEMPLATE_TYPE_NAME, keyed by the
        /// TEMPLATE_TYPE_ID that MeteringTemplates rows carry.
        /// </summary>
        public static class MeteringTemplateTypes
        {
            public const string TableName = "METERING_TEMPLATE_TYPES";

            public static class Columns
            {
                /// <summary>
                /// TEMPLATE_TYPE_NAME is declared only in this class.
                /// </summary>
                public const string TemplateTypeName = "TEMPLATE_TYPE_NAME";
                /// <summary>
                /// This holds the same column name as MeteringTemplates.Columns.TemplateTypeId, and
                /// that value is the join key between the two tables.
                /// </summary>
                public static string TemplateTypeId = "TEMPLATE_TYPE_ID";
            }
        }

        /// <summary>
        /// BlobDecoderDal writes one row here per pair of set key and decoder key through
        /// InsertSetMember. It does so both when a whole set is inserted and when a single decoder
        /// is stored with a set key.
        /// </summary>
        public static class BlobDecoderSetMembers
        {
            /// <summary>
            /// BlobDecoderDal does not refer to this const. Its SQL text comes from the SqlProvider
            /// methods, so the table name used at run time is whatever that provider returns.
            /// </summary>
            public const string TableName = "BLOB_DECODER_SET_MEMBERS";

            public static class Columns
            {
                /// <summary>
                /// BlobDecoderDal reads this same name from the reader in ReadSegmentDecoderSet to
                /// name the DecoderSet it builds, using a literal of its own rather than this
                /// const.
                /// </summary>
                public const string BlobDecoderSetKey = "BLOB_DECODER_SET_KEY";
                /// <summary>
                /// BlobDecoderDal passes both the set key and the decoder key as DbType.String
                /// parameters under these same names.
                /// </summary>
                public const string BlobDecoderKey = "BLOB_DECODER_KEY";
            }
        }

        /// <summary>
        /// BlobDecoderSetExists counts rows for a key and reports true for any count above zero.
        /// InsertBlobDecoderSet writes the set row before its members, all in one transaction.
        /// </summary>
        public static class BlobDecoderSets
        {
            /// <summary>
            /// Like the other blob decoder table names, the SQL for this table is taken from the
            /// provider in BlobDecoderDal, not from this const.
            /// </summary>
            public const string TableName = "BLOB_DECODER_SETS";

            public static class Columns
            {
                /// <summary>
                /// The same value is declared in BlobDecoderSetMembers and in
                /// Segments.Columns.BlobDecoderSetKey. A segment names its decoder set through this
                /// column.
                /// </summary>
                public const string BlobDecoderSetKey = "BLOB_DECODER_SET_KEY";
            }
        }

        /// <summary>
        /// Rows here are turned into decoders by ToBlobDecoder, which keeps each decoder in a
        /// process-wide cache by key. A row changed in the database after it has been read is
        /// therefore not seen again until the process restarts.
        /// </summary>
        public static class BlobDecoders
        {
            public const string TableName = "BLOB_DECODERS";

            public static class Columns
            {
                /// <summary>
                /// This is the key of the cache in BlobDecoderDal as well as of the row.
                /// InsertBlobDecoder also overwrites the cache entry under this key after its
                /// transaction commits.
                /// </summary>
                public const string BlobDecoderKey = "BLOB_DECODER_KEY";
                /// <summary>
                /// This column holds the DataContractSerializer XML of a decoder as text.
                /// BlobDecoderDal writes it as a DbType.String parameter and reads it back through
                /// an XmlReader over a StringReader.
                /// </summary>
                public const string BlobDecoder = "BLOB_DECODER";
                /// <summary>
                /// This is stored as the Int32 value of a BlobDecoderTypes member and cast back
                /// when read. The enum's numeric values must stay as they are for stored rows to
                /// keep their meaning.
                /// </summary>
                public const string BlobDecoderType = "BLOB_DECODER_TYPE";
            }
        }

        /// <summary>
        /// CULTURE_ID is declared here and in OspreyConfig.Columns.CultureId, each class with its
        /// own copy.
        /// </summary>
        public static class Cultures
        {
            public const string TableName = "CULTURES";

            public static class Columns
            {
                /// <summary>
                /// Same CULTURE_ID value as OspreyConfig.Columns.CultureId.
                /// </summary>
                public const string CultureId = "CULTURE_ID";
                public const string CultureName = "CULTURE_NAME";
                /// <summary>
                /// The member name is spelled Desciption, but the column it stands for is
                /// DESCRIPTION.
                /// </summary>
                public const string Desciption = "DESCRIPTION";
                /// <summary>
                /// DISPLAY_NAME is a separate column from CULTURE_NAME and DESCRIPTION.
                /// </summary>
                public const string DisplayName = "DISPLAY_NAME";
            }
        }

        /// <summary>
        /// No TableName is declared here, so only the column names are shared. The table name has
        /// to come from the caller.
        /// </summary>
        public static class CurrentSensorTypes
        {
            /// <summary>
            /// All three values share the CURRENT_SENSOR_TYPE_ prefix while the member names Id,
            /// Name and Unit do not. They only read clearly when qualified by this class name.
            /// </summary>
            public static class Columns
            {
                public const string Id = "CURRENT_SENSOR_TYPE_ID";
                public const string Name = "CURRENT_SENSOR_TYPE_NAME";
                public const string Unit = "CURRENT_SENSOR_TYPE_UNIT";
            }
        }

        /// <summary>
        /// FROM_DATE and TO_DATE are not among MDataBlocks.Columns. Code that needs these names has
        /// to take them from this class, even though both classes name the same table.
        /// </summary>
        public static class DateRange
        {
            /// <summary>
            /// This points at the same table as MDataBlocks.TableName. It holds only the date
            /// columns used for ranges.
            /// </summary>
            public const string TableName = "MDATA_BLOCKS";

            public static class Columns
            {
                /// <summary>
                /// FROM_DATE and TO_DATE are plain names with no _UTC suffix, unlike TIMESTAMP_UTC
                /// and MEASUREMENT_DATE_UTC in the measurement tables.
                /// </summary>
                public const string FromDate = "FROM_DATE";
                public const string ToDate = "TO_DATE";
            }
        }

        /// <summary>
        /// Only an id and a name are declared for this table.
        /// </summary>
        public static class ExceedanceParameters
        {
            public const string TableName = "EXCEEDANCE_PARAMETERS";

            public static class Columns
            {
                public const string ParameterId = "PARAMETER_ID";
                public const string ParameterName = "PARAMETER_NAME";
            }
        }

        /// <summary>
        /// BlobDecoderDal reads and writes this table through GetFieldMapper and InsertFieldMapper,
        /// looking up one row per FieldMapperTypes value.
        /// </summary>
        public static class FieldMappers
        {
            public const string TableName = "FIELD_MAPPERS";

            public static class Columns
            {
                /// <summary>
                /// This is written and read as the Int32 value of a FieldMapperTypes member.
                /// Renumbering that enum would point existing rows at other mapper types.
                /// </summary>
                public const string FieldMapperType = "FIELD_MAPPER_TYPE";
                /// <summary>
                /// This holds a BinaryFormatter image. GetFieldMapper returns null when the column
                /// is DBNull and otherwise deserializes the bytes into a FieldMapper.
                /// </summary>
                public const string FieldMapper = "FIELD_MAPPER";
            }
        }

        /// <summary>
        /// The member names here are written in capitals like the values themselves, unlike most
        /// other Columns classes, so NAME here and Name in GraphNode hold the same string.
        /// </summary>
        public static class GraphAnalysisFunctions
        {
            public const string TableName = "GRAPH_ANALYSIS_FUNCTIONS";

            public static class Columns
            {
                /// <summary>
                /// NAME is also GraphNode.Columns.Name. The two classes declare it under different
                /// member casing.
                /// </summary>
                public const string NAME = "NAME";
                /// <summary>
                /// This column name also appears in GraphNode, PQParameters and
                /// MonitorParameterTypes. The shared name is what links those rows.
                /// </summary>
                public const string MONITOR_PARAMETER_TYPE_ID = "MONITOR_PARAMETER_TYPE_ID";
                /// <summary>
                /// FUNCTION_BODY, ARGUMENTS and HARMONIC_SELECTIONS are declared only in this
                /// class.
                /// </summary>
                public const string FUNCTION_BODY = "FUNCTION_BODY";
                public const string ARGUMENTS = "ARGUMENTS";
                public const string HARMONIC_SELECTIONS = "HARMONIC_SELECTIONS";
            }
        }

        /// <summary>
        /// The class name is singular while its table name, GRAPH_NODES, is plural.
        /// </summary>
        public static class GraphNode
        {
            public const string TableName = "GRAPH_NODES";
            public static class Columns
            {
                /// <summary>
                /// SHORT_NAME and LONG_NAME are separate from NAME, so a graph node row carries
                /// three name columns.
                /// </summary>
                public const string Name = "NAME";
                public const string ShortName = "SHORT_NAME";
                public const string LongName = "LONG_NAME";
                /// <summary>
                /// SEQUENCE_NUMBER is declared only in this class.
                /// </summary>
                public const string SequenceNumber = "SEQUENCE_NUMBER";
                /// <summary>
                /// IS_DEFAULT follows the IS_ prefix that this table uses for its flag columns,
                /// like the five flags further down.
                /// </summary>
                public const string IsDefault = "IS_DEFAULT";
                /// <summary>
                /// The member is named ParentName, but the column it stands for is PARENT.
                /// </summary>
                public const string ParentName = "PARENT";
                /// <summary>
                /// SqlTable and SqlColumn hold table and column names as data. The values stored
                /// there are expected to match the constants in this file, so renaming a column
                /// here can break graph nodes that are already saved.
                /// </summary>
                public const string SqlColumn = "SQL_COLUMN";
                public const string SqlTable = "SQL_TABLE";
                /// <summary>
                /// MONITOR_DATA_STRUCTURE_ID is also declared in
                /// PQParameters.Columns.MonitorDataStructureId.
                /// </summary>
                public const string MonitorDataStructureId = "MONITOR_DATA_STRUCTURE_ID";
                public const string MonitorParameterTypeId = "MONITOR_PARAMETER_TYPE_ID";
                /// <summary>
                /// CHANNEL_NUMBER stores the channel as a value, whereas the measurement tables put
                /// the channel into the column name as a 1 to 4 suffix.
                /// </summary>
                public const string ChannelNumber = "CHANNEL_NUMBER";
                /// <summary>
                /// The five IS_ flags that follow share the IS_ prefix. IS_TEN_MIN_PERIOD_ONLY
                /// spells TEN_MIN out rather than using the 10M of the MDATA_10M table name.
                /// </summary>
                public const string IsHarmonic = "IS_HARMONIC";
                public const string IsFreqBand = "IS_FREQ_BAND";
                public const string IsTenMinPeriodOnly = "IS_TEN_MIN_PERIOD_ONLY";
                public const string IsSpectrum = "IS_SPECTRUM";
                public const string IsPhasor = "IS_PHASOR";
            }
        }

        /// <summary>
        /// Configurations are keyed by INSTRUMENT_CONFIG_KEY, with the meter, meter point, insert
        /// time and the configuration itself alongside.
        /// </summary>
        public static class InstrumentConfigurations
        {
            public const string TableName = "INSTRUMENT_CONFIGURATIONS"; 

            public static class Columns
            {
                /// <summary>
                /// Same METER_ID value as Meters.Columns.MeterId.
                /// </summary>
                public const string MeterId = "METER_ID";
                public const string InstrumentConfigKey = "INSTRUMENT_CONFIG_KEY";
                /// <summary>
                /// The member is spelled MeterPointID with ID in capitals, where most classes use
                /// MeterPointId. The value is the same METER_POINT_ID.
                /// </summary>
                public const string MeterPointID = "METER_POINT_ID";
                /// <summary>
                /// INSERT_TIME here has no _UTC suffix, while Segments keeps INSERT_TIME_UTC under
                /// the member FromDateUTC.
                /// </summary>
                public const string InsertTime = "INSERT_TIME";
                /// <summary>
                /// CONFIGURATION is declared only in this class.
                /// </summary>
                public const string Configuration = "CONFIGURATION";
            }
        }

        /// <summary>
        /// Each log row points to its type through LOG_TYPE_ID, a name that LogTypes also declares.
        /// </summary>
        public static class LogEntries
        {
            public const string TableName = "LOG_ENTRIES";

            public static class Columns
            {
                /// <summary>
                /// DATE_LOGGED is this table's own time column. The measurement tables'
                /// TIMESTAMP_UTC is not declared here.
                /// </summary>
                public const string DateLogged = "DATE_LOGGED";
                public const string LogMessage = "LOG_MESSAGE";
                /// <summary>
                /// LOG_LEVEL and LOG_LEVEL_ID are two different columns, one under LogLevel and one
                /// under LogLevelId.
                /// </summary>
                public const string LogLevel = "LOG_LEVEL";
                public const string Logger = "LOGGER";
                /// <summary>
                /// EXCEPTION_MSG shortens MESSAGE to MSG. EXCEPTION, further down under the member
                /// Exception, is a separate column.
                /// </summary>
                public const string ExceptionMessage = "EXCEPTION_MSG";
                public const string ThreadName = "THREAD_NAME";
                public const string MachineName = "MACHINE_NAME";
                public const string LogLevelId = "LOG_LEVEL_ID";
                /// <summary>
                /// Same LOG_TYPE_ID value as LogTypes.Columns.LogTypeId.
                /// </summary>
                public const string LogTypeId = "LOG_TYPE_ID";
                /// <summary>
                /// LOG_NAMESPACE, LOG_CODE and LOG_PARAMETERS all keep the LOG_ prefix, unlike
                /// LOGGER, HASH and USERNAME.
                /// </summary>
                public const string LogNamespace = "LOG_NAMESPACE";
                public const string LogCode = "LOG_CODE";
                public const string LogParameters = "LOG_PARAMETERS";
                /// <summary>
                /// This holds EXCEPTION, while ExceptionMessage holds EXCEPTION_MSG. Searching for
                /// one value also finds the other as a prefix.
                /// </summary>
                public const string Exception = "EXCEPTION";
                public const string Hash = "HASH";
                /// <summary>
                /// USERNAME and OSPREY_USER are two separate user columns.
                /// </summary>
                public const string Username = "USERNAME";
                public const string OspreyUser = "OSPREY_USER";


            }
        }

        /// <summary>
        /// LOG_TYPES holds the type names for LOG_TYPE_ID in LogEntries.
        /// </summary>
        public static class LogTypes
        {
            public const string TableName = "LOG_TYPES";

            public static class Columns
            {
                public const string LogTypeId = "LOG_TYPE_ID";
                public const string LogTypeName = "LOG_TYPE_NAME";
            }
        }

        /// <summary>
        /// This table and MData3S, MDataBlocks and MDataVar share most column names. Suffixes 1 to
        /// 4 pick the channel and TOTAL marks the summed value, so a change to one name usually has
        /// to be made in each of those tables too.
        /// </summary>
        public static class MData10M
        {
            /// <summary>
            /// MDATA_10M is the only trend table here with FLICKER_PLT_FLAG-style PLT_FLAG and
            /// MIN/MAX columns alongside the plain ones.
            /// </summary>
            public const string TableName = "MDATA_10M";

            public static class Columns
            {
                /// <summary>
                /// TIMESTAMP_UTC and MEASUREMENT_DATE_UTC are declared in every measurement table
                /// class in this file, each time under the same two member names.
                /// </summary>
                public const string TimestampUtc = "TIMESTAMP_UTC";
                public const string MeasurementDateUtc = "MEASUREMENT_DATE_UTC";
                /// <summary>
                /// IS_TIME_SYNCED and IS_GPS_LOCKED appear only in the 10M, 3S, block and VAR
                /// classes among the measurement tables.
                /// </summary>
                public const string IsTimeSynced = "IS_TIME_SYNCED";
                public const string IsGpsLocked = "IS_GPS_LOCKED";
                /// <summary>
                /// DATA_STATUS_ID is declared in each measurement table class except MDataEvents.
                /// </summary>
                public const string DataStatusId = "DATA_STATUS_ID";
                public const string ServiceProviderId = "SERVICE_PROVIDER_ID";
                public const string MeterId = "METER_ID";
                public const string MeterPointId = "METER_POINT_ID";
                /// <summary>
                /// SEG_ID has the same value as Segments.Columns.SegId. It is also the parameter
                /// name BlobDecoderDal gives a segment id.
                /// </summary>
                public const string SegId = "SEG_ID";
                /// <summary>
                /// Each measurement table class repeats ROW_ID under RowId, and Tables.RowIdColumn
                /// is the one copy outside them.
                /// </summary>
                public const string RowId = "ROW_ID";
                /// <summary>
                /// IEC_CONF_FLAG is declared in the 10M, 3S and VAR classes. MDataBlocks has no
                /// such column.
                /// </summary>
                public const string IecConfFlag = "IEC_CONF_FLAG";
                /// <summary>
                /// The member is named FlickerFlag, but the column it stands for is PLT_FLAG.
                /// </summary>
                public const string FlickerFlag = "PLT_FLAG";
                /// <summary>
                /// FREQ is the frequency column here. The OP and SP tables use RAW_FREQ and
                /// FILTER_FREQ instead, and MData10SF uses M_FREQUENCY.
                /// </summary>
                public const string Freq = "FREQ";
                /// <summary>
                /// PERIOD is also declared in MData3S, MDataBlocks, MDataVar and MDataWaves.
                /// MDataContWaves uses the plural PERIODS.
                /// </summary>
                public const string Period = "PERIOD";
                /// <summary>
                /// CYCLECOUNT has no underscore inside it, unlike most names of two words here.
                /// MDataBlocks and MDataCycles do not declare it.
                /// </summary>
                public const string CycleCount = "CYCLECOUNT";
                /// <summary>
                /// Each family of channel columns is written out one const per suffix, so no code
                /// here builds a name from a prefix and a number; a new channel would need a const
                /// in every table class.
                /// </summary>
                public const string VRms1 = "V_RMS_1";
                public const string VRms2 = "V_RMS_2";
                public const string VRms3 = "V_RMS_3";
                public const string VRms4 = "V_RMS_4";
                /// <summary>
                /// V_AVG_n is declared in the 10M, 3S, block and VAR classes but not in
                /// MDataCycles.
                /// </summary>
                public const string VAvg1 = "V_AVG_1";
                public const string VAvg2 = "V_AVG_2";
                public const string VAvg3 = "V_AVG_3";
                public const string VAvg4 = "V_AVG_4";
                /// <summary>
                /// V_RMS_PCT_n is also declared in MDataCycles, which otherwise drops several of
                /// these families.
                /// </summary>
                public const string VRmsPct1 = "V_RMS_PCT_1";
                public const string VRmsPct2 = "V_RMS_PCT_2";
                public const string VRmsPct3 = "V_RMS_PCT_3";
                public const string VRmsPct4 = "V_RMS_PCT_4";
                public const string IRms1 = "I_RMS_1";
                public const string IRms2 = "I_RMS_2";
                public const string IRms3 = "I_RMS_3";
                public const string IRms4 = "I_RMS_4";
                public const string IAvg1 = "I_AVG_1";
                public const string IAvg2 = "I_AVG_2";
                public const string IAvg3 = "I_AVG_3";
                public const string IAvg4 = "I_AVG_4";
                /// <summary>
                /// I_RIPPLE_n has no voltage counterpart in any table class here.
                /// </summary>
                public const string IRipple1 = "I_RIPPLE_1";
                public const string IRipple2 = "I_RIPPLE_2";
                public const string IRipple3 = "I_RIPPLE_3";
                public const string IRipple4 = "I_RIPPLE_4";
                public const string IThd1 = "I_THD_1";
                public const string IThd2 = "I_THD_2";
                public const string IThd3 = "I_THD_3";
                public const string IThd4 = "I_THD_4";
                /// <summary>
                /// I_UNBALANCE, like V_UNBALANCE, has no channel suffix. In this table each also
                /// has _MIN and _MAX forms.
                /// </summary>
                public const string IUnbalance = "I_UNBALANCE";
                /// <summary>
                /// The POS, NEG and ZERO magnitude columns have no channel suffix and no TOTAL.
                /// </summary>
                public const string IPosMag = "I_POS_MAG";
                public const string INegMag = "I_NEG_MAG";
                public const string IZeroMag = "I_ZERO_MAG";
                /// <summary>
                /// P_n, Q_n and S_n each have a _TOTAL companion, as do their angle and factor
                /// forms, while the RMS, average and ripple families do not.
                /// </summary>
                public const string P1 = "P_1";
                public const string P2 = "P_2";
                public const string P3 = "P_3";
                public const string P4 = "P_4";
                public const string PTotal = "P_TOTAL";
                public const string Q1 = "Q_1";
                public const string Q2 = "Q_2";
                public const string Q3 = "Q_3";
                public const string Q4 = "Q_4";
                public const string QTotal = "Q_TOTAL";
                public const string S1 = "S_1";
                public const string S2 = "S_2";
                public const string S3 = "S_3";
                public const string S4 = "S_4";
                public const string STotal = "S_TOTAL";
                public const string PAngle1 = "P_ANGLE_1";
                public const string PAngle2 = "P_ANGLE_2";
                public const string PAngle3 = "P_ANGLE_3";
                public const string PAngle4 = "P_ANGLE_4";
                public const string PAngleTotal = "P_ANGLE_TOTAL";
                public const string PFactor1 = "P_FACTOR_1";
                public const string PFactor2 = "P_FACTOR_2";
                public const string PFactor3 = "P_FACTOR_3";
                public const string PFactor4 = "P_FACTOR_4";
                public const string PFactorTotal = "P_FACTOR_TOTAL";
                /// <summary>
                /// V_RMS_UNDER_n and V_RMS_OVER_n come as a pair of four columns each, with no
                /// current counterpart.
                /// </summary>
                public const string VRmsUnder1 = "V_RMS_UNDER_1";
                public const string VRmsUnder2 = "V_RMS_UNDER_2";
                public const string VRmsUnder3 = "V_RMS_UNDER_3";
                public const string VRmsUnder4 = "V_RMS_UNDER_4";
                public const string VRmsOver1 = "V_RMS_OVER_1";
                public const string VRmsOver2 = "V_RMS_OVER_2";
                public const string VRmsOver3 = "V_RMS_OVER_3";
                public const string VRmsOver4 = "V_RMS_OVER_4";
                public const string VThd1 = "V_THD_1";
                public const string VThd2 = "V_THD_2";
                public const string VThd3 = "V_THD_3";
                public const string VThd4 = "V_THD_4";
                public const string VUnbalance = "V_UNBALANCE";
                public const string VPosMag = "V_POS_MAG";
                public const string VNegMag = "V_NEG_MAG";
                public const string VZeroMag = "V_ZERO_MAG";
                /// <summary>
                /// FLICKER_PST_n and FLICKER_PLT_n are per channel, while the single PLT_FLAG
                /// column above has no channel suffix.
                /// </summary>
                public const string FlickerPst1 = "FLICKER_PST_1";
                public const string FlickerPst2 = "FLICKER_PST_2";
                public const string FlickerPst3 = "FLICKER_PST_3";
                public const string FlickerPst4 = "FLICKER_PST_4";
                public const string FlickerPlt1 = "FLICKER_PLT_1";
                public const string FlickerPlt2 = "FLICKER_PLT_2";
                public const string FlickerPlt3 = "FLICKER_PLT_3";
                public const string FlickerPlt4 = "FLICKER_PLT_4";
                /// <summary>
                /// CREST_FACTOR_n here becomes CREST_n in MDataCycles.
                /// </summary>
                public const string CrestFactor1 = "CREST_FACTOR_1";
                public const string CrestFactor2 = "CREST_FACTOR_2";
                public const string CrestFactor3 = "CREST_FACTOR_3";
                public const string CrestFactor4 = "CREST_FACTOR_4";
                /// <summary>
                /// K_FACTOR_n is declared in the 10M, 3S, block and VAR classes, each with four
                /// channels.
                /// </summary>
                public const string KFactor1 = "K_FACTOR_1";
                public const string KFactor2 = "K_FACTOR_2";
                public const string KFactor3 = "K_FACTOR_3";
                public const string KFactor4 = "K_FACTOR_4";
                public const string VFund1 = "V_FUND_1";
                public const string VFund2 = "V_FUND_2";
                public const string VFund3 = "V_FUND_3";
                public const string VFund4 = "V_FUND_4";
                /// <summary>
                /// V_FUND_PCT_n has no current counterpart, so there is no I_FUND_PCT_n.
                /// </summary>
                public const string VFundPct1 = "V_FUND_PCT_1";
                public const string VFundPct2 = "V_FUND_PCT_2";
                public const string VFundPct3 = "V_FUND_PCT_3";
                public const string VFundPct4 = "V_FUND_PCT_4";
                public const string IFund1 = "I_FUND_1";
                public const string IFund2 = "I_FUND_2";
                public const string IFund3 = "I_FUND_3";
                public const string IFund4 = "I_FUND_4";
                /// <summary>
                /// The P, Q and S fundamental families each end with a _FUND_TOTAL column, followed
                /// by angle and factor forms with their own totals.
                /// </summary>
                public const string PFund1 = "P_FUND_1";
                public const string PFund2 = "P_FUND_2";
                public const string PFund3 = "P_FUND_3";
                public const string PFund4 = "P_FUND_4";
                public const string PFundTotal = "P_FUND_TOTAL";
                public const string QFund1 = "Q_FUND_1";
                public const string QFund2 = "Q_FUND_2";
                public const string QFund3 = "Q_FUND_3";
                public const string QFund4 = "Q_FUND_4";
                public const string QFundTotal = "Q_FUND_TOTAL";
                public const string SFund1 = "S_FUND_1";
                public const string SFund2 = "S_FUND_2";
                public const string SFund3 = "S_FUND_3";
                public const string SFund4 = "S_FUND_4";
                public const string SFundTotal = "S_FUND_TOTAL";
                public const string PAngleFund1 = "P_ANGLE_FUND_1";
                public const string PAngleFund2 = "P_ANGLE_FUND_2";
                public const string PAngleFund3 = "P_ANGLE_FUND_3";
                public const string PAngleFund4 = "P_ANGLE_FUND_4";
                public const string PAngleFundTotal = "P_ANGLE_FUND_TOTAL";
                public const string PFactorFund1 = "P_FACTOR_FUND_1";
                public const string PFactorFund2 = "P_FACTOR_FUND_2";
                public const string PFactorFund3 = "P_FACTOR_FUND_3";
                public const string PFactorFund4 = "P_FACTOR_FUND_4";
                public const string PFactorFundTotal = "P_FACTOR_FUND_TOTAL";
                /// <summary>
                /// The IMP and EXP families repeat the P, Q, S, angle and factor layout, each with
                /// a TOTAL column, so each adds 25 names per table.
                /// </summary>
                public const string PImp1 = "P_IMP_1";
                public const string PImp2 = "P_IMP_2";
                public const string PImp3 = "P_IMP_3";
                public const string PImp4 = "P_IMP_4";
                public const string PImpTotal = "P_IMP_TOTAL";
                public const string QImp1 = "Q_IMP_1";
                public const string QImp2 = "Q_IMP_2";
                public const string QImp3 = "Q_IMP_3";
                public const string QImp4 = "Q_IMP_4";
                public const string QImpTotal = "Q_IMP_TOTAL";
                public const string SImp1 = "S_IMP_1";
                public const string SImp2 = "S_IMP_2";
                public const string SImp3 = "S_IMP_3";
                public const string SImp4 = "S_IMP_4";
                public const string SImpTotal = "S_IMP_TOTAL";
                public const string PAngleImp1 = "P_ANGLE_IMP_1";
                public const string PAngleImp2 = "P_ANGLE_IMP_2";
                public const string PAngleImp3 = "P_ANGLE_IMP_3";
                public const string PAngleImp4 = "P_ANGLE_IMP_4";
                public const string PAngleImpTotal = "P_ANGLE_IMP_TOTAL";
                public const string PFactorImp1 = "P_FACTOR_IMP_1";
                public const string PFactorImp2 = "P_FACTOR_IMP_2";
                public const string PFactorImp3 = "P_FACTOR_IMP_3";
                public const string PFactorImp4 = "P_FACTOR_IMP_4";
                public const string PFactorImpTotal = "P_FACTOR_IMP_TOTAL";
                public const string PExp1 = "P_EXP_1";
                public const string PExp2 = "P_EXP_2";
                public const string PExp3 = "P_EXP_3";
                public const string PExp4 = "P_EXP_4";
                public const string PExpTotal = "P_EXP_TOTAL";
                public const string QExp1 = "Q_EXP_1";
                public const string QExp2 = "Q_EXP_2";
                public const string QExp3 = "Q_EXP_3";
                public const string QExp4 = "Q_EXP_4";
                public const string QExpTotal = "Q_EXP_TOTAL";
                public const string SExp1 = "S_EXP_1";
                public const string SExp2 = "S_EXP_2";
                public const string SExp3 = "S_EXP_3";
                public const string SExp4 = "S_EXP_4";
                public const string SExpTotal = "S_EXP_TOTAL";
                public const string PAngleExp1 = "P_ANGLE_EXP_1";
                public const string PAngleExp2 = "P_ANGLE_EXP_2";
                public const string PAngleExp3 = "P_ANGLE_EXP_3";
                public const string PAngleExp4 = "P_ANGLE_EXP_4";
                public const string PAngleExpTotal = "P_ANGLE_EXP_TOTAL";
                public const string PFactorExp1 = "P_FACTOR_EXP_1";
                public const string PFactorExp2 = "P_FACTOR_EXP_2";
                public const string PFactorExp3 = "P_FACTOR_EXP_3";
                public const string PFactorExp4 = "P_FACTOR_EXP_4";
                public const string PFactorExpTotal = "P_FACTOR_EXP_TOTAL";
                /// <summary>
                /// The MIN and MAX columns exist only in this table and in MDataHarm10M, not in the
                /// 3 s or block tables.
                /// </summary>
                public const string FrequencyMin = "FREQUENCY_MIN";
                /// <summary>
                /// FREQUENCY_MIN and FREQUENCY_MAX spell FREQUENCY in full, while the plain column
                /// in this table is FREQ.
                /// </summary>
                public const string FrequencyMax = "FREQUENCY_MAX";
                public const string VRmsMin1 = "V_RMS_MIN_1";
                public const string VRmsMin2 = "V_RMS_MIN_2";
                public const string VRmsMin3 = "V_RMS_MIN_3";
                public const string VRmsMin4 = "V_RMS_MIN_4";
                public const string VRmsMax1 = "V_RMS_MAX_1";
                public const string VRmsMax2 = "V_RMS_MAX_2";
                public const string VRmsMax3 = "V_RMS_MAX_3";
                public const string VRmsMax4 = "V_RMS_MAX_4";
                public const string VRmsPctMin1 = "V_RMS_PCT_MIN_1";
                public const string VRmsPctMin2 = "V_RMS_PCT_MIN_2";
                public const string VRmsPctMin3 = "V_RMS_PCT_MIN_3";
                public const string VRmsPctMin4 = "V_RMS_PCT_MIN_4";
                public const string VRmsPctMax1 = "V_RMS_PCT_MAX_1";
                public const string VRmsPctMax2 = "V_RMS_PCT_MAX_2";
                public const string VRmsPctMax3 = "V_RMS_PCT_MAX_3";
                public const string VRmsPctMax4 = "V_RMS_PCT_MAX_4";
                public const string VThdMin1 = "V_THD_MIN_1";
                public const string VThdMin2 = "V_THD_MIN_2";
                public const string VThdMin3 = "V_THD_MIN_3";
                public const string VThdMin4 = "V_THD_MIN_4";
                public const string VThdMax1 = "V_THD_MAX_1";
                public const string VThdMax2 = "V_THD_MAX_2";
                public const string VThdMax3 = "V_THD_MAX_3";
                public const string VThdMax4 = "V_THD_MAX_4";
                /// <summary>
                /// V_UNBALANCE_MIN and _MAX have no channel suffix, matching V_UNBALANCE.
                /// </summary>
                public const string VUnbalanceMin = "V_UNBALANCE_MIN";
                public const string VUnbalanceMax = "V_UNBALANCE_MAX";
                public const string IRmsMin1 = "I_RMS_MIN_1";
                public const string IRmsMin2 = "I_RMS_MIN_2";
                public const string IRmsMin3 = "I_RMS_MIN_3";
                public const string IRmsMin4 = "I_RMS_MIN_4";
                public const string IRmsMax1 = "I_RMS_MAX_1";
                public const string IRmsMax2 = "I_RMS_MAX_2";
                public const string IRmsMax3 = "I_RMS_MAX_3";
                public const string IRmsMax4 = "I_RMS_MAX_4";
                public const string IThdMin1 = "I_THD_MIN_1";
                public const string IThdMin2 = "I_THD_MIN_2";
                public const string IThdMin3 = "I_THD_MIN_3";
                public const string IThdMin4 = "I_THD_MIN_4";
                public const string IThdMax1 = "I_THD_MAX_1";
                public const string IThdMax2 = "I_THD_MAX_2";
                public const string IThdMax3 = "I_THD_MAX_3";
                public const string IThdMax4 = "I_THD_MAX_4";
                /// <summary>
                /// I_UNBALANCE_MIN and _MAX have no channel suffix, matching I_UNBALANCE.
                /// </summary>
                public const string IUnbalanceMin = "I_UNBALANCE_MIN";
                public const string IUnbalanceMax = "I_UNBALANCE_MAX";
                /// <summary>
                /// The crest and K factor MIN/MAX names keep the full CREST_FACTOR and K_FACTOR
                /// stems, and put MIN or MAX before the channel number.
                /// </summary>
                public const string CrestFactorMin1 = "CREST_FACTOR_MIN_1";
                public const string CrestFactorMin2 = "CREST_FACTOR_MIN_2";
                public const string CrestFactorMin3 = "CREST_FACTOR_MIN_3";
                public const string CrestFactorMin4 = "CREST_FACTOR_MIN_4";
                public const string CrestFactorMax1 = "CREST_FACTOR_MAX_1";
                public const string CrestFactorMax2 = "CREST_FACTOR_MAX_2";
                public const string CrestFactorMax3 = "CREST_FACTOR_MAX_3";
                public const string CrestFactorMax4 = "CREST_FACTOR_MAX_4";
                public const string KFactorMin1 = "K_FACTOR_MIN_1";
                public const string KFactorMin2 = "K_FACTOR_MIN_2";
                public const string KFactorMin3 = "K_FACTOR_MIN_3";
                public const string KFactorMin4 = "K_FACTOR_MIN_4";
                public const string KFactorMax1 = "K_FACTOR_MAX_1";
                public const string KFactorMax2 = "K_FACTOR_MAX_2";
                public const string KFactorMax3 = "K_FACTOR_MAX_3";
                public const string KFactorMax4 = "K_FACTOR_MAX_4";


            }
        }

        /// <summary>
        /// MDATA_10SF stores only frequency besides the shared key and time columns. It has no
        /// IS_TIME_SYNCED, IS_GPS_LOCKED or IEC_CONF_FLAG column.
        /// </summary>
        public static class MData10SF
        {
            public const string TableName = "MDATA_10SF";

            public static class Columns
            {
                public const string TimestampUtc = "TIMESTAMP_UTC";
                public const string MeasurementDateUtc = "MEASUREMENT_DATE_UTC";
                public const string DataStatusId = "DATA_STATUS_ID";
                public const string ServiceProviderId = "SERVICE_PROVIDER_ID";
                public const string MeterId = "METER_ID";
                public const string MeterPointId = "METER_POINT_ID";
                public const string SegId = "SEG_ID";
                public const string RowId = "ROW_ID";
                /// <summary>
                /// This is the only measurement column in this table, besides the shared key and
                /// timestamp columns.
                /// </summary>
                public const string MFrequency = "M_FREQUENCY";
            }
        }

        /// <summary>
        /// This class declares the same columns as MData10M, less the MIN/MAX columns and the
        /// PLT_FLAG column that MData10M declares under FlickerFlag.
        /// </summary>
        public static class MData3S
        {
            public const string TableName = "MDATA_3S";

            public static class Columns
            {
                public const string TimestampUtc = "TIMESTAMP_UTC";
                public const string MeasurementDateUtc = "MEASUREMENT_DATE_UTC";
                public const string IsTimeSynced = "IS_TIME_SYNCED";
                public const string IsGpsLocked = "IS_GPS_LOCKED";
                public const string DataStatusId = "DATA_STATUS_ID";
                public const string ServiceProviderId = "SERVICE_PROVIDER_ID";
                public const string MeterId = "METER_ID";
                public const string MeterPointId = "METER_POINT_ID";
                public const string SegId = "SEG_ID";
                public const string RowId = "ROW_ID";
                /// <summary>
                /// IEC_CONF_FLAG is present here, while the PLT_FLAG column that MData10M declares
                /// after it is not.
                /// </summary>
                public const string IecConfFlag = "IEC_CONF_FLAG";
                public const string Freq = "FREQ";
                public const string Period = "PERIOD";
                public const string CycleCount = "CYCLECOUNT";
                public const string VRms1 = "V_RMS_1";
                public const string VRms2 = "V_RMS_2";
                public const string VRms3 = "V_RMS_3";
                public const string VRms4 = "V_RMS_4";
                public const string VAvg1 = "V_AVG_1";
                public const string VAvg2 = "V_AVG_2";
                public const string VAvg3 = "V_AVG_3";
                public const string VAvg4 = "V_AVG_4";
                public const string VRmsPct1 = "V_RMS_PCT_1";
                public const string VRmsPct2 = "V_RMS_PCT_2";
                public const string VRmsPct3 = "V_RMS_PCT_3";
                public const string VRmsPct4 = "V_RMS_PCT_4";
                public const string IRms1 = "I_RMS_1";
                public const string IRms2 = "I_RMS_2";
                public const string IRms3 = "I_RMS_3";
                public const string IRms4 = "I_RMS_4";
                public const string IAvg1 = "I_AVG_1";
                public const string IAvg2 = "I_AVG_2";
                public const string IAvg3 = "I_AVG_3";
                public const string IAvg4 = "I_AVG_4";
                public const string IRipple1 = "I_RIPPLE_1";
                public const string IRipple2 = "I_RIPPLE_2";
                public const string IRipple3 = "I_RIPPLE_3";
                public const string IRipple4 = "I_RIPPLE_4";
                public const string IThd1 = "I_THD_1";
                public const string IThd2 = "I_THD_2";
                public const string IThd3 = "I_THD_3";
                public const string IThd4 = "I_THD_4";
                public const string IUnbalance = "I_UNBALANCE";
                public const string IPosMag = "I_POS_MAG";
                public const string INegMag = "I_NEG_MAG";
                public const string IZeroMag = "I_ZERO_MAG";
                public const string P1 = "P_1";
                public const string P2 = "P_2";
                public const string P3 = "P_3";
                public const string P4 = "P_4";
                public const string PTotal = "P_TOTAL";
                public const string Q1 = "Q_1";
                public const string Q2 = "Q_2";
                public const string Q3 = "Q_3";
                public const string Q4 = "Q_4";
                public const string QTotal = "Q_TOTAL";
                public const string S1 = "S_1";
                public const string S2 = "S_2";
                public const string S3 = "S_3";
                public const string S4 = "S_4";
                public const string STotal = "S_TOTAL";
                public const string PAngle1 = "P_ANGLE_1";
                public const string PAngle2 = "P_ANGLE_2";
                public const string PAngle3 = "P_ANGLE_3";
                public const string PAngle4 = "P_ANGLE_4";
                public const string PAngleTotal = "P_ANGLE_TOTAL";
                public const string PFactor1 = "P_FACTOR_1";
                public const string PFactor2 = "P_FACTOR_2";
                public const string PFactor3 = "P_FACTOR_3";
                public const string PFactor4 = "P_FACTOR_4";
                public const string PFactorTotal = "P_FACTOR_TOTAL";
                public const string VRmsUnder1 = "V_RMS_UNDER_1";
                public const string VRmsUnder2 = "V_RMS_UNDER_2";
                public const string VRmsUnder3 = "V_RMS_UNDER_3";
                public const string VRmsUnder4 = "V_RMS_UNDER_4";
                public const string VRmsOver1 = "V_RMS_OVER_1";
                public const string VRmsOver2 = "V_RMS_OVER_2";
                public const string VRmsOver3 = "V_RMS_OVER_3";
                public const string VRmsOver4 = "V_RMS_OVER_4";
                public const string VThd1 = "V_THD_1";
                public const string VThd2 = "V_THD_2";
                public const string VThd3 = "V_THD_3";
                public const string VThd4 = "V_THD_4";
                public const string VUnbalance = "V_UNBALANCE";
                public const string VPosMag = "V_POS_MAG";
                public const string VNegMag = "V_NEG_MAG";
                public const string VZeroMag = "V_ZERO_MAG";
                public const string FlickerPst1 = "FLICKER_PST_1";
                public const string FlickerPst2 = "FLICKER_PST_2";
                public const string FlickerPst3 = "FLICKER_PST_3";
                public const string FlickerPst4 = "FLICKER_PST_4";
                public const string FlickerPlt1 = "FLICKER_PLT_1";
                public const string FlickerPlt2 = "FLICKER_PLT_2";
                public const string FlickerPlt3 = "FLICKER_PLT_3";
                public const string FlickerPlt4 = "FLICKER_PLT_4";
                public const string CrestFactor1 = "CREST_FACTOR_1";
                public const string CrestFactor2 = "CREST_FACTOR_2";
                public const string CrestFactor3 = "CREST_FACTOR_3";
                public const string CrestFactor4 = "CREST_FACTOR_4";
                public const string KFactor1 = "K_FACTOR_1";
                public const string KFactor2 = "K_FACTOR_2";
                public const string KFactor3 = "K_FACTOR_3";
                public const string KFactor4 = "K_FACTOR_4";
                public const string VFund1 = "V_FUND_1";
                public const string VFund2 = "V_FUND_2";
                public const string VFund3 = "V_FUND_3";
                public const string VFund4 = "V_FUND_4";
                public const string VFundPct1 = "V_FUND_PCT_1";
                public const string VFundPct2 = "V_FUND_PCT_2";
                public const string VFundPct3 = "V_FUND_PCT_3";
                public const string VFundPct4 = "V_FUND_PCT_4";
                public const string IFund1 = "I_FUND_1";
                public const string IFund2 = "I_FUND_2";
                public const string IFund3 = "I_FUND_3";
                public const string IFund4 = "I_FUND_4";
                public const string PFund1 = "P_FUND_1";
                public const string PFund2 = "P_FUND_2";
                public const string PFund3 = "P_FUND_3";
                public const string PFund4 = "P_FUND_4";
                public const string PFundTotal = "P_FUND_TOTAL";
                public const string QFund1 = "Q_FUND_1";
                public const string QFund2 = "Q_FUND_2";
                public const string QFund3 = "Q_FUND_3";
                public const string QFund4 = "Q_FUND_4";
                public const string QFundTotal = "Q_FUND_TOTAL";
                public const string SFund1 = "S_FUND_1";
                public const string SFund2 = "S_FUND_2";
                public const string SFund3 = "S_FUND_3";
                public const string SFund4 = "S_FUND_4";
                public const string SFundTotal = "S_FUND_TOTAL";
                public const string PAngleFund1 = "P_ANGLE_FUND_1";
                public const string PAngleFund2 = "P_ANGLE_FUND_2";
                public const string PAngleFund3 = "P_ANGLE_FUND_3";
                public const string PAngleFund4 = "P_ANGLE_FUND_4";
                public const string PAngleFundTotal = "P_ANGLE_FUND_TOTAL";
                public const string PFactorFund1 = "P_FACTOR_FUND_1";
                public const string PFactorFund2 = "P_FACTOR_FUND_2";
                public const string PFactorFund3 = "P_FACTOR_FUND_3";
                public const string PFactorFund4 = "P_FACTOR_FUND_4";
                public const string PFactorFundTotal = "P_FACTOR_FUND_TOTAL";
                public const string PImp1 = "P_IMP_1";
                public const string PImp2 = "P_IMP_2";
                public const string PImp3 = "P_IMP_3";
                public const string PImp4 = "P_IMP_4";
                public const string PImpTotal = "P_IMP_TOTAL";
                public const string QImp1 = "Q_IMP_1";
                public const string QImp2 = "Q_IMP_2";
                public const string QImp3 = "Q_IMP_3";
                public const string QImp4 = "Q_IMP_4";
                public const string QImpTotal = "Q_IMP_TOTAL";
                public const string SImp1 = "S_IMP_1";
                public const string SImp2 = "S_IMP_2";
                public const string SImp3 = "S_IMP_3";
                public const string SImp4 = "S_IMP_4";
                public const string SImpTotal = "S_IMP_TOTAL";
                public const string PAngleImp1 = "P_ANGLE_IMP_1";
                public const string PAngleImp2 = "P_ANGLE_IMP_2";
                public const string PAngleImp3 = "P_ANGLE_IMP_3";
                public const string PAngleImp4 = "P_ANGLE_IMP_4";
                public const string PAngleImpTotal = "P_ANGLE_IMP_TOTAL";
                public const string PFactorImp1 = "P_FACTOR_IMP_1";
                public const string PFactorImp2 = "P_FACTOR_IMP_2";
                public const string PFactorImp3 = "P_FACTOR_IMP_3";
                public const string PFactorImp4 = "P_FACTOR_IMP_4";
                public const string PFactorImpTotal = "P_FACTOR_IMP_TOTAL";
                public const string PExp1 = "P_EXP_1";
                public const string PExp2 = "P_EXP_2";
                public const string PExp3 = "P_EXP_3";
                public const string PExp4 = "P_EXP_4";
                public const string PExpTotal = "P_EXP_TOTAL";
                public const string QExp1 = "Q_EXP_1";
                public const string QExp2 = "Q_EXP_2";
                public const string QExp3 = "Q_EXP_3";
                public const string QExp4 = "Q_EXP_4";
                public const string QExpTotal = "Q_EXP_TOTAL";
                public const string SExp1 = "S_EXP_1";
                public const string SExp2 = "S_EXP_2";
                public const string SExp3 = "S_EXP_3";
                public const string SExp4 = "S_EXP_4";
                public const string SExpTotal = "S_EXP_TOTAL";
                public const string PAngleExp1 = "P_ANGLE_EXP_1";
                public const string PAngleExp2 = "P_ANGLE_EXP_2";
                public const string PAngleExp3 = "P_ANGLE_EXP_3";
                public const string PAngleExp4 = "P_ANGLE_EXP_4";
                public const string PAngleExpTotal = "P_ANGLE_EXP_TOTAL";
                public const string PFactorExp1 = "P_FACTOR_EXP_1";
                public const string PFactorExp2 = "P_FACTOR_EXP_2";
                public const string PFactorExp3 = "P_FACTOR_EXP_3";
                public const string PFactorExp4 = "P_FACTOR_EXP_4";
                public const string PFactorExpTotal = "P_FACTOR_EXP_TOTAL";
            }
        }
        
        /// <summary>
        /// Only the table name is shared for this table. No column names are declared.
        /// </summary>
        public static class MDataBilling
        {
            public const string TableName = "MDATA_BILLING";
        }
        
        /// <summary>
        /// Unlike MData10M and MDataVar, this class declares no IEC_CONF_FLAG or CYCLECOUNT column.
        /// It adds the sequence angles and the fundamental angles.
        /// </summary>
        public static class MDataBlocks
        {
            /// <summary>
            /// Same value as DateRange.TableName. Each class declares it on its own.
            /// </summary>
            public const string TableName = "MDATA_BLOCKS";

            public static class Columns
            {
                public const string TimestampUtc = "TIMESTAMP_UTC";
                public const string MeasurementDateUtc = "MEASUREMENT_DATE_UTC";
                public const string IsTimeSynced = "IS_TIME_SYNCED";
                public const string IsGpsLocked = "IS_GPS_LOCKED";
                public const string DataStatusId = "DATA_STATUS_ID";
                public const string ServiceProviderId = "SERVICE_PROVIDER_ID";
                public const string MeterId = "METER_ID";
                public const string MeterPointId = "METER_POINT_ID";
                public const string SegId = "SEG_ID";
                public const string RowId = "ROW_ID";
                /// <summary>
                /// TREND_PERIOD appears in the block and VAR tables and not in 10M or 3S, so a
                /// query that filters on it only works against those tables.
                /// </summary>
                public const string TrendPeriod = "TREND_PERIOD";
                /// <summary>
                /// FREQ and PERIOD follow TREND_PERIOD here. CYCLECOUNT, which follows PERIOD in
                /// the 10M, 3S and VAR classes, is absent.
                /// </summary>
                public const string Freq = "FREQ";
                public const string Period = "PERIOD";
                public const string VRms1 = "V_RMS_1";
                public const string VRms2 = "V_RMS_2";
                public const string VRms3 = "V_RMS_3";
                public const string VRms4 = "V_RMS_4";
                public const string VAvg1 = "V_AVG_1";
                public const string VAvg2 = "V_AVG_2";
                public const string VAvg3 = "V_AVG_3";
                public const string VAvg4 = "V_AVG_4";
                public const string VRmsPct1 = "V_RMS_PCT_1";
                public const string VRmsPct2 = "V_RMS_PCT_2";
                public const string VRmsPct3 = "V_RMS_PCT_3";
                public const string VRmsPct4 = "V_RMS_PCT_4";
                public const string IRms1 = "I_RMS_1";
                public const string IRms2 = "I_RMS_2";
                public const string IRms3 = "I_RMS_3";
                public const string IRms4 = "I_RMS_4";
                public const string IAvg1 = "I_AVG_1";
                public const string IAvg2 = "I_AVG_2";
                public const string IAvg3 = "I_AVG_3";
                public const string IAvg4 = "I_AVG_4";
                public const string IRipple1 = "I_RIPPLE_1";
                public const string IRipple2 = "I_RIPPLE_2";
                public const string IRipple3 = "I_RIPPLE_3";
                public const string IRipple4 = "I_RIPPLE_4";
                public const string IThd1 = "I_THD_1";
                public const string IThd2 = "I_THD_2";
                public const string IThd3 = "I_THD_3";
                public const string IThd4 = "I_THD_4";
                public const string IUnbalance = "I_UNBALANCE";
                public const string IPosMag = "I_POS_MAG";
                public const string INegMag = "I_NEG_MAG";
                public const string IZeroMag = "I_ZERO_MAG";
                /// <summary>
                /// The sequence angle columns (POS/NEG/ZERO_ANG) exist only in this table.
                /// </summary>
                public const string IPosAng = "I_POS_ANG";
                /// <summary>
                /// I_NEG_ANG and I_ZERO_ANG complete the current sequence angle set begun by
                /// I_POS_ANG.
                /// </summary>
                public const string INegAng = "I_NEG_ANG";
                public const string IZeroAng = "I_ZERO_ANG";
                public const string P1 = "P_1";
                public const string P2 = "P_2";
                public const string P3 = "P_3";
                public const string P4 = "P_4";
                public const string PTotal = "P_TOTAL";
                public const string Q1 = "Q_1";
                public const string Q2 = "Q_2";
                public const string Q3 = "Q_3";
                public const string Q4 = "Q_4";
                public const string QTotal = "Q_TOTAL";
                public const string S1 = "S_1";
                public const string S2 = "S_2";
                public const string S3 = "S_3";
                public const string S4 = "S_4";
                public const string STotal = "S_TOTAL";
                public const string PAngle1 = "P_ANGLE_1";
                public const string PAngle2 = "P_ANGLE_2";
                public const string PAngle3 = "P_ANGLE_3";
                public const string PAngle4 = "P_ANGLE_4";
                public const string PAngleTotal = "P_ANGLE_TOTAL";
                public const string PFactor1 = "P_FACTOR_1";
                public const string PFactor2 = "P_FACTOR_2";
                public const string PFactor3 = "P_FACTOR_3";
                public const string PFactor4 = "P_FACTOR_4";
                public const string PFactorTotal = "P_FACTOR_TOTAL";
                public const string VRmsUnder1 = "V_RMS_UNDER_1";
                public const string VRmsUnder2 = "V_RMS_UNDER_2";
                public const string VRmsUnder3 = "V_RMS_UNDER_3";
                public const string VRmsUnder4 = "V_RMS_UNDER_4";
                public const string VRmsOver1 = "V_RMS_OVER_1";
                public const string VRmsOver2 = "V_RMS_OVER_2";
                public const string VRmsOver3 = "V_RMS_OVER_3";
                public const string VRmsOver4 = "V_RMS_OVER_4";
                public const string VThd1 = "V_THD_1";
                public const string VThd2 = "V_THD_2";
                public const string VThd3 = "V_THD_3";
                public const string VThd4 = "V_THD_4";
                public const string VUnbalance = "V_UNBALANCE";
                public const string VPosMag = "V_POS_MAG";
                public const string VNegMag = "V_NEG_MAG";
                public const string VZeroMag = "V_ZERO_MAG";
                /// <summary>
                /// V_POS_ANG, V_NEG_ANG and V_ZERO_ANG mirror the current sequence angles above.
                /// </summary>
                public const string VPosAng = "V_POS_ANG";
                public const string VNegAng = "V_NEG_ANG";
                public const string VZeroAng = "V_ZERO_ANG";
                public const string FlickerPst1 = "FLICKER_PST_1";
                public const string FlickerPst2 = "FLICKER_PST_2";
                public const string FlickerPst3 = "FLICKER_PST_3";
                public const string FlickerPst4 = "FLICKER_PST_4";
                public const string FlickerPlt1 = "FLICKER_PLT_1";
                public const string FlickerPlt2 = "FLICKER_PLT_2";
                public const string FlickerPlt3 = "FLICKER_PLT_3";
                public const string FlickerPlt4 = "FLICKER_PLT_4";
                public const string CrestFactor1 = "CREST_FACTOR_1";
                public const string CrestFactor2 = "CREST_FACTOR_2";
                public const string CrestFactor3 = "CREST_FACTOR_3";
                public const string CrestFactor4 = "CREST_FACTOR_4";
                public const string KFactor1 = "K_FACTOR_1";
                public const string KFactor2 = "K_FACTOR_2";
                public const string KFactor3 = "K_FACTOR_3";
                public const string KFactor4 = "K_FACTOR_4";
                public const string VFund1 = "V_FUND_1";
                public const string VFund2 = "V_FUND_2";
                public const string VFund3 = "V_FUND_3";
                public const string VFund4 = "V_FUND_4";
                /// <summary>
                /// The fundamental angle columns exist here and in MDataCycles, but not in the 10M,
                /// 3S or VAR tables.
                /// </summary>
                public const string VFundAngle1 = "V_FUND_ANGLE_1";
                public const string VFundAngle2 = "V_FUND_ANGLE_2";
                public const string VFundAngle3 = "V_FUND_ANGLE_3";
                public const string VFundAngle4 = "V_FUND_ANGLE_4";
                public const string VFundPct1 = "V_FUND_PCT_1";
                public const string VFundPct2 = "V_FUND_PCT_2";
                public const string VFundPct3 = "V_FUND_PCT_3";
                public const string VFundPct4 = "V_FUND_PCT_4";
                public const string IFund1 = "I_FUND_1";
                public const string IFund2 = "I_FUND_2";
                public const string IFund3 = "I_FUND_3";
                public const string IFund4 = "I_FUND_4";
                /// <summary>
                /// I_FUND_ANGLE_n follows the same pattern as V_FUND_ANGLE_n.
                /// </summary>
                public const string IFundAngle1 = "I_FUND_ANGLE_1";
                public const string IFundAngle2 = "I_FUND_ANGLE_2";
                public const string IFundAngle3 = "I_FUND_ANGLE_3";
                public const string IFundAngle4 = "I_FUND_ANGLE_4";
                public const string PFund1 = "P_FUND_1";
                public const string PFund2 = "P_FUND_2";
                public const string PFund3 = "P_FUND_3";
                public const string PFund4 = "P_FUND_4";
                public const string PFundTotal = "P_FUND_TOTAL";
                public const string QFund1 = "Q_FUND_1";
                public const string QFund2 = "Q_FUND_2";
                public const string QFund3 = "Q_FUND_3";
                public const string QFund4 = "Q_FUND_4";
                public const string QFundTotal = "Q_FUND_TOTAL";
                public const string SFund1 = "S_FUND_1";
                public const string SFund2 = "S_FUND_2";
                public const string SFund3 = "S_FUND_3";
                public const string SFund4 = "S_FUND_4";
                public const string SFundTotal = "S_FUND_TOTAL";
                public const string PAngleFund1 = "P_ANGLE_FUND_1";
                public const string PAngleFund2 = "P_ANGLE_FUND_2";
                public const string PAngleFund3 = "P_ANGLE_FUND_3";
                public const string PAngleFund4 = "P_ANGLE_FUND_4";
                public const string PAngleFundTotal = "P_ANGLE_FUND_TOTAL";
                public const string PFactorFund1 = "P_FACTOR_FUND_1";
                public const string PFactorFund2 = "P_FACTOR_FUND_2";
                public const string PFactorFund3 = "P_FACTOR_FUND_3";
                public const string PFactorFund4 = "P_FACTOR_FUND_4";
                public const string PFactorFundTotal = "P_FACTOR_FUND_TOTAL";
                public const string PImp1 = "P_IMP_1";
                public const string PImp2 = "P_IMP_2";
                public const string PImp3 = "P_IMP_3";
                public const string PImp4 = "P_IMP_4";
                public const string PImpTotal = "P_IMP_TOTAL";
                public const string QImp1 = "Q_IMP_1";
                public const string QImp2 = "Q_IMP_2";
                public const string QImp3 = "Q_IMP_3";
                public const string QImp4 = "Q_IMP_4";
                public const string QImpTotal = "Q_IMP_TOTAL";
                public const string SImp1 = "S_IMP_1";
                public const string SImp2 = "S_IMP_2";
                public const string SImp3 = "S_IMP_3";
                public const string SImp4 = "S_IMP_4";
                public const string SImpTotal = "S_IMP_TOTAL";
                public const string PAngleImp1 = "P_ANGLE_IMP_1";
                public const string PAngleImp2 = "P_ANGLE_IMP_2";
                public const string PAngleImp3 = "P_ANGLE_IMP_3";
                public const string PAngleImp4 = "P_ANGLE_IMP_4";
                public const string PAngleImpTotal = "P_ANGLE_IMP_TOTAL";
                public const string PFactorImp1 = "P_FACTOR_IMP_1";
                public const string PFactorImp2 = "P_FACTOR_IMP_2";
                public const string PFactorImp3 = "P_FACTOR_IMP_3";
                public const string PFactorImp4 = "P_FACTOR_IMP_4";
                public const string PFactorImpTotal = "P_FACTOR_IMP_TOTAL";
                public const string PExp1 = "P_EXP_1";
                public const string PExp2 = "P_EXP_2";
                public const string PExp3 = "P_EXP_3";
                public const string PExp4 = "P_EXP_4";
                public const string PExpTotal = "P_EXP_TOTAL";
                public const string QExp1 = "Q_EXP_1";
                public const string QExp2 = "Q_EXP_2";
                public const string QExp3 = "Q_EXP_3";
                public const string QExp4 = "Q_EXP_4";
                public const string QExpTotal = "Q_EXP_TOTAL";
                public const string SExp1 = "S_EXP_1";
                public const string SExp2 = "S_EXP_2";
                public const string SExp3 = "S_EXP_3";
                public const string SExp4 = "S_EXP_4";
                public const string SExpTotal = "S_EXP_TOTAL";
                public const string PAngleExp1 = "P_ANGLE_EXP_1";
                public const string PAngleExp2 = "P_ANGLE_EXP_2";
                public const string PAngleExp3 = "P_ANGLE_EXP_3";
                public const string PAngleExp4 = "P_ANGLE_EXP_4";
                public const string PAngleExpTotal = "P_ANGLE_EXP_TOTAL";
                public const string PFactorExp1 = "P_FACTOR_EXP_1";
                public const string PFactorExp2 = "P_FACTOR_EXP_2";
                public const string PFactorExp3 = "P_FACTOR_EXP_3";
                public const string PFactorExp4 = "P_FACTOR_EXP_4";
                public const string PFactorExpTotal = "P_FACTOR_EXP_TOTAL";
            }
        }

        /// <summary>
        /// Each continuous wave record has start and end timestamps and counts of packets,
        /// components, channels and cycles, followed by three columns per voltage or current
        /// channel.
        /// </summary>
        public static class MDataContWaves
        {
            public const string TableName = "MDATA_CONT_WAVES";

            public static class Columns
            {
                public const string TimestampUtc = "TIMESTAMP_UTC";
                /// <summary>
                /// TIMESTAMP_END_UTC is declared only in the three wave classes: this one,
                /// MDataHyperWaves and MDataWaves.
                /// </summary>
                public const string TimestampEndUtc = "TIMESTAMP_END_UTC";
                public const string MeasurementDateUtc = "MEASUREMENT_DATE_UTC";
                public const string DataStatusId = "DATA_STATUS_ID";
                public const string ServiceProviderId = "SERVICE_PROVIDER_ID";
                public const string MeterId = "METER_ID";
                public const string MeterPointId = "METER_POINT_ID";
                public const string SegId = "SEG_ID";
                public const string RowId = "ROW_ID";
                /// <summary>
                /// The member is Numpackets, with a lowercase p, and the column it stands for is
                /// NUM_PACKETS.
                /// </summary>
                public const string Numpackets = "NUM_PACKETS";
                public const string NumComponentsV = "NUM_COMPONENTS_V";
                public const string NumComponentsI = "NUM_COMPONENTS_I";
                public const string NumChannels = "NUM_CHANNELS";
                public const string NumCycles = "NUM_CYCLES";
                /// <summary>
                /// PERIODS is plural here, while the trend tables and MDataWaves use PERIOD.
                /// </summary>
                public const string Periods = "PERIODS";
                /// <summary>
                /// Each channel has a COMP, WAVES and CYCLES column. Suffixes 1 to 4 are voltage or
                /// current channels, with the same layout for V and I.
                /// </summary>
                public const string VComp1 = "V_COMP_1";
                public const string VWaves1 = "V_WAVES_1";
                public const string VCycles1 = "V_CYCLES_1";
                public const string VComp2 = "V_COMP_2";
                public const string VWaves2 = "V_WAVES_2";
                public const string VCycles2 = "V_CYCLES_2";
                public const string VComp3 = "V_COMP_3";
                public const string VWaves3 = "V_WAVES_3";
                public const string VCycles3 = "V_CYCLES_3";
                public const string VComp4 = "V_COMP_4";
                public const string VWaves4 = "V_WAVES_4";
                public const string VCycles4 = "V_CYCLES_4";
                public const string IComp1 = "I_COMP_1";
                public const string IWaves1 = "I_WAVES_1";
                public const string ICycles1 = "I_CYCLES_1";
                public const string IComp2 = "I_COMP_2";
                public const string IWaves2 = "I_WAVES_2";
                public const string ICycles2 = "I_CYCLES_2";
                public const string IComp3 = "I_COMP_3";
                public const string IWaves3 = "I_WAVES_3";
                public const string ICycles3 = "I_CYCLES_3";
                public const string IComp4 = "I_COMP_4";
                public const string IWaves4 = "I_WAVES_4";
                public const string ICycles4 = "I_CYCLES_4";
            }
        }

        /// <summary>
        /// Per-cycle values use different names from the trend tables for crest factor and
        /// fundamental magnitudes. There is also no PERIOD, CYCLECOUNT, IS_TIME_SYNCED or
        /// IS_GPS_LOCKED column.
        /// </summary>
        public static class MDataCycles
        {
            /// <summary>
            /// The table name is singular (MDATA_CYCLE) even though the class name is plural.
            /// </summary>
            public const string TableName = "MDATA_CYCLE";
            /// <summary>
            /// Channels run 1 to 4, with TOTAL on the power columns as in the trend tables, but
            /// there are no IMP or EXP columns and no THD or unbalance columns.
            /// </summary>
            public static class Columns
            {
                public const string TimestampUtc = "TIMESTAMP_UTC";
                public const string MeasurementDateUtc = "MEASUREMENT_DATE_UTC";
                public const string DataStatusId = "DATA_STATUS_ID";
                public const string ServiceProviderId = "SERVICE_PROVIDER_ID";
                public const string MeterId = "METER_ID";
                public const string MeterPointId = "METER_POINT_ID";
                public const string SegId = "SEG_ID";
                public const string RowId = "ROW_ID";
                /// <summary>
                /// FREQ is the only frequency column here, with no MIN or MAX form.
                /// </summary>
                public const string Freq = "FREQ";
                public const string VRms1 = "V_RMS_1";
                public const string VRms2 = "V_RMS_2";
                public const string VRms3 = "V_RMS_3";
                public const string VRms4 = "V_RMS_4";
                public const string VRmsPct1 = "V_RMS_PCT_1";
                public const string VRmsPct2 = "V_RMS_PCT_2";
                public const string VRmsPct3 = "V_RMS_PCT_3";
                public const string VRmsPct4 = "V_RMS_PCT_4";
                public const string IRms1 = "I_RMS_1";
                public const string IRms2 = "I_RMS_2";
                public const string IRms3 = "I_RMS_3";
                public const string IRms4 = "I_RMS_4";
                public const string P1 = "P_1";
                public const string P2 = "P_2";
                public const string P3 = "P_3";
                public const string P4 = "P_4";
                public const string PTotal = "P_TOTAL";
                public const string Q1 = "Q_1";
                public const string Q2 = "Q_2";
                public const string Q3 = "Q_3";
                public const string Q4 = "Q_4";
                public const string QTotal = "Q_TOTAL";
                public const string S1 = "S_1";
                public const string S2 = "S_2";
                public const string S3 = "S_3";
                public const string S4 = "S_4";
                public const string STotal = "S_TOTAL";
                public const string PAngle1 = "P_ANGLE_1";
                public const string PAngle2 = "P_ANGLE_2";
                public const string PAngle3 = "P_ANGLE_3";
                public const string PAngle4 = "P_ANGLE_4";
                public const string PAngleTotal = "P_ANGLE_TOTAL";
                public const string PFactor1 = "P_FACTOR_1";
                public const string PFactor2 = "P_FACTOR_2";
                public const string PFactor3 = "P_FACTOR_3";
                public const string PFactor4 = "P_FACTOR_4";
                public const string PFactorTotal = "P_FACTOR_TOTAL";
                /// <summary>
                /// This table uses CREST_n, while the other measurement tables use CREST_FACTOR_n.
                /// </summary>
                public const string Crest1 = "CREST_1";
                public const string Crest2 = "CREST_2";
                public const string Crest3 = "CREST_3";
                public const string Crest4 = "CREST_4";
                /// <summary>
                /// This table stores fundamental magnitudes as V_FUND_MAG_n and I_FUND_MAG_n, not
                /// as V_FUND_n and I_FUND_n like the other tables.
                /// </summary>
                public const string VFundMag1 = "V_FUND_MAG_1";
                public const string VFundMag2 = "V_FUND_MAG_2";
                public const string VFundMag3 = "V_FUND_MAG_3";
                public const string VFundMag4 = "V_FUND_MAG_4";
                public const string VFundAngle1 = "V_FUND_ANGLE_1";
                public const string VFundAngle2 = "V_FUND_ANGLE_2";
                public const string VFundAngle3 = "V_FUND_ANGLE_3";
                public const string VFundAngle4 = "V_FUND_ANGLE_4";
                public const string IFundMag1 = "I_FUND_MAG_1";
                public const string IFundMag2 = "I_FUND_MAG_2";
                public const string IFundMag3 = "I_FUND_MAG_3";
                public const string IFundMag4 = "I_FUND_MAG_4";
                public const string IFundAngle1 = "I_FUND_ANGLE_1";
                public const string IFundAngle2 = "I_FUND_ANGLE_2";
                public const string IFundAngle3 = "I_FUND_ANGLE_3";
                public const string IFundAngle4 = "I_FUND_ANGLE_4";
                public const string PFund1 = "P_FUND_1";
                public const string PFund2 = "P_FUND_2";
                public const string PFund3 = "P_FUND_3";
                public const string PFund4 = "P_FUND_4";
                public const string PFundTotal = "P_FUND_TOTAL";
                public const string QFund1 = "Q_FUND_1";
                public const string QFund2 = "Q_FUND_2";
                public const string QFund3 = "Q_FUND_3";
                public const string QFund4 = "Q_FUND_4";
                public const string QFundTotal = "Q_FUND_TOTAL";
                public const string SFund1 = "S_FUND_1";
                public const string SFund2 = "S_FUND_2";
                public const string SFund3 = "S_FUND_3";
                public const string SFund4 = "S_FUND_4";
                public const string SFundTotal = "S_FUND_TOTAL";
                public const string PAngleFund1 = "P_ANGLE_FUND_1";
                public const string PAngleFund2 = "P_ANGLE_FUND_2";
                public const string PAngleFund3 = "P_ANGLE_FUND_3";
                public const string PAngleFund4 = "P_ANGLE_FUND_4";
                public const string PAngleFundTotal = "P_ANGLE_FUND_TOTAL";
                public const string PFactorFund1 = "P_FACTOR_FUND_1";
                public const string PFactorFund2 = "P_FACTOR_FUND_2";
                public const string PFactorFund3 = "P_FACTOR_FUND_3";
                public const string PFactorFund4 = "P_FACTOR_FUND_4";
                public const string PFactorFundTotal = "P_FACTOR_FUND_TOTAL";
            }            
        }

        /// <summary>
        /// Event rows have no DATA_STATUS_ID, unlike the other measurement tables, but carry
        /// monitor, group, threshold and relay columns of their own.
        /// </summary>
        public static class MDataEvents
        {
            /// <summary>
            /// Unlike the other table names, this value is not all uppercase. Where names are
            /// compared case-sensitively, it must be used exactly as written.
            /// </summary>
            public const string TableName = "MDATA_Events";

            public static class Columns
            {
                public const string TimestampUtc = "TIMESTAMP_UTC";
                public const string MeasurementDateUtc = "MEASUREMENT_DATE_UTC";
                public const string ServiceProviderId = "SERVICE_PROVIDER_ID";
                public const string MeterId = "METER_ID";
                public const string MeterPointId = "METER_POINT_ID";
                public const string SegId = "SEG_ID";
                public const string RowId = "ROW_ID";
                public const string EventTypeId = "EVENT_TYPE_ID";
                /// <summary>
                /// MONITOR_ID has the same value as Monitors.Columns.MonitorId and
                /// MeterMonitors.Columns.MonitorId.
                /// </summary>
                public const string MonitorId = "MONITOR_ID";
                /// <summary>
                /// START_TIMESTAMP_UTC is separate from TIMESTAMP_UTC, so each event row carries
                /// both.
                /// </summary>
                public const string StartTimestampUtc = "START_TIMESTAMP_UTC";
                /// <summary>
                /// GROUP_ID is declared only in this class, and it is a different name from the
                /// MONITOR_GROUP_ID of MonitorGroups.
                /// </summary>
                public const string GroupId = "GROUP_ID";
                public const string Completed = "COMPLETED";
                /// <summary>
                /// THRESHOLD_EXCEEDED, TRANSFER_ON_EXCEED and IS_UPPER_THRESHOLD are three separate
                /// columns about thresholds.
                /// </summary>
                public const string ThresholdExceeded = "THRESHOLD_EXCEEDED";
                public const string TransferOnExceed = "TRANSFER_ON_EXCEED";
                public const string IsUpperThreshold = "IS_UPPER_THRESHOLD";
                public const string Duration = "DURATION";
                /// <summary>
                /// The four store-time columns pair START or STOP with PRE or POST, and all four
                /// end in _STORE_TIME.
                /// </summary>
                public const string StartPreStoreTime = "START_PRE_STORE_TIME";
                public const string StartPostStoreTime = "START_POST_STORE_TIME";
                public const string StopPreStoreTime = "STOP_PRE_STORE_TIME";
                public const string StopPostStoreTime = "STOP_POST_STORE_TIME";
                /// <summary>
                /// MIN and MAX here have no underscore before the digit (MIN1), unlike the MIN_n
                /// columns of the trend tables.
                /// </summary>
                public const string Min1 = "MIN1";
                public const string Min2 = "MIN2";
                public const string Min3 = "MIN3";
                public const string Max1 = "MAX1";
                public const string Max2 = "MAX2";
                public const string Max3 = "MAX3";
                /// <summary>
                /// SPIKE_COUNT is declared only in this class.
                /// </summary>
                public const string SpikeCount = "SPIKE_COUNT";
                /// <summary>
                /// PREVIOUS_RELAY_STATE and RELAY_STATE sit side by side on the event row.
                /// </summary>
                public const string PreviousRelayState = "PREVIOUS_RELAY_STATE";
                public const string RelayState = "RELAY_STATE";
            }
        }

        /// <summary>
        /// Harmonic rows are also keyed by HARM_NUMBER. This table adds MIN and MAX forms for the
        /// V_HARM, V_HARM_PCT_DEC, V_HARM_PCT_FUND and I_HARM families.
        /// </summary>
        public static class MDataHarm10M
        {
            public const string TableName = "MDATA_HARM_10M";

            public static class Columns
            {
                public const string TimestampUtc = "TIMESTAMP_UTC";
                public const string MeasurementDateUtc = "MEASUREMENT_DATE_UTC";
                public const string DataStatusId = "DATA_STATUS_ID";
                public const string ServiceProviderId = "SERVICE_PROVIDER_ID";
                public const string MeterId = "METER_ID";
                public const string MeterPointId = "METER_POINT_ID";
                public const string SegId = "SEG_ID";
                public const string RowId = "ROW_ID";
                /// <summary>
                /// Every row in the harmonic tables also carries HARM_NUMBER, so a lookup needs it
                /// together with the usual meter, point and time keys.
                /// </summary>
                public const string HarmNumber = "HARM_NUMBER";
                public const string VHarm1 = "V_HARM_1";
                public const string VHarm2 = "V_HARM_2";
                public const string VHarm3 = "V_HARM_3";
                public const string VHarm4 = "V_HARM_4";
                /// <summary>
                /// V_HARM_PCT_DEC_n and V_HARM_PCT_FUND_n are two percentage families for voltage.
                /// Current has only I_HARM_PCT_FUND_n.
                /// </summary>
                public const string VHarmPctDec1 = "V_HARM_PCT_DEC_1";
                public const string VHarmPctDec2 = "V_HARM_PCT_DEC_2";
                public const string VHarmPctDec3 = "V_HARM_PCT_DEC_3";
                public const string VHarmPctDec4 = "V_HARM_PCT_DEC_4";
                public const string VHarmPctFund1 = "V_HARM_PCT_FUND_1";
                public const string VHarmPctFund2 = "V_HARM_PCT_FUND_2";
                public const string VHarmPctFund3 = "V_HARM_PCT_FUND_3";
                public const string VHarmPctFund4 = "V_HARM_PCT_FUND_4";
                public const string IHarm1 = "I_HARM_1";
                public const string IHarm2 = "I_HARM_2";
                public const string IHarm3 = "I_HARM_3";
                public const string IHarm4 = "I_HARM_4";
                public const string IHarmPctFund1 = "I_HARM_PCT_FUND_1";
                public const string IHarmPctFund2 = "I_HARM_PCT_FUND_2";
                public const string IHarmPctFund3 = "I_HARM_PCT_FUND_3";
                public const string IHarmPctFund4 = "I_HARM_PCT_FUND_4";
                public const string PHarm1 = "P_HARM_1";
                public const string PHarm2 = "P_HARM_2";
                public const string PHarm3 = "P_HARM_3";
                public const string PHarm4 = "P_HARM_4";
                public const string PHarmTotal = "P_HARM_TOTAL";
                public const string QHarm1 = "Q_HARM_1";
                public const string QHarm2 = "Q_HARM_2";
                public const string QHarm3 = "Q_HARM_3";
                public const string QHarm4 = "Q_HARM_4";
                public const string QHarmTotal = "Q_HARM_TOTAL";
                public const string SHarm1 = "S_HARM_1";
                public const string SHarm2 = "S_HARM_2";
                public const string SHarm3 = "S_HARM_3";
                public const string SHarm4 = "S_HARM_4";
                public const string SHarmTotal = "S_HARM_TOTAL";
                public const string PAngleHarm1 = "P_ANGLE_HARM_1";
                public const string PAngleHarm2 = "P_ANGLE_HARM_2";
                public const string PAngleHarm3 = "P_ANGLE_HARM_3";
                public const string PAngleHarm4 = "P_ANGLE_HARM_4";
                public const string PAngleHarmTotal = "P_ANGLE_HARM_TOTAL";
                public const string PFactorHarm1 = "P_FACTOR_HARM_1";
                public const string PFactorHarm2 = "P_FACTOR_HARM_2";
                public const string PFactorHarm3 = "P_FACTOR_HARM_3";
                public const string PFactorHarm4 = "P_FACTOR_HARM_4";
                public const string PFactorHarmTotal = "P_FACTOR_HARM_TOTAL";
                /// <summary>
                /// The MIN and MAX forms put MIN or MAX just before the channel number, as the
                /// trend tables do.
                /// </summary>
                public const string VHarmMin1 = "V_HARM_MIN_1";
                public const string VHarmMin2 = "V_HARM_MIN_2";
                public const string VHarmMin3 = "V_HARM_MIN_3";
                public const string VHarmMin4 = "V_HARM_MIN_4";
                public const string VHarmMax1 = "V_HARM_MAX_1";
                public const string VHarmMax2 = "V_HARM_MAX_2";
                public const string VHarmMax3 = "V_HARM_MAX_3";
                public const string VHarmMax4 = "V_HARM_MAX_4";
                public const string VHarmPctDecMin1 = "V_HARM_PCT_DEC_MIN_1";
                public const string VHarmPctDecMin2 = "V_HARM_PCT_DEC_MIN_2";
                public const string VHarmPctDecMin3 = "V_HARM_PCT_DEC_MIN_3";
                public const string VHarmPctDecMin4 = "V_HARM_PCT_DEC_MIN_4";
                public const string VHarmPctDecMax1 = "V_HARM_PCT_DEC_MAX_1";
                public const string VHarmPctDecMax2 = "V_HARM_PCT_DEC_MAX_2";
                public const string VHarmPctDecMax3 = "V_HARM_PCT_DEC_MAX_3";
                public const string VHarmPctDecMax4 = "V_HARM_PCT_DEC_MAX_4";
                public const string VHarmPctFundMin1 = "V_HARM_PCT_FUND_MIN_1";
                public const string VHarmPctFundMin2 = "V_HARM_PCT_FUND_MIN_2";
                public const string VHarmPctFundMin3 = "V_HARM_PCT_FUND_MIN_3";
                public const string VHarmPctFundMin4 = "V_HARM_PCT_FUND_MIN_4";
                public const string VHarmPctFundMax1 = "V_HARM_PCT_FUND_MAX_1";
                public const string VHarmPctFundMax2 = "V_HARM_PCT_FUND_MAX_2";
                public const string VHarmPctFundMax3 = "V_HARM_PCT_FUND_MAX_3";
                public const string VHarmPctFundMax4 = "V_HARM_PCT_FUND_MAX_4";
                /// <summary>
                /// Current harmonics have MIN and MAX only for I_HARM_n, not for I_HARM_PCT_FUND_n.
                /// </summary>
                public const string IHarmMin1 = "I_HARM_MIN_1";
                public const string IHarmMin2 = "I_HARM_MIN_2";
                public const string IHarmMin3 = "I_HARM_MIN_3";
                public const string IHarmMin4 = "I_HARM_MIN_4";
                public const string IHarmMax1 = "I_HARM_MAX_1";
                public const string IHarmMax2 = "I_HARM_MAX_2";
                public const string IHarmMax3 = "I_HARM_MAX_3";
                public const string IHarmMax4 = "I_HARM_MAX_4";
            }
        }

        /// <summary>
        /// This class declares the same columns as MDataHarm10M without any MIN or MAX column.
        /// </summary>
        public static class MDataHarm3S
        {
            public const string TableName = "MDATA_HARM_3S";

            public static class Columns
            {
                public const string TimestampUtc = "TIMESTAMP_UTC";
                public const string MeasurementDateUtc = "MEASUREMENT_DATE_UTC";
                public const string DataStatusId = "DATA_STATUS_ID";
                public const string ServiceProviderId = "SERVICE_PROVIDER_ID";
                public const string MeterId = "METER_ID";
                public const string MeterPointId = "METER_POINT_ID";
                public const string SegId = "SEG_ID";
                public const string RowId = "ROW_ID";
                public const string HarmNumber = "HARM_NUMBER";
                public const string VHarm1 = "V_HARM_1";
                public const string VHarm2 = "V_HARM_2";
                public const string VHarm3 = "V_HARM_3";
                public const string VHarm4 = "V_HARM_4";
                public const string VHarmPctDec1 = "V_HARM_PCT_DEC_1";
                public const string VHarmPctDec2 = "V_HARM_PCT_DEC_2";
                public const string VHarmPctDec3 = "V_HARM_PCT_DEC_3";
                public const string VHarmPctDec4 = "V_HARM_PCT_DEC_4";
                public const string VHarmPctFund1 = "V_HARM_PCT_FUND_1";
                public const string VHarmPctFund2 = "V_HARM_PCT_FUND_2";
                public const string VHarmPctFund3 = "V_HARM_PCT_FUND_3";
                public const string VHarmPctFund4 = "V_HARM_PCT_FUND_4";
                public const string IHarm1 = "I_HARM_1";
                public const string IHarm2 = "I_HARM_2";
                public const string IHarm3 = "I_HARM_3";
                public const string IHarm4 = "I_HARM_4";
                public const string IHarmPctFund1 = "I_HARM_PCT_FUND_1";
                public const string IHarmPctFund2 = "I_HARM_PCT_FUND_2";
                public const string IHarmPctFund3 = "I_HARM_PCT_FUND_3";
                public const string IHarmPctFund4 = "I_HARM_PCT_FUND_4";
                public const string PHarm1 = "P_HARM_1";
                public const string PHarm2 = "P_HARM_2";
                public const string PHarm3 = "P_HARM_3";
                public const string PHarm4 = "P_HARM_4";
                public const string PHarmTotal = "P_HARM_TOTAL";
                public const string QHarm1 = "Q_HARM_1";
                public const string QHarm2 = "Q_HARM_2";
                public const string QHarm3 = "Q_HARM_3";
                public const string QHarm4 = "Q_HARM_4";
                public const string QHarmTotal = "Q_HARM_TOTAL";
                public const string SHarm1 = "S_HARM_1";
                public const string SHarm2 = "S_HARM_2";
                public const string SHarm3 = "S_HARM_3";
                public const string SHarm4 = "S_HARM_4";
                public const string SHarmTotal = "S_HARM_TOTAL";
                public const string PAngleHarm1 = "P_ANGLE_HARM_1";
                public const string PAngleHarm2 = "P_ANGLE_HARM_2";
                public const string PAngleHarm3 = "P_ANGLE_HARM_3";
                public const string PAngleHarm4 = "P_ANGLE_HARM_4";
                public const string PAngleHarmTotal = "P_ANGLE_HARM_TOTAL";
                public const string PFactorHarm1 = "P_FACTOR_HARM_1";
                public const string PFactorHarm2 = "P_FACTOR_HARM_2";
                public const string PFactorHarm3 = "P_FACTOR_HARM_3";
                public const string PFactorHarm4 = "P_FACTOR_HARM_4";
                public const string PFactorHarmTotal = "P_FACTOR_HARM_TOTAL";
            }
        }

        /// <summary>
        /// This is the only harmonic class with V_HARM_ANGLE_n and I_HARM_ANGLE_n. MDataHarmVar
        /// also has TREND_PERIOD but no angles.
        /// </summary>
        public static class MDataHarmBlocks
        {
            public const string TableName = "MDATA_HARM_BLOCKS";

            public static class Columns
            {
                public const string TimestampUtc = "TIMESTAMP_UTC";
                public const string MeasurementDateUtc = "MEASUREMENT_DATE_UTC";
                public const string DataStatusId = "DATA_STATUS_ID";
                public const string ServiceProviderId = "SERVICE_PROVIDER_ID";
                public const string MeterId = "METER_ID";
                public const string MeterPointId = "METER_POINT_ID";
                public const string SegId = "SEG_ID";
                /// <summary>
                /// TREND_PERIOD is listed before HARM_NUMBER and ROW_ID here. The order of consts
                /// has no effect on their values.
                /// </summary>
                public const string TrendPeriod = "TREND_PERIOD";
                public const string HarmNumber = "HARM_NUMBER";
                public const string RowId = "ROW_ID";
                public const string VHarm1 = "V_HARM_1";
                public const string VHarm2 = "V_HARM_2";
                public const string VHarm3 = "V_HARM_3";
                public const string VHarm4 = "V_HARM_4";
                /// <summary>
                /// The harmonic angle columns exist only in this harmonic table.
                /// </summary>
                public const string VHarmAngle1 = "V_HARM_ANGLE_1";
                public const string VHarmAngle2 = "V_HARM_ANGLE_2";
                public const string VHarmAngle3 = "V_HARM_ANGLE_3";
                public const string VHarmAngle4 = "V_HARM_ANGLE_4";
                public const string VHarmPctDec1 = "V_HARM_PCT_DEC_1";
                public const string VHarmPctDec2 = "V_HARM_PCT_DEC_2";
                public const string VHarmPctDec3 = "V_HARM_PCT_DEC_3";
                public const string VHarmPctDec4 = "V_HARM_PCT_DEC_4";
                public const string VHarmPctFund1 = "V_HARM_PCT_FUND_1";
                public const string VHarmPctFund2 = "V_HARM_PCT_FUND_2";
                public const string VHarmPctFund3 = "V_HARM_PCT_FUND_3";
                public const string VHarmPctFund4 = "V_HARM_PCT_FUND_4";
                public const string IHarm1 = "I_HARM_1";
                public const string IHarm2 = "I_HARM_2";
                public const string IHarm3 = "I_HARM_3";
                public const string IHarm4 = "I_HARM_4";
                public const string IHarmAngle1 = "I_HARM_ANGLE_1";
                public const string IHarmAngle2 = "I_HARM_ANGLE_2";
                public const string IHarmAngle3 = "I_HARM_ANGLE_3";
                public const string IHarmAngle4 = "I_HARM_ANGLE_4";
                public const string IHarmPctFund1 = "I_HARM_PCT_FUND_1";
                public const string IHarmPctFund2 = "I_HARM_PCT_FUND_2";
                public const string IHarmPctFund3 = "I_HARM_PCT_FUND_3";
                public const string IHarmPctFund4 = "I_HARM_PCT_FUND_4";
                public const string PHarm1 = "P_HARM_1";
                public const string PHarm2 = "P_HARM_2";
                public const string PHarm3 = "P_HARM_3";
                public const string PHarm4 = "P_HARM_4";
                public const string PHarmTotal = "P_HARM_TOTAL";
                public const string QHarm1 = "Q_HARM_1";
                public const string QHarm2 = "Q_HARM_2";
                public const string QHarm3 = "Q_HARM_3";
                public const string QHarm4 = "Q_HARM_4";
                public const string QHarmTotal = "Q_HARM_TOTAL";
                public const string SHarm1 = "S_HARM_1";
                public const string SHarm2 = "S_HARM_2";
                public const string SHarm3 = "S_HARM_3";
                public const string SHarm4 = "S_HARM_4";
                public const string SHarmTotal = "S_HARM_TOTAL";
                public const string PAngleHarm1 = "P_ANGLE_HARM_1";
                public const string PAngleHarm2 = "P_ANGLE_HARM_2";
                public const string PAngleHarm3 = "P_ANGLE_HARM_3";
                public const string PAngleHarm4 = "P_ANGLE_HARM_4";
                public const string PAngleHarmTotal = "P_ANGLE_HARM_TOTAL";
                public const string PFactorHarm1 = "P_FACTOR_HARM_1";
                public const string PFactorHarm2 = "P_FACTOR_HARM_2";
                public const string PFactorHarm3 = "P_FACTOR_HARM_3";
                public const string PFactorHarm4 = "P_FACTOR_HARM_4";
                public const string PFactorHarmTotal = "P_FACTOR_HARM_TOTAL";
            }
        }

        /// <summary>
        /// This class declares the same harmonic columns as MDataHarm3S, plus TREND_PERIOD.
        /// </summary>
        public static class MDataHarmVar
        {
            public const string TableName = "MDATA_HARM_VAR";

            public static class Columns
            {
                public const string TimestampUtc = "TIMESTAMP_UTC";
                public const string MeasurementDateUtc = "MEASUREMENT_DATE_UTC";
                public const string DataStatusId = "DATA_STATUS_ID";
                public const string ServiceProviderId = "SERVICE_PROVIDER_ID";
                public const string MeterId = "METER_ID";
                public const string MeterPointId = "METER_POINT_ID";
                public const string SegId = "SEG_ID";
                public const string RowId = "ROW_ID";
                public const string TrendPeriod = "TREND_PERIOD";
                public const string HarmNumber = "HARM_NUMBER";
                public const string VHarm1 = "V_HARM_1";
                public const string VHarm2 = "V_HARM_2";
                public const string VHarm3 = "V_HARM_3";
                public const string VHarm4 = "V_HARM_4";
                public const string VHarmPctDec1 = "V_HARM_PCT_DEC_1";
                public const string VHarmPctDec2 = "V_HARM_PCT_DEC_2";
                public const string VHarmPctDec3 = "V_HARM_PCT_DEC_3";
                public const string VHarmPctDec4 = "V_HARM_PCT_DEC_4";
                public const string VHarmPctFund1 = "V_HARM_PCT_FUND_1";
                public const string VHarmPctFund2 = "V_HARM_PCT_FUND_2";
                public const string VHarmPctFund3 = "V_HARM_PCT_FUND_3";
                public const string VHarmPctFund4 = "V_HARM_PCT_FUND_4";
                public const string IHarm1 = "I_HARM_1";
                public const string IHarm2 = "I_HARM_2";
                public const string IHarm3 = "I_HARM_3";
                public const string IHarm4 = "I_HARM_4";
                public const string IHarmPctFund1 = "I_HARM_PCT_FUND_1";
                public const string IHarmPctFund2 = "I_HARM_PCT_FUND_2";
                public const string IHarmPctFund3 = "I_HARM_PCT_FUND_3";
                public const string IHarmPctFund4 = "I_HARM_PCT_FUND_4";
                public const string PHarm1 = "P_HARM_1";
                public const string PHarm2 = "P_HARM_2";
                public const string PHarm3 = "P_HARM_3";
                public const string PHarm4 = "P_HARM_4";
                public const string PHarmTotal = "P_HARM_TOTAL";
                public const string QHarm1 = "Q_HARM_1";
                public const string QHarm2 = "Q_HARM_2";
                public const string QHarm3 = "Q_HARM_3";
                public const string QHarm4 = "Q_HARM_4";
                public const string QHarmTotal = "Q_HARM_TOTAL";
                public const string SHarm1 = "S_HARM_1";
                public const string SHarm2 = "S_HARM_2";
                public const string SHarm3 = "S_HARM_3";
                public const string SHarm4 = "S_HARM_4";
                public const string SHarmTotal = "S_HARM_TOTAL";
                public const string PAngleHarm1 = "P_ANGLE_HARM_1";
                public const string PAngleHarm2 = "P_ANGLE_HARM_2";
                public const string PAngleHarm3 = "P_ANGLE_HARM_3";
                public const string PAngleHarm4 = "P_ANGLE_HARM_4";
                public const string PAngleHarmTotal = "P_ANGLE_HARM_TOTAL";
                public const string PFactorHarm1 = "P_FACTOR_HARM_1";
                public const string PFactorHarm2 = "P_FACTOR_HARM_2";
                public const string PFactorHarm3 = "P_FACTOR_HARM_3";
                public const string PFactorHarm4 = "P_FACTOR_HARM_4";
                public const string PFactorHarmTotal = "P_FACTOR_HARM_TOTAL";
            }
        }

        /// <summary>
        /// High-rate waveform records have start and end timestamps and one column per rate for
        /// voltage and for current, with no channel suffix.
        /// </summary>
        public static class MDataHyperWaves
        {
            public const string TableName = "MDATA_HYPER_WAVES";

            public static class Columns
            {
                public const string TimestampUtc = "TIMESTAMP_UTC";
                public const string TimestampEndUtc = "TIMESTAMP_END_UTC";
                public const string MeasurementDateUtc = "MEASUREMENT_DATE_UTC";
                public const string DataStatusId = "DATA_STATUS_ID";
                public const string ServiceProviderId = "SERVICE_PROVIDER_ID";
                public const string MeterId = "METER_ID";
                public const string MeterPointId = "METER_POINT_ID";
                public const string SegId = "SEG_ID";
                public const string RowId = "ROW_ID";
                /// <summary>
                /// There is one waveform column for each sampling rate named in it, with voltage
                /// and current kept separate.
                /// </summary>
                public const string VWaves50KHZ = "V_WAVES_50KHZ";
                public const string VWaves500KHZ = "V_WAVES_500KHZ";
                public const string VWaves5MHZ = "V_WAVES_5MHZ";
                public const string IWaves50KHZ = "I_WAVES_50KHZ";
                public const string IWaves500KHZ = "I_WAVES_500KHZ";
                public const string IWaves5MHZ = "I_WAVES_5MHZ";
            }
        }

        /// <summary>
        /// MDataOpH, MDataOpL and MDataOpM differ only in TableName. MDataSP shares most of their
        /// columns.
        /// </summary>
        public static class MDataOpH
        {
            /// <summary>
            /// The three OP table names differ only in the last letter: H, L or M.
            /// </summary>
            public const string TableName = "MDATA_OP_H";

            public static class Columns
            {
                /// <summary>
                /// The three OP tables, L, M and H, declare identical column lists. Keep them in
                /// step when one changes.
                /// </summary>
                public const string TimestampUtc = "TIMESTAMP_UTC";
                public const string MeasurementDateUtc = "MEASUREMENT_DATE_UTC";
                public const string DataStatusId = "DATA_STATUS_ID";
                public const string ServiceProviderId = "SERVICE_PROVIDER_ID";
                public const string MeterId = "METER_ID";
                public const string MeterPointId = "METER_POINT_ID";
                public const string SegId = "SEG_ID";
                public const string RowId = "ROW_ID";
                public const string VRms1 = "V_RMS_1";
                public const string VRms2 = "V_RMS_2";
                public const string VRms3 = "V_RMS_3";
                public const string VRms4 = "V_RMS_4";
                /// <summary>
                /// V_ANGLE_n and I_ANGLE_n name per-channel angles in the OP and SP tables. The
                /// trend tables declare no columns under these names.
                /// </summary>
                public const string VAngle1 = "V_ANGLE_1";
                public const string VAngle2 = "V_ANGLE_2";
                public const string VAngle3 = "V_ANGLE_3";
                public const string VAngle4 = "V_ANGLE_4";
                public const string IRms1 = "I_RMS_1";
                public const string IRms2 = "I_RMS_2";
                public const string IRms3 = "I_RMS_3";
                public const string IRms4 = "I_RMS_4";
                public const string IAngle1 = "I_ANGLE_1";
                public const string IAngle2 = "I_ANGLE_2";
                public const string IAngle3 = "I_ANGLE_3";
                public const string IAngle4 = "I_ANGLE_4";
                /// <summary>
                /// RAW_FREQ and FILTER_FREQ stand where the trend tables have FREQ, and RAW_ROCOF
                /// and FILTER_ROCOF follow the same RAW and FILTER split.
                /// </summary>
                public const string RawFreq = "RAW_FREQ";
                public const string FilterFreq = "FILTER_FREQ";
                public const string RawRocof = "RAW_ROCOF";
                public const string FilterRocof = "FILTER_ROCOF";
                /// <summary>
                /// TIME_QUALITY is declared only in the OP and SP classes.
                /// </summary>
                public const string TimeQuality = "TIME_QUALITY";
                /// <summary>
                /// In the OP tables PFundTotal and QFundTotal stand for the _MAG columns. In
                /// MDataSP the same member names stand for P_FUND_TOTAL and Q_FUND_TOTAL, so code
                /// shared across these classes must not assume one value.
                /// </summary>
                public const string PFundTotal = "P_FUND_TOTAL_MAG";
                public const string QFundTotal = "Q_FUND_TOTAL_MAG";
                /// <summary>
                /// The _FREQ and _ANGLE forms exist only in the OP classes. MDataSP declares
                /// neither P_FUND_TOTAL_FREQ nor any _ANGLE form of these totals.
                /// </summary>
                public const string PFundTotalFreq = "P_FUND_TOTAL_FREQ";
                public const string QFundTotalFreq = "Q_FUND_TOTAL_FREQ";
                public const string PFundTotalAngle = "P_FUND_TOTAL_ANGLE";
                public const string QFundTotalAngle = "Q_FUND_TOTAL_ANGLE";
                /// <summary>
                /// SECONDS_UNLOCKED and GM_ACCURACY close the column list of every OP class and of
                /// MDataSP.
                /// </summary>
                public const string SecondsUnlocked = "SECONDS_UNLOCKED";
                public const string GmAccuracy = "GM_ACCURACY";


            }
        }

        public static class MDataOpL
        {
            public const string TableName = "MDATA_OP_L";

            public static class Columns
            {
                public const string TimestampUtc = "TIMESTAMP_UTC";
                public const string MeasurementDateUtc = "MEASUREMENT_DATE_UTC";
                public const string DataStatusId = "DATA_STATUS_ID";
                public const string ServiceProviderId = "SERVICE_PROVIDER_ID";
                public const string MeterId = "METER_ID";
                public const string MeterPointId = "METER_POINT_ID";
                public const string SegId = "SEG_ID";
                public const string RowId = "ROW_ID";
                public const string VRms1 = "V_RMS_1";
                public const string VRms2 = "V_RMS_2";
                public const string VRms3 = "V_RMS_3";
                public const string VRms4 = "V_RMS_4";
                public const string VAngle1 = "V_ANGLE_1";
                public const string VAngle2 = "V_ANGLE_2";
                public const string VAngle3 = "V_ANGLE_3";
                public const string VAngle4 = "V_ANGLE_4";
                public const string IRms1 = "I_RMS_1";
                public const string IRms2 = "I_RMS_2";
                public const string IRms3 = "I_RMS_3";
                public const string IRms4 = "I_RMS_4";
                public const string IAngle1 = "I_ANGLE_1";
                public const string IAngle2 = "I_ANGLE_2";
                public const string IAngle3 = "I_ANGLE_3";
                public const string IAngle4 = "I_ANGLE_4";
                public const string RawFreq = "RAW_FREQ";
                public const string FilterFreq = "FILTER_FREQ";
                public const string RawRocof = "RAW_ROCOF";
                public const string FilterRocof = "FILTER_ROCOF";
                public const string TimeQuality = "TIME_QUALITY";
                public const string PFundTotal = "P_FUND_TOTAL_MAG";
                public const string QFundTotal = "Q_FUND_TOTAL_MAG";
                public const string PFundTotalFreq = "P_FUND_TOTAL_FREQ";
                public const string QFundTotalFreq = "Q_FUND_TOTAL_FREQ";
                public const string PFundTotalAngle = "P_FUND_TOTAL_ANGLE";
                public const string QFundTotalAngle = "Q_FUND_TOTAL_ANGLE";
                public const string SecondsUnlocked = "SECONDS_UNLOCKED";
                public const string GmAccuracy = "GM_ACCURACY";
            }
        }

        public static class MDataOpM
        {
            public const string TableName = "MDATA_OP_M";

            public static class Columns
            {
                public const string TimestampUtc = "TIMESTAMP_UTC";
                public const string MeasurementDateUtc = "MEASUREMENT_DATE_UTC";
                public const string DataStatusId = "DATA_STATUS_ID";
                public const string ServiceProviderId = "SERVICE_PROVIDER_ID";
                public const string MeterId = "METER_ID";
                public const string MeterPointId = "METER_POINT_ID";
                public const string SegId = "SEG_ID";
                public const string RowId = "ROW_ID";
                public const string VRms1 = "V_RMS_1";
                public const string VRms2 = "V_RMS_2";
                public const string VRms3 = "V_RMS_3";
                public const string VRms4 = "V_RMS_4";
                public const string VAngle1 = "V_ANGLE_1";
                public const string VAngle2 = "V_ANGLE_2";
                public const string VAngle3 = "V_ANGLE_3";
                public const string VAngle4 = "V_ANGLE_4";
                public const string IRms1 = "I_RMS_1";
                public const string IRms2 = "I_RMS_2";
                public const string IRms3 = "I_RMS_3";
                public const string IRms4 = "I_RMS_4";
                public const string IAngle1 = "I_ANGLE_1";
                public const string IAngle2 = "I_ANGLE_2";
                public const string IAngle3 = "I_ANGLE_3";
                public const string IAngle4 = "I_ANGLE_4";
                public const string RawFreq = "RAW_FREQ";
                public const string FilterFreq = "FILTER_FREQ";
                public const string RawRocof = "RAW_ROCOF";
                public const string FilterRocof = "FILTER_ROCOF";
                public const string TimeQuality = "TIME_QUALITY";
                public const string PFundTotal = "P_FUND_TOTAL_MAG";
                public const string QFundTotal = "Q_FUND_TOTAL_MAG";
                public const string PFundTotalFreq = "P_FUND_TOTAL_FREQ";
                public const string QFundTotalFreq = "Q_FUND_TOTAL_FREQ";
                public const string PFundTotalAngle = "P_FUND_TOTAL_ANGLE";
                public const string QFundTotalAngle = "Q_FUND_TOTAL_ANGLE";
                public const string SecondsUnlocked = "SECONDS_UNLOCKED";
                public const string GmAccuracy = "GM_ACCURACY";
            }
        }

        /// <summary>
        /// This class has the same key, RMS, angle, frequency and quality columns as the OP
        /// classes. In place of their _MAG, _FREQ and _ANGLE totals it has P_TOTAL, Q_TOTAL,
        /// P_FUND_TOTAL, Q_FUND_TOTAL and two angle totals.
        /// </summary>
        public static class MDataSP
        {
            public const string TableName = "MDATA_SP";

            public static class Columns
            {
                public const string TimestampUtc = "TIMESTAMP_UTC";
                public const string MeasurementDateUtc = "MEASUREMENT_DATE_UTC";
                public const string DataStatusId = "DATA_STATUS_ID";
                public const string ServiceProviderId = "SERVICE_PROVIDER_ID";
                public const string MeterId = "METER_ID";
                public const string MeterPointId = "METER_POINT_ID";
                public const string SegId = "SEG_ID";
                public const string RowId = "ROW_ID";
                public const string VRms1 = "V_RMS_1";
                public const string VRms2 = "V_RMS_2";
                public const string VRms3 = "V_RMS_3";
                public const string VRms4 = "V_RMS_4";
                public const string VAngle1 = "V_ANGLE_1";
                public const string VAngle2 = "V_ANGLE_2";
                public const string VAngle3 = "V_ANGLE_3";
                public const string VAngle4 = "V_ANGLE_4";
                public const string IRms1 = "I_RMS_1";
                public const string IRms2 = "I_RMS_2";
                public const string IRms3 = "I_RMS_3";
                public const string IRms4 = "I_RMS_4";
                public const string IAngle1 = "I_ANGLE_1";
                public const string IAngle2 = "I_ANGLE_2";
                public const string IAngle3 = "I_ANGLE_3";
                public const string IAngle4 = "I_ANGLE_4";
                public const string RawFreq = "RAW_FREQ";
                public const string FilterFreq = "FILTER_FREQ";
                public const string RawRocof = "RAW_ROCOF";
                public const string FilterRocof = "FILTER_ROCOF";
                public const string TimeQuality = "TIME_QUALITY";
                /// <summary>
                /// P_TOTAL and Q_TOTAL have the same values as in the trend tables, while the OP
                /// classes have no such columns.
                /// </summary>
                public const string PTotal = "P_TOTAL";
                public const string QTotal = "Q_TOTAL";
                public const string PFundTotal = "P_FUND_TOTAL";
                public const string QFundTotal = "Q_FUND_TOTAL";
                /// <summary>
                /// P_ANGLE_TOTAL and P_ANGLE_FUND_TOTAL are the only angle totals here. There is no
                /// Q angle column.
                /// </summary>
                public const string PAngleTotal = "P_ANGLE_TOTAL";
                public const string PAngleFundTotal = "P_ANGLE_FUND_TOTAL";
                public const string SecondsUnlocked = "SECONDS_UNLOCKED";
                public const string GmAccuracy = "GM_ACCURACY";


            }
        }

        /// <summary>
        /// This class combines the trend columns of MData10M with TREND_PERIOD. It has neither the
        /// MIN/MAX columns of MData10M nor the sequence and fundamental angles of MDataBlocks.
        /// </summary>
        public static class MDataVar
        {
            public const string TableName = "MDATA_VAR";

            public static class Columns
            {
                public const string TimestampUtc = "TIMESTAMP_UTC";
                public const string MeasurementDateUtc = "MEASUREMENT_DATE_UTC";
                public const string IsTimeSynced = "IS_TIME_SYNCED";
                public const string IsGpsLocked = "IS_GPS_LOCKED";
                public const string DataStatusId = "DATA_STATUS_ID";
                public const string ServiceProviderId = "SERVICE_PROVIDER_ID";
                public const string MeterId = "METER_ID";
                public const string MeterPointId = "METER_POINT_ID";
                public const string SegId = "SEG_ID";
                public const string RowId = "ROW_ID";
                /// <summary>
                /// TREND_PERIOD is followed here by IEC_CONF_FLAG, so this is the one class that
                /// declares both.
                /// </summary>
                public const string TrendPeriod = "TREND_PERIOD";
                public const string IecConfFlag = "IEC_CONF_FLAG";
                public const string Freq = "FREQ";
                public const string Period = "PERIOD";
                public const string CycleCount = "CYCLECOUNT";
                public const string VRms1 = "V_RMS_1";
                public const string VRms2 = "V_RMS_2";
                public const string VRms3 = "V_RMS_3";
                public const string VRms4 = "V_RMS_4";
                public const string VAvg1 = "V_AVG_1";
                public const string VAvg2 = "V_AVG_2";
                public const string VAvg3 = "V_AVG_3";
                public const string VAvg4 = "V_AVG_4";
                public const string VRmsPct1 = "V_RMS_PCT_1";
                public const string VRmsPct2 = "V_RMS_PCT_2";
                public const string VRmsPct3 = "V_RMS_PCT_3";
                public const string VRmsPct4 = "V_RMS_PCT_4";
                public const string IRms1 = "I_RMS_1";
                public const string IRms2 = "I_RMS_2";
                public const string IRms3 = "I_RMS_3";
                public const string IRms4 = "I_RMS_4";
                public const string IAvg1 = "I_AVG_1";
                public const string IAvg2 = "I_AVG_2";
                public const string IAvg3 = "I_AVG_3";
                public const string IAvg4 = "I_AVG_4";
                public const string IRipple1 = "I_RIPPLE_1";
                public const string IRipple2 = "I_RIPPLE_2";
                public const string IRipple3 = "I_RIPPLE_3";
                public const string IRipple4 = "I_RIPPLE_4";
                public const string IThd1 = "I_THD_1";
                public const string IThd2 = "I_THD_2";
                public const string IThd3 = "I_THD_3";
                public const string IThd4 = "I_THD_4";
                public const string IUnbalance = "I_UNBALANCE";
                public const string IPosMag = "I_POS_MAG";
                public const string INegMag = "I_NEG_MAG";
                public const string IZeroMag = "I_ZERO_MAG";
                public const string P1 = "P_1";
                public const string P2 = "P_2";
                public const string P3 = "P_3";
                public const string P4 = "P_4";
                public const string PTotal = "P_TOTAL";
                public const string Q1 = "Q_1";
                public const string Q2 = "Q_2";
                public const string Q3 = "Q_3";
                public const string Q4 = "Q_4";
                public const string QTotal = "Q_TOTAL";
                public const string S1 = "S_1";
                public const string S2 = "S_2";
                public const string S3 = "S_3";
                public const string S4 = "S_4";
                public const string STotal = "S_TOTAL";
                public const string PAngle1 = "P_ANGLE_1";
                public const string PAngle2 = "P_ANGLE_2";
                public const string PAngle3 = "P_ANGLE_3";
                public const string PAngle4 = "P_ANGLE_4";
                public const string PAngleTotal = "P_ANGLE_TOTAL";
                public const string PFactor1 = "P_FACTOR_1";
                public const string PFactor2 = "P_FACTOR_2";
                public const string PFactor3 = "P_FACTOR_3";
                public const string PFactor4 = "P_FACTOR_4";
                public const string PFactorTotal = "P_FACTOR_TOTAL";
                public const string VRmsUnder1 = "V_RMS_UNDER_1";
                public const string VRmsUnder2 = "V_RMS_UNDER_2";
                public const string VRmsUnder3 = "V_RMS_UNDER_3";
                public const string VRmsUnder4 = "V_RMS_UNDER_4";
                public const string VRmsOver1 = "V_RMS_OVER_1";
                public const string VRmsOver2 = "V_RMS_OVER_2";
                public const string VRmsOver3 = "V_RMS_OVER_3";
                public const string VRmsOver4 = "V_RMS_OVER_4";
                public const string VThd1 = "V_THD_1";
                public const string VThd2 = "V_THD_2";
                public const string VThd3 = "V_THD_3";
                public const string VThd4 = "V_THD_4";
                public const string VUnbalance = "V_UNBALANCE";
                public const string VPosMag = "V_POS_MAG";
                public const string VNegMag = "V_NEG_MAG";
                public const string VZeroMag = "V_ZERO_MAG";
                public const string FlickerPst1 = "FLICKER_PST_1";
                public const string FlickerPst2 = "FLICKER_PST_2";
                public const string FlickerPst3 = "FLICKER_PST_3";
                public const string FlickerPst4 = "FLICKER_PST_4";
                public const string FlickerPlt1 = "FLICKER_PLT_1";
                public const string FlickerPlt2 = "FLICKER_PLT_2";
                public const string FlickerPlt3 = "FLICKER_PLT_3";
                public const string FlickerPlt4 = "FLICKER_PLT_4";
                public const string CrestFactor1 = "CREST_FACTOR_1";
                public const string CrestFactor2 = "CREST_FACTOR_2";
                public const string CrestFactor3 = "CREST_FACTOR_3";
                public const string CrestFactor4 = "CREST_FACTOR_4";
                public const string KFactor1 = "K_FACTOR_1";
                public const string KFactor2 = "K_FACTOR_2";
                public const string KFactor3 = "K_FACTOR_3";
                public const string KFactor4 = "K_FACTOR_4";
                public const string VFund1 = "V_FUND_1";
                public const string VFund2 = "V_FUND_2";
                public const string VFund3 = "V_FUND_3";
                public const string VFund4 = "V_FUND_4";
                public const string VFundPct1 = "V_FUND_PCT_1";
                public const string VFundPct2 = "V_FUND_PCT_2";
                public const string VFundPct3 = "V_FUND_PCT_3";
                public const string VFundPct4 = "V_FUND_PCT_4";
                public const string IFund1 = "I_FUND_1";
                public const string IFund2 = "I_FUND_2";
                public const string IFund3 = "I_FUND_3";
                public const string IFund4 = "I_FUND_4";
                public const string PFund1 = "P_FUND_1";
                public const string PFund2 = "P_FUND_2";
                public const string PFund3 = "P_FUND_3";
                public const string PFund4 = "P_FUND_4";
                public const string PFundTotal = "P_FUND_TOTAL";
                public const string QFund1 = "Q_FUND_1";
                public const string QFund2 = "Q_FUND_2";
                public const string QFund3 = "Q_FUND_3";
                public const string QFund4 = "Q_FUND_4";
                public const string QFundTotal = "Q_FUND_TOTAL";
                public const string SFund1 = "S_FUND_1";
                public const string SFund2 = "S_FUND_2";
                public const string SFund3 = "S_FUND_3";
                public const string SFund4 = "S_FUND_4";
                public const string SFundTotal = "S_FUND_TOTAL";
                public const string PAngleFund1 = "P_ANGLE_FUND_1";
                public const string PAngleFund2 = "P_ANGLE_FUND_2";
                public const string PAngleFund3 = "P_ANGLE_FUND_3";
                public const string PAngleFund4 = "P_ANGLE_FUND_4";
                public const string PAngleFundTotal = "P_ANGLE_FUND_TOTAL";
                public const string PFactorFund1 = "P_FACTOR_FUND_1";
                public const string PFactorFund2 = "P_FACTOR_FUND_2";
                public const string PFactorFund3 = "P_FACTOR_FUND_3";
                public const string PFactorFund4 = "P_FACTOR_FUND_4";
                public const string PFactorFundTotal = "P_FACTOR_FUND_TOTAL";
                public const string PImp1 = "P_IMP_1";
                public const string PImp2 = "P_IMP_2";
                public const string PImp3 = "P_IMP_3";
                public const string PImp4 = "P_IMP_4";
                public const string PImpTotal = "P_IMP_TOTAL";
                public const string QImp1 = "Q_IMP_1";
                public const string QImp2 = "Q_IMP_2";
                public const string QImp3 = "Q_IMP_3";
                public const string QImp4 = "Q_IMP_4";
                public const string QImpTotal = "Q_IMP_TOTAL";
                public const string SImp1 = "S_IMP_1";
                public const string SImp2 = "S_IMP_2";
                public const string SImp3 = "S_IMP_3";
                public const string SImp4 = "S_IMP_4";
                public const string SImpTotal = "S_IMP_TOTAL";
                public const string PAngleImp1 = "P_ANGLE_IMP_1";
                public const string PAngleImp2 = "P_ANGLE_IMP_2";
                public const string PAngleImp3 = "P_ANGLE_IMP_3";
                public const string PAngleImp4 = "P_ANGLE_IMP_4";
                public const string PAngleImpTotal = "P_ANGLE_IMP_TOTAL";
                public const string PFactorImp1 = "P_FACTOR_IMP_1";
                public const string PFactorImp2 = "P_FACTOR_IMP_2";
                public const string PFactorImp3 = "P_FACTOR_IMP_3";
                public const string PFactorImp4 = "P_FACTOR_IMP_4";
                public const string PFactorImpTotal = "P_FACTOR_IMP_TOTAL";
                public const string PExp1 = "P_EXP_1";
                public const string PExp2 = "P_EXP_2";
                public const string PExp3 = "P_EXP_3";
                public const string PExp4 = "P_EXP_4";
                public const string PExpTotal = "P_EXP_TOTAL";
                public const string QExp1 = "Q_EXP_1";
                public const string QExp2 = "Q_EXP_2";
                public const string QExp3 = "Q_EXP_3";
                public const string QExp4 = "Q_EXP_4";
                public const string QExpTotal = "Q_EXP_TOTAL";
                public const string SExp1 = "S_EXP_1";
                public const string SExp2 = "S_EXP_2";
                public const string SExp3 = "S_EXP_3";
                public const string SExp4 = "S_EXP_4";
                public const string SExpTotal = "S_EXP_TOTAL";
                public const string PAngleExp1 = "P_ANGLE_EXP_1";
                public const string PAngleExp2 = "P_ANGLE_EXP_2";
                public const string PAngleExp3 = "P_ANGLE_EXP_3";
                public const string PAngleExp4 = "P_ANGLE_EXP_4";
                public const string PAngleExpTotal = "P_ANGLE_EXP_TOTAL";
                public const string PFactorExp1 = "P_FACTOR_EXP_1";
                public const string PFactorExp2 = "P_FACTOR_EXP_2";
                public const string PFactorExp3 = "P_FACTOR_EXP_3";
                public const string PFactorExp4 = "P_FACTOR_EXP_4";
                public const string PFactorExpTotal = "P_FACTOR_EXP_TOTAL";
            }
        }

        /// <summary>
        /// This is the simplest wave class, with a PERIOD and a single WAVEFORM column besides the
        /// shared keys and timestamps.
        /// </summary>
        public static class MDataWaves
        {
            public const string TableName = "MDATA_WAVES";

            public static class Columns
            {
                public const string TimestampUtc = "TIMESTAMP_UTC";
                public const string TimestampEndUtc = "TIMESTAMP_END_UTC";
                public const string MeasurementDateUtc = "MEASUREMENT_DATE_UTC";
                public const string DataStatusId = "DATA_STATUS_ID";
                public const string ServiceProviderId = "SERVICE_PROVIDER_ID";
                public const string MeterId = "METER_ID";
                public const string MeterPointId = "METER_POINT_ID";
                public const string SegId = "SEG_ID";
                public const string RowId = "ROW_ID";
                public const string Period = "PERIOD";
                public const string Waveform = "WAVEFORM";
            }
        }

        /// <summary>
        /// Monitor settings are kept per configuration, with the settings themselves in
        /// METER_MONITOR_JSON.
        /// </summary>
        public static class MeterMonitors
        {
            public const string TableName = "METER_MONITORS";

            public static class Columns
            {
                public const string MeterMonitorId = "METER_MONITOR_ID";
                public const string MonitorId = "MONITOR_ID";
                public const string MeteringConfigId = "METERING_CONFIG_ID";
                /// <summary>
                /// This holds JSON text, as MeteringConfig.Columns.MeteringConfigJson does.
                /// </summary>
                public const string MeterMonitorJson = "METER_MONITOR_JSON";
            }
        }

        /// <summary>
        /// Topologies are given an id and a name here, and meter points refer to them by
        /// TOPOLOGY_ID.
        /// </summary>
        public static class MeterPointTopologies
        {
            /// <summary>
            /// This value ends in _V like MONITOR_GROUPS_V and MONITOR_PARAMETER_TYPES_V, so it has
            /// to be written with that suffix when querying.
            /// </summary>
            public const string TableName = "METER_POINT_TOPOLOGIES_V";

            public static class Columns
            {
                /// <summary>
                /// TOPOLOGY_ID is also MeterPoints.Columns.TopologyId, and a different name from
                /// the TOPOLOGY column of MeteringConfigVecto.
                /// </summary>
                public const string TopologyId = "TOPOLOGY_ID";
                public const string TopologyName = "TOPOLOGY_NAME";
            }
        }

        /// <summary>
        /// Meter point rows carry the meter, the topology, the current configuration and masks.
        /// Their name and description are also stored in MeteringConfigVecto.
        /// </summary>
        public static class MeterPoints
        {
            public const string TableName = "METER_POINTS";

            public static class Columns
            {
                public const string MeterPointId = "METER_POINT_ID";
                public const string MeterPointName = "METER_POINT_NAME";
                public const string MeterPointDescription = "METER_POINT_DESCRIPTION";
                public const string TopologyId = "TOPOLOGY_ID";
                /// <summary>
                /// The member is named SupplyFrequence, but the column it stands for is
                /// SUPPLY_FREQUENCY.
                /// </summary>
                public const string SupplyFrequence = "SUPPLY_FREQUENCY";
                /// <summary>
                /// VOLTAGE_LEVEL is also declared in MeteringConfigVecto.
                /// </summary>
                public const string VoltageLevel = "VOLTAGE_LEVEL";
                /// <summary>
                /// This is the same column name as Meters.Columns.TransportParameter, but it sits
                /// in METER_POINTS.
                /// </summary>
                public const string TransportParams = "TRANSPORT_PARAMETER";
                /// <summary>
                /// CURRENT_METER_CONFIG is declared only in this class.
                /// </summary>
                public const string CurrentMeterConfig = "CURRENT_METER_CONFIG";
                public const string MeterId = "METER_ID";
                /// <summary>
                /// HARMONIC_MASK and INTERHARMONIC_MASK differ only in the INTER prefix, which the
                /// value joins into one word.
                /// </summary>
                public const string HarmonicMask = "HARMONIC_MASK";
                public const string InterHarmonicMask = "INTERHARMONIC_MASK";
                public const string ServiceProviderId = "SERVICE_PROVIDER_ID";
                /// <summary>
                /// The export flag and the two export highwater columns below share one prefix, so
                /// a search on that prefix finds all three.
                /// </summary>
                public const string ElvolioExportEnabled = "ELVOLIO_EXPORT_ENABLED";
                /// <summary>
                /// The two export highwater columns are kept per meter point, not per meter.
                /// </summary>
                public const string ElvolioExportHwm10M = "ELVOLIO_EXPORT_HWM_10M";
                public const string ElvolioExportHwmEvents = "ELVOLIO_EXPORT_HWM_EVENTS";
            }
        }

        /// <summary>
        /// Configuration rows hold declared voltage, JSON settings and per-channel VT and CT
        /// ratios.
        /// </summary>
        public static class MeteringConfig
        {
            public const string TableName = "METERING_CONFIG";

            public static class Columns
            {
                public const string MeteringConfigId = "METERING_CONFIG_ID";
                public const string InstrumentConfigKey = "INSTRUMENT_CONFIG_KEY";
                public const string MeterPointId = "METER_POINT_ID";
                /// <summary>
                /// DECLARED_VOLTAGE is also declared in MeteringConfigVecto, and each class keeps
                /// its own copy.
                /// </summary>
                public const string DeclaredVoltage = "DECLARED_VOLTAGE";
                public const string MeteringConfigJson = "METERING_CONFIG_JSON";
                /// <summary>
                /// There is one VT and one CT ratio per channel, with suffixes 1 to 4.
                /// METERING_CONFIG_VECTO instead has a single VT_RATIO.
                /// </summary>
                public const string VtRatio1 = "VT_RATIO_1";
                public const string VtRatio2 = "VT_RATIO_2";
                public const string VtRatio3 = "VT_RATIO_3";
                public const string VtRatio4 = "VT_RATIO_4";
                /// <summary>
                /// CT_RATIO_n has no counterpart in MeteringConfigVecto, which declares only
                /// VT_RATIO.
                /// </summary>
                public const string CtRatio1 = "CT_RATIO_1";
                public const string CtRatio2 = "CT_RATIO_2";
                public const string CtRatio3 = "CT_RATIO_3";
                public const string CtRatio4 = "CT_RATIO_4";
            }
        }

        /// <summary>
        /// This class holds many flat setting columns on one configuration row. The META table
        /// holds further settings as key/value rows.
        /// </summary>
        public static class MeteringConfigVecto
        {
            public const string TableName = "METERING_CONFIG_VECTO";

            public static class Columns
            {
                public const string MeteringConfigId = "METERING_CONFIG_ID";
                public const string InstrumentConfigKey = "INSTRUMENT_CONFIG_KEY";
                public const string MeterPointId = "METER_POINT_ID";
                public const string IsVecto = "IS_VECTO";
                /// <summary>
                /// FIRMWARE_VERSION here is a different name from the FIRMWARE column of Meters.
                /// </summary>
                public const string FirmwareVersion = "FIRMWARE_VERSION";
                public const string CalibrationLocation = "CALIBRATION_LOCATION";
                public const string CalibrationDate = "CALIBRATION_DATE";
                public const string Calibrator = "CALIBRATOR";
                public const string CalibrationIsValid = "CALIBRATION_IS_VALID";
                /// <summary>
                /// Members named Enabled stand for columns with ON, so SystemEventsEnabled holds
                /// SYSTEM_EVENTS_ON. The harmonic flags put ON before the number, as in HARM_ON_02.
                /// </summary>
                public const string SystemEventsEnabled = "SYSTEM_EVENTS_ON";
                public const string ConfigurationDate = "CONFIGURATION_DATE";
                public const string CyclicDataBuffer = "CYCLIC_DATA_BUFFER";
                /// <summary>
                /// TOPOLOGY here is a column of its own, not the TOPOLOGY_ID of MeterPoints.
                /// </summary>
                public const string Topology = "TOPOLOGY";
                /// <summary>
                /// FREQUENCY here corresponds to nothing of that exact name in MeterPoints, which
                /// keeps SUPPLY_FREQUENCY.
                /// </summary>
                public const string Frequency = "FREQUENCY";
                /// <summary>
                /// The harmonic enable flags run from 02 to 25 with a two-digit suffix. There is no
                /// flag for harmonic 01.
                /// </summary>
                public const string HarmonicsEnabled02 = "HARM_ON_02";
                public const string HarmonicsEnabled03 = "HARM_ON_03";
                public const string HarmonicsEnabled04 = "HARM_ON_04";
                public const string HarmonicsEnabled05 = "HARM_ON_05";
                public const string HarmonicsEnabled06 = "HARM_ON_06";
                public const string HarmonicsEnabled07 = "HARM_ON_07";
                public const string HarmonicsEnabled08 = "HARM_ON_08";
                public const string HarmonicsEnabled09 = "HARM_ON_09";
                public const string HarmonicsEnabled10 = "HARM_ON_10";
                public const string HarmonicsEnabled11 = "HARM_ON_11";
                public const string HarmonicsEnabled12 = "HARM_ON_12";
                public const string HarmonicsEnabled13 = "HARM_ON_13";
                public const string HarmonicsEnabled14 = "HARM_ON_14";
                public const string HarmonicsEnabled15 = "HARM_ON_15";
                public const string HarmonicsEnabled16 = "HARM_ON_16";
                public const string HarmonicsEnabled17 = "HARM_ON_17";
                public const string HarmonicsEnabled18 = "HARM_ON_18";
                public const string HarmonicsEnabled19 = "HARM_ON_19";
                public const string HarmonicsEnabled20 = "HARM_ON_20";
                public const string HarmonicsEnabled21 = "HARM_ON_21";
                public const string HarmonicsEnabled22 = "HARM_ON_22";
                public const string HarmonicsEnabled23 = "HARM_ON_23";
                public const string HarmonicsEnabled24 = "HARM_ON_24";
                public const string HarmonicsEnabled25 = "HARM_ON_25";
                /// <summary>
                /// TIME_FROM_FREQUENCY and CYCLIC_DATA_BUFFER are declared only in this class.
                /// </summary>
                public const string TimeFromFrequency = "TIME_FROM_FREQUENCY";
                /// <summary>
                /// VT_RATIO has no channel suffix here, unlike the VT_RATIO_n columns of
                /// MeteringConfig.
                /// </summary>
                public const string VTRatio = "VT_RATIO";
                public const string DeclaredVoltage = "DECLARED_VOLTAGE";
                public const string TrendEnabled = "TREND_ON";
                public const string TrendDiscardSeconds = "TREND_DISCARD_SECONDS";
                /// <summary>
                /// Several member names spell out PctDeclaredVoltage while their columns are cut
                /// short to _PCT. Go by the value when mapping a column back to its member.
                /// </summary>
                public const string TrendDiscardPctDeclaredVoltage = "TREND_DISCARD_PCT";
                public const string TrendRmsEnabled = "TREND_RMS_ON";
                public const string TrendPhasorsEnabled = "TREND_PHASORS_ON";
                public const string TrendHarmonicsEnabled = "TREND_HARMONICS_ON";
                public const string TrendThdEnabled = "TREND_THD_ON";
                public const string TrendUnbalanceEnabled = "TREND_UNBALANCE_ON";
                /// <summary>
                /// DIPSURGE is one word in the values while the members split it as DipSurge.
                /// DipsurgeProfileSeconds uses yet another casing, so go by the value.
                /// </summary>
                public const string DipSurgeEnabled = "DIPSURGE_ON";
                public const string DipSurgeLowerThresholdPctDeclaredVoltage = "DIPSURGE_LOWER_THRES_PCT";
                public const string DipSurgeUpperThresholdPctDeclaredVoltage = "DIPSURGE_UPPER_THRES_PCT";
                /// <summary>
                /// DIPSURGE_MOVING_THRES has no _PCT suffix, while its MAX form does.
                /// </summary>
                public const string DipSurgeMovingThreshold = "DIPSURGE_MOVING_THRES";
                public const string DipSurgeMovingThresholdMaxPctDeclaredVoltage = "DIPSURGE_MOVING_THRES_MAX_PCT";
                public const string DipSurgeProfilesEnabled = "DIPSURGE_PROFILES_ON";
                public const string DipsurgeProfileSeconds = "DIPSURGE_PROFILE_SECONDS";
                /// <summary>
                /// The phasor group repeats the dip surge layout: an ON flag, lower and upper PCT
                /// thresholds, a profiles flag and profile seconds. An angle threshold takes the
                /// place of the moving threshold.
                /// </summary>
                public const string PhasorEnabled = "PHASOR_ON";
                public const string PhasorLowerThresholdPctDeclaredVoltage = "PHASOR_LOWER_THRES_PCT";
                public const string PhasorUpperThresholdPctDeclaredVoltage = "PHASOR_UPPER_THRES_PCT";
                public const string PhasorAngleThreshold = "PHASOR_ANGLE_THRES";
                public const string PhasorProfilesEnabled = "PHASOR_PROFILES_ON";
                public const string PhasorProfileSeconds = "PHASOR_PROFILE_SECONDS";
                public const string ImpulseEnabled = "IMPULSE_ON";
                /// <summary>
                /// The member spells out ThresholdMultiplierForDeclaredVoltage while the value is
                /// only IMPULSE_MULTIPLIER.
                /// </summary>
                public const string ImpulseThresholdMultiplierForDeclaredVoltage = "IMPULSE_MULTIPLIER";
                public const string RelaysEnabled = "RELAYS_ON";
                /// <summary>
                /// Relay 1 and relay 2 have the same set of columns, differing only in the RELAY1
                /// or RELAY2 prefix.
                /// </summary>
                public const string Relay1OpenByDefault = "RELAY1_OPEN_BY_DEFAULT";
                public const string Relay1ToggleOnDipSurgeEvent = "RELAY1_TOGGLE_ON_DIPSURGE";
                public const string Relay1ToggleOnThdEvent = "RELAY1_TOGGLE_ON_THD";
                public const string Relay1ToggleOnUnbalanceEvent = "RELAY1_TOGGLE_ON_UNBALANCE";
                public const string Relay1ToggleOnRegulationEvent = "RELAY1_TOGGLE_ON_REGULATION";
                /// <summary>
                /// The THD and unbalance thresholds carry no DeclaredVoltage in their member names,
                /// unlike the regulation thresholds below them.
                /// </summary>
                public const string Relay1ThdThresholdPct = "RELAY1_THD_THRES_PCT";
                public const string Relay1UnbalanceThresholdPct = "RELAY1_UNBALANCE_THRES_PCT";
                /// <summary>
                /// REGUL is the short form used in the regulation threshold values for both relays.
                /// </summary>
                public const string Relay1RegulationLowerThresholdPctDeclaredVoltage = "RELAY1_REGUL_LOWER_THRES_PCT";
                public const string Relay1RegulationUpperThresholdPctDeclaredVoltage = "RELAY1_REGUL_UPPER_THRES_PCT";
                public const string Relay2OpenByDefault = "RELAY2_OPEN_BY_DEFAULT";
                public const string Relay2ToggleOnDipSurgeEvent = "RELAY2_TOGGLE_ON_DIPSURGE";
                public const string Relay2ToggleOnThdEvent = "RELAY2_TOGGLE_ON_THD";
                public const string Relay2ToggleOnUnbalanceEvent = "RELAY2_TOGGLE_ON_UNBALANCE";
                public const string Relay2ToggleOnRegulationEvent = "RELAY2_TOGGLE_ON_REGULATION";
                public const string Relay2ThdThresholdPct = "RELAY2_THD_THRES_PCT";
                public const string Relay2UnbalanceThresholdPct = "RELAY2_UNBALANCE_THRES_PCT";
                public const string Relay2RegulationLowerThresholdPctDeclaredVoltage = "RELAY2_REGUL_LOWER_THRES_PCT";
                public const string Relay2RegulationUpperThresholdPctDeclaredVoltage = "RELAY2_REGUL_UPPER_THRES_PCT";
                /// <summary>
                /// LEGACY_COMPATIBLE is declared only in this class.
                /// </summary>
                public const string LegacyCompatible = "LEGACY_COMPATIBLE";
                public const string VoltageLevel = "VOLTAGE_LEVEL";
                /// <summary>
                /// Meter point name and description are also stored here, as well as in
                /// METER_POINTS.
                /// </summary>
                public const string MeterPointName = "METER_POINT_NAME";
                public const string MeterPointDescription = "METER_POINT_DESCRIPTION";
            }
        }

        /// <summary>
        /// The table name carries the same _V suffix noted for MeterPointTopologies.
        /// </summary>
        public static class MonitorGroups
        {
            public const string TableName = "MONITOR_GROUPS_V";

            public static class Columns
            {
                /// <summary>
                /// MONITOR_GROUP_ID is also declared as Monitors.Columns.MonitorGroupId.
                /// </summary>
                public const string MonitorGroupId = "MONITOR_GROUP_ID";
                public const string MonitorGroupName = "MONITOR_GROUP_NAME";
            }
        }

        /// <summary>
        /// Its five columns all share the MONITOR_PARAMETER_TYPE_ prefix. The member names here
        /// keep that prefix, while MonitorsParameterTypes drops it.
        /// </summary>
        public static class MonitorParameterTypes
        {
            /// <summary>
            /// There is no TableName here. MonitorsParameterTypes holds the same column values
            /// together with a table name.
            /// </summary>
            public static class Columns
            {
                /// <summary>
                /// The id name is declared in GraphAnalysisFunctions, GraphNode, PQParameters,
                /// MonitorsParameterTypes and TelemetryChannels as well.
                /// </summary>
                public const string MonitorParameterTypeId = "MONITOR_PARAMETER_TYPE_ID";
                public const string MonitorParameterTypeName = "MONITOR_PARAMETER_TYPE_NAME";
                public const string MonitorParameterTypeUnit = "MONITOR_PARAMETER_TYPE_UNIT";
                public const string MonitorParameterTypeSI = "MONITOR_PARAMETER_TYPE_SI";
                public const string MonitorParameterTypeSymbol = "MONITOR_PARAMETER_TYPE_SYMBOL";
            }
        }

        /// <summary>
        /// Monitor rows hold naming, type, transfer and threshold settings, and a MONITOR_GROUP_ID.
        /// </summary>
        public static class Monitors
        {
            public const string TableName = "MONITORS";

            public static class Columns
            {
                public const string MonitorId = "MONITOR_ID";
                public const string MonitorName = "MONITOR_NAME";
                public const string MonitorDescription = "MONITOR_DESCRIPTION";
                public const string Phase = "PHASE";
                public const string MonitorTypeId = "MONITOR_TYPE_ID";
                /// <summary>
                /// This is the same PQ_PARAMETER_DESCRIPTION value as
                /// PQParameters.Columns.PQParameterDescription.
                /// </summary>
                public const string PQParameterDescription = "PQ_PARAMETER_DESCRIPTION";
                public const string MonitorTransferTypeId = "MONITOR_TRANSFER_TYPE_ID";
                public const string TransferArguments = "TRANSFER_ARGUMENTS";
                public const string IsMovingThreshold = "IS_MOVING_THRESHOLD";
                public const string NextTriggerHoldOff = "NEXT_TRIGGER_HOLD_OFF";
                /// <summary>
                /// The member spells out ContinueThresholdUpdateOnExceedence while the value
                /// shortens it to CONT_THRESHOLD_UPDATE.
                /// </summary>
                public const string ContinueThresholdUpdateOnExceedence = "CONT_THRESHOLD_UPDATE";
                public const string IsFractionalThresholds = "IS_FRACTIONAL_THRESHOLDS";
                /// <summary>
                /// The member is TransferFunctionSettleTime, but the value TRANSFER_SETTLE_TIME
                /// leaves out FUNCTION.
                /// </summary>
                public const string TransferFunctionSettleTime = "TRANSFER_SETTLE_TIME";
                public const string IEC = "IEC";
                public const string MonitorGroupId = "MONITOR_GROUP_ID";
            }
        }

        /// <summary>
        /// The _V suffix marks this name in the same way as MONITOR_GROUPS_V.
        /// </summary>
        public static class MonitorsParameterTypes
        {
            public const string TableName = "MONITOR_PARAMETER_TYPES_V";

            public static class Columns
            {
                /// <summary>
                /// These values equal MonitorParameterTypes.Columns, but under shorter member
                /// names.
                /// </summary>
                public const string Id = "MONITOR_PARAMETER_TYPE_ID";
                public const string Name = "MONITOR_PARAMETER_TYPE_NAME";
                public const string Unit = "MONITOR_PARAMETER_TYPE_UNIT";
                public const string SI = "MONITOR_PARAMETER_TYPE_SI";
                public const string Symbol = "MONITOR_PARAMETER_TYPE_SYMBOL";
            }
        }

        public static class OspreyConfig
        {
            public const string TableName = "OSPREY_CONFIG";

            public static class Columns
            {
                /// <summary>
                /// Same CULTURE_ID value as Cultures.Columns.CultureId.
                /// </summary>
                public const string CultureId = "CULTURE_ID";
                /// <summary>
                /// The domain password has both a plain and an ENCRYPTED_ column name, while the
                /// write password has only the ENCRYPTED_ form.
                /// </summary>
                public const string DomainPassword = "DOMAIN_PASSWORD";
                public const string EncryptedDomainPassword = "ENCRYPTED_DOMAIN_PASSWORD";
                public const string EncryptedWritePassword = "ENCRYPTED_WRITE_PASSWORD";
                /// <summary>
                /// USE_WRITE_PASSWORD is declared as its own column beside the encrypted write
                /// password.
                /// </summary>
                public const string UseWritePassword = "USE_WRITE_PASSWORD";
            }
        }

        /// <summary>
        /// Parameter rows tie a parameter type to a data structure, a data type, an offset and a
        /// channel.
        /// </summary>
        public static class PQParameters
        {
            public const string TableName = "PQ_PARAMETERS";

            public static class Columns
            {
                public const string MonitorParameterTypeId = "MONITOR_PARAMETER_TYPE_ID";
                public const string MonitorDataStructureId = "MONITOR_DATA_STRUCTURE_ID";
                public const string MonitorDataTypeId = "MONITOR_DATA_TYPE_ID";
                public const string MonitorParameterOffset = "MONITOR_PARAMETER_OFFSET";
                /// <summary>
                /// PQ_PARAMETER_CHANNEL stores the channel as a value, as GraphNode does with
                /// CHANNEL_NUMBER.
                /// </summary>
                public const string PQParameterChannel = "PQ_PARAMETER_CHANNEL";
                public const string PQParameterDescription = "PQ_PARAMETER_DESCRIPTION";
            }
        }

        /// <summary>
        /// Segment rows name the meter and meter point, the configuration key, the blob decoder set
        /// and the data store key.
        /// </summary>
        public static class Segments
        {
            public const string TableName = "SEGMENTS";

            public static class Columns
            {
                /// <summary>
                /// SEG_ID is also the parameter name that BlobDecoderDal uses when it looks up a
                /// segment's decoder set.
                /// </summary>
                public const string SegId = "SEG_ID";
                public const string MeterId = "METER_ID";
                public const string MeterSegmentId = "METER_SEGMENT_ID";
                /// <summary>
                /// The member is named FromDateUTC, but the column it stands for is
                /// INSERT_TIME_UTC.
                /// </summary>
                public const string FromDateUTC = "INSERT_TIME_UTC";
                /// <summary>
                /// This holds the same METER_SERIAL_NUMBER value as
                /// Meters.Columns.MeterSerialNumber.
                /// </summary>
                public const string MeterSerial = "METER_SERIAL_NUMBER";
                public const string MeterPointId = "METER_POINT_ID";
                public const string InstrumentConfigKey = "INSTRUMENT_CONFIG_KEY";
                /// <summary>
                /// ReadSegmentDecoderSet reads BLOB_DECODER_SET_KEY from the rows its segment query
                /// returns. When no row comes back, the segment gets no decoder set there.
                /// </summary>
                public const string BlobDecoderSetKey = "BLOB_DECODER_SET_KEY";
                /// <summary>
                /// DATASTORE_DB_KEY is declared only in this class.
                /// </summary>
                public const string DatastoreDBKey = "DATASTORE_DB_KEY";
            }
        }

        /// <summary>
        /// Channel rows have an id, a name, a description and a parameter type.
        /// </summary>
        public static class TelemetryChannels
        {
            public const string TableName = "TELEMETRY_CHANNELS";

            public static class Columns
            {
                public const string TelemetryChannelId = "TELEMETRY_CHANNEL_ID";
                public const string TelemetryChannelName = "TELEMETRY_CHANNEL_NAME";
                /// <summary>
                /// The member name leaves out Type, but the value is MONITOR_PARAMETER_TYPE_ID.
                /// </summary>
                public const string MonitorParameterId = "MONITOR_PARAMETER_TYPE_ID";
                public const string TelemetryChannelDescription = "TELEMETRY_CHANNEL_DESCRIPTION";
            }
        }

        /// <summary>
        /// Only the table name is shared for this table. No column names are declared.
        /// </summary>
        public static class TelemetryData
        {
            public const string TableName = "TELEMETRY_DATA";
        }

        /// <summary>
        /// The member names repeat the values in capitals, as in GraphAnalysisFunctions.
        /// </summary>
        public static class TransducerTypes
        {
            public const string TableName = "TRANSDUCER_TYPES";

            public static class Columns
            {
                public const string TRANSDUCER_TYPE_ID = "TRANSDUCER_TYPE_ID";
                public const string TRANSDUCER_TYPE_NAME = "TRANSDUCER_TYPE_NAME";
                /// <summary>
                /// There are five MAG_POLY columns but only four ANGLE_POLY columns.
                /// </summary>
                public const string MAG_POLY_1 = "MAG_POLY_1";
                public const string MAG_POLY_2 = "MAG_POLY_2";
                public const string MAG_POLY_3 = "MAG_POLY_3";
                public const string MAG_POLY_4 = "MAG_POLY_4";
                public const string MAG_POLY_5 = "MAG_POLY_5";
                public const string ANGLE_POLY_1 = "ANGLE_POLY_1";
                public const string ANGLE_POLY_2 = "ANGLE_POLY_2";
                public const string ANGLE_POLY_3 = "ANGLE_POLY_3";
                public const string ANGLE_POLY_4 = "ANGLE_POLY_4";
                /// <summary>
                /// CURRENT_STREAM_OFFSET_US and INPUT_TYPE are declared only in this class.
                /// </summary>
                public const string CURRENT_STREAM_OFFSET_US = "CURRENT_STREAM_OFFSET_US";
                public const string INPUT_TYPE = "INPUT_TYPE";
            }
        }

        /// <summary>
        /// Cached ranges are kept per meter, meter point and table, with a start and end date.
        /// </summary>
        public static class TrendDateRangeCache
        {
            public const string TableName = "TREND_DATE_RANGE_CACHE";

            public static class Columns
            {
                public const string MeterId = "METER_ID";
                public const string MeterPointId = "METER_POINT_ID";
                /// <summary>
                /// Inside Columns this TableName hides the outer TrendDateRangeCache.TableName.
                /// Unqualified code written there gets TABLE_NAME, not TREND_DATE_RANGE_CACHE.
                /// </summary>
                public const string TableName = "TABLE_NAME";
                public const string StartDate = "START_DATE";
                public const string EndDate = "END_DATE";
            }
        }

        /// <summary>
        /// This table's single column name is declared here.
        /// </summary>
        public static class TrendPeriods
        {
            public const string TableName = "TREND_PERIODS";

            public static class Columns
            {
                /// <summary>
                /// TREND_PERIOD is also the name used by MDataBlocks, MDataVar, MDataHarmBlocks,
                /// MDataHarmVar and TrendTemplateChartParams.
                /// </summary>
                public const string TrendPeriod = "TREND_PERIOD";
            }
        }

        /// <summary>
        /// The table name shortens TEMPLATE to TEMP, while TrendTemplateCharts spells
        /// TREND_TEMPLATE_CHARTS in full.
        /// </summary>
        public static class TrendTemplateChartParams
        {
            public const string TableName = "TREND_TEMP_CHART_PARAMS";

            public static class Columns
            {
                public const string ParamId = "PARAM_ID";
                public const string ChartId = "CHART_ID";
                public const string ParamName = "PARAM_NAME";
                /// <summary>
                /// HARM_NUMBER and TREND_PERIOD here have the same values as the harmonic and trend
                /// table columns.
                /// </summary>
                public const string HarmNumber = "HARM_NUMBER";
                public const string TrendPeriod = "TREND_PERIOD";
                /// <summary>
                /// The member is named TrendParameterTableID, but the column it stands for is
                /// TABLE_ID.
                /// </summary>
                public const string TrendParameterTableID = "TABLE_ID";
            }
        }

        /// <summary>
        /// Charts join a CHART_ID to a TEMPLATE_ID.
        /// </summary>
        public static class TrendTemplateCharts
        {
            public const string TableName = "TREND_TEMPLATE_CHARTS";

            public static class Columns
            {
                public const string ChartId = "CHART_ID";
                public const string TemplateId = "TEMPLATE_ID";
            }
        }

        /// <summary>
        /// TEMPLATE_ID and TEMPLATE_NAME have the same values as in MeteringTemplates.
        /// </summary>
        public static class TrendTemplates
        {
            public const string TableName = "TREND_TEMPLATES";

            public static class Columns
            {
                public const string TemplateId = "TEMPLATE_ID";
                public const string TemplateName = "TEMPLATE_NAME";
            }
        }
    }

    /// <summary>
    /// These are setting keys, not database columns. Within Constants, an unqualified Environment
    /// refers to this class, not System.Environment.
    /// </summary>
    public static class Environment
    {
        /// <summary>
        /// This key begins with the same text as OspreyLightDbName, but it is a separate string,
        /// and it names a setting, not a database.
        /// </summary>
        public const string OspreyLightDbVersion = "OspreyLightDbVersion";
        /// <summary>
        /// AllowDbLinkMeterKeyExport is a setting key only. Nothing in this class ties it to the
        /// database names above.
        /// </summary>
        public const string AllowDbLinkMeterKeyExport = "AllowDbLinkMeterKeyExport";
    }
}
