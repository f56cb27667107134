/*
 * Converts meter, timer and packetizer configuration objects to and from Lua source text, and
 * reads or writes that text as files. Writing builds a Lua table assignment such as MeterConfig =
 * { ... } line by line in a StringWriter. Reading runs the text in a MoonSharp Script and copies
 * fields out of the resulting global table. MeterConfigSerializer does most of the work: its
 * Serialize and DeserializeFromText mirror each other field by field, and both derive
 * rated-current and declared-voltage floats when they are absent, so a read followed by a write
 * emits them. InstrumentConfigSerializer maps a meter index to a file name and delegates to
 * MeterConfigSerializer, the timer and packetizer serializers use fixed paths from Constants, and
 * EscapeLuaString is shared by all of them for quoted Lua strings.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using Osprey.Common;
using System.Linq;
using Osprey.Common.DataContracts;
using Osprey.Common.DataContracts.Extensions;
using MoonSharp.Interpreter;
namespace MeterDbAccess
{
    /// <summary>
    /// Static container for the nested serializers below; the only state it holds is the logger,
    /// and the escaping helper is shared by every nested class.
    /// </summary>
    public static class LuaSerializers
    {
        /// <summary>
        /// Logger shared by all nested serializers; in this code it is used only to warn that meter
        /// config parsing failed and is being retried.
        /// </summary>
        private static IOspreyLogger<OspreyCommonLogs> _logger = OspreyLogManager.GetLogger<OspreyCommonLogs>();

        /// <summary>
        /// Escapes text so it can sit inside a single- or double-quoted Lua string literal and read
        /// back unchanged. A null input yields an empty string, so callers that wrap the result in
        /// quotes write '' instead of failing. Backslash and both quote characters get a backslash,
        /// newline and carriage return use their short escapes, and every other character below
        /// space uses Lua's decimal escape.
        /// </summary>
        private static string EscapeLuaString(string str)
        {
            if (str == null) return string.Empty;
            var builder = new StringBuilder(str.Length);
            foreach (var c in str)
            {
                switch (c)
                {
                    case '\\': builder.Append("\\\\"); break;
                    case '\'': builder.Append("\\'"); break;
                    case '"': builder.Append("\\\""); break;
                    case '\n': builder.Append("\\n"); break;
                    case '\r': builder.Append("\\r"); break;
                    default:
                        // Remaining control characters are written as a backslash plus exactly
                        // three decimal digits. Lua reads up to three digits after the backslash,
                        // so the fixed width keeps a following digit from joining the escape: a
                        // tab (code 9) followed by '5' becomes \0095, which reads back as tab then
                        // 5, not as character 95.
                        if (c < ' ')
                        {
                            builder.Append('\\').Append(((int)c).ToString("D3", CultureInfo.InvariantCulture));
                        }
                        else
                        {
                            builder.Append(c);
                        }
                        break;
                }
            }
            return builder.ToString();
        }
        /// <summary>
        /// Links a MeterIndex to its Lua file name and hands parsing and serializing to
        /// MeterConfigSerializer. The store, load and remove helpers all build the same
        /// folder-plus-file-name path, so one meter's file can be written, read back and deleted
        /// consistently.
        /// </summary>
        public class InstrumentConfigSerializer
        {
            /// <summary>
            /// Only Meter0 and Meter1 have a file name, and any other index throws. Every path
            /// built in this class goes through this method, so supporting another meter means
            /// adding a case here.
            /// </summary>
            public static string GetConfigFilename(MeterIndex index)
            {
                switch (index)
                {
                    case MeterIndex.Meter0: return "Meter0Config.lua";
                    case MeterIndex.Meter1: return "Meter1Config.lua";
                    default:
                        throw new Exception("Cannot handle meter index: " + index);
                }
            }

            /// <summary>
            /// Full path of the meter's file inside the packetizer config directory; Deserialize
            /// reads from here, while the folder-based helpers below take their directory from the
            /// caller.
            /// </summary>
            public static string GetConfigPath(MeterIndex index)
            {
                return Path.Combine(Constants.Packetizer.ConfigPath, GetConfigFilename(index));
            }

            /// <summary>
            /// Returns null when the file does not exist, because DeserializeFromFile checks for it
            /// first. A file that exists but fails to parse goes through the retry in
            /// DeserializeFromText and may throw.
            /// </summary>
            public static MeterConfig Deserialize(MeterIndex index)
            {
                return LuaSerializers.MeterConfigSerializer.DeserializeFromFile(GetConfigPath(index));
            }

            /// <summary>
            /// Delegates without touching the file system. MeterConfigSerializer.Serialize can fill
            /// in missing rated-current and declared-voltage floats on the passed object as a side
            /// effect.
            /// </summary>
            public static string Serialize(MeterConfig value)
            {
                return LuaSerializers.MeterConfigSerializer.Serialize(value);
            }

            /// <summary>
            /// Writes text that has already been serialized. The folder must exist beforehand,
            /// since it is checked and not created. File.WriteAllText replaces any earlier file for
            /// the same meter as a whole.
            /// </summary>
            public static void StoreMeterConfig(string meterConfigString, string folder, MeterIndex meterIndex)
            {
                if (!Directory.Exists(folder))
                {
                    throw new DirectoryNotFoundException(folder);
                }

                File.WriteAllText(Path.Combine(folder, GetConfigFilename(meterIndex)), meterConfigString);
            }

            /// <summary>
            /// Uses the same file-name scheme as StoreMeterConfig, so a stored config can be read
            /// back. The result is null when the file is absent.
            /// </summary>
            public static MeterConfig LoadMeterConfig(string folder, MeterIndex meterIndex)
            {
                return MeterConfigSerializer.DeserializeFromFile(Path.Combine(folder, GetConfigFilename(meterIndex)));
            }

            /// <summary>
            /// Deletion happens only when the file exists, so removing a meter that has no file
            /// does nothing and repeated calls are harmless.
            /// </summary>
            public static void RemoveMeterConfig(string folder, MeterIndex meterIndex)
            {
                var filepath = Path.Combine(folder, GetConfigFilename(meterIndex));
                if (File.Exists(filepath))
                {
                    File.Delete(filepath);
                }
            }
        }


        /// <summary>
        /// Writes one meter's Timer table straight to the packetizer config directory. Unlike the
        /// meter serializer it returns nothing, and this class has no matching reader.
        /// </summary>
        public static class TimerConfigSerializer
        {
            /// <summary>
            /// The meter index is a plain int: 0 and 1 map to file names, and any other value
            /// throws before anything is written.
            /// </summary>
            public static void Serialize(TimerConfig timerConfig, int meterIndex)
            {
                string file;
                if (meterIndex == 0)
                {
                    file = "Timer0Config.lua";
                }
                else if (meterIndex == 1)
                {
                    file = "Timer1Config.lua";
                }
                else
                {
                    throw new Exception("Unhandled meter index: " + meterIndex);
                }

                var writer = new StringWriter();

                writer.WriteLine("Timer = {");
                // An unset start time is written as 0. Otherwise DuoData.ConvertTimestamp turns
                // the UTC value into the number stored in the Lua file.
                writer.WriteLine("\tStartTime = {0},", timerConfig.StartTimeUtc.HasValue ? DuoData.ConvertTimestamp(timerConfig.StartTimeUtc.Value) : 0);
                writer.WriteLine("\tDuration = {0},", timerConfig.Duration);
                writer.WriteLine("\tInterval = {0},", timerConfig.Interval);
                writer.WriteLine("\tRepetitions = {0},", timerConfig.Repetitions);
                // Booleans are spelled out because C# prints True and False, which Lua would read
                // as undefined global names and so as nil.
                writer.WriteLine("\tStoreRms = {0},", timerConfig.StoreRms ? "true" : "false");
                writer.WriteLine("\tStoreCycles = {0},", timerConfig.StoreCycles ? "true" : "false");
                writer.WriteLine("\tStoreWaves = {0},", timerConfig.StoreWaves ? "true" : "false");
                writer.WriteLine("\tStoreHarmonics = {0},", timerConfig.StoreHarmonics ? "true" : "false");
                writer.WriteLine("}");

                // The text is built entirely in memory and written in this single call, which
                // replaces the whole timer file.
                File.WriteAllText(Path.Combine(Constants.Packetizer.ConfigPath, file), writer.ToString());
            }
        }

        /// <summary>
        /// Round-trips MeterConfig through Lua text. Serialize emits fields in a fixed order and
        /// leaves out optional ones, and DeserializeFromText reads them back with defaults. Helpers
        /// handle monitors, linearizations, IO expander channels and trend filters on both sides.
        /// Values kept in two forms, such as rated current and declared voltage, are derived when
        /// one form is missing.
        /// </summary>
        public static class MeterConfigSerializer
        {
            /// <summary>
            /// Monitor ID that marks the three-phase voltage interruption monitor. Reading sets
            /// IsThreePhaseInterruptionMonitor from this ID, and writing emits
            /// IsThreePhaseInterruptionMonitor = true for it. DeserializeMonitor never reads that
            /// field from the file, so the ID alone decides the flag.
            /// </summary>
            private const int ThreePhaseVoltageInterruptionMonitorID = 58;

            /// <summary>
            /// Class written as a number into each IO expander output channel. The integer values
            /// end up in Lua files, so renumbering the members changes the meaning of files that
            /// already exist.
            /// </summary>
            private enum ParameterClass
            {
                Other = 0,
                Voltage = 1,
                Current = 2,
                Power = 3,
            }

            /// <summary>
            /// A missing file gives null instead of an exception. A file that exists is handed to
            /// DeserializeFromText and parsed with its single retry.
            /// </summary>
            public static MeterConfig DeserializeFromFile(string fileName)
            {
                if (!File.Exists(fileName)) return null;
                
                return DeserializeFromText(File.ReadAllText(fileName));
            }

            /// <summary>
            /// Runs the text as Lua in a fresh MoonSharp Script and maps the global MeterConfig
            /// table onto a new MeterConfig. Derived and defaulted fields are then filled in a
            /// fixed order: continuous recording, trend filters, frequency, channel arrays, rated
            /// current, linearizations, single monitors, declared voltage floats, digital IO names
            /// and IO expander channels. Text that runs but defines no MeterConfig table yields
            /// null. Any exception in the first pass is logged and the whole parse runs again, and
            /// a failure in the second pass propagates.
            /// </summary>
            public static MeterConfig DeserializeFromText(string text)
            {
                // Two passes in total: the first failure is logged as a warning and the second is
                // thrown to the caller.
                var attempts = 2;
                while (true)
                {
                    try
                    {
                        // A new Script is made on each pass, so globals left by a failed run
                        // cannot leak into the retry.
                        var script = new Script();
                        script.DoString(text);

                        // The script must assign a global named MeterConfig. Any other result,
                        // including a non-table value under that name, becomes null through the as
                        // cast.
                        var meterConfig = script.Globals["MeterConfig"] as Table;
                        if (meterConfig == null)
                        {
                            return null;
                        }

                        // Read ahead of the initializer so that an absent list can be replaced by
                        // four default entries inside it.
                        var currentSensorTypes = meterConfig.ReadArray<int, double>("CurrentSensorTypes", isOptional: true);
                        // Lua numbers arrive as doubles and are converted to a nullable int, so a
                        // missing channel stays null and is not confused with channel 0.
                        var derivedCurrentChannel = meterConfig.CastOrDefault<int?, double>("DerivedCurrentChannel");

                        // Keys mirror those written by Serialize. Topology is parsed by member
                        // name and is case-sensitive; a missing Topology makes Enum.Parse throw,
                        // which goes through the retry. Timestamp is stored as a quoted string and
                        // parsed with long.Parse, with a missing value read as 0. DeclaredVoltage
                        // floats are rounded to ints with Math.Round's default to-even rule, so
                        // 230.4 gives 230 and 230.5 also gives 230. SynchroPhasorPeriod is read
                        // into both an int and a double form. BlockHarmonic groups default to the
                        // Block type and UserDefined groups to Cycle.
                        var config = new MeterConfig
                        {
                            MeterPointName = meterConfig.ValueOrDefault<string>("MeterPointName"),
                            Description = meterConfig.ValueOrDefault<string>("Description"),
                            MeterPointID = meterConfig.CastOrDefault<int, double>("MeterPointID"),
                            Timestamp = long.Parse(meterConfig.ValueOrDefault<string>("Timestamp") ?? "0"),
                            ConfigID = meterConfig.CastOrDefault<int, double>("ConfigID"),
                            ConfigKey = meterConfig.ValueOrDefault<string>("ConfigKey"),
                            SupplyFrequencyDouble = meterConfig.ValueOrDefault<double>("SupplyFrequency"),
                            IsCurrentMeter = meterConfig.ValueOrDefault<bool>("IsCurrentMeter"),
                            Topology = (MeterPointTopologyEnum)Enum.Parse(typeof(MeterPointTopologyEnum), meterConfig.ValueOrDefault<string>("Topology")),
                            Enable10MinTrend = meterConfig.ValueOrDefault<bool>("Enable10MinTrend"),
                            Enable3SecTrend = meterConfig.ValueOrDefault<bool>("Enable3SecTrend"),
                            EnableVariableBlockTrend = meterConfig.ValueOrDefault<bool>("EnableVariableBlockTrend"),
                            EnableVariableTimeTrend = meterConfig.ValueOrDefault<bool>("EnableVariableTimeTrend"),
                            Enable10MinHarmonics = meterConfig.ValueOrDefault<bool>("Enable10MinHarmonics"),
                            EnableFreqBands10M = meterConfig.ValueOrDefault<bool>("EnableFreqBands10M"),
                            EnableFreqBands3S = meterConfig.ValueOrDefault<bool>("EnableFreqBands3S"),
                            EnableFreqBandsVarBlock = meterConfig.ValueOrDefault<bool>("EnableFreqBandsVarBlock"),
                            EnableFreqBandsVarTime = meterConfig.ValueOrDefault<bool>("EnableFreqBandsVarTime"),
                            Enable3SecHarmonics = meterConfig.ValueOrDefault<bool>("Enable3SecHarmonics"),
                            EnableVariableBlockHarmonics = meterConfig.ValueOrDefault<bool>("EnableVariableBlockHarmonics"),
                            EnableVariableTimeHarmonics = meterConfig.ValueOrDefault<bool>("EnableVariableTimeHarmonics"),
                            EnableBilling = meterConfig.ValueOrDefault<bool>("EnableBilling"),
                            EnableGridFlicker = meterConfig.ValueOrDefault<bool>("EnableGridFlicker"),
                            EnableMinMax = meterConfig.ValueOrDefault<bool>("EnableMinMax"),
                            MinMaxOnCycleData = meterConfig.ValueOrDefault<bool>("MinMaxOnCycleData"),
                            ComputeEmmissionHarmonics = meterConfig.ValueOrDefault<bool>("ComputeEmmissionHarmonics"),
                            EnableUserDefinedTypes = meterConfig.ValueOrDefault<bool>("EnableUserDefinedTypes"),
                            UserDefinedTypeIds = meterConfig.ReadArray<int, double>("UserDefinedTypeIds", isOptional: true),
                            EnableSmallSignals = meterConfig.ValueOrDefault<bool>("EnableSmallSignals"),
                            SmallSignalsAutoHD = meterConfig.ValueOrDefault<bool>("SmallSignalsAutoHD"),
                            SmallSignalsAlwaysRecord = meterConfig.ValueOrDefault<bool>("SmallSignalsAlwaysRecord"),
                            SmallSignalsHDStartHz = meterConfig.CastOrDefault<int?, double>("SmallSignalsHDStartHz"),
                            SmallSignalFreqCutoff = meterConfig.ValueOrDefault<int?>("SmallSignalFreqCutoff"),
                            SmallSignalVoltageCutoff = meterConfig.ValueOrDefault<int?>("SmallSignalVoltageCutoff"),
                            SmallSignalCurrentCutoff = meterConfig.ValueOrDefault<int?>("SmallSignalCurrentCutoff"),
                            EnableFrequencyTrend = meterConfig.ValueOrDefault<bool>("EnableFrequencyTrend"),
                            EnableContinuousWaveRec = meterConfig.ValueOrDefault<bool>("EnableContinuousWaveRec"),
                            EnableContinuousCycleRec = meterConfig.ValueOrDefault<bool>("EnableContinuousCycleRec"),
                            ContWaveEnableCurrent = meterConfig.ValueOrDefault<bool>("ContWaveEnableCurrent"),
                            SynchroPhasorPeriod = meterConfig.CastOrDefault<int?, double>("SynchroPhasorPeriod"),
                            SynchroPhasorPeriodDouble = meterConfig.CastOrDefault<double?, double>("SynchroPhasorPeriod"),
                            EnableSynchroPhasors = meterConfig.ValueOrDefault<bool>("EnableSynchroPhasors"),
                            VariableTrendBlocksPerPeriod = meterConfig.CastOrDefault<int, double>("VariableTrendBlocksPerPeriod"),
                            VariableTrendMinutesPerPeriod = meterConfig.CastOrDefault<int, double>("VariableTrendMinutesPerPeriod"),
                            CyclesPerBlock = meterConfig.CastOrDefault<int, double>("CyclesPerBlock"),
                            DeclaredVoltage = meterConfig.ReadArray<float, double>("DeclaredVoltage", isOptional: false).Select(x => (int)Math.Round(x)).ToArray(),
                            RatedCurrentFloats = meterConfig.ReadArray<float, double>("RatedCurrentFloats", isOptional: true),
                            VoltageLevel = meterConfig.CastOrDefault<int, double>("VoltageLevel"),
                            WaveSubsampleRate = meterConfig.CastOrDefault<int, double>("WaveSubsampleRate"),
                            CompressWaveforms = meterConfig.ValueOrDefault<bool>("CompressWaveforms"),
                            VtRatios = meterConfig.ReadArray<float, double>("VtRatios", isOptional: false),
                            CtRatios = meterConfig.ReadArray<float, double>("CtRatios", isOptional: true),
                            DerivedCurrentChannel = derivedCurrentChannel.HasValue ? (CurrentChannel?)derivedCurrentChannel.Value : null,
                            CurrentSensorTypes = currentSensorTypes != null ? currentSensorTypes.Select(x => (CurrentSensorTypes)x).ToArray() : new CurrentSensorTypes[4],
                            InvertCurrentChannel = meterConfig.ReadArray<bool, bool>("InvertCurrentChannel", isOptional: true),
                            VoltageChannelMap = meterConfig.ReadArray<int, double>("VoltageChannelMap", isOptional: true),
                            CurrentChannelMap = meterConfig.ReadArray<int, double>("CurrentChannelMap", isOptional: true),
                            CycleMonitors = DeserializeMonitorConfigArray(meterConfig, "Cycle", MonitorTypes.Cycle),
                            SignalMonitors = DeserializeMonitorConfigArray(meterConfig, "Signal", MonitorTypes.Signal),
                            ThreePhaseMonitors = DeserializeMonitorConfigArray(meterConfig, "ThreePhase", MonitorTypes.ThreePhase),
                            SpikeMonitors = DeserializeMonitorConfigArray(meterConfig, "Spike", MonitorTypes.Spike),
                            BlockMonitors = DeserializeMonitorConfigArray(meterConfig, "Block", MonitorTypes.Block),
                            BlockHarmMonitors = DeserializeMonitorConfigArray(meterConfig, "BlockHarmonic", MonitorTypes.Block),
                            TrendMonitors = DeserializeMonitorConfigArray(meterConfig, "Trend", MonitorTypes.Trend),
                            EnableTimeSyncEvents = meterConfig.ValueOrDefault<bool>("EnableTimeSyncEvents"),
                            ItalianRegDipClassification = meterConfig.ValueOrDefault<bool>("ItalianRegDipClassification"),
                            EnableVoltageAnonomaly = meterConfig.ValueOrDefault<bool>("EnableVoltageAnonomaly"),
                            MainsSignallingFreqs = meterConfig.ReadArray<int, double>("MainsSignallingFreqs", isOptional: true),
                            UserDefinedMonitors = DeserializeMonitorConfigArray(meterConfig, "UserDefined", MonitorTypes.Cycle)
                        };

                        // Continuous recording fields are read only when the matching mode is on.
                        // Serialize writes them under the same conditions, so otherwise they keep
                        // their defaults.
                        if (config.EnableContinuousWaveRec || config.EnableContinuousCycleRec)
                        {
                            config.ContWaveMaxChan = meterConfig.CastOrDefault<int?, double>("ContWaveMaxChan");
                        }

                        if (config.EnableContinuousWaveRec)
                        {
                            config.ContWaveNumComponentsV = meterConfig.CastOrDefault<int?, double>("ContWaveNumComponentsV");
                            config.ContWaveNumComponentsI = meterConfig.CastOrDefault<int?, double>("ContWaveNumComponentsI");
                        }

                        // TrendFilters may be absent. The parsed filters are rendered straight
                        // back to text, so TrendFilterString holds exactly what Serialize will
                        // emit. It is null when no filter survives.
                        var trendFiltersTable = meterConfig.Get("TrendFilters").Table;
                        config.TrendFilters = DeserializeTrendFilters(trendFiltersTable);
                        config.TrendFilterString = SerializeTrendFilters(config.TrendFilters);

                        // A missing or zero SupplyFrequency in the file falls back to
                        // config.SupplyFrequency.
                        if (config.SupplyFrequencyDouble == 0)
                        {
                            config.SupplyFrequencyDouble = config.SupplyFrequency;
                        }

                        // When the integer frequency equals the SixteenSix member, the double form
                        // is forced to 50/3, about 16.6667, whatever the file held.
                        if (config.SupplyFrequency == (int)PQFrequencies.SixteenSix)
                        {
                            config.SupplyFrequencyDouble = (double)50/3;
                        }

                        // The three channel arrays must have exactly four entries. Any other
                        // length, or a missing array, is replaced: the inversion flags become all
                        // false and each channel map becomes the identity 0, 1, 2, 3.
                        if (config.InvertCurrentChannel == null || config.InvertCurrentChannel.Length != 4)
                        {
                            config.InvertCurrentChannel = new bool[4];
                        }

                        if (config.VoltageChannelMap == null || config.VoltageChannelMap.Length != 4)
                        {
                            config.VoltageChannelMap = new[] { 0, 1, 2, 3 };
                        }

                        if (config.CurrentChannelMap == null || config.CurrentChannelMap.Length != 4)
                        {
                            config.CurrentChannelMap = new[] { 0, 1, 2, 3 };
                        }

                        if (config.IsCurrentMeter)
                        {
                            // When no float ratings exist, they are derived from stored legacy
                            // ints; without those, each channel defaults to 1.0, and the digital
                            // RatedCurrent is recomputed from the scale factors so the two stay
                            // consistent.
                            var storedRatedCurrent = meterConfig.ReadArray<double, double>("RatedCurrent", isOptional: true);
                            if (config.RatedCurrentFloats == null && storedRatedCurrent != null)
                            {
                                // Legacy integer ratings are rounded, for example 99.6 to 100, and
                                // RatedCurrent is set before CreateScaleFactors is called. The
                                // ratio arrays from the initializer feed those scale factors, so
                                // this block has to run after the initializer.
                                config.RatedCurrent = storedRatedCurrent.Select(x => (int)Math.Round(x)).ToArray();

                                var legacyScaleFactors = config.CreateScaleFactors();

                                config.RatedCurrentFloats = new[]
                                {
                                legacyScaleFactors.DigitalToCurrent<int>(config.RatedCurrent[0], 0),
                                legacyScaleFactors.DigitalToCurrent<int>(config.RatedCurrent[1], 1),
                                legacyScaleFactors.DigitalToCurrent<int>(config.RatedCurrent[2], 2),
                                legacyScaleFactors.DigitalToCurrent<int>(config.RatedCurrent[3], 3),
                            };
                            }
                            else if (config.RatedCurrentFloats == null)
                            {
                                config.RatedCurrentFloats = new[] { 1F, 1, 1, 1 };

                                var scaleFactors = config.CreateScaleFactors();

                                config.RatedCurrent = new[]
                                {
                                scaleFactors.CurrentToDigital<int>(1, 0),
                                scaleFactors.CurrentToDigital<int>(1, 1),
                                scaleFactors.CurrentToDigital<int>(1, 2),
                                scaleFactors.CurrentToDigital<int>(1, 3),
                            };
                            }
                            else
                            {
                                // Convert to doubles and then int rather than float to int, gave different results.
                                config.RatedCurrent = storedRatedCurrent.Select(x => (int)Math.Round(x)).ToArray();
                            }
                        }

                        // Six optional linearization tables, each read by its full key. Any
                        // missing one stays null, and Serialize then leaves it out.
                        config.CTLinearization = DeserializeLinearization(meterConfig, "CTHarmLinearization1To3");
                        config.CSLinearization = DeserializeLinearization(meterConfig, "CSHarmLinearization1To3");
                        config.VoltageLinearization = DeserializeLinearization(meterConfig, "VoltHarmLinearization1To3");
                        config.CTLinearization4 = DeserializeLinearization(meterConfig, "CTHarmLinearization4");
                        config.CSLinearization4 = DeserializeLinearization(meterConfig, "CSHarmLinearization4");
                        config.VoltageLinearization4 = DeserializeLinearization(meterConfig, "VoltHarmLinearization4");

                        // Single-instance monitors sit in the Monitors table next to the monitor
                        // groups. Each one is optional and only assigned when its table exists.
                        var monitors = meterConfig.Get("Monitors").Table;
                        if (monitors != null)
                        {
                            var mains = monitors.Get("MainsSignalling").Table;
                            if (mains != null)
                            {
                                config.MainsSignallingMonitor = DeserializeMonitor(mains, MonitorTypes.MainsSignallingMonitor);
                            }

                            mains = monitors.Get("SmallSignalsMonitorV").Table;
                            if (mains != null)
                            {
                                config.SmallSignalsMonitorV = DeserializeMonitor(mains, MonitorTypes.SmallSignalsMonitorV);
                            }

                            mains = monitors.Get("SmallSignalsMonitorI").Table;
                            if (mains != null)
                            {
                                config.SmallSignalsMonitorI = DeserializeMonitor(mains, MonitorTypes.SmallSignalsMonitorI);
                            }

                            mains = monitors.Get("DigitalIO").Table;
                            if (mains != null)
                            {
                                config.DigitalIOMonitor = DeserializeMonitor(mains, MonitorTypes.DigitalIOMonitor);
                            }

                            mains = monitors.Get("RapidVoltageChange").Table;
                            if (mains != null)
                            {
                                config.RapidVoltageChangeMonitor = DeserializeMonitor(mains, MonitorTypes.RapidVoltageChangeMonitor);
                            }

                            mains = monitors.Get("Timer").Table;
                            if (mains != null)
                            {
                                config.TimerMonitor = DeserializeMonitor(mains, MonitorTypes.TimerMonitor);
                            }
                        }

                        // Must run after VtRatios and DeclaredVoltage are set, because floats
                        // missing from the file are computed from them.
                        SetDeclaredVoltageFloats(config, meterConfig);

                        // A missing name list becomes an empty list, so the config always carries
                        // a list instead of null. The other digital input and output name lists
                        // below follow the same pattern.
                        var nameArray = meterConfig.ReadArray<string, string>("DigitalInputNames", isOptional: true) ?? new string[0];
                        if (nameArray != null)
                        {
                            config.DigitalInputNames = new List<string>(nameArray);
                        }

                        nameArray = meterConfig.ReadArray<string, string>("DigitalInputOneStateNames", isOptional: true) ?? new string[0];
                        if (nameArray != null)
                        {
                            config.DigitalInputOneStateNames = new List<string>(nameArray);
                        }

                        nameArray = meterConfig.ReadArray<string, string>("DigitalInputZeroStateNames", isOptional: true) ?? new string[0];
                        if (nameArray != null)
                        {
                            config.DigitalInputZeroStateNames = new List<string>(nameArray);
                        }

                        // Default states are read as Lua booleans; a missing list again becomes an
                        // empty list.
                        var boolArray = meterConfig.ReadArray<bool, bool>("DigitalInputDefaultStates", isOptional: true) ?? new bool[0];
                        if (nameArray != null)
                        {
                            config.DigitalInputDefaultStates = new List<bool>(boolArray);
                        }

                        nameArray = meterConfig.ReadArray<string, string>("DigitalOutputNames", isOptional: true) ?? new string[0];
                        if (nameArray != null)
                        {
                            config.DigitalOutputNames = new List<string>(nameArray);
                        }

                        nameArray = meterConfig.ReadArray<string, string>("DigitalOutputOneStateNames", isOptional: true) ?? new string[0];
                        if (nameArray != null)
                        {
                            config.DigitalOutputOneStateNames = new List<string>(nameArray);
                        }

                        nameArray = meterConfig.ReadArray<string, string>("DigitalOutputZeroStateNames", isOptional: true) ?? new string[0];
                        if (nameArray != null)
                        {
                            config.DigitalOutputZeroStateNames = new List<string>(nameArray);
                        }

                        boolArray = meterConfig.ReadArray<bool, bool>("DigitalOutputDefaultStates", isOptional: true) ?? new bool[0];
                        if (nameArray != null)
                        {
                            config.DigitalOutputDefaultStates = new List<bool>(boolArray);
                        }

                        // IO expander tables are optional: each gives null when absent and a list,
                        // possibly empty, when present.
                        var ioInput = meterConfig.Get("IOExpanderInput").Table;
                        config.IoExpanderInputChannels = DeserializeIOExpanderInput(ioInput);

                        var ioOutput = meterConfig.Get("IOExpanderOutput").Table;
                        config.IoExpanderOutputChannels = DeserializeIOExpanderOutput(ioOutput);

                        return config;
                    }
                    catch(Exception ex)
                    {
                        // The counter drops once per failure; with two attempts, only the first
                        // failure leads to another pass.
                        --attempts;
                        if (attempts > 0)
                        {
                            // The warning includes the exception, and the loop then parses the
                            // same text again with a new Script.
                            _logger.Warn(OspreyCommonLogs.SerializationConfigRetry, "An error occurred while deserializing config, retrying...", ex);
                        }
                        else
                        {
                            // After the second failure the exception propagates, so callers of
                            // DeserializeFromText and DeserializeFromFile must handle parse
                            // errors.
                            throw ex;
                        }
                    }
                }
            }

            /// <summary>
            /// Builds a filter from each entry and keeps only those with a nonzero TrendPeriod and
            /// at least one included field. For example, {TrendPeriod = 600000, IncludedFields =
            /// {'Vrms'}} is kept, while an entry with TrendPeriod 0 or an empty field list is
            /// dropped. The result is null both when the table is absent and when nothing survives,
            /// so callers see "no filters" the same way in either case.
            /// </summary>
            private static TrendFilter[] DeserializeTrendFilters(Table trendFiltersTable)
            {
                if (trendFiltersTable != null)
                {
                    var list = new List<TrendFilter>();
                    foreach (var res in trendFiltersTable.Values)
                    {
                        var trendFilterTable = res.Table;

                        if (trendFiltersTable != null)
                        {
                            var trendFilter = new TrendFilter()
                            {
                                TrendPeriod = trendFilterTable.CastOrDefault<int, double>("TrendPeriod"),
                                IncludedFields = trendFilterTable.ReadArray<string, string>("IncludedFields", isOptional: true)
                            };

                            if (trendFilter.TrendPeriod != 0 && trendFilter.IncludedFields != null && trendFilter.IncludedFields.Length > 0)
                            {
                                list.Add(trendFilter);
                            }
                        }
                    }

                    if (list.Count > 0)
                    {
                        return list.ToArray();
                    }
                }

                return null;
            }

            /// <summary>
            /// Throws a config-serialize failure naming the field when the value contains an
            /// apostrophe. The value must not be null. It is used for MeterPointName and
            /// DigitalChannelName, so those values are rejected, while other names are quietly
            /// stripped by SanitizeStringField.
            /// </summary>
            private static void CheckString(string strVal, string fieldName)
            {
                if (strVal.Contains('\''))
                {
                    throw OspreyExceptionManager.CreateException(OspreyMeterExceptions.ConfigSerializeFailure, "Field {0} names may not contain an apostrophe", fieldName);
                }
            }

            /// <summary>
            /// Builds the whole MeterConfig Lua text in a fixed order. The invariant-culture writer
            /// makes {0} numbers use '.' as the decimal separator on any machine. Optional fields
            /// are left out, not written as nil, so reading gives them their defaults. The method
            /// also writes RatedCurrent, RatedCurrentFloats and DeclaredVoltageFloats back onto the
            /// passed object when they are missing.
            /// </summary>
            public static string Serialize(MeterConfig meterConfig)
            {
                var writer = new StringWriter(CultureInfo.InvariantCulture);

                writer.WriteLine("MeterConfig = {");
                if (meterConfig.MeterPointName != null)
                {
                    // MeterPointName is checked for apostrophes before escaping and rejected if it
                    // has one. Description below is only escaped, never rejected.
                    CheckString(meterConfig.MeterPointName, "MeterPointName");
                    writer.WriteLine("\tMeterPointName = '{0}',", EscapeLuaString(meterConfig.MeterPointName));
                }
                if (meterConfig.Description != null)
                {
                    writer.WriteLine("\tDescription = '{0}',", EscapeLuaString(meterConfig.Description));
                }
                writer.WriteLine("\tMeterPointID = {0},", meterConfig.MeterPointID);
                writer.WriteLine("\tConfigID = {0},", meterConfig.ConfigID);
                writer.WriteLine("\tConfigKey = '{0}',", EscapeLuaString(meterConfig.ConfigKey ?? "nil"));
                // Timestamp is written as a quoted string, and DeserializeFromText turns it back
                // into a long with long.Parse.
                writer.WriteLine("\tTimestamp = '{0}',", meterConfig.Timestamp);
                // bool.ToString gives True or False, and lowercasing turns that into Lua's true or
                // false. The same pattern is used for every flag below.
                writer.WriteLine("\tIsCurrentMeter = {0},", meterConfig.IsCurrentMeter.ToString(CultureInfo.InvariantCulture).ToLower());
                writer.WriteLine("\tTopology = '{0}',", meterConfig.Topology);
                // The double form is written under the key SupplyFrequency, and reading puts it
                // back into SupplyFrequencyDouble.
                writer.WriteLine("\tSupplyFrequency = {0},", meterConfig.SupplyFrequencyDouble);
                writer.WriteLine("\tEnable10MinTrend = {0},", meterConfig.Enable10MinTrend.ToString(CultureInfo.InvariantCulture).ToLower());
                writer.WriteLine("\tEnable3SecTrend = {0},", meterConfig.Enable3SecTrend.ToString(CultureInfo.InvariantCulture).ToLower());
                writer.WriteLine("\tEnableVariableBlockTrend = {0},", meterConfig.EnableVariableBlockTrend.ToString(CultureInfo.InvariantCulture).ToLower());
                writer.WriteLine("\tEnableVariableTimeTrend = {0},", meterConfig.EnableVariableTimeTrend.ToString().ToLower());
                writer.WriteLine("\tEnableFreqBands10M = {0},", meterConfig.EnableFreqBands10M.ToString(CultureInfo.InvariantCulture).ToLower());
                writer.WriteLine("\tEnableFreqBands3S = {0},", meterConfig.EnableFreqBands3S.ToString(CultureInfo.InvariantCulture).ToLower());
                writer.WriteLine("\tEnableFreqBandsVarBlock = {0},", meterConfig.EnableFreqBandsVarBlock.ToString(CultureInfo.InvariantCulture).ToLower());
                writer.WriteLine("\tEnableFreqBandsVarTime = {0},", meterConfig.EnableFreqBandsVarTime.ToString(CultureInfo.InvariantCulture).ToLower());
                writer.WriteLine("\tEnable10MinHarmonics = {0},", meterConfig.Enable10MinHarmonics.ToString(CultureInfo.InvariantCulture).ToLower());
                writer.WriteLine("\tEnable3SecHarmonics = {0},", meterConfig.Enable3SecHarmonics.ToString(CultureInfo.InvariantCulture).ToLower());
                writer.WriteLine("\tEnableVariableBlockHarmonics = {0},", meterConfig.EnableVariableBlockHarmonics.ToString(CultureInfo.InvariantCulture).ToLower());
                writer.WriteLine("\tEnableVariableTimeHarmonics = {0},", meterConfig.EnableVariableTimeHarmonics.ToString().ToLower());
                writer.WriteLine("\tEnableBilling = {0},", meterConfig.EnableBilling.ToString(CultureInfo.InvariantCulture).ToLower());
                writer.WriteLine("\tEnableGridFlicker = {0},", meterConfig.EnableGridFlicker.ToString(CultureInfo.InvariantCulture).ToLower());
                writer.WriteLine("\tEnableSynchroPhasors = {0},", meterConfig.EnableSynchroPhasors.ToString(CultureInfo.InvariantCulture).ToLower());

                // Uses the double period first and falls back to the int. Both forms are read back
                // from this one key, and the key is left out when neither is set.
                var synchroPhasorValue = meterConfig.SynchroPhasorPeriodDouble ?? meterConfig.SynchroPhasorPeriod;
                if (synchroPhasorValue != null)
                {
                    writer.WriteLine("\tSynchroPhasorPeriod = {0},", synchroPhasorValue);
                }

                writer.WriteLine("\tEnableMinMax = {0},", meterConfig.EnableMinMax.ToString(CultureInfo.InvariantCulture).ToLower());
                writer.WriteLine("\tMinMaxOnCycleData = {0},", meterConfig.MinMaxOnCycleData.ToString(CultureInfo.InvariantCulture).ToLower());
                writer.WriteLine("\tComputeEmmissionHarmonics = {0},", meterConfig.ComputeEmmissionHarmonics.ToString(CultureInfo.InvariantCulture).ToLower());
                writer.WriteLine("\tEnableUserDefinedTypes = {0},", meterConfig.EnableUserDefinedTypes.ToString(CultureInfo.InvariantCulture).ToLower());
                WriteArray(writer, "\tUserDefinedTypeIds", meterConfig.UserDefinedTypeIds, toLower: false);
                writer.WriteLine("\tEnableSmallSignals = {0},", meterConfig.EnableSmallSignals.ToString(CultureInfo.InvariantCulture).ToLower());
                writer.WriteLine("\tSmallSignalsAutoHD = {0},", meterConfig.SmallSignalsAutoHD.ToString(CultureInfo.InvariantCulture).ToLower());
                writer.WriteLine("\tSmallSignalsAlwaysRecord = {0},", meterConfig.SmallSignalsAlwaysRecord.ToString(CultureInfo.InvariantCulture).ToLower());
                if (meterConfig.SmallSignalsHDStartHz.HasValue)
                {
                    writer.WriteLine("\tSmallSignalsHDStartHz = {0},", meterConfig.SmallSignalsHDStartHz);
                }
                // These three flags are written only when true. When absent they read back as
                // false, so the result is the same.
                if (meterConfig.EnableTimeSyncEvents)
                {
                    writer.WriteLine("\tEnableTimeSyncEvents = {0},", meterConfig.EnableTimeSyncEvents.ToString(CultureInfo.InvariantCulture).ToLower());
                }
                if (meterConfig.ItalianRegDipClassification)
                {
                    writer.WriteLine("\tItalianRegDipClassification = {0},", meterConfig.ItalianRegDipClassification.ToString(CultureInfo.InvariantCulture).ToLower());
                }
                if (meterConfig.EnableVoltageAnonomaly)
                {
                    writer.WriteLine("\tEnableVoltageAnonomaly = {0},", meterConfig.EnableVoltageAnonomaly.ToString(CultureInfo.InvariantCulture).ToLower());
                }
                writer.WriteLine("\tEnableFrequencyTrend = {0},", meterConfig.EnableFrequencyTrend.ToString(CultureInfo.InvariantCulture).ToLower());
                writer.WriteLine("\tEnableContinuousWaveRec = {0},", meterConfig.EnableContinuousWaveRec.ToString(CultureInfo.InvariantCulture).ToLower());
                writer.WriteLine("\tEnableContinuousCycleRec = {0},", meterConfig.EnableContinuousCycleRec.ToString(CultureInfo.InvariantCulture).ToLower());
                // Continuous recording settings are written only when either mode is on.
                // ContWaveMaxChan defaults to 3 when unset, and DeserializeFromText reads them
                // under the same condition.
                if (meterConfig.EnableContinuousWaveRec 
                    || meterConfig.EnableContinuousCycleRec )
                {
                    writer.WriteLine("\tContWaveEnableCurrent = {0},", meterConfig.ContWaveEnableCurrent.ToString(CultureInfo.InvariantCulture).ToLower());
                    writer.WriteLine("\tContWaveMaxChan = {0},", meterConfig.ContWaveMaxChan ?? 3);
                }
                // Component counts apply only to continuous wave recording and default to 640 each
                // when unset.
                if (meterConfig.EnableContinuousWaveRec)
                {
                    writer.WriteLine("\tContWaveNumComponentsV = {0},", meterConfig.ContWaveNumComponentsV ?? 640);
                    writer.WriteLine("\tContWaveNumComponentsI = {0},", meterConfig.ContWaveNumComponentsI ?? 640);
                }
                // Each variable trend period count is written only when its trend mode is on,
                // matching how the settings are grouped.
                if (meterConfig.EnableVariableBlockTrend)
                {
                    writer.WriteLine("\tVariableTrendBlocksPerPeriod = {0},", meterConfig.VariableTrendBlocksPerPeriod);
                }
                if (meterConfig.EnableVariableTimeTrend)
                {
                    writer.WriteLine("\tVariableTrendMinutesPerPeriod = {0},", meterConfig.VariableTrendMinutesPerPeriod);
                }
                if (meterConfig.SmallSignalFreqCutoff.HasValue)
                {
                    writer.WriteLine("\tSmallSignalFreqCutoff = {0},", meterConfig.SmallSignalFreqCutoff);
                }
                if (meterConfig.SmallSignalVoltageCutoff.HasValue)
                {
                    writer.WriteLine("\tSmallSignalVoltageCutoff = {0},", meterConfig.SmallSignalVoltageCutoff);
                }
                if (meterConfig.SmallSignalCurrentCutoff.HasValue)
                {
                    writer.WriteLine("\tSmallSignalCurrentCutoff = {0},", meterConfig.SmallSignalCurrentCutoff);
                }
                // CyclesPerBlock and VoltageLevel are always written, including zero values.
                writer.WriteLine("\tCyclesPerBlock = {0},", meterConfig.CyclesPerBlock);
                writer.WriteLine("\tVoltageLevel = {0},", meterConfig.VoltageLevel);
                // Declared voltage ints are widened to float so WriteArray can print them.
                // Lowercasing has no effect on numbers.
                WriteArray(writer, "\tDeclaredVoltage", meterConfig.DeclaredVoltage.Select(x => (float)x).ToArray(), true);

                // The digital input block is written only when at least one name is non-null. The
                // three companion lists are used without null checks, so they must be set along
                // with the names. Blank names become Lua nil; other names lose their newlines and
                // apostrophes and are escaped.
                if (meterConfig.DigitalInputNames != null)
                {
                    if (meterConfig.DigitalInputNames.Any(x => x != null))
                    {
                        WriteArray(writer, "\tDigitalInputNames", meterConfig.DigitalInputNames.Select(x => string.IsNullOrWhiteSpace(x) ? "nil" : $"'{SanitizeStringField(x)}'"), toLower: false);
                        WriteArray(writer, "\tDigitalInputZeroStateNames", meterConfig.DigitalInputZeroStateNames.Select(x => string.IsNullOrWhiteSpace(x) ? "nil" : $"'{SanitizeStringField(x)}'"), toLower: false);
                        WriteArray(writer, "\tDigitalInputOneStateNames", meterConfig.DigitalInputOneStateNames.Select(x => string.IsNullOrWhiteSpace(x) ? "nil" : $"'{SanitizeStringField(x)}'"), toLower: false);
                        WriteArray(writer, "\tDigitalInputDefaultStates", meterConfig.DigitalInputDefaultStates.Select(x => x ? "true" : "false"), toLower: true);
                    }
                }

                // Digital outputs follow the same rules as the inputs above, with the same need
                // for non-null companion lists.
                if (meterConfig.DigitalOutputNames != null)
                {
                    if (meterConfig.DigitalOutputNames.Any(x => x != null))
                    {
                        WriteArray(writer, "\tDigitalOutputNames", meterConfig.DigitalOutputNames.Select(x => string.IsNullOrWhiteSpace(x) ? "nil" : $"'{SanitizeStringField(x)}'"), toLower: false);
                        WriteArray(writer, "\tDigitalOutputZeroStateNames", meterConfig.DigitalOutputZeroStateNames.Select(x => string.IsNullOrWhiteSpace(x) ? "nil" : $"'{SanitizeStringField(x)}'"), toLower: false);
                        WriteArray(writer, "\tDigitalOutputOneStateNames", meterConfig.DigitalOutputOneStateNames.Select(x => string.IsNullOrWhiteSpace(x) ? "nil" : $"'{SanitizeStringField(x)}'"), toLower: false);
                        WriteArray(writer, "\tDigitalOutputDefaultStates", meterConfig.DigitalOutputDefaultStates.Select(x => x ? "true" : "false"), toLower: true);
                    }
                }
                // Same derivation as in DeserializeFromText, but the results are stored on
                // meterConfig. With no RatedCurrent at all, both arrays are rebuilt from one amp
                // per channel, which replaces any floats already present. With ints but no floats,
                // the floats are derived from the ints.
                if (meterConfig.IsCurrentMeter)
                {
                    if (meterConfig.RatedCurrent == null)
                    {
                        var scaleFactors = meterConfig.CreateScaleFactors();

                        meterConfig.RatedCurrent = new[]
                        {
                        scaleFactors.CurrentToDigital<int>(1, 0),
                        scaleFactors.CurrentToDigital<int>(1, 1),
                        scaleFactors.CurrentToDigital<int>(1, 2),
                        scaleFactors.CurrentToDigital<int>(1, 3),
                     };

                        meterConfig.RatedCurrentFloats = new[] { 1F, 1, 1, 1 };
                    }
                    else if (meterConfig.RatedCurrentFloats == null)
                    {
                        // Need to calculate the floats from the legacy ints.
                        var scaleFactors = meterConfig.CreateScaleFactors();

                        meterConfig.RatedCurrentFloats = new[]
                        {
                        scaleFactors.DigitalToCurrent<int>(meterConfig.RatedCurrent[0], 0),
                        scaleFactors.DigitalToCurrent<int>(meterConfig.RatedCurrent[1], 1),
                        scaleFactors.DigitalToCurrent<int>(meterConfig.RatedCurrent[2], 2),
                        scaleFactors.DigitalToCurrent<int>(meterConfig.RatedCurrent[3], 3),
                    };
                    }

                    // RatedCurrent ints are widened to float for printing, and they read back
                    // through Math.Round as the same ints.
                    WriteArray(writer, "\tRatedCurrent", meterConfig.RatedCurrent.Select(x => (float)x).ToArray(), true);
                    WriteArray(writer, "\tRatedCurrentFloats", meterConfig.RatedCurrentFloats, true);
                }

                // Computes declared voltage floats from the ints with scale factors built from
                // VtRatios alone and stores them on meterConfig. DeclaredVoltage needs at least
                // four entries.
                if (meterConfig.DeclaredVoltageFloats == null)
                {
                    // Compute the floats from the legacy ints.
                    var scaleFactors = new ScaleFactors(meterConfig.VtRatios, null, null);

                    meterConfig.DeclaredVoltageFloats = new float[4];
                    for (var i = 0; i < 4; ++i)
                    {
                        meterConfig.DeclaredVoltageFloats[i] = scaleFactors.DigitalToVoltage<float>(meterConfig.DeclaredVoltage[i], i);
                    }
                }

                WriteArray(writer, "\tDeclaredVoltageFloats", meterConfig.DeclaredVoltageFloats, true);

                // Sensor types are written as numbers, and a null array becomes four zeros.
                var currentSensorTypeFloats = meterConfig.CurrentSensorTypes != null
                    ? meterConfig.CurrentSensorTypes.Select(x => (float)x).ToArray()
                    : new float[4];

                // A subsample rate of 0 is written as 1.
                var waveSubsampleRate = meterConfig.WaveSubsampleRate == 0 ? 1 : meterConfig.WaveSubsampleRate;
                writer.WriteLine("\tWaveSubsampleRate = {0},", waveSubsampleRate);
                writer.WriteLine("\tCompressWaveforms = {0},", meterConfig.CompressWaveforms.ToString(CultureInfo.InvariantCulture).ToLower());

                WriteArray(writer, "\tVtRatios", meterConfig.VtRatios);

                WriteArray(writer, "\tCtRatios", meterConfig.CtRatios);

                // Written as nil when there is no derived channel, which reads back as null.
                writer.WriteLine("\tDerivedCurrentChannel = {0},", meterConfig.DerivedCurrentChannel.HasValue ? ((int)meterConfig.DerivedCurrentChannel.Value).ToString() : "nil");

                WriteArray(writer, "\tCurrentSensorTypes", currentSensorTypeFloats);

                WriteArray(writer, "\tInvertCurrentChannel", meterConfig.InvertCurrentChannel);
                WriteArray(writer, "\tVoltageChannelMap", meterConfig.VoltageChannelMap);
                WriteArray(writer, "\tCurrentChannelMap", meterConfig.CurrentChannelMap);
                WriteArray(writer, "\tMainsSignallingFreqs", meterConfig.MainsSignallingFreqs);

                // Each linearization block is written only when set. The prefix and suffix form
                // keys such as CTHarmLinearization1To3, matching what DeserializeLinearization
                // reads.
                Serialize(writer, "CTHarm", "1To3", meterConfig.CTLinearization);
                Serialize(writer, "CSHarm", "1To3", meterConfig.CSLinearization);
                Serialize(writer, "VoltHarm", "1To3", meterConfig.VoltageLinearization);
                Serialize(writer, "CTHarm", "4", meterConfig.CTLinearization4);
                Serialize(writer, "CSHarm", "4", meterConfig.CSLinearization4);
                Serialize(writer, "VoltHarm", "4", meterConfig.VoltageLinearization4);

                // The Monitors table is always written, even when empty, because
                // DeserializeMonitorConfigArray throws when it is missing.
                writer.WriteLine("");
                writer.WriteLine("\tMonitors = {");
                Serialize(writer, meterConfig.CycleMonitors, "Cycle");
                Serialize(writer, meterConfig.SignalMonitors, "Signal");
                Serialize(writer, meterConfig.ThreePhaseMonitors, "ThreePhase");
                Serialize(writer, meterConfig.SpikeMonitors, "Spike");
                Serialize(writer, meterConfig.BlockMonitors, "Block");
                Serialize(writer, meterConfig.BlockHarmMonitors, "BlockHarmonic");
                Serialize(writer, meterConfig.TrendMonitors, "Trend");
                // Only MainsSignalling receives the supply frequency, which WriteConfig uses to
                // compute SignallingHarmonic.
                Serialize(writer, meterConfig.MainsSignallingMonitor, "MainsSignalling", meterConfig.SupplyFrequencyDouble);
                Serialize(writer, meterConfig.DigitalIOMonitor, "DigitalIO");
                Serialize(writer, meterConfig.RapidVoltageChangeMonitor, "RapidVoltageChange");
                Serialize(writer, meterConfig.TimerMonitor, "Timer");
                Serialize(writer, meterConfig.UserDefinedMonitors, "UserDefined");
                Serialize(writer, meterConfig.SmallSignalsMonitorV, "SmallSignalsMonitorV");
                Serialize(writer, meterConfig.SmallSignalsMonitorI, "SmallSignalsMonitorI");

                writer.WriteLine("\t},");

                // Each IO expander section is written only when it has at least one channel.
                // Otherwise the key is left out and reads back as null.
                if (meterConfig.IoExpanderInputChannels != null && meterConfig.IoExpanderInputChannels.Count > 0)
                {
                    writer.WriteLine("");
                    writer.WriteLine("\tIOExpanderInput = {");

                    foreach (var channel in meterConfig.IoExpanderInputChannels)
                    {
                        Serialize(writer, channel);
                    }

                    writer.WriteLine("\t},");
                }

                if (meterConfig.IoExpanderOutputChannels != null && meterConfig.IoExpanderOutputChannels.Count > 0)
                {
                    writer.WriteLine("");
                    writer.WriteLine("\tIOExpanderOutput = {");

                    foreach (var channel in meterConfig.IoExpanderOutputChannels)
                    {
                        Serialize(writer, channel);
                    }

                    writer.WriteLine("\t},");
                }

                // A stored TrendFilterString takes priority over the TrendFilters array. That text
                // has no trailing comma, so one is added here to continue the MeterConfig table.
                if (meterConfig.TrendFilterString != null)
                {
                    writer.WriteLine("");
                    writer.Write(meterConfig.TrendFilterString);
                    writer.WriteLine(",");
                }
                else if (meterConfig.TrendFilters != null && meterConfig.TrendFilters.Length > 0)
                {
                    writer.WriteLine("");

                    SerializeTrendFilters(writer, meterConfig.TrendFilters);
                    writer.WriteLine(",");
                }
                writer.WriteLine("}");
                return writer.ToString();
            }

            /// <summary>
            /// Removes newlines and apostrophes before escaping, so "Pump's\nA" becomes "PumpsA". A
            /// null input gives an empty string.
            /// </summary>
            private static string SanitizeStringField(string str)
            {
                return EscapeLuaString(str?.Replace("\n", "").Replace("'", ""));
            }

            /// <summary>
            /// A negative Phase means no phase, since Serialize writes a null phase as -1. Entries
            /// whose Parameter comes before VrmsA in enum order are dropped. The result is null
            /// when the table is absent and a list, possibly empty, otherwise.
            /// </summary>
            private static List<IOExpanderOutputChannelType> DeserializeIOExpanderOutput(Table listTable)
            {
                if (listTable != null)
                {
                    var list = new List<IOExpanderOutputChannelType>();
                    foreach (var value in listTable.Values)
                    {
                        var channelTable = value.Table;

                        if (channelTable != null)
                        {
                            var outputType = new IOExpanderOutputChannelType
                            {
                                ChannelId = channelTable.CastOrDefault<int, double>("ChannelId"),
                                Parameter = (PQPhysicalParameters)channelTable.CastOrDefault<int, double>("PQPhysicalParameter"),
                                Phase = channelTable.CastOrDefault<int, double>("Phase"),
                                Min = channelTable.ValueOrDefault<double>("Min"),
                                Max = channelTable.ValueOrDefault<double>("Max")
                            };

                            // Restores the null phase that Serialize wrote as -1.
                            if (outputType.Phase < 0)
                            {
                                outputType.Phase = null;
                            }

                            if (outputType.Parameter >= PQPhysicalParameters.VrmsA)
                            {
                                list.Add(outputType);
                            }
                        }
                    }

                    return list;
                }

                return null;
            }

            /// <summary>
            /// Reads each input channel as either digital, with names, default state and threshold,
            /// or telemetry, with id, offset, scale and request period, depending on IsDigital.
            /// Channels whose RangeDivider is not positive are dropped.
            /// </summary>
            private static List<IOExpanderInputChannelType> DeserializeIOExpanderInput(Table listTable)
            {
                if (listTable != null)
                {
                    var list = new List<IOExpanderInputChannelType>();
                    foreach (var value in listTable.Values)
                    {
                        var channelTable = value.Table;

                        if (channelTable != null)
                        {
                            var inputType = new IOExpanderInputChannelType
                            {
                                ChannelId = channelTable.CastOrDefault<int, double>("ChannelId"),
                                RangeDivider = channelTable.CastOrDefault<int, double>("RangeDivider"),
                                IsDigital = channelTable.ValueOrDefault<bool>("IsDigital"),
                            };
                            
                            if (inputType.IsDigital)
                            {
                                inputType.DigitalChannelName = channelTable.ValueOrDefault<string>("DigitalChannelName");
                                inputType.DigitalHighStateName = channelTable.ValueOrDefault<string>("DigitalHighStateName");
                                inputType.DigitalLowStateName = channelTable.ValueOrDefault<string>("DigitalLowStateName");
                                inputType.DigitalDefaultStateIsHigh = channelTable.ValueOrDefault<bool>("DigitalDefaultStateIsHigh");
                                inputType.DigitalThreshold = channelTable.ValueOrDefault<double>("DigitalThreshold");

                            }
                            else
                            {
                                inputType.TelemetryChannelId = channelTable.CastOrDefault<int, double>("TelemetryChannelId");
                                inputType.TelemetryOffset = channelTable.ValueOrDefault<double>("TelemetryOffset");
                                inputType.TelemetryScale = channelTable.ValueOrDefault<double>("TelemetryScale");
                                inputType.TelemetryRequestPeriod = channelTable.CastOrDefault<int, double>("TelemetryRequestPeriod");
                            }

                            if (inputType.RangeDivider > 0)
                            {
                                list.Add(inputType);
                            }
                        }
                    }

                    return list;
                }

                return null;
            }

            /// <summary>
            /// Writes one input channel with the same digital or telemetry split that
            /// DeserializeIOExpanderInput reads.
            /// </summary>
            private static void Serialize(StringWriter writer, IOExpanderInputChannelType channel)
            {
                writer.WriteLine("\t\t{");
                writer.WriteLine("\t\t\tChannelId = {0},", channel.ChannelId);
                writer.WriteLine("\t\t\tRangeDivider = {0},", channel.RangeDivider);
                writer.WriteLine("\t\t\tIsDigital = {0},", channel.IsDigital ? "true" : "false");
                
                if (channel.IsDigital)
                {
                    // An apostrophe in the channel name is rejected. The two state names are
                    // stripped by SanitizeStringField instead.
                    CheckString(channel.DigitalChannelName, "DigitalChannelName");
                    writer.WriteLine("\t\t\tDigitalChannelName = '{0}',", SanitizeStringField(channel.DigitalChannelName));
                    writer.WriteLine("\t\t\tDigitalHighStateName = '{0}',", SanitizeStringField(channel.DigitalHighStateName));
                    writer.WriteLine("\t\t\tDigitalLowStateName = '{0}',", SanitizeStringField(channel.DigitalLowStateName));
                    writer.WriteLine("\t\t\tDigitalDefaultStateIsHigh = {0},", channel.DigitalDefaultStateIsHigh == true ? "true" : "false");
                    writer.WriteLine("\t\t\tDigitalThreshold = {0},", channel.DigitalThreshold);
                }
                else
                {
                    writer.WriteLine("\t\t\tTelemetryChannelId = {0},", channel.TelemetryChannelId);
                    writer.WriteLine("\t\t\tTelemetryOffset = {0},", channel.TelemetryOffset);
                    writer.WriteLine("\t\t\tTelemetryScale = {0},", channel.TelemetryScale);
                    writer.WriteLine("\t\t\tTelemetryRequestPeriod = {0},", channel.TelemetryRequestPeriod);
                }
                writer.WriteLine("\t\t},");
            }

            /// <summary>
            /// Writes one output channel with its data offset, data type and class, looked up
            /// through DbAccess.GetPQParameterOffset, next to the stored parameter and phase.
            /// </summary>
            private static void Serialize(StringWriter writer, IOExpanderOutputChannelType channel)
            {

                var parameter = channel.Parameter;
                int? phase = channel.Phase;
                
                // Phase 4 selects the total variant. The lookup uses the enum member named after
                // the parameter plus "Total" and clears the phase, and Enum.Parse throws if no
                // such member exists. The file still gets the original Parameter and Phase 4.
                if (channel.Phase == 4)
                {
                    parameter = ((PQPhysicalParameters)Enum.Parse(typeof(PQPhysicalParameters), parameter + "Total"));
                    phase = null;
                }

                var bitTuple = DbAccess.GetPQParameterOffset(parameter, phase, MonitorDataStructureType.Stat, null);

                ParameterClass paramClass;

                // Item3 of the lookup sets the class. The three power types share Power, and any
                // other type falls to Other.
                switch (bitTuple.Item3)
                {
                    case MonitorParameterTypes.Volt:
                        paramClass = ParameterClass.Voltage;
                        break;

                    case MonitorParameterTypes.Current:
                        paramClass = ParameterClass.Current;
                        break;

                    case MonitorParameterTypes.RealPower:
                    case MonitorParameterTypes.ApparentPower:
                    case MonitorParameterTypes.ReactivePower:
                        paramClass = ParameterClass.Power;
                        break;

                    default:
                        paramClass = ParameterClass.Other;
                        break;
                }

                writer.WriteLine("\t\t{");
                writer.WriteLine("\t\t\tChannelId = {0},", channel.ChannelId);
                writer.WriteLine("\t\t\tPQPhysicalParameter = {0},", (int)channel.Parameter);
                // A null phase is written as -1, which DeserializeIOExpanderOutput turns back into
                // null.
                writer.WriteLine("\t\t\tPhase = {0},", channel.Phase ?? -1);
                writer.WriteLine("\t\t\tParameterOffset = {0},", bitTuple.Item1);
                writer.WriteLine("\t\t\tParameterDataType = {0},", (int)bitTuple.Item2);
                writer.WriteLine("\t\t\tParameterClass = {0},", (int)paramClass);
                writer.WriteLine("\t\t\tMin = {0},", channel.Min);
                writer.WriteLine("\t\t\tMax = {0},", channel.Max);
                writer.WriteLine("\t\t},");
            }

            /// <summary>
            /// Writes one linearization table when it is set. When present, MagPoly must have at
            /// least five entries and AnglePoly at least four; only those leading entries are
            /// written.
            /// </summary>
            private static void Serialize(StringWriter writer, string prefix, string postFix, HarmonicLinearization l)
            {
                if (l != null)
                {
                    writer.WriteLine("\t{0}Linearization{1} = {{", prefix, postFix);
                    writer.WriteLine("\t\tTransducerType = {0},", l.TransducerTypeId);
                    
                    if (l.MagPoly != null)
                    {
                        writer.WriteLine("\t\tPolyMag = {{ {0}, {1}, {2}, {3}, {4} }},", l.MagPoly[0], l.MagPoly[1], l.MagPoly[2], l.MagPoly[3], l.MagPoly[4]);
                    }

                    if (l.AnglePoly != null)
                    {
                        writer.WriteLine("\t\tPolyAng = {{ {0}, {1}, {2}, {3} }},", l.AnglePoly[0], l.AnglePoly[1], l.AnglePoly[2], l.AnglePoly[3]);
                    }

                    writer.WriteLine("\t\tCurrentWaveOffsetMicroSecs = {0},", l.CurrentWaveOffsetMicroSecs);
                    writer.WriteLine("\t},");
                }
            }

            /// <summary>
            /// Reads a linearization table by its full key. Both polynomials are optional, and the
            /// result is null when the table is absent.
            /// </summary>
            private static HarmonicLinearization DeserializeLinearization(Table meterConfig, string linearizationName)
            {
                var linearization = meterConfig.Get(linearizationName).Table;
                if (linearization != null)
                {
                    return new HarmonicLinearization
                    {
                        MagPoly = linearization.ReadArray<float, double>("PolyMag", isOptional:true),
                        AnglePoly = linearization.ReadArray<float, double>("PolyAng", isOptional: true),
                        TransducerTypeId = linearization.CastOrDefault<int, double>("TransducerType"),
                        CurrentWaveOffsetMicroSecs = linearization.CastOrDefault<int, double>("CurrentWaveOffsetMicroSecs")
                    };
                }

                return null;
            }

            /// <summary>
            /// Uses stored floats when a DeclaredVoltageFloats table exists. Otherwise it computes
            /// them from the DeclaredVoltage ints and VtRatios, the same way Serialize does.
            /// </summary>
            private static void SetDeclaredVoltageFloats(MeterConfig config, Table meterConfig)
            {
                var declaredVoltageFloats = meterConfig.Get("DeclaredVoltageFloats").Table;
                if (declaredVoltageFloats != null)
                {
                    config.DeclaredVoltageFloats = meterConfig.ReadArray<float, double>("DeclaredVoltageFloats", isOptional: false);
                }
                else
                {
                    // Compute the floats from the legacy Declared ints.
                    var scaleFactors = new ScaleFactors(config.VtRatios, null, null);

                    config.DeclaredVoltageFloats = new float[4];
                    for (var i = 0; i < 4; ++i)
                    {
                        config.DeclaredVoltageFloats[i] = scaleFactors.DigitalToVoltage<float>(config.DeclaredVoltage[i], i);
                    }
                }
            }

            /// <summary>
            /// The transfer function is optional. InitialValue defaults to 0, and SettleTime is
            /// truncated to an int, so 2.9 becomes 2.
            /// </summary>
            private static TransferFunctionConfig DeserializeTransferFunction(Table monitor)
            {
                var transfer = monitor.Get("TransferFunction").Table;
                if (transfer != null)
                {
                    return new TransferFunctionConfig
                    {
                        TransferFunctionName = transfer.ValueOrDefault<string>("Type"),
                        Arguments = transfer.ReadArray<double, double>("Arguments", isOptional: true),
                        InitialValue = transfer.ValueOrDefault<double?>("InitialValue") ?? 0,
                        SettleTime = (int)(transfer.ValueOrDefault<double?>("SettleTime") ?? 0)
                    };
                }
                return null;
            }

            /// <summary>
            /// Reads one monitor table. A missing ID reads as 0 and throws with the monitor name,
            /// and DataType is required and parsed ignoring case. A MonitorType stored in the table
            /// overrides the group default passed in.
            /// </summary>
            private static MonitorConfig DeserializeMonitor(Table monitor, MonitorTypes monitorType)
            {
                var config = new MonitorConfig
                {
                    ID = monitor.CastOrDefault<int, double>("ID"),
                    Name = monitor.ValueOrDefault<string>("Name"),
                    ParameterOffset = monitor.CastOrDefault<int?, double>("ParameterOffset"),
                    ParameterDataType = (MonitorDataTypes)Enum.Parse(typeof(MonitorDataTypes), monitor.Get("DataType").String, true),
                    LowerLimit = monitor.CastOrDefault<float?, double>("LowerLimit"),
                    UpperLimit = monitor.CastOrDefault<float?, double>("UpperLimit"),
                    LowerLimitAlarm = monitor.CastOrDefault<float?, double>("LowerLimitAlarm"),
                    UpperLimitAlarm = monitor.CastOrDefault<float?, double>("UpperLimitAlarm"),
                    LowerLimitHisteresis = monitor.CastOrDefault<float?, double>("LowerLimitHisteresis"),
                    UpperLimitHisteresis = monitor.CastOrDefault<float?, double>("UpperLimitHisteresis"),                    
                    MinimumDuration = monitor.CastOrDefault<long?, double>("MinimumDuration"),
                    NextTriggerHoldOff = monitor.CastOrDefault<int?, double>("NextTriggerHoldOff"),
                    NumStartPreCycleStore = monitor.CastOrDefault<int?, double>("NumStartPreCycleStore"),
                    NumStartPostCycleStore = monitor.CastOrDefault<int?, double>("NumStartPostCycleStore"),
                    NumStopPreCycleStore = monitor.CastOrDefault<int?, double>("NumStopPreCycleStore"),
                    NumStopPostCycleStore = monitor.CastOrDefault<int?, double>("NumStopPostCycleStore"),
                    ToggleRelay = monitor.CastOrDefault<int?, double>("ToggleRelay"),
                    RelayOffState = monitor.ValueOrDefault<bool?>("RelayOffState"),
                    DisableAutoRelayReset = monitor.ValueOrDefault<bool?>("DisableAutoRelayReset"),
                    TrendPeriod = monitor.CastOrDefault<int?, double>("TrendPeriod"),
                    StoreWaves = monitor.ValueOrDefault<bool>("StoreWaves"),
                    StoreCycles = monitor.ValueOrDefault<bool>("StoreCycles"),
                    StoreRms = monitor.ValueOrDefault<bool>("StoreRms"),
                    StoreHarmonics = monitor.ValueOrDefault<bool>("StoreHarmonics"),
                    XTrigger = monitor.ValueOrDefault<bool>("XTrigger"),
                    IECConformance = monitor.CastOrDefault<int?, double>("IECConformance"),
                    IsMovingThreshold = monitor.ValueOrDefault<bool?>("MovingThresholds") ?? false,
                    ContinueThresholdUpdateOnExceedence = monitor.ValueOrDefault<bool?>("ContinueThresholdUpdateOnExceedence") ?? false,
                    IsFractionalThresholds = monitor.ValueOrDefault<bool?>("IsFractionalThresholds") ?? false,
                    MainsSignallingFrequency = monitor.CastOrDefault<int?, double>("MainsSignallingFrequency"),
                    TransferFunction = DeserializeTransferFunction(monitor),
                    MonitorDigitalOutputs = monitor.ValueOrDefault<bool?>("MonitorDigitalOutputs"),
                    IsFourthChannel = monitor.ValueOrDefault<bool?>("IsFourthChannel"),
                    Channel = monitor.ValueOrDefault<int?>("Channel"),
                    ParameterToMonitor = monitor.ValueOrDefault<string>("ParameterToMonitor")
                };

                // Limits are set only when present; otherwise they keep MonitorConfig's default.
                var limits = monitor.ReadArray<float, double>("Limits", isOptional:true);
                if (limits != null)
                {
                    config.Limits = limits.ToList();
                }

                if (config.ID == 0)
                {
                    throw new ArgumentNullException("Monitor configuration for " + config.Name);
                }
                // An integer MonitorType in the file wins over the group default. WriteConfig
                // always writes MonitorType, so files produced here always keep it.
                config.MonitorType = (MonitorTypes?)monitor.ValueOrDefault<int?>("MonitorType") ?? monitorType;

                if (config.ID == ThreePhaseVoltageInterruptionMonitorID)
                {
                    config.IsThreePhaseInterruptionMonitor = true;
                }
                return config;
            }

            /// <summary>
            /// Reads one named group of monitors. The Monitors table itself is required and missing
            /// it throws, but a group that is missing or empty gives null. Each entry is read with
            /// the group's default monitor type.
            /// </summary>
            private static MonitorConfig[] DeserializeMonitorConfigArray(Table meterConfig, string monitorName, MonitorTypes monitorType)
            {
                var monitors = meterConfig.Get("Monitors").Table ?? throw new Exception("Field 'Monitors' is not a table or nil");

                var monitorBunch = monitors.Get(monitorName).Table;
                if (monitorBunch != null)
                {
                    var list = new List<MonitorConfig>();
                    foreach (var cycleMonitor in monitorBunch.Values)
                    {
                        list.Add(DeserializeMonitor(cycleMonitor.Table, monitorType));
                    }

                    if (list.Count > 0)
                    {
                        return list.ToArray();
                    }
                }
                return null;
            }

            /// <summary>
            /// Writes name = {a, b, c}, on one line. A null or empty sequence writes nothing, so
            /// reading sees the key as absent. For example, VtRatios {100, 1.5} becomes "\tVtRatios
            /// = {100, 1.5},". With toLower set, True becomes true; pre-quoted strings are passed
            /// with toLower false so their case is kept.
            /// </summary>
            private static void WriteArray<T>(StringWriter writer, string fieldName, IEnumerable<T> values, bool toLower = true)
            {
                if (values != null)
                {
                    // The count is taken first so the separator can be left off after the last
                    // value.
                    var count = values.Count();
                    if (count == 0)
                    {
                        return;
                    }

                    writer.Write(fieldName);
                    writer.Write(" = {");

                    // A one-based index: when i equals count the value is the last, and no comma
                    // follows it.
                    var i = 1;
                    foreach (var value in values)
                    {
                        // With toLower set, booleans print as Lua's true and false. Numbers use
                        // the invariant culture here.
                        var text = Convert.ToString(value, CultureInfo.InvariantCulture);
                        writer.Write(toLower ? text.ToLower() : text);
                        if (i < count)
                        {
                            writer.Write(", ");
                        }

                        ++i;
                    }

                    writer.WriteLine("},");
                }
            }

            /// <summary>
            /// Returns the text form, or null when there are no filters. DeserializeFromText stores
            /// this as TrendFilterString.
            /// </summary>
            public static string SerializeTrendFilters(TrendFilter[] trendFilter)
            {
                if (trendFilter != null && trendFilter.Length > 0)
                {
                    using (var writer = new StringWriter())
                    {
                        SerializeTrendFilters(writer, trendFilter);
                        return writer.ToString();
                    }
                }
                return null;
            }

            /// <summary>
            /// Writes "\tTrendFilters = {" through "\t}" with no trailing comma. The same text can
            /// then run alone as a Lua assignment in DeserializeTrendFilters(string), or sit inside
            /// the MeterConfig table once Serialize adds the comma.
            /// </summary>
            public static void SerializeTrendFilters(StringWriter writer, TrendFilter[] trendFilter)
            {
                if (trendFilter != null && trendFilter.Length > 0)
                {
                    writer.WriteLine("\tTrendFilters = {");

                    foreach (var filter in trendFilter)
                    {
                        Serialize(writer, filter);
                    }
                    writer.Write("\t}");
                }
            }

            /// <summary>
            /// Each included field is quoted, escaped and followed by ", ", including the last one,
            /// which Lua accepts. IncludedFields must not be null.
            /// </summary>
            private static void Serialize(StringWriter writer, TrendFilter filter)
            {
                writer.WriteLine("\t\t{");
                writer.WriteLine("\t\t\tTrendPeriod = {0},", filter.TrendPeriod);

                writer.Write("\t\t\tIncludedFields = { ");
                for (var i = 0; i < filter.IncludedFields.Length; i++)
                {
                    writer.Write("'{0}', ", EscapeLuaString(filter.IncludedFields[i]));
                }
                writer.WriteLine("},");
                writer.WriteLine("\t\t},");
            }

            /// <summary>
            /// Writes a named monitor group and skips entries with a negative ID. The group header
            /// is written even when every entry is skipped, and reading such an empty group gives
            /// null.
            /// </summary>
            private static void Serialize(StringWriter writer, MonitorConfig[] configs, string monitorPath, int supplyFrequency = 0)
            {
                if (configs == null) return;
                writer.WriteLine("\t\t{0} = {{", monitorPath);

                foreach (var value in configs)
                {
                    if (value.ID < 0) continue;

                    writer.WriteLine("\t\t\t{");
                    WriteConfig(writer, value, supplyFrequency);
                    writer.WriteLine("\t\t\t},");
                }
                writer.WriteLine("\t\t},");
            }

            /// <summary>
            /// A null monitor or one with a negative ID writes nothing at all, not even the key.
            /// </summary>
            private static void Serialize(StringWriter writer, MonitorConfig config, string monitorPath, double supplyFrequency = 0)
            {
                if (config == null || config.ID < 0) return;
                writer.WriteLine("\t\t{0} = {{", monitorPath);

                WriteConfig(writer, config, supplyFrequency);

                writer.WriteLine("\t\t},");
            }

            /// <summary>
            /// Writes the body of one monitor. Optional fields are left out when null, while the
            /// three threshold flags and XTrigger are always written.
            /// </summary>
            private static void WriteConfig(StringWriter writer, MonitorConfig value, double supplyFrequency)
            {
                if (value.ID < 0) return;

                writer.WriteLine("\t\t\t\t ID = {0},", value.ID);
                writer.WriteLine("\t\t\t\t Name = '{0}',", EscapeLuaString(value.Name));
                writer.WriteLine("\t\t\t\t DataType = '{0}',", value.ParameterDataType);
                writer.WriteLine("\t\t\t\t MonitorType = {0},", (int)value.MonitorType);

                // ParameterUnit is derived from ParameterType for the Lua side. DeserializeMonitor
                // does not read it back.
                switch (value.ParameterType)
                {
                    case MonitorParameterTypes.Volt:
                        writer.WriteLine("\t\t\t\t ParameterUnit = 'Voltage',");
                        break;
                    case MonitorParameterTypes.Current:
                        writer.WriteLine("\t\t\t\t ParameterUnit = 'Current',");
                        break;
                    case MonitorParameterTypes.RealPower:
                    case MonitorParameterTypes.ApparentPower:
                    case MonitorParameterTypes.ReactivePower:
                        writer.WriteLine("\t\t\t\t ParameterUnit = 'Power',");
                        break;
                    default:
                        writer.WriteLine("\t\t\t\t ParameterUnit = 'Other',");
                        break;
                }

                if (value.ParameterOffset != null)
                {
                    writer.WriteLine("\t\t\t\t ParameterOffset = {0},", value.ParameterOffset);
                }
                if (value.UpperLimit.HasValue)
                {
                    writer.WriteLine("\t\t\t\t UpperLimit = {0},", value.UpperLimit);
                }
                if (value.UpperLimitAlarm.HasValue)
                {
                    writer.WriteLine("\t\t\t\t UpperLimitAlarm = {0},", value.UpperLimitAlarm);
                }
                if (value.UpperLimitHisteresis.HasValue)
                {
                    writer.WriteLine("\t\t\t\t UpperLimitHisteresis = {0},", value.UpperLimitHisteresis);
                }
                if (value.LowerLimit.HasValue)
                {
                    writer.WriteLine("\t\t\t\t LowerLimit = {0},", value.LowerLimit);
                }
                if (value.LowerLimitAlarm.HasValue)
                {
                    writer.WriteLine("\t\t\t\t LowerLimitAlarm = {0},", value.LowerLimitAlarm);
                }
                if (value.LowerLimitHisteresis.HasValue)
                {
                    writer.WriteLine("\t\t\t\t LowerLimitHisteresis = {0},", value.LowerLimitHisteresis);
                }

                writer.WriteLine("\t\t\t\t MovingThresholds = {0},", value.IsMovingThreshold.ToString().ToLower());
                writer.WriteLine("\t\t\t\t ContinueThresholdUpdateOnExceedence = {0},", value.ContinueThresholdUpdateOnExceedence.ToString().ToLower());
                writer.WriteLine("\t\t\t\t IsFractionalThresholds = {0},", value.IsFractionalThresholds.ToString().ToLower());

                if (value.MinimumDuration != null)
                {
                    writer.WriteLine("\t\t\t\t MinimumDuration = {0},", value.MinimumDuration);
                }
                if (value.NextTriggerHoldOff != null)
                {
                    writer.WriteLine("\t\t\t\t NextTriggerHoldOff = {0},", value.NextTriggerHoldOff);
                }
                if (value.NumStartPreCycleStore != null)
                {
                    writer.WriteLine("\t\t\t\t NumStartPreCycleStore = {0},", value.NumStartPreCycleStore);
                }
                if (value.NumStartPostCycleStore != null)
                {
                    writer.WriteLine("\t\t\t\t NumStartPostCycleStore = {0},", value.NumStartPostCycleStore);
                }
                if (value.NumStopPreCycleStore != null)
                {
                    writer.WriteLine("\t\t\t\t NumStopPreCycleStore = {0},", value.NumStopPreCycleStore);
                }
                if (value.NumStopPostCycleStore != null)
                {
                    writer.WriteLine("\t\t\t\t NumStopPostCycleStore = {0},", value.NumStopPostCycleStore);
                }
                // Relay state flags are written only with a relay to toggle, and each defaults to
                // false when unset.
                if (value.ToggleRelay != null)
                {
                    writer.WriteLine("\t\t\t\t ToggleRelay = {0},", value.ToggleRelay);
                    writer.WriteLine("\t\t\t\t RelayOffState = {0},", (value.RelayOffState ?? false).ToString().ToLower());
                    writer.WriteLine("\t\t\t\t DisableAutoRelayReset = {0},", (value.DisableAutoRelayReset ?? false).ToString().ToLower());
                }
                // Trend monitors without a period get 600000.
                if (value.TrendPeriod != null)
                {
                    writer.WriteLine("\t\t\t\t TrendPeriod = {0},", value.TrendPeriod);
                }
                else if (value.MonitorType == MonitorTypes.Trend)
                {
                    writer.WriteLine("\t\t\t\t TrendPeriod = 600000,");
                }

                if (value.TransferFunction != null)
                {
                    Serialize(writer, value.TransferFunction);
                }
                
                if (value.StoreWaves != null)
                {
                    writer.WriteLine("\t\t\t\t StoreWaves = {0},", value.StoreWaves.ToString().ToLower());
                }
                if (value.StoreCycles != null){
                    writer.WriteLine("\t\t\t\t StoreCycles = {0},", value.StoreCycles.ToString().ToLower());
                }
                if (value.StoreRms != null)
                {
                    writer.WriteLine("\t\t\t\t StoreRms = {0},", value.StoreRms.ToString().ToLower());
                }
                if (value.StoreHarmonics != null)
                {
                    writer.WriteLine("\t\t\t\t StoreHarmonics = {0},", value.StoreHarmonics.ToString().ToLower());
                }
                
                writer.WriteLine("\t\t\t\t XTrigger = {0},", value.XTrigger.ToString().ToLower());
                
                if (value.IECConformance != null)
                {
                    writer.WriteLine("\t\t\t\t IECConformance = {0},", value.IECConformance);
                }
                if (value.ID == ThreePhaseVoltageInterruptionMonitorID)
                {
                    writer.WriteLine("\t\t\t\t IsThreePhaseInterruptionMonitor = true,");
                }
                // SignallingHarmonic is the rounded ratio of the signalling frequency to the
                // supply frequency: 250 over 50 gives 5, and 175 over 50 is 3.5, which rounds to
                // 4.
                if (value.MainsSignallingFrequency != null)
                {
                    writer.WriteLine("\t\t\t\t MainsSignallingFrequency = {0},", value.MainsSignallingFrequency.Value);
                    writer.WriteLine("\t\t\t\t SignallingHarmonic = {0},", (int)Math.Round(value.MainsSignallingFrequency.Value / supplyFrequency));
                }

                // Written only when true; when absent it reads back as null.
                if (value.MonitorDigitalOutputs.HasValue && value.MonitorDigitalOutputs.Value)
                {
                    writer.WriteLine("\t\t\t\t MonitorDigitalOutputs = true,");
                }

                if (value.Limits != null)
                {
                    WriteArray(writer, "Limits", value.Limits, true);
                }

                // The explicit Channel is used first, then DeriveChannel. A channel value of 3
                // also writes IsFourthChannel, as does an explicit flag.
                var result = value.Channel ?? value.DeriveChannel();

                if (result != null)
                {
                    writer.WriteLine("\t\t\t\t Channel = {0},", result);
                }

                if ((value.IsFourthChannel.HasValue && value.IsFourthChannel.Value) 
                    || result == 3)
                {
                    writer.WriteLine("\t\t\t\t IsFourthChannel = true,");
                }

                if (value.ParameterToMonitor != null)
                {
                    writer.WriteLine($"\t\t\t\t ParameterToMonitor = '{EscapeLuaString(value.ParameterToMonitor)}',");
                }
            }

            /// <summary>
            /// Writes the transfer function table. Arguments are joined with the Concat extension
            /// and a "," separator, and the braces are left empty when there are no arguments.
            /// </summary>
            private static void Serialize(StringWriter writer, TransferFunctionConfig value)
            {
                writer.WriteLine("\t\t\t\t TransferFunction = {");
                writer.WriteLine("\t\t\t\t\tType = '{0}',", EscapeLuaString(value.TransferFunctionName));
                writer.WriteLine("\t\t\t\t\tInitialValue = {0},", value.InitialValue);
                writer.WriteLine("\t\t\t\t\tSettleTime = {0},", value.SettleTime);
                writer.WriteLine("\t\t\t\t\tArguments = {{ {0} }}, ", value.Arguments != null ? value.Arguments.Concat(",") : string.Empty);
                writer.WriteLine("\t\t\t\t },");
            }

            /// <summary>
            /// Parses text made by SerializeTrendFilters by running it as Lua and reading the
            /// TrendFilters global. Null text, or text that leaves no TrendFilters table, gives
            /// null.
            /// </summary>
            public static TrendFilter[] DeserializeTrendFilters(string trendFilterString)
            {
                if (trendFilterString == null) return null;
                var script = new Script();
                script.DoString(trendFilterString);

                var tempTable = script.Globals["TrendFilters"] as Table;
                if (tempTable == null)
                {
                    return null;
                }

                return DeserializeTrendFilters(tempTable);
            }
        }

        /// <summary>
        /// Reads and writes the single packetizer config file at Constants.PacketizerConfigPath.
        /// </summary>
        public static class PacketizerConfigSerializer
        {
            /// <summary>
            /// Writes every flag lowercased for Lua and replaces the whole file in one call.
            /// </summary>
            public static void Serialize(PacketizerConfig config)
            {
                var writer = new StringWriter();

                writer.WriteLine("PacketizerConfig = {");
                writer.WriteLine("\tUseIecAggregationMethod = {0},", config.UseIecAggregationMethod.ToString().ToLower());
                writer.WriteLine("\tDisableBillingAutoLatch = {0},", config.DisableBillingAutoLatch.ToString().ToLower());
                writer.WriteLine("\tEnableInterpreter = {0},", config.EnableInterpreter.ToString().ToLower());
                writer.WriteLine("\tDisableConfigRelayToggling = {0},", config.DisableConfigRelayToggling.ToString().ToLower());
                writer.WriteLine("\tHandleCycleEventsEarly = {0},", config.HandleCycleEventsEarly.ToString().ToLower());
                writer.WriteLine("\tEnableInterpreterCycleHandling = {0},", config.EnableInterpreterCycleHandling.ToString().ToLower());
                writer.WriteLine("\tEnableInterpreterControl = {0},", config.EnableInterpreterControl.ToString().ToLower());
                writer.WriteLine("\tFixedSynchroPhasorWindow = {0},", config.FixedSynchroPhasorWindow.ToString().ToLower());
                writer.WriteLine("\tStartOn3SBoundary = {0},", config.StartOn3SBoundary.ToString().ToLower());
                writer.WriteLine("\tRelaySemiLatchMode = {0},", config.RelaySemiLatchMode.ToString().ToLower());
                writer.WriteLine("\tRequireInterpreterLoadedBeforeStartup = {0},", config.RequireInterpreterLoadedBeforeStartup.ToString().ToLower());
                // A PmuTimeBase of 0 is written as 1000000, the same value Deserialize uses when
                // the key is missing.
                writer.WriteLine("\tPmuTimeBase = {0},", config.PmuTimeBase == 0 ? 1000000 : config.PmuTimeBase);

                if (config.SampledValuesInterface != null)
                {
                    writer.WriteLine("\tSampledValuesInterface = '{0}',", EscapeLuaString(config.SampledValuesInterface));
                }

                // The control period is written only when interpreter control is on.
                if (config.EnableInterpreterControl)
                {
                    writer.WriteLine("\tInterpreterControlPeriod = {0},", config.InterpreterControlPeriod);
                }

                // Each harmonic correction list is written only when set and joined with the
                // Concat extension.
                if (config.VoltageHarmCorrection != null)
                {
                    writer.WriteLine("\tVoltageHarmCorrection = {{ {0} }} ,", config.VoltageHarmCorrection.Concat(","));
                }
                if (config.CurrentSensorHarmCorrection != null)
                {
                    writer.WriteLine("\tCurrentSensorHarmCorrection = {{ {0} }} ,", config.CurrentSensorHarmCorrection.Concat(","));
                }


                writer.WriteLine("}");

                File.WriteAllText(Constants.PacketizerConfigPath, writer.ToString());
            }

            /// <summary>
            /// The file must exist, because File.ReadAllText throws otherwise. When the script
            /// defines no PacketizerConfig table, a default PacketizerConfig is returned.
            /// </summary>
            public static PacketizerConfig Deserialize()
            {
                var text = File.ReadAllText(Constants.PacketizerConfigPath);

                var script = new Script();
                script.DoString(text);

                var packetizerConfig = script.Globals["PacketizerConfig"] as Table;
                if (packetizerConfig == null)
                {
                    return new PacketizerConfig();
                }

                var config = new PacketizerConfig
                {
                    UseIecAggregationMethod = packetizerConfig.ValueOrDefault<bool>("UseIecAggregationMethod"),
                    DisableBillingAutoLatch = packetizerConfig.ValueOrDefault<bool>("DisableBillingAutoLatch"),
                    EnableInterpreter = packetizerConfig.ValueOrDefault<bool>("EnableInterpreter"),
                    DisableConfigRelayToggling = packetizerConfig.ValueOrDefault<bool>("DisableConfigRelayToggling"),
                    VoltageHarmCorrection = packetizerConfig.ReadArray<float, double>("VoltageHarmCorrection", isOptional: true),
                    CurrentSensorHarmCorrection = packetizerConfig.ReadArray<float, double>("CurrentSensorHarmCorrection", isOptional: true),
                    HandleCycleEventsEarly = packetizerConfig.ValueOrDefault<bool>("HandleCycleEventsEarly"),
                    EnableInterpreterCycleHandling = packetizerConfig.ValueOrDefault<bool>("EnableInterpreterCycleHandling"),
                    EnableInterpreterControl = packetizerConfig.ValueOrDefault<bool>("EnableInterpreterControl"),
                    SampledValuesInterface = packetizerConfig.ValueOrDefault<string>("SampledValuesInterface"),
                    InterpreterControlPeriod = packetizerConfig.ValueOrDefault<int>("InterpreterControlPeriod"),
                    FixedSynchroPhasorWindow = packetizerConfig.ValueOrDefault<bool>("FixedSynchroPhasorWindow"),
                    StartOn3SBoundary = packetizerConfig.ValueOrDefault<bool>("StartOn3SBoundary"),
                    RelaySemiLatchMode = packetizerConfig.ValueOrDefault<bool>("RelaySemiLatchMode"),
                    RequireInterpreterLoadedBeforeStartup = packetizerConfig.ValueOrDefault<bool>("RequireInterpreterLoadedBeforeStartup"),

                };

                // A missing PmuTimeBase reads as 1000000, which matches what Serialize writes for
                // 0.
                config.PmuTimeBase = packetizerConfig.ValueOrDefault<int?>("PmuTimeBase") ?? 1000000;

                return config;
            }
        }
    }
}
