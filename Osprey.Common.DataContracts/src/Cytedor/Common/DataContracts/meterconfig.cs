/*
 * Holds one meter point's serializable measurement configuration: channel scaling, declared and
 * rated levels, analysis switches and the monitors to run. Create builds an instance from a
 * MeterPoint, a MeteringConfig (with more settings when it is a MeteringConfigExt) and a flat
 * MonitorConfig array, sorting the monitors into per-type slots; commissioning mode turns most
 * analysis switches off and keeps no monitors. GetMonitorEnumerator walks those slots back out in
 * a fixed order and writes each monitor's MonitorType from the slot it sits in; GetMonitor and
 * GetAllMonitors build on it, with GetMonitor caching by ID. CreateScaleFactors and
 * GetDeclaredVoltage turn the stored values back into engineering units.
 */
#nullable enable
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using Newtonsoft.Json;

namespace Osprey.Common.DataContracts;

/// <summary>
/// Members marked DataMember form the serialized contract; the NonSerialized/JsonIgnore fields are
/// runtime state that every deserialized copy starts without.
/// </summary>
[Serializable]
[DataContract]
public class MeterConfig
{
    /// <summary>
    /// Backing store for CurrentSensorTypes; stays null until the property is first read or
    /// assigned, and once set always holds exactly four entries.
    /// </summary>
    private CurrentSensorTypes[] _currentSensorTypes;

    /// <summary>
    /// Lookup cache for GetMonitor keyed by monitor ID, holding null for IDs that were searched and
    /// not found. Entries are never removed, so reassigning the monitor arrays after a lookup
    /// leaves earlier results in place. Deserializers that skip field initializers can leave it
    /// null, which is why GetMonitor re-creates it with ??=.
    /// </summary>
    [JsonIgnore]
    [NonSerialized]
    private Dictionary<int, MonitorConfig> _monitorConfigCache = new();

    /// <summary>
    /// Create copies this and the other small-signal settings below from a MeteringConfigExt only;
    /// with a plain MeteringConfig they stay null or false.
    /// </summary>
    [DataMember]
    public int? SmallSignalVoltageCutoff;
    /// <summary>
    /// Cutoff frequency of the small signal filter. Expected values are: 5 (default), 10, 15, 25 Hz.
    /// </summary>
    [DataMember]
    public int? SmallSignalFreqCutoff;
    /// <summary>
    /// Cutoff for the (smallish) signals to be removed by the cutoff filter, units are b-rated currents
    /// </summary>
    [DataMember]
    public int? SmallSignalCurrentCutoff;
    [DataMember]
    public bool EnableSmallSignals { set; get; }
    [DataMember]
    public bool SmallSignalsAutoHD { set; get; }
    [DataMember]
    public bool SmallSignalsAlwaysRecord { set; get; }
    [DataMember]
    public int? SmallSignalsHDStartHz { set; get; }
    /// <summary>
    /// Oscillation power cutoffs, copied by Create from a MeteringConfigExt and left null
    /// otherwise.
    /// </summary>
    [DataMember]
    public double? OscActivePowerCutoff;
    [DataMember]
    public double? OscReactivePowerCutoff;
    /// <summary>
    /// Copied by Create from a MeteringConfigExt; null means no value was given.
    /// </summary>
    [DataMember]
    public int? MaxEventsPerHour;
    /// <summary>
    /// Runtime-only flag: excluded from binary, data-contract and JSON serialization, so every
    /// deserialized copy starts at false.
    /// </summary>
    [NonSerialized] [JsonIgnore] public bool GainsComputed = false;
    /// <summary>
    /// Runtime-only, kept apart from the serialized DigitalInThreshold; every deserialized copy
    /// starts with null here.
    /// </summary>
    [NonSerialized] [JsonIgnore] public int? DigitalInThresholdRaw = null;
    [DataMember]
    public int? VGain13;
    [DataMember]
    public int? VGain4;
    [DataMember]
    public int? IGain13;
    [DataMember]
    public int? IGain4;
    /// <summary>
    /// Create stores its commissioningMode argument here, so a serialized config records whether
    /// its analysis features were suppressed when it was built.
    /// </summary>
    [DataMember]
    public bool? CommissioningMode;

    /// <summary>
    /// Parameterless constructor used by Create; every field starts at its default and the lazy
    /// members fill themselves on first use.
    /// </summary>
    public MeterConfig()
    {
    }

    /// <summary>
    /// Create copies this from MeterPoint.Id and GetMeterPoint copies it back.
    /// </summary>
    [DataMember]
    public int MeterPointID { get; set; }

    [DataMember]
    public int ConfigID { get; set; }

    [DataMember]
    public string? MeterPointName { get; set; }

    [DataMember]
    public string? Description { get; set; }

    [DataMember]
    public bool IsCurrentMeter { get; set; }

    /// <summary>
    /// Create casts MeterPoint.TopologyId straight to this enum and GetMeterPoint casts it back to
    /// int; IsDelta tests it.
    /// </summary>
    [DataMember]
    public MeterPointTopologyEnum Topology { get; set; }

    /// <summary>
    /// This and the two duplicate flags below are set only from a MeteringConfigExt and stay false
    /// otherwise.
    /// </summary>
    [DataMember]
    public bool IsThreeWireV { get; set; }

    [DataMember]
    public bool DuplicateV0ToV12 { get; set; }

    [DataMember]
    public bool DuplicateV0ToV3 { get; set; }

    /// <summary>
    /// Create fills this with a fresh array via ToArray from the MeteringConfigExt's value; it
    /// stays null for a plain MeteringConfig or when the source is null.
    /// </summary>
    [DataMember]
    public bool[] IgnorePhase { get; set; }

    /// <summary>
    /// The trend and harmonics switches from here to EnableVariableTimeHarmonics are all forced to
    /// false by Create in commissioning mode.
    /// </summary>
    [DataMember]
    public bool Enable10MinTrend { get; set; }

    [DataMember]
    public bool Enable3SecTrend { get; set; }

    [DataMember]
    public bool EnableVariableBlockTrend { get; set; }

    [DataMember]
    public bool EnableVariableTimeTrend { get; set; }

    [DataMember]
    public bool Enable10MinHarmonics { get; set; }

    [DataMember]
    public bool Enable3SecHarmonics { get; set; }

    [DataMember]
    public bool EnableVariableBlockHarmonics { get; set; }

    [DataMember]
    public bool EnableVariableTimeHarmonics { get; set; }

    [DataMember]
    public bool EnableBilling { get; set; }

    [DataMember]
    public bool EnableGridFlicker { get; set; }

    /// <summary>
    /// Integer form of SynchroPhasorPeriodDouble, truncated toward zero by Create; null whenever
    /// the double is null.
    /// </summary>
    [DataMember]
    public int? SynchroPhasorPeriod { get; set; }

    [DataMember]
    public bool EnableMinMax { get; set; }

    [DataMember]
    public bool EnableSynchroPhasors { get; set; }

    /// <summary>
    /// These nullable statistics flags are set by Create only from a MeteringConfigExt, where they
    /// become false in commissioning mode or when the source is null; with a plain MeteringConfig
    /// they stay null.
    /// </summary>
    [DataMember]
    public bool? ComputeBesf { get; set; }
    
    [DataMember] 
    public bool? ComputeDaily10MStats { get; set; }
    
    [DataMember]
    public bool? ComputeDaily3SStats { get; set; }

    [DataMember]
    public bool? ComputeHourly3SStats { get; set; }
    
    [DataMember]
    public bool? Compute3SStatsOnly { get; set; }

    /// <summary>
    /// Copied unchanged from a MeteringConfigExt; null otherwise.
    /// </summary>
    [DataMember]
    public string? StatsTimezone { get; set; }

    [DataMember]
    public bool? ComputeFcas { get; set; }

    /// <summary>
    /// Still written by Create, gated by commissioning mode like the other synchrophasor switches.
    /// </summary>
    [DataMember]
    [Obsolete]
    public bool IsRealtimeSynchroPhasorUnit { get; set; }

    [DataMember]
    public bool EnableFrequencyTrend { get; set; }

    /// <summary>
    /// Create sets this from VarBlocksPerPeriod, using 0 when that is null.
    /// </summary>
    [DataMember]
    public int VariableTrendBlocksPerPeriod { get; set; }

    [DataMember]
    public int VariableTrendMinutesPerPeriod { get; set; }

    /// <summary>
    /// Set by Create from the meter point's supply frequency and read back by SupplyFrequency; the
    /// two mappings must be changed together.
    /// </summary>
    [DataMember]
    public int CyclesPerBlock { get; set; }

    /// <summary>
    /// This and CtRatios are passed to ScaleFactors by CreateScaleFactors and may be null if the
    /// source config had none.
    /// </summary>
    [DataMember]
    public float[] VtRatios { get; set; }

    [DataMember]
    public float[] CtRatios { get; set; }

    [DataMember]
    public CurrentChannel? DerivedCurrentChannel { get; set; }

    /// <summary>
    /// Copied by Create from MeteringConfig.SubsampleRate.
    /// </summary>
    [DataMember]
    public int WaveSubsampleRate { get; set; }

    [DataMember]
    public bool CompressWaveforms { get; set; }

    [DataMember]
    public string? ConfigKey { get; set; }

    [DataMember]
    public int VoltageLevel { get; set; }

    [DataMember]
    public int ServiceProviderId { get; set; }

    /// <summary>
    /// Four per-channel declared voltages in digital units, made by Create with
    /// ScaleFactors.VoltageToDigital and Math.Round; index 3 is replaced from DeclaredVoltage4 when
    /// a MeteringConfigExt is given.
    /// </summary>
    [DataMember]
    public int[] DeclaredVoltage { get; set; }

    /// <summary>
    /// The same declared voltages in volts before conversion; GetDeclaredVoltage returns these
    /// directly when present instead of converting DeclaredVoltage back.
    /// </summary>
    [DataMember]
    public float[]? DeclaredVoltageFloats { get; set; }

    /// <summary>
    /// Four per-channel rated currents in digital units; Create sets this and RatedCurrentFloats
    /// only when IsCurrentMeter is true, so both stay null otherwise.
    /// </summary>
    [DataMember]
    public int[] RatedCurrent { get; set; }

    [DataMember]
    public float[]? RatedCurrentFloats { get; set; }

    /// <summary>
    /// Always exactly four entries. The setter throws ArgumentException for null or any other
    /// length, so a deserializer that assigns through it fails on a wrong-sized array, and Create
    /// fails if the MeteringConfig supplies one.
    /// </summary>
    [DataMember]
    public CurrentSensorTypes[] CurrentSensorTypes
    {
        // First read allocates four default-valued entries, so the getter never returns null, even
        // on an instance where nothing was ever assigned.
        get => this._currentSensorTypes ??= new CurrentSensorTypes[4];
        set => this._currentSensorTypes = value is null || value.Length != 4
            ? throw new ArgumentException(nameof(CurrentSensorTypes))
            : value;
    }

    /// <summary>
    /// Integer supply frequency inferred from CyclesPerBlock, the reverse of Create's switch. 5
    /// gives 17, 10 gives 50, 12 gives 60 and 80 gives 400; any other value returns CyclesPerBlock
    /// * 5, e.g. 20 gives 100. Since Create's default branch divides by 5 with integer division,
    /// only multiples of 5 come back unchanged. GetMeterPoint casts this result directly to
    /// SupplyFrequenciesEnum.
    /// </summary>
    public int SupplyFrequency
    {
        get
        {
            switch (this.CyclesPerBlock)
            {
                case 5:
                    return 17;
                case 10:
                    return 50;
                case 12:
                    return 60;
                case 80:
                    return 400;
                default:
                    return this.CyclesPerBlock * 5;
            }
        }
    }

    /// <summary>
    /// The per-type monitor arrays below are assigned by Create only when at least one monitor of
    /// that type was found, so an absent type is null rather than an empty array;
    /// GetMonitorEnumerator skips null arrays.
    /// </summary>
    [DataMember]
    public MonitorConfig[]? CycleMonitors { get; set; }

    [DataMember]
    public MonitorConfig[]? SynchroPhasorMonitors { get; set; }

    [DataMember]
    public MonitorConfig[]? SignalMonitors { get; set; }

    [DataMember]
    public MonitorConfig[]? ThreePhaseMonitors { get; set; }

    [DataMember]
    public MonitorConfig[]? SpikeMonitors { get; set; }

    [DataMember]
    public MonitorConfig[]? BlockMonitors { get; set; }

    [DataMember]
    public MonitorConfig[]? OscillationPhasorMonitors { get; set; }

    [DataMember]
    public MonitorConfig[]? BlockHarmMonitors { get; set; }

    [DataMember]
    public MonitorConfig[]? HyperTransientMonitors { get; set; }

    [DataMember]
    public MonitorConfig[]? TrendMonitors { get; set; }

    /// <summary>
    /// Single-slot monitors: when Create receives more than one monitor of one of these types, the
    /// last one in the input array wins.
    /// </summary>
    [DataMember]
    public MonitorConfig? MainsSignallingMonitor { get; set; }

    [DataMember]
    public MonitorConfig? SmallSignalsMonitorV { get; set; }

    [DataMember]
    public MonitorConfig? SmallSignalsMonitorI { get; set; }

    [DataMember]
    public MonitorConfig? DigitalIOMonitor { get; set; }

    [DataMember]
    public MonitorConfig? RapidVoltageChangeMonitor { get; set; }

    [DataMember]
    public MonitorConfig? TimerMonitor { get; set; }

    /// <summary>
    /// Create never fills this and GetMonitorEnumerator does not walk it.
    /// </summary>
    [DataMember]
    public MonitorConfig[]? UserDefinedMonitors { get; set; }

    [DataMember]
    public bool[]? InvertCurrentChannel { get; set; }

    [DataMember]
    public int[]? VoltageChannelMap { get; set; }

    [DataMember]
    public int[]? CurrentChannelMap { get; set; }

    /// <summary>
    /// Exact supply frequency copied from the meter point; Create divides the synchrophasor period
    /// by it.
    /// </summary>
    [DataMember]
    public double SupplyFrequencyDouble { get; set; }

    /// <summary>
    /// Create never sets this; only TrendFilterString is copied from a MeteringConfigExt.
    /// </summary>
    [DataMember]
    public TrendFilter[]? TrendFilters { get; set; }

    [DataMember]
    public string? TrendFilterString { get; set; }

    [DataMember]
    public HarmonicLinearization? CTLinearization { get; set; }

    [DataMember]
    public HarmonicLinearization? CSLinearization { get; set; }

    [DataMember]
    public HarmonicLinearization? VoltageLinearization { get; set; }

    [DataMember]
    public HarmonicLinearization? CTLinearization4 { get; set; }

    [DataMember]
    public HarmonicLinearization? CSLinearization4 { get; set; }

    [DataMember]
    public HarmonicLinearization? VoltageLinearization4 { get; set; }

    [DataMember]
    public bool EnableFreqBands10M { get; set; }

    [DataMember]
    public bool EnableFreqBands3S { get; set; }

    [DataMember]
    public bool EnableFreqBandsVarBlock { get; set; }

    [DataMember]
    public bool EnableFreqBandsVarTime { get; set; }

    [DataMember]
    public bool EnableContinuousWaveRec { get; set; }

    [DataMember]
    public bool EnableContinuousCycleRec { get; set; }

    [DataMember]
    public bool ContWaveEnableCurrent { get; set; }
    
    [DataMember]
    public int? ContWaveMaxChan { get; set; }
    
    [DataMember]
    public int? ContWaveNumComponentsV { get; set; }
    
    [DataMember]
    public int? ContWaveNumComponentsI { get; set; }

    [DataMember]
    public bool MinMaxOnCycleData { get; set; }

    [DataMember]
    public bool ComputeEmmissionHarmonics { get; set; }

    [DataMember]
    public bool EnableTimeSyncEvents { get; set; }

    [DataMember]
    public int? TimeSyncEventRelay { get; set; }

    [DataMember]
    public bool? TimeSyncEventStrict { get; set; }

    [DataMember]
    public bool ItalianRegDipClassification { get; set; }

    [DataMember]
    public bool EnableVoltageAnonomaly { get; set; }

    /// <summary>
    /// The digital I/O name and default-state lists are copied by reference from a
    /// MeteringConfigExt and stay null for a plain MeteringConfig.
    /// </summary>
    [DataMember]
    public List<string>? DigitalInputNames { get; set; }

    [DataMember]
    public List<string>? DigitalInputZeroStateNames { get; set; }

    [DataMember]
    public List<string>? DigitalInputOneStateNames { get; set; }

    [DataMember]
    public List<bool>? DigitalInputDefaultStates { get; set; }

    [DataMember]
    public List<string>? DigitalOutputNames { get; set; }

    [DataMember]
    public List<string>? DigitalOutputZeroStateNames { get; set; }

    [DataMember]
    public List<string>? DigitalOutputOneStateNames { get; set; }

    [DataMember]
    public List<bool>? DigitalOutputDefaultStates { get; set; }

    /// <summary>
    /// Set by Create from the MeteringConfigExt's CreationTime via DuoData.ConvertTimestamp; stays
    /// 0 for a plain MeteringConfig.
    /// </summary>
    [DataMember]
    public long Timestamp { get; set; }

    /// <summary>
    /// Null unless Create copies the list from a MeteringConfigExt.
    /// </summary>
    [DataMember]
    public List<IOExpanderOutputChannelType> IoExpanderOutputChannels { get; set; } = null;

    [DataMember]
    public List<IOExpanderInputChannelType> IoExpanderInputChannels { get; set; } = null;

    [DataMember]
    public int[]? MainsSignallingFreqs { get; set; }

    /// <summary>
    /// Computed by Create as the cycle interval times 1000 divided by SupplyFrequencyDouble; see
    /// Create for worked values.
    /// </summary>
    [DataMember]
    public double? SynchroPhasorPeriodDouble { get; set; }

    /// <summary>
    /// Set by Create to false in commissioning mode or when the source is null; stays null without
    /// a MeteringConfigExt.
    /// </summary>
    [DataMember]
    public bool? OscillationPhasorsEnabled { get; set; }

    [DataMember]
    public double? OscillationPhasorMinFreq { get; set; }
    
    [DataMember]
    public bool? OscillationPhasorsMagCompensation { get; set; }

    [DataMember]
    public bool? DisableOscillationPhasorsHigh { get; set; }

    [DataMember]
    public bool? DisableOscillationPhasorsMid { get; set; }

    [DataMember]
    public bool? DisableOscillationPhasorsLow { get; set; }

    [DataMember]
    public double? OscillationPhasorMaxFreq { get; set; }

    [DataMember]
    public bool? EnableOscillationPhasorTransmission { get; set; }

    [DataMember]
    public bool? EnableSynchroPhasorTransmission { get; set; }

    [DataMember]
    public double? PmuFreqFilterThreshold { get; set; }

    [DataMember]
    public int? PmuStationID { get; set; }
    
    [DataMember]
    public string? PmuStationName { get; set; }

    [DataMember]
    public string? PmuName { get; set; }
    
    [DataMember]
    public bool EnableUserDefinedTypes { get; set; }

    [DataMember]
    public int[]? UserDefinedTypeIds {get; set;}

    [DataMember]
    public string? Base64LuaExtras { get; set; }

    /// <summary>
    /// Full-scale values for channels 1 to 3 and channel 4; 0 means unset, and CreateScaleFactors
    /// replaces each 0 with 660, 6.5 or 1.5 before use.
    /// </summary>
    [DataMember]
    public double FullScaleVoltage13 { get; set; }

    [DataMember]
    public double FullScaleCurrentSensor13 { get; set; }

    [DataMember]
    public double FullScaleCurrentTransducer13 { get; set; }

    [DataMember]
    public double FullScaleVoltage4 { get; set; }

    [DataMember]
    public double FullScaleCurrentSensor4 { get; set; }

    [DataMember]
    public double FullScaleCurrentTransducer4 { get; set; }

    [DataMember]
    public double? DigitalInThreshold { get; set; }

    /// <summary>
    /// Unconditionally overwrites all six full-scale values with the same constants
    /// CreateScaleFactors uses only for zero values, discarding any configured ones.
    /// </summary>
    public void SetLegacyScaleFactors()
    {
        FullScaleVoltage13 = 660; FullScaleVoltage4 = 660;
        FullScaleCurrentSensor13 = 6.5; FullScaleCurrentSensor4 = 6.5;
        FullScaleCurrentTransducer13 = 1.5; FullScaleCurrentTransducer4 = 1.5;
    }

    /// <summary>
    /// Builds ScaleFactors from the ratios, sensor types and full-scale values. It writes the
    /// defaults back into this object, so a later serialization stores them. Example:
    /// FullScaleVoltage13 = 0 and FullScaleVoltage4 = 400 pass 660 and 400 and leave
    /// FullScaleVoltage13 at 660.
    /// </summary>
    public ScaleFactors CreateScaleFactors()
    {
        if (FullScaleVoltage13 == 0)
            FullScaleVoltage13 = 660;
        if (FullScaleVoltage4 == 0)
            FullScaleVoltage4 = 660;
        if (FullScaleCurrentSensor13 == 0)
            FullScaleCurrentSensor13 = 6.5;
        if (FullScaleCurrentSensor4 == 0)
            FullScaleCurrentSensor4 = 6.5;
        if (FullScaleCurrentTransducer13 == 0)
            FullScaleCurrentTransducer13 = 1.5;
        if (FullScaleCurrentTransducer4 == 0)
            FullScaleCurrentTransducer4 = 1.5;
        // Goes through the CurrentSensorTypes property rather than the field, so the sensor types
        // passed are never null (four defaults if none were set); VtRatios and CtRatios are passed
        // as they are.
        return new ScaleFactors(VtRatios, CtRatios, this.CurrentSensorTypes, FullScaleVoltage13, FullScaleVoltage4,
            FullScaleCurrentSensor13, FullScaleCurrentSensor4, FullScaleCurrentTransducer13, FullScaleCurrentTransducer4);
    }

    /// <summary>
    /// Finds a monitor by ID: 57 returns a new placeholder each call without touching the cache or
    /// arrays, so a stored monitor with ID 57 is never returned here. Other IDs are served from the
    /// cache, or searched with GetMonitorEnumerator and cached, misses included as null. With
    /// duplicate IDs the first in enumerator order wins.
    /// </summary>
    public MonitorConfig? GetMonitor(int monitorId)
    {
        // The relay state monitor has special meaning, this is not an actual monitor but a flag to indicate
        // that we wish to capture this information in our meter config.
        if (monitorId == 57)
        {
            return new MonitorConfig() {ID = 57};
        }

        // Re-creates the cache when deserialization left it null before reading it.
        if ((_monitorConfigCache ??= new()).TryGetValue(monitorId, out var monitorConfig))
            return monitorConfig;

        // FirstOrDefault stops the lazy enumerator at the match, so only monitors up to it get
        // their MonitorType rewritten. When EnableTimeSyncEvents is true, ID 64 matches the
        // placeholder the enumerator creates, and that one instance is then cached and returned on
        // later calls.
        monitorConfig = GetMonitorEnumerator().FirstOrDefault((MonitorConfig x) => x.ID == monitorId);
        _monitorConfigCache[monitorId] = monitorConfig;
        return monitorConfig;
    }

    /// <summary>
    /// Runs the whole enumerator, so every stored monitor has its MonitorType rewritten; the list
    /// includes the ID 64 placeholder when EnableTimeSyncEvents is true and never an ID 57
    /// placeholder.
    /// </summary>
    public List<MonitorConfig> GetAllMonitors()
    {
        return this.GetMonitorEnumerator().ToList<MonitorConfig>();
    }

    /// <summary>
    /// Lazy iterator over all stored monitors in a fixed order: the ten arrays Cycle,
    /// SynchroPhasor, Signal, ThreePhase, Spike, OscillationPhasor, Block, BlockHarm, Trend,
    /// HyperTransient, then the single MainsSignalling, SmallSignalsV, SmallSignalsI, DigitalIO,
    /// RapidVoltageChange and Timer monitors. As a side effect it writes each monitor's MonitorType
    /// from the slot it is stored in, so types are set again on configs whose monitors lack them.
    /// Nothing runs until the caller iterates.
    /// </summary>
    public IEnumerable<MonitorConfig> GetMonitorEnumerator()
    {
        if (this.CycleMonitors != null)
        {
            foreach (MonitorConfig mon in this.CycleMonitors)
            {
                mon.MonitorType = MonitorTypes.Cycle;
                yield return mon;
            }
        }

        if (this.SynchroPhasorMonitors != null)
        {
            foreach (MonitorConfig mon in this.SynchroPhasorMonitors)
            {
                mon.MonitorType = MonitorTypes.SynchroPhasor;
                yield return mon;
            }
        }

        if (this.SignalMonitors != null)
        {
            foreach (MonitorConfig mon in this.SignalMonitors)
            {
                mon.MonitorType = MonitorTypes.Signal;
                yield return mon;
            }
        }

        if (this.ThreePhaseMonitors != null)
        {
            foreach (MonitorConfig mon in this.ThreePhaseMonitors)
            {
                mon.MonitorType = MonitorTypes.ThreePhase;
                yield return mon;
            }
        }

        if (this.SpikeMonitors != null)
        {
            foreach (MonitorConfig mon in this.SpikeMonitors)
            {
                mon.MonitorType = MonitorTypes.Spike;
                yield return mon;
            }
        }

        if (this.OscillationPhasorMonitors != null)
        {
            foreach (MonitorConfig mon in this.OscillationPhasorMonitors)
            {
                mon.MonitorType = MonitorTypes.OscillationPhasor;
                yield return mon;
            }
        }

        if (this.BlockMonitors != null)
        {
            foreach (MonitorConfig mon in this.BlockMonitors)
            {
                mon.MonitorType = MonitorTypes.Block;
                yield return mon;
            }
        }

        if (this.BlockHarmMonitors != null)
        {
            foreach (MonitorConfig mon in this.BlockHarmMonitors)
            {
                mon.MonitorType = MonitorTypes.BlockHarm;
                yield return mon;
            }
        }

        if (this.TrendMonitors != null)
        {
            foreach (MonitorConfig mon in this.TrendMonitors)
            {
                mon.MonitorType = MonitorTypes.Trend;
                yield return mon;
            }
        }

        if (this.HyperTransientMonitors != null)
        {
            foreach (MonitorConfig mon in this.HyperTransientMonitors)
            {
                mon.MonitorType = MonitorTypes.HyperTransient;
                yield return mon;
            }
        }

        if (this.MainsSignallingMonitor != null)
        {
            this.MainsSignallingMonitor.MonitorType = MonitorTypes.MainsSignalling;
            yield return this.MainsSignallingMonitor;
        }

        if (this.SmallSignalsMonitorV != null)
        {
            this.SmallSignalsMonitorV.MonitorType = MonitorTypes.SmallSignalsV;
            yield return this.SmallSignalsMonitorV;
        }

        if (this.SmallSignalsMonitorI != null)
        {
            this.SmallSignalsMonitorI.MonitorType = MonitorTypes.SmallSignalsI;
            yield return this.SmallSignalsMonitorI;
        }

        if (this.DigitalIOMonitor != null)
        {
            this.DigitalIOMonitor.MonitorType = MonitorTypes.DigitalIO;
            yield return this.DigitalIOMonitor;
        }

        if (this.RapidVoltageChangeMonitor != null)
        {
            this.RapidVoltageChangeMonitor.MonitorType = MonitorTypes.RapidVoltageChange;
            yield return this.RapidVoltageChangeMonitor;
        }

        if (this.TimerMonitor != null)
        {
            this.TimerMonitor.MonitorType = MonitorTypes.Timer;
            yield return this.TimerMonitor;
        }

        // Adds a new placeholder with only ID 64 set on each enumeration when time-sync events are
        // on; it is not stored on this object.
        if (this.EnableTimeSyncEvents)
        {
            yield return new MonitorConfig() {ID = 64};
        }
    }

    /// <summary>
    /// Builds a config in three stages: copy meter point and base metering settings, copy extended
    /// settings when meteringConfig is a MeteringConfigExt, then sort monitorConfigs into the
    /// per-type slots. All three arguments are dereferenced and must be non-null. In commissioning
    /// mode the analysis switches are forced off and no monitors are kept. It writes into
    /// meteringConfig in two places: null RatedCurrents and a zero DeclaredVoltage4.
    /// </summary>
    public static MeterConfig Create(MeterPoint meterPoint, MeteringConfig meteringConfig,
        MonitorConfig[] monitorConfigs, bool commissioningMode = false)
    {
        MeterConfig meterConfig = new MeterConfig();
        meterConfig.MeterPointName = meterPoint.Name;
        meterConfig.Description = meterPoint.Description;
        meterConfig.CompressWaveforms = meteringConfig.CompressWaveForms;
        // The 50, 60 and 400 Hz cases equal frequency / 5 (10, 12, 80); the 16.6 Hz case is fixed
        // at 5. Other values use integer division of the enum's integer value by 5, dropping any
        // remainder.
        switch (meterPoint.SupplyFrequency)
        {
            case SupplyFrequenciesEnum.Hertz16_6:
                meterConfig.CyclesPerBlock = 5;
                break;
            case SupplyFrequenciesEnum.Hertz50:
                meterConfig.CyclesPerBlock = 10;
                break;
            case SupplyFrequenciesEnum.Hertz60:
                meterConfig.CyclesPerBlock = 12;
                break;
            case SupplyFrequenciesEnum.Hertz400:
                meterConfig.CyclesPerBlock = 80;
                break;
            default:
                meterConfig.CyclesPerBlock = (int)meterPoint.SupplyFrequency / 5;
                break;
        }

        meterConfig.CommissioningMode = commissioningMode;
        meterConfig.SupplyFrequencyDouble = meterPoint.SupplyFrequencyDouble;
        // From here on most analysis switches are written as !commissioningMode && setting, so
        // commissioning mode forces them false whatever the MeteringConfig says.
        meterConfig.Enable10MinTrend = !commissioningMode && meteringConfig.TenMinuteTrend;
        bool enable10MinHarmonics;
        if (!commissioningMode)
        {
            // GetValueOrDefault treats a null nullable flag as false; the same pattern repeats for
            // each nullable switch below.
            enable10MinHarmonics = meteringConfig.Is10MinuteTrendHarmonicsEnabled.GetValueOrDefault();
        }
        else
            enable10MinHarmonics = false;

        meterConfig.Enable10MinHarmonics = enable10MinHarmonics;
        meterConfig.Enable3SecTrend = !commissioningMode && meteringConfig.ThreeSecondTrend;
        bool enable3SecHarmonics;
        if (!commissioningMode)
        {
            enable3SecHarmonics = meteringConfig.Is15BlockIntervalTrendHarmonicsEnabled.GetValueOrDefault();
        }
        else
            enable3SecHarmonics = false;

        meterConfig.Enable3SecHarmonics = enable3SecHarmonics;
        meterConfig.EnableFrequencyTrend = !commissioningMode && meteringConfig.FrequencyTrend;
        // Unlike its neighbours, min/max is copied without the commissioning gate.
        meterConfig.EnableMinMax = meteringConfig.MinMax;
        meterConfig.EnableBilling = !commissioningMode && meteringConfig.Billing;
        meterConfig.EnableVariableBlockTrend = !commissioningMode && meteringConfig.VariableTrend;
        bool enableVariableBlockHarmonics;
        if (!commissioningMode)
        {
            enableVariableBlockHarmonics = meteringConfig.IsVariableBlockIntervalTrendHarmonicsEnabled.GetValueOrDefault();
        }
        else
            enableVariableBlockHarmonics = false;

        meterConfig.EnableVariableBlockHarmonics = enableVariableBlockHarmonics;
        meterConfig.EnableSynchroPhasors =
            !commissioningMode && meteringConfig.IsSynchrophasorTrendEnabled;
        meterConfig.IsRealtimeSynchroPhasorUnit =
            !commissioningMode && meteringConfig.IsRealtimeSynchroPhasorUnit;
        // Integer-interval synchrophasor period: interval * 1000, then divided by
        // SupplyFrequencyDouble and truncated. Example: interval 2 at 50.0 Hz gives 2000 / 50 =
        // 40.0 and SynchroPhasorPeriod 40. A null interval leaves both fields null. A frequency of
        // 0 does not throw, because the division is in double and yields infinity or NaN.
        meterConfig.SynchroPhasorPeriodDouble = meteringConfig.SynchrophasorCycleInterval
            .HasValue
            ? new int?(meteringConfig.SynchrophasorCycleInterval.GetValueOrDefault() * 1000)
            : new int?();
        double? synchroPhasorPeriodDouble = meterConfig.SynchroPhasorPeriodDouble;
        double supplyFrequencyDouble = meterPoint.SupplyFrequencyDouble;
        meterConfig.SynchroPhasorPeriodDouble = !synchroPhasorPeriodDouble.HasValue
            ? new double?()
            : new double?(synchroPhasorPeriodDouble.GetValueOrDefault() / supplyFrequencyDouble);
        meterConfig.SynchroPhasorPeriod = meterConfig.SynchroPhasorPeriodDouble.HasValue
            ? new int?((int)meterConfig.SynchroPhasorPeriodDouble.GetValueOrDefault())
            : new int?();
        meterConfig.IsCurrentMeter = meteringConfig.IsCurrentMeter;
        meterConfig.Topology = (MeterPointTopologyEnum)meterPoint.TopologyId;
        meterConfig.MeterPointID = meterPoint.Id;
        meterConfig.MeterPointName = meterPoint.Name;
        meterConfig.VoltageLevel = meterPoint.VoltageLevel;
        meterConfig.ServiceProviderId = meterPoint.ServiceProviderId;
        // Scale factors come from the MeteringConfig, not from this new object, whose full-scale
        // fields are still 0 here and are only copied near the end of the extended block.
        ScaleFactors scaleFactors = meteringConfig.CreateScaleFactors();
        // The same declared voltage is converted once per channel index 0 to 3, since each channel
        // can have its own ratio. Math.Round rounds midpoints to even, e.g. 2.5 becomes 2.
        meterConfig.DeclaredVoltage = new int[4]
        {
            (int) Math.Round(scaleFactors.VoltageToDigital(meteringConfig.DeclaredVoltage, 0)),
            (int) Math.Round(scaleFactors.VoltageToDigital(meteringConfig.DeclaredVoltage, 1)),
            (int) Math.Round(scaleFactors.VoltageToDigital(meteringConfig.DeclaredVoltage, 2)),
            (int) Math.Round(scaleFactors.VoltageToDigital(meteringConfig.DeclaredVoltage, 3))
        };
        meterConfig.DeclaredVoltageFloats = new[] {meteringConfig.DeclaredVoltage, meteringConfig.DeclaredVoltage, meteringConfig.DeclaredVoltage, meteringConfig.DeclaredVoltage};
        // Rated currents are converted only for current meters. A null RatedCurrents is replaced
        // on the source meteringConfig itself with 1 for each channel; a non-null array must hold
        // at least four entries or the indexing throws.
        if (meteringConfig.IsCurrentMeter)
        {
            if (meteringConfig.RatedCurrents == null)
                meteringConfig.RatedCurrents = new float[] {1f, 1f, 1f, 1f};
            meterConfig.RatedCurrent = new int[4]
            {
                (int) Math.Round(scaleFactors.CurrentToDigital(meteringConfig.RatedCurrents[0], 0)),
                (int) Math.Round(scaleFactors.CurrentToDigital(meteringConfig.RatedCurrents[1], 1)),
                (int) Math.Round(scaleFactors.CurrentToDigital(meteringConfig.RatedCurrents[2], 2)),
                (int) Math.Round(scaleFactors.CurrentToDigital(meteringConfig.RatedCurrents[3], 3))
            };
            meterConfig.RatedCurrentFloats = [meteringConfig.RatedCurrents[0], meteringConfig.RatedCurrents[1], meteringConfig.RatedCurrents[2], meteringConfig.RatedCurrents[3]];
        }

        meterConfig.VtRatios = meteringConfig.VtRatios;
        meterConfig.CtRatios = meteringConfig.CtRatios;
        meterConfig.DerivedCurrentChannel = meteringConfig.DerivedCurrentChannel;
        // Assigning through the validating setter makes Create throw ArgumentException when the
        // MeteringConfig's sensor-type array is null or not four long.
        meterConfig.CurrentSensorTypes = meteringConfig.CurrentSensorTypes;
        meterConfig.InvertCurrentChannel = meteringConfig.InvertCurrentChannel;
        meterConfig.VariableTrendBlocksPerPeriod = meteringConfig.VarBlocksPerPeriod ?? 0;
        meterConfig.EnableVariableTimeTrend = !commissioningMode && meteringConfig.VariableTimeTrend;
        bool enableVariableTimeHarmonics;
        if (!commissioningMode)
        {
            enableVariableTimeHarmonics = meteringConfig.IsVariableTimeIntervalHarmonicsEnabled.GetValueOrDefault();
        }
        else
            enableVariableTimeHarmonics = false;

        meterConfig.EnableVariableTimeHarmonics = enableVariableTimeHarmonics;
        meterConfig.VariableTrendMinutesPerPeriod =
            meteringConfig.VarTimeTrendInterVal.GetValueOrDefault();
        meterConfig.WaveSubsampleRate = meteringConfig.SubsampleRate;
        // Everything in this block needs a MeteringConfigExt; for a plain MeteringConfig those
        // members keep their defaults, so the full-scale values stay 0 and CreateScaleFactors
        // later substitutes its constants.
        if (meteringConfig is MeteringConfigExt meteringConfigExt)
        {
            // A zero fourth-channel declared voltage falls back to the common declared voltage,
            // and the fallback is written into the source object before channel 3 of both
            // declared-voltage arrays is replaced.
            if (meteringConfigExt.DeclaredVoltage4 == 0.0f)
                meteringConfigExt.DeclaredVoltage4 = meteringConfig.DeclaredVoltage;
            meterConfig.DeclaredVoltage[3] =
                (int) Math.Round(scaleFactors.VoltageToDigital(meteringConfigExt.DeclaredVoltage4, 3));
            meterConfig.DeclaredVoltageFloats[3] = meteringConfigExt.DeclaredVoltage4;
            meterConfig.IsThreeWireV = meteringConfigExt.IsThreeWireV;
            meterConfig.DuplicateV0ToV12 = meteringConfigExt.DuplicateV0ToV12;
            meterConfig.DuplicateV0ToV3 = meteringConfigExt.DuplicateV0ToV3;
            meterConfig.IgnorePhase = meteringConfigExt.IgnorePhase?.ToArray();
            meterConfig.TrendFilterString = meteringConfigExt.TrendFilterString;
            meterConfig.CTLinearization = meteringConfigExt.CTLinearization;
            meterConfig.CSLinearization = meteringConfigExt.CSLinearization;
            meterConfig.VoltageLinearization = meteringConfigExt.VoltageLinearization;
            meterConfig.CTLinearization4 = meteringConfigExt.CTLinearization4;
            meterConfig.CSLinearization4 = meteringConfigExt.CSLinearization4;
            meterConfig.VoltageLinearization4 = meteringConfigExt.VoltageLinearization4;
            meterConfig.EnableGridFlicker = !commissioningMode && meteringConfigExt.EnableGridFlicker;
            meterConfig.EnableFreqBands10M =
                !commissioningMode && meteringConfigExt.EnableFreqBands10M;
            meterConfig.EnableFreqBands3S =
                !commissioningMode && meteringConfigExt.EnableFreqBands3S;
            meterConfig.EnableFreqBandsVarBlock =
                !commissioningMode && meteringConfigExt.EnableFreqBandsVarBlock;
            meterConfig.EnableFreqBandsVarTime =
                !commissioningMode && meteringConfigExt.EnableFreqBandsVarTime;
            meterConfig.VoltageChannelMap = meteringConfigExt.VoltageChannelMap;
            meterConfig.CurrentChannelMap = meteringConfigExt.CurrentChannelMap;
            meterConfig.EnableContinuousWaveRec = !commissioningMode && meteringConfigExt.EnableContinuousWaveRec;
            meterConfig.EnableContinuousCycleRec = !commissioningMode && meteringConfigExt.EnableContinuousCycleRec;
            meterConfig.ContWaveEnableCurrent = meteringConfigExt.ContWaveEnableCurrent;
            meterConfig.ContWaveMaxChan = meteringConfigExt.ContWaveMaxChan;
            meterConfig.ContWaveNumComponentsV = meteringConfigExt.ContWaveNumComponentsV;
            meterConfig.ContWaveNumComponentsI = meteringConfigExt.ContWaveNumComponentsI;
            meterConfig.MinMaxOnCycleData = meteringConfigExt.MinMaxOnCycleData;
            meterConfig.ComputeEmmissionHarmonics =
                !commissioningMode && meteringConfigExt.ComputeEmmissionHarmonics;
            meterConfig.EnableTimeSyncEvents = meteringConfigExt.EnableTimeSyncEvents;
            meterConfig.TimeSyncEventRelay = meteringConfigExt.TimeSyncEventRelay;
            meterConfig.TimeSyncEventStrict = meteringConfigExt.TimeSyncEventStrict;
            meterConfig.ItalianRegDipClassification = meteringConfigExt.ItalianRegDipClassification;
            meterConfig.EnableVoltageAnonomaly = !commissioningMode && meteringConfigExt.EnableVoltageAnonomaly;
            meterConfig.DigitalInputNames = meteringConfigExt.DigitalInputNames;
            meterConfig.DigitalInputOneStateNames = meteringConfigExt.DigitalInputOneStateNames;
            meterConfig.DigitalInputZeroStateNames = meteringConfigExt.DigitalInputZeroStateNames;
            meterConfig.DigitalInputDefaultStates = meteringConfigExt.DigitalInputDefaultStates;
            meterConfig.DigitalOutputNames = meteringConfigExt.DigitalOutputNames;
            meterConfig.DigitalOutputOneStateNames = meteringConfigExt.DigitalOutputOneStateNames;
            meterConfig.DigitalOutputZeroStateNames = meteringConfigExt.DigitalOutputZeroStateNames;
            meterConfig.DigitalOutputDefaultStates = meteringConfigExt.DigitalOutputDefaultStates;
            meterConfig.IoExpanderInputChannels = meteringConfigExt.IoExpanderInputChannels;
            meterConfig.IoExpanderOutputChannels = meteringConfigExt.IoExpanderOutputChannels;
            meterConfig.MainsSignallingFreqs = meteringConfigExt.MainsSignallingFreqs;
            meterConfig.EnableUserDefinedTypes = meteringConfigExt.EnableUserDefinedTypes;
            meterConfig.UserDefinedTypeIds = meteringConfigExt.UserDefinedTypeIds;
            meterConfig.MaxEventsPerHour = meteringConfigExt.MaxEventsPerHour;
            meterConfig.SmallSignalVoltageCutoff = meteringConfigExt.SmallSignalVoltageCutoff;
            meterConfig.SmallSignalFreqCutoff = meteringConfigExt.SmallSignalFreqCutoff;
            meterConfig.SmallSignalCurrentCutoff = meteringConfigExt.SmallSignalCurrentCutoff;
            meterConfig.EnableSmallSignals = meteringConfigExt.EnableSmallSignals;
            meterConfig.SmallSignalsAutoHD = meteringConfigExt.SmallSignalsAutoHD;
            meterConfig.SmallSignalsAlwaysRecord = meteringConfigExt.SmallSignalsAlwaysRecord;
            meterConfig.SmallSignalsHDStartHz = meteringConfigExt.SmallSignalsHDStartHz;
            meterConfig.OscActivePowerCutoff = meteringConfigExt.OscActivePowerCutoff;
            meterConfig.OscReactivePowerCutoff = meteringConfigExt.OscReactivePowerCutoff;
            // Converts the extended config's creation time with DuoData.ConvertTimestamp; without
            // the extended type Timestamp stays 0.
            meterConfig.Timestamp =
                DuoData.ConvertTimestamp(meteringConfigExt.CreationTime);
            bool computeDaily10MStats;
            if (!commissioningMode)
            {
                computeDaily10MStats = meteringConfigExt.ComputeDaily10MStats.GetValueOrDefault();
            }
            else
                computeDaily10MStats = false;

            meterConfig.ComputeDaily10MStats = computeDaily10MStats;
            bool computeDaily3SStats;
            if (!commissioningMode)
            {
                computeDaily3SStats = meteringConfigExt.ComputeDaily3SStats.GetValueOrDefault();
            }
            else
                computeDaily3SStats = false;

            meterConfig.ComputeDaily3SStats = computeDaily3SStats;
            bool computeHourly3SStats;
            if (!commissioningMode)
            {
                computeHourly3SStats = meteringConfigExt.ComputeHourly3SStats.GetValueOrDefault();
            }
            else
                computeHourly3SStats = false;

            meterConfig.ComputeHourly3SStats = computeHourly3SStats;
            bool compute3SStatsOnly;
            if (!commissioningMode)
            {
                compute3SStatsOnly = meteringConfigExt.Compute3SStatsOnly.GetValueOrDefault();
            }
            else
                compute3SStatsOnly = false;

            meterConfig.Compute3SStatsOnly = compute3SStatsOnly;
            meterConfig.StatsTimezone = meteringConfigExt.StatsTimezone;
            meterConfig.Base64LuaExtras = meteringConfigExt.Base64LuaExtras;
            bool computeBesf;
            if (!commissioningMode)
            {
                computeBesf = meteringConfigExt.ComputeBesf.GetValueOrDefault();
            }
            else
                computeBesf = false;

            meterConfig.ComputeBesf = computeBesf;
            bool computeFcas;
            if (!commissioningMode)
            {
                computeFcas = meteringConfigExt.ComputeFcas.GetValueOrDefault();
            }
            else
                computeFcas = false;

            meterConfig.ComputeFcas = computeFcas;
            meterConfig.PmuStationID = meteringConfigExt.PmuStationID;
            meterConfig.PmuFreqFilterThreshold = meteringConfigExt.PmuFreqFilterThreshold;
            meterConfig.PmuStationName = meteringConfigExt.PmuStationName;
            meterConfig.PmuName = meteringConfigExt.PmuName;
            // The full-scale values are copied as given, zeros included; CreateScaleFactors on
            // this object fills any zeros later.
            meterConfig.FullScaleVoltage13 = meteringConfigExt.FullScaleVoltage13;
            meterConfig.FullScaleVoltage4 = meteringConfigExt.FullScaleVoltage4;
            meterConfig.FullScaleCurrentSensor13 = meteringConfigExt.FullScaleCurrentSensor13;
            meterConfig.FullScaleCurrentSensor4 = meteringConfigExt.FullScaleCurrentSensor4;
            meterConfig.FullScaleCurrentTransducer13 = meteringConfigExt.FullScaleCurrentTransducer13;
            meterConfig.FullScaleCurrentTransducer4 = meteringConfigExt.FullScaleCurrentTransducer4;
            meterConfig.DigitalInThreshold = meteringConfigExt.DigitalInThreshold;
            bool oscillationPhasorsEnabled;
            if (!commissioningMode)
            {
                oscillationPhasorsEnabled = meteringConfigExt.OscillationPhasorsEnabled.GetValueOrDefault();
            }
            else
                oscillationPhasorsEnabled = false;

            meterConfig.OscillationPhasorsEnabled = oscillationPhasorsEnabled;
            meterConfig.OscillationPhasorMinFreq = meteringConfigExt.OscillationPhasorMinFreq;
            meterConfig.OscillationPhasorMaxFreq = meteringConfigExt.OscillationPhasorMaxFreq;
            meterConfig.OscillationPhasorsMagCompensation = meteringConfigExt.OscillationPhasorsMagCompensation;
            bool enableOscillationPhasorTransmission;
            if (!commissioningMode)
            {
                enableOscillationPhasorTransmission = meteringConfigExt.EnableOscillationPhasorTransmission.GetValueOrDefault();
            }
            else
                enableOscillationPhasorTransmission = false;

            meterConfig.EnableOscillationPhasorTransmission = enableOscillationPhasorTransmission;
            bool enableSynchroPhasorTransmission;
            if (!commissioningMode)
            {
                enableSynchroPhasorTransmission = meteringConfigExt.EnableSynchroPhasorTransmission.GetValueOrDefault();
            }
            else
                enableSynchroPhasorTransmission = false;

            meterConfig.EnableSynchroPhasorTransmission = enableSynchroPhasorTransmission;
            meterConfig.DisableOscillationPhasorsHigh = meteringConfigExt.DisableOscillationPhasorsHigh;
            meterConfig.DisableOscillationPhasorsMid = meteringConfigExt.DisableOscillationPhasorsMid;
            meterConfig.DisableOscillationPhasorsLow = meteringConfigExt.DisableOscillationPhasorsLow;
            // With a MeteringConfigExt the decimal interval replaces the integer one from above
            // entirely; if SynchrophasorCycleIntervalDec is null, both period fields end up null
            // even when SynchrophasorCycleInterval was set. Example: 0.1 at 60.0 Hz gives 0.1 *
            // 1000 = 100, 100 / 60 ≈ 1.667, and SynchroPhasorPeriod 1 after truncation.
            meterConfig.SynchroPhasorPeriodDouble = meteringConfigExt.SynchrophasorCycleIntervalDec.HasValue
                ? new double?((double)meteringConfigExt.SynchrophasorCycleIntervalDec.GetValueOrDefault())
                : new double?();
            synchroPhasorPeriodDouble = meterConfig.SynchroPhasorPeriodDouble;
            double num = 1000;
            meterConfig.SynchroPhasorPeriodDouble = !synchroPhasorPeriodDouble.HasValue
                ? new double?()
                : new double?(synchroPhasorPeriodDouble.GetValueOrDefault() * num);
            synchroPhasorPeriodDouble = meterConfig.SynchroPhasorPeriodDouble;
            supplyFrequencyDouble = meterPoint.SupplyFrequencyDouble;
            meterConfig.SynchroPhasorPeriodDouble = !synchroPhasorPeriodDouble.HasValue
                ? new double?()
                : new double?(synchroPhasorPeriodDouble.GetValueOrDefault() / supplyFrequencyDouble);
            meterConfig.SynchroPhasorPeriod = meterConfig.SynchroPhasorPeriodDouble.HasValue
                ? new int?((int)meterConfig.SynchroPhasorPeriodDouble.GetValueOrDefault())
                : new int?();
        }

        // Array-type monitors are collected in lists first so each slot can be assigned once,
        // after sorting.
        var cycleMonitors = new List<MonitorConfig>();
        var synchroPhasorMonitors = new List<MonitorConfig>();
        var signalMonitors = new List<MonitorConfig>();
        var trendMonitors = new List<MonitorConfig>();
        var threePhaseMonitors = new List<MonitorConfig>();
        var spikeMonitors = new List<MonitorConfig>();
        var oscMonitors = new List<MonitorConfig>();
        var blockMonitors = new List<MonitorConfig>();
        var blockHarmonicMonitors = new List<MonitorConfig>();
        var hyperTransientMonitors = new List<MonitorConfig>();
        // The non-short-circuit & still reads monitorConfigs.Length, so a null array throws even
        // in commissioning mode; with commissioningMode true the loop body never runs and every
        // monitor slot stays null.
        for (var index = 0; index < monitorConfigs.Length & !commissioningMode; ++index)
        {
            var monitorConfig = monitorConfigs[index];
            // Monitors with a negative ID are skipped silently.
            if (monitorConfig.ID >= 0)
            {
                switch (monitorConfig.MonitorType)
                {
                    // XTrigger and System monitors pass the type check but are not stored in any
                    // slot.
                    case MonitorTypes.XTrigger:
                        break;
                    case MonitorTypes.System:
                        break;
                    case MonitorTypes.Cycle:
                        cycleMonitors.Add(monitorConfig);
                        break;
                    case MonitorTypes.SynchroPhasor:
                        synchroPhasorMonitors.Add(monitorConfig);
                        break;
                    case MonitorTypes.Signal:
                        signalMonitors.Add(monitorConfig);
                        break;
                    case MonitorTypes.Trend:
                        trendMonitors.Add(monitorConfig);
                        break;
                    case MonitorTypes.ThreePhase:
                        threePhaseMonitors.Add(monitorConfig);
                        break;
                    case MonitorTypes.Spike:
                        spikeMonitors.Add(monitorConfig);
                        break;
                    case MonitorTypes.OscillationPhasor:
                        oscMonitors.Add(monitorConfig);
                        break;
                    case MonitorTypes.Block:
                        blockMonitors.Add(monitorConfig);
                        break;
                    case MonitorTypes.BlockHarm:
                        blockHarmonicMonitors.Add(monitorConfig);
                        break;
                    case MonitorTypes.HyperTransient:
                        hyperTransientMonitors.Add(monitorConfig);
                        break;
                    // Single-slot types are assigned directly, so a later monitor of the same type
                    // replaces an earlier one.
                    case MonitorTypes.MainsSignalling:
                        meterConfig.MainsSignallingMonitor = monitorConfig;
                        break;
                    case MonitorTypes.SmallSignalsV:
                        meterConfig.SmallSignalsMonitorV = monitorConfig;
                        break;
                    case MonitorTypes.SmallSignalsI:
                        meterConfig.SmallSignalsMonitorI = monitorConfig;
                        break;
                    case MonitorTypes.DigitalIO:
                        meterConfig.DigitalIOMonitor = monitorConfig;
                        break;
                    case MonitorTypes.RapidVoltageChange:
                        meterConfig.RapidVoltageChangeMonitor = monitorConfig;
                        break;
                    case MonitorTypes.Timer:
                        meterConfig.TimerMonitor = monitorConfig;
                        break;
                    // Any MonitorType not listed above aborts Create with an exception naming the
                    // type, name and ID of the monitor.
                    default:
                        throw new Exception(string.Format("Unhandled monitor kind {0} for monitor '{1}' (ID {2})",
                            monitorConfig.MonitorType, monitorConfig.Name, monitorConfig.ID));
                }
            }
        }

        // Empty lists leave their slot null instead of storing an empty array, matching what
        // GetMonitorEnumerator expects.
        if (cycleMonitors.Count > 0)
            meterConfig.CycleMonitors = cycleMonitors.ToArray();
        if (synchroPhasorMonitors.Count > 0)
            meterConfig.SynchroPhasorMonitors = synchroPhasorMonitors.ToArray();
        if (signalMonitors.Count > 0)
            meterConfig.SignalMonitors = signalMonitors.ToArray();
        if (trendMonitors.Count > 0)
            meterConfig.TrendMonitors = trendMonitors.ToArray();
        if (threePhaseMonitors.Count > 0)
            meterConfig.ThreePhaseMonitors = threePhaseMonitors.ToArray();
        if (spikeMonitors.Count > 0)
            meterConfig.SpikeMonitors = spikeMonitors.ToArray();
        if (oscMonitors.Count > 0)
            meterConfig.OscillationPhasorMonitors = oscMonitors.ToArray();
        if (blockMonitors.Count > 0)
            meterConfig.BlockMonitors = blockMonitors.ToArray();
        if (blockHarmonicMonitors.Count > 0)
            meterConfig.BlockHarmMonitors = blockHarmonicMonitors.ToArray();
        if (hyperTransientMonitors.Count > 0)
            meterConfig.HyperTransientMonitors = hyperTransientMonitors.ToArray();
        return meterConfig;
    }

    /// <summary>
    /// Rebuilds a MeterPoint from six fields: Id, Description, Name, SupplyFrequency, TopologyId
    /// and VoltageLevel; ServiceProviderId and SupplyFrequencyDouble are not set. A null
    /// Description becomes "Auto created", and SupplyFrequency comes from the CyclesPerBlock
    /// mapping, cast to the enum.
    /// </summary>
    public MeterPoint GetMeterPoint()
    {
        return new()
        {
            Id = this.MeterPointID,
            Description = this.Description ?? "Auto created",
            Name = this.MeterPointName,
            SupplyFrequency = (SupplyFrequenciesEnum)this.SupplyFrequency,
            TopologyId = (int)this.Topology,
            VoltageLevel = this.VoltageLevel
        };
    }

    /// <summary>
    /// Returns the declared voltage in volts for a channel; channel must be a valid index, 0 to 3
    /// for a config made by Create. When the float array exists sf is not used.
    /// </summary>
    public float GetDeclaredVoltage(ScaleFactors sf, int channel)
    {
        if (DeclaredVoltageFloats != null)
        {
            return DeclaredVoltageFloats[channel];
        }
        // Fallback for configs without DeclaredVoltageFloats: converts the digital value back and
        // rounds to one decimal below 100 V and to whole volts otherwise, e.g. 57.73 gives 57.7
        // and 230.4 gives 230.
        float declaredVoltage = sf.DigitalToVoltage(this.DeclaredVoltage[channel], channel);
        declaredVoltage = (float)Math.Round(declaredVoltage, declaredVoltage < 100f ? 1 : 0);
        return declaredVoltage;
    }

    /// <summary>
    /// True only for the Delta and DeltaPhaseCurrent topologies; every other topology counts as not
    /// delta.
    /// </summary>
    public bool IsDelta()
    {
        return this.Topology == MeterPointTopologyEnum.Delta ||
               this.Topology == MeterPointTopologyEnum.DeltaPhaseCurrent;
    }
}
