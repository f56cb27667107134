/*
 * Reads and writes Vecto metering configurations using SQL text supplied by an injected
 * IOspreySqlProvider. On read, one result row is mapped field by field into a VectoConfiguration.
 * The object is then enriched with a key/value metadata dictionary from a second query and, when a
 * meter point is set, with the meter serial number from an imported IMetersDal. On write, the same
 * fields go the other way inside one transaction: the main configuration row, one metadata row per
 * dictionary entry, and a segment row when a meter point is set. Booleans are written as the first
 * letter of bool.ToString(), enums as their integer values and durations as seconds.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Data;
using Osprey.Common.Data;
using Osprey.Common.DataContracts;
using Osprey.Common.DataContracts.Extensions;
using Osprey.Common.Helpers;
using Osprey.Common.Interfaces.DataAccess;
using Osprey.Common.Interfaces.Providers;

namespace Osprey.Common.DataAccess
{
    // Vecto Dal.  Part of the data access layer.
    // typically  you can get ospreySqlProvider using:
    // [Import(typeof(IOspreySqlProvider))]
    [Export(typeof (IVectoDal))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public class VectoDal : DalBase<IOspreySqlProvider>, IVectoDal
    {
        #region Fields

        /// <summary>
        /// Supplies the SQL text for every query and insert below and is the provider type the base
        /// class is built on. It is set by MEF composition, so it has no value until composition
        /// has run.
        /// </summary>
        [Import(typeof (IOspreySqlProvider))]
        public override IOspreySqlProvider SqlProvider { get; set; }

        /// <summary>
        /// Used only to look up the meter attached to a meter point so its serial number can be
        /// copied onto a loaded configuration. It is private but is still filled by the MEF import.
        /// </summary>
        [Import(typeof (IMetersDal))]
        private IMetersDal MetersDal { get; set; }

        #endregion

        #region GetVectoConfig

        /// <summary>
        ///     Converts given meteringConfigId to Database-Parameters.
        /// </summary>
        private static IEnumerable<DbParameterMapping> ToVectoConfigParams(int meteringConfigId)
        {
            // Builds a single Int32 parameter whose name must match the parameter used in the
            // provider's GetVectoConfig SQL, or binding fails.
            return new List<DbParameterMapping>
            {
                DbParameterMapping.Create("METERING_CONFIG_ID",
                    DbType.Int32, meteringConfigId)
            };
        }

        /// <summary>
        ///     Converts given meterPointId to Database-Parameters.
        /// </summary>
        private static IEnumerable<DbParameterMapping> ToVectoConfigLatestParams(int meterPointId)
        {
            // Builds the same kind of single parameter, keyed by meter point instead of metering
            // configuration, for the GetVectoConfigLatest SQL.
            return new List<DbParameterMapping>
            {
                DbParameterMapping.Create("METER_POINT_ID",
                    DbType.Int32, meterPointId)
            };
        }

        /// <summary>
        ///     Converts database record into equivalent VectoConfiguration
        /// </summary>
        private static VectoConfiguration ToVectoConfig(IDataReader reader)
        {
            // IsNotifying is switched off while the many properties below are assigned, and the
            // finally block switches it back on.
            var vectoConfig = new VectoConfiguration
            {
                IsNotifying = false
            };

            try
            {
                // Each column name must match the result set exactly; GetField<T> converts the
                // column to the target property type.
                vectoConfig.MeteringConfigId = reader.GetField<int>("METERING_CONFIG_ID");

                vectoConfig.InstrumentConfigKey = reader.GetField<string>("INSTRUMENT_CONFIG_KEY");

                // Read as nullable. A null meter point later skips the serial number lookup on
                // load and the segment insert on save.
                vectoConfig.MeterPointId = reader.GetField<int?>("METER_POINT_ID");

                vectoConfig.IsVecto = reader.ParseBool("IS_VECTO");

                vectoConfig.FirmwareVersion = reader.GetField<string>("FIRMWARE_VERSION");

                vectoConfig.CalibrationLocation = reader.GetField<string>("CALIBRATION_LOCATION");

                vectoConfig.CalibrationDate = reader.GetField<DateTime>("CALIBRATION_DATE");

                vectoConfig.Calibrator = reader.GetField<string>("CALIBRATOR");

                vectoConfig.CalibrationIsValid = reader.ParseBool("CALIBRATION_IS_VALID");

                vectoConfig.SystemEventsEnabled = reader.ParseBool("SYSTEM_EVENTS_ON");

                vectoConfig.ConfigurationDate = reader.GetField<DateTime>("CONFIGURATION_DATE");

                vectoConfig.CyclicDataBuffer = reader.ParseBool("CYCLIC_DATA_BUFFER");

                // Topology and frequency are stored as the integer values of their enums, matching
                // the (int) casts in the insert.
                vectoConfig.Topology = reader.ParseEnum<MeterPointTopologyEnum>("TOPOLOGY");

                vectoConfig.Frequency = reader.ParseEnum<SupplyFrequenciesEnum>("FREQUENCY");

                // The index equals the harmonic order, so orders 2 to 25 give 24 flags (HARM_ON_02
                // goes to [2]). Entries 0 and 1 are not touched here, and the collection must
                // already be large enough for index 25.
                vectoConfig.HarmonicsEnabled[2] = reader.ParseBool("HARM_ON_02");
                vectoConfig.HarmonicsEnabled[3] = reader.ParseBool("HARM_ON_03");
                vectoConfig.HarmonicsEnabled[4] = reader.ParseBool("HARM_ON_04");
                vectoConfig.HarmonicsEnabled[5] = reader.ParseBool("HARM_ON_05");
                vectoConfig.HarmonicsEnabled[6] = reader.ParseBool("HARM_ON_06");
                vectoConfig.HarmonicsEnabled[7] = reader.ParseBool("HARM_ON_07");
                vectoConfig.HarmonicsEnabled[8] = reader.ParseBool("HARM_ON_08");
                vectoConfig.HarmonicsEnabled[9] = reader.ParseBool("HARM_ON_09");
                vectoConfig.HarmonicsEnabled[10] = reader.ParseBool("HARM_ON_10");
                vectoConfig.HarmonicsEnabled[11] = reader.ParseBool("HARM_ON_11");
                vectoConfig.HarmonicsEnabled[12] = reader.ParseBool("HARM_ON_12");
                vectoConfig.HarmonicsEnabled[13] = reader.ParseBool("HARM_ON_13");
                vectoConfig.HarmonicsEnabled[14] = reader.ParseBool("HARM_ON_14");
                vectoConfig.HarmonicsEnabled[15] = reader.ParseBool("HARM_ON_15");
                vectoConfig.HarmonicsEnabled[16] = reader.ParseBool("HARM_ON_16");
                vectoConfig.HarmonicsEnabled[17] = reader.ParseBool("HARM_ON_17");
                vectoConfig.HarmonicsEnabled[18] = reader.ParseBool("HARM_ON_18");
                vectoConfig.HarmonicsEnabled[19] = reader.ParseBool("HARM_ON_19");
                vectoConfig.HarmonicsEnabled[20] = reader.ParseBool("HARM_ON_20");
                vectoConfig.HarmonicsEnabled[21] = reader.ParseBool("HARM_ON_21");
                vectoConfig.HarmonicsEnabled[22] = reader.ParseBool("HARM_ON_22");
                vectoConfig.HarmonicsEnabled[23] = reader.ParseBool("HARM_ON_23");
                vectoConfig.HarmonicsEnabled[24] = reader.ParseBool("HARM_ON_24");
                vectoConfig.HarmonicsEnabled[25] = reader.ParseBool("HARM_ON_25");

                vectoConfig.TimeFromFrequency = reader.ParseBool("TIME_FROM_FREQUENCY");

                // The VT ratio is the one numeric setting read as float; the others are double.
                // The insert writes the float back unchanged.
                vectoConfig.VTRatio = reader.GetField<float>("VT_RATIO");

                vectoConfig.DeclaredVoltage = reader.GetField<double>("DECLARED_VOLTAGE");

                vectoConfig.TrendEnabled = reader.ParseBool("TREND_ON");
                // The column is read as a whole number of seconds. For example, 90 becomes new
                // TimeSpan(0, 0, 90), which is 00:01:30.
                vectoConfig.TrendDiscardDuration = new TimeSpan(0, 0, reader.GetField<int>("TREND_DISCARD_SECONDS"));
                vectoConfig.TrendDiscardPctDeclaredVoltage = reader.GetField<double>("TREND_DISCARD_PCT");
                vectoConfig.TrendRmsEnabled = reader.ParseBool("TREND_RMS_ON");
                vectoConfig.TrendPhasorsEnabled = reader.ParseBool("TREND_PHASORS_ON");
                vectoConfig.TrendHarmonicsEnabled = reader.ParseBool("TREND_HARMONICS_ON");
                vectoConfig.TrendThdEnabled = reader.ParseBool("TREND_THD_ON");
                vectoConfig.TrendUnbalanceEnabled = reader.ParseBool("TREND_UNBALANCE_ON");

                vectoConfig.DipSurgeEnabled = reader.ParseBool("DIPSURGE_ON");
                vectoConfig.DipSurgeLowerThresholdPctDeclaredVoltage = reader.GetField<double>("DIPSURGE_LOWER_THRES_PCT");
                vectoConfig.DipSurgeUpperThresholdPctDeclaredVoltage = reader.GetField<double>("DIPSURGE_UPPER_THRES_PCT");
                vectoConfig.DipSurgeMovingThreshold = reader.ParseBool("DIPSURGE_MOVING_THRES");
                vectoConfig.DipSurgeMovingThresholdMaxPctDeclaredVoltage = reader.GetField<double>("DIPSURGE_MOVING_THRES_MAX_PCT");
                vectoConfig.DipSurgeProfilesEnabled = reader.ParseBool("DIPSURGE_PROFILES_ON");
                // A TimeSpan tick is 100 ns, so seconds are multiplied by 1e7. For example, 0.02 s
                // gives 200,000 ticks, which is 20 ms. The int cast drops fractions of a tick and
                // limits the value to Int32.MaxValue ticks, about 214.7 seconds.
                vectoConfig.DipSurgeProfileDuration = new TimeSpan((int)(1e7 * reader.GetField<double>("DIPSURGE_PROFILE_SECONDS")));

                vectoConfig.PhasorEnabled = reader.ParseBool("PHASOR_ON");
                vectoConfig.PhasorLowerThresholdPctDeclaredVoltage = reader.GetField<double>("PHASOR_LOWER_THRES_PCT");
                vectoConfig.PhasorUpperThresholdPctDeclaredVoltage = reader.GetField<double>("PHASOR_UPPER_THRES_PCT");
                vectoConfig.PhasorAngleThreshold = reader.GetField<double>("PHASOR_ANGLE_THRES");
                vectoConfig.PhasorProfilesEnabled = reader.ParseBool("PHASOR_PROFILES_ON");
                // The conversion from seconds to ticks is the same as for the dip/surge profile
                // duration, with the same int range.
                vectoConfig.PhasorProfileDuration = new TimeSpan((int)(1e7 * reader.GetField<double>("PHASOR_PROFILE_SECONDS")));

                vectoConfig.ImpulseEnabled = reader.ParseBool("IMPULSE_ON");
                vectoConfig.ImpulseThresholdMultiplierForDeclaredVoltage = reader.GetField<double>("IMPULSE_MULTIPLIER");

                vectoConfig.RelaysEnabled = reader.ParseBool("RELAYS_ON");

                // Relays[0] takes the RELAY1_ columns and Relays[1] the RELAY2_ columns. The
                // Relays collection must already hold two entries, because the code indexes into
                // it and never creates relays.
                vectoConfig.Relays[0].OpenByDefault = reader.ParseBool("RELAY1_OPEN_BY_DEFAULT");
                vectoConfig.Relays[0].ToggleOnDipSurgeEvent = reader.ParseBool("RELAY1_TOGGLE_ON_DIPSURGE");
                vectoConfig.Relays[0].ToggleOnThdEvent = reader.ParseBool("RELAY1_TOGGLE_ON_THD");
                vectoConfig.Relays[0].ToggleOnUnbalanceEvent = reader.ParseBool("RELAY1_TOGGLE_ON_UNBALANCE");
                vectoConfig.Relays[0].ToggleOnRegulationEvent = reader.ParseBool("RELAY1_TOGGLE_ON_REGULATION");
                vectoConfig.Relays[0].ThdThresholdPct = reader.GetField<double>("RELAY1_THD_THRES_PCT");
                vectoConfig.Relays[0].UnbalanceThresholdPct = reader.GetField<double>("RELAY1_UNBALANCE_THRES_PCT");
                vectoConfig.Relays[0].RegulationLowerThresholdPctDeclaredVoltage = reader.GetField<double>("RELAY1_REGUL_LOWER_THRES_PCT");
                vectoConfig.Relays[0].RegulationUpperThresholdPctDeclaredVoltage = reader.GetField<double>("RELAY1_REGUL_UPPER_THRES_PCT");

                vectoConfig.Relays[1].OpenByDefault = reader.ParseBool("RELAY2_OPEN_BY_DEFAULT");
                vectoConfig.Relays[1].ToggleOnDipSurgeEvent = reader.ParseBool("RELAY2_TOGGLE_ON_DIPSURGE");
                vectoConfig.Relays[1].ToggleOnThdEvent = reader.ParseBool("RELAY2_TOGGLE_ON_THD");
                vectoConfig.Relays[1].ToggleOnUnbalanceEvent = reader.ParseBool("RELAY2_TOGGLE_ON_UNBALANCE");
                vectoConfig.Relays[1].ToggleOnRegulationEvent = reader.ParseBool("RELAY2_TOGGLE_ON_REGULATION");
                vectoConfig.Relays[1].ThdThresholdPct = reader.GetField<double>("RELAY2_THD_THRES_PCT");
                vectoConfig.Relays[1].UnbalanceThresholdPct = reader.GetField<double>("RELAY2_UNBALANCE_THRES_PCT");
                vectoConfig.Relays[1].RegulationLowerThresholdPctDeclaredVoltage = reader.GetField<double>("RELAY2_REGUL_LOWER_THRES_PCT");
                vectoConfig.Relays[1].RegulationUpperThresholdPctDeclaredVoltage = reader.GetField<double>("RELAY2_REGUL_UPPER_THRES_PCT");

                vectoConfig.LegacyCompatible = reader.ParseBool("LEGACY_COMPATIBLE");

                // A stored 230 is turned into 400 just below, before the object is returned. The
                // insert writes VoltageLevel as it is, so a row that is loaded and then saved
                // again holds 400.
                vectoConfig.VoltageLevel = reader.GetField<int>("VOLTAGE_LEVEL");

                vectoConfig.MeterPointName = reader.GetField<string>("METER_POINT_NAME");

                vectoConfig.MeterPointDescription = reader.GetField<string>("METER_POINT_DESCRIPTION");

                // For backwards compatibility, set voltage to 400 if it is 230
                if (vectoConfig.VoltageLevel == 230) vectoConfig.VoltageLevel = 400;
            }
            finally
            {
                // Runs on both success and failure, so a configuration leaves this method with
                // IsNotifying true. If a field read throws, the exception still propagates and no
                // object is returned.
                vectoConfig.IsNotifying = true;
            }

            return vectoConfig;
        }

        /// <summary>
        ///     Get Vecto Configuration for given meteringConfigId.
        /// </summary>
        public VectoConfiguration GetVectoConfig(int meteringConfigId)
        {
            // ExecuteReaderSingle feeds meteringConfigId through ToVectoConfigParams and maps the
            // row with ToVectoConfig. A null result skips all enrichment and is returned as is.
            var vectoConfig = ExecuteReaderSingle(SqlProvider.GetVectoConfig(), meteringConfigId, ToVectoConfigParams, ToVectoConfig);

            if (vectoConfig != null)
            {
                // The metadata query is keyed by the MeteringConfigId read from the row, so it
                // uses the same key the insert wrote the metadata rows under.
                vectoConfig.Metadata = GetVectoMetaData(vectoConfig.MeteringConfigId);
                if (vectoConfig.MeterPointId != null)
                {
                    // The serial number is filled only when the meter point resolves to a meter;
                    // otherwise MeterSerialNumber keeps whatever the new object started with.
                    var meter = MetersDal.GetMeterPointMeter(vectoConfig.MeterPointId.Value);
                    if (meter != null)
                        vectoConfig.MeterSerialNumber = meter.SerialNumber;
                }
            }

            return vectoConfig;
        }

        /// <summary>
        ///     Get Vecto Configuration for latest confguration assigned to meterPointId.
        /// </summary>
        public VectoConfiguration GetVectoConfigLatest(int meterPointId)
        {
            // The meterPointId only selects which row the provider's latest query returns. The
            // enrichment below uses the loaded row's own MeteringConfigId and MeterPointId,
            // exactly as GetVectoConfig does.
            var vectoConfig = ExecuteReaderSingle(SqlProvider.GetVectoConfigLatest(), meterPointId, ToVectoConfigLatestParams, ToVectoConfig);

            if (vectoConfig != null)
            {
                vectoConfig.Metadata = GetVectoMetaData(vectoConfig.MeteringConfigId);

                if (vectoConfig.MeterPointId != null)
                {
                    var meter = MetersDal.GetMeterPointMeter(vectoConfig.MeterPointId.Value);
                    if (meter != null)
                        vectoConfig.MeterSerialNumber = meter.SerialNumber;
                }
            }

            return vectoConfig;
        }

        #endregion GetVectoConfig

        #region VectoMetaData

        /// <summary>
        ///     Converts given meteringConfigId to Database-Parameters.
        /// </summary>
        private static IEnumerable<DbParameterMapping> ToVectoMetaDataParams(int meteringConfigId)
        {
            // Builds a single METERING_CONFIG_ID parameter for the metadata query, in the same
            // form as the one built for the configuration query.
            return new List<DbParameterMapping>
            {
                DbParameterMapping.Create("METERING_CONFIG_ID",
                    DbType.Int32, meteringConfigId)
            };
        }

        /// <summary>
        ///     Converts database record into a metadata key/value pair
        /// </summary>
        private static KeyValuePair<string, string> ToVectoMetaData(IDataReader reader)
        {
            // Each metadata row gives one pair. A null FIELD_KEY would later make the dictionary
            // Add throw.
            var key = reader.GetField<string>("FIELD_KEY");
            var value = reader.GetField<string>("FIELD_VALUE");
            return new KeyValuePair<string, string>(key, value);
        }

        /// <summary>
        ///     Get Vecto metadata for given meteringConfigId.
        /// </summary>
        private Dictionary<string, string> GetVectoMetaData(int meteringConfigId)
        {
            // Fixing the delegate type here makes the reader helper's element type
            // KeyValuePair<string, string>, so each row maps to one pair.
            Func<IDataReader, KeyValuePair<string, string>> toVectoMetaData = ToVectoMetaData;
            var vectoMetaData = ExecuteReader(SqlProvider.GetVectoMetaData(), meteringConfigId,
                id => ToVectoMetaDataParams(id), toVectoMetaData);
            // The capacity is sized from the row count, so building the dictionary does not have
            // to resize it.
            var metaData = new Dictionary<string, string>(vectoMetaData.Count);
            foreach (var metaDatum in vectoMetaData)
            {
                // Add rather than the indexer: two rows with the same FIELD_KEY throw
                // ArgumentException instead of one value silently replacing the other. An empty
                // result gives an empty dictionary, not null.
                metaData.Add(metaDatum.Key, metaDatum.Value);
            }
            return metaData;
        }

        #endregion VectoMetaData

        #region Insert configuration set

        /// <summary>
        /// Insert Vecto Configuration
        /// </summary>
        /// <param name="config"> Configuration</param>
        public void InsertVectoConfig(VectoConfiguration config)
        {
            // Standalone entry point that owns its connection and transaction. Both are disposed
            // here whether or not the insert succeeds.
            using (var connection = CreateConnection())
            {
                connection.Open();

                using (var transaction = connection.BeginTransaction())
                {
                    // If any of the three insert steps throws, Commit is never reached, and
                    // disposing the transaction leaves none of the rows committed.
                    InsertVectoConfig(config, connection, transaction);
                    transaction.Commit();
                }
            }
        }

        /// <summary>
        /// Overload for callers that already hold an open connection and a transaction on it, so
        /// the configuration can be saved together with other work. It never commits; the caller
        /// must. Preconditions: config.Metadata is not null, and config.Relays holds at least two
        /// entries.
        /// </summary>
        public void InsertVectoConfig(VectoConfiguration config, IDbConnection connection, IDbTransaction transaction)
        {
            using (var command = DbHelper.CreateDbCommand(connection))
            {
                // Each command must be enlisted in the caller's transaction, since ADO.NET
                // providers reject commands on a connection with a pending transaction that they
                // are not part of.
                command.Transaction = transaction;
                command.CommandText = SqlProvider.InsertVectoConfig();
                // The parameter names mirror the column names read back by ToVectoConfig, so a new
                // column needs a matching line in both places.
                command.AddNewParameter("METERING_CONFIG_ID", config.MeteringConfigId);
                command.AddNewParameter("INSTRUMENT_CONFIG_KEY", config.InstrumentConfigKey);
                command.AddNewParameter("METER_POINT_ID", config.MeterPointId);

                // bool.ToString() gives "True" or "False", so taking [0] stores the single
                // character 'T' or 'F'. The same pattern is used for every flag below.
                command.AddNewParameter("IS_VECTO", config.IsVecto.ToString()[0]);

                command.AddNewParameter("FIRMWARE_VERSION", config.FirmwareVersion);

                command.AddNewParameter("CALIBRATION_LOCATION", config.CalibrationLocation);
                command.AddNewParameter("CALIBRATION_DATE", config.CalibrationDate);
                command.AddNewParameter("CALIBRATOR", config.Calibrator);
                // The nullable flag is stored as 'T', 'F' or a null char?, so an unknown
                // calibration state stays distinct from false.
                command.AddNewParameter("CALIBRATION_IS_VALID", (config.CalibrationIsValid != null) 
                    ? config.CalibrationIsValid.Value.ToString()[0]
                    : (char?)null);

                command.AddNewParameter("SYSTEM_EVENTS_ON", config.SystemEventsEnabled.ToString()[0]);

                command.AddNewParameter("CONFIGURATION_DATE", config.ConfigurationDate);

                command.AddNewParameter("CYCLIC_DATA_BUFFER", config.CyclicDataBuffer.ToString()[0]);

                // The casts store the enum's integer value, which ParseEnum turns back into the
                // enum on read.
                command.AddNewParameter("TOPOLOGY", (int)config.Topology);

                command.AddNewParameter("FREQUENCY", (int)config.Frequency);

                // Harmonic orders 2 to 25 are written from the same indexes the read fills, one
                // character column per order.
                command.AddNewParameter("HARM_ON_02", config.HarmonicsEnabled[2].ToString()[0]);
                command.AddNewParameter("HARM_ON_03", config.HarmonicsEnabled[3].ToString()[0]);
                command.AddNewParameter("HARM_ON_04", config.HarmonicsEnabled[4].ToString()[0]);
                command.AddNewParameter("HARM_ON_05", config.HarmonicsEnabled[5].ToString()[0]);
                command.AddNewParameter("HARM_ON_06", config.HarmonicsEnabled[6].ToString()[0]);
                command.AddNewParameter("HARM_ON_07", config.HarmonicsEnabled[7].ToString()[0]);
                command.AddNewParameter("HARM_ON_08", config.HarmonicsEnabled[8].ToString()[0]);
                command.AddNewParameter("HARM_ON_09", config.HarmonicsEnabled[9].ToString()[0]);
                command.AddNewParameter("HARM_ON_10", config.HarmonicsEnabled[10].ToString()[0]);
                command.AddNewParameter("HARM_ON_11", config.HarmonicsEnabled[11].ToString()[0]);
                command.AddNewParameter("HARM_ON_12", config.HarmonicsEnabled[12].ToString()[0]);
                command.AddNewParameter("HARM_ON_13", config.HarmonicsEnabled[13].ToString()[0]);
                command.AddNewParameter("HARM_ON_14", config.HarmonicsEnabled[14].ToString()[0]);
                command.AddNewParameter("HARM_ON_15", config.HarmonicsEnabled[15].ToString()[0]);
                command.AddNewParameter("HARM_ON_16", config.HarmonicsEnabled[16].ToString()[0]);
                command.AddNewParameter("HARM_ON_17", config.HarmonicsEnabled[17].ToString()[0]);
                command.AddNewParameter("HARM_ON_18", config.HarmonicsEnabled[18].ToString()[0]);
                command.AddNewParameter("HARM_ON_19", config.HarmonicsEnabled[19].ToString()[0]);
                command.AddNewParameter("HARM_ON_20", config.HarmonicsEnabled[20].ToString()[0]);
                command.AddNewParameter("HARM_ON_21", config.HarmonicsEnabled[21].ToString()[0]);
                command.AddNewParameter("HARM_ON_22", config.HarmonicsEnabled[22].ToString()[0]);
                command.AddNewParameter("HARM_ON_23", config.HarmonicsEnabled[23].ToString()[0]);
                command.AddNewParameter("HARM_ON_24", config.HarmonicsEnabled[24].ToString()[0]);
                command.AddNewParameter("HARM_ON_25", config.HarmonicsEnabled[25].ToString()[0]);

                command.AddNewParameter("TIME_FROM_FREQUENCY", config.TimeFromFrequency.ToString()[0]);

                command.AddNewParameter("VT_RATIO", config.VTRatio);
                command.AddNewParameter("DECLARED_VOLTAGE", config.DeclaredVoltage);

                command.AddNewParameter("TREND_ON", config.TrendEnabled.ToString()[0]);
                // TotalSeconds is a double; for example, 90 s gives 90.0. The read side takes this
                // column as an int.
                command.AddNewParameter("TREND_DISCARD_SECONDS", config.TrendDiscardDuration.TotalSeconds);
                command.AddNewParameter("TREND_DISCARD_PCT", config.TrendDiscardPctDeclaredVoltage);
                command.AddNewParameter("TREND_RMS_ON", config.TrendRmsEnabled.ToString()[0]);
                command.AddNewParameter("TREND_PHASORS_ON", config.TrendPhasorsEnabled.ToString()[0]);
                command.AddNewParameter("TREND_HARMONICS_ON", config.TrendHarmonicsEnabled.ToString()[0]);
                command.AddNewParameter("TREND_THD_ON", config.TrendThdEnabled.ToString()[0]);
                command.AddNewParameter("TREND_UNBALANCE_ON", config.TrendUnbalanceEnabled.ToString()[0]);

                command.AddNewParameter("DIPSURGE_ON", config.DipSurgeEnabled.ToString()[0]);
                command.AddNewParameter("DIPSURGE_LOWER_THRES_PCT", config.DipSurgeLowerThresholdPctDeclaredVoltage);
                command.AddNewParameter("DIPSURGE_UPPER_THRES_PCT", config.DipSurgeUpperThresholdPctDeclaredVoltage);
                command.AddNewParameter("DIPSURGE_MOVING_THRES", config.DipSurgeMovingThreshold.ToString()[0]);
                command.AddNewParameter("DIPSURGE_MOVING_THRES_MAX_PCT", config.DipSurgeMovingThresholdMaxPctDeclaredVoltage);
                command.AddNewParameter("DIPSURGE_PROFILES_ON", config.DipSurgeProfilesEnabled.ToString()[0]);
                // TotalSeconds reverses the read conversion. For example, 20 ms gives 0.02, which
                // reads back as 200,000 ticks.
                command.AddNewParameter("DIPSURGE_PROFILE_SECONDS", config.DipSurgeProfileDuration.TotalSeconds);

                command.AddNewParameter("PHASOR_ON", config.PhasorEnabled.ToString()[0]);
                command.AddNewParameter("PHASOR_LOWER_THRES_PCT", config.PhasorLowerThresholdPctDeclaredVoltage);
                command.AddNewParameter("PHASOR_UPPER_THRES_PCT", config.PhasorUpperThresholdPctDeclaredVoltage);
                command.AddNewParameter("PHASOR_ANGLE_THRES", config.PhasorAngleThreshold);
                command.AddNewParameter("PHASOR_PROFILES_ON", config.PhasorProfilesEnabled.ToString()[0]);
                command.AddNewParameter("PHASOR_PROFILE_SECONDS", config.PhasorProfileDuration.TotalSeconds);

                command.AddNewParameter("IMPULSE_ON", config.ImpulseEnabled.ToString()[0]);
                command.AddNewParameter("IMPULSE_MULTIPLIER", config.ImpulseThresholdMultiplierForDeclaredVoltage);

                command.AddNewParameter("RELAYS_ON", config.RelaysEnabled.ToString()[0]);

                // Relay 1 comes from Relays[0] and relay 2 from Relays[1], mirroring the read
                // mapping.
                command.AddNewParameter("RELAY1_OPEN_BY_DEFAULT", config.Relays[0].OpenByDefault.ToString()[0]);
                command.AddNewParameter("RELAY1_TOGGLE_ON_DIPSURGE", config.Relays[0].ToggleOnDipSurgeEvent.ToString()[0]);
                command.AddNewParameter("RELAY1_TOGGLE_ON_THD", config.Relays[0].ToggleOnThdEvent.ToString()[0]);
                command.AddNewParameter("RELAY1_TOGGLE_ON_UNBALANCE", config.Relays[0].ToggleOnUnbalanceEvent.ToString()[0]);
                command.AddNewParameter("RELAY1_TOGGLE_ON_REGULATION", config.Relays[0].ToggleOnRegulationEvent.ToString()[0]);
                command.AddNewParameter("RELAY1_THD_THRES_PCT", config.Relays[0].ThdThresholdPct);
                command.AddNewParameter("RELAY1_UNBALANCE_THRES_PCT", config.Relays[0].UnbalanceThresholdPct);
                command.AddNewParameter("RELAY1_REGUL_LOWER_THRES_PCT", config.Relays[0].RegulationLowerThresholdPctDeclaredVoltage);
                command.AddNewParameter("RELAY1_REGUL_UPPER_THRES_PCT", config.Relays[0].RegulationUpperThresholdPctDeclaredVoltage);

                command.AddNewParameter("RELAY2_OPEN_BY_DEFAULT", config.Relays[1].OpenByDefault.ToString()[0]);
                command.AddNewParameter("RELAY2_TOGGLE_ON_DIPSURGE", config.Relays[1].ToggleOnDipSurgeEvent.ToString()[0]);
                command.AddNewParameter("RELAY2_TOGGLE_ON_THD", config.Relays[1].ToggleOnThdEvent.ToString()[0]);
                command.AddNewParameter("RELAY2_TOGGLE_ON_UNBALANCE", config.Relays[1].ToggleOnUnbalanceEvent.ToString()[0]);
                command.AddNewParameter("RELAY2_TOGGLE_ON_REGULATION", config.Relays[1].ToggleOnRegulationEvent.ToString()[0]);
                command.AddNewParameter("RELAY2_THD_THRES_PCT", config.Relays[1].ThdThresholdPct);
                command.AddNewParameter("RELAY2_UNBALANCE_THRES_PCT", config.Relays[1].UnbalanceThresholdPct);
                command.AddNewParameter("RELAY2_REGUL_LOWER_THRES_PCT", config.Relays[1].RegulationLowerThresholdPctDeclaredVoltage);
                command.AddNewParameter("RELAY2_REGUL_UPPER_THRES_PCT", config.Relays[1].RegulationUpperThresholdPctDeclaredVoltage);

                command.AddNewParameter("LEGACY_COMPATIBLE", config.LegacyCompatible.ToString()[0]);

                // VoltageLevel is written without the 230-to-400 rewrite that the read applies.
                command.AddNewParameter("VOLTAGE_LEVEL", config.VoltageLevel);

                command.AddNewParameter("METER_POINT_NAME", config.MeterPointName);

                command.AddNewParameter("METER_POINT_DESCRIPTION", config.MeterPointDescription);

                command.ExecuteNonQuery();
            }

            // Writes one row per metadata pair, tagged with the same three identifying values as
            // the main row so the metadata query can find them by METERING_CONFIG_ID. An empty
            // dictionary inserts nothing.
            foreach (var metaDatum in config.Metadata)
            {
                using (var command = DbHelper.CreateDbCommand(connection))
                {
                    command.Transaction = transaction;
                    command.CommandText = SqlProvider.InsertVectoMetaData();
                    command.AddNewParameter("METERING_CONFIG_ID", config.MeteringConfigId);
                    command.AddNewParameter("INSTRUMENT_CONFIG_KEY", config.InstrumentConfigKey);
                    command.AddNewParameter("METER_POINT_ID", config.MeterPointId);
                    command.AddNewParameter("FIELD_KEY", metaDatum.Key);
                    command.AddNewParameter("FIELD_VALUE", metaDatum.Value);
                    command.ExecuteNonQuery();
                }
            }

            // A segment row is written only when a meter point is set, matching the null check
            // used for the serial number lookup on read.
            if (config.MeterPointId != null)
            {
                using (var command = DbHelper.CreateDbCommand(connection))
                {
                    command.Transaction = transaction;
                    command.CommandText = SqlProvider.InsertSegment();
                    // The segment takes config.MeterId, not the serial number. The segment number
                    // is always 1, the insert time is the ConfigurationDate, and both key columns
                    // get the literal "NA".
                    command.AddNewParameter("METER_ID", config.MeterId);
                    command.AddNewParameter("METER_SEGMENT_ID", 1);
                    command.AddNewParameter("INSERT_TIME_UTC", config.ConfigurationDate);
                    command.AddNewParameter("METER_POINT_ID", config.MeterPointId);
                    command.AddNewParameter("INSTRUMENT_CONFIG_KEY", config.InstrumentConfigKey);
                    command.AddNewParameter("BLOB_DECODER_SET_KEY", "NA");
                    command.AddNewParameter("DATASTORE_DB_KEY", "NA");
                    command.ExecuteNonQuery();
                }
            }
        }
        #endregion
    }
}
