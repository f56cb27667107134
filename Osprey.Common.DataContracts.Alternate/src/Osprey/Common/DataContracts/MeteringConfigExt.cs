/*
 * Extends the metering configuration data contract with more serializable settings and two helpers
 * that move data into and out of it. ToMeteringConfig builds a plain MeteringConfig by reflecting
 * over the base type's non-public instance fields and copying each value from this object, so
 * anything declared only on this subclass stays behind. AddTrendFilterNodes sends one trend filter
 * node list to one of four list properties, chosen by the trend period in milliseconds. Five flags
 * raise a change through the base class when IsNotifying is set; every other data member is a
 * plain auto-property or field.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Reflection;
using System.Runtime.Serialization;
using Osprey.Light.Strings;

#endregion

namespace Osprey.Common.DataContracts
{
    /// <summary>
    /// Carries both [Serializable] and [DataContract]. A data-contract serializer writes only the
    /// [DataMember] members, including the three public cutoff fields below. Field-based
    /// serialization would also pick up private backing fields such as _enableGridFlicker.
    /// </summary>
    [Serializable]
    [DataContract]
    public class MeteringConfigExt : MeteringConfig
    {
        #region Public Fields

        /// <summary>
        /// These are public nullable fields rather than properties, where null means no cutoff
        /// value was supplied. ToMeteringConfig does not carry them over, because they are public
        /// and declared on this subclass.
        /// </summary>
        [DataMember]
        public int? SmallSignalFreqCutoff;
        [DataMember]
        public int? SmallSignalVoltageCutoff;
        [DataMember]
        public int? SmallSignalCurrentCutoff;

        #endregion Public Fields

        #region Public Methods

        /// <summary>
        /// Returns a new base-class object rather than this one, so callers get an instance whose
        /// runtime type is exactly MeteringConfig. The copy is shallow: reference-typed fields end
        /// up shared between this object and the result.
        /// </summary>
        public MeteringConfig ToMeteringConfig()
        {
            MeteringConfig newMeteringConfig = new MeteringConfig();
            // Reflection runs on MeteringConfig's type, not on this object's type, so the list
            // holds only what MeteringConfig exposes non-publicly. Public fields and members added
            // by MeteringConfigExt, such as the TrendFilters backing field or _enableGridFlicker,
            // are not in it.
            FieldInfo[] fieldInfos = newMeteringConfig.GetType().GetFields(BindingFlags.NonPublic | BindingFlags.Instance);

            foreach (FieldInfo fieldInfo in fieldInfos)
            {
                // GetValue works on this because a MeteringConfigExt is a MeteringConfig, so every
                // field found on the base type exists here too.
                fieldInfo.SetValue(newMeteringConfig, fieldInfo.GetValue(this));
            }

            return newMeteringConfig;
        }

        /// <summary>
        /// Stores the graph nodes of a trend filter set in the trend filter list that matches the trend period.
        /// </summary>
        /// <param name="trendPeriod">3000 for 3 second, 600000 for 10 minute, below 60000 for variable block, otherwise variable time</param>
        /// <param name="list">The graph nodes describing the filter set.</param>
        public void AddTrendFilterNodes(int trendPeriod, List<GraphNode> list)
        {
            // Exact periods are tested before the range check; otherwise 3000, being below 60000,
            // would land in VariableBlockTrendFilters. The list is stored by reference and
            // replaces any earlier one, even when the new list is null.
            switch(trendPeriod)
            {
                case 3000:
                    ThreeSecondTrendFilters = list;
                    break;
                case 600000:
                    TenMinuteTrendFilters = list;
                    break;
                default:
                    // Traced: 30000 gives VariableBlockTrendFilters, while 60000 is not below the
                    // limit and gives VariableTimeTrendFilters, as does 900000. Zero and negative
                    // periods also take the variable block branch.
                    if (trendPeriod < 60000)
                    {
                        VariableBlockTrendFilters = list;
                    }
                    else
                    {
                        VariableTimeTrendFilters = list;
                    }
                    break;
            }
        }
        #endregion

        #region Data Contracts

        /// <summary>
        /// TrendFilters, the four GraphNode lists and TrendFilterString are serialized
        /// independently. Only the four lists are filled by AddTrendFilterNodes, and nothing here
        /// derives one form from another.
        /// </summary>
        [DataMember]
        public TrendFilter[] TrendFilters { get; set; }
        [DataMember]
        public List<GraphNode> TenMinuteTrendFilters { get; set; }
        [DataMember]
        public List<GraphNode> VariableTimeTrendFilters { get; set; }
        [DataMember]
        public List<GraphNode> ThreeSecondTrendFilters { get; set; }
        [DataMember]
        public List<GraphNode> VariableBlockTrendFilters { get; set; }
        [DataMember]
        public string TrendFilterString { get; set; }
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

        /// <summary>
        /// Not nullable, so an instance that never had it set holds DateTime.MinValue.
        /// </summary>
        [DataMember]
        public DateTime CreationTime { get; set; }
        [DataMember]
        public bool EnableTimeSyncEvents { get; set; }

        [DataMember]
        public bool ItalianRegDipClassification { get; set; }

        [DataMember]
        public bool EnableVoltageAnonomaly { get; set; }

        /// <summary>
        /// The four input lists and the four output lists below are separate properties. Nothing in
        /// this class creates them or keeps their lengths in step, so each may be null.
        /// </summary>
        [DataMember]
        public List<String> DigitalInputNames { get; set; }

        [DataMember]
        public List<String> DigitalInputZeroStateNames { get; set; }

        [DataMember]
        public List<String> DigitalInputOneStateNames { get; set; }

        [DataMember]
        public List<bool> DigitalInputDefaultStates { get; set; }

        [DataMember]
        public List<String> DigitalOutputNames { get; set; }

        [DataMember]
        public List<String> DigitalOutputZeroStateNames { get; set; }

        [DataMember]
        public List<String> DigitalOutputOneStateNames { get; set; }

        [DataMember]
        public List<bool> DigitalOutputDefaultStates { get; set; }

        [DataMember]
        public List<IOExpanderInputChannelType> IoExpanderInputChannels { get; set; }

        [DataMember]
        public List<IOExpanderOutputChannelType> IoExpanderOutputChannels { get; set; }

        [DataMember]
        public int[] MainsSignallingFreqs { get; set; }

        /// <summary>
        /// This backing field is private to the subclass, so ToMeteringConfig does not copy it.
        /// </summary>
        private bool _enableGridFlicker;

        /// <summary>
        /// The Display name is a resource key looked up in DataContractStrings. The setter compares
        /// first, so assigning the current value raises no change, and it notifies only while
        /// IsNotifying is true. The lambda hands the property itself to NotifyOfPropertyChange
        /// rather than a name string.
        /// </summary>
        [Display(Name = "MeteringConfig_EnableGridFlicker", ResourceType = typeof(DataContractStrings))]
        [DataMember]
        public bool EnableGridFlicker
        {
            get { return _enableGridFlicker; }
            set
            {
                if (_enableGridFlicker != value)
                {
                    _enableGridFlicker = value;
                    if (IsNotifying) base.NotifyOfPropertyChange(() => EnableGridFlicker);
                }
            }
        }

        /// <summary>
        /// Uses the same compare-then-notify setter as EnableGridFlicker. For example, setting true
        /// twice raises one change, and none at all if IsNotifying is false at the time.
        /// </summary>
        private bool _enableFreqBands10M;

        [Display(Name = "MeteringConfig_EnableFreqBands10M", ResourceType = typeof(DataContractStrings))]
        [DataMember]
        public bool EnableFreqBands10M
        {
            get { return _enableFreqBands10M; }
            set
            {
                if (_enableFreqBands10M != value)
                {
                    _enableFreqBands10M = value;
                    if (IsNotifying) base.NotifyOfPropertyChange(() => EnableFreqBands10M);
                }
            }
        }

        /// <summary>
        /// Like the other flags, it starts false and keeps a new value even when notification is
        /// off; only the change event is skipped.
        /// </summary>
        private bool _enableFreqBands3S;

        [Display(Name = "MeteringConfig_EnableFreqBands3S", ResourceType = typeof(DataContractStrings))]
        [DataMember]
        public bool EnableFreqBands3S
        {
            get { return _enableFreqBands3S; }
            set
            {
                if (_enableFreqBands3S != value)
                {
                    _enableFreqBands3S = value;
                    if (IsNotifying) base.NotifyOfPropertyChange(() => EnableFreqBands3S);
                }
            }
        }

        private bool _enableFreqBandsVarBlock;

        [Display(Name = "MeteringConfig_EnableFreqBandsVarBlock", ResourceType = typeof(DataContractStrings))]
        [DataMember]
        public bool EnableFreqBandsVarBlock
        {
            get { return _enableFreqBandsVarBlock; }
            set
            {
                if (_enableFreqBandsVarBlock != value)
                {
                    _enableFreqBandsVarBlock = value;
                    if (IsNotifying) base.NotifyOfPropertyChange(() => EnableFreqBandsVarBlock);
                }
            }
        }

        private bool _enableFreqBandsVarTime;
        [Display(Name = "MeteringConfig_EnableFreqBandsVarTime", ResourceType = typeof(DataContractStrings))]
        [DataMember]
        public bool EnableFreqBandsVarTime
        {
            get { return _enableFreqBandsVarTime; }
            set
            {
                if (_enableFreqBandsVarTime != value)
                {
                    _enableFreqBandsVarTime = value;
                    if (IsNotifying) base.NotifyOfPropertyChange(() => EnableFreqBandsVarTime);
                }
            }
        }

        /// <summary>
        /// Channel maps are plain arrays with no length or range checks here, and null is allowed.
        /// </summary>
        [DataMember]
        public int[] VoltageChannelMap { get; set; }
        [DataMember]
        public int[] CurrentChannelMap { get; set; }
        [DataMember]
        public bool EnableContinuousWaveRec { get; set; }
        [DataMember]
        public bool EnableContinuousCycleRec { get; set; }
        [DataMember]
        public bool ContWaveEnableCurrent { get; set; }
        /// <summary>
        /// Nullable counts let a payload leave these settings out, so they read as null instead of
        /// 0.
        /// </summary>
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

        /// <summary>
        /// Enable user defined disturbance types
        /// </summary>
        [DataMember]
        public bool EnableUserDefinedTypes { get; set; }

        /// <summary>
        /// The ID list is independent of EnableUserDefinedTypes; this class does not clear it or
        /// check one against the other.
        /// </summary>
        [DataMember]
        public int[] UserDefinedTypeIds { get; set; }

        /// <summary>
        /// Enable small signal recording
        /// </summary>
        [DataMember]
        public bool EnableSmallSignals { get; set; }

        /// <summary>
        /// Automatically determine small signal frequencies 
        /// </summary>
        [DataMember]
        public bool SmallSignalsAutoHD { get; set; }

        /// <summary>
        /// Always record small signals for selected frequency bin
        /// </summary>
        [DataMember]
        public bool SmallSignalsAlwaysRecord { get; set; }

        /// <summary>
        /// The small signal frequency start of the bin
        /// </summary>
        [DataMember]
        public int? SmallSignalsHDStartHz { get; set; }

        /// <summary>
        /// Declared voltage of channel 4; 0 means the main declared voltage
        /// </summary>
        [DataMember]
        public float DeclaredVoltage4 { get; set; }

        [DataMember]
        public bool IsThreeWireV { get; set; }

        [DataMember]
        public bool DuplicateV0ToV12 { get; set; }

        [DataMember]
        public bool DuplicateV0ToV3 { get; set; }

        [DataMember]
        public bool[] IgnorePhase { get; set; }

        [DataMember]
        public int? TimeSyncEventRelay { get; set; }

        /// <summary>
        /// From here on, the nullable bool settings have three states: null when unset, then true
        /// or false.
        /// </summary>
        [DataMember]
        public bool? TimeSyncEventStrict { get; set; }

        [DataMember]
        public int? MaxEventsPerHour { get; set; }

        [DataMember]
        public double? OscActivePowerCutoff { get; set; }

        [DataMember]
        public double? OscReactivePowerCutoff { get; set; }

        [DataMember]
        public bool? ComputeDaily10MStats { get; set; }

        [DataMember]
        public bool? ComputeDaily3SStats { get; set; }

        [DataMember]
        public bool? ComputeHourly3SStats { get; set; }

        [DataMember]
        public bool? Compute3SStatsOnly { get; set; }

        [DataMember]
        public string StatsTimezone { get; set; }

        /// <summary>
        /// Held as an opaque string; nothing in this class encodes, decodes or validates it.
        /// </summary>
        [DataMember]
        public string Base64LuaExtras { get; set; }

        [DataMember]
        public bool? ComputeBesf { get; set; }

        [DataMember]
        public bool? ComputeFcas { get; set; }

        [DataMember]
        public int? PmuStationID { get; set; }

        [DataMember]
        public double? PmuFreqFilterThreshold { get; set; }

        [DataMember]
        public string PmuStationName { get; set; }

        [DataMember]
        public string PmuName { get; set; }

        /// <summary>
        /// Full-scale values may be 0: CreateScaleFactors then uses the legacy defaults
        /// </summary>
        [DataMember]
        public double FullScaleVoltage13 { get; set; }

        /// <summary>
        /// Not nullable, so a new instance starts at 0 and falls into the zero case described
        /// above.
        /// </summary>
        [DataMember]
        public double FullScaleVoltage4 { get; set; }

        [DataMember]
        public double FullScaleCurrentSensor13 { get; set; }

        [DataMember]
        public double FullScaleCurrentSensor4 { get; set; }

        [DataMember]
        public double FullScaleCurrentTransducer13 { get; set; }

        [DataMember]
        public double FullScaleCurrentTransducer4 { get; set; }

        [DataMember]
        public double? DigitalInThreshold { get; set; }

        [DataMember]
        public bool? OscillationPhasorsEnabled { get; set; }

        [DataMember]
        public double? OscillationPhasorMinFreq { get; set; }

        [DataMember]
        public double? OscillationPhasorMaxFreq { get; set; }

        [DataMember]
        public bool? OscillationPhasorsMagCompensation { get; set; }

        [DataMember]
        public bool? EnableOscillationPhasorTransmission { get; set; }

        [DataMember]
        public bool? EnableSynchroPhasorTransmission { get; set; }

        /// <summary>
        /// The three Disable flags are separate from OscillationPhasorsEnabled, and no rule linking
        /// them is kept here.
        /// </summary>
        [DataMember]
        public bool? DisableOscillationPhasorsHigh { get; set; }

        [DataMember]
        public bool? DisableOscillationPhasorsMid { get; set; }

        [DataMember]
        public bool? DisableOscillationPhasorsLow { get; set; }

        /// <summary>
        /// Synchrophasor interval in seconds, finer than the whole-cycle SynchrophasorCycleInterval
        /// </summary>
        [DataMember]
        public decimal? SynchrophasorCycleIntervalDec { get; set; }

        #endregion
    }
}
