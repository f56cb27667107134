/*
 * Holds a serializable snapshot of one meter point's metering settings and monitor definitions,
 * flattened so a meter can use it without the richer source types. Create builds it from a
 * MeterPoint, a MeteringConfig and a MonitorConfig array. It reads extra fields only when the
 * metering config is a MeteringConfigExt, converts declared voltage and rated current into
 * per-channel digital values through ScaleFactors, and sorts monitors into per-type arrays or
 * single slots. GetMonitorEnumerator walks those slots back in a fixed order and stamps each
 * monitor's MonitorType as it goes. GetMonitor and GetAllMonitors sit on top of that enumerator,
 * and GetMonitor memoizes its lookups in a private dictionary. SupplyFrequency and GetMeterPoint
 * reverse the frequency-to-CyclesPerBlock mapping done in Create.
 */
namespace Osprey.Common.DataContracts
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Runtime.Serialization;
    using Newtonsoft.Json;

    /// <summary>
    /// A copy of a configuration of meter point for a meter, to lower dependencies for the meter.
    /// </summary>
    [Serializable]
    [DataContract]
    public class MeterConfig
    {
        /// <summary>
        /// If >= 0, this monitor is used to control the behavior of the meter;
        /// if < 0 (typically, -1), the monitor is not used on the device.
        /// </summary>
        [DataMember]
        public int MeterPointID { get; set; }

        /// <summary>
        /// The version id for this config
        /// </summary>
        [DataMember]
        public int ConfigID { get; set; }

        /// <summary>
        /// Create copies this from the meter point's Name, and GetMeterPoint hands it back
        /// unchanged.
        /// </summary>
        [DataMember]
        public string MeterPointName { get; set; }

        /// <summary>
        /// Create copies this from the meter point, but GetMeterPoint ignores it and writes a fixed
        /// description instead.
        /// </summary>
        [DataMember]
        public string Description { get; set; }

        /// <summary>
        /// Decides in Create whether RatedCurrent and RatedCurrentFloats are filled; when false,
        /// both stay null.
        /// </summary>
        [DataMember]
        public bool IsCurrentMeter { get; set; }

        /// <summary>
        /// Topology of the meter
        /// </summary>
        [DataMember]
        public MeterPointTopologyEnum Topology { get; set; }

        /// <summary>
        /// Create copies this from the plain TenMinuteTrend flag, while the matching harmonics
        /// flags come from nullable sources where null counts as false.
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

        /// <summary>
        /// Filled from Is15BlockIntervalTrendHarmonicsEnabled; a null there yields false.
        /// </summary>
        [DataMember]
        public bool Enable3SecHarmonics { get; set; }

        [DataMember]
        public bool EnableVariableBlockHarmonics { get; set; }

        [DataMember]
        public bool EnableVariableTimeHarmonics { get; set; }

        [DataMember]
        public bool EnableBilling { get; set; }

        /// <summary>
        /// Set only when the metering config passed to Create is a MeteringConfigExt; otherwise it
        /// stays false, as do the other extended settings further down.
        /// </summary>
        [DataMember]
        public bool EnableGridFlicker { get; set; }

        /// <summary>
        /// Whole-number result of interval * 1000 / SupplyFrequencyDouble, truncated toward zero by
        /// the int cast; null when no interval is configured.
        /// </summary>
        [DataMember]
        public int? SynchroPhasorPeriod { get; set; }

        [DataMember]
        public bool EnableMinMax { get; set; } //Default false

        [DataMember]
        public bool EnableSynchroPhasors { get; set; }

        [DataMember]
        public bool IsRealtimeSynchroPhasorUnit { get; set; }

        [DataMember]
        public bool EnableFrequencyTrend { get; set; }

        /// <summary>
        /// Zero when the source VarBlocksPerPeriod is null.
        /// </summary>
        [DataMember]
        public int VariableTrendBlocksPerPeriod { get; set; }

        /// <summary>
        /// Zero when the source VarTimeTrendInterVal is null.
        /// </summary>
        [DataMember]
        public int VariableTrendMinutesPerPeriod { get; set; }

        /// <summary>
        /// Create sets this from the meter point's frequency enum: 5, 10, 12 or 80 for the four
        /// named frequencies, otherwise the enum's numeric value divided by 5. SupplyFrequency
        /// decodes it again.
        /// </summary>
        [DataMember]
        public int CyclesPerBlock { get; set; }

        /// <summary>
        /// Per-channel ratios handed to ScaleFactors together with CtRatios and CurrentSensorTypes.
        /// </summary>
        [DataMember]
        public float[] VtRatios { get; set; }

        [DataMember]
        public float[] CtRatios { get; set; }

        [DataMember]
        public CurrentChannel? DerivedCurrentChannel { get; set; }

        [DataMember]
        public int WaveSubsampleRate { get; set; }
        
        [DataMember]
        public bool CompressWaveforms { get; set; }

        /// <summary>
        /// Create leaves this at its default.
        /// </summary>
        [DataMember]
        public string ConfigKey { get; set; }

        /// <summary>
        /// Copied from the meter point by Create and handed back by GetMeterPoint.
        /// </summary>
        [DataMember]
        public int VoltageLevel { get; set; }

        /// <summary>
        /// Copied from the meter point by Create; GetMeterPoint does not pass it back.
        /// </summary>
        [DataMember]
        public int ServiceProviderId { get; set; }

        /// <summary>
        /// Declared voltage in digital units, one entry per channel 0 to 3, each converted with
        /// that channel's scale factor and rounded with Math.Round's default, which sends midpoints
        /// to the even integer.
        /// </summary>
        [DataMember]
        public int[] DeclaredVoltage { get; set; }

        /// <summary>
        /// The declared voltage as entered, repeated for all four channels; GetDeclaredVoltage
        /// prefers this over the digital array whenever it is present.
        /// </summary>
        [DataMember]
        public float[] DeclaredVoltageFloats { get; set; }

        /// <summary>
        /// Null unless IsCurrentMeter was true in Create; then it holds four rounded digital
        /// values, one per channel.
        /// </summary>
        [DataMember]
        public int[] RatedCurrent { get; set; }

        [DataMember]
        public float[] RatedCurrentFloats { get; set; }
        
        /// <summary>
        /// Backing store for CurrentSensorTypes; null until the property is first read or written.
        /// </summary>
        private CurrentSensorTypes[] _currentSensorTypes;
        [DataMember]
        public CurrentSensorTypes[] CurrentSensorTypes
        {
            // Reading never yields null: a missing array is replaced by a four-element array of
            // default values, so CreateScaleFactors and a serializer reading the property see four
            // entries.
            get { return _currentSensorTypes ?? (_currentSensorTypes = new CurrentSensorTypes[4]); }
            set
            {
                // Null or any length other than 4 throws ArgumentException. This applies to
                // Create's copy from the metering config and to a deserializer assigning through
                // the property, so a three-entry source array fails the whole operation.
                if(value == null || value.Length != 4)
                {
                    throw new System.ArgumentException("CurrentSensorTypes");
                }
                _currentSensorTypes = value;
            }
        }

        /// <summary>
        /// The supply frequency for the meter, derived from CyclesPerBlock.
        /// </summary>
        public int SupplyFrequency
        {
            get
            {
                // Reverses Create's mapping for the four fixed block sizes. Any other value is
                // multiplied by 5, so a CyclesPerBlock of 20 gives 100; block size 5 returns 17
                // rather than the 25 the default rule would give.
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
        /// Null, not empty, when Create found no monitor of this kind; the same holds for the other
        /// monitor arrays below, and GetMonitorEnumerator skips null arrays.
        /// </summary>
        [DataMember]
        public MonitorConfig[] CycleMonitors { get; set; }

        [DataMember]
        public MonitorConfig[] SignalMonitors { get; set; }

        [DataMember]
        public MonitorConfig[] ThreePhaseMonitors { get; set; }

        [DataMember]
        public MonitorConfig[] SpikeMonitors { get; set; }

        [DataMember]
        public MonitorConfig[] BlockMonitors { get; set; }

        [DataMember]
        public MonitorConfig[] BlockHarmMonitors { get; set; }

        [DataMember]
        public MonitorConfig[] TrendMonitors { get; set; }

        /// <summary>
        /// Single-slot monitor: if Create receives several monitors of this kind, the last one in
        /// the input array is kept; the same applies to the single slots that follow.
        /// </summary>
        [DataMember]
        public MonitorConfig MainsSignallingMonitor { get; set; }

        [DataMember]
        public MonitorConfig SmallSignalsMonitorV { get; set; }
        [DataMember]
        public MonitorConfig SmallSignalsMonitorI { get; set; }

        [DataMember]
        public MonitorConfig DigitalIOMonitor { get; set; }

        [DataMember]
        public MonitorConfig RapidVoltageChangeMonitor { get; set; }

        [DataMember]
        public MonitorConfig TimerMonitor { get; set; }

        [DataMember]
        public MonitorConfig[] UserDefinedMonitors { get; set; }

        /// <summary>
        /// Create assigns the metering config's array itself, so both objects share it.
        /// </summary>
        [DataMember]
        public bool[] InvertCurrentChannel { get; set; }

        /// <summary>
        /// Copied from the extended config only; stays null for a plain MeteringConfig, as does
        /// CurrentChannelMap.
        /// </summary>
        [DataMember]
        public int[] VoltageChannelMap { get; set; } //Default null

        [DataMember]
        public int[] CurrentChannelMap { get; set; } //Default null

        /// <summary>
        /// Copied straight from the meter point and independent of CyclesPerBlock; Create divides
        /// by this value when computing both synchrophasor periods.
        /// </summary>
        [DataMember]
        public double SupplyFrequencyDouble { set; get; }

        [DataMember]
        public TrendFilter[] TrendFilters { get; set; }

        [DataMember]
        public string TrendFilterString { set; get; }

        [DataMember]
        public HarmonicLinearization CTLinearization { set; get; }
        [DataMember]
        public HarmonicLinearization CSLinearization { set; get; }
        [DataMember]
        public HarmonicLinearization VoltageLinearization { set; get; }

        [DataMember]
        public HarmonicLinearization CTLinearization4 { set; get; }
        [DataMember]
        public HarmonicLinearization CSLinearization4 { set; get; }
        [DataMember]
        public HarmonicLinearization VoltageLinearization4 { set; get; }

        [DataMember]
        public bool EnableFreqBands10M { set; get; }
        [DataMember]
        public bool EnableFreqBands3S { set; get; }
        [DataMember]
        public bool EnableFreqBandsVarBlock { set; get; }
        [DataMember]
        public bool EnableFreqBandsVarTime { set; get; }
        [DataMember]
        public bool EnableContinuousWaveRec { set; get; }
        [DataMember]
        public bool EnableContinuousCycleRec { set; get; }
        [DataMember]
        public bool ContWaveEnableCurrent { set; get; }
        /// <summary>
        /// This and the two component counts below stay null unless the extended config supplies
        /// them.
        /// </summary>
        [DataMember]
        public int? ContWaveMaxChan { set; get; }
        [DataMember]
        public int? ContWaveNumComponentsV { set; get; }
        [DataMember]
        public int? ContWaveNumComponentsI { set; get; }

        [DataMember]
        public bool MinMaxOnCycleData { set; get; }

        [DataMember]
        public bool ComputeEmmissionHarmonics { set; get; }
        [DataMember]
        public bool EnableTimeSyncEvents { set; get; }

        [DataMember]
        public bool ItalianRegDipClassification { set; get; }
        [DataMember]
        public bool EnableVoltageAnonomaly { set; get; }

        [DataMember]
        public List<string> DigitalInputNames { set; get; }
        [DataMember]
        public List<string> DigitalInputZeroStateNames { set; get; }
        [DataMember]
        public List<string> DigitalInputOneStateNames { set; get; }
        [DataMember]
        public List<bool> DigitalInputDefaultStates { set; get; }

        [DataMember]
        public List<string> DigitalOutputNames { set; get; }
        [DataMember]
        public List<string> DigitalOutputZeroStateNames { set; get; }
        [DataMember]
        public List<string> DigitalOutputOneStateNames { set; get; }
        [DataMember]
        public List<bool> DigitalOutputDefaultStates { set; get; }

        /// <summary>
        /// Zero when Create received a plain MeteringConfig.
        /// </summary>
        [DataMember]
        public long Timestamp { set; get; }

        [DataMember]
        public List<IOExpanderOutputChannelType> IoExpanderOutputChannels { set; get; }
        [DataMember]
        public List<IOExpanderInputChannelType> IoExpanderInputChannels { set; get; }


        [DataMember]
        public int[] MainsSignallingFreqs { get; set; }

        /// <summary>
        /// Untruncated counterpart of SynchroPhasorPeriod: with an interval of 1 at 60 Hz this
        /// holds 16.666..., while SynchroPhasorPeriod holds 16.
        /// </summary>
        [DataMember]
        public double? SynchroPhasorPeriodDouble { get; set; }

        [DataMember]
        public bool EnableUserDefinedTypes { set; get; }

        [DataMember]
        public int[] UserDefinedTypeIds { set; get; }

        /// <summary>
        /// Cutoff for the Cutoff small signal monitor.
        /// Expected values are:
        /// 5 (default),10, 15, 25 Hz.
        /// </summary>
        [DataMember]
        public int? SmallSignalFreqCutoff;

        /// <summary>
        /// Cutoff for the (smallish) signals to be removed by the cutoff filter, units are b-rated voltages
        /// </summary>
        [DataMember]
        public int? SmallSignalVoltageCutoff;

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

        public ScaleFactors CreateScaleFactors()
        {
            // Built afresh on each call from the current arrays; CurrentSensorTypes cannot be null
            // here because of its getter.
            return new ScaleFactors(VtRatios, CtRatios, CurrentSensorTypes);
        }

        /// <summary>
        /// Looks a monitor up by ID through GetMonitorEnumerator and memoizes the answer, including
        /// null for an ID that matches nothing, so each ID is searched at most once per instance.
        /// </summary>
        public MonitorConfig GetMonitor(int monitorId)
        {
            MonitorConfig monitor;
            // The field initializer does not run when a deserializer builds the object without a
            // constructor, so the dictionary may be missing here and is created on demand.
            if (_monitorConfigCache == null)
            {
                _monitorConfigCache = new Dictionary<int, MonitorConfig>();
            }
            // A cached entry is returned even if the monitor arrays were reassigned after it was
            // stored.
            if (_monitorConfigCache.TryGetValue(monitorId, out monitor))
            {
                return monitor; //May be NULL
            }

            // FirstOrDefault stops at the first match in enumeration order, so with duplicate IDs
            // the monitor from the earlier group wins. As a side effect, each monitor visited up
            // to the match gets its MonitorType rewritten.
            monitor = this.GetMonitorEnumerator().FirstOrDefault(x => x.ID == monitorId);
            // Stored even when null, so a later miss for the same ID skips the scan.
            _monitorConfigCache[monitorId] = monitor;

            return monitor;
        }

        public List<MonitorConfig> GetAllMonitors()
        {
            // Runs the full enumeration, so every monitor's MonitorType is stamped; with
            // EnableTimeSyncEvents set, a new ID 64 entry is included on each call.
            return this.GetMonitorEnumerator().ToList();
        }

        /// <summary>
        /// Lazy iterator that yields groups in a fixed order: cycle, signal, three-phase, spike,
        /// block, block-harmonic, trend, then the single slots, then the optional time-sync entry.
        /// MonitorType is written on the shared MonitorConfig objects only as the caller advances
        /// past them, so a partial enumeration leaves later monitors untouched.
        /// </summary>
        public IEnumerable<MonitorConfig> GetMonitorEnumerator()
        {
            if (this.CycleMonitors != null)
            {
                foreach (MonitorConfig cycleMonitor in this.CycleMonitors)
                {
                    //Special cases override - so we can see what type it is while debugging
                    cycleMonitor.MonitorType = MonitorTypes.Cycle;
                    yield return cycleMonitor;
                }
            }
            if (this.SignalMonitors != null)
            {
                foreach (MonitorConfig signalMonitor in this.SignalMonitors)
                {
                    //Special cases override - so we can see what type it is while debugging
                    signalMonitor.MonitorType = MonitorTypes.Signal;
                    yield return signalMonitor;
                }
            }
            if (this.ThreePhaseMonitors != null)
            {
                foreach (MonitorConfig threePhaseMonitor in this.ThreePhaseMonitors)
                {
                    //Special cases override - so we can see what type it is while debugging
                    threePhaseMonitor.MonitorType = MonitorTypes.ThreePhase;
                    yield return threePhaseMonitor;
                }
            }
            if (this.SpikeMonitors != null)
            {
                foreach (MonitorConfig spikeMonitor in this.SpikeMonitors)
                {
                    //Special cases override - so we can see what type it is while debugging
                    spikeMonitor.MonitorType = MonitorTypes.Spike;
                    yield return spikeMonitor;
                }
            }
            if (this.BlockMonitors != null)
            {
                foreach (MonitorConfig blockMonitor in this.BlockMonitors)
                {
                    //Special cases override - so we can see what type it is while debugging
                    blockMonitor.MonitorType = MonitorTypes.Block;
                    yield return blockMonitor;
                }
            }
            if (this.BlockHarmMonitors != null)
            {
                foreach (MonitorConfig blockHarmMonitor in this.BlockHarmMonitors)
                {
                    //Special cases override - so we can see what type it is while debugging
                    blockHarmMonitor.MonitorType = MonitorTypes.BlockHarm;
                    yield return blockHarmMonitor;
                }
            }
            if (this.TrendMonitors != null)
            {
                foreach (MonitorConfig trendMonitor in this.TrendMonitors)
                {
                    //Special cases override - so we can see what type it is while debugging
                    trendMonitor.MonitorType = MonitorTypes.Trend;
                    yield return trendMonitor;
                }
            }

            // Single slots follow the arrays, and each is yielded only when set.
            if (this.MainsSignallingMonitor != null)
            {
                //Special cases override - so we can see what type it is while debugging
                this.MainsSignallingMonitor.MonitorType = MonitorTypes.MainsSignalling;
                yield return this.MainsSignallingMonitor;
            }
            if (this.SmallSignalsMonitorV != null)
            {
                //Special cases override - so we can see what type it is while debugging
                this.SmallSignalsMonitorV.MonitorType = MonitorTypes.SmallSignalsV;
                yield return this.SmallSignalsMonitorV;
            }
            if (this.SmallSignalsMonitorI != null)
            {
                //Special cases override - so we can see what type it is while debugging
                this.SmallSignalsMonitorI.MonitorType = MonitorTypes.SmallSignalsI;
                yield return this.SmallSignalsMonitorI;
            }
            if (this.DigitalIOMonitor != null)
            {
                //Special cases override - so we can see what type it is while debugging
                this.DigitalIOMonitor.MonitorType = MonitorTypes.DigitalIO;
                yield return this.DigitalIOMonitor;
            }
            if (this.RapidVoltageChangeMonitor != null)
            {
                //Special cases override - so we can see what type it is while debugging
                this.RapidVoltageChangeMonitor.MonitorType = MonitorTypes.RapidVoltageChange;
                yield return this.RapidVoltageChangeMonitor;
            }
            
            if (this.TimerMonitor != null)
            {
                //Special cases override - so we can see what type it is while debugging
                this.TimerMonitor.MonitorType = MonitorTypes.Timer;
                yield return this.TimerMonitor;
            }

            // Adds a synthetic monitor carrying only ID 64, with every other member, MonitorType
            // included, at its default. A new instance is created on every enumeration, and a real
            // monitor with ID 64 in an earlier group is found first by GetMonitor.
            if (this.EnableTimeSyncEvents)
            {
                yield return new MonitorConfig { ID = 64 };
            }
        }
        
        /// <summary>
        /// Takes identity and frequency from the meter point, flags and calibration from the
        /// metering config, and monitors sorted by type from the array. Monitor objects and several
        /// arrays are shared by reference, not copied. Throws if CurrentSensorTypes lacks exactly
        /// four entries or a monitor has an unhandled type.
        /// </summary>
        public static MeterConfig Create(MeterPoint meterPoint, MeteringConfig meteringConfig, MonitorConfig[] monitorConfigs)
        {
            // Built from the source config so declared voltage and rated current can be converted
            // to digital values below.
            var scaleFactors = new ScaleFactors(meteringConfig.VtRatios, meteringConfig.CtRatios, meteringConfig.CurrentSensorTypes);
            var config = new MeterConfig();
            config.MeterPointName = meterPoint.Name;
            config.Description = meterPoint.Description;
            config.CompressWaveforms = meteringConfig.CompressWaveForms;

            // Null for a plain MeteringConfig, in which case the extended block below is skipped.
            var meteringConfigExt = meteringConfig as MeteringConfigExt;

            // Maps the frequency enum to a block size in cycles; SupplyFrequency performs the
            // reverse mapping.
            switch (meterPoint.SupplyFrequency) //enum
            {
                case SupplyFrequenciesEnum.Hertz16_6:
                    config.CyclesPerBlock = 5;
                    break;
                case SupplyFrequenciesEnum.Hertz50:
                    config.CyclesPerBlock = 10;
                    break;
                case SupplyFrequenciesEnum.Hertz60:
                    config.CyclesPerBlock = 12;
                    break;
                case SupplyFrequenciesEnum.Hertz400:
                    config.CyclesPerBlock = 80;
                    break;
                default:
                    // Integer division drops any remainder: an enum value of 100 gives 20 and
                    // round-trips to 100, while a value of 52 gives 10, which SupplyFrequency
                    // reads back as 50.
                    config.CyclesPerBlock = (int)meterPoint.SupplyFrequency / 5;
                    break;
            }

            config.SupplyFrequencyDouble = meterPoint.SupplyFrequencyDouble;

            config.Enable10MinTrend = meteringConfig.TenMinuteTrend;
            config.Enable10MinHarmonics = meteringConfig.Is10MinuteTrendHarmonicsEnabled ?? false;
            config.Enable3SecTrend = meteringConfig.ThreeSecondTrend;
            config.Enable3SecHarmonics = meteringConfig.Is15BlockIntervalTrendHarmonicsEnabled ?? false;
            config.EnableFrequencyTrend = meteringConfig.FrequencyTrend;
            config.EnableMinMax = meteringConfig.MinMax;
            config.EnableBilling = meteringConfig.Billing;
            config.EnableVariableBlockTrend = meteringConfig.VariableTrend;
            config.EnableVariableBlockHarmonics = meteringConfig.IsVariableBlockIntervalTrendHarmonicsEnabled ?? false;
            config.EnableSynchroPhasors = meteringConfig.IsSynchrophasorTrendEnabled;
            config.IsRealtimeSynchroPhasorUnit = meteringConfig.IsRealtimeSynchroPhasorUnit;
            // With an interval of 1 at 50 Hz: 1 * 1000 / 50 = 20. The int cast truncates, so at 60
            // Hz the result is 16 rather than 16.67.
            config.SynchroPhasorPeriod = meteringConfig.SynchrophasorCycleInterval.HasValue ? (int)(meteringConfig.SynchrophasorCycleInterval.Value * 1000 / meterPoint.SupplyFrequencyDouble) : (int?)null;
            config.SynchroPhasorPeriodDouble = meteringConfig.SynchrophasorCycleInterval.HasValue ? (double)(meteringConfig.SynchrophasorCycleInterval.GetValueOrDefault() * 1000) / meterPoint.SupplyFrequencyDouble : (double?)null;
            config.IsCurrentMeter = meteringConfig.IsCurrentMeter;
            // Cast from the meter point's integer topology id with no range check.
            config.Topology = (MeterPointTopologyEnum)meterPoint.TopologyId;
            config.MeterPointID = meterPoint.Id;
            config.MeterPointName = meterPoint.Name;
            config.VoltageLevel = meterPoint.VoltageLevel;
            config.ServiceProviderId = meterPoint.ServiceProviderId;
            // One declared voltage is converted once per channel, since each channel index gets
            // its own VoltageToDigital call.
            config.DeclaredVoltage = new[] {
                (int)System.Math.Round(scaleFactors.VoltageToDigital(meteringConfig.DeclaredVoltage,0)), 
                (int)System.Math.Round(scaleFactors.VoltageToDigital(meteringConfig.DeclaredVoltage, 1)), 
                (int)System.Math.Round(scaleFactors.VoltageToDigital(meteringConfig.DeclaredVoltage, 2)), 
                (int)System.Math.Round(scaleFactors.VoltageToDigital(meteringConfig.DeclaredVoltage, 3))
            };
            config.DeclaredVoltageFloats = new[] {
                meteringConfig.DeclaredVoltage,
                meteringConfig.DeclaredVoltage,
                meteringConfig.DeclaredVoltage,
                meteringConfig.DeclaredVoltage,
            };

            // Rated currents are computed only for current meters; otherwise both rated current
            // arrays remain null.
            if (meteringConfig.IsCurrentMeter)
            {
                // A missing array is replaced with 1.0 for every channel and stored back on the
                // caller's metering config, so this call changes that object.
                if(meteringConfig.RatedCurrents == null)
                {
                    meteringConfig.RatedCurrents = new[] 
                    { 
                        1.0f,   
                        1.0f, 
                        1.0f, 
                        1.0f, 
                    };
                }

                // Indexes 0 to 3 are read directly, so a rated current array shorter than four
                // entries throws IndexOutOfRangeException.
                config.RatedCurrent = new[] { 
                    (int)System.Math.Round(scaleFactors.CurrentToDigital(meteringConfig.RatedCurrents[0], 0)), 
                    (int)System.Math.Round(scaleFactors.CurrentToDigital(meteringConfig.RatedCurrents[1], 1)), 
                    (int)System.Math.Round(scaleFactors.CurrentToDigital(meteringConfig.RatedCurrents[2], 2)), 
                    (int)System.Math.Round(scaleFactors.CurrentToDigital(meteringConfig.RatedCurrents[3], 3)) 
                };
                // Raw rated currents kept alongside their digital conversions.
                config.RatedCurrentFloats = new[] {
                    meteringConfig.RatedCurrents[0],
                    meteringConfig.RatedCurrents[1],
                    meteringConfig.RatedCurrents[2],
                    meteringConfig.RatedCurrents[3],
                };
            }
            
            // Arrays are assigned by reference, so later edits to the metering config's arrays
            // show through in this config.
            config.VtRatios = meteringConfig.VtRatios;
            config.CtRatios = meteringConfig.CtRatios;
            config.DerivedCurrentChannel = meteringConfig.DerivedCurrentChannel;
            // The setter rejects anything but a four-element array, so a bad source array raises
            // ArgumentException at this point.
            config.CurrentSensorTypes = meteringConfig.CurrentSensorTypes;

            config.InvertCurrentChannel = meteringConfig.InvertCurrentChannel;
            
            // Null interval settings become 0.
            config.VariableTrendBlocksPerPeriod = meteringConfig.VarBlocksPerPeriod ?? 0;
            config.EnableVariableTimeTrend = meteringConfig.VariableTimeTrend;
            config.EnableVariableTimeHarmonics = meteringConfig.IsVariableTimeIntervalHarmonicsEnabled ?? false;
            config.VariableTrendMinutesPerPeriod = meteringConfig.VarTimeTrendInterVal ?? 0;

            config.WaveSubsampleRate = meteringConfig.SubsampleRate;

            // Extended settings are copied only from a MeteringConfigExt; for a plain config all
            // of these keep their defaults of false, null or 0.
            if(meteringConfigExt != null)
            {
                config.TrendFilterString = meteringConfigExt.TrendFilterString;
                config.CTLinearization = meteringConfigExt.CTLinearization;
                config.CSLinearization = meteringConfigExt.CSLinearization;
                config.VoltageLinearization = meteringConfigExt.VoltageLinearization;

                config.CTLinearization4 = meteringConfigExt.CTLinearization4;
                config.CSLinearization4 = meteringConfigExt.CSLinearization4;
                config.VoltageLinearization4 = meteringConfigExt.VoltageLinearization4;

                config.EnableGridFlicker = meteringConfigExt.EnableGridFlicker;
                config.EnableFreqBands10M = meteringConfigExt.EnableFreqBands10M;
                config.EnableFreqBands3S = meteringConfigExt.EnableFreqBands3S;
                config.EnableFreqBandsVarBlock = meteringConfigExt.EnableFreqBandsVarBlock;
                config.EnableFreqBandsVarTime = meteringConfigExt.EnableFreqBandsVarTime;

                config.VoltageChannelMap = meteringConfigExt.VoltageChannelMap;
                config.CurrentChannelMap = meteringConfigExt.CurrentChannelMap;

                config.EnableContinuousWaveRec = meteringConfigExt.EnableContinuousWaveRec;
                config.EnableContinuousCycleRec = meteringConfigExt.EnableContinuousCycleRec;
                config.ContWaveEnableCurrent = meteringConfigExt.ContWaveEnableCurrent;
                config.ContWaveMaxChan = meteringConfigExt.ContWaveMaxChan;
                config.ContWaveNumComponentsV = meteringConfigExt.ContWaveNumComponentsV;
                config.ContWaveNumComponentsI = meteringConfigExt.ContWaveNumComponentsI;

                config.MinMaxOnCycleData = meteringConfigExt.MinMaxOnCycleData;

                config.ComputeEmmissionHarmonics = meteringConfigExt.ComputeEmmissionHarmonics;
                config.EnableTimeSyncEvents = meteringConfigExt.EnableTimeSyncEvents;

                config.ItalianRegDipClassification = meteringConfigExt.ItalianRegDipClassification;
                config.EnableVoltageAnonomaly = meteringConfigExt.EnableVoltageAnonomaly;

                config.DigitalInputNames = meteringConfigExt.DigitalInputNames;
                config.DigitalInputOneStateNames = meteringConfigExt.DigitalInputOneStateNames;
                config.DigitalInputZeroStateNames = meteringConfigExt.DigitalInputZeroStateNames;
                config.DigitalInputDefaultStates = meteringConfigExt.DigitalInputDefaultStates;

                config.DigitalOutputNames = meteringConfigExt.DigitalOutputNames;
                config.DigitalOutputOneStateNames = meteringConfigExt.DigitalOutputOneStateNames;
                config.DigitalOutputZeroStateNames = meteringConfigExt.DigitalOutputZeroStateNames;
                config.DigitalOutputDefaultStates = meteringConfigExt.DigitalOutputDefaultStates;

                config.IoExpanderInputChannels = meteringConfigExt.IoExpanderInputChannels;
                config.IoExpanderOutputChannels = meteringConfigExt.IoExpanderOutputChannels;

                config.MainsSignallingFreqs = meteringConfigExt.MainsSignallingFreqs;

                config.EnableSmallSignals = meteringConfigExt.EnableSmallSignals;
                config.SmallSignalsAutoHD = meteringConfigExt.SmallSignalsAutoHD;
                config.SmallSignalsAlwaysRecord = meteringConfigExt.SmallSignalsAlwaysRecord;
                config.SmallSignalsHDStartHz = meteringConfigExt.SmallSignalsHDStartHz;

                config.EnableUserDefinedTypes = meteringConfigExt.EnableUserDefinedTypes;
                config.UserDefinedTypeIds = meteringConfigExt.UserDefinedTypeIds;

                config.SmallSignalFreqCutoff = meteringConfigExt.SmallSignalFreqCutoff;
                config.SmallSignalVoltageCutoff = meteringConfigExt.SmallSignalVoltageCutoff;
                config.SmallSignalCurrentCutoff = meteringConfigExt.SmallSignalCurrentCutoff;

                config.Timestamp = meteringConfigExt.CreationTime.Ticks / 10; //1 .NET Tick = 100 nano seconds. 1 microsecond = 1000 nano seconds = 10 .NET Ticks
            }

            var cycleMonitors = new List<MonitorConfig>();
            var signalMonitors = new List<MonitorConfig>();
            var trendMonitors = new List<MonitorConfig>();
            var threePhaseMonitors = new List<MonitorConfig>();
            var spikeMonitors = new List<MonitorConfig>();
            var blockMonitors = new List<MonitorConfig>();
            var blockHarmonicMonitors = new List<MonitorConfig>();
            
            // Sorts monitors into per-kind lists for the array slots and assigns single-instance
            // kinds directly; a null monitorConfigs array throws at Length.
            for (var i=0;i<monitorConfigs.Length;i++)
            {
                var monitorConfig = monitorConfigs[i];
                // Negative IDs are skipped without error.
                if (monitorConfig.ID < 0) continue;

                switch (monitorConfig.MonitorType)
                {
                    // These two kinds are accepted but left out of the config.
                    case MonitorTypes.XTrigger:
                    case MonitorTypes.System:
                        break;

                    case MonitorTypes.Cycle:
                        cycleMonitors.Add(monitorConfig);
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
                    case MonitorTypes.Block:
                        blockMonitors.Add(monitorConfig);
                        break;
                    case MonitorTypes.BlockHarm:
                        blockHarmonicMonitors.Add(monitorConfig);
                        break;

                    // Single-instance kinds: a later monitor of the same kind replaces an earlier
                    // one.
                    case MonitorTypes.MainsSignalling:
                        config.MainsSignallingMonitor = monitorConfig;
                        break;
                    case MonitorTypes.SmallSignalsV:
                        config.SmallSignalsMonitorV = monitorConfig;
                        break;
                    case MonitorTypes.SmallSignalsI:
                        config.SmallSignalsMonitorI = monitorConfig;
                        break;
                    case MonitorTypes.DigitalIO:
                        config.DigitalIOMonitor = monitorConfig;
                        break;
                    case MonitorTypes.RapidVoltageChange:
                        config.RapidVoltageChangeMonitor = monitorConfig;
                        break;
                    case MonitorTypes.Timer:
                        config.TimerMonitor = monitorConfig;
                        break;
                    // Any other MonitorTypes value stops Create with an exception naming the kind,
                    // name and ID.
                    default:
                        throw new Exception(string.Format("Unhandled monitor kind {0} for monitor '{1}' (ID {2})",monitorConfig.MonitorType,monitorConfig.Name,monitorConfig.ID));
                }
            }

            // Arrays are assigned only when non-empty, leaving the slot null otherwise, which
            // GetMonitorEnumerator treats as no monitors of that kind.
            if (cycleMonitors.Count > 0)
            {
                config.CycleMonitors = cycleMonitors.ToArray();
            }

            if (signalMonitors.Count > 0)
            {
                config.SignalMonitors = signalMonitors.ToArray();
            }

            if (trendMonitors.Count > 0)
            {
                config.TrendMonitors = trendMonitors.ToArray();
            }

            if (threePhaseMonitors.Count > 0)
            {
                config.ThreePhaseMonitors = threePhaseMonitors.ToArray();
            }

            if (spikeMonitors.Count > 0)
            {
                config.SpikeMonitors = spikeMonitors.ToArray();
            }

            if (blockMonitors.Count > 0)
            {
                config.BlockMonitors = blockMonitors.ToArray();
            }

            if (blockHarmonicMonitors.Count > 0)
            {
                config.BlockHarmMonitors = blockHarmonicMonitors.ToArray();
            }
            
            return config;
        }

        /// <summary>
        /// Builds a minimal MeterPoint with a fixed description. The integer from SupplyFrequency
        /// is cast directly to SupplyFrequenciesEnum, so it names an enum member only if one has
        /// that numeric value.
        /// </summary>
        public MeterPoint GetMeterPoint()
        {
            return new MeterPoint
            {
                Id = MeterPointID,
                Description = "Auto created",
                Name = MeterPointName,
                SupplyFrequency = (SupplyFrequenciesEnum)SupplyFrequency,
                TopologyId = (int)Topology,
                VoltageLevel = VoltageLevel, 
            };
        }

        public float GetDeclaredVoltage(ScaleFactors sf, int channel)
        {
            // Configs built by Create always have the float array; the digital fallback serves
            // instances where it is absent, such as data that lacked the member.
            if (DeclaredVoltageFloats != null)
            {
                return DeclaredVoltageFloats[channel];
            }

            // Only this fallback uses sf, converting the stored digital value back for the given
            // channel.
            var val = sf.DigitalToVoltage(DeclaredVoltage[channel], channel);
            // Below 100 the result keeps one decimal, otherwise it is whole: 63.54 becomes 63.5
            // and 229.6 becomes 230.
            val = (float)System.Math.Round(val, val < 100 ? 1 : 0);
            return val;
        }
        
        public bool IsDelta()
        {
            // Both plain Delta and DeltaPhaseCurrent count as delta topologies.
            return (this.Topology == MeterPointTopologyEnum.Delta || this.Topology == MeterPointTopologyEnum.DeltaPhaseCurrent);
        }

        /// <summary>
        /// Memo for GetMonitor. It is excluded from binary and JSON serialization and is not a data
        /// member, so a deserialized copy starts without it.
        /// </summary>
        [NonSerialized, JsonIgnore]
        private Dictionary<int, MonitorConfig> _monitorConfigCache = new Dictionary<int, MonitorConfig>();
    }
}
