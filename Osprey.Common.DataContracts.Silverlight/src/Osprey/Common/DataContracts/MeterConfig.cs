/*
 * Holds one meter point's configuration as a serializable data contract: identity, topology, trend
 * and harmonic switches, VT/CT scaling, declared voltages and rated currents, channel maps,
 * linearization tables and monitor definitions grouped by kind. Create builds an instance from a
 * MeterPoint, a MeteringConfig (with extra settings when it is a MeteringConfigExt) and a flat
 * monitor array. It turns the supply frequency into CyclesPerBlock, converts volts and amps to
 * digital counts through ScaleFactors, and sorts monitors into per-kind arrays or single slots.
 * GetMonitorEnumerator flattens those groups back into one sequence and stamps each monitor's
 * MonitorType as it goes; GetMonitor and GetAllMonitors are built on it. Members without
 * [DataMember] are left out of data contract serialization, so after a round trip they hold their
 * defaults.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using Osprey.Common.DataContracts.Monitor;
using Osprey.Common.DataContracts.MonitorConfigLib;

namespace Osprey.Common.DataContracts
{
    /// <summary>
    /// Meter configuration used by data server
    /// the fields that start with digital are scaled by the ScaleRecord scale factors
    /// hence they are not used by the analogue monitors
    /// </summary>
    [DataContract, Serializable]
    public class MeterConfig
    {
        /// <summary>
        /// Backing store for CurrentSensorTypes. It is null until the property is first read or
        /// set; reading fills it with four CT entries, and the setter only accepts arrays of
        /// exactly four.
        /// </summary>
        private CurrentSensorTypes[] _currentSensorTypes;

        [DataMember]
        public Int32 MeterPointID { get; set; }
        [DataMember]
        public Int32 ConfigID { get; set; }
        [DataMember]
        public String MeterPointName { get; set; }
        [DataMember]
        public String Description { get; set; }
        [DataMember]
        public Boolean IsCurrentMeter { get; set; }


        [DataMember]
        public MeterPointTopologyEnum Topology { get; set; }

        [DataMember]
        public Boolean Enable10MinTrend { get; set; }

        [DataMember]
        public Boolean Enable3SecTrend { get; set; }
        [DataMember]
        public Boolean EnableVariableBlockTrend { get; set; }

        [DataMember]
        public Boolean EnableVariableTimeTrend { get; set; }

        [DataMember]
        public Boolean Enable10MinHarmonics { get; set; }

        [DataMember]
        public Boolean Enable3SecHarmonics { get; set; }
        [DataMember]
        public Boolean EnableVariableBlockHarmonics { get; set; }


        [DataMember]
        public Boolean EnableVariableTimeHarmonics { get; set; }

        [DataMember]
        public bool EnableBilling { get; set; }

        [DataMember]
        public bool EnableGridFlicker { get; set; }

        /// <summary>
        /// synchroPhasorPeriod contains the number of whole cycles to average when calculating SynchroPhasors
        /// </summary>
        [DataMember]
        public int? SynchroPhasorPeriod { get; set; }

        [DataMember]
        public bool EnableMinMax { get; set; }

        [DataMember]
        public bool EnableSynchroPhasors { get; set; }

        [DataMember]
        public bool IsRealtimeSynchroPhasorUnit { get; set; }


        /// <summary>
        /// true if Frequency trend is enabled
        /// </summary>
        [DataMember]
        public bool EnableFrequencyTrend { get; set; }

        [DataMember] 
        public Int32 VariableTrendBlocksPerPeriod { get; set; }

        [DataMember] 
        public Int32 VariableTrendMinutesPerPeriod { get; set; }

        /// <summary>
        /// Create sets this from the supply frequency: 16.6 Hz gives 5, 50 Hz gives 10, 60 Hz gives
        /// 12 and 400 Hz gives 80. Any other enum value is divided by 5. SupplyFrequency reverses
        /// the mapping.
        /// </summary>
        [DataMember]
        public Int32 CyclesPerBlock { get; set; }

        /// <summary>
        /// Nominal frequency in hertz
        /// </summary>
        public Int32 SupplyFrequency
        {
            get
            {
                // Only the 5 case differs from the default formula: 5 × 5 would give 25, but it
                // returns 17. The cases 10, 12 and 80 give the same result as CyclesPerBlock × 5.
                // A value outside the list, such as 11, falls to the default and gives 55.
                switch (CyclesPerBlock)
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
                        return CyclesPerBlock * 5;
                }
            }
        }

        [DataMember]
        public float[] VtRatios { get; set; }


        [DataMember]
        public float[] CtRatios { get; set; }

        /// <summary>
        /// Copied from MeteringConfig by Create; null when that source has no derived channel.
        /// </summary>
        [DataMember]
        public CurrentChannel? DerivedCurrentChannel { get; set; }

        [DataMember]
        public Int32 WaveSubsampleRate { get; set; }

        [DataMember]
        public bool CompressWaveforms { get; set; }

        /// <summary>
        /// Uniquely identifies this configuration.
        /// </summary>
        [DataMember]
        public string ConfigKey { get; set; }

        [DataMember]
        public Int32 VoltageLevel { get; set; }

        /// <summary>
        /// ID of the service provider that operates at this site
        /// </summary>
        [DataMember]
        public int ServiceProviderId { get; set; }

        /// <summary>
        /// Voltages supplied to meters
        /// </summary>
        [DataMember]
        public Int32[] DeclaredVoltage { get; set; }

        /// <summary>
        /// Floating point values used by GetDeclaredVoltage() if set, otherwise null
        /// </summary>
        [DataMember]
        public float[] DeclaredVoltageFloats { get; set; }

        /// <summary>
        /// Currents supplied to current meters
        /// </summary>
        [DataMember]
        public Int32[] RatedCurrent { get; set; }

        /// <summary>
        /// Floating point values of the rated currents if set, otherwise null
        /// </summary>
        [DataMember]
        public float[] RatedCurrentFloats { get; set; }

        /// <summary>
        /// Rogowski, PEC etc
        /// </summary>
        [DataMember]
        public CurrentSensorTypes[] CurrentSensorTypes
        {
            // Lazy default. A reader never sees null here, even on an instance built without
            // Create or deserialized without this member.
            get { return _currentSensorTypes ?? (_currentSensorTypes = new []{CurrentSensorTypes.CT, CurrentSensorTypes.CT, CurrentSensorTypes.CT, CurrentSensorTypes.CT}); }
            set
            {
                // Null or any length other than 4 is rejected. Create assigns
                // meteringConfig.CurrentSensorTypes through this setter, so a bad source array
                // makes Create throw ArgumentException.
                if (value == null || value.Length != 4)
                {
                    throw new ArgumentException("CurrentSensorTypes");
                }
                _currentSensorTypes = value;
            }
        }

        /// <summary>
        /// Creates a new scale factors instance configured with the contents of this instance.
        /// </summary>
        /// <returns>Newly created scale factors instance</returns>
        public ScaleFactors CreateScaleFactors()
        {
            // Reads CurrentSensorTypes through its getter, so the sensor array passed on is never
            // null. The VT and CT arrays are passed as stored and may be null.
            return new ScaleFactors(VtRatios, CtRatios, CurrentSensorTypes);
        }

        /// <summary>
        /// Each group array stays null when Create finds no monitor of that kind.
        /// GetMonitorEnumerator skips null groups.
        /// </summary>
        [DataMember]
        public MonitorConfig[] CycleMonitors {get;set;}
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
        /// Single-slot monitors. Create keeps only the last input monitor of each of these kinds.
        /// </summary>
        [DataMember]
        public MonitorConfig MainsSignallingMonitor { get; set; }

        [DataMember]
        public MonitorConfig DigitalIOMonitor { get; set; }

        [DataMember]
        public MonitorConfig RapidVoltageChangeMonitor { get; set; }

        [DataMember]
        public MonitorConfig TimerMonitor { get; set; }

        /// <summary>
        /// Assigned by reference from MeteringConfig in Create, so both objects share the same
        /// array.
        /// </summary>
        [DataMember]
        public bool[] InvertCurrentChannel { get; set; }

        /// <summary>
        /// Channel maps are filled only from a MeteringConfigExt and stay null otherwise.
        /// </summary>
        [DataMember]
        public int[] VoltageChannelMap { get; set; }

        [DataMember]
        public int[] CurrentChannelMap { get; set; }


        /// <summary>
        /// Return the monitor with the given ID or null if there is no monitor with the given ID.
        /// </summary>
        /// <param name="monitorId"></param>
        /// <returns></returns>
        public  MonitorConfig GetMonitor(int monitorId)
        {
            // A linear scan through GetMonitorEnumerator that stops at the first ID match.
            // Monitors reached before the match get their MonitorType reassigned as a side effect.
            // When EnableTimeSyncEvents is true and no earlier monitor has ID 64, looking up 64
            // returns a fresh object on each call.
            return GetMonitorEnumerator().FirstOrDefault(x => x.ID == monitorId);
        }

        /// <summary>
        /// Returns all monitors for convenient iteration over them.
        /// </summary>
        /// <returns></returns>
        public List<MonitorConfig> GetAllMonitors()
        {
            // Runs the whole enumeration, so every stored monitor has its MonitorType reset from
            // the group it sits in. The list is new, but its elements are the stored instances.
            return GetMonitorEnumerator().ToList();
        }

        /// <summary>
        /// Return an enumerator that iterates through all the monitors, setting the 'kind' of monitors as it goes.
        /// </summary>
        /// <returns>A monitor enumerator</returns>
        public IEnumerable<MonitorConfig> GetMonitorEnumerator()
        { 
            // Iterator method: nothing runs until the caller enumerates. The type stamps happen
            // only as each item is reached. The order is always the seven group arrays, then the
            // four single slots, then the optional time-sync entry. Moving a monitor between
            // groups changes the type it is given here.
            if (CycleMonitors!=null)
                foreach (MonitorConfig mc in CycleMonitors)
                {
                    mc.MonitorType = MonitorTypes.Cycle;
                    yield return mc;
                }

            if (SignalMonitors != null)
                foreach (MonitorConfig mc in SignalMonitors)
                {
                    mc.MonitorType = MonitorTypes.Signal;
                    yield return mc;
                }

            if (ThreePhaseMonitors != null)
                foreach (MonitorConfig mc in ThreePhaseMonitors)
                {
                    mc.MonitorType = MonitorTypes.ThreePhase;
                    yield return mc;
                }

            if (SpikeMonitors != null)
                foreach (MonitorConfig mc in SpikeMonitors)
                {
                    mc.MonitorType = MonitorTypes.Spike;
                    yield return mc;
                }

            if (BlockMonitors != null)
                foreach (MonitorConfig mc in BlockMonitors)
                {
                    mc.MonitorType = MonitorTypes.Block;
                    yield return mc;
                }

            if (BlockHarmMonitors != null)
                foreach (MonitorConfig mc in BlockHarmMonitors)
                {
                    mc.MonitorType = MonitorTypes.BlockHarm;
                    yield return mc;
                }

            if (TrendMonitors != null)
                foreach (MonitorConfig mc in TrendMonitors)
                {
                    mc.MonitorType = MonitorTypes.Trend;
                    yield return mc;
                }


            if (MainsSignallingMonitor!=null)
            {
                MainsSignallingMonitor.MonitorType = MonitorTypes.MainsSignalling;
                yield return MainsSignallingMonitor;
            }

            if (DigitalIOMonitor!=null)
            {
                DigitalIOMonitor.MonitorType = MonitorTypes.DigitalIO;
                yield return DigitalIOMonitor;
            }

            if (RapidVoltageChangeMonitor!=null)
            {
                RapidVoltageChangeMonitor.MonitorType = MonitorTypes.RapidVoltageChange;
                yield return RapidVoltageChangeMonitor;
            }

            if (TimerMonitor!=null)
            {
                TimerMonitor.MonitorType = MonitorTypes.Timer;
                yield return TimerMonitor;
            }

            // Appends a new MonitorConfig with only ID 64 set, created afresh on each enumeration.
            // It is not stored on this instance, so changes made to it are lost, and its
            // MonitorType is left at its default.
            if (EnableTimeSyncEvents)
            {
                yield return new MonitorConfig(){ID = 64};
            }
        }

        [DataMember]
        public bool EnableFreqBands10M { get; set; }

        [DataMember]
        public bool EnableFreqBands3S { get; set; }

        [DataMember]
        public bool EnableFreqBandsVarBlock { get; set; }

        [DataMember]
        public bool EnableFreqBandsVarTime { get; set; }

        /// <summary>
        /// If true, the conversion program will save continuous waveforms (Continuous4)in addition to fixed waveforms
        /// </summary>
        [DataMember]
        public bool EnableContinuousWaveRec { get; set; }

        /// <summary>
        /// If true, the conversion program will save continuous waveforms (Continuous4Cycle) in addition to fixed cycle waveforms
        /// </summary>
        [DataMember]
        public bool EnableContinuousCycleRec { get; set; }

        /// <summary>
        /// If true, a cycle record will be saved on the current channel if the max for any harmonic is reached (see ContWaveMaxChan)
        /// </summary>
        [DataMember]
        public bool ContWaveEnableCurrent { get; set; }

        /// <summary>
        /// If it is not null, a cycle record is saved when any voltage harmonic reaches this count or if ContWaveEnableCurrent is true, the current harmonic reaches this count.
        /// Save a continuous waveform if any of the continuous wave monitors reach this count.
        /// If it is null, a cycle record is always saved and this is used for all continuous wave components.
        /// </summary>
        [DataMember]
        public int? ContWaveMaxChan { get; set; }

        /// <summary>
        /// If ContWaveMaxChan is null, use V1, V2 ... V5. Otherwise use the main v1 ... and all suptrgv1 ...
        /// </summary>
        [DataMember]
        public int? ContWaveNumComponentsV { get; set; }

        //If ContWaveMaxChan is null, use I1, I2 ... I5. Otherwise use the main f1 ... and all the sup f1 ...
        [DataMember]
        public int? ContWaveNumComponentsI { get; set; }

        [DataMember]
        public bool MinMaxOnCycleData { get; set; }

        [DataMember]
        public bool ComputeEmmissionHarmonics { get; set; }

        /// <summary>
        /// Not a DataMember, so a deserialized instance reads false here and the ID 64 entry is not
        /// enumerated. Create sets it only from a MeteringConfigExt.
        /// </summary>
        public bool EnableTimeSyncEvents { get; set; }


        public bool ItalianRegDipClassification { get; set; }

        public bool EnableVoltageAnonomaly { get; set; }

        /// <summary>
        /// Digital input and output name and state lists are copied by reference from a
        /// MeteringConfigExt. They stay null for a plain MeteringConfig and are not part of the
        /// data contract.
        /// </summary>
        public List<string> DigitalInputNames { get; set; }
        public List<string> DigitalInputZeroStateNames { get; set; }
        public List<string> DigitalInputOneStateNames { get; set; }
        public List<bool> DigitalInputDefaultStates { get; set; }

        public List<string> DigitalOutputNames { get; set; }
        public List<string> DigitalOutputZeroStateNames { get; set; }
        public List<string> DigitalOutputOneStateNames { get; set; }
        public List<bool> DigitalOutputDefaultStates { get; set; }

        /// <summary>
        /// Copied from the meter point. Create also divides by it when computing
        /// SynchroPhasorPeriod.
        /// </summary>
        [DataMember]
        public double SupplyFrequencyDouble { get; set; }

        /// <summary>
        /// Requires all three arguments to be non-null, since each is dereferenced. It writes
        /// default rated currents back onto meteringConfig when a current meter has none. Monitors
        /// with a negative ID are dropped, and an unrecognised monitor type throws, discarding the
        /// partly built instance.
        /// </summary>
        public static MeterConfig Create(MeterPoint meterPoint, MeteringConfig meteringConfig, MonitorConfig[] monitorConfigs)
        {
            // Built from meteringConfig's own ratios rather than from mc, which has none yet at
            // this point. It is used only to convert the declared voltage and the rated currents
            // to digital counts.
            ScaleFactors scaleFactors = new ScaleFactors(meteringConfig.VtRatios, meteringConfig.CtRatios, meteringConfig.CurrentSensorTypes);

            MeterConfig mc = new MeterConfig();

            mc.MeterPointName = meterPoint.Name;
            mc.Description = meterPoint.Description;

            mc.CompressWaveforms = meteringConfig.CompressWaveForms;
            

            // The default branch divides the enum's integer value by 5 with integer division. For
            // example, a value of 55 gives 11, and SupplyFrequency then returns 55.
            switch(meterPoint.SupplyFrequency)
            {
                case SupplyFrequenciesEnum.Hertz16_6:
                    mc.CyclesPerBlock = 5;
                    break;
                case SupplyFrequenciesEnum.Hertz50:
                    mc.CyclesPerBlock = 10;
                    break;
                case SupplyFrequenciesEnum.Hertz60:
                    mc.CyclesPerBlock = 12;
                    break;
                case SupplyFrequenciesEnum.Hertz400:
                    mc.CyclesPerBlock = 80;
                    break;
                default:
                    mc.CyclesPerBlock = (int)meterPoint.SupplyFrequency / 5;
                    break;
            }
            mc.SupplyFrequencyDouble = meterPoint.SupplyFrequencyDouble;

            mc.Enable10MinTrend = meteringConfig.TenMinuteTrend;
            // Nullable harmonic switches in the source are treated as off when null.
            mc.Enable10MinHarmonics = meteringConfig.Is10MinuteTrendHarmonicsEnabled ?? false;

            mc.Enable3SecTrend = meteringConfig.ThreeSecondTrend;
            mc.Enable3SecHarmonics = meteringConfig.Is15BlockIntervalTrendHarmonicsEnabled ?? false;

            mc.EnableFrequencyTrend = meteringConfig.FrequencyTrend;

            mc.EnableMinMax = meteringConfig.MinMax;

            mc.EnableBilling = meteringConfig.Billing;

            mc.EnableVariableBlockTrend = meteringConfig.VariableTrend;
            mc.EnableVariableBlockHarmonics = meteringConfig.IsVariableBlockIntervalTrendHarmonicsEnabled ?? false;
            mc.EnableSynchroPhasors = meteringConfig.IsSynchrophasorTrendEnabled;
            mc.IsRealtimeSynchroPhasorUnit = meteringConfig.IsRealtimeSynchroPhasorUnit;
            // Null stays null. Otherwise the interval is multiplied by 1000, divided by
            // SupplyFrequencyDouble and truncated toward zero by the int cast. For example, 0.2 at
            // 50.0 gives 200 / 50 = 4.
            mc.SynchroPhasorPeriod = meteringConfig.SynchrophasorCycleInterval == null ? null : (int?)((int)(((double)meteringConfig.SynchrophasorCycleInterval) * 1000 / meterPoint.SupplyFrequencyDouble));
            mc.IsCurrentMeter = meteringConfig.IsCurrentMeter;


            // The integer TopologyId is cast directly, so any integer is accepted, including one
            // that matches no named topology. IsDelta then returns false for it.
            mc.Topology = (MeterPointTopologyEnum)meterPoint.TopologyId;
            mc.MeterPointID = meterPoint.Id;
            mc.MeterPointName = meterPoint.Name;
            mc.VoltageLevel = meterPoint.VoltageLevel;
            mc.ServiceProviderId = meterPoint.ServiceProviderId;

            // The single declared voltage is converted once per channel 0–3, because each channel
            // has its own scale factor. Math.Round with no mode rounds halves to the even
            // neighbour, so 2.5 gives 2 and 3.5 gives 4.
            mc.DeclaredVoltage = new Int32[]
                                     {
                                         (Int32)Math.Round(scaleFactors.VoltageToDigital(meteringConfig.DeclaredVoltage, 0)), 
                                         (Int32)Math.Round(scaleFactors.VoltageToDigital(meteringConfig.DeclaredVoltage, 1)), 
                                         (Int32)Math.Round(scaleFactors.VoltageToDigital(meteringConfig.DeclaredVoltage, 2)), 
                                         (Int32)Math.Round(scaleFactors.VoltageToDigital(meteringConfig.DeclaredVoltage, 3))
                                     };
            // The same declared voltage kept unscaled for all four channels. GetDeclaredVoltage
            // returns these values in preference to converting DeclaredVoltage back.
            mc.DeclaredVoltageFloats = new[]
                                           {
                                               meteringConfig.DeclaredVoltage,
                                               meteringConfig.DeclaredVoltage,
                                               meteringConfig.DeclaredVoltage,
                                               meteringConfig.DeclaredVoltage
                                           };
            // Rated currents are filled only for current meters. Otherwise RatedCurrent and
            // RatedCurrentFloats stay null.
            if (meteringConfig.IsCurrentMeter)
            {
                // A missing array is replaced by four 1.0 values stored on the caller's
                // meteringConfig, so the input object changes. A supplied array needs at least
                // four entries, or the indexing below throws.
                if (meteringConfig.RatedCurrents == null)
                {
                    meteringConfig.RatedCurrents = new[]{1.0f, 1.0f, 1.0f, 1.0f};
                }
                mc.RatedCurrent = new[]
                                  {
                                      (Int32) Math.Round(scaleFactors.CurrentToDigital(meteringConfig.RatedCurrents[0], 0)),
                                      (Int32) Math.Round(scaleFactors.CurrentToDigital(meteringConfig.RatedCurrents[1], 1)),
                                      (Int32) Math.Round(scaleFactors.CurrentToDigital(meteringConfig.RatedCurrents[2], 2)),
                                      (Int32) Math.Round(scaleFactors.CurrentToDigital(meteringConfig.RatedCurrents[3], 3))
                                  };
                mc.RatedCurrentFloats = new[]
                                            {
                                                meteringConfig.RatedCurrents[0],
                                                meteringConfig.RatedCurrents[1],
                                                meteringConfig.RatedCurrents[2],
                                                meteringConfig.RatedCurrents[3]
                                            };
            }

            //copy CtVt
            mc.VtRatios = meteringConfig.VtRatios;
            // The ratio arrays are shared by reference with meteringConfig, not copied.
            mc.CtRatios = meteringConfig.CtRatios;
            mc.DerivedCurrentChannel = meteringConfig.DerivedCurrentChannel;
            // Goes through the validating setter: a null array or one that is not four long throws
            // here.
            mc.CurrentSensorTypes = meteringConfig.CurrentSensorTypes;
            mc.InvertCurrentChannel = meteringConfig.InvertCurrentChannel;

            // A null block count or minute interval becomes 0.
            mc.VariableTrendBlocksPerPeriod = meteringConfig.VarBlocksPerPeriod ?? 0;

            mc.EnableVariableTimeTrend = meteringConfig.VariableTimeTrend;
            mc.EnableVariableTimeHarmonics = meteringConfig.IsVariableTimeIntervalHarmonicsEnabled ?? false;
            mc.VariableTrendMinutesPerPeriod = meteringConfig.VarTimeTrendInterVal ?? 0;
            mc.WaveSubsampleRate = meteringConfig.SubsampleRate;


            // Everything in this block is read only when the runtime type is MeteringConfigExt.
            // For a plain MeteringConfig these members keep their defaults: null lists and tables,
            // false switches and a Timestamp of 0.
            MeteringConfigExt meteringConfigExt = meteringConfig as MeteringConfigExt;
            if (meteringConfigExt != null)
            {
                mc.TrendFilterString = meteringConfigExt.TrendFilterString;

                mc.CTLinearization = meteringConfigExt.CTLinearization;
                mc.CSLinearization = meteringConfigExt.CSLinearization;
                mc.VoltageLinearization = meteringConfigExt.VoltageLinearization;

                mc.CTLinearization4 = meteringConfigExt.CTLinearization4;
                mc.CSLinearization4 = meteringConfigExt.CSLinearization4;
                mc.VoltageLinearization4 = meteringConfigExt.VoltageLinearization4;
                mc.EnableGridFlicker = meteringConfigExt.EnableGridFlicker;

                mc.EnableFreqBands10M = meteringConfigExt.EnableFreqBands10M;
                mc.EnableFreqBands3S = meteringConfigExt.EnableFreqBands3S;
                mc.EnableFreqBandsVarBlock = meteringConfigExt.EnableFreqBandsVarBlock;
                mc.EnableFreqBandsVarTime = meteringConfigExt.EnableFreqBandsVarTime;

                mc.VoltageChannelMap = meteringConfigExt.VoltageChannelMap;
                mc.CurrentChannelMap = meteringConfigExt.CurrentChannelMap;

                mc.EnableContinuousWaveRec = meteringConfigExt.EnableContinuousWaveRec;
                mc.EnableContinuousCycleRec = meteringConfigExt.EnableContinuousCycleRec;
                mc.ContWaveEnableCurrent = meteringConfigExt.ContWaveEnableCurrent;
                mc.ContWaveMaxChan = meteringConfigExt.ContWaveMaxChan;
                mc.ContWaveNumComponentsV = meteringConfigExt.ContWaveNumComponentsV;
                mc.ContWaveNumComponentsI = meteringConfigExt.ContWaveNumComponentsI;

                mc.MinMaxOnCycleData = meteringConfigExt.MinMaxOnCycleData;

                mc.ComputeEmmissionHarmonics = meteringConfigExt.ComputeEmmissionHarmonics;

                mc.EnableTimeSyncEvents = meteringConfigExt.EnableTimeSyncEvents;

                mc.ItalianRegDipClassification = meteringConfigExt.ItalianRegDipClassification;

                mc.EnableVoltageAnonomaly = meteringConfigExt.EnableVoltageAnonomaly;

                mc.DigitalInputNames = meteringConfigExt.DigitalInputNames;
                mc.DigitalInputOneStateNames = meteringConfigExt.DigitalInputOneStateNames;
                mc.DigitalInputZeroStateNames = meteringConfigExt.DigitalInputZeroStateNames;
                mc.DigitalInputDefaultStates = meteringConfigExt.DigitalInputDefaultStates;

                mc.DigitalOutputNames = meteringConfigExt.DigitalOutputNames;
                mc.DigitalOutputOneStateNames = meteringConfigExt.DigitalOutputOneStateNames;
                mc.DigitalOutputZeroStateNames = meteringConfigExt.DigitalOutputZeroStateNames;
                mc.DigitalOutputDefaultStates = meteringConfigExt.DigitalOutputDefaultStates;

                mc.IoExpanderInputChannels = meteringConfigExt.IoExpanderInputChannels;
                mc.IoExpanderOutputChannels = meteringConfigExt.IoExpanderOutputChannels;

                // DateTime ticks are 100 ns, so dividing by 10 gives whole microseconds since
                // DateTime.MinValue. Integer division drops the remainder, so 25 ticks gives 2.
                mc.Timestamp = meteringConfigExt.CreationTime.Ticks / 10L;
            }

            // Temporary per-kind buckets. Each keeps its monitors in input order, and that order
            // is the one GetMonitorEnumerator later yields.
            List<MonitorConfig> cycleMonitors = new List<MonitorConfig>();
            List<MonitorConfig> signalMonitors = new List<MonitorConfig>();
            List<MonitorConfig> trendMonitors = new List<MonitorConfig>();
            List<MonitorConfig> threePhaseMonitors = new List<MonitorConfig>();
            List<MonitorConfig> spikeMonitors = new List<MonitorConfig>();
            List<MonitorConfig> blockMonitors = new List<MonitorConfig>();
            List<MonitorConfig> blockHarmMonitors = new List<MonitorConfig>();

            //copy monitor config to meterconfig configuration
            for (int i = 0; i < monitorConfigs.Length; i++)
            {
                MonitorConfig config = monitorConfigs[i];
                // Monitors with a negative ID are skipped entirely, whatever their type.
                if (config.ID >= 0)
                {
                    switch (config.MonitorType)
                    {
                        // These kinds are accepted without error but are not stored on the result.
                        case MonitorTypes.XTrigger:
                        case MonitorTypes.System:
                            //nothing to do, these are hardcoded - the ID is used
                            //to look them up
                            break;
                        case MonitorTypes.Cycle:
                            cycleMonitors.Add(config);
                            break;
                        case MonitorTypes.Signal:
                            signalMonitors.Add(config);
                            break;
                        case MonitorTypes.Trend:
                            trendMonitors.Add(config);
                            break;
                        case MonitorTypes.ThreePhase:
                            threePhaseMonitors.Add(config);
                            break;
                        case MonitorTypes.Spike:
                            spikeMonitors.Add(config);
                            break;
                        case MonitorTypes.Block:
                            blockMonitors.Add(config);
                            break;
                        case MonitorTypes.BlockHarm:
                            blockHarmMonitors.Add(config);
                            break;
                        // Single-slot kinds are overwritten, not collected: when the input holds
                        // two of the same kind, the later one wins.
                        case MonitorTypes.MainsSignalling:
                            mc.MainsSignallingMonitor = config;
                            break;
                        case MonitorTypes.DigitalIO:
                            mc.DigitalIOMonitor = config;
                            break;
                        case MonitorTypes.RapidVoltageChange:
                            mc.RapidVoltageChangeMonitor = config;
                            break;
                        case MonitorTypes.Timer:
                            mc.TimerMonitor = config;
                            break;
                        // Any other MonitorType aborts Create with an exception naming the
                        // monitor.
                        default:
                            throw new Exception(string.Format("Unhandled monitor kind {0} for monitor '{1}' (ID {2})", 
                                config.MonitorType, config.Name, config.ID));
                    }
                }
            }

            // Arrays are assigned only for non-empty buckets, so an empty group stays null rather
            // than becoming a zero-length array.
            if (cycleMonitors.Count > 0)
            {
                mc.CycleMonitors = cycleMonitors.ToArray();
            }

            if (signalMonitors.Count > 0)
            {
                mc.SignalMonitors = signalMonitors.ToArray();
            }

            if (trendMonitors.Count > 0)
            {
                mc.TrendMonitors = trendMonitors.ToArray();
            }

            if (threePhaseMonitors.Count > 0)
            {
                mc.ThreePhaseMonitors = threePhaseMonitors.ToArray();
            }

            if (spikeMonitors.Count > 0)
            {
                mc.SpikeMonitors = spikeMonitors.ToArray();
            }

            if (blockMonitors.Count > 0)
            {
                mc.BlockMonitors = blockMonitors.ToArray();
            }

            if (blockHarmMonitors.Count > 0)
            {
                mc.BlockHarmMonitors = blockHarmMonitors.ToArray();
            }
            return mc;
        }

        /// <summary>
        /// Returns an instance of the model MeterPoint class configured with this instances site name and description.
        /// </summary>
        /// <returns>Instance of MeterPoint class</returns>
        public MeterPoint GetMeterPoint()
        {
            // Description is always the fixed text "Auto created", not this instance's
            // Description. The frequency comes from the derived SupplyFrequency property, so for
            // example CyclesPerBlock 10 gives 50 before the cast to the enum.
            return new MeterPoint()
                       {
                           Id=this.MeterPointID, 
                           Description = "Auto created", 
                           Name=this.MeterPointName, 
                           SupplyFrequency = (SupplyFrequenciesEnum)this.SupplyFrequency, 
                           TopologyId = (Int32)this.Topology, 
                           VoltageLevel = this.VoltageLevel
                       };
        }

        /// <summary>
        /// When DeclaredVoltageFloats is set, the stored float for the channel is returned and sf
        /// is not used. Otherwise the digital value is converted back through sf. The channel must
        /// index the arrays, which Create fills for 0–3.
        /// </summary>
        public float GetDeclaredVoltage(ScaleFactors sf, int channel)
        {
            if (DeclaredVoltageFloats != null)
            {
                return DeclaredVoltageFloats[channel];
            }
            float volts = sf.DigitalToVoltage(DeclaredVoltage[channel], channel);
            // The threshold test uses the unrounded value. Below 100 the result keeps one decimal,
            // so 57.74 gives 57.7 and 99.96 gives 100.0. From 100 up it is rounded to a whole
            // number, so 230.4 gives 230.
            volts = (float)Math.Round(volts, volts < 100 ? 1 : 0);
            return volts;
        }

        public bool IsDelta()
        {
            // True for the two delta topologies; every other topology counts as not delta.
            return Topology == MeterPointTopologyEnum.Delta || Topology == MeterPointTopologyEnum.DeltaPhaseCurrent;
        }

        /// <summary>
        /// Linearization tables, both the plain and the "4" variants, are set only from a
        /// MeteringConfigExt.
        /// </summary>
        [DataMember]
        public HarmonicLinearization CTLinearization { get; set; }
        [DataMember]
        public HarmonicLinearization CSLinearization { get; set; }
        [DataMember]
        public HarmonicLinearization VoltageLinearization { get; set; }

        [DataMember]
        public HarmonicLinearization CTLinearization4 { get; set; }
        [DataMember]
        public HarmonicLinearization CSLinearization4 { get; set; }
        [DataMember]
        public HarmonicLinearization VoltageLinearization4 { get; set; }

        [DataMember]
        public TrendFilter[] TrendFilters { get; set; }

        /// <summary>
        /// Copied from a MeteringConfigExt; null otherwise.
        /// </summary>
        [DataMember]
        public string TrendFilterString { get; set; }

        /// <summary>
        /// Microsecond count set by Create from the extended config's creation time. It is not a
        /// DataMember, so it is 0 after deserialization.
        /// </summary>
        public long Timestamp { get; set; }

        /// <summary>
        /// IO expander channel lists are shared by reference with the MeteringConfigExt they come
        /// from and are not part of the data contract.
        /// </summary>
        public List<IOExpanderOutputChannelType> IoExpanderOutputChannels { get; set; }

        public List<IOExpanderInputChannelType> IoExpanderInputChannels { get; set; }
    }
}
