/*
 * Converts the flat rows of the METERING_CONFIG and METER_MONITORS tables of a Firebird database
 * into indented JSON, stored in a new text blob column on each table, when the database version is
 * 005.003.003. DoConfigConversion and DoMonitorConversion each add their column if it is absent
 * and read every row of the table. They turn each row into a MeteringConfigExt or MeterMonitor
 * through ConvertMeteringConfig or ConvertMeterMonitor, write the JSON back by id, and then make
 * the column NOT NULL. A row that fails to convert is reported to the main window through
 * WriteToWindow and gets an empty string instead of JSON. CheckBrokenUpgrade reruns both
 * conversions when the database reports a later version but the configuration JSON column is
 * missing. The nested constant classes supply the table and column names that every query and
 * field read uses.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using FirebirdSql.Data.FirebirdClient;
using System.Data;
using Osprey.Common.DataContracts;
using Newtonsoft.Json;
using Osprey.Common.DataContracts.Extensions;
using System.Windows;
using System.Windows.Threading;

namespace Osprey.Light.DBUpgradeAssistant
{
    /// <summary>
    /// Keeps no state of its own. Each public entry point opens and disposes its own connection,
    /// and the two Convert methods work only on the connection, reader and parameter they are
    /// handed.
    /// </summary>
    static class ConfigConversionDbV5_3_3
    {
        /// <summary>
        /// Repairs a database whose version was raised past 5.3.3 without the metering
        /// configuration JSON column being created. It forces both conversions to run again,
        /// ignoring the version check.
        /// </summary>
        static public void CheckBrokenUpgrade()
        {
            var dbVersion = DbConnection.GetDbVersion();
            var restoreJson = false;
            // The version is compared as a string, which matches numeric order only because each
            // part is zero-padded to the same width. For example, "005.004.000" sorts after
            // "005.003.003". A null version makes the comparison null, which is not greater than
            // zero, so nothing is done.
            if (dbVersion?.CompareTo("005.003.003") > 0)
            {
                using (var connection = DbConnection.GetConnectionFromConfiguration())
                {
                    connection.Open();
                    var command = connection.CreateCommand();
                    command.CommandText = "SELECT * FROM RDB$RELATION_FIELDS WHERE RDB$RELATION_NAME = 'METERING_CONFIG' AND RDB$FIELD_NAME = 'METERING_CONFIG_JSON'";
                    // ExecuteScalar returns null when no system-table row matches, which means the
                    // column does not exist and the conversion must be redone.
                    restoreJson = command.ExecuteScalar() == null;
                }
            }
            if(restoreJson)
            {
                // overrideVersion skips the exact-version test, because at this point the stored
                // version no longer equals 005.003.003. Configurations are converted before
                // monitors, the same order as a normal upgrade that calls both.
                DoConfigConversion(overrideVersion: true);
                DoMonitorConversion(overrideVersion: true);
            }
        }

        /// <summary>
        /// Fills METERING_CONFIG_JSON for every METERING_CONFIG row. Without the override it does
        /// nothing unless the database is at exactly 005.003.003. The column check makes it
        /// possible to run again, as CheckBrokenUpgrade does.
        /// </summary>
        public static void DoConfigConversion(bool overrideVersion = false)
        {
            if (!overrideVersion)
            {
                var dbVersion = DbConnection.GetDbVersion();
                // Only an exact match proceeds. A later version such as "005.004.000" returns at
                // once, leaving any repair to CheckBrokenUpgrade.
                if (dbVersion != "005.003.003") return;
            }
            Upgrade.WriteLn2("Performing configuration conversion for V5.4");

            using (var connection = DbConnection.GetConnectionFromConfiguration())
            {
                connection.Open();
                var schemaCommand = connection.CreateCommand();
                schemaCommand.CommandText = "SELECT * FROM RDB$RELATION_FIELDS WHERE RDB$RELATION_NAME = 'METERING_CONFIG' AND RDB$FIELD_NAME = 'METERING_CONFIG_JSON'";
                // A null result means the column is absent. When it already exists, the ALTER is
                // skipped so that a second run does not fail on a duplicate column.
                var exists = schemaCommand.ExecuteScalar();
                if (exists == null)
                {
                    // The column is added without NOT NULL so that existing rows can be filled one
                    // by one before the constraint is applied after the loop.
                    schemaCommand.CommandText = "ALTER TABLE METERING_CONFIG ADD METERING_CONFIG_JSON BLOB SUB_TYPE 1 SEGMENT SIZE 256";
                    schemaCommand.ExecuteNonQuery();
                }

                var updateCommand = connection.CreateCommand();
                updateCommand.CommandText = "UPDATE METERING_CONFIG SET METERING_CONFIG_JSON = @json WHERE METERING_CONFIG_ID = @id";
                // Both parameters are created once and their Value is overwritten on each row, so
                // every UPDATE uses the values of the row just read.
                var jsonParam = updateCommand.AddNewParameter("json", DbType.String, null);
                var idParam = updateCommand.AddNewParameter("id", DbType.Int32, 0);

                // The schema command is reused for the full-table read after its column check. The
                // UPDATE command runs on the same connection while this reader is open.
                schemaCommand.CommandText = $"SELECT * FROM {MeteringConfig.TableName}";
                var reader = schemaCommand.ExecuteReader();
                while (reader.Read())
                {
                    try
                    {
                        // The id is assigned before conversion, so the UPDATE that follows targets
                        // the current row. The id also feeds the error message.
                        idParam.Value = reader.GetField<int>(MeteringConfig.Columns.MeteringConfigId);
                        ConvertMeteringConfig(connection, reader, jsonParam);
                    }
                    catch
                    {
                        // Any exception from reading or converting the row is logged without
                        // stopping the loop, so one bad row does not block the rest of the table.
                        WriteToWindow(() => $"Error converting configuration ID {idParam.Value} - setting to empty!!\n");
                        // An empty string still counts as a value, so the row is not left null
                        // when the NOT NULL constraint is set after the loop.
                        jsonParam.Value = "";
                    }
                    // Runs for every row, whether conversion succeeded or failed, so each row ends
                    // up with either JSON or an empty string.
                    updateCommand.ExecuteNonQuery();
                }
                // Change the ability to be null to support old odd versions that shouldn't
                // have been written.
                schemaCommand.CommandText = "ALTER TABLE METERING_CONFIG ALTER METERING_CONFIG_JSON SET NOT NULL";
                // Placed after the loop so that every row already holds JSON or an empty string
                // when the constraint is applied.
                schemaCommand.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Posts a message to the main window's log. Kept out of the conversion loops, so that they
        /// run without WPF loaded (the upgrade logic runs under Mono); the text is made when it runs.
        /// </summary>
        static void WriteToWindow(Func<string> message)
        {
            // BeginInvoke queues the write on the UI dispatcher at Background priority and returns
            // without waiting, so the conversion loop keeps running while the window updates.
            Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Background,
                new Action(() => MainWindow.AppMainWindow.Write(message())));
        }

        /// <summary>
        /// Builds a MeteringConfigExt from the current reader row, looking up transducer
        /// linearizations on dbConnection as needed. It puts the UTF-8 bytes of its indented JSON
        /// into jsonParam. Any exception propagates to DoConfigConversion, which then writes an
        /// empty string for the row.
        /// </summary>
        static void ConvertMeteringConfig(IDbConnection dbConnection, FbDataReader reader, IDbDataParameter jsonParam)
        {
            // Flags read with ParseBool are plain booleans. Flags read with ParseNullableBool and
            // "?? false" turn a null column into false. The harmonics flags read with
            // ParseNullableBool alone keep null.
            MeteringConfigExt config = new MeteringConfigExt()
            {
                MeteringConfigID = reader.GetField<int>(MeteringConfig.Columns.MeteringConfigId),
                InstrumentConfigKey = reader.GetField<string>(MeteringConfig.Columns.InstrumentConfigKey),
                MeterPointID = reader.GetField<int?>(MeteringConfig.Columns.MeterPointId),
                TenMinuteTrend = reader.ParseBool(MeteringConfig.Columns.TenMinuteTrend),
                Is10MinuteTrendHarmonicsEnabled = reader.ParseNullableBool(MeteringConfig.Columns.TenMinuteTrendHarmonics),
                MinMax = reader.ParseBool(MeteringConfig.Columns.MinMax),
                MinMaxOnCycleData = reader.ParseNullableBool(MeteringConfig.Columns.MinMaxOnCycleData) ?? false,
                ComputeEmmissionHarmonics = reader.ParseNullableBool(MeteringConfig.Columns.HarmEmmissions) ?? false,
                EnableGridFlicker = reader.ParseBool(MeteringConfig.Columns.EnableGridFlicker),
                EnableFreqBands10M = reader.ParseBool(MeteringConfig.Columns.EnableFreqBands10M),
                EnableFreqBands3S = reader.ParseBool(MeteringConfig.Columns.EnableFreqBands3S),
                EnableFreqBandsVarBlock = reader.ParseBool(MeteringConfig.Columns.EnableFreqBandsVarBlock),
                EnableFreqBandsVarTime = reader.ParseBool(MeteringConfig.Columns.EnableFreqBandsVarTime),
                IsThreeWireV = reader.ParseBool(MeteringConfig.Columns.IsThreeWireV),
                DuplicateV0ToV12 = reader.ParseBool(MeteringConfig.Columns.DuplicateV0ToV12),
                DuplicateV0ToV3 = reader.ParseBool(MeteringConfig.Columns.DuplicateV0ToV3),
                IgnorePhase = reader.GetField<string>(MeteringConfig.Columns.IgnorePhase)?.Select(x => x == 'T').ToArray(),
                EnableContinuousWaveRec = reader.ParseNullableBool(MeteringConfig.Columns.EnableContinuousWaveRec) ?? false,
                EnableContinuousCycleRec = reader.ParseNullableBool(MeteringConfig.Columns.EnableContinuousCycleRec) ?? false,
                ContWaveEnableCurrent = reader.ParseNullableBool(MeteringConfig.Columns.ContWaveEnableCurrent) ?? false,
                ContWaveMaxChan = reader.GetField<int?>(MeteringConfig.Columns.ContWaveMaxChan),
                ContWaveNumComponentsV = reader.GetField<int?>(MeteringConfig.Columns.ContWaveNumComponentsV),
                ContWaveNumComponentsI = reader.GetField<int?>(MeteringConfig.Columns.ContWaveNumComponentsI),
                ThreeSecondTrend = reader.ParseBool(MeteringConfig.Columns.ThreeSecondTrend),
                Billing = reader.ParseBool(MeteringConfig.Columns.Billing),
                Is15BlockIntervalTrendHarmonicsEnabled = reader.ParseNullableBool(MeteringConfig.Columns.ThreeSecondTrendHarmonics),
                VariableTrend = reader.ParseBool(MeteringConfig.Columns.VariableTrend),
                IsVariableBlockIntervalTrendHarmonicsEnabled = reader.ParseNullableBool(MeteringConfig.Columns.VariableBlockTrendHarmonics),
                FrequencyTrend = reader.ParseBool(MeteringConfig.Columns.FrequencyTrend),
                VarBlocksPerPeriod = reader.GetField<int?>(MeteringConfig.Columns.VarBlocksPerPeriod),
                CompressWaveForms = reader.ParseBool(MeteringConfig.Columns.CompressWaveforms),
                DeclaredVoltage = reader.GetField<float>(MeteringConfig.Columns.DeclaredVoltage),
                SubsampleRate = reader.GetField<int>(MeteringConfig.Columns.SubsampleRate),
                CreationTime = reader.GetField<DateTime>(MeteringConfig.Columns.CreationTime),
                TrendFilterString = reader.GetField<string>(MeteringConfig.Columns.TrendFilters),
                MaxEventsPerHour = reader.GetField<int?>(MeteringConfig.Columns.MaxEventsPerHour)
            };

            // The comma list becomes an int array; for example, "50,175" gives [50, 175]. A null
            // column leaves the property unset. An empty or non-numeric entry makes int.Parse
            // throw, which fails the whole row.
            var freqs = reader.GetField<string>(MeteringConfig.Columns.MainsSignallingFreqs);
            if (freqs != null)
            {
                config.MainsSignallingFreqs = freqs.Split(',').Select(x => int.Parse(x)).ToArray();
            }

            // Only the first rated-current column is tested. When it is non-null, all four are
            // read into a four-element array; otherwise RatedCurrents is left unset.
            if (reader[MeteringConfig.Columns.RatedCurrent1] != DBNull.Value)
            {
                config.RatedCurrents = new float[]
                {
                    reader.GetField<float>(MeteringConfig.Columns.RatedCurrent1),
                    reader.GetField<float>(MeteringConfig.Columns.RatedCurrent2),
                    reader.GetField<float>(MeteringConfig.Columns.RatedCurrent3),
                    reader.GetField<float>(MeteringConfig.Columns.RatedCurrent4)
                };
            }

            // Looks up one TRANSDUCER_TYPES row by id and returns it as a HarmonicLinearization
            // with four angle and five magnitude polynomial coefficients. It returns null instead
            // of throwing, so a missing or unreadable transducer does not fail the configuration
            // row.
            Func<int, HarmonicLinearization> transducer = (id) =>
            {
                try
                {
                    using (var command = dbConnection.CreateCommand())
                    {
                        // The id is an int, so its decimal digits are written straight into the
                        // SQL text, for example "... = 5".
                        command.CommandText = $"SELECT * FROM {TransducerTypes.TableName} WHERE {TransducerTypes.Columns.TRANSDUCER_TYPE_ID} = {id}";
                        using (var transducerReader = command.ExecuteReader())
                        {
                            // When no row matches, the method falls through to return null.
                            if (transducerReader.Read())
                            {
                                HarmonicLinearization transducerType = new HarmonicLinearization()
                                {
                                    AnglePoly = new float[]
                                           {
                            transducerReader.GetField<float>(TransducerTypes.Columns.ANGLE_POLY_1),
                            transducerReader.GetField<float>(TransducerTypes.Columns.ANGLE_POLY_2),
                            transducerReader.GetField<float>(TransducerTypes.Columns.ANGLE_POLY_3),
                            transducerReader.GetField<float>(TransducerTypes.Columns.ANGLE_POLY_4),
                                           },
                                    MagPoly = new float[]
                                    {
                            transducerReader.GetField<float>(TransducerTypes.Columns.MAG_POLY_1),
                            transducerReader.GetField<float>(TransducerTypes.Columns.MAG_POLY_2),
                            transducerReader.GetField<float>(TransducerTypes.Columns.MAG_POLY_3),
                            transducerReader.GetField<float>(TransducerTypes.Columns.MAG_POLY_4),
                            transducerReader.GetField<float>(TransducerTypes.Columns.MAG_POLY_5),
                                    },
                                    TransducerTypeId = id,
                                    CurrentWaveOffsetMicroSecs = transducerReader.GetField<int>(TransducerTypes.Columns.CURRENT_STREAM_OFFSET_US),
                                };

                                // The input type code is matched case-insensitively. Any code
                                // other than T, S or V, such as "X", becomes CurrentTransducer, the same
                                // as "T".
                                switch (transducerReader.GetField<string>(TransducerTypes.Columns.INPUT_TYPE).ToUpper())
                                {
                                    case "T":
                                        transducerType.InputType = HarmonicLinearization.InputTypes.CurrentTransducer;
                                        break;
                                    case "S":
                                        transducerType.InputType = HarmonicLinearization.InputTypes.CurrentSensor;
                                        break;
                                    case "V":
                                        transducerType.InputType = HarmonicLinearization.InputTypes.Voltage;
                                        break;
                                    default:
                                        transducerType.InputType = HarmonicLinearization.InputTypes.CurrentTransducer;
                                        break;
                                }
                                return transducerType;
                            }
                        }
                    }
                }
                catch
                {
                }
                // Reached when no row matches, or after any exception is swallowed, for example a
                // null INPUT_TYPE whose ToUpper call throws.
                return null;
            };
            var voltageId = reader.GetField<int?>(MeteringConfig.Columns.VTTransducerTypeId);
            // The comparison on an int? is lifted, so null > 2 is false. A null or an id of 0, 1
            // or 2 leaves VoltageLinearization unset, while an id of 5 is looked up.
            if (voltageId > 2)
            {
                config.VoltageLinearization = transducer(voltageId.Value);
            }
            var currentId = reader.GetField<int?>(MeteringConfig.Columns.CTTransducerTypeId);
            if (currentId > 2)
            {
                config.CTLinearization = transducer(currentId.Value);
            }
            var cSensorId = reader.GetField<int?>(MeteringConfig.Columns.CSTransducerTypeId);
            if (cSensorId > 2)
            {
                config.CSLinearization = transducer(cSensorId.Value);
            }

            // The same locals are reused for the fourth-channel transducer ids, with the same rule
            // of looking up only ids above 2.
            voltageId = reader.GetField<int?>(MeteringConfig.Columns.VTTransducer4TypeId);
            if (voltageId > 2)
            {
                config.VoltageLinearization4 = transducer(voltageId.Value);
            }
            currentId = reader.GetField<int?>(MeteringConfig.Columns.CTTransducer4TypeId);
            if (currentId > 2)
            {
                config.CTLinearization4 = transducer(currentId.Value);
            }
            cSensorId = reader.GetField<int?>(MeteringConfig.Columns.CSTransducer4TypeId);
            if (cSensorId > 2)
            {
                config.CSLinearization4 = transducer(cSensorId.Value);
            }
            // Each stored integer is cast directly to the enum, with no check that it names a
            // defined member.
            config.CurrentSensorTypes = new CurrentSensorTypes[]
            {
                (CurrentSensorTypes)reader.GetField<int>(MeteringConfig.Columns.CurrentSensorType1),
                (CurrentSensorTypes)reader.GetField<int>(MeteringConfig.Columns.CurrentSensorType2),
                (CurrentSensorTypes)reader.GetField<int>(MeteringConfig.Columns.CurrentSensorType3),
                (CurrentSensorTypes)reader.GetField<int>(MeteringConfig.Columns.CurrentSensorType4)
            };
            config.InvertCurrentChannel = new bool[]
            {
                reader.ParseBool(MeteringConfig.Columns.InvertCurrent1),
                reader.ParseBool(MeteringConfig.Columns.InvertCurrent2),
                reader.ParseBool(MeteringConfig.Columns.InvertCurrent3),
                reader.ParseBool(MeteringConfig.Columns.InvertCurrent4),
            };
            // A null mapping column falls back to its own position, so a row with all four null
            // gives the identity map [0, 1, 2, 3]. Casting decimal to int drops the fraction, so
            // 2.9 becomes 2.
            config.VoltageChannelMap = new int[]
            {
                (int)(reader.GetField<decimal?>(MeteringConfig.Columns.VoltageChMap1) ?? 0),
                (int)(reader.GetField<decimal?>(MeteringConfig.Columns.VoltageChMap2) ?? 1),
                (int)(reader.GetField<decimal?>(MeteringConfig.Columns.VoltageChMap3) ?? 2),
                (int)(reader.GetField<decimal?>(MeteringConfig.Columns.VoltageChMap4) ?? 3)
            };
            // Same as the voltage map: a null current-channel entry defaults to its position, 0 to
            // 3.
            config.CurrentChannelMap = new int[]
            {
                (int)(reader.GetField<decimal?>(MeteringConfig.Columns.CurrentChMap1) ?? 0),
                (int)(reader.GetField<decimal?>(MeteringConfig.Columns.CurrentChMap2) ?? 1),
                (int)(reader.GetField<decimal?>(MeteringConfig.Columns.CurrentChMap3) ?? 2),
                (int)(reader.GetField<decimal?>(MeteringConfig.Columns.CurrentChMap4) ?? 3)
            };
            config.VtRatios = new float[]
            {
                (float)reader.GetField<decimal>(MeteringConfig.Columns.VtRatio1),
                (float)reader.GetField<decimal>(MeteringConfig.Columns.VtRatio2),
                (float)reader.GetField<decimal>(MeteringConfig.Columns.VtRatio3),
                (float)reader.GetField<decimal>(MeteringConfig.Columns.VtRatio4)
            };
            // Only CT_RATIO_1 is tested. If it is set but a later ratio column is null,
            // Convert.ToSingle(DBNull.Value) throws InvalidCastException and the whole row fails.
            if (reader[MeteringConfig.Columns.CtRatio1] != DBNull.Value)
            {
                config.CtRatios = new float[]
                {
                    Convert.ToSingle(reader[MeteringConfig.Columns.CtRatio1]),
                    Convert.ToSingle(reader[MeteringConfig.Columns.CtRatio2]),
                    Convert.ToSingle(reader[MeteringConfig.Columns.CtRatio3]),
                    Convert.ToSingle(reader[MeteringConfig.Columns.CtRatio4])
                };
            }

            config.VarTimeTrendInterVal = reader.GetField<int?>(MeteringConfig.Columns.VarTimeTrendInterVal);
            config.VariableTimeTrend = reader.ParseBool(MeteringConfig.Columns.VarTimeTrend);
            config.IsVariableTimeIntervalHarmonicsEnabled = reader.ParseNullableBool(MeteringConfig.Columns.VarTimeTrendHarmonics);
            config.IsSynchrophasorTrendEnabled = reader.ParseBool(MeteringConfig.Columns.SynchrophasorTrend);
            config.SynchrophasorCycleInterval = reader.GetField<int?>(MeteringConfig.Columns.SynchrophasorCycleInterval);
            config.IsRealtimeSynchroPhasorUnit = reader.ParseBool(MeteringConfig.Columns.IsRealtimeSynchroPhasorUnit);
            var derivedChId = reader.GetField<int?>(MeteringConfig.Columns.DerivedCurrentChannel);
            // A null column keeps DerivedCurrentChannel null; any other integer is cast to the
            // CurrentChannel enum.
            config.DerivedCurrentChannel = derivedChId == null ? null : (CurrentChannel?)derivedChId.GetValueOrDefault();

            // The indented JSON is stored as UTF-8 bytes here, while ConvertMeterMonitor assigns
            // its JSON string directly.
            var jsonStr = JsonConvert.SerializeObject(config, Formatting.Indented);
            jsonParam.Value = Encoding.UTF8.GetBytes(jsonStr);
        }

        /// <summary>
        /// Same flow as DoConfigConversion, applied to METER_MONITORS and METER_MONITOR_JSON. It
        /// has the same exact-version gate, override, column check, per-row error handling and
        /// final NOT NULL step.
        /// </summary>
        public static void DoMonitorConversion(bool overrideVersion = false)
        {
            if (!overrideVersion)
            {
                var dbVersion = DbConnection.GetDbVersion();
                // Only exactly 005.003.003 proceeds unless the override is set, which is how
                // CheckBrokenUpgrade forces a rerun.
                if (dbVersion != "005.003.003") return;
            }
            Upgrade.WriteLn2("Performing configuration conversion for V5.4");

            using (var connection = DbConnection.GetConnectionFromConfiguration())
            {
                connection.Open();
                var schemaCommand = connection.CreateCommand();
                schemaCommand.CommandText = "SELECT * FROM RDB$RELATION_FIELDS WHERE RDB$RELATION_NAME = 'METER_MONITORS' AND RDB$FIELD_NAME = 'METER_MONITOR_JSON'";
                // A null result means METER_MONITOR_JSON is absent and must be added. When it
                // exists, adding it is skipped.
                var exists = schemaCommand.ExecuteScalar();
                if (exists == null)
                {
                    schemaCommand.CommandText = "ALTER TABLE METER_MONITORS ADD METER_MONITOR_JSON BLOB SUB_TYPE 1 SEGMENT SIZE 256";
                    schemaCommand.ExecuteNonQuery();
                }

                var updateCommand = connection.CreateCommand();
                updateCommand.CommandText = "UPDATE METER_MONITORS SET METER_MONITOR_JSON = @json WHERE METER_MONITOR_ID = @id";
                // These parameters are reused for every row. Only their Value changes inside the
                // loop.
                var jsonParam = updateCommand.AddNewParameter("json", DbType.String, null);
                var idParam = updateCommand.AddNewParameter("id", DbType.Int32, 0);

                schemaCommand.CommandText = $"SELECT * FROM {MeterMonitors.TableName}";
                var reader = schemaCommand.ExecuteReader();
                while (reader.Read())
                {
                    try
                    {
                        // The id is set before conversion, so the UPDATE that follows targets this
                        // monitor row and the error message can report it.
                        idParam.Value = reader.GetField<int>(MeterMonitors.Columns.MeterMonitorId);
                        ConvertMeterMonitor(connection, reader, jsonParam);
                    }
                    catch
                    {
                        // A failure on one monitor is logged and the loop goes on to the next row.
                        WriteToWindow(() => $"Error converting monitor ID {idParam.Value} - setting to empty!!\n");
                        // The empty string keeps the row non-null for the NOT NULL change made
                        // after the loop.
                        jsonParam.Value = "";
                    }
                    // Each monitor row is updated exactly once per pass, with either JSON or an
                    // empty string.
                    updateCommand.ExecuteNonQuery();
                }
                // Change the ability to be null to support old odd versions that shouldn't
                // have been written.
                schemaCommand.CommandText = "ALTER TABLE METER_MONITORS ALTER METER_MONITOR_JSON SET NOT NULL";
                // Run after the loop, when every row has been given a value.
                schemaCommand.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Copies the current METER_MONITORS row field by field into a MeterMonitor and puts its
        /// indented JSON string into jsonParam. dbConnection is not used by this method. A parse or
        /// read exception propagates to DoMonitorConversion.
        /// </summary>
        static void ConvertMeterMonitor(IDbConnection dbConnection, FbDataReader reader, IDbDataParameter jsonParam)
        {
            var monitor = new MeterMonitor();

            monitor.MeterMonitorId = reader.GetField<int>(MeterMonitors.Columns.MeterMonitorId);
            monitor.MeteringConfigId = reader.GetField<int>(MeterMonitors.Columns.MeteringConfigId);
            monitor.MonitorId = reader.GetField<int>(MeterMonitors.Columns.MonitorId);
            monitor.LowerThreshold = reader.GetField<float?>(MeterMonitors.Columns.LowerThreshold);
            monitor.LowerThresholdAlarm = reader.GetField<float?>(MeterMonitors.Columns.LowerThresholdAlarm);
            monitor.UpperThreshold = reader.GetField<float?>(MeterMonitors.Columns.UpperThreshold);
            monitor.UpperThresholdAlarm = reader.GetField<float?>(MeterMonitors.Columns.UpperThresholdAlarm);
            monitor.Hysteresis = reader.GetField<float?>(MeterMonitors.Columns.Hysteresis);
            monitor.HoldOff = reader.GetField<int?>(MeterMonitors.Columns.HoldOff);
            monitor.Mode = reader.GetField<int?>(MeterMonitors.Columns.Mode);
            monitor.Waveforms = reader.ParseBool(MeterMonitors.Columns.Waveforms);
            monitor.ToggleRelay = reader.GetField<int?>(MeterMonitors.Columns.ToggleRelay);
            monitor.DisableAutoRelayReset = reader.ParseBool(MeterMonitors.Columns.DisableAutoRelayReset);
            monitor.MonitorDigitalOutputs = reader.ParseBool(MeterMonitors.Columns.MonitorDigitalOutputs);
            // A DBNull column gives null. Otherwise the comma list is split with empty entries
            // dropped and each entry is parsed with the current culture's number format. For
            // example, "1.5,,2" gives [1.5, 2], and an empty string gives an empty list rather
            // than null.
            monitor.Limits = reader[MeterMonitors.Columns.Limits] == DBNull.Value ? null : reader.GetField<string>(MeterMonitors.Columns.Limits)
                .Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Select(s => float.Parse(s)).ToList();
            // Same splitting rule as Limits, but the values are parsed as double.
            monitor.Specialization = reader[MeterMonitors.Columns.Specialization] == DBNull.Value ? null : reader.GetField<string>(MeterMonitors.Columns.Specialization)
                .Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Select(s => double.Parse(s)).ToList();
            monitor.IsFourthChannel = reader.ParseBool(MeterMonitors.Columns.IsFourthChannel);
            monitor.ParameterToMonitor = reader.GetField<string>(MeterMonitors.Columns.ParameterToMonitor);
            monitor.TenTwelveCycleBlockHarmonics = reader.ParseBool(MeterMonitors.Columns.TenTwelveCycleBlockHarmonics);
            monitor.OneSixCycleRmsAndPhasors = reader.ParseBool(MeterMonitors.Columns.OneSixCycleRmsAndPhasors);
            monitor.TenTwelveCycleBlockRmsAndPhasors = reader.ParseBool(MeterMonitors.Columns.TenTwelveCycleBlockRmsAndPhasors);
            monitor.XTrigger = reader.ParseBool(MeterMonitors.Columns.XTrigger);
            monitor.PreStartDuration = reader.GetField<int?>(MeterMonitors.Columns.PreStartDuration);
            monitor.PostStartDuration = reader.GetField<int?>(MeterMonitors.Columns.PostStartDuration);
            monitor.PreStopDuration = reader.GetField<int?>(MeterMonitors.Columns.PreStopDuration);
            monitor.PostStopDuration = reader.GetField<int?>(MeterMonitors.Columns.PostStopDuration);
            monitor.PassbandFrequency = reader.GetField<int?>(MeterMonitors.Columns.PassbandFrequency);
            monitor.StopbandFrequency = reader.GetField<int?>(MeterMonitors.Columns.StopbandFrequency);
            monitor.InterHarmonicsbin = reader.GetField<decimal?>(MeterMonitors.Columns.InterHarmonicsbin);
            monitor.ActivationVoltagePctDecl = reader.GetField<decimal?>(MeterMonitors.Columns.ActivationVoltagePctDecl);
            monitor.ActivationCurrent = reader.GetField<decimal?>(MeterMonitors.Columns.ActivationCurrent);
            monitor.PositionInBinWindow = reader.GetField<string>(MeterMonitors.Columns.PositionInBinWindow);
            monitor.StartRecordingWithoutDelay = reader.ParseBool(MeterMonitors.Columns.StartRecordingWithoutDelay);
            monitor.DelayedRecording = reader.ParseBool(MeterMonitors.Columns.DelayedRecording);
            // The same column is read twice: once as the full DateTime, and once formatted with
            // the current culture's short-time pattern "t". For example, 14:30 can become "14:30"
            // or "2:30 PM", depending on the culture.
            monitor.DelayRecordingTill = reader.GetField<DateTime>(MeterMonitors.Columns.DelayRecordingTill);
            monitor.DelayRecordingTillTime = String.Format("{0:t}", reader.GetField<DateTime>(MeterMonitors.Columns.DelayRecordingTill));
            monitor.RecordingIntervalHoursEnable = reader.ParseBool(MeterMonitors.Columns.RecordingIntervalHoursEnable);
            monitor.RecordingIntervalHours = reader.GetField<int?>(MeterMonitors.Columns.RecordingIntervalHours);
            monitor.RecordingIntervalMinutesEnable = reader.ParseBool(MeterMonitors.Columns.RecordingIntervalMinutesEnable);
            monitor.RecordingIntervalMinutes = reader.GetField<int?>(MeterMonitors.Columns.RecordingIntervalMinutes);
            monitor.RecordingIntervalRepeatEnable = reader.ParseBool(MeterMonitors.Columns.RecordingIntervalRepeatEnable);
            monitor.RecordingIntervalRepeat = reader.GetField<int?>(MeterMonitors.Columns.RecordingIntervalRepeat);
            monitor.MainsSignallingFrequency = reader.GetField<int?>(MeterMonitors.Columns.MainsSignallingFrequency);

            // Unlike ConvertMeteringConfig, the JSON is assigned as a string rather than UTF-8
            // bytes.
            jsonParam.Value = JsonConvert.SerializeObject(monitor, Formatting.Indented);
        }

        /// <summary>
        /// Maps MeterMonitor fields to METER_MONITORS column names. It is used by both the row
        /// query and every field read in ConvertMeterMonitor.
        /// </summary>
        public static class MeterMonitors
        {
            public const String TableName = "METER_MONITORS";

            /// <summary>
            /// Each constant must match the Firebird column name exactly, because the reader looks
            /// fields up by these strings.
            /// </summary>
            public static class Columns
            {
                public const String MeterMonitorId = "METER_MONITOR_ID";
                public const String MonitorId = "MONITOR_ID";
                public const String MeteringConfigId = "METERING_CONFIG_ID";
                public const String MeterMonitorDescription = "MONITOR_DESCRIPTION";
                public const String LowerThreshold = "LOWER_THRESHOLD";
                public const String LowerThresholdAlarm = "LOWER_THRESHOLD_ALARM";
                public const String UpperThreshold = "UPPER_THRESHOLD";
                public const String UpperThresholdAlarm = "UPPER_THRESHOLD_ALARM";
                public const String Hysteresis = "HYSTERESIS";
                public const String HoldOff = "HOLDOFF";
                public const String Waveforms = "WAVEFORMS";
                public const String ToggleRelay = "TOGGLE_RELAY";
                public const String DisableAutoRelayReset = "DISABLE_AUTO_RELAY_RESET";
                public const String MonitorDigitalOutputs = "MONITOR_DIGITAL_OUTPUTS";
                public const String OneSixCycleRmsAndPhasors = "ONESIXCYCLERMSANDPHASORS";
                public const String TenTwelveCycleBlockRmsAndPhasors = "TENTWLVCYCLEBLOCKRMSANDPHASORS";
                public const String TenTwelveCycleBlockHarmonics = "TENTWLVCYCLEBLOCKHARMONICS";
                public const String XTrigger = "XTRIGGER";
                public const String PreStartDuration = "PRE_START_DURATION";
                public const String PostStartDuration = "POST_START_DURATION";
                public const String PreStopDuration = "PRE_STOP_DURATION";
                public const String PostStopDuration = "POST_STOP_DURATION";
                public const String PassbandFrequency = "PASSBAND_FREQUENCY";
                public const String StopbandFrequency = "STOP_BAND_FREQUENCY";
                public const String InterHarmonicsbin = "INTERHARMONICS_BIN";
                public const String PositionInBinWindow = "POSITION_IN_BIN_WINDOW";
                public const String StartRecordingWithoutDelay = "RECORDINGWITHOUTDELAY";
                public const String DelayedRecording = "DELAYEDRECORDING";
                public const String DelayRecordingTill = "DELAYRECORDINGTILL";
                public const String RecordingIntervalHoursEnable = "RECORDINGINTERVALHOURSENABLE";
                public const String RecordingIntervalHours = "RECORDINGINTERVALHOURS";
                public const String RecordingIntervalMinutesEnable = "RECORDINGINTERVALMINUTESENABLE";
                public const String RecordingIntervalMinutes = "RECORDINGINTERVALMINUTES";
                public const String RecordingIntervalRepeatEnable = "RECORDINGINTERVALREPEATENABLE";
                public const String RecordingIntervalRepeat = "RECORDINGINTERVALREPEAT";
                public const String MainsSignallingFrequency = "MAINSSIGNALLINGFREQUENCY";

                public const string Limits = "LIMITS";
                public const string Specialization = "SPECIALIZATION";
                public const string IsFourthChannel = "IS_FOURTH_CHANNEL";
                public const string ParameterToMonitor = "PARAMETER_TO_MONITOR";
                public const string ActivationVoltagePctDecl = "ACTIVATION_V_PCT_DECL";
                public const string ActivationCurrent = "ACTIVATION_I";
                public const string Mode = "MODE";
            }
        }

        /// <summary>
        /// Maps configuration fields to METERING_CONFIG column names, used by the full-table read
        /// and by every GetField, ParseBool and indexer call in ConvertMeteringConfig.
        /// </summary>
        public static class MeteringConfig
        {
            public const string TableName = "METERING_CONFIG";

            /// <summary>
            /// The numbered 1 to 4 groups supply the four per-channel array elements built in
            /// ConvertMeteringConfig, in that order.
            /// </summary>
            public static class Columns
            {
                public const string MeteringConfigId = "METERING_CONFIG_ID";
                public const string InstrumentConfigKey = "INSTRUMENT_CONFIG_KEY";
                public const string MeterPointId = "METER_POINT_ID";
                public const string TenMinuteTrend = "TEN_MINUTE_TREND";
                public const string TenMinuteTrendHarmonics = "TEN_MINUTE_TREND_HARMONICS";
                public const string MinMax = "MIN_MAX";
                public const string MinMaxOnCycleData = "MIN_MAX_CYCLE";
                public const string HarmEmmissions = "HARM_EMMISSIONS";
                public const string ThreeSecondTrend = "THREE_SECOND_TREND";
                public const string ThreeSecondTrendHarmonics = "THREE_SECOND_TREND_HARMONICS";
                public const string VariableTrend = "VARIABLE_TREND";
                public const string VariableBlockTrendHarmonics = "VARIABLE_BLOCK_TREND_HARMONICS";
                public const string FrequencyTrend = "FREQUENCY_TREND";
                public const string Billing = "BILLING";
                public const string VarBlocksPerPeriod = "VAR_BLOCKS_PER_PERIOD";
                public const string CompressWaveforms = "COMPRESS_WAVEFORMS";
                public const string SubsampleRate = "SUBSAMPLE_RATE";
                public const string CreationTime = "CREATIONTIME";
                public const string VarTimeTrendInterVal = "VAR_TIME_TREND_INTERVAL";
                public const string VarTimeTrend = "VAR_TIME_TREND";
                public const string VarTimeTrendHarmonics = "VAR_TIME_TREND_HARMONICS";
                public const string DeclaredVoltage = "DECLARED_VOLTAGE";
                public const string RatedCurrent1 = "RATED_CURRENT_1";
                public const string RatedCurrent2 = "RATED_CURRENT_2";
                public const string RatedCurrent3 = "RATED_CURRENT_3";
                public const string RatedCurrent4 = "RATED_CURRENT_4";
                public const string CurrentSensorType1 = "CURRENT_SENSOR_TYPE_1";
                public const string CurrentSensorType2 = "CURRENT_SENSOR_TYPE_2";
                public const string CurrentSensorType3 = "CURRENT_SENSOR_TYPE_3";
                public const string CurrentSensorType4 = "CURRENT_SENSOR_TYPE_4";
                public const string VtRatio1 = "VT_RATIO_1";
                public const string VtRatio2 = "VT_RATIO_2";
                public const string VtRatio3 = "VT_RATIO_3";
                public const string VtRatio4 = "VT_RATIO_4";
                public const string CtRatio1 = "CT_RATIO_1";
                public const string CtRatio2 = "CT_RATIO_2";
                public const string CtRatio3 = "CT_RATIO_3";
                public const string CtRatio4 = "CT_RATIO_4";
                public const string InvertCurrent1 = "INVERT_CURRENT_1";
                public const string InvertCurrent2 = "INVERT_CURRENT_2";
                public const string InvertCurrent3 = "INVERT_CURRENT_3";
                public const string InvertCurrent4 = "INVERT_CURRENT_4";
                public const string VoltageChMap1 = "VOLTAGE_CH_MAP_1";
                public const string VoltageChMap2 = "VOLTAGE_CH_MAP_2";
                public const string VoltageChMap3 = "VOLTAGE_CH_MAP_3";
                public const string VoltageChMap4 = "VOLTAGE_CH_MAP_4";
                public const string CurrentChMap1 = "CURRENT_CH_MAP_1";
                public const string CurrentChMap2 = "CURRENT_CH_MAP_2";
                public const string CurrentChMap3 = "CURRENT_CH_MAP_3";
                public const string CurrentChMap4 = "CURRENT_CH_MAP_4";
                public const string SynchrophasorTrend = "SYNCHROPHASOR_TREND";
                public const string MaxEventsPerHour = "MAX_EVENTS_PER_HOUR";
                public const string SynchrophasorCycleInterval = "SYNCHROPHASOR_CYCLE_INTERVAL";
                public const string IsRealtimeSynchroPhasorUnit = "IS_REALTIME_SYNCHRO_PHASOR";
                public const string DerivedCurrentChannel = "DERIVED_CURRENT_CHANNEL";
                public const string TrendFilters = "TREND_FILTERS";
                public const string VTTransducerTypeId = "VT_TRANSDUCER_TYPE_ID";
                public const string CTTransducerTypeId = "CT_TRANSDUCER_TYPE_ID";
                public const string CSTransducerTypeId = "CS_TRANSDUCER_TYPE_ID";
                public const string VTTransducer4TypeId = "VT_TRANSDUCER_4_TYPE_ID";
                public const string CTTransducer4TypeId = "CT_TRANSDUCER_4_TYPE_ID";
                public const string CSTransducer4TypeId = "CS_TRANSDUCER_4_TYPE_ID";
                public const string EnableGridFlicker = "GRID_FLICKER";
                public const string EnableFreqBands10M = "FREQ_BANDS_10M";
                public const string EnableFreqBands3S = "FREQ_BANDS_3S";
                public const string EnableFreqBandsVarBlock = "FREQ_BANDS_VAR_BLOCK";
                public const string EnableFreqBandsVarTime = "FREQ_BANDS_VAR_TIME";
                public const string EnableContinuousWaveRec = "CONT_WAVE_REC";
                public const string EnableContinuousCycleRec = "CONT_CYCLE_REC";
                public const string ContWaveEnableCurrent = "CONT_WAVE_CURRENT";
                public const string ContWaveMaxChan = "CONT_WAVE_MAX_CHAN";
                public const string ContWaveNumComponentsV = "CONT_WAVE_NUM_COMP_V";
                public const string ContWaveNumComponentsI = "CONT_WAVE_NUM_COMP_I";
                public const string MainsSignallingFreqs = "MAINS_SIGNALLING_FREQS";
                public const string IsThreeWireV = "IS_THREE_WIRE_V";
                public const string DuplicateV0ToV12 = "DUPLICATE_V0_TO_V12";
                public const string DuplicateV0ToV3 = "DUPLICATE_V0_TO_V3";
                public const string IgnorePhase = "IGNORE_PHASE";
            }
        }

        /// <summary>
        /// Names the TRANSDUCER_TYPES table and the columns that the transducer lookup in
        /// ConvertMeteringConfig queries and reads.
        /// </summary>
        public static class TransducerTypes
        {
            public const string TableName = "TRANSDUCER_TYPES";

            public static class Columns
            {
                public const string TRANSDUCER_TYPE_ID = "TRANSDUCER_TYPE_ID";
                public const string TRANSDUCER_TYPE_NAME = "TRANSDUCER_TYPE_NAME";
                /// <summary>
                /// The five MAG_POLY and four ANGLE_POLY columns are read in numeric order into the
                /// MagPoly and AnglePoly arrays.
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
                public const string CURRENT_STREAM_OFFSET_US = "CURRENT_STREAM_OFFSET_US";
                public const string INPUT_TYPE = "INPUT_TYPE";
            }
        }
    }
}
