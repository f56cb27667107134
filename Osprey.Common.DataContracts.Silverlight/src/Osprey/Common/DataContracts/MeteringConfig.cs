/*
 * Serializable data contract for a meter point's metering settings; its setters raise change
 * notifications through NotifyOfPropertyChange. Most setters notify only when the value differs
 * and IsNotifying is true, but several skip one or both checks and notify on every assignment.
 * Four rated currents and four invert flags are kept in separate fields and exposed as
 * four-element arrays, so the array forms are rebuilt on every read. Create<T> fills an instance
 * from a MeterConfig mostly by writing backing fields directly, which raises no notifications, and
 * fills extra members when T is MeteringConfigExt. ElementRangeAttribute applies the CtRatios
 * range check to each element.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

using Caliburn.Micro;
using Osprey.Common;
using Osprey.Common.DataContracts.Framework;
using Osprey.Light.Strings;

namespace Osprey.Common.DataContracts
{
    /// <summary>
    /// KnownType lets the data contract serializer accept a MeteringConfigExt wherever a
    /// MeteringConfig is declared.
    /// </summary>
    [Serializable]
    [DataContract]
    [KnownType(typeof(MeteringConfigExt))]
    public class MeteringConfig : DataContractBase
    {
        private int _configId;
        private string _instrumentConfigKey;
        private int? _meterPointId;
        private bool _tenMinuteTrend;
        /// <summary>
        /// The nullable harmonics flags are left null by Create when their trend is off, so null
        /// means the trend is disabled, not that harmonics are off.
        /// </summary>
        private bool? _is10MinuteIntervalTrendHarmonicsEnabled;
        private bool _minMax;
        private bool _threeSecondTrend;
        private bool _billing;
        private bool? _is15BlockIntervalTrendHarmonicsEnabled;
        private bool _variableTrend;
        private bool? _isVariableBlockIntervalTrendHarmonicsEnabled;
        private bool _frequencyTrend;
        /// <summary>
        /// Set by Create only when the variable block trend is enabled; otherwise null.
        /// </summary>
        private int? _varBlocksPerPeriod;

        private bool _varTimeTrend;
        private bool? _isVariableTimeIntervalTrendHarmonicsEnabled;
        /// <summary>
        /// Set by Create only when the variable time trend is enabled; otherwise null.
        /// </summary>
        private int? _varTimeTrendInterval;

        private bool _isSynchrophasorTrendEnabled;
        private bool _isRealtimeSynchroPhasorUnit;
        /// <summary>
        /// Derived in Create from the synchrophasor period and supply frequency; null when the
        /// source period is null.
        /// </summary>
        private int? _synchrophasorCycleInterval;

        private bool _compressWaveForms;
        private int _subsampleRate;
        private float _declaredVoltage;
        /// <summary>
        /// Zero in a rated-current field means not set; RatedCurrents reads as null only when all
        /// four are zero.
        /// </summary>
        private float _ratedCurrent1;
        private float _ratedCurrent2;
        private float _ratedCurrent3;
        private float _ratedCurrent4;
        /// <summary>
        /// Create stores whatever array MeterConfig returns; no copy is made here, so callers
        /// holding that array share it with this instance.
        /// </summary>
        private float[] _vtRatios;
        private CurrentSensorTypes[] _currentSensorTypes;
        private float[] _ctRatios;
        private CurrentChannel? _derivedCurrentChannel;
        private bool _invertCurrentChannel1;
        private bool _invertCurrentChannel2;
        private bool _invertCurrentChannel3;
        private bool _invertCurrentChannel4;

        [Display(ResourceType = typeof(DataContractStrings),
            Name = "MeterPoint_VtRatio")]
        [DataMember(IsRequired = true)]
        public float[] VtRatios 
        { 
            get { return _vtRatios; }
            set
            {
                // Array != compares references, so assigning a new array with equal contents still
                // notifies, while changing elements of the stored array in place raises nothing.
                if(_vtRatios != value)
                {
                    _vtRatios = value;
                    if (IsNotifying)
                        NotifyOfPropertyChange(() => VtRatios);
                }
            }                        
        }

        [DataMember]
        public CurrentSensorTypes[] CurrentSensorTypes
        {
            // The getter lazily creates a four-element array of default values, so reads never
            // return null even when nothing was assigned.
            get { return _currentSensorTypes ?? (_currentSensorTypes = new CurrentSensorTypes[4]);}
            set
            {
                if (_currentSensorTypes != value)
                {
                    // The length check sits inside the reference-inequality branch, so assigning
                    // the array already stored skips it, and assigning null while the field is
                    // still null is accepted silently.
                    if (value == null || value.Length != 4)
                        throw new ArgumentException("CurrentSensorTypes");
                    _currentSensorTypes = value;
                    // Notifies without checking IsNotifying, unlike most setters here.
                    NotifyOfPropertyChange(() => CurrentSensorTypes);
                }
            }
        }

        /// <summary>
        /// Each element must lie between 0 and Int32.MaxValue; a non-array value is checked as a
        /// single value.
        /// </summary>
        [Display(ResourceType = typeof(DataContractStrings),
            Name = "MeterPoint_CtRatio")]
        [ElementRange(0, Int32.MaxValue,
            ErrorMessageResourceType = typeof(ValidationStrings),
            ErrorMessageResourceName = "MeterPoint_000008")]
        [DataMember]
        public float[] CtRatios 
        { 
            get{ return _ctRatios; } 
            set
            {
                // Reference comparison, as in VtRatios: in-place element edits raise no
                // notification.
                if(_ctRatios != value)
                {
                    _ctRatios = value;
                    if (IsNotifying)
                        NotifyOfPropertyChange(() => CtRatios);
                }
            }
        }

        [DataMember]
        public CurrentChannel? DerivedCurrentChannel
        {
            get { return _derivedCurrentChannel; }
            set
            {
                // Nullable comparison is lifted, so null to a value, or a value to null, counts as
                // a change.
                if (_derivedCurrentChannel != value)
                {
                    _derivedCurrentChannel = value;
                    // Notifies regardless of IsNotifying.
                    NotifyOfPropertyChange(() => DerivedCurrentChannel);
                }
            }
        }


        [Display(ResourceType = typeof(DataContractStrings),
            Name = "MeteringConfig_MeteringConfigID")]
        [DataMember]
        public int MeteringConfigID
        {
            get{ return _configId; }
            set
            {
                if (_configId != value)
                {
                    _configId = value;
                    if (IsNotifying)
                        NotifyOfPropertyChange(() => MeteringConfigID);
                }
            }
        }

        [DataMember]
        public string InstrumentConfigKey
        {
            get { return _instrumentConfigKey; }
            // Plain setter: changes to this key raise no notification.
            set { _instrumentConfigKey = value; }
        }

        [Display(ResourceType = typeof(DataContractStrings),
            Name = "MeteringConfig_MeterID")]
        [DataMember]
        public int? MeterPointID
        {
            get { return _meterPointId; }
            set
            {
                if (_meterPointId != value)
                {
                    _meterPointId = value;
                    if (IsNotifying)
                        NotifyOfPropertyChange(() => MeterPointID);
                }
            }
        }

        [Display(ResourceType = typeof(DataContractStrings),
            Name = "MeteringConfig_TenMinuteTrend")]
        [DataMember]
        public bool TenMinuteTrend
        {
            get { return _tenMinuteTrend; }
            set
            {
                if (_tenMinuteTrend != value)
                {
                    _tenMinuteTrend = value;
                    if (IsNotifying)
                        NotifyOfPropertyChange(() => TenMinuteTrend);
                }
            }
        }

        [DataMember]
        public bool? Is10MinuteTrendHarmonicsEnabled
        {
            get { return _is10MinuteIntervalTrendHarmonicsEnabled; }
            set
            {
                // No equality check and no IsNotifying check, so every assignment notifies, even
                // when the value is unchanged.
                _is10MinuteIntervalTrendHarmonicsEnabled = value;
                NotifyOfPropertyChange(() => Is10MinuteTrendHarmonicsEnabled);
            }
        }

        [Display(ResourceType = typeof(DataContractStrings),
            Name = "MeteringConfig_MinMax")]
        [DataMember]
        public bool MinMax
        {
            get { return _minMax; }
            set
            {
                if (_minMax != value)
                {
                    _minMax = value;
                    if (IsNotifying)
                        NotifyOfPropertyChange(() => MinMax);
                }
            }

        }

        [Display(ResourceType = typeof(DataContractStrings),
            Name = "MeteringConfig_ThreeSecondTrend")]
        [DataMember]
        public bool ThreeSecondTrend
        {
            get { return _threeSecondTrend; }
            set
            {
                if (_threeSecondTrend != value)
                {
                    _threeSecondTrend = value;
                    if (IsNotifying)
                        NotifyOfPropertyChange(() => ThreeSecondTrend);
                }
            }

        }

        [Display(ResourceType = typeof(DataContractStrings),
            Name = "MeteringConfig_Billing")]
        [DataMember]
        public bool Billing
        {
            get { return _billing; }
            set
            {
                if (_billing != value)
                {
                    _billing = value;
                    if (IsNotifying)
                        NotifyOfPropertyChange(() => Billing);
                }
            }

        }

        /// <summary>
        /// Create fills this flag from the three-second trend settings: Enable3SecHarmonics when
        /// Enable3SecTrend is true, otherwise null.
        /// </summary>
        [DataMember]
        public bool? Is15BlockIntervalTrendHarmonicsEnabled
        {
            get { return _is15BlockIntervalTrendHarmonicsEnabled; }
            set
            {
                // Same pattern as the other harmonics flags: stored and notified on every
                // assignment.
                _is15BlockIntervalTrendHarmonicsEnabled = value;
                NotifyOfPropertyChange(() => Is15BlockIntervalTrendHarmonicsEnabled);
            }
        }

        [Display(ResourceType = typeof(DataContractStrings),
            Name = "MeteringConfig_VariableTrend")]
        [DataMember]
        public bool VariableTrend
        {
            get { return _variableTrend; }
            set
            {
                if (_variableTrend != value)
                {
                    _variableTrend = value;
                    if (IsNotifying)
                        NotifyOfPropertyChange(() => VariableTrend);
                }
            }

        }

        [DataMember]
        public bool? IsVariableBlockIntervalTrendHarmonicsEnabled
        {
            get { return _isVariableBlockIntervalTrendHarmonicsEnabled; }
            set
            {
                // Create sets this to EnableVariableBlockHarmonics only when the variable block
                // trend is on; otherwise null.
                _isVariableBlockIntervalTrendHarmonicsEnabled = value;
                NotifyOfPropertyChange(() => IsVariableBlockIntervalTrendHarmonicsEnabled);
            }
        }

        [DataMember]
        public bool VariableTimeTrend
        {
            get { return _varTimeTrend; }
            set
            {
                if (_varTimeTrend != value)
                {
                    _varTimeTrend = value;
                    if (IsNotifying)
                        NotifyOfPropertyChange(() => VariableTimeTrend);
                }
            }

        }

        /// <summary>
        /// Backed by _isVariableTimeIntervalTrendHarmonicsEnabled; Create leaves it null unless the
        /// variable time trend is on.
        /// </summary>
        [DataMember]
        public bool? IsVariableTimeIntervalHarmonicsEnabled
        {
            get { return _isVariableTimeIntervalTrendHarmonicsEnabled; }
            set
            {
                _isVariableTimeIntervalTrendHarmonicsEnabled = value;
                NotifyOfPropertyChange(() => IsVariableTimeIntervalHarmonicsEnabled);
            }
        }

        /// <summary>
        /// Create copies VariableTrendBlocksPerPeriod here only when the variable block trend is
        /// enabled.
        /// </summary>
        [Display(ResourceType = typeof(DataContractStrings),
            Name = "MeteringConfig_BlocksPerPeriod")]
        [DataMember]
        public int? VarBlocksPerPeriod
        {
            get { return _varBlocksPerPeriod; }
            set
            {
                if (_varBlocksPerPeriod != value)
                {
                    _varBlocksPerPeriod = value;
                    if (IsNotifying)
                        NotifyOfPropertyChange(() => VarBlocksPerPeriod);
                }
            }
        }

        /// <summary>
        /// Create fills this from VariableTrendMinutesPerPeriod only when the variable time trend
        /// is enabled; otherwise null.
        /// </summary>
        [DataMember]
        public int? VarTimeTrendInterVal
        {
            get { return _varTimeTrendInterval; }
            set
            {
                if (_varTimeTrendInterval != value)
                {
                    _varTimeTrendInterval = value;
                    if (IsNotifying)
                        NotifyOfPropertyChange(() => VarTimeTrendInterVal);
                }
            }
        }

        [DataMember]
        public bool IsSynchrophasorTrendEnabled
        {
            get { return _isSynchrophasorTrendEnabled; }
            set
            {
                // The three synchrophasor setters store and notify on every assignment, with no
                // equality or IsNotifying check.
                _isSynchrophasorTrendEnabled = value;
                NotifyOfPropertyChange(() => IsSynchrophasorTrendEnabled);
            }
        }

        [DataMember]
        public bool IsRealtimeSynchroPhasorUnit
        {
            get { return _isRealtimeSynchroPhasorUnit; }
            set
            {
                _isRealtimeSynchroPhasorUnit = value;
                NotifyOfPropertyChange(() => IsRealtimeSynchroPhasorUnit);
            }
        }

        [DataMember]
        public int? SynchrophasorCycleInterval
        {
            get { return _synchrophasorCycleInterval; }
            set
            {
                // Create derives this as period times supply frequency divided by 1000, truncated
                // to an int.
                _synchrophasorCycleInterval = value;
                NotifyOfPropertyChange(() => SynchrophasorCycleInterval);
            }
        }

        [Display(ResourceType = typeof(DataContractStrings),
            Name = "MeteringConfig_FrequencyTrend")]
        [DataMember]
        public bool FrequencyTrend
        {
            get { return _frequencyTrend; }
            set
            {
                if (_frequencyTrend != value)
                {
                    _frequencyTrend = value;
                    if (IsNotifying)
                        NotifyOfPropertyChange(() => FrequencyTrend);
                }
            }
        }

        [Display(ResourceType = typeof(DataContractStrings),
            Name = "MeteringConfig_DeclaredVoltage")]
        [DataMember]
        public float DeclaredVoltage
        {
            get { return _declaredVoltage; }
            set
            {
                if (_declaredVoltage != value)
                {
                    _declaredVoltage = value;
                    if (IsNotifying)
                        NotifyOfPropertyChange(() => DeclaredVoltage);
                }
            }
        }

        [Display(ResourceType = typeof(DataContractStrings),
            Name = "MeteringConfig_RatedCurrent")]
        [DataMember]
        public float[] RatedCurrents
        {
            // The four rated currents are exposed as one array. Zero marks "not set", so the
            // array reads as null only when every channel is zero; for example 5, 5, 0, 5 is
            // returned as it is.
            get
            {
                if (_ratedCurrent1 == 0 && _ratedCurrent2 == 0 &&
                    _ratedCurrent3 == 0 && _ratedCurrent4 == 0)
                    return null;
                else
                    return new float[] { _ratedCurrent1, _ratedCurrent2, 
                                          _ratedCurrent3, _ratedCurrent4 };
            }
            set
            {
                // Assigning null changes something only if some channel is currently nonzero; null
                // over four zeros is a no-op with no notification.
                bool notificationRequired = value == null && 
                    (_ratedCurrent1 != 0 || _ratedCurrent2 != 0 || 
                     _ratedCurrent3 != 0 || _ratedCurrent4 != 0);
                    
                if (value != null)
                {
                    // Throws a plain Exception for any other length, before any field is written,
                    // so a bad array never partly updates the channels.
                    if(value.Length != 4)
                        throw new Exception("Expected array length to be 4");

                    // Element-by-element comparison: with fields 5, 5, 0, 5, assigning 5, 5, 0, 5
                    // gives false and nothing is written, while 5, 5, 5, 5 gives true.
                    notificationRequired = value[0] != _ratedCurrent1 || 
                                           value[1] != _ratedCurrent2 ||
                                           value[2] != _ratedCurrent3 || 
                                           value[3] != _ratedCurrent4;
                }

                if (notificationRequired)
                {
                    // Null clears all four channels to zero, which is the same state as assigning
                    // four zeros; either way the getter then returns null.
                    if (value == null)
                    {
                        _ratedCurrent1 = 0;
                        _ratedCurrent2 = 0;
                        _ratedCurrent3 = 0;
                        _ratedCurrent4 = 0;
                    }
                    else
                    {
                        _ratedCurrent1 = value[0];
                        _ratedCurrent2 = value[1];
                        _ratedCurrent3 = value[2];
                        _ratedCurrent4 = value[3];
                    }
                    // When IsNotifying is false the fields are still updated, only the
                    // notification is skipped.
                    if (IsNotifying)
                        NotifyOfPropertyChange(() => RatedCurrents);
                }
            }
        }

        [Display(ResourceType = typeof(DataContractStrings),
            Name = "MeteringConfig_CompressWaveForms")]
        [DataMember]
        public bool CompressWaveForms
        { 
            get { return _compressWaveForms; }
            set
            {
                if(_compressWaveForms != value)
                {
                    _compressWaveForms = value;
                    if (IsNotifying)
                        NotifyOfPropertyChange(() => CompressWaveForms);
                }
            }
        }

        [Display(ResourceType = typeof(DataContractStrings),
            Name = "MeteringConfig_SubsampleRate")]
        [DataMember]
        public int SubsampleRate
        { 
            get { return _subsampleRate; } 
            set
            {
                if(_subsampleRate != value)
                {
                    _subsampleRate = value;
                    if (IsNotifying)
                        NotifyOfPropertyChange(() => SubsampleRate);
                }
            }
        }

        [DataMember]
        public bool[] InvertCurrentChannel
        {
            get
            {
                // Returns a new array each time, so editing it does not change the flags.
                return new bool[]
                    {
                        _invertCurrentChannel1, _invertCurrentChannel2,
                        _invertCurrentChannel3, _invertCurrentChannel4
                    };
            }
            set
            {
                // Null resets all four flags to false and returns early without raising a
                // notification.
                if (value == null)
                {
                    _invertCurrentChannel1 = false;
                    _invertCurrentChannel2 = false;
                    _invertCurrentChannel3 = false;
                    _invertCurrentChannel4 = false;
                    return;
                }

                // Any other length throws before a flag is written.
                if (value.Length != 4)
                    throw new ArgumentException("InvertCurrentChannel");

                _invertCurrentChannel1 = value[0];
                _invertCurrentChannel2 = value[1];
                _invertCurrentChannel3 = value[2];
                _invertCurrentChannel4 = value[3];
                // Notifies on every non-null assignment, even if no flag changed, and does not
                // check IsNotifying.
                NotifyOfPropertyChange(() => InvertCurrentChannel);
            }
        }

        /// <summary>
        /// Creates an instance of MeteringConfig from an instance of MeterConfig.
        /// </summary>
        /// <param name="meterConfig">The meter configuration to base the new instance on.</param>
        /// <param name="meterPointId">The meter point ID to us in the new instance.</param>
        /// <returns>A new instance of MeteringConfig based on the instance of MeterConfig.</returns>
        public static T Create<T>(MeterConfig meterConfig, int meterPointId) where T : MeteringConfig, new()
        {
            // ScaleFactors is built from the source ratios and sensor types and is used here only
            // to derive the declared voltage.
            var scaleFactors = new ScaleFactors(meterConfig.VtRatios, meterConfig.CtRatios,
                                                meterConfig.CurrentSensorTypes);

            // The new() constraint lets callers build either MeteringConfig or a derived type such
            // as MeteringConfigExt with the same mapping.
            var mc = new T();
            // Backing fields are written directly, so no notifications fire during construction
            // and setter checks are skipped; for example, _currentSensorTypes takes the source
            // array without the four-length check.
            mc._declaredVoltage = meterConfig.GetDeclaredVoltage(scaleFactors, 0);
            mc._currentSensorTypes = meterConfig.CurrentSensorTypes;
            // This goes through the setter: a null source clears the flags, a length other than
            // four throws, and a valid array raises one notification.
            mc.InvertCurrentChannel = meterConfig.InvertCurrentChannel;
            mc._compressWaveForms = meterConfig.CompressWaveforms;
            mc._frequencyTrend = meterConfig.EnableFrequencyTrend;
            mc._instrumentConfigKey = meterConfig.ConfigKey;
            mc._meterPointId = meterPointId;
            mc._minMax = meterConfig.EnableMinMax;
            mc._subsampleRate = meterConfig.WaveSubsampleRate;
            mc._tenMinuteTrend = meterConfig.Enable10MinTrend;
            // Each harmonics flag is copied only when its trend is enabled; for example,
            // Enable10MinTrend false gives null whatever Enable10MinHarmonics holds.
            mc._is10MinuteIntervalTrendHarmonicsEnabled = meterConfig.Enable10MinTrend
                                                              ? meterConfig.Enable10MinHarmonics
                                                                  : (bool?) null;
            mc._threeSecondTrend = meterConfig.Enable3SecTrend;
            mc._billing = meterConfig.EnableBilling;
            // The 15-block harmonics flag is driven by the three-second trend settings.
            mc._is15BlockIntervalTrendHarmonicsEnabled = meterConfig.Enable3SecTrend
                                                              ? meterConfig.Enable3SecHarmonics
                                                                   : (bool?) null;
            mc._variableTrend = meterConfig.EnableVariableBlockTrend;
            mc._isVariableBlockIntervalTrendHarmonicsEnabled = meterConfig.EnableVariableBlockTrend
                                                                   ? meterConfig.EnableVariableBlockHarmonics
                                                                       : (bool?) null;
            // Blocks per period follows the same rule: null unless the variable block trend is on.
            mc._varBlocksPerPeriod = meterConfig.EnableVariableBlockTrend
                                           ? meterConfig.VariableTrendBlocksPerPeriod
                                               : (int?) null;
            mc._varTimeTrend = meterConfig.EnableVariableTimeTrend;
            mc._isVariableTimeIntervalTrendHarmonicsEnabled = meterConfig.EnableVariableTimeTrend
                                                                  ? meterConfig.EnableVariableTimeHarmonics
                                                                      : (bool?) null;
            mc._varTimeTrendInterval = meterConfig.EnableVariableTimeTrend
                                           ? meterConfig.VariableTrendMinutesPerPeriod
                                               : (int?) null;
            // The trend is on if EnableSynchroPhasors is set, or if the unit is not realtime and
            // the period is positive; for example, flag false, not realtime and period 100 gives
            // true, while a null period compares false and gives false.
            mc._isSynchrophasorTrendEnabled = meterConfig.EnableSynchroPhasors ||
                                              (!meterConfig.IsRealtimeSynchroPhasorUnit &&
                                               meterConfig.SynchroPhasorPeriod > 0);
            mc._isRealtimeSynchroPhasorUnit = meterConfig.IsRealtimeSynchroPhasorUnit;
            // Period times supply frequency over 1000, cast to int and so truncated: period 100 at
            // 60 gives 6, and period 25 at 50 gives 1.25, stored as 1.
            mc._synchrophasorCycleInterval = meterConfig.SynchroPhasorPeriod == null ? (int?)null
                : (int?)((meterConfig.SynchroPhasorPeriod * meterConfig.SupplyFrequencyDouble / 1000));
            // IsCurrentMeter depends on _ctRatios being non-null after this copy.
            mc._vtRatios = meterConfig.VtRatios;
            mc._ctRatios = meterConfig.CtRatios;
            // Goes through the setter, so a source array that is not four long throws here, and
            // all-zero channels make the property read back as null.
            mc.RatedCurrents = meterConfig.RatedCurrentFloats;
            mc._derivedCurrentChannel = meterConfig.DerivedCurrentChannel;

            // The extension members are filled only when T is MeteringConfigExt or derives from
            // it; for plain MeteringConfig this block is skipped.
            var mcExt = mc as MeteringConfigExt;
            if (mcExt != null)
            {
                mcExt.TrendFilterString = meterConfig.TrendFilterString;
                mcExt.CTLinearization = meterConfig.CTLinearization;
                mcExt.CSLinearization = meterConfig.CSLinearization;
                mcExt.VoltageLinearization = meterConfig.VoltageLinearization;
                mcExt.CTLinearization4 = meterConfig.CTLinearization4;
                mcExt.CSLinearization4 = meterConfig.CSLinearization4;
                mcExt.VoltageLinearization4 = meterConfig.VoltageLinearization4;
                mcExt.EnableGridFlicker = meterConfig.EnableGridFlicker;
                mcExt.EnableFreqBands10M = meterConfig.EnableFreqBands10M;
                mcExt.EnableFreqBands3S = meterConfig.EnableFreqBands3S;
                mcExt.EnableFreqBandsVarBlock = meterConfig.EnableFreqBandsVarBlock;
                mcExt.EnableFreqBandsVarTime = meterConfig.EnableFreqBandsVarTime;
                mcExt.VoltageChannelMap = meterConfig.VoltageChannelMap;
                mcExt.CurrentChannelMap = meterConfig.CurrentChannelMap;
                mcExt.EnableContinuousWaveRec = meterConfig.EnableContinuousWaveRec;
                mcExt.EnableContinuousCycleRec = meterConfig.EnableContinuousCycleRec;
                mcExt.ContWaveEnableCurrent = meterConfig.ContWaveEnableCurrent;
                mcExt.ContWaveMaxChan = meterConfig.ContWaveMaxChan;
                mcExt.ContWaveNumComponentsV = meterConfig.ContWaveNumComponentsV;
                mcExt.ContWaveNumComponentsI = meterConfig.ContWaveNumComponentsI;
                mcExt.MinMaxOnCycleData = meterConfig.MinMaxOnCycleData;
                mcExt.ComputeEmmissionHarmonics = meterConfig.ComputeEmmissionHarmonics;
                mcExt.EnableTimeSyncEvents = meterConfig.EnableTimeSyncEvents;
                mcExt.ItalianRegDipClassification = meterConfig.ItalianRegDipClassification;
                mcExt.EnableVoltageAnonomaly = meterConfig.EnableVoltageAnonomaly;
                mcExt.DigitalInputNames = meterConfig.DigitalInputNames;
                mcExt.DigitalInputOneStateNames = meterConfig.DigitalInputOneStateNames;
                mcExt.DigitalInputZeroStateNames = meterConfig.DigitalInputZeroStateNames;
                mcExt.DigitalInputDefaultStates = meterConfig.DigitalInputDefaultStates;

                mcExt.DigitalOutputNames = meterConfig.DigitalOutputNames;
                mcExt.DigitalOutputOneStateNames = meterConfig.DigitalOutputOneStateNames;
                mcExt.DigitalOutputZeroStateNames = meterConfig.DigitalOutputZeroStateNames;
                mcExt.DigitalOutputDefaultStates = meterConfig.DigitalOutputDefaultStates;

                mcExt.IoExpanderInputChannels = meterConfig.IoExpanderInputChannels;
                mcExt.IoExpanderOutputChannels = meterConfig.IoExpanderOutputChannels;

                // Timestamp is scaled by 10 into 100-nanosecond ticks, so it is read as
                // microseconds from DateTime's zero tick; 1,000,000 becomes 10,000,000 ticks, one
                // second. Zero or negative leaves CreationTime unset, and ticks beyond
                // DateTime.MaxValue make the constructor throw ArgumentOutOfRangeException.
                if (meterConfig.Timestamp > 0)
                    mcExt.CreationTime = new DateTime(meterConfig.Timestamp * 10, DateTimeKind.Utc);


            }

            return mc;
        }

        /// <summary>
        /// True whenever CtRatios is non-null, even for an empty array; it has no DataMember, so it
        /// is not serialized.
        /// </summary>
        public bool IsCurrentMeter
        {
            get { return _ctRatios != null; }
        }

        // Applies the range check to each element when the value is a float array.
        private sealed class ElementRangeAttribute : RangeAttribute
        {
            public ElementRangeAttribute(int minimum, int maximum) : base(minimum, maximum) { }

            public override bool IsValid(object value)
            {
                // Values that are not float arrays, including null, go to the base single-value
                // range check.
                var values = value as float[];
                if (values == null)
                    return base.IsValid(value);
                // Stops at the first element out of range; an empty array is valid.
                foreach (var v in values)
                {
                    if (!base.IsValid(v))
                        return false;
                }
                return true;
            }
        }
    }
}
