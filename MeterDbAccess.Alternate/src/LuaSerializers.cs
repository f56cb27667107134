/*
 * Converts meter, timer and packetizer settings between in-memory configuration objects and Lua
 * table text. Reading runs the text as a MoonSharp script and takes a named global table
 * (MeterConfig, TrendFilters or PacketizerConfig). Fields are then pulled out through table helper
 * extensions, and many are gated on InstrumentAbilities flags, so features the instrument lacks
 * come back false or null. Writing emits the same field names through StringWriter with the same
 * ability gates, and quoted strings pass through EscapeLuaString. Some values are transformed in
 * both directions: TimeSyncEventRelay is shifted by one, zero declared voltages are filled from
 * channel 0, and whichever rated-current form is missing is derived through scale factors.
 * MeterConfigSerializer.Serialize also writes derived values back into the MeterConfig it is
 * given.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Numerics;
using System.Text;
using MoonSharp.Interpreter;
using Osprey.Common;
using Constants = Osprey.Common.Constants;
using Osprey.Common.DataContracts;
using Osprey.Common.DataContracts.Extensions;

namespace MeterDbAccess
{
    /// <summary>
    /// Static container for the nested serializers, which share the private escape helper and the
    /// logger below.
    /// </summary>
    public static class LuaSerializers
    {
        /// <summary>
        /// Shared logger, used for the retry warning in DeserializeFromText and for undecodable
        /// extras in Serialize.
        /// </summary>
        private static IOspreyLogger<OspreyCommonLogs> _logger = OspreyLogManager.GetLogger<OspreyCommonLogs>( true );

        /// <summary>
        /// Makes text fit inside a Lua quoted string of either quote style. Null returns null, and
        /// each input character is handled exactly once, so an escape already emitted is never
        /// escaped again. Example: a'b followed by a newline becomes a\'b\n. Other control
        /// characters and DEL become three-digit decimal escapes, so tab (9) becomes \009. The
        /// padding matters because Lua reads up to three decimal digits: a tab followed by the
        /// digit 1 gives \0091, which Lua splits into tab then '1'. Without the padding it would
        /// read as the single code 91. Characters at 0x80 and above are copied unchanged.
        /// </summary>
        private static string EscapeLuaString( string str )
        {
            if ( str == null ) return null;
            // The input length is a lower bound on the output length, because escapes only ever
            // lengthen the text.
            var sb = new StringBuilder( str.Length );
            foreach ( var c in str )
            {
                switch ( c )
                {
                    // Backslash has to be doubled, or Lua would treat it as the start of an escape
                    // and swallow the next character.
                    case '\\': sb.Append( "\\\\" ); break;
                    case '\'': sb.Append( "\\'" ); break;
                    case '"': sb.Append( "\\\"" ); break;
                    case '\n': sb.Append( "\\n" ); break;
                    case '\r': sb.Append( "\\r" ); break;
                    default:
                        // Catches the control characters not handled above, such as NUL, tab and
                        // form feed, plus DEL at 0x7F.
                        if ( c < 0x20 || c == 0x7F )
                            sb.Append( '\\' ).Append( ( (int) c ).ToString( "D3", CultureInfo.InvariantCulture ) );
                        else
                            sb.Append( c );
                        break;
                }
            }
            return sb.ToString();
        }


        /// <summary>
        /// Maps a meter index to a fixed file name and delegates parsing and formatting to
        /// MeterConfigSerializer, adding only file placement, storage and removal.
        /// </summary>
        public class InstrumentConfigSerializer
        {
            /// <summary>
            /// Only indexes A and B have file names: A gives Meter0Config.lua and B gives
            /// Meter1Config.lua. Any other value throws a plain Exception, which also stops every
            /// method below that builds a path.
            /// </summary>
            public static string GetConfigFilename( MeterIndex index )
            {
                switch ( index )
                {
                    case MeterIndex.A: return "Meter0Config.lua";
                    case MeterIndex.B: return "Meter1Config.lua";
                    default:
                        throw new Exception( "Cannot handle meter index: " + index );
                }
            }

            /// <summary>
            /// Full path of the meter's file under the packetizer configuration directory, as read
            /// by Deserialize.
            /// </summary>
            public static string GetConfigPath( MeterIndex index ) { return Path.Combine( Constants.Packetizer.ConfigPath, GetConfigFilename( index ) ); }

            /// <summary>
            /// Returns null when the file does not exist; parse failures propagate from
            /// DeserializeFromText after its retry.
            /// </summary>
            public static MeterConfig Deserialize( MeterIndex index, InstrumentAbilities abilities ) { return MeterConfigSerializer.DeserializeFromFile( GetConfigPath( index ), abilities ); }
            /// <summary>
            /// The parameter order differs from the callee: here abilities comes before
            /// frontendParameters, and MeterConfigSerializer.Serialize expects the reverse.
            /// </summary>
            public static string Serialize( MeterConfig value, InstrumentAbilities abilities, FrontendParameters frontendParameters = null ) { return MeterConfigSerializer.Serialize( value, frontendParameters, abilities ); }

            /// <summary>
            /// Writes already-serialized text, for example the result of Serialize, into a folder
            /// that must already exist. A missing folder raises DirectoryNotFoundException instead
            /// of being created, and an existing file is overwritten.
            /// </summary>
            public static void StoreMeterConfig( string meterConfigString, string folder, MeterIndex meterIndex )
            {
                if (!Directory.Exists( folder )) throw new DirectoryNotFoundException( folder );
                File.WriteAllText( Path.Combine( folder,GetConfigFilename(meterIndex) ), meterConfigString );
            }

            /// <summary>
            /// Counterpart of StoreMeterConfig for the same folder and index; a missing file yields
            /// null, not an exception.
            /// </summary>
            public static MeterConfig LoadMeterConfig( string folder, MeterIndex meterIndex, InstrumentAbilities abilities ) { return MeterConfigSerializer.DeserializeFromFile( Path.Combine( folder, GetConfigFilename( meterIndex ) ), abilities ); }

            
            /// <summary>
            /// Deletes the meter's file from the folder if it is there. A file that is already
            /// absent is not an error.
            /// </summary>
            public static void RemoveMeterConfig( string folder, MeterIndex meterIndex )
            {
                var fileName = Path.Combine( folder, GetConfigFilename( meterIndex ) );
                if ( File.Exists( fileName ) )
                    File.Delete( fileName );
            }
        }

        /// <summary>
        /// Writes the timer table for meter 0 or 1 straight into the packetizer configuration
        /// directory. Nothing here reads it back.
        /// </summary>
        public static class TimerConfigSerializer
        {
            /// <summary>
            /// Takes a plain int index instead of MeterIndex; only 0 and 1 are accepted.
            /// </summary>
            public static void Serialize( TimerConfig timerConfig, int meterIndex )
            {
                // An unhandled index throws here, before any text is built or any file is touched.
                var filePath = string.Empty;
                if ( meterIndex == 0 )
                    filePath = "Timer0Config.lua";
                else if ( meterIndex == 1 )
                    filePath = "Timer1Config.lua";
                else
                    throw new Exception( "Unhandled meter index: " + meterIndex );

                // Created without a format provider, so numbers are formatted with the current
                // culture. MeterConfigSerializer.Serialize passes InvariantCulture instead.
                var sw = new StringWriter();
                sw.WriteLine( "Timer = {" );
                // An unset start time is written as 0; a set one goes through
                // DuoData.ConvertTimestamp before formatting.
                sw.WriteLine( "\tStartTime = {0},", timerConfig.StartTimeUtc.HasValue ? DuoData.ConvertTimestamp( timerConfig.StartTimeUtc.Value ) : 0 );
                sw.WriteLine( "\tDuration = {0},", timerConfig.Duration );
                sw.WriteLine( "\tInterval = {0},", timerConfig.Interval );
                sw.WriteLine( "\tRepetitions = {0},", timerConfig.Repetitions );
                // Booleans are spelled out as lowercase Lua literals, because bool.ToString gives
                // "True" and "False", which Lua would read as undefined globals.
                sw.WriteLine( "\tStoreRms = {0},", timerConfig.StoreRms ? "true" : "false" );
                sw.WriteLine( "\tStoreCycles = {0},", timerConfig.StoreCycles ? "true" : "false" );
                sw.WriteLine( "\tStoreWaves = {0},", timerConfig.StoreWaves ? "true" : "false" );
                sw.WriteLine( "\tStoreHyperWaves = {0},", timerConfig.StoreHyperWaves ? "true" : "false" );
                sw.WriteLine( "\tStoreHarmonics = {0},", timerConfig.StoreHarmonics ? "true" : "false" );
                sw.WriteLine( "}" );

                // Replaces the whole timer file for that meter on each call.
                File.WriteAllText( Path.Combine( Constants.Packetizer.ConfigPath, filePath ), sw.ToString() );
            }
        }

        /// <summary>
        /// Two-way conversion between MeterConfig and the MeterConfig Lua table, including
        /// monitors, linearizations, IO expander channels and trend filters.
        /// </summary>
        public static class MeterConfigSerializer
        {
            /// <summary>
            /// A monitor with this ID gets an extra IsThreePhaseInterruptionMonitor = true line in
            /// WriteConfig; nothing else treats the ID specially.
            /// </summary>
            private const int ThreePhaseVoltageInterruptionMonitorID = 58;

            /// <summary>
            /// A missing file gives null instead of an exception; a file that exists is parsed in
            /// full by DeserializeFromText.
            /// </summary>
            public static MeterConfig DeserializeFromFile( string fileName, InstrumentAbilities abilities ) { return File.Exists( fileName ) ? DeserializeFromText( File.ReadAllText( fileName ), abilities ) : null; }


            /// <summary>
            /// Runs the text as a Lua script and maps the global MeterConfig table onto a new
            /// MeterConfig. The object initializer reads the fields first; after that the method
            /// fixes up offsets, fills defaults, derives values and reads the optional singleton
            /// monitors. A null abilities argument falls back to the abilities of the configured
            /// meter type, the same default Serialize uses.
            /// </summary>
            public static MeterConfig DeserializeFromText( string text, InstrumentAbilities abilities = null )
            {
                abilities ??= new InstrumentAbilities( Constants.Meter.MeterType );

                // Any exception in the try body restarts the whole parse. With maxRetries at 2,
                // the first failure decrements it to 1, logs a warning and loops. The second
                // failure decrements it to 0 and rethrows, so there are at most two attempts.
                var maxRetries = 2;
                while ( true )
                {
                    try
                    {
                        // A fresh Script on each attempt, so globals left by a failed attempt do
                        // not carry into the retry.
                        var tableFromLua = new Script();
                        // The text is executed as Lua code, so anything in it runs, not only the
                        // table assignment.
                        tableFromLua.DoString( text );
                        // Text that does not assign a table to MeterConfig returns null straight
                        // away, without a retry.
                        if ( !( tableFromLua.Globals[ "MeterConfig" ] is Table meterConfigTable ) )
                            return null;

                        // Read ahead of the initializer because the values are cast to the
                        // CurrentSensorTypes enum there, with a four-element default array when
                        // the field is absent.
                        var currentSensorTypeArray = meterConfigTable.ReadArray<int, double>( "CurrentSensorTypes", mayBeNull: true );
                        // Kept nullable so a missing DerivedCurrentChannel stays null instead of
                        // mapping to channel 0.
                        var derivedCurrentChannel = meterConfigTable.CastOrDefault<int?, double>( "DerivedCurrentChannel" );

                        // Feature flags are ANDed with ability flags, and nullable ones become
                        // null when the ability is off, so a file claiming a disabled feature
                        // still reads as disabled. Timestamp is read as a string and parsed with
                        // long.Parse, with an absent value giving 0. A missing Topology makes
                        // Enum.Parse throw, which goes through the retry. Absent full-scale values
                        // default to 660, 6.5 and 1.5. SynchroPhasorPeriod is read twice, as int
                        // and as double. DeclaredVoltage is required and rounded to int.
                        // UserDefined monitors fall back to the Cycle type.
                        var r = new MeterConfig
                        {
                            MeterPointName = meterConfigTable.ValueOrDefault<string>( "MeterPointName" ),
                            Description = meterConfigTable.ValueOrDefault<string>( "Description" ),
                            MeterPointID = meterConfigTable.CastOrDefault<int, double>( "MeterPointID" ),
                            Timestamp = long.Parse( meterConfigTable.ValueOrDefault<string>( "Timestamp" ) ?? "0" ),
                            ConfigID = meterConfigTable.CastOrDefault<int, double>( "ConfigID" ),
                            ConfigKey = meterConfigTable.ValueOrDefault<string>( "ConfigKey" ),
                            MaxEventsPerHour = meterConfigTable.CastOrDefault<int, double>( "MaxEventsPerHour" ),
                            SupplyFrequencyDouble = meterConfigTable.ValueOrDefault<double>( "SupplyFrequency" ),
                            FullScaleVoltage13 = meterConfigTable.ValueOrDefault<double?>( "FullScaleVoltage13" ) ?? 660.0,
                            FullScaleVoltage4 = meterConfigTable.ValueOrDefault<double?>( "FullScaleVoltage4" ) ?? 660.0,
                            FullScaleCurrentSensor13 = meterConfigTable.ValueOrDefault<double?>( "FullScaleCurrentSensor13" ) ?? 6.5,
                            FullScaleCurrentSensor4 = meterConfigTable.ValueOrDefault<double?>( "FullScaleCurrentSensor4" ) ?? 6.5,
                            FullScaleCurrentTransducer13 = meterConfigTable.ValueOrDefault<double?>( "FullScaleCurrentTransducer13" ) ?? 1.5,
                            FullScaleCurrentTransducer4 = meterConfigTable.ValueOrDefault<double?>( "FullScaleCurrentTransducer4" ) ?? 1.5,
                            DigitalInThreshold = meterConfigTable.ValueOrDefault<double?>( "DigitalInThreshold" ),
                            VGain13 = meterConfigTable.ValueOrDefault<int>( "VGain13" ),
                            VGain4 = meterConfigTable.ValueOrDefault<int>( "VGain4" ),
                            IGain13 = meterConfigTable.ValueOrDefault<int>( "IGain13" ),
                            IGain4 = meterConfigTable.ValueOrDefault<int>( "IGain4" ),
                            CommissioningMode = meterConfigTable.ValueOrDefault<bool?>( "CommissioningMode" ),
                            IsCurrentMeter = meterConfigTable.ValueOrDefault<bool>( "IsCurrentMeter" ),
                            Topology = (MeterPointTopologyEnum) Enum.Parse( typeof( MeterPointTopologyEnum ), meterConfigTable.ValueOrDefault<string>( "Topology" ) ),
                            Enable10MinTrend = meterConfigTable.ValueOrDefault<bool>( "Enable10MinTrend" ),
                            Enable3SecTrend = abilities.Allow3STrends && meterConfigTable.ValueOrDefault<bool>( "Enable3SecTrend" ),
                            EnableVariableBlockTrend = abilities.AllowVariableTrends && meterConfigTable.ValueOrDefault<bool>( "EnableVariableBlockTrend" ),
                            EnableVariableTimeTrend = abilities.AllowVariableTrends && meterConfigTable.ValueOrDefault<bool>( "EnableVariableTimeTrend" ),
                            Enable10MinHarmonics = meterConfigTable.ValueOrDefault<bool>( "Enable10MinHarmonics" ),
                            EnableFreqBands10M = abilities.AllowHigherHarmonics && meterConfigTable.ValueOrDefault<bool>( "EnableFreqBands10M" ),
                            EnableFreqBands3S = abilities.AllowHigherHarmonics && abilities.Allow3STrends && meterConfigTable.ValueOrDefault<bool>( "EnableFreqBands3S" ),
                            EnableFreqBandsVarBlock = abilities.AllowHigherHarmonics && abilities.AllowVariableTrends && meterConfigTable.ValueOrDefault<bool>( "EnableFreqBandsVarBlock" ),
                            EnableFreqBandsVarTime = abilities.AllowHigherHarmonics && abilities.AllowVariableTrends && meterConfigTable.ValueOrDefault<bool>( "EnableFreqBandsVarTime" ),
                            Enable3SecHarmonics = abilities.Allow3STrends && meterConfigTable.ValueOrDefault<bool>( "Enable3SecHarmonics" ),
                            EnableVariableBlockHarmonics = abilities.AllowVariableTrends && meterConfigTable.ValueOrDefault<bool>( "EnableVariableBlockHarmonics" ),
                            EnableVariableTimeHarmonics = abilities.AllowVariableTrends && meterConfigTable.ValueOrDefault<bool>( "EnableVariableTimeHarmonics" ),
                            EnableBilling = meterConfigTable.ValueOrDefault<bool>( "EnableBilling" ),
                            EnableGridFlicker = abilities.AllowSpecializedTrends && meterConfigTable.ValueOrDefault<bool>( "EnableGridFlicker" ),
                            EnableMinMax = abilities.AllowMinMax && meterConfigTable.ValueOrDefault<bool>( "EnableMinMax" ),
                            MinMaxOnCycleData = abilities.AllowMinMax && meterConfigTable.ValueOrDefault<bool>( "MinMaxOnCycleData" ),
                            ComputeEmmissionHarmonics = abilities.AllowSpecializedTrends && meterConfigTable.ValueOrDefault<bool>( "ComputeEmmissionHarmonics" ),
                            EnableUserDefinedTypes = meterConfigTable.ValueOrDefault<bool>( "EnableUserDefinedTypes" ),
                            UserDefinedTypeIds = meterConfigTable.ReadArray<int, double>( "UserDefinedTypeIds", mayBeNull: true ),
                            SmallSignalVoltageCutoff = meterConfigTable.ValueOrDefault<int?>( "SmallSignalVoltageCutoff" ),
                            OscActivePowerCutoff = meterConfigTable.ValueOrDefault<int?>( "OscActivePowerCutoff" ),
                            OscReactivePowerCutoff = meterConfigTable.ValueOrDefault<int?>( "OscReactivePowerCutoff" ),
                            EnableFrequencyTrend = meterConfigTable.ValueOrDefault<bool>( "EnableFrequencyTrend" ),
                            EnableContinuousWaveRec = abilities.AllowContWaves && meterConfigTable.ValueOrDefault<bool>( "EnableContinuousWaveRec" ),
                            EnableContinuousCycleRec = abilities.AllowContWaves && meterConfigTable.ValueOrDefault<bool>( "EnableContinuousCycleRec" ),
                            ContWaveEnableCurrent = abilities.AllowContWaves && meterConfigTable.ValueOrDefault<bool>( "ContWaveEnableCurrent" ),
                            OscillationPhasorsEnabled = abilities.AllowOscillationPhasors ? meterConfigTable.ValueOrDefault<bool?>( "OscillationPhasorsEnabled" ) : null,
                            OscillationPhasorMinFreq = abilities.AllowOscillationPhasors ? meterConfigTable.ValueOrDefault<double?>( "OscillationPhasorMinFreq" ) : null,
                            OscillationPhasorMaxFreq = abilities.AllowOscillationPhasors ? meterConfigTable.ValueOrDefault<double?>( "OscillationPhasorMaxFreq" ) : null,
                            OscillationPhasorsMagCompensation = abilities.AllowOscillationPhasors ? meterConfigTable.ValueOrDefault<bool?>( "OscillationPhasorsMagCompensation" ) : null,
                            EnableOscillationPhasorTransmission = abilities.AllowOscillationPhasors ? meterConfigTable.ValueOrDefault<bool?>( "EnableOscillationPhasorTransmission" ) : null,
                            DisableOscillationPhasorsHigh = abilities.AllowOscillationPhasors ? meterConfigTable.ValueOrDefault<bool?>( "DisableOscillationPhasorsHigh" ) : null,
                            DisableOscillationPhasorsMid = abilities.AllowOscillationPhasors ? meterConfigTable.ValueOrDefault<bool?>( "DisableOscillationPhasorsMid" ) : null,
                            DisableOscillationPhasorsLow = abilities.AllowOscillationPhasors ? meterConfigTable.ValueOrDefault<bool?>( "DisableOscillationPhasorsLow" ) : null,
                            EnableSynchroPhasors = abilities.AllowSynchroPhasor && meterConfigTable.ValueOrDefault<bool>( "EnableSynchroPhasors" ),
                            SynchroPhasorPeriod = abilities.AllowSynchroPhasor ? meterConfigTable.CastOrDefault<int?, double>( "SynchroPhasorPeriod" ) : null,
                            SynchroPhasorPeriodDouble = abilities.AllowSynchroPhasor ? meterConfigTable.CastOrDefault<double?, double>( "SynchroPhasorPeriod" ) : null,
                            EnableSynchroPhasorTransmission = abilities.AllowSynchroPhasor ? meterConfigTable.ValueOrDefault<bool?>( "EnableSynchroPhasorTransmission" ) : null,
                            PmuFreqFilterThreshold = abilities.AllowSynchroPhasor ? meterConfigTable.CastOrDefault<double?, double>( "PmuFreqFilterThreshold" ) : null,
                            PmuStationID = abilities.AllowSynchroPhasor ? meterConfigTable.CastOrDefault<int?, double>( "PmuStationID" ) : null,
                            PmuStationName = abilities.AllowSynchroPhasor ? meterConfigTable.ValueOrDefault<string>( "PmuStationName" ) : null,
                            PmuName = abilities.AllowSynchroPhasor ? meterConfigTable.ValueOrDefault<string>( "PmuName" ) : null,
                            Base64LuaExtras = abilities.AllowConfigExtras ? meterConfigTable.ValueOrDefault<string>( "Extras" ) : null,

                            ComputeDaily10MStats = meterConfigTable.ValueOrDefault<bool?>( "ComputeDaily10MStats" ),
                            ComputeDaily3SStats = abilities.Allow3STrends ? meterConfigTable.ValueOrDefault<bool?>( "ComputeDaily3SStats" ) : null,
                            ComputeHourly3SStats = abilities.Allow3STrends ? meterConfigTable.ValueOrDefault<bool?>( "ComputeHourly3SStats" ) : null,
                            Compute3SStatsOnly = abilities.Allow3STrends ? meterConfigTable.ValueOrDefault<bool?>( "Compute3SStatsOnly" ) : null,
                            StatsTimezone = meterConfigTable.ValueOrDefault<string>( "StatsTimezone" ),
                            ComputeBesf = abilities.AllowBesf ? meterConfigTable.ValueOrDefault<bool?>( "ComputeBESF" ) : null,
                            ComputeFcas = abilities.AllowFcas ? meterConfigTable.ValueOrDefault<bool?>( "ComputeFCAS" ) : null,

                            VariableTrendBlocksPerPeriod = meterConfigTable.CastOrDefault<int, double>( "VariableTrendBlocksPerPeriod" ),
                            VariableTrendMinutesPerPeriod = meterConfigTable.CastOrDefault<int, double>( "VariableTrendMinutesPerPeriod" ),

                            CyclesPerBlock = meterConfigTable.CastOrDefault<int, double>( "CyclesPerBlock" ),
                            DeclaredVoltage = meterConfigTable.ReadArray<float, double>( "DeclaredVoltage", mayBeNull: false )
                                                              .Select( x => (int) Math.Round( x ) ).ToArray(),
                            RatedCurrentFloats = meterConfigTable.ReadArray<float, double>( "RatedCurrentFloats", mayBeNull: true ),
                            VoltageLevel = meterConfigTable.CastOrDefault<int, double>( "VoltageLevel" ),
                            WaveSubsampleRate = meterConfigTable.CastOrDefault<int, double>( "WaveSubsampleRate" ),
                            CompressWaveforms = meterConfigTable.ValueOrDefault<bool>( "CompressWaveforms" ),
                            IsThreeWireV = meterConfigTable.ValueOrDefault<bool>( "IsThreeWireV" ),
                            DuplicateV0ToV12 = meterConfigTable.ValueOrDefault<bool>( "DuplicateV0ToV12" ),
                            DuplicateV0ToV3 = meterConfigTable.ValueOrDefault<bool>( "DuplicateV0ToV3" ),
                            VtRatios = meterConfigTable.ReadArray<float, double>( "VtRatios", mayBeNull: false ),
                            CtRatios = meterConfigTable.ReadArray<float, double>( "CtRatios", mayBeNull: true ),
                            DerivedCurrentChannel = derivedCurrentChannel.HasValue ? (CurrentChannel?) derivedCurrentChannel.Value : null,
                            CurrentSensorTypes = currentSensorTypeArray?.Select( x => (CurrentSensorTypes) x ).ToArray() ?? new CurrentSensorTypes[ 4 ],
                            InvertCurrentChannel = meterConfigTable.ReadArray<bool, bool>( "InvertCurrentChannel", mayBeNull: true ),
                            VoltageChannelMap = meterConfigTable.ReadArray<int, double>( "VoltageChannelMap", mayBeNull: true ),
                            CurrentChannelMap = meterConfigTable.ReadArray<int, double>( "CurrentChannelMap", mayBeNull: true ),
                            CycleMonitors = DeserializeMonitorConfigArray( meterConfigTable, "Cycle", MonitorTypes.Cycle, abilities ),
                            SynchroPhasorMonitors = DeserializeMonitorConfigArray( meterConfigTable, "SynchroPhasor", MonitorTypes.SynchroPhasor, abilities ),
                            SignalMonitors = abilities.Allow50kHzMonitors ? DeserializeMonitorConfigArray( meterConfigTable, "Signal", MonitorTypes.Signal, abilities ) : null,
                            ThreePhaseMonitors = DeserializeMonitorConfigArray( meterConfigTable, "ThreePhase", MonitorTypes.ThreePhase, abilities ),
                            SpikeMonitors = abilities.Allow50kHzMonitors ? DeserializeMonitorConfigArray( meterConfigTable, "Spike", MonitorTypes.Spike, abilities ) : null,
                            OscillationPhasorMonitors = abilities.AllowOscillationPhasors ? DeserializeMonitorConfigArray( meterConfigTable, "OscillationPhasor", MonitorTypes.OscillationPhasor, abilities ) : null,
                            BlockMonitors = abilities.AllowBlockMonitors ? DeserializeMonitorConfigArray( meterConfigTable, "Block", MonitorTypes.Block, abilities ) : null,
                            BlockHarmMonitors = abilities.AllowBlockMonitors ? DeserializeMonitorConfigArray( meterConfigTable, "BlockHarmonic", MonitorTypes.BlockHarm, abilities ) : null,
                            HyperTransientMonitors = DeserializeMonitorConfigArray( meterConfigTable, "HyperTransient", MonitorTypes.HyperTransient, abilities ),
                            TrendMonitors = abilities.AllowTrendMonitors ? DeserializeMonitorConfigArray( meterConfigTable, "Trend", MonitorTypes.Trend, abilities ) : null,
                            EnableTimeSyncEvents = meterConfigTable.ValueOrDefault<bool>( "EnableTimeSyncEvents" ),
                            TimeSyncEventRelay = meterConfigTable.ValueOrDefault<int?>( "TimeSyncEventRelay" ),
                            TimeSyncEventStrict = meterConfigTable.ValueOrDefault<bool?>( "TimeSyncEventStrict" ),
                            ItalianRegDipClassification = meterConfigTable.ValueOrDefault<bool>( "ItalianRegDipClassification" ),
                            EnableVoltageAnonomaly = meterConfigTable.ValueOrDefault<bool>( "EnableVoltageAnonomaly" ),
                            MainsSignallingFreqs = abilities.AllowSpecializedTrends ? meterConfigTable.ReadArray<int, double>( "MainsSignallingFreqs", mayBeNull: true ) : null,
                            UserDefinedMonitors = DeserializeMonitorConfigArray( meterConfigTable, "UserDefined", MonitorTypes.Cycle, abilities )
                        };

                        // The file stores the relay one lower than the in-memory value, and
                        // Serialize subtracts one again. For example, a file value of 0 becomes 1
                        // here and is written back as 0.
                        if ( r.TimeSyncEventRelay != null )
                            r.TimeSyncEventRelay += 1;

                        // Any zero after element 0 is replaced by element 0. For example, {230, 0,
                        // 0, 400} becomes {230, 230, 230, 400}. Element 0 itself is left alone
                        // even when it is zero.
                        for ( var i = 1; i < r.DeclaredVoltage.Length; i++ )
                            if ( r.DeclaredVoltage[ i ] == 0 )
                                r.DeclaredVoltage[ i ] = r.DeclaredVoltage[ 0 ];

                        // The maximum channel count is read only when continuous wave or cycle
                        // recording is on; otherwise the property keeps whatever MeterConfig
                        // initializes it to.
                        if ( abilities.AllowContWaves )
                        {
                            if ( r.EnableContinuousWaveRec || r.EnableContinuousCycleRec )
                                r.ContWaveMaxChan = meterConfigTable.CastOrDefault<int?, double>( "ContWaveMaxChan" );
                        }

                        // Component counts matter only for continuous waveform recording; when
                        // they are null, Serialize writes 640 in their place.
                        if ( abilities.AllowContWaves && r.EnableContinuousWaveRec )
                        {
                            r.ContWaveNumComponentsV = meterConfigTable.CastOrDefault<int?, double>( "ContWaveNumComponentsV" );
                            r.ContWaveNumComponentsI = meterConfigTable.CastOrDefault<int?, double>( "ContWaveNumComponentsI" );
                        }

                        // Takes the Boolean of each value the IgnorePhase table yields through
                        // Pairs; an absent table leaves IgnorePhase null.
                        r.IgnorePhase = meterConfigTable.Get( "IgnorePhase" ).Table?.Pairs.Select( x => x.Value.Boolean ).ToArray();

                        // Parsed filters are serialized straight back to TrendFilterString, and
                        // Serialize prefers that string. Invalid entries are therefore dropped on
                        // reload, and when none survive the string is null.
                        var trendFiltersTable = meterConfigTable.Get( "TrendFilters" ).Table;
                        r.TrendFilters = DeserializeTrendFilters( trendFiltersTable );
                        r.TrendFilterString = SerializeTrendFilters( r.TrendFilters );

                        // When the file has no SupplyFrequency, the double is copied from the
                        // SupplyFrequency property of the object.
                        if ( r.SupplyFrequencyDouble == 0 )
                            r.SupplyFrequencyDouble = r.SupplyFrequency;

                        // A SupplyFrequency of 17 is replaced by exactly 50/3 (16.666…) rather
                        // than the rounded 17.
                        if ( r.SupplyFrequency == 17 )
                            r.SupplyFrequencyDouble = 50.0 / 3.0;

                        // An array of any length other than four is discarded in full and replaced
                        // by the default. For example, a three-element map becomes {0, 1, 2, 3},
                        // and the inversion flags become four falses.
                        if ( r.InvertCurrentChannel == null || r.InvertCurrentChannel.Length != 4 )
                            r.InvertCurrentChannel = new[] { false, false, false, false };

                        if ( r.VoltageChannelMap == null || r.VoltageChannelMap.Length != 4 )
                            r.VoltageChannelMap = new[] { 0, 1, 2, 3 };

                        if ( r.CurrentChannelMap == null || r.CurrentChannelMap.Length != 4 )
                            r.CurrentChannelMap = new[] { 0, 1, 2, 3 };

                        // Three cases for current meters. When only the legacy integer
                        // RatedCurrent exists, the floats are derived per channel through scale
                        // factors. When neither exists, every float is 1 and the integers are
                        // computed from it. When floats exist, the integers come from the stored
                        // RatedCurrent. Each case indexes channels 0 to 3.
                        if ( r.IsCurrentMeter )
                        {
                            // Legacy configs hold only the digital RatedCurrent: the float ratings are derived from it.
                            var storedRatedCurrent = meterConfigTable.ReadArray<double, double>( "RatedCurrent", mayBeNull: true );
                            if ( r.RatedCurrentFloats == null && storedRatedCurrent != null )
                            {
                                r.RatedCurrent = storedRatedCurrent.Select( x => (int) Math.Round( x ) ).ToArray();
                                // CreateScaleFactors works from the values already set on r, such
                                // as the full-scale values and ratios, so it has to run after the
                                // initializer.
                                var sf = r.CreateScaleFactors();
                                r.RatedCurrentFloats = new[] { sf.DigitalToCurrent<int>( r.RatedCurrent[ 0 ], 0 ), sf.DigitalToCurrent<int>( r.RatedCurrent[ 1 ], 1 ), sf.DigitalToCurrent<int>( r.RatedCurrent[ 2 ], 2 ), sf.DigitalToCurrent<int>( r.RatedCurrent[ 3 ], 3 ) };
                            }
                            else if ( r.RatedCurrentFloats == null )
                            {
                                // Default rating of 1 per channel; the matching digital values are
                                // computed from it just below and rounded to int.
                                r.RatedCurrentFloats = new[] { 1f, 1f, 1f, 1f };
                                var sf = r.CreateScaleFactors();
                                r.RatedCurrent = new[] { (int) Math.Round( sf.CurrentToDigital<int>( 1, 0 ) ), (int) Math.Round( sf.CurrentToDigital<int>( 1, 1 ) ), (int) Math.Round( sf.CurrentToDigital<int>( 1, 2 ) ), (int) Math.Round( sf.CurrentToDigital<int>( 1, 3 ) ) };
                            }
                            else
                                r.RatedCurrent = storedRatedCurrent.Select( x => (int) Math.Round( x ) ).ToArray();
                        }


                        // Linearization tables for channels 1 to 3 and for channel 4; any table
                        // absent from the file leaves its property null.
                        r.CTLinearization = DeserializeLinearization( meterConfigTable, "CTHarmLinearization1To3" );
                        r.CSLinearization = DeserializeLinearization( meterConfigTable, "CSHarmLinearization1To3" );
                        r.VoltageLinearization = DeserializeLinearization( meterConfigTable, "VoltHarmLinearization1To3" );

                        r.CTLinearization4 = DeserializeLinearization( meterConfigTable, "CTHarmLinearization4" );
                        r.CSLinearization4 = DeserializeLinearization( meterConfigTable, "CSHarmLinearization4" );
                        r.VoltageLinearization4 = DeserializeLinearization( meterConfigTable, "VoltHarmLinearization4" );

                        // The singleton monitors are optional subtables of Monitors. Each one is
                        // deserialized only if present, through the same DeserializeMonitor used
                        // for the array groups.
                        var monitors = meterConfigTable.Get( "Monitors" ).Table;
                        if ( monitors != null )
                        {
                            var mainsSignalling = monitors.Get( "MainsSignalling" ).Table;
                            if ( mainsSignalling != null )
                                r.MainsSignallingMonitor = DeserializeMonitor( mainsSignalling, MonitorTypes.MainsSignalling, abilities );

                            
                            var digitalIo = monitors.Get( "DigitalIO" ).Table;
                            if ( digitalIo != null )
                                r.DigitalIOMonitor = DeserializeMonitor( digitalIo, MonitorTypes.DigitalIO, abilities );


                            var rapidVoltageChange = monitors.Get( "RapidVoltageChange" ).Table;
                            if ( rapidVoltageChange != null )
                                r.RapidVoltageChangeMonitor = DeserializeMonitor( rapidVoltageChange, MonitorTypes.RapidVoltageChange, abilities );


                            var timer = monitors.Get( "Timer" ).Table;
                            if ( timer != null )
                                r.TimerMonitor = DeserializeMonitor( timer, MonitorTypes.Timer, abilities );
                        }

                        // Runs after VtRatios, the full-scale values and DeclaredVoltage are set,
                        // because the fallback computes the floats from them.
                        SetDeclaredVoltageFloats( r, meterConfigTable );

                        // Same zero-fill as for DeclaredVoltage: element 0 stands in for any zero
                        // in channels 1 and up.
                        for ( var i = 1; i < r.DeclaredVoltageFloats.Length; i++ )
                            if ( r.DeclaredVoltageFloats[ i ] == 0 )
                                r.DeclaredVoltageFloats[ i ] = r.DeclaredVoltageFloats[ 0 ];

                        // A missing name or state array becomes an empty list, so these properties
                        // come back as lists whether or not the file names any inputs or outputs.
                        var digitalInputNames = meterConfigTable.ReadArray<string, string>( "DigitalInputNames", mayBeNull: true ) ?? new string[ 0 ];
                        if ( digitalInputNames != null )
                            r.DigitalInputNames = new List<string>( digitalInputNames );

                        digitalInputNames = meterConfigTable.ReadArray<string, string>( "DigitalInputOneStateNames", mayBeNull: true ) ?? new string[ 0 ];
                        if ( digitalInputNames != null )
                            r.DigitalInputOneStateNames = new List<string>( digitalInputNames );

                        digitalInputNames = meterConfigTable.ReadArray<string, string>( "DigitalInputZeroStateNames", mayBeNull: true ) ?? new string[ 0 ];
                        if ( digitalInputNames != null )
                            r.DigitalInputZeroStateNames = new List<string>( digitalInputNames );

                        var defaultStates = meterConfigTable.ReadArray<bool, bool>( "DigitalInputDefaultStates", mayBeNull: true ) ?? new bool[ 0 ];
                        if ( digitalInputNames != null )
                            r.DigitalInputDefaultStates = new List<bool>( defaultStates );

                        var digitalOutputNames = meterConfigTable.ReadArray<string, string>( "DigitalOutputNames", mayBeNull: true ) ?? new string[ 0 ];
                        if ( digitalOutputNames != null )
                            r.DigitalOutputNames = new List<string>( digitalOutputNames );

                        digitalOutputNames = meterConfigTable.ReadArray<string, string>( "DigitalOutputOneStateNames", mayBeNull: true ) ?? new string[ 0 ];
                        if ( digitalOutputNames != null )
                            r.DigitalOutputOneStateNames = new List<string>( digitalOutputNames );

                        digitalOutputNames = meterConfigTable.ReadArray<string, string>( "DigitalOutputZeroStateNames", mayBeNull: true ) ?? new string[ 0 ];
                        if ( digitalOutputNames != null )
                            r.DigitalOutputZeroStateNames = new List<string>( digitalOutputNames );

                        defaultStates = meterConfigTable.ReadArray<bool, bool>( "DigitalOutputDefaultStates", mayBeNull: true ) ?? new bool[ 0 ];
                        if ( digitalOutputNames != null )
                            r.DigitalOutputDefaultStates = new List<bool>( defaultStates );



                        // IO expander lists are null when their table is absent, and may be empty
                        // when every entry is filtered out.
                        r.IoExpanderInputChannels = DeserializeIOExpanderInput( meterConfigTable.Get( "IOExpanderInput" ).Table );
                        r.IoExpanderOutputChannels = DeserializeIOExpanderOutput( meterConfigTable.Get( "IOExpanderOutput" ).Table );

                        // Returned on the first attempt that completes; all the fix-ups above have
                        // been applied by then.
                        return r;
                    }
                    catch(Exception ex)
                    {
                        // The warning is logged only for the first failure; the second uses a bare
                        // throw, so the caller sees the original exception and stack trace.
                        if ( --maxRetries > 0 )
                            _logger.Warn( OspreyCommonLogs.ErrorDeserializingConfig2, "An error occurred while deserializing config, retrying...", ex );
                        else throw;
                    }
                }
            }

            /// <summary>
            /// Keeps only entries with a nonzero TrendPeriod and at least one included field. For
            /// example, {TrendPeriod = 600, IncludedFields = {'A'}} is kept, while TrendPeriod = 0
            /// or an empty field list is skipped. Returns null, never an empty array, when the
            /// table is absent or nothing survives.
            /// </summary>
            private static TrendFilter[] DeserializeTrendFilters( Table trendFiltersTable )
            {
                if ( trendFiltersTable != null )
                {
                    var filters = new List<TrendFilter>();
                    foreach ( var trendFilter in trendFiltersTable.Values )
                    {
                        var filterTable = trendFilter.Table;
                        if ( trendFiltersTable != null )
                        {
                            var sf = new TrendFilter
                            {
                                TrendPeriod = (int) filterTable.CastOrDefault<int, double>( "TrendPeriod" ),
                                IncludedFields = filterTable.ReadArray<string, string>( "IncludedFields", mayBeNull: true )
                            };

                            // Entries that cannot be used are skipped silently rather than failing
                            // the whole configuration.
                            if ( sf.TrendPeriod == 0 || sf.IncludedFields == null || sf.IncludedFields.Length == 0 )
                                continue;

                            filters.Add( sf );
                        }
                    }

                    // Collapsing "no filters" to null lets callers test a single case;
                    // SerializeTrendFilters also yields null for it.
                    if ( filters.Count > 0 )
                        return filters.ToArray();
                }

                return null;
            }

            /// <summary>
            /// Throws for an apostrophe or a newline instead of altering the value; null passes.
            /// Used for values written inside single quotes, where such characters would otherwise
            /// change the Lua text.
            /// </summary>
            private static void CheckString( string strVal, string fieldName )
            {
                if ( strVal?.Contains( "'" ) == true || strVal?.Contains( "\n" ) == true )
                    throw OspreyExceptionManager.CreateException( OspreyMeterExceptions.IllegalStringField, "Field {0} names may not contain an apostrophe or newline", fieldName );
            }

            /// <summary>
            /// Builds the complete "MeterConfig = { … }" Lua text, gating groups on abilities the
            /// way the reader does, so a disabled feature is neither written nor read. Field lines
            /// end with a comma, which Lua table constructors accept after the last entry. The
            /// passed object is modified along the way: zero voltages filled, undecodable extras
            /// cleared, missing rated currents and float voltages derived, and possibly legacy
            /// scale factors set.
            /// </summary>
            public static string Serialize( MeterConfig meterConfig, FrontendParameters frontendParameters = null, InstrumentAbilities abilities = null )
            {
                // Same default as DeserializeFromText, so a round trip without explicit abilities
                // uses the same gates on both sides.
                abilities ??= new InstrumentAbilities( Constants.Meter.MeterType );

                // The invariant culture matters because WriteLine with a format string uses the
                // writer's format provider. That makes doubles such as 16.5 print with a dot,
                // which Lua can parse.
                StringWriter sw = new StringWriter( CultureInfo.InvariantCulture );

                // Writes into the caller's array. Index 0 is included, which just copies element 0
                // onto itself.
                for ( var i = 0; i < meterConfig.DeclaredVoltage.Length; i++ )
                    if ( meterConfig.DeclaredVoltage[ i ] == 0 )
                        meterConfig.DeclaredVoltage[ i ] = meterConfig.DeclaredVoltage[ 0 ];

                sw.WriteLine( "MeterConfig = {" );

                // Extras hold a Base64 UTF-8 Lua fragment that is pasted raw as the first entries
                // of the table. The text "undefined" is ignored, and a missing trailing comma is
                // added, so "Foo = 1" is emitted as "Foo = 1,". The encoded form is also stored
                // below as Extras, which is the key DeserializeFromText reads.
                string extras;
                try
                {
                    if ( abilities.AllowConfigExtras && !string.IsNullOrWhiteSpace( meterConfig.Base64LuaExtras ) )
                    {
                        extras = Encoding.UTF8.GetString( Convert.FromBase64String( meterConfig.Base64LuaExtras ) ).TrimEnd();
                        if ( extras.Trim() != "undefined" )
                        {
                            if ( extras.EndsWith( "," ) )
                                sw.WriteLine( extras );
                            else
                            {
                                sw.Write( extras );
                                sw.WriteLine( "," );
                            }
                        }
                    }
                }
                catch ( Exception ex )
                {
                    _logger.Warn( OspreyCommonLogs.UnableToLoadConfigExtras, "Unable to load extras for config {0}", ex, meterConfig.ConfigID );
                    meterConfig.Base64LuaExtras = null;
                }


                // The name is checked first, so an apostrophe or newline throws; a value that
                // passes is then escaped.
                if ( meterConfig.MeterPointName != null )
                {
                    CheckString( meterConfig.MeterPointName, "MeterPointName" );
                    sw.WriteLine( "\tMeterPointName = '{0}',", EscapeLuaString( meterConfig.MeterPointName ) );
                }

                // The description is written in a level-4 long bracket, which needs no escaping.
                // The only thing that could close it early is ]====], so every occurrence is
                // removed. The loop matters because one Replace can create a new occurrence:
                // "]==]====]==]" becomes "]====]" after one pass and is emptied on the second.
                if ( meterConfig.Description != null )
                {
                    var description = meterConfig.Description;
                    while ( description.Contains( "]====]" ) )
                        description = description.Replace( "]====]", "" );
                    sw.WriteLine( "\tDescription = [====[{0}]====],", description ); // fudge to avoid injection of Lua markup tags
                }

                // Numeric scalars are written bare and rely on the invariant culture set on the
                // writer.
                sw.WriteLine( "\tMeterPointID = {0},", meterConfig.MeterPointID );
                sw.WriteLine( "\tConfigID = {0},", meterConfig.ConfigID );
                // A null ConfigKey is written as the quoted text 'nil', so it reads back as the
                // string "nil", not as Lua nil.
                sw.WriteLine( "\tConfigKey = '{0}',", EscapeLuaString( meterConfig.ConfigKey ?? "nil" ) );
                // Written quoted because DeserializeFromText reads Timestamp as a string and
                // parses it with long.Parse, so the value never passes through a Lua number.
                sw.WriteLine( "\tTimestamp = '{0}',", meterConfig.Timestamp );
                // Lowercased because bool.ToString returns "True" or "False".
                sw.WriteLine( "\tIsCurrentMeter = {0},", meterConfig.IsCurrentMeter.ToString( CultureInfo.InvariantCulture ).ToLower() );
                // The enum name goes in as a string; the reader turns it back with Enum.Parse, so
                // renaming an enum member breaks existing files.
                sw.WriteLine( "\tTopology = '{0}',", meterConfig.Topology );
                // Written from the double, so the 50/3 case comes out with its decimal digits.
                sw.WriteLine( "\tSupplyFrequency = {0},", meterConfig.SupplyFrequencyDouble.ToString( CultureInfo.InvariantCulture ) );
                sw.WriteLine( "\tFullScaleVoltage13 = {0},", meterConfig.FullScaleVoltage13 );
                sw.WriteLine( "\tFullScaleVoltage4 = {0},", meterConfig.FullScaleVoltage4 );
                sw.WriteLine( "\tFullScaleCurrentSensor13 = {0},", meterConfig.FullScaleCurrentSensor13 );
                sw.WriteLine( "\tFullScaleCurrentSensor4 = {0},", meterConfig.FullScaleCurrentSensor4 );
                sw.WriteLine( "\tFullScaleCurrentTransducer13 = {0},", meterConfig.FullScaleCurrentTransducer13 );
                sw.WriteLine( "\tFullScaleCurrentTransducer4 = {0},", meterConfig.FullScaleCurrentTransducer4 );
                // Optional scalars are written only when non-null, so on reload they fall back to
                // the reader's defaults.
                if ( meterConfig.DigitalInThreshold != null )
                    sw.WriteLine( "\tDigitalInThreshold = {0},", meterConfig.DigitalInThreshold );
                if ( meterConfig.DigitalInThresholdRaw != null )
                    sw.WriteLine( "\tDigitalInThresholdRaw = {0},", meterConfig.DigitalInThresholdRaw );
                if ( meterConfig.VGain13 != null )
                    sw.WriteLine( "\tVGain13 = {0},", meterConfig.VGain13 );
                if ( meterConfig.VGain4 != null )
                    sw.WriteLine( "\tVGain4 = {0},", meterConfig.VGain4 );
                if ( meterConfig.IGain13 != null )
                    sw.WriteLine( "\tIGain13 = {0},", meterConfig.IGain13 );
                if ( meterConfig.IGain4 != null )
                    sw.WriteLine( "\tIGain4 = {0},", meterConfig.IGain4 );
                if ( meterConfig.CommissioningMode != null )
                    sw.WriteLine( "\tCommissioningMode = {0},", meterConfig.CommissioningMode.Value.ToString( CultureInfo.InvariantCulture ).ToLower() );
                sw.WriteLine( "\tEnable10MinTrend = {0},", meterConfig.Enable10MinTrend.ToString( CultureInfo.InvariantCulture ).ToLower() );
                sw.WriteLine( "\tEnable10MinHarmonics = {0},", meterConfig.Enable10MinHarmonics.ToString( CultureInfo.InvariantCulture ).ToLower() );
                // 3-second trend flags exist only with Allow3STrends; on read they are also ANDed
                // with the same ability.
                if ( abilities.Allow3STrends )
                {
                    sw.WriteLine( "\tEnable3SecTrend = {0},", meterConfig.Enable3SecTrend.ToString( CultureInfo.InvariantCulture ).ToLower() );
                    sw.WriteLine( "\tEnable3SecHarmonics = {0},", meterConfig.Enable3SecHarmonics.ToString( CultureInfo.InvariantCulture ).ToLower() );
                }

                if ( abilities.AllowVariableTrends )
                {
                    sw.WriteLine( "\tEnableVariableBlockTrend = {0},", meterConfig.EnableVariableBlockTrend.ToString( CultureInfo.InvariantCulture ).ToLower() );
                    sw.WriteLine( "\tEnableVariableBlockHarmonics = {0},", meterConfig.EnableVariableBlockHarmonics.ToString( CultureInfo.InvariantCulture ).ToLower() );
                    sw.WriteLine( "\tEnableVariableTimeTrend = {0},", meterConfig.EnableVariableTimeTrend.ToString().ToLower() );
                    sw.WriteLine( "\tEnableVariableTimeHarmonics = {0},", meterConfig.EnableVariableTimeHarmonics.ToString().ToLower() );

                    // Period lengths are written only for the variable trends that are enabled.
                    if ( meterConfig.EnableVariableBlockTrend )
                        sw.WriteLine( "\tVariableTrendBlocksPerPeriod = {0},", meterConfig.VariableTrendBlocksPerPeriod );
                    if ( meterConfig.EnableVariableTimeTrend )
                        sw.WriteLine( "\tVariableTrendMinutesPerPeriod = {0},", meterConfig.VariableTrendMinutesPerPeriod );
                }
                // The frequency-band flags for 3-second and variable periods also need their own
                // trend abilities, matching the combined gates in the reader.
                if ( abilities.AllowHigherHarmonics )
                {
                    sw.WriteLine( "\tEnableFreqBands10M = {0},", meterConfig.EnableFreqBands10M.ToString( CultureInfo.InvariantCulture ).ToLower() );
                    if ( abilities.Allow3STrends )
                        sw.WriteLine( "\tEnableFreqBands3S = {0},", meterConfig.EnableFreqBands3S.ToString( CultureInfo.InvariantCulture ).ToLower() );
                    if ( abilities.AllowVariableTrends )
                    {
                        sw.WriteLine( "\tEnableFreqBandsVarBlock = {0},", meterConfig.EnableFreqBandsVarBlock.ToString( CultureInfo.InvariantCulture ).ToLower() );
                        sw.WriteLine( "\tEnableFreqBandsVarTime = {0},", meterConfig.EnableFreqBandsVarTime.ToString( CultureInfo.InvariantCulture ).ToLower() );
                    }
                }

                sw.WriteLine( "\tEnableBilling = {0},", meterConfig.EnableBilling.ToString( CultureInfo.InvariantCulture ).ToLower() );
                if ( abilities.AllowSpecializedTrends )
                {
                    sw.WriteLine( "\tEnableGridFlicker = {0},", meterConfig.EnableGridFlicker.ToString( CultureInfo.InvariantCulture ).ToLower() );
                    sw.WriteLine( "\tComputeEmmissionHarmonics = {0},", meterConfig.ComputeEmmissionHarmonics.ToString( CultureInfo.InvariantCulture ).ToLower() );
                    // WriteArray writes nothing for a null or empty list, so the field simply goes
                    // missing and reads back as null.
                    WriteArray( sw, "\tMainsSignallingFreqs", meterConfig.MainsSignallingFreqs );
                }

                if (abilities.AllowSynchroPhasor)
                {
                    sw.WriteLine( "\tEnableSynchroPhasors = {0},", meterConfig.EnableSynchroPhasors.ToString( CultureInfo.InvariantCulture ).ToLower() );
                    if ( meterConfig.EnableSynchroPhasorTransmission != null )
                        sw.WriteLine( "\tEnableSynchroPhasorTransmission = {0},", meterConfig.EnableSynchroPhasorTransmission.ToString().ToLower() );
                    
                    if ( meterConfig.PmuFreqFilterThreshold != null )
                        sw.WriteLine( "\tPmuFreqFilterThreshold = {0},", meterConfig.PmuFreqFilterThreshold );
                }

                // PMU identifiers are written when either phasor ability is present. The names are
                // checked by CheckString and written as-is in single quotes; a blank or null name
                // is omitted.
                if ( abilities.AllowSynchroPhasor || abilities.AllowOscillationPhasors )
                {
                    if ( meterConfig.PmuStationID != null )
                        sw.WriteLine( "\tPmuStationID = {0},", meterConfig.PmuStationID );

                    CheckString( meterConfig.PmuName, "PmuName" );
                    if ( !string.IsNullOrWhiteSpace( meterConfig.PmuName ) )
                        sw.WriteLine( "\tPmuName = '{0}',", meterConfig.PmuName );

                    CheckString( meterConfig.PmuStationName, "PmuStationName" );
                    if ( !string.IsNullOrWhiteSpace( meterConfig.PmuStationName ) )
                        sw.WriteLine( "\tPmuStationName = '{0}',", meterConfig.PmuStationName );
                }

                // Statistics flags are tri-state: null omits the line, leaving the reader's null,
                // while false is written explicitly.
                if ( meterConfig.ComputeDaily10MStats != null )
                    sw.WriteLine( "\tComputeDaily10MStats = {0},", meterConfig.ComputeDaily10MStats.Value.ToString( CultureInfo.InvariantCulture ).ToLower() );
                if ( abilities.Allow3STrends )
                {
                    if ( meterConfig.ComputeDaily3SStats != null )
                        sw.WriteLine( "\tComputeDaily3SStats = {0},", meterConfig.ComputeDaily3SStats.Value.ToString( CultureInfo.InvariantCulture ).ToLower() );
                    if ( meterConfig.ComputeHourly3SStats != null )
                        sw.WriteLine( "\tComputeHourly3SStats = {0},", meterConfig.ComputeHourly3SStats.Value.ToString( CultureInfo.InvariantCulture ).ToLower() );
                    if ( meterConfig.Compute3SStatsOnly != null )
                        sw.WriteLine( "\tCompute3SStatsOnly = {0},", meterConfig.Compute3SStatsOnly.Value.ToString( CultureInfo.InvariantCulture ).ToLower() );
                }

                // The time zone is escaped rather than checked, so any text is accepted.
                if ( meterConfig.StatsTimezone != null )
                    sw.WriteLine( "\tStatsTimezone = '{0}',", EscapeLuaString( meterConfig.StatsTimezone ) );

                if ( abilities.AllowBesf )
                {
                    if ( meterConfig.ComputeBesf != null )
                        sw.WriteLine( "\tComputeBESF = {0},", meterConfig.ComputeBesf.Value.ToString( CultureInfo.InvariantCulture ).ToLower() );
                }

                if ( abilities.AllowFcas )
                {
                    if ( meterConfig.ComputeFcas != null )
                        sw.WriteLine( "\tComputeFCAS = {0},", meterConfig.ComputeFcas.Value.ToString( CultureInfo.InvariantCulture ).ToLower() );
                }

                // The double period takes precedence and the int is the fallback. The reader fills
                // both properties from this one key.
                var period = meterConfig.SynchroPhasorPeriodDouble ?? (double?) meterConfig.SynchroPhasorPeriod;
                if ( period != null )
                    sw.WriteLine( "\tSynchroPhasorPeriod = {0},", period );

                // Every oscillation-phasor setting, the small-signal cutoffs included, is written
                // only under AllowOscillationPhasors.
                if ( abilities.AllowOscillationPhasors )
                {
                    if ( meterConfig.OscillationPhasorsEnabled != null )
                        sw.WriteLine( "\tOscillationPhasorsEnabled = {0},", meterConfig.OscillationPhasorsEnabled.ToString().ToLower() );


                    if ( meterConfig.OscillationPhasorMinFreq != null )
                        sw.WriteLine( "\tOscillationPhasorMinFreq = {0},", meterConfig.OscillationPhasorMinFreq );

                    if ( meterConfig.OscillationPhasorMaxFreq != null )
                        sw.WriteLine( "\tOscillationPhasorMaxFreq = {0},", meterConfig.OscillationPhasorMaxFreq );

                    if ( meterConfig.OscillationPhasorsMagCompensation != null )
                        sw.WriteLine( "\tOscillationPhasorsMagCompensation = {0},", meterConfig.OscillationPhasorsMagCompensation.ToString().ToLower() );

                    if ( meterConfig.DisableOscillationPhasorsHigh != null )
                        sw.WriteLine( "\tDisableOscillationPhasorsHigh = {0},", meterConfig.DisableOscillationPhasorsHigh.ToString().ToLower() );
                    if ( meterConfig.DisableOscillationPhasorsMid != null )
                        sw.WriteLine( "\tDisableOscillationPhasorsMid = {0},", meterConfig.DisableOscillationPhasorsMid.ToString().ToLower() );
                    if ( meterConfig.DisableOscillationPhasorsLow != null )
                        sw.WriteLine( "\tDisableOscillationPhasorsLow = {0},", meterConfig.DisableOscillationPhasorsLow.ToString().ToLower() );
                    if ( meterConfig.EnableOscillationPhasorTransmission != null )
                        sw.WriteLine( "\tEnableOscillationPhasorTransmission = {0},", meterConfig.EnableOscillationPhasorTransmission.ToString().ToLower() );
                    
                    if ( meterConfig.SmallSignalVoltageCutoff != null )
                        sw.WriteLine( "\tSmallSignalVoltageCutoff = {0},", meterConfig.SmallSignalVoltageCutoff );

                    if ( meterConfig.OscActivePowerCutoff != null )
                        sw.WriteLine( "\tOscActivePowerCutoff = {0},", meterConfig.OscActivePowerCutoff );

                    if ( meterConfig.OscReactivePowerCutoff != null )
                        sw.WriteLine( "\tOscReactivePowerCutoff = {0},", meterConfig.OscReactivePowerCutoff );
                }
                // The Base64 text is written in single quotes without escaping; the Base64
                // alphabet contains no quote or backslash characters.
                if ( abilities.AllowConfigExtras && !string.IsNullOrWhiteSpace( meterConfig.Base64LuaExtras ) )
                    sw.WriteLine( "\tExtras = '{0}',", meterConfig.Base64LuaExtras );

                // The MinMax flags are written only with AllowMinMax; the reader ANDs them with
                // the same ability.
                if ( abilities.AllowMinMax )
                {
                    sw.WriteLine( "\tEnableMinMax = {0},", meterConfig.EnableMinMax.ToString( CultureInfo.InvariantCulture ).ToLower() );
                    sw.WriteLine( "\tMinMaxOnCycleData = {0},", meterConfig.MinMaxOnCycleData.ToString( CultureInfo.InvariantCulture ).ToLower() );
                }

                sw.WriteLine( "\tEnableUserDefinedTypes = {0},", meterConfig.EnableUserDefinedTypes.ToString( CultureInfo.InvariantCulture ).ToLower() );
                // Ids are written as they format, without lowercasing.
                WriteArray( sw, "\tUserDefinedTypeIds", meterConfig.UserDefinedTypeIds, false );

                if ( meterConfig.MaxEventsPerHour != null )
                    sw.WriteLine( "\tMaxEventsPerHour = {0},", meterConfig.MaxEventsPerHour );

                // The time-sync block is written only when enabled. The relay is converted back to
                // the file's form, so an in-memory 3 is written as 2.
                if ( meterConfig.EnableTimeSyncEvents )
                {
                    sw.WriteLine( "\tEnableTimeSyncEvents = {0},", meterConfig.EnableTimeSyncEvents.ToString( CultureInfo.InvariantCulture ).ToLower() );
                    if ( meterConfig.TimeSyncEventRelay != null )
                        sw.WriteLine( "\tTimeSyncEventRelay = {0},", meterConfig.TimeSyncEventRelay - 1 );

                    if ( meterConfig.TimeSyncEventStrict != null )
                        sw.WriteLine( "\tTimeSyncEventStrict = {0},", meterConfig.TimeSyncEventStrict.Value.ToString( CultureInfo.InvariantCulture ).ToLower() );
                }

                // False flags are omitted; the reader treats a missing key as false.
                if ( meterConfig.ItalianRegDipClassification )
                    sw.WriteLine( "\tItalianRegDipClassification = {0},", meterConfig.ItalianRegDipClassification.ToString( CultureInfo.InvariantCulture ).ToLower() );

                if ( meterConfig.EnableVoltageAnonomaly )
                    sw.WriteLine( "\tEnableVoltageAnonomaly = {0},", meterConfig.EnableVoltageAnonomaly.ToString( CultureInfo.InvariantCulture ).ToLower() );

                sw.WriteLine( "\tEnableFrequencyTrend = {0},", meterConfig.EnableFrequencyTrend.ToString( CultureInfo.InvariantCulture ).ToLower() );


                // Continuous recording fields get defaults when null: ContWaveMaxChan 3, and 640
                // components each for voltage and current.
                if ( abilities.AllowContWaves )
                {
                    sw.WriteLine( "\tEnableContinuousWaveRec = {0},", meterConfig.EnableContinuousWaveRec.ToString( CultureInfo.InvariantCulture ).ToLower() );
                    sw.WriteLine( "\tEnableContinuousCycleRec = {0},", meterConfig.EnableContinuousCycleRec.ToString( CultureInfo.InvariantCulture ).ToLower() );

                    if ( meterConfig.EnableContinuousWaveRec || meterConfig.EnableContinuousCycleRec )
                    {
                        sw.WriteLine( "\tContWaveEnableCurrent = {0},", meterConfig.ContWaveEnableCurrent.ToString( CultureInfo.InvariantCulture ).ToLower() );
                        sw.WriteLine( "\tContWaveMaxChan = {0},", meterConfig.ContWaveMaxChan ?? 3 );
                    }

                    if ( meterConfig.EnableContinuousWaveRec )
                    {
                        sw.WriteLine( "\tContWaveNumComponentsV = {0},", meterConfig.ContWaveNumComponentsV ?? 640 );
                        sw.WriteLine( "\tContWaveNumComponentsI = {0},", meterConfig.ContWaveNumComponentsI ?? 640 );
                    }
                }


                // Always written; a missing value in the file reads back as 0 through
                // CastOrDefault.
                sw.WriteLine( "\tCyclesPerBlock = {0},", meterConfig.CyclesPerBlock );
                sw.WriteLine( "\tVoltageLevel = {0},", meterConfig.VoltageLevel );
                // FullScaleDigitalV is written only when frontend parameters are supplied;
                // DeserializeFromText does not read it back.
                if ( frontendParameters != null )
                    sw.WriteLine( "\tFullScaleDigitalV = {0},", frontendParameters.DigitalInputFullScaleVoltage );

                // The integer declared voltages are cast to float for WriteArray; whole numbers
                // print without a decimal point, for example 230.
                WriteArray( sw, "\tDeclaredVoltage", meterConfig.DeclaredVoltage.Select( x => (float) x ).ToArray() );

                // The name and state lists are written only when at least one name is non-null.
                // Blank names become a bare Lua nil, and the rest are stripped of newlines and
                // apostrophes, escaped and quoted. The state-name and default-state lists are read
                // here as well, so they must be non-null whenever names are present.
                if ( abilities.AllowDigitalInputs && meterConfig.DigitalInputNames != null )
                {
                    if ( meterConfig.DigitalInputNames.Any( x => x != null ) )
                    {
                        WriteArray( sw, "\tDigitalInputNames", meterConfig.DigitalInputNames.Select( x => string.IsNullOrWhiteSpace( x ) ? "nil" : $"'{SanitizeStringField( x )}'" ), false );
                        WriteArray( sw, "\tDigitalInputZeroStateNames", meterConfig.DigitalInputZeroStateNames.Select( x => string.IsNullOrWhiteSpace( x ) ? "nil" : $"'{SanitizeStringField( x )}'" ), false );
                        WriteArray( sw, "\tDigitalInputOneStateNames", meterConfig.DigitalInputOneStateNames.Select( x => string.IsNullOrWhiteSpace( x ) ? "nil" : $"'{SanitizeStringField( x )}'" ), false );
                        // Default states are spelled as true and false directly, so the toLower
                        // flag makes no difference here.
                        WriteArray( sw, "\tDigitalInputDefaultStates", meterConfig.DigitalInputDefaultStates.Select( x => x ? "true" : "false" ), true );
                    }
                }

                if ( abilities.AllowDigitalOutputs && meterConfig.DigitalOutputNames != null )
                {
                    if ( meterConfig.DigitalOutputNames.Any( x => x != null ) )
                    {
                        WriteArray( sw, "\tDigitalOutputNames", meterConfig.DigitalOutputNames.Select( x => string.IsNullOrWhiteSpace( x ) ? "nil" : $"'{SanitizeStringField( x )}'" ), false );
                        WriteArray( sw, "\tDigitalOutputZeroStateNames", meterConfig.DigitalOutputZeroStateNames.Select( x => string.IsNullOrWhiteSpace( x ) ? "nil" : $"'{SanitizeStringField( x )}'" ), false );
                        WriteArray( sw, "\tDigitalOutputOneStateNames", meterConfig.DigitalOutputOneStateNames.Select( x => string.IsNullOrWhiteSpace( x ) ? "nil" : $"'{SanitizeStringField( x )}'" ), false );
                        WriteArray( sw, "\tDigitalOutputDefaultStates", meterConfig.DigitalOutputDefaultStates.Select( x => x ? "true" : "false" ), true );
                    }
                }

                // Mirrors the reader for current meters. A missing RatedCurrent is computed from a
                // rating of 1, and RatedCurrentFloats is then overwritten with 1 for each channel.
                // Missing floats are derived from the integers. Both forms are then written, and
                // both are stored back on the object.
                if ( meterConfig.IsCurrentMeter )
                {
                    if ( meterConfig.RatedCurrent == null )
                    {
                        var sf = meterConfig.CreateScaleFactors();
                        meterConfig.RatedCurrent = new[] { (int) Math.Round( sf.CurrentToDigital<int>( 1, 0 ) ), (int) Math.Round( sf.CurrentToDigital<int>( 1, 1 ) ), (int) Math.Round( sf.CurrentToDigital<int>( 1, 2 ) ), (int) Math.Round( sf.CurrentToDigital<int>( 1, 3 ) ) };
                        meterConfig.RatedCurrentFloats = new[] { 1f, 1f, 1f, 1f };
                    }
                    else if ( meterConfig.RatedCurrentFloats == null )
                    {
                        var sf = meterConfig.CreateScaleFactors();
                        meterConfig.RatedCurrentFloats = new[] { sf.DigitalToCurrent<int>( meterConfig.RatedCurrent[ 0 ], 0 ), sf.DigitalToCurrent<int>( meterConfig.RatedCurrent[ 1 ], 1 ), sf.DigitalToCurrent<int>( meterConfig.RatedCurrent[ 2 ], 2 ), sf.DigitalToCurrent<int>( meterConfig.RatedCurrent[ 3 ], 3 ) };
                    }

                    WriteArray( sw, "\tRatedCurrent", meterConfig.RatedCurrent.Select( x => (float) x ).ToArray() );
                    WriteArray( sw, "\tRatedCurrentFloats", meterConfig.RatedCurrentFloats );
                }

                // Without float declared voltages, they are computed from the integer
                // DeclaredVoltage for channels 0 to 3, in the same way as
                // SetDeclaredVoltageFloats. When FullScaleCurrentSensor13 is 0,
                // SetLegacyScaleFactors runs first. The result is stored on the caller's object.
                if ( meterConfig.DeclaredVoltageFloats == null )
                {
                    if ( meterConfig.FullScaleCurrentSensor13 == 0 )
                        meterConfig.SetLegacyScaleFactors();

                    var sf = new ScaleFactors( meterConfig.VtRatios, null, null, meterConfig.FullScaleVoltage13,
                                               meterConfig.FullScaleVoltage4, meterConfig.FullScaleCurrentSensor13,
                                               meterConfig.FullScaleCurrentSensor4, meterConfig.FullScaleCurrentTransducer13, meterConfig.FullScaleCurrentTransducer4 );
                    meterConfig.DeclaredVoltageFloats = new float[ 4 ];
                    for ( var i = 0; i < 4; i++ )
                        meterConfig.DeclaredVoltageFloats[ i ] = sf.DigitalToVoltage<float>( meterConfig.DeclaredVoltage[ i ], i );
                }

                // Zero-fill from channel 0 again, so the floats written match what the reader
                // would produce.
                for ( var i = 0; i < meterConfig.DeclaredVoltageFloats.Length; i++ )
                    if ( meterConfig.DeclaredVoltageFloats[ i ] == 0 )
                        meterConfig.DeclaredVoltageFloats[ i ] = meterConfig.DeclaredVoltageFloats[ 0 ];

                WriteArray( sw, "\tDeclaredVoltageFloats", meterConfig.DeclaredVoltageFloats );

                // Enum sensor types are cast to float for WriteArray; a null array is written as
                // four zeros.
                var currentSensorTypes = meterConfig.CurrentSensorTypes != null ? meterConfig.CurrentSensorTypes.Select( x => (float) x ).ToArray() : new float[ 4 ];

                // A subsample rate of 0 is written as 1.
                var waveSampleRate = meterConfig.WaveSubsampleRate == 0 ? 1 : meterConfig.WaveSubsampleRate;
                sw.WriteLine( "\tWaveSubsampleRate = {0},", waveSampleRate );

                sw.WriteLine( "\tCompressWaveforms = {0},", meterConfig.CompressWaveforms.ToString( CultureInfo.InvariantCulture ).ToLower() );
                sw.WriteLine( "\tDuplicateV0ToV12 = {0},", meterConfig.DuplicateV0ToV12.ToString( CultureInfo.InvariantCulture ).ToLower() );
                sw.WriteLine( "\tDuplicateV0ToV3 = {0},", meterConfig.DuplicateV0ToV3.ToString( CultureInfo.InvariantCulture ).ToLower() );
                sw.WriteLine( "\tIsThreeWireV = {0},", meterConfig.IsThreeWireV.ToString( CultureInfo.InvariantCulture ).ToLower() );
                WriteArray( sw, "\tVtRatios", meterConfig.VtRatios );
                WriteArray( sw, "\tCtRatios", meterConfig.CtRatios );
                // The enum is written as its integer, or nil when unset, so the reader's nullable
                // cast can restore null.
                sw.WriteLine( "\tDerivedCurrentChannel = {0},", meterConfig.DerivedCurrentChannel.HasValue ? ( (int) meterConfig.DerivedCurrentChannel.Value ).ToString() : "nil" );
                WriteArray( sw, "\tCurrentSensorTypes", currentSensorTypes );
                WriteArray( sw, "\tInvertCurrentChannel", meterConfig.InvertCurrentChannel );
                WriteArray( sw, "\tIgnorePhase", meterConfig.IgnorePhase );

                WriteArray( sw, "\tVoltageChannelMap", meterConfig.VoltageChannelMap );
                WriteArray( sw, "\tCurrentChannelMap", meterConfig.CurrentChannelMap );

                // Table names are built as prefix + "Linearization" + postfix, for example
                // CTHarmLinearization1To3, matching the keys DeserializeLinearization reads. A
                // null linearization is skipped.
                Serialize( sw, "CTHarm", "1To3", meterConfig.CTLinearization );
                Serialize( sw, "CSHarm", "1To3", meterConfig.CSLinearization );
                Serialize( sw, "VoltHarm", "1To3", meterConfig.VoltageLinearization );

                Serialize( sw, "CTHarm", "4", meterConfig.CTLinearization4 );
                Serialize( sw, "CSHarm", "4", meterConfig.CSLinearization4 );
                Serialize( sw, "VoltHarm", "4", meterConfig.VoltageLinearization4 );

                // The Monitors table is always written, even when empty.
                // DeserializeMonitorConfigArray throws when Monitors is missing, so a file without
                // it could not be read back.
                sw.WriteLine( "" );
                sw.WriteLine( "\tMonitors = {" );

                // Each group is skipped when its array is null. Ability-gated groups are written
                // only when the ability is present.
                Serialize( sw, meterConfig.CycleMonitors, "Cycle", abilities );
                Serialize( sw, meterConfig.SynchroPhasorMonitors, "SynchroPhasor", abilities );
                Serialize( sw, meterConfig.ThreePhaseMonitors, "ThreePhase", abilities );
                if ( abilities.Allow50kHzMonitors )
                {
                    Serialize( sw, meterConfig.SignalMonitors, "Signal", abilities );
                    Serialize( sw, meterConfig.SpikeMonitors, "Spike", abilities );
                }

                if ( abilities.AllowOscillationPhasors )
                    Serialize( sw, meterConfig.OscillationPhasorMonitors, "OscillationPhasor", abilities );

                if ( abilities.AllowBlockMonitors )
                {
                    Serialize( sw, meterConfig.BlockMonitors, "Block", abilities );
                    Serialize( sw, meterConfig.BlockHarmMonitors, "BlockHarmonic", abilities );
                }

                if ( abilities.AllowWaveformRecording )
                    Serialize( sw, meterConfig.HyperTransientMonitors, "HyperTransient", abilities );

                if ( abilities.AllowTrendMonitors )
                    Serialize( sw, meterConfig.TrendMonitors, "Trend", abilities );

                // Only mains signalling gets the supply frequency, which WriteConfig needs to
                // compute SignallingHarmonic; the other singletons pass 0.
                Serialize( sw, meterConfig.MainsSignallingMonitor, "MainsSignalling", abilities, meterConfig.SupplyFrequencyDouble );

                if ( abilities.AllowDigitalInputs )
                    Serialize( sw, meterConfig.DigitalIOMonitor, "DigitalIO", abilities, 0 );

                Serialize( sw, meterConfig.RapidVoltageChangeMonitor, "RapidVoltageChange", abilities, 0 );

                Serialize( sw, meterConfig.TimerMonitor, "Timer", abilities, 0 );

                Serialize( sw, meterConfig.UserDefinedMonitors, "UserDefined", abilities );



                // Closes the Monitors table opened above.
                sw.WriteLine( "\t}," );

                // The IO expander sections are written only when they have entries, so an empty
                // list reads back as null.
                if ( meterConfig.IoExpanderInputChannels != null && meterConfig.IoExpanderInputChannels.Count > 0 )
                {
                    sw.WriteLine( "" );
                    sw.WriteLine( "\tIOExpanderInput = {" );
                    foreach ( var x in meterConfig.IoExpanderInputChannels )
                        Serialize( sw, x );
                    sw.WriteLine( "\t}," );
                }

                if ( meterConfig.IoExpanderOutputChannels != null && meterConfig.IoExpanderOutputChannels.Count > 0 )
                {
                    sw.WriteLine( "" );
                    sw.WriteLine( "\tIOExpanderOutput = {" );
                    foreach ( var x in meterConfig.IoExpanderOutputChannels )
                        Serialize( sw, x );
                    sw.WriteLine( "\t}," );
                }

                // The normalized TrendFilterString takes precedence over TrendFilters; the
                // trend-filter writer emits no trailing comma, so one is added here in both
                // branches.
                if ( meterConfig.TrendFilterString != null )
                {
                    sw.WriteLine( "" );
                    sw.Write( meterConfig.TrendFilterString );
                    sw.WriteLine( "," );
                }
                else if ( meterConfig.TrendFilters != null && meterConfig.TrendFilters.Length > 0 )
                {
                    sw.WriteLine( "" );
                    SerializeTrendFilters( sw, meterConfig.TrendFilters );
                    sw.WriteLine( "," );
                }

                // Closes the top-level table; callers persist the returned text, for example
                // through StoreMeterConfig.
                sw.WriteLine( "}" );

                return sw.ToString();
            }

            /// <summary>
            /// Strips newlines and apostrophes instead of rejecting them, then escapes the rest.
            /// For example, Door's plus a newline plus open becomes Doorsopen. Null stays null, and
            /// a null format argument prints as nothing, giving ''.
            /// </summary>
            private static string SanitizeStringField( string str ) { return EscapeLuaString( str?.Replace( "\n", "" ).Replace( "'", "" ) ); }

            /// <summary>
            /// Reads output channels from table entries, skipping entries that are not tables. A
            /// negative Phase becomes null, because Serialize writes a null phase as -1. A channel
            /// is kept only if its parameter is DigitalOut or later in the enum's order. An empty
            /// table gives an empty list and an absent one gives null.
            /// </summary>
            private static List<IOExpanderOutputChannelType> DeserializeIOExpanderOutput( Table listTable )
            {
                if ( listTable != null )
                {
                    var channels = new List<IOExpanderOutputChannelType>();

                    foreach ( var channel in listTable.Values )
                    {
                        var channelTable = channel.Table;
                        if ( channelTable != null )
                        {
                            var ch = new IOExpanderOutputChannelType
                            {
                                ChannelId = channelTable.CastOrDefault<int, double>( "ChannelId" ),
                                Parameter = (PQPhysicalParameters) channelTable.CastOrDefault<int, double>( "PQPhysicalParameter" ),
                                Phase = channelTable.CastOrDefault<int, double>( "Phase" ),
                                Min = channelTable.ValueOrDefault<double>( "Min" ),
                                Max = channelTable.ValueOrDefault<double>( "Max" )
                            };
                            // Restores null from the -1 that the writer uses for a missing phase.
                            if ( ch.Phase < 0 ) ch.Phase = null;
                            if ( ch.Parameter >= PQPhysicalParameters.DigitalOut )
                                channels.Add( ch );
                        }
                    }

                    return channels;
                }

                return null;
            }

            /// <summary>
            /// Digital and telemetry channels carry different fields, chosen by IsDigital. A
            /// channel is kept only when RangeDivider is positive, so an entry with no divider is
            /// dropped.
            /// </summary>
            private static List<IOExpanderInputChannelType> DeserializeIOExpanderInput( Table listTable )
            {
                if ( listTable != null )
                {
                    var channels = new List<IOExpanderInputChannelType>();

                    foreach ( var channel in listTable.Values )
                    {
                        var channelTable = channel.Table;
                        if ( channelTable != null )
                        {
                            var ch = new IOExpanderInputChannelType
                            {
                                ChannelId = channelTable.CastOrDefault<int, double>( "ChannelId" ),
                                RangeDivider = channelTable.CastOrDefault<int, double>( "RangeDivider" ),
                                IsDigital = channelTable.ValueOrDefault<bool>( "IsDigital" )
                            };

                            // Only the fields of the chosen kind are read; the others keep their
                            // defaults and are not written back either.
                            if( ch.IsDigital )
                            {
                                ch.DigitalChannelName = channelTable.ValueOrDefault<string>( "DigitalChannelName" );
                                ch.DigitalHighStateName = channelTable.ValueOrDefault<string>( "DigitalHighStateName" );
                                ch.DigitalLowStateName = channelTable.ValueOrDefault<string>( "DigitalLowStateName" );
                                ch.DigitalDefaultStateIsHigh = channelTable.ValueOrDefault<bool>( "DigitalDefaultStateIsHigh" );
                                ch.DigitalThreshold = channelTable.ValueOrDefault<double>( "DigitalThreshold" );
                            }
                            else
                            {
                                ch.TelemetryChannelId = channelTable.CastOrDefault<int, double>( "TelemetryChannelId" );
                                ch.TelemetryOffset = channelTable.ValueOrDefault<double>( "TelemetryOffset" );
                                ch.TelemetryScale = channelTable.ValueOrDefault<double>( "TelemetryScale" );
                                ch.TelemetryRequestPeriod = channelTable.CastOrDefault<int, double>( "TelemetryRequestPeriod" );
                            }

                            if ( ch.RangeDivider > 0 )
                                channels.Add( ch );
                        }
                    }

                    return channels;
                }

                return null;
            }

            /// <summary>
            /// Writes one input channel entry. The digital channel name is checked by CheckString
            /// and then sanitized; the high and low state names are only sanitized. A null default
            /// state is written as false.
            /// </summary>
            private static void Serialize( StringWriter writer, IOExpanderInputChannelType channel )
            {
                writer.WriteLine( "\t\t{" );
                writer.WriteLine( "\t\t\tChannelId = {0}," , channel.ChannelId );
                writer.WriteLine( "\t\t\tRangeDivider = {0}," , channel.RangeDivider );
                writer.WriteLine( "\t\t\tIsDigital = {0}," , channel.IsDigital ? "true" : "false" );

                if (channel.IsDigital)
                {
                    CheckString( channel.DigitalChannelName , "DigitalChannelName" );
                    writer.WriteLine( "\t\t\tDigitalChannelName = '{0}'," , SanitizeStringField( channel.DigitalChannelName ) );
                    writer.WriteLine( "\t\t\tDigitalHighStateName = '{0}'," , SanitizeStringField( channel.DigitalHighStateName ) );
                    writer.WriteLine( "\t\t\tDigitalLowStateName = '{0}'," , SanitizeStringField( channel.DigitalLowStateName ) );
                    writer.WriteLine( "\t\t\tDigitalDefaultStateIsHigh = {0}," , channel.DigitalDefaultStateIsHigh.GetValueOrDefault() ? "true" : "false" );
                    writer.WriteLine( "\t\t\tDigitalThreshold = {0}," , channel.DigitalThreshold );
                }
                else
                {
                    writer.WriteLine( "\t\t\tTelemetryChannelId = {0}," , channel.TelemetryChannelId );
                    writer.WriteLine( "\t\t\tTelemetryOffset = {0}," , channel.TelemetryOffset );
                    writer.WriteLine( "\t\t\tTelemetryScale = {0}," , channel.TelemetryScale );
                    writer.WriteLine( "\t\t\tTelemetryRequestPeriod = {0}," , channel.TelemetryRequestPeriod );
                }
                writer.WriteLine( "\t\t}," );
            }

            /// <summary>
            /// Writes one output channel. Its offset, data type and class come from
            /// DbAccess.GetPQParameterOffset on cycle data. When the phase equals
            /// IOExpanderPhase.Total, the lookup uses the enum member named after the parameter
            /// plus "Total", with no phase, and Enum.Parse throws if no such member exists. The
            /// stored Parameter and Phase are still written unchanged.
            /// </summary>
            private static void Serialize( StringWriter writer, IOExpanderOutputChannelType channel )
            {
                PQPhysicalParameters parameter = channel.Parameter;
                int? phase = channel.Phase;

                if( phase == (int)IOExpanderPhase.Total)
                {
                    parameter = ((PQPhysicalParameters)Enum.Parse( typeof( PQPhysicalParameters ) , parameter.ToString() + "Total" ));
                    phase = null;
                }

                var analogConfig = DbAccess.GetPQParameterOffset( parameter , phase, MonitorDataStructureType.Cycle, null );
                LuaSerializers.MeterConfigSerializer.ParameterClass parameterClass;
                // Real power, power factor and reactive power all map to the Power class; anything
                // other than voltage or current maps to Other.
                switch(analogConfig.Item3)
                {   
                    case MonitorParameterTypes.Voltage:
                        parameterClass = LuaSerializers.MeterConfigSerializer.ParameterClass.Voltage;
                        break;
                    case MonitorParameterTypes.Current:
                        parameterClass = LuaSerializers.MeterConfigSerializer.ParameterClass.Current;
                        break;
                    case MonitorParameterTypes.RealPower:
                    case MonitorParameterTypes.PowerFactor:
                    case MonitorParameterTypes.ReactivePower:
                        parameterClass = LuaSerializers.MeterConfigSerializer.ParameterClass.Power;
                        break;
                    default:
                        parameterClass = LuaSerializers.MeterConfigSerializer.ParameterClass.Other;
                        break;
                }

                writer.WriteLine( "\t\t{" );
                writer.WriteLine( "\t\t\tChannelId = {0}," , channel.ChannelId );
                // The original parameter and phase are written, not the Total variant, so
                // DeserializeIOExpanderOutput rebuilds the channel as configured.
                writer.WriteLine( "\t\t\tPQPhysicalParameter = {0}," , (int)channel.Parameter );
                writer.WriteLine( "\t\t\tPhase = {0}," , channel.Phase ?? -1);
                writer.WriteLine( "\t\t\tParameterOffset = {0}," , analogConfig.Item1 );
                writer.WriteLine( "\t\t\tParameterDataType = {0}," , (int)analogConfig.Item2 );
                writer.WriteLine( "\t\t\tParameterClass = {0}," , (int)parameterClass);
                writer.WriteLine( "\t\t\tMin = {0}," , channel.Min );
                writer.WriteLine( "\t\t\tMax = {0}," , channel.Max );
                writer.WriteLine( "\t\t}," );
            }

            /// <summary>
            /// Writes one harmonic linearization table, or nothing for null. Doubled braces in the
            /// format strings produce literal Lua braces, and the polynomials are joined with
            /// commas. Optional values such as Method or the start and stop bounds are written only
            /// when set.
            /// </summary>
            private static void Serialize( StringWriter writer, string prefix, string postFix, HarmonicLinearization l )
            {
                if ( l == null ) return;
                writer.WriteLine( "\t{0}Linearization{1} = {{", prefix, postFix );
                writer.WriteLine( "\t\tTransducerType = {0},", l.TransducerTypeId );
                if ( l.MagPoly != null )
                    writer.WriteLine( "\t\tPolyMag = {{ {0} }},", l.MagPoly.Concat( "," ) );

                if ( l.AnglePoly != null )
                    writer.WriteLine( "\t\tPolyAng = {{ {0} }},", l.AnglePoly.Concat( "," ) );

                writer.WriteLine( "\t\tCurrentWaveOffsetMicroSecs = {0},", l.CurrentWaveOffsetMicroSecs );
                if ( l.Method != null )
                    writer.WriteLine( "\t\tMethod = {0},", l.Method );
                if ( l.MagStart != null )
                    writer.WriteLine( "\t\tMagStart = {0},", l.MagStart );
                if ( l.MagStop != null )
                    writer.WriteLine( "\t\tMagStop = {0},", l.MagStop );
                if ( l.AngStart != null )
                    writer.WriteLine( "\t\tAngStart = {0},", l.AngStart );
                if ( l.AngStop != null )
                    writer.WriteLine( "\t\tAngStop = {0},", l.AngStop );


                writer.WriteLine( "\t}," );
            }

            /// <summary>
            /// Reads one linearization table by its full name; when the table is absent the
            /// property is left null.
            /// </summary>
            private static HarmonicLinearization DeserializeLinearization( Table meterConfig, string linearizationName )
            {
                var linearizationTable = meterConfig.Get( linearizationName ).Table;
                if ( linearizationTable != null )
                {
                    var hl = new HarmonicLinearization
                    {
                        MagPoly = linearizationTable.ReadArray<float, double>( "PolyMag", mayBeNull: true ),
                        AnglePoly = linearizationTable.ReadArray<float, double>( "PolyAng", mayBeNull: true ),
                        TransducerTypeId = linearizationTable.CastOrDefault<int, double>( "TransducerType" ),
                        CurrentWaveOffsetMicroSecs = linearizationTable.CastOrDefault<int, double>( "CurrentWaveOffsetMicroSecs" ),
                        Method = linearizationTable.CastOrDefault<int?, double>( "Method" ),
                        MagStart = linearizationTable.CastOrDefault<double?, double>( "MagStart" ),
                        MagStop = linearizationTable.CastOrDefault<double?, double>( "MagStop" ),
                        AngStart = linearizationTable.CastOrDefault<double?, double>( "AngStart" ),
                        AngStop = linearizationTable.CastOrDefault<double?, double>( "AngStop" )
                    };
                    return hl;
                }

                return null;
            }

            /// <summary>
            /// Uses DeclaredVoltageFloats from the file when it is a table. Otherwise each of
            /// channels 0 to 3 is converted from the integer DeclaredVoltage through ScaleFactors
            /// built from the VT ratios and full-scale values. The fallback indexes four elements
            /// of DeclaredVoltage.
            /// </summary>
            private static void SetDeclaredVoltageFloats( MeterConfig meterConfig, Table meterConfigTable )
            {
                if ( meterConfigTable.Get( "DeclaredVoltageFloats" ).Table != null )
                {
                    meterConfig.DeclaredVoltageFloats = meterConfigTable.ReadArray<float, double>( "DeclaredVoltageFloats", mayBeNull: false );
                    return;
                }

                var sf = new ScaleFactors( meterConfig.VtRatios, null, null, meterConfig.FullScaleVoltage13, meterConfig.FullScaleVoltage4, meterConfig.FullScaleCurrentSensor13, meterConfig.FullScaleCurrentSensor4, meterConfig.FullScaleCurrentTransducer13, meterConfig.FullScaleCurrentTransducer4 );
                meterConfig.DeclaredVoltageFloats = new float[ 4 ];
                for ( var i = 0; i < 4; i++ )
                    meterConfig.DeclaredVoltageFloats[ i ] = sf.DigitalToVoltage<float>( meterConfig.DeclaredVoltage[ i ], i );
            }


            /// <summary>
            /// Missing InitialValue and SettleTime default to 0, and SettleTime is truncated to an
            /// int, so 2.9 becomes 2.
            /// </summary>
            private static TransferFunctionConfig DeserializeTransferFunction( Table monitor )
            {
                var transferFunctionTable = monitor.Get( "TransferFunction" ).Table;
                if ( transferFunctionTable != null )
                {
                    var tfc = new TransferFunctionConfig
                    {
                        TransferFunctionName = transferFunctionTable.ValueOrDefault<string>( "Type" ),
                        Arguments = transferFunctionTable.ReadArray<double, double>( "Arguments", mayBeNull: true ),
                        InitialValue = transferFunctionTable.ValueOrDefault<double?>( "InitialValue" ).GetValueOrDefault(),
                        SettleTime = (int) transferFunctionTable.ValueOrDefault<double?>( "SettleTime" ).GetValueOrDefault()
                    };
                    return tfc;
                }

                return null;
            }


            /// <summary>
            /// Builds one MonitorConfig. DataType is parsed case-insensitively, and a missing
            /// string makes Enum.Parse throw. Features the instrument lacks read as false or null.
            /// The parameter type, limit lists and remaining options are filled in afterwards. An
            /// ID of 0 is rejected, and a MonitorType in the table overrides the group's type.
            /// </summary>
            private static MonitorConfig DeserializeMonitor( Table monitor, MonitorTypes monitorType, InstrumentAbilities abilities )
            {
                var s = new MonitorConfig
                {
                    ID = monitor.CastOrDefault<int, double>( "ID" ),
                    Name = monitor.ValueOrDefault<string>( "Name" ),
                    ParameterOffset = monitor.CastOrDefault<int?, double>( "ParameterOffset" ),
                    ParameterDataType = (MonitorDataTypes) Enum.Parse( typeof( MonitorDataTypes ), monitor.Get( "DataType" ).String, true ),
                    LowerLimit = monitor.CastOrDefault<float?, double>( "LowerLimit" ),
                    UpperLimit = monitor.CastOrDefault<float?, double>( "UpperLimit" ),
                    LowerLimitTrip = monitor.CastOrDefault<float?, double>( "LowerLimitTrip" ),
                    UpperLimitTrip = monitor.CastOrDefault<float?, double>( "UpperLimitTrip" ),
                    LowerLimitHisteresis = monitor.CastOrDefault<float?, double>( "LowerLimitHisteresis" ),
                    UpperLimitHisteresis = monitor.CastOrDefault<float?, double>( "UpperLimitHisteresis" ),
                    ActivationVoltage = monitor.CastOrDefault<double?, double>( "ActivationVoltage" ),
                    ActivationCurrent = monitor.CastOrDefault<double?, double>( "ActivationCurrent" ),
                    Mode = monitor.CastOrDefault<int?, double>( "Mode" ),
                    MinimumDuration = monitor.CastOrDefault<long?, double>( "MinimumDuration" ),
                    NextTriggerHoldOff = monitor.CastOrDefault<int?, double>( "NextTriggerHoldOff" ),
                    NumStartPreCycleStore = monitor.CastOrDefault<int?, double>( "NumStartPreCycleStore" ),
                    NumStartPostCycleStore = monitor.CastOrDefault<int?, double>( "NumStartPostCycleStore" ),
                    NumStopPreCycleStore = monitor.CastOrDefault<int?, double>( "NumStopPreCycleStore" ),
                    NumStopPostCycleStore = monitor.CastOrDefault<int?, double>( "NumStopPostCycleStore" ),
                    WaveStartPreStorePeriod = monitor.CastOrDefault<int?, double>( "WaveStartPreStorePeriod" ),
                    WaveStartPostStorePeriod = monitor.CastOrDefault<int?, double>( "WaveStartPostStorePeriod" ),
                    WaveStopPreStorePeriod = monitor.CastOrDefault<int?, double>( "WaveStopPreStorePeriod" ),
                    WaveStopPostStorePeriod = monitor.CastOrDefault<int?, double>( "WaveStopPostStorePeriod" ),
                    PhasorStartPreStorePeriod = abilities.AllowSynchroPhasor ? monitor.CastOrDefault<int?, double>( "PhasorStartPreStorePeriod" ) : null,
                    PhasorStartPostStorePeriod = abilities.AllowSynchroPhasor ? monitor.CastOrDefault<int?, double>( "PhasorStartPostStorePeriod" ) : null,
                    PhasorStopPreStorePeriod = abilities.AllowSynchroPhasor ? monitor.CastOrDefault<int?, double>( "PhasorStopPreStorePeriod" ) : null,
                    PhasorStopPostStorePeriod = abilities.AllowSynchroPhasor ? monitor.CastOrDefault<int?, double>( "PhasorStopPostStorePeriod" ) : null,
                    ModbusNumCmdOnStart = abilities.AllowEventModbus ? monitor.CastOrDefault<int?, double>( "ModbusNumCmdOnStart" ) : null,
                    ModbusNumCmdOnStop = abilities.AllowEventModbus ? monitor.CastOrDefault<int?, double>( "ModbusNumCmdOnStop" ) : null,
                    ModbusServerAddress = abilities.AllowEventModbus ? monitor.ReadArray<byte, double>( "ModbusServerAddress", mayBeNull: true ) : null,
                    ModbusServerPort = abilities.AllowEventModbus ? monitor.CastOrDefault<ushort?, double>( "ModbusServerPort" ) : null,
                    ModbusSlaveId = abilities.AllowEventModbus ? monitor.CastOrDefault<byte, double>( "ModbusSlaveId" ) : null,
                    ModbusIsCoilOnStart = abilities.AllowEventModbus ? monitor.ReadArray<bool, bool>( "ModbusIsCoilOnStart", mayBeNull: true ) : null,
                    ModbusRegisterOnStart = abilities.AllowEventModbus ? monitor.ReadArray<ushort, double>( "ModbusRegisterOnStart", mayBeNull: true ) : null,
                    ModbusValueOnStart = abilities.AllowEventModbus ? monitor.ReadArray<ushort, double>( "ModbusValueOnStart", mayBeNull: true ) : null,
                    ModbusIsCoilOnStop = abilities.AllowEventModbus ? monitor.ReadArray<bool, bool>( "ModbusIsCoilOnStop", mayBeNull: true ) : null,
                    ModbusRegisterOnStop = abilities.AllowEventModbus ? monitor.ReadArray<ushort, double>( "ModbusRegisterOnStop", mayBeNull: true ) : null,
                    ModbusValueOnStop = abilities.AllowEventModbus ? monitor.ReadArray<ushort, double>( "ModbusValueOnStop", mayBeNull: true ) : null,
                    ToggleRelay = abilities.AllowDigitalOutputs ? monitor.CastOrDefault<int?, double>( "ToggleRelay" ) : null,
                    RelayOffState = abilities.AllowDigitalOutputs ? monitor.ValueOrDefault<bool?>( "RelayOffState" ) : null,
                    DisableAutoRelayReset = abilities.AllowDigitalOutputs ? monitor.ValueOrDefault<bool?>( "DisableAutoRelayReset" ) : null,
                    TrendPeriod = monitor.CastOrDefault<int?, double>( "TrendPeriod" ),
                    StoreWaves = abilities.AllowWaveformRecording && monitor.ValueOrDefault<bool>( "StoreWaves" ),
                    StoreHyperWaves = monitor.ValueOrDefault<bool>( "StoreHyperWaves" ),
                    StoreHyperWavesOnStop = monitor.ValueOrDefault<bool>( "StoreHyperWavesOnStop" ),
                    StoreCycles = monitor.ValueOrDefault<bool>( "StoreCycles" ),
                    StoreRms = monitor.ValueOrDefault<bool>( "StoreRms" ),
                    StoreHarmonics = monitor.ValueOrDefault<bool>( "StoreHarmonics" ),
                    StorePhasors = abilities.AllowSynchroPhasor && monitor.ValueOrDefault<bool>( "StorePhasors" ),
                    XTrigger = monitor.ValueOrDefault<bool>( "XTrigger" ),
                    IECConformance = monitor.CastOrDefault<int?, double>( "IECConformance" ),
                    IsMovingThreshold = monitor.ValueOrDefault<bool?>( "MovingThresholds" ) ?? false,
                    ContinueThresholdUpdateOnExceedence = monitor.ValueOrDefault<bool?>( "ContinueThresholdUpdateOnExceedence" ) ?? false,
                    IsFractionalThresholds = monitor.ValueOrDefault<bool?>( "IsFractionalThresholds" ) ?? false,
                    MainsSignallingFrequency = monitor.CastOrDefault<int?, double>( "MainsSignallingFrequency" ),
                    TransferFunction = DeserializeTransferFunction( monitor ),
                    MonitorDigitalOutputs = monitor.ValueOrDefault<bool?>( "MonitorDigitalOutputs" ),
                    DigitalInclusionMask = monitor.ValueOrDefault<int?>( "InclusionMask" ),
                    IsFourthChannel = monitor.ValueOrDefault<bool?>( "IsFourthChannel" ),
                    Channel = monitor.ValueOrDefault<int?>( "Channel" ),
                    ParameterToMonitor = monitor.ValueOrDefault<string>( "ParameterToMonitor" ),
                    AbsoluteLimitMode = monitor.ValueOrDefault<bool?>( "AbsoluteLimitMode" ),
                    MonitorDeltaValues = monitor.ValueOrDefault<bool?>( "MonitorDeltaValues" ),
                    HyperWaveStorePreDuration = monitor.ValueOrDefault<int?>( "HyperWaveStorePreDuration" ),
                    HyperWaveStorePostDuration = monitor.ValueOrDefault<int?>( "HyperWaveStorePostDuration" )
                };

                // A numeric ParameterType wins. Failing that, the text unit maps Voltage, Current
                // and Power, and any other text leaves the property at its default. WriteConfig
                // writes both, so older readers still find the text.
                var dataType = monitor.ValueOrDefault<int?>( "ParameterType" );
                if ( dataType != null )
                    s.ParameterType = (MonitorParameterTypes) dataType;
                else
                {
                    var param = monitor.ValueOrDefault<string>( "ParameterUnit" );
                    switch ( param )
                    {
                        case "Voltage":
                            s.ParameterType = MonitorParameterTypes.Voltage;
                            break;
                        case "Current":
                            s.ParameterType = MonitorParameterTypes.Current;
                            break;
                        case "Power":
                            s.ParameterType = MonitorParameterTypes.RealPower;
                            break;
                    }
                }

                // Limit and specialization lists are set only when present; otherwise the
                // properties keep their defaults.
                var limits = monitor.ReadArray<float, double>( "Limits", mayBeNull: true );
                if ( limits != null )
                    s.Limits = limits.ToList();

                var specialization = monitor.ReadArray<double, double>( "Specialization", mayBeNull: true );
                if( specialization != null )
                    s.Specialization = specialization.ToList();

                s.DisableFreqDurationExt = monitor.ValueOrDefault<bool?>( "DisableFreqDurationExt" );
                s.DisableFreqBlanking = monitor.ValueOrDefault<bool?>( "DisableFreqBlanking" );
                s.VoltagePowerPhaseThreshold = monitor.ValueOrDefault<double?>( "VoltagePowerPhaseThreshold" );
                s.DipBlankingSeconds = monitor.ValueOrDefault<double?>( "DipBlankingSeconds" );

                // An ID of 0 aborts the whole parse, and in DeserializeFromText that exception
                // goes through the retry.
                if ( s.ID == 0 )
                    throw new ArgumentNullException( "Monitor configuration for " + s.Name );

                // A MonitorType in the table overrides the type implied by the group. For example,
                // a UserDefined entry is Cycle unless the file says otherwise.
                s.MonitorType = (MonitorTypes?) monitor.ValueOrDefault<int?>( "MonitorType" ) ?? monitorType;
                return s;
            }

            /// <summary>
            /// Deserializes every entry of one named group under Monitors. A missing Monitors table
            /// throws, so any MeterConfig without it fails to load. An absent or empty group gives
            /// null.
            /// </summary>
            private static MonitorConfig[] DeserializeMonitorConfigArray( Table meterConfig, string monitorName, MonitorTypes monitorType, InstrumentAbilities abilities )
            {
                var mt = meterConfig.Get( "Monitors" ).Table;
                if ( mt == null ) throw new Exception( "Field 'Monitors' is not a table or nil" );

                var arrayTable = mt.Get( monitorName ).Table;
                if ( arrayTable != null )
                {
                    var monitors = new List<MonitorConfig>();
                    foreach ( var monitor in arrayTable.Values )
                    {
                        monitors.Add( DeserializeMonitor( monitor.Table, monitorType, abilities ) );
                    }

                    return monitors.Count > 0 ? monitors.ToArray() : null;
                }

                return null;
            }

            /// <summary>
            /// Writes nothing for a null or empty sequence. Otherwise each element is formatted
            /// with the invariant culture, optionally lowercased so True becomes true, joined by ",
            /// " and closed with "},". For example, {1.5f, 2f} under "\tVtRatios" gives "\tVtRatios
            /// = {1.5, 2},". The sequence is counted first and then enumerated, so a deferred
            /// Select runs twice.
            /// </summary>
            private static void WriteArray<T>( StringWriter writer, string fieldName, IEnumerable<T> values, bool toLower = true )
            {
                if ( values != null )
                {
                    var count = values.Count();
                    if ( count == 0 )
                        return;
                    writer.Write( fieldName );
                    writer.Write( " = {" );
                    var i = 1;
                    foreach ( var v in values )
                    {
                        var text = Convert.ToString( v, CultureInfo.InvariantCulture );
                        writer.Write( toLower ? text.ToLower() : text );
                        if ( i < count )
                            writer.Write( ", " );
                        i++;
                    }

                    writer.WriteLine( "}," );
                }
            }

            /// <summary>
            /// Returns the trend-filter block as a standalone "TrendFilters = { … }" assignment,
            /// which the string overload of DeserializeTrendFilters can run as Lua. Null or empty
            /// input gives null.
            /// </summary>
            public static string SerializeTrendFilters( TrendFilter[] trendFilter )
            {
                if ( trendFilter != null && trendFilter.Length > 0 )
                    using ( var writer = new StringWriter() )
                    {
                        SerializeTrendFilters( writer, trendFilter );
                        return writer.ToString();
                    }

                return null;
            }

            /// <summary>
            /// Closes the block with a bare brace and no comma, so embedding callers must add one,
            /// as Serialize does.
            /// </summary>
            public static void SerializeTrendFilters( StringWriter writer, TrendFilter[] trendFilter )
            {
                if ( trendFilter != null && trendFilter.Length > 0 )
                {
                    writer.WriteLine( "\tTrendFilters = {" );
                    foreach ( var m in trendFilter )
                        Serialize( writer, m );
                    writer.Write( "\t}" );
                }
            }

            /// <summary>
            /// Every included field is escaped and quoted, with a comma after each one, for example
            /// { 'A', 'B', }, which Lua accepts.
            /// </summary>
            private static void Serialize( StringWriter writer, TrendFilter filter )
            {
                writer.WriteLine( "\t\t{" );
                writer.WriteLine( "\t\t\tTrendPeriod = {0},", filter.TrendPeriod );
                writer.Write( "\t\t\tIncludedFields = { " );
                for ( var i = 0; i < filter.IncludedFields.Length; i++ )
                    writer.Write( "'{0}', ", EscapeLuaString( filter.IncludedFields[ i ] ) );
                writer.WriteLine( "}," );
                writer.WriteLine( "\t\t}," );
            }

            /// <summary>
            /// Writes one named group. Entries with a negative ID are skipped, but the group's
            /// braces are still written even if every entry is skipped.
            /// </summary>
            private static void Serialize( StringWriter writer, MonitorConfig[] configs, string monitorPath, InstrumentAbilities abilities, int supplyFrequency = 0 )
            {
                if ( configs == null ) return;
                writer.WriteLine( "\t\t{0} = {{", monitorPath );
                foreach ( var m in configs )
                {
                    if ( m.ID >= 0 )
                    {
                        writer.WriteLine( "\t\t\t{" );
                        WriteConfig( writer, m, abilities, supplyFrequency );
                        writer.WriteLine( "\t\t\t}," );
                    }
                }

                writer.WriteLine( "\t\t}," );
            }

            /// <summary>
            /// Writes a singleton monitor under its own key, skipping null and negative IDs.
            /// </summary>
            private static void Serialize( StringWriter writer, MonitorConfig config, string monitorPath, InstrumentAbilities abilities, double supplyFrequency = 0 )
            {
                if ( config == null || config.ID < 0 ) return;
                writer.WriteLine( "\t\t{0} = {{", monitorPath );
                WriteConfig( writer, config, abilities, supplyFrequency );
                writer.WriteLine( "\t\t}," );
            }

            /// <summary>
            /// Writes the fields of one monitor entry. ID, name, data type, monitor type, parameter
            /// type and unit text always appear. Optional numbers appear only when set, and feature
            /// groups only with their abilities. The derived fields are SignallingHarmonic,
            /// IsFourthChannel, the default trend period and the interruption flag.
            /// </summary>
            private static void WriteConfig( StringWriter writer, MonitorConfig value, InstrumentAbilities abilities, double supplyFrequency )
            {
                if ( value.ID < 0 ) return;
                writer.WriteLine( "\t\t\t\t ID = {0},", value.ID );
                writer.WriteLine( "\t\t\t\t Name = '{0}',", EscapeLuaString( value.Name ) );
                writer.WriteLine( "\t\t\t\t DataType = '{0}',", value.ParameterDataType );
                writer.WriteLine( "\t\t\t\t MonitorType = {0},", (int)value.MonitorType );
                writer.WriteLine( "\t\t\t\t ParameterType = {0},", (int)value.ParameterType );
                // The unit text is derived from ParameterType, mirroring the mapping the reader
                // uses when ParameterType is absent.
                switch ( value.ParameterType )
                {
                    case MonitorParameterTypes.Voltage:
                        writer.WriteLine( "\t\t\t\t ParameterUnit = 'Voltage'," );
                        break;
                    case MonitorParameterTypes.Current:
                        writer.WriteLine( "\t\t\t\t ParameterUnit = 'Current'," );
                        break;
                    case MonitorParameterTypes.RealPower:
                    case MonitorParameterTypes.PowerFactor:
                    case MonitorParameterTypes.ReactivePower:
                        writer.WriteLine( "\t\t\t\t ParameterUnit = 'Power'," );
                        break;
                    default:
                        writer.WriteLine( "\t\t\t\t ParameterUnit = 'Other'," );
                        break;
                }

                if ( value.ParameterOffset != null )
                    writer.WriteLine( "\t\t\t\t ParameterOffset = {0},", value.ParameterOffset );

                if ( value.UpperLimit != null )
                    writer.WriteLine( "\t\t\t\t UpperLimit = {0},", value.UpperLimit );

                if ( value.UpperLimitTrip != null )
                    writer.WriteLine( "\t\t\t\t UpperLimitTrip = {0},", value.UpperLimitTrip );

                if ( value.UpperLimitHisteresis != null )
                    writer.WriteLine( "\t\t\t\t UpperLimitHisteresis = {0},", value.UpperLimitHisteresis );

                if ( value.LowerLimit != null )
                    writer.WriteLine( "\t\t\t\t LowerLimit = {0},", value.LowerLimit );

                if ( value.LowerLimitTrip != null )
                    writer.WriteLine( "\t\t\t\t LowerLimitTrip = {0},", value.LowerLimitTrip );

                if ( value.LowerLimitHisteresis != null )
                    writer.WriteLine( "\t\t\t\t LowerLimitHisteresis = {0},", value.LowerLimitHisteresis );


                if ( value.ActivationVoltage != null )
                    writer.WriteLine( "\t\t\t\t ActivationVoltage = {0},", value.ActivationVoltage );

                if ( value.ActivationCurrent != null )
                    writer.WriteLine( "\t\t\t\t ActivationCurrent = {0},", value.ActivationCurrent );

                if ( value.Mode != null )
                    writer.WriteLine( "\t\t\t\t Mode = {0},", value.Mode );

                // The threshold flags are non-nullable on read, so they are always written.
                writer.WriteLine( "\t\t\t\t MovingThresholds = {0},", value.IsMovingThreshold.ToString().ToLower() );
                writer.WriteLine( "\t\t\t\t ContinueThresholdUpdateOnExceedence = {0},", value.ContinueThresholdUpdateOnExceedence.ToString().ToLower() );
                writer.WriteLine( "\t\t\t\t IsFractionalThresholds = {0},", value.IsFractionalThresholds.ToString().ToLower() );

                if ( value.MinimumDuration != null )
                    writer.WriteLine( "\t\t\t\t MinimumDuration = {0},", value.MinimumDuration );

                if ( value.NextTriggerHoldOff != null )
                    writer.WriteLine( "\t\t\t\t NextTriggerHoldOff = {0},", value.NextTriggerHoldOff );

                // Waveform store periods are written only with AllowWaveformRecording.
                if ( abilities.AllowWaveformRecording )
                    if ( value.WaveStartPreStorePeriod != null )
                        writer.WriteLine( "\t\t\t\t WaveStartPreStorePeriod = {0},", value.WaveStartPreStorePeriod );

                if ( abilities.AllowWaveformRecording )
                    if ( value.WaveStartPostStorePeriod != null )
                        writer.WriteLine( "\t\t\t\t WaveStartPostStorePeriod = {0},", value.WaveStartPostStorePeriod );

                if ( abilities.AllowWaveformRecording )
                    if ( value.WaveStopPreStorePeriod != null )
                        writer.WriteLine( "\t\t\t\t WaveStopPreStorePeriod = {0},", value.WaveStopPreStorePeriod );

                if ( abilities.AllowWaveformRecording )
                    if ( value.WaveStopPostStorePeriod != null )
                        writer.WriteLine( "\t\t\t\t WaveStopPostStorePeriod = {0},", value.WaveStopPostStorePeriod );

                // Phasor store periods are written only with AllowSynchroPhasor, matching the
                // reader, which nulls them otherwise.
                if ( abilities.AllowSynchroPhasor )
                    if ( value.PhasorStartPreStorePeriod != null )
                        writer.WriteLine( "\t\t\t\t PhasorStartPreStorePeriod = {0},", value.PhasorStartPreStorePeriod );

                if ( abilities.AllowSynchroPhasor )
                    if ( value.PhasorStartPostStorePeriod != null )
                        writer.WriteLine( "\t\t\t\t PhasorStartPostStorePeriod = {0},", value.PhasorStartPostStorePeriod );

                if ( abilities.AllowSynchroPhasor )
                    if ( value.PhasorStopPreStorePeriod != null )
                        writer.WriteLine( "\t\t\t\t PhasorStopPreStorePeriod = {0},", value.PhasorStopPreStorePeriod );

                if ( abilities.AllowSynchroPhasor )
                    if ( value.PhasorStopPostStorePeriod != null )
                        writer.WriteLine( "\t\t\t\t PhasorStopPostStorePeriod = {0},", value.PhasorStopPostStorePeriod );

                if ( value.NumStartPreCycleStore != null )
                    writer.WriteLine( "\t\t\t\t NumStartPreCycleStore = {0},", value.NumStartPreCycleStore );

                if ( value.NumStartPostCycleStore != null )
                    writer.WriteLine( "\t\t\t\t NumStartPostCycleStore = {0},", value.NumStartPostCycleStore );

                if ( value.NumStopPreCycleStore != null )
                    writer.WriteLine( "\t\t\t\t NumStopPreCycleStore = {0},", value.NumStopPreCycleStore );

                if ( value.NumStopPostCycleStore != null )
                    writer.WriteLine( "\t\t\t\t NumStopPostCycleStore = {0},", value.NumStopPostCycleStore );


                // The relay state fields are written only with a ToggleRelay, and a null state is
                // written as false.
                if ( abilities.AllowDigitalOutputs )
                {
                    if ( value.ToggleRelay != null )
                    {
                        writer.WriteLine( "\t\t\t\t ToggleRelay = {0},", value.ToggleRelay );
                        writer.WriteLine( "\t\t\t\t RelayOffState = {0},", value.RelayOffState.GetValueOrDefault().ToString().ToLower() );
                        writer.WriteLine( "\t\t\t\t DisableAutoRelayReset = {0},", value.DisableAutoRelayReset.GetValueOrDefault().ToString().ToLower() );
                    }
                }

                // A count is written only when it is positive; a null count fails the comparison
                // and is skipped.
                if ( abilities.AllowEventModbus )
                    if ( value.ModbusNumCmdOnStart > 0 )
                        writer.WriteLine( "\t\t\t\t ModbusNumCmdOnStart = {0},", value.ModbusNumCmdOnStart );

                if ( abilities.AllowEventModbus )
                    if ( value.ModbusNumCmdOnStop > 0 )
                        writer.WriteLine( "\t\t\t\t ModbusNumCmdOnStop = {0},", value.ModbusNumCmdOnStop );

                if ( abilities.AllowEventModbus )
                    if ( value.ModbusServerAddress != null )
                        WriteArray( writer, "\t\t\t\t ModbusServerAddress", value.ModbusServerAddress, false );

                if ( abilities.AllowEventModbus )
                    if ( value.ModbusServerPort != null )
                        writer.WriteLine( "\t\t\t\t ModbusServerPort = {0},", value.ModbusServerPort );

                if ( abilities.AllowEventModbus )
                    if ( value.ModbusSlaveId != null )
                        writer.WriteLine( "\t\t\t\t ModbusSlaveId = {0},", value.ModbusSlaveId );

                if ( abilities.AllowEventModbus )
                    if ( value.ModbusIsCoilOnStart != null )
                        WriteArray( writer, "\t\t\t\t ModbusIsCoilOnStart", value.ModbusIsCoilOnStart, true );

                if ( abilities.AllowEventModbus )
                    if ( value.ModbusRegisterOnStart != null )
                        WriteArray( writer, "\t\t\t\t ModbusRegisterOnStart", value.ModbusRegisterOnStart, false );

                if ( abilities.AllowEventModbus )
                    if ( value.ModbusValueOnStart != null )
                        WriteArray( writer, "\t\t\t\t ModbusValueOnStart", value.ModbusValueOnStart, false );

                if ( abilities.AllowEventModbus )
                    if ( value.ModbusIsCoilOnStop != null )
                        WriteArray( writer, "\t\t\t\t ModbusIsCoilOnStop", value.ModbusIsCoilOnStop, true );

                if ( abilities.AllowEventModbus )
                    if ( value.ModbusRegisterOnStop != null )
                        WriteArray( writer, "\t\t\t\t ModbusRegisterOnStop", value.ModbusRegisterOnStop, false );

                if ( abilities.AllowEventModbus )
                    if ( value.ModbusValueOnStop != null )
                        WriteArray( writer, "\t\t\t\t ModbusValueOnStop", value.ModbusValueOnStop, false );

                // A Trend monitor without its own period gets 600000 written.
                if ( value.TrendPeriod != null )
                    writer.WriteLine( "\t\t\t\t TrendPeriod = {0},", value.TrendPeriod );
                else if ( value.MonitorType == MonitorTypes.Trend )
                    writer.WriteLine( "\t\t\t\t TrendPeriod = 600000," );

                if ( value.TransferFunction != null )
                    Serialize( writer, value.TransferFunction );

                if ( abilities.AllowWaveformRecording )
                    if ( value.StoreWaves != null )
                        writer.WriteLine( "\t\t\t\t StoreWaves = {0},", value.StoreWaves.ToString().ToLower() );

                if ( abilities.AllowWaveformRecording )
                    if ( value.StoreHyperWaves != null )
                        writer.WriteLine( "\t\t\t\t StoreHyperWaves = {0},", value.StoreHyperWaves.ToString().ToLower() );

                if ( abilities.AllowWaveformRecording )
                    if ( value.StoreHyperWavesOnStop != null )
                        writer.WriteLine( "\t\t\t\t StoreHyperWavesOnStop = {0},", value.StoreHyperWavesOnStop.ToString().ToLower() );

                if ( value.StoreCycles != null )
                    writer.WriteLine( "\t\t\t\t StoreCycles = {0},", value.StoreCycles.ToString().ToLower() );

                if ( value.StoreRms != null )
                    writer.WriteLine( "\t\t\t\t StoreRms = {0},", value.StoreRms.ToString().ToLower() );

                if ( value.StoreHarmonics != null )
                    writer.WriteLine( "\t\t\t\t StoreHarmonics = {0},", value.StoreHarmonics.ToString().ToLower() );

                if ( abilities.AllowSynchroPhasor )
                    if ( value.StorePhasors != null )
                        writer.WriteLine( "\t\t\t\t StorePhasors = {0},", value.StorePhasors.ToString().ToLower() );

                writer.WriteLine( "\t\t\t\t XTrigger = {0},", value.XTrigger.ToString().ToLower() );

                if ( value.IECConformance != null )
                    writer.WriteLine( "\t\t\t\t IECConformance = {0},", value.IECConformance );

                // Uses the ID constant defined at the top of the class; no other field of the
                // monitor is consulted.
                if ( value.ID == ThreePhaseVoltageInterruptionMonitorID )
                    writer.WriteLine( "\t\t\t\t IsThreePhaseInterruptionMonitor = true," );



                // The harmonic is the signalling frequency divided by the supply frequency,
                // rounded with Math.Round's default half-to-even rule. For example, 175 / 50 = 3.5
                // gives 4, and 216 / 50 = 4.32 gives 4.
                if ( value.MainsSignallingFrequency != null )
                {
                    writer.WriteLine( "\t\t\t\t MainsSignallingFrequency = {0},", value.MainsSignallingFrequency.Value );
                    writer.WriteLine( "\t\t\t\t SignallingHarmonic = {0},", (int) Math.Round( value.MainsSignallingFrequency.Value / supplyFrequency ) );
                }

                // The digital input fields need AllowDigitalInputs, and MonitorDigitalOutputs
                // additionally needs AllowDigitalOutputs and is written only when true.
                if ( abilities.AllowDigitalInputs )
                {
                    if ( abilities.AllowDigitalOutputs )
                        if ( value.MonitorDigitalOutputs.GetValueOrDefault() )
                            writer.WriteLine( "\t\t\t\t MonitorDigitalOutputs = true," );

                    if ( value.DigitalInclusionMask != null )
                        writer.WriteLine( "\t\t\t\t InclusionMask = {0},", value.DigitalInclusionMask );
                }

                if ( value.Limits != null )
                    WriteArray( writer, "Limits", value.Limits );

                if( value.Specialization != null )
                    WriteArray( writer, "\t\t\t\t Specialization", value.Specialization );

                // These flags are written only when true, and the reader treats a missing key as
                // null.
                if ( value.DisableFreqBlanking.GetValueOrDefault() )
                    writer.WriteLine( "\t\t\t\t DisableFreqBlanking = {0},", value.DisableFreqBlanking.ToString().ToLower() );
                if ( value.DisableFreqDurationExt.GetValueOrDefault() )
                    writer.WriteLine( "\t\t\t\t DisableFreqDurationExt = {0},", value.DisableFreqDurationExt.ToString().ToLower() );
                if ( value.VoltagePowerPhaseThreshold != null )
                    writer.WriteLine( "\t\t\t\t VoltagePowerPhaseThreshold = {0},", value.VoltagePowerPhaseThreshold );
                if ( value.DipBlankingSeconds != null )
                    writer.WriteLine( "\t\t\t\t DipBlankingSeconds = {0},", value.DipBlankingSeconds );


                // An explicit Channel takes precedence over DeriveChannel. IsFourthChannel is
                // written when the flag is set or when the channel equals CurrentChannel.I4.
                var channel = value.Channel ?? value.DeriveChannel();
                if ( channel != null )
                    writer.WriteLine( "\t\t\t\t Channel = {0},", channel );
                if ( value.IsFourthChannel.GetValueOrDefault() || channel == (int) CurrentChannel.I4 )
                    writer.WriteLine( "\t\t\t\t IsFourthChannel = true," );

                // The monitored parameter name is escaped, unlike the PMU names, which are only
                // checked.
                if ( value.ParameterToMonitor != null )
                    writer.WriteLine( "\t\t\t\t ParameterToMonitor = '{0}',", EscapeLuaString( value.ParameterToMonitor ) );

                if( value.MonitorDeltaValues.GetValueOrDefault() )
                    writer.WriteLine("\t\t\t\t MonitorDeltaValues = {0},", value.MonitorDeltaValues.ToString().ToLower() );

                if( value.AbsoluteLimitMode.GetValueOrDefault() )
                    writer.WriteLine("\t\t\t\t AbsoluteLimitMode = {0},", value.AbsoluteLimitMode.ToString().ToLower() );


                // Hyper-wave store durations are written only with AllowWaveformRecording.
                if ( abilities.AllowWaveformRecording )
                    if ( value.HyperWaveStorePreDuration != null )
                        writer.WriteLine( "\t\t\t\t HyperWaveStorePreDuration = {0},", value.HyperWaveStorePreDuration );

                if ( abilities.AllowWaveformRecording )
                    if ( value.HyperWaveStorePostDuration != null )
                        writer.WriteLine( "\t\t\t\t HyperWaveStorePostDuration = {0},", value.HyperWaveStorePostDuration );
            }

            /// <summary>
            /// Writes the transfer function subtable. Arguments are joined with commas, and null
            /// arguments give an empty table, {  }.
            /// </summary>
            private static void Serialize( StringWriter writer, TransferFunctionConfig value )
            {
                writer.WriteLine( "\t\t\t\t TransferFunction = {" );
                writer.WriteLine( $"\t\t\t\t\tType = '{EscapeLuaString( value.TransferFunctionName )}'," );
                writer.WriteLine( $"\t\t\t\t\tInitialValue = {value.InitialValue}," );
                writer.WriteLine( $"\t\t\t\t\tSettleTime = {value.SettleTime}," );
                writer.WriteLine( $"\t\t\t\t\tArguments = {{ {(value.Arguments != null ? value.Arguments.Concat( "," ) : string.Empty)} }}, " );
                writer.WriteLine( "\t\t\t\t }," );
            }

            /// <summary>
            /// Runs a standalone TrendFilters assignment, such as one produced by
            /// SerializeTrendFilters, and parses it. Null text or a missing table gives null. Lua
            /// errors propagate with no retry.
            /// </summary>
            public static TrendFilter[] DeserializeTrendFilters( string trendFilterString )
            {
                if ( trendFilterString == null )
                    return null;

                var tableFromLua = new Script();
                tableFromLua.DoString( trendFilterString );
                if ( !( tableFromLua.Globals[ "TrendFilters" ] is Table trendFilterTable ) )
                    return null;

                return DeserializeTrendFilters( trendFilterTable );
            }

            /// <summary>
            /// Numeric class codes written as ParameterClass for IO expander output channels.
            /// </summary>
            private enum ParameterClass
            {
                Other = 0,
                Voltage = 1,
                Current = 2,
                Power = 3,
            }
        }


        /// <summary>
        /// Writes and reads the single packetizer settings file at Constants.PacketizerConfigPath.
        /// </summary>
        public static class PacketizerConfigSerializer
        {
            /// <summary>
            /// Rewrites the whole file. Nullable numbers become nil, PmuTimeBase 0 is written as
            /// 1000000, and InterpreterControlPeriod is written only when interpreter control is
            /// enabled. Like the timer writer, it formats with the current culture.
            /// </summary>
            public static void Serialize( PacketizerConfig config )
            {
                var sw = new StringWriter();
                sw.WriteLine( "PacketizerConfig = {" );
                sw.WriteLine( "\tUseIecAggregationMethod = {0},", config.UseIecAggregationMethod.ToString().ToLower() );
                sw.WriteLine( "\tDisableBillingAutoLatch = {0},", config.DisableBillingAutoLatch.ToString().ToLower() );
                sw.WriteLine( "\tEnableInterpreter = {0},", config.EnableInterpreter.ToString().ToLower() );
                sw.WriteLine( "\tDisableConfigRelayToggling = {0},", config.DisableConfigRelayToggling.ToString().ToLower() );
                sw.WriteLine( "\tDoCurrentFlicker = {0},", config.DoCurrentFlicker.ToString().ToLower() );
                // For the nullable values, the null-conditional chain falls back to the literal
                // nil; the bool? tag lowercases to true or false.
                sw.WriteLine( "\tSampledValuesAppId = {0},", config.SampledValuesAppId?.ToString().ToLower() ?? "nil" );
                sw.WriteLine( "\tSampledValuesVLanId = {0},", config.SampledValuesVLanId?.ToString().ToLower() ?? "nil" );
                sw.WriteLine( "\tSampledValuesVLanPriority = {0},", config.SampledValuesVLanPriority?.ToString().ToLower() ?? "nil" );
                sw.WriteLine( "\tSampledValuesVLanTag = {0},", config.SampledValuesVLanTag?.ToString().ToLower() ?? "nil" );
                if ( config.SampledValuesDestAddress != null )
                    sw.WriteLine( "\tSampledValuesDestAddress = {{ {0} }},", config.SampledValuesDestAddress.Concat(","));
                sw.WriteLine( "\tHandleCycleEventsEarly = {0},", config.HandleCycleEventsEarly.ToString().ToLower() );
                sw.WriteLine( "\tEnableInterpreterCycleHandling = {0},", config.EnableInterpreterCycleHandling.ToString().ToLower() );
                sw.WriteLine( "\tEnableInterpreterControl = {0},", config.EnableInterpreterControl.ToString().ToLower() );
                sw.WriteLine( "\tFixedSynchroPhasorWindow = {0},", config.FixedSynchroPhasorWindow.ToString().ToLower() );
                sw.WriteLine( "\tStartOn3SBoundary = {0},", config.StartOn3SBoundary.ToString().ToLower() );
                sw.WriteLine( "\tRelaySemiLatchMode = {0},", config.RelaySemiLatchMode.ToString().ToLower() );
                sw.WriteLine( "\tPmuLowLatencyMode = {0},", config.PmuLowLatencyMode.ToString().ToLower() );
                sw.WriteLine( "\tPmuLatencyLoggingThresholdMs = {0},", config.PmuLatencyLoggingThresholdMs?.ToString() ?? "nil" );
                sw.WriteLine( "\tRequireInterpreterLoadedBeforeStartup = {0},", config.RequireInterpreterLoadedBeforeStartup.ToString().ToLower() );
                sw.WriteLine( "\tPmuTimeBase = {0},", config.PmuTimeBase == 0 ? 1000000 : config.PmuTimeBase );

                if ( config.SampledValuesInterface != null )
                    sw.WriteLine( "\tSampledValuesInterface = '{0}',", EscapeLuaString( config.SampledValuesInterface ) );

                if ( config.EnableInterpreterControl )
                    sw.WriteLine( "\tInterpreterControlPeriod = {0},", config.InterpreterControlPeriod );

                if ( config.VoltageHarmCorrection != null )
                    sw.WriteLine( "\tVoltageHarmCorrection = {{ {0} }} ,", config.VoltageHarmCorrection.Concat( "," ) );

                if ( config.CurrentSensorHarmCorrection != null )
                    sw.WriteLine( "\tCurrentSensorHarmCorrection = {{ {0} }} ,", config.CurrentSensorHarmCorrection.Concat( "," ) );

                sw.WriteLine( "}" );

                File.WriteAllText( Constants.PacketizerConfigPath, sw.ToString() );
            }

            /// <summary>
            /// A missing file, or text without a PacketizerConfig table, gives a default
            /// PacketizerConfig. A missing PmuTimeBase gives 1000000, the same value the writer
            /// substitutes for 0. Lua errors propagate, with no retry loop.
            /// </summary>
            public static PacketizerConfig Deserialize()
            {
                if ( !File.Exists( Constants.PacketizerConfigPath ) )
                    return new PacketizerConfig();

                var text = File.ReadAllText( Constants.PacketizerConfigPath );

                var tableFromLua = new Script();
                tableFromLua.DoString( text );
                if ( !( tableFromLua.Globals[ "PacketizerConfig" ] is Table t ) )
                    return new PacketizerConfig();

                var s = new PacketizerConfig
                        {
                            UseIecAggregationMethod = t.ValueOrDefault<bool>( "UseIecAggregationMethod" ),
                            DisableBillingAutoLatch = t.ValueOrDefault<bool>( "DisableBillingAutoLatch" ),
                            EnableInterpreter = t.ValueOrDefault<bool>( "EnableInterpreter" ),
                            DisableConfigRelayToggling = t.ValueOrDefault<bool>( "DisableConfigRelayToggling" ),
                            VoltageHarmCorrection = t.ReadArray<float, double>( "VoltageHarmCorrection", mayBeNull: true ),
                            CurrentSensorHarmCorrection = t.ReadArray<float, double>( "CurrentSensorHarmCorrection", mayBeNull: true ),
                            HandleCycleEventsEarly = t.ValueOrDefault<bool>( "HandleCycleEventsEarly" ),
                            DoCurrentFlicker = t.ValueOrDefault<bool>( "DoCurrentFlicker" ),
                            SampledValuesAppId = t.ValueOrDefault<short?>( "SampledValuesAppId" ),
                            SampledValuesVLanId = t.ValueOrDefault<ushort?>( "SampledValuesVLanId" ),
                            SampledValuesVLanPriority = t.ValueOrDefault<byte?>( "SampledValuesVLanPriority" ),
                            SampledValuesVLanTag = t.ValueOrDefault<bool?>( "SampledValuesVLanTag" ),
                            SampledValuesDestAddress = t.ReadArray<byte, double>( "SampledValuesDestAddress", mayBeNull: true ),
                            EnableInterpreterCycleHandling = t.ValueOrDefault<bool>( "EnableInterpreterCycleHandling" ),
                            EnableInterpreterControl = t.ValueOrDefault<bool>( "EnableInterpreterControl" ),
                            SampledValuesInterface = t.ValueOrDefault<string>( "SampledValuesInterface" ),
                            InterpreterControlPeriod = t.ValueOrDefault<int>( "InterpreterControlPeriod" ),
                            FixedSynchroPhasorWindow = t.ValueOrDefault<bool>( "FixedSynchroPhasorWindow" ),
                            StartOn3SBoundary = t.ValueOrDefault<bool>( "StartOn3SBoundary" ),
                            RelaySemiLatchMode = t.ValueOrDefault<bool>( "RelaySemiLatchMode" ),
                            PmuLowLatencyMode = t.ValueOrDefault<bool>( "PmuLowLatencyMode" ),
                            PmuLatencyLoggingThresholdMs = t.ValueOrDefault<float?>( "PmuLatencyLoggingThresholdMs" ),
                            RequireInterpreterLoadedBeforeStartup = t.ValueOrDefault<bool>( "RequireInterpreterLoadedBeforeStartup" ),
                            PmuTimeBase = t.ValueOrDefault<int?>( "PmuTimeBase" ) ?? 1000000,
                        };

                return s;
            }

        }
    }
}
