/*
 * Holds one meter point's metering settings as a data contract, with most values behind properties
 * that raise change notifications. The four rated currents and four invert flags are kept as
 * separate scalar fields and exposed as four-element arrays built on each read. Create<T> copies a
 * MeterConfig into the backing fields directly, so the only notifications raised while it runs
 * come from the two array setters it calls; it copies the extra settings only when T is
 * MeteringConfigExt. Most setters compare first and notify only while IsNotifying is true, but the
 * harmonics flags, the synchrophasor fields, DerivedCurrentChannel, CurrentSensorTypes and
 * InvertCurrentChannel notify without checking IsNotifying. CreateScaleFactors combines the stored
 * ratios, the sensor types and any extended full-scale values into a ScaleFactors object.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using Osprey.Common.DataContracts;
using Osprey.Common.DataContracts.Framework;
using Osprey.Light.Strings;

namespace Osprey.Common.DataContracts
{
    /// <summary>
    /// Metering settings for one meter point, built from a device configuration by Create; setters
    /// raise change notifications so bound screens refresh.
    /// </summary>
    [DataContract, Serializable]
    [KnownType(typeof(MeteringConfigExt))]
    public class MeteringConfig : DataContractBase
    {
        /// <summary>
        /// Not set by Create, so it stays 0 until MeteringConfigID is assigned.
        /// </summary>
        private int _configId;
        private string _instrumentConfigKey;
        private int? _meterPointId;
        private bool _tenMinuteTrend;
        /// <summary>
        /// Three-state: Create leaves this null when the 10-minute trend is off, and otherwise
        /// copies the device's harmonics flag.
        /// </summary>
        private bool? _is10MinuteIntervalTrendHarmonicsEnabled;
        private bool _minMax;
        private bool _threeSecondTrend;
        private bool _billing;
        /// <summary>
        /// Create leaves this null unless Enable3SecTrend is set on the device, and otherwise
        /// copies Enable3SecHarmonics.
        /// </summary>
        private bool? _is15BlockIntervalTrendHarmonicsEnabled;
        private bool _variableTrend;
        private bool? _isVariableBlockIntervalTrendHarmonicsEnabled;
        private bool _frequencyTrend;
        /// <summary>
        /// Create leaves this null when the variable block trend is disabled, so null means the
        /// setting does not apply, not zero blocks.
        /// </summary>
        private int? _varBlocksPerPeriod;
        private bool _varTimeTrend;
        private bool? _isVariableTimeIntervalTrendHarmonicsEnabled;
        /// <summary>
        /// Null when the variable time trend is disabled; otherwise Create copies the device's
        /// minutes per period.
        /// </summary>
        private int? _varTimeTrendInterval;
        private bool _isSynchrophasorTrendEnabled;
        private bool _isRealtimeSynchroPhasorUnit;
        /// <summary>
        /// Stays null unless the device supplies a synchrophasor period, in which case Create
        /// stores a rounded cycle count.
        /// </summary>
        private int? _synchrophasorCycleInterval;
        private bool _compressWaveForms;
        /// <summary>
        /// Copied by Create from the device's WaveSubsampleRate without any range check.
        /// </summary>
        private int _subsampleRate;
        /// <summary>
        /// Set by Create from GetDeclaredVoltage, using scale factors built from the device
        /// configuration.
        /// </summary>
        private float _declaredVoltage;
        /// <summary>
        /// The four rated-current fields are reached only through RatedCurrents, which packs them
        /// into an array and treats all zeros as null.
        /// </summary>
        private float _ratedCurrent1;
        private float _ratedCurrent2;
        private float _ratedCurrent3;
        private float _ratedCurrent4;

        /// <summary>
        /// IsRequired makes the data contract serializer reject a payload that lacks this member
        /// when it is deserialized.
        /// </summary>
        [Display(Name = "MeterPoint_VtRatio", ResourceType = typeof(DataContractStrings))]
        [DataMember(IsRequired = true)]
        public float[] VtRatios
        {
            get { return _vtRatios; }
            set
            {
                // Compares array references, not contents, so assigning a new array with equal
                // values still notifies.
                if (_vtRatios != value)
                {
                    _vtRatios = value;
                    // Only the notification is gated by IsNotifying; the field is updated either
                    // way, so a later read returns the new array even when no event was raised.
                    if (IsNotifying)
                    {
                        NotifyOfPropertyChange(() => VtRatios);
                    }
                }
            }
        }

        /// <summary>
        /// Create writes the backing field straight from the device configuration, so the
        /// four-entry check in the setter applies only to later assignments.
        /// </summary>
        [DataMember]
        public CurrentSensorTypes[] CurrentSensorTypes
        {
            // Lazily creates a four-entry array of default sensor types so callers never see null.
            get { return _currentSensorTypes ?? (_currentSensorTypes = new CurrentSensorTypes[4]); }
            set
            {
                // Assigning the array already held is a no-op that skips both the length check and
                // the notification.
                if (_currentSensorTypes != value)
                {
                    // Exactly four entries are required, one per current channel; null or any
                    // other length throws rather than being stored.
                    if (value == null || value.Length != 4)
                    {
                        throw new ArgumentException("CurrentSensorTypes");
                    }
                    _currentSensorTypes = value;
                    // Unlike most setters here, this notifies even when IsNotifying is false.
                    NotifyOfPropertyChange(() => CurrentSensorTypes);
                }
            }
        }

        /// <summary>
        /// ElementRange checks each ratio against 0 to int.MaxValue, so {1, -2} fails validation
        /// because -2 is below the minimum.
        /// </summary>
        [Display(Name = "MeterPoint_CtRatio", ResourceType = typeof(DataContractStrings))]
        [ElementRange(0, int.MaxValue, ErrorMessageResourceName = "MeterPoint_000008", ErrorMessageResourceType = typeof(ValidationStrings))]
        [DataMember]
        public float[] CtRatios
        {
            get { return _ctRatios; }
            set
            {
                // Reference comparison only; editing elements of the existing array in place
                // raises no notification.
                if (_ctRatios != value)
                {
                    _ctRatios = value;
                    if (IsNotifying)
                    {
                        NotifyOfPropertyChange(() => CtRatios);
                    }
                }
            }
        }


        /// <summary>
        /// Nullable enum comparison: moving from null to a value, or back to null, counts as a
        /// change and notifies.
        /// </summary>
        [DataMember]
        public CurrentChannel? DerivedCurrentChannel
        {
            get { return _derivedCurrentChannel; }
            set
            {
                if (_derivedCurrentChannel != value)
                {
                    _derivedCurrentChannel = value;
                    // Notifies on every change, whether or not IsNotifying is set.
                    NotifyOfPropertyChange(() => DerivedCurrentChannel);
                }
            }
        }

        [Display(Name = "MeteringConfig_MeteringConfigID", ResourceType = typeof(DataContractStrings))]
        [DataMember]
        public int MeteringConfigID
        {
            get { return _configId; }
            set
            {
                if (_configId != value)
                {
                    _configId = value;
                    if (IsNotifying)
                    {
                        NotifyOfPropertyChange(() => MeteringConfigID);
                    }
                }
            }
        }

        [DataMember]
        public string InstrumentConfigKey
        {
            get { return _instrumentConfigKey; }
            // No equality check and no change notification, so bound screens are not told of
            // updates to this key.
            set
            { _instrumentConfigKey = value; }

        }

        /// <summary>
        /// Create always sets this to the meterPointId it is given; null is possible only on
        /// instances built another way.
        /// </summary>
        [Display(Name = "MeteringConfig_MeterID", ResourceType = typeof(DataContractStrings))]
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
                    {
                        NotifyOfPropertyChange(() => MeterPointID);
                    }
                }
            }
        }

        /// <summary>
        /// In Create this flag also decides whether Is10MinuteTrendHarmonicsEnabled is copied or
        /// left null.
        /// </summary>
        [Display(Name = "MeteringConfig_TenMinuteTrend", ResourceType = typeof(DataContractStrings))]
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
                    {
                        NotifyOfPropertyChange(() => TenMinuteTrend);
                    }
                }
            }
        }

        /// <summary>
        /// Reads null on configs built by Create when TenMinuteTrend was off, so callers must
        /// handle three states.
        /// </summary>
        [DataMember]
        public bool? Is10MinuteTrendHarmonicsEnabled
        {
            get { return _is10MinuteIntervalTrendHarmonicsEnabled; }
            // Always notifies, even for an unchanged value and regardless of IsNotifying.
            set { _is10MinuteIntervalTrendHarmonicsEnabled = value; NotifyOfPropertyChange(() => Is10MinuteTrendHarmonicsEnabled); }
        }

        [Display(Name = "MeteringConfig_MinMax", ResourceType = typeof(DataContractStrings))]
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
                    {
                        NotifyOfPropertyChange(() => MinMax);
                    }
                }
            }
        }

        /// <summary>
        /// In Create this flag also decides whether Is15BlockIntervalTrendHarmonicsEnabled is
        /// copied or left null.
        /// </summary>
        [Display(Name = "MeteringConfig_ThreeSecondTrend", ResourceType = typeof(DataContractStrings))]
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
                    {
                        NotifyOfPropertyChange(() => ThreeSecondTrend);
                    }
                }
            }
        }

        [Display(Name = "MeteringConfig_Billing", ResourceType = typeof(DataContractStrings))]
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
                    {
                        NotifyOfPropertyChange(() => Billing);
                    }
                }
            }
        }

        [DataMember]
        public bool? Is15BlockIntervalTrendHarmonicsEnabled
        {
            get { return _is15BlockIntervalTrendHarmonicsEnabled; }
            // Always notifies, even for an unchanged value and regardless of IsNotifying.
            set { _is15BlockIntervalTrendHarmonicsEnabled = value; NotifyOfPropertyChange(() => Is15BlockIntervalTrendHarmonicsEnabled); }
        }

        /// <summary>
        /// In Create this flag decides whether both IsVariableBlockIntervalTrendHarmonicsEnabled
        /// and VarBlocksPerPeriod are filled or left null.
        /// </summary>
        [Display(Name = "MeteringConfig_VariableTrend", ResourceType = typeof(DataContractStrings))]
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
                    {
                        NotifyOfPropertyChange(() => VariableTrend);
                    }
                }
            }
        }

        [DataMember]
        public bool? IsVariableBlockIntervalTrendHarmonicsEnabled
        {
            get
            {
                return _isVariableBlockIntervalTrendHarmonicsEnabled;
            }
            set
            {
                // Always notifies, even for an unchanged value and regardless of IsNotifying.
                _isVariableBlockIntervalTrendHarmonicsEnabled = value;

                NotifyOfPropertyChange(() => IsVariableBlockIntervalTrendHarmonicsEnabled);
            }
        }

        /// <summary>
        /// In Create this flag decides whether IsVariableTimeIntervalHarmonicsEnabled and
        /// VarTimeTrendInterVal are filled or left null.
        /// </summary>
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
                    {
                        NotifyOfPropertyChange(() => VariableTimeTrend);
                    }
                }
            }
        }

        [DataMember]
        public bool? IsVariableTimeIntervalHarmonicsEnabled
        {
            get
            {
                return _isVariableTimeIntervalTrendHarmonicsEnabled;
            }
            set
            {
                // Always notifies, even for an unchanged value and regardless of IsNotifying.
                _isVariableTimeIntervalTrendHarmonicsEnabled = value;

                NotifyOfPropertyChange(() => IsVariableTimeIntervalHarmonicsEnabled);
            }
        }

        /// <summary>
        /// Nullable comparison, so a change from null to 0 still counts as a change and notifies.
        /// </summary>
        [Display(Name = "MeteringConfig_BlocksPerPeriod", ResourceType = typeof(DataContractStrings))]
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
                    {
                        NotifyOfPropertyChange(() => VarBlocksPerPeriod);
                    }
                }
            }
        }

        /// <summary>
        /// Holds the device's minutes per period when the variable time trend is enabled, and null
        /// otherwise.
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
                    {
                        NotifyOfPropertyChange(() => VarTimeTrendInterVal);
                    }
                }
            }
        }

        /// <summary>
        /// Create turns this on when EnableSynchroPhasors is set, or when the unit is not real-time
        /// and SynchroPhasorPeriod is above zero; for example, a non-real-time unit with a period
        /// of 100 gets true even with EnableSynchroPhasors off.
        /// </summary>
        [DataMember]
        public bool IsSynchrophasorTrendEnabled
        {
            get { return _isSynchrophasorTrendEnabled; }
            // Always notifies, even for an unchanged value and regardless of IsNotifying.
            set { _isSynchrophasorTrendEnabled = value; NotifyOfPropertyChange(() => IsSynchrophasorTrendEnabled); }
        }

        /// <summary>
        /// Like the other synchrophasor properties, the setter neither compares values nor checks
        /// IsNotifying, so every assignment notifies.
        /// </summary>
        [DataMember]
        public bool IsRealtimeSynchroPhasorUnit
        {
            get { return _isRealtimeSynchroPhasorUnit; }
            set { _isRealtimeSynchroPhasorUnit = value; NotifyOfPropertyChange(() => IsRealtimeSynchroPhasorUnit); }
        }

        [DataMember]
        public int? SynchrophasorCycleInterval
        {
            get { return _synchrophasorCycleInterval; }
            // Set to null by Create first, then filled in from the device period when one is
            // present.
            set { _synchrophasorCycleInterval = value; NotifyOfPropertyChange(() => SynchrophasorCycleInterval); }
        }

        [Display(Name = "MeteringConfig_FrequencyTrend", ResourceType = typeof(DataContractStrings))]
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
                    {
                        NotifyOfPropertyChange(() => FrequencyTrend);
                    }
                }
            }
        }

        /// <summary>
        /// Exact float comparison: any difference at all, however small, counts as a change.
        /// </summary>
        [Display(Name = "MeteringConfig_DeclaredVoltage", ResourceType = typeof(DataContractStrings))]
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
                    {
                        NotifyOfPropertyChange(() => DeclaredVoltage);
                    }
                }
            }
        }

        /// <summary>
        /// Round trip: setting {5, 0, 0, 0} stores 5 in the first channel and reads back as a new
        /// {5, 0, 0, 0}, while setting {0, 0, 0, 0} stores zeros and reads back as null.
        /// </summary>
        [Display(Name = "MeteringConfig_RatedCurrent", ResourceType = typeof(DataContractStrings))]
        [DataMember]
        public float[] RatedCurrents
        {
            get
            {
                // Zero marks "no rated current", so the set reads as null only when every channel
                // is zero, e.g. {0, 0, 0, 0} reads back as null.
                if (_ratedCurrent1 == 0f && _ratedCurrent2 == 0f && _ratedCurrent3 == 0f && _ratedCurrent4 == 0f)
                {
                    return null;
                }
                // A fresh array is built on each read, so changing its elements does not change
                // the stored currents.
                return new[] { _ratedCurrent1, _ratedCurrent2, _ratedCurrent3, _ratedCurrent4 };
            }
            set
            {
                // Assigning null counts as a change only when some stored current is non-zero;
                // null over all zeros does nothing.
                bool changed = value == null
                    && (_ratedCurrent1 != 0f || _ratedCurrent2 != 0f || _ratedCurrent3 != 0f || _ratedCurrent4 != 0f);
                // With a non-null value, the null-based result above is discarded and replaced by
                // the element comparison.
                if (value != null)
                {
                    // Non-null arrays must hold exactly four values; any other length throws
                    // before anything is stored.
                    if (value.Length != 4)
                    {
                        // Throws System.Exception rather than ArgumentException, so a handler
                        // written for the other four-element setters' ArgumentException will not
                        // catch it.
                        throw new Exception("Expected array length to be 4");
                    }
                    // An element-wise comparison replaces the null-based result, so an equal array
                    // raises no notification.
                    changed = value[0] != _ratedCurrent1 || value[1] != _ratedCurrent2 || value[2] != _ratedCurrent3 || value[3] != _ratedCurrent4;
                }
                // For example, with stored currents {1, 0, 0, 0}, assigning null gives changed =
                // true and zeroes all four, while assigning null over {0, 0, 0, 0} gives changed =
                // false and leaves everything as it is.
                if (changed)
                {
                    if (value == null)
                    {
                        // Null is stored as four zeros, which the getter then reports as null
                        // again.
                        _ratedCurrent1 = 0f;
                        _ratedCurrent2 = 0f;
                        _ratedCurrent3 = 0f;
                        _ratedCurrent4 = 0f;
                    }
                    else
                    {
                        _ratedCurrent1 = value[0];
                        _ratedCurrent2 = value[1];
                        _ratedCurrent3 = value[2];
                        _ratedCurrent4 = value[3];
                    }
                    // The stored values change even when IsNotifying is false; only the event is
                    // suppressed.
                    if (IsNotifying)
                    {
                        NotifyOfPropertyChange(() => RatedCurrents);
                    }
                }
            }
        }

        [Display(Name = "MeteringConfig_CompressWaveForms", ResourceType = typeof(DataContractStrings))]
        [DataMember]
        public bool CompressWaveForms
        {
            get { return _compressWaveForms; }
            set
            {
                if (_compressWaveForms != value)
                {
                    _compressWaveForms = value;
                    if (IsNotifying)
                    {
                        NotifyOfPropertyChange(() => CompressWaveForms);
                    }
                }
            }
        }

        /// <summary>
        /// Create copies this from WaveSubsampleRate directly into the backing field, with no
        /// notification.
        /// </summary>
        [Display(Name = "MeteringConfig_SubsampleRate", ResourceType = typeof(DataContractStrings))]
        [DataMember]
        public int SubsampleRate
        {
            get { return _subsampleRate; }
            set
            {
                if (_subsampleRate != value)
                {
                    _subsampleRate = value;
                    if (IsNotifying)
                    {
                        NotifyOfPropertyChange(() => SubsampleRate);
                    }
                }
            }
        }

        /// <summary>
        /// Create assigns this through the setter, so a device array of the wrong length makes
        /// Create throw, and a null device array clears all four flags.
        /// </summary>
        [DataMember]
        public bool[] InvertCurrentChannel
        {
            get
            {
                // A new array is returned on every read; writing to its elements does not change
                // the stored flags.
                return new[] { _invertCurrentChannel1, _invertCurrentChannel2, _invertCurrentChannel3, _invertCurrentChannel4 };
            }
            set
            {
                // Null clears all four flags but raises no notification, unlike the non-null path.
                if (value == null)
                {
                    _invertCurrentChannel1 = false;
                    _invertCurrentChannel2 = false;
                    _invertCurrentChannel3 = false;
                    _invertCurrentChannel4 = false;
                }
                else
                {
                    // Exactly four flags are required, one per current channel.
                    if (value.Length != 4)
                    {
                        throw new ArgumentException("InvertCurrentChannel");
                    }
                    _invertCurrentChannel1 = value[0];
                    _invertCurrentChannel2 = value[1];
                    _invertCurrentChannel3 = value[2];
                    _invertCurrentChannel4 = value[3];
                    // Notifies on every non-null assignment, even when the four flags are
                    // unchanged and whatever IsNotifying says.
                    NotifyOfPropertyChange(() => InvertCurrentChannel);
                }
            }
        }

        private float[] _vtRatios;
        /// <summary>
        /// Left null until the getter first creates a four-entry default array, or until Create or
        /// the setter fills it.
        /// </summary>
        private CurrentSensorTypes[] _currentSensorTypes;
        private float[] _ctRatios;
        private CurrentChannel? _derivedCurrentChannel;
        /// <summary>
        /// One flag per current channel, kept as separate fields and packed into an array only by
        /// the InvertCurrentChannel getter.
        /// </summary>
        private bool _invertCurrentChannel1;
        private bool _invertCurrentChannel2;
        private bool _invertCurrentChannel3;
        private bool _invertCurrentChannel4;

        /// <summary>
        /// Full-scale values come from the extended settings; a plain config, or a value left at zero,
        /// takes the legacy default (ScaleFactors.Default*).
        /// </summary>
        public ScaleFactors CreateScaleFactors()
        {
            var ext = this as MeteringConfigExt;
            double FullScale(double? value, double legacy) => value is > 0 ? value.Value : legacy;
            return new ScaleFactors(VtRatios, CtRatios, CurrentSensorTypes,
                FullScale(ext?.FullScaleVoltage13, ScaleFactors.DefaultFullScaleVoltage),
                FullScale(ext?.FullScaleVoltage4, ScaleFactors.DefaultFullScaleVoltage),
                FullScale(ext?.FullScaleCurrentSensor13, ScaleFactors.DefaultFullScaleCurrentSensorCurrent),
                FullScale(ext?.FullScaleCurrentSensor4, ScaleFactors.DefaultFullScaleCurrentSensorCurrent),
                FullScale(ext?.FullScaleCurrentTransducer13, ScaleFactors.DefaultFullScaleCurrentTransducerVoltage),
                FullScale(ext?.FullScaleCurrentTransducer4, ScaleFactors.DefaultFullScaleCurrentTransducerVoltage));
        }

        /// <summary>
        /// Builds a config of type T from a device configuration for the given meter point, filling
        /// the extra fields when T is MeteringConfigExt.
        /// </summary>
        public static T Create<T>(
            MeterConfig meterConfig,
            int meterPointId)
            where T : MeteringConfig, new()
        {
            // The scale factors are built from the device's ratios and sensor types and are only
            // used to work out the declared voltage.
            var scaleFactors = meterConfig.CreateScaleFactors();

            // Most values go straight into backing fields so no notification fires during
            // construction; InvertCurrentChannel and RatedCurrents go through their setters so the
            // length checks and the zero-for-null rule still apply.
            var meteringConfig = new T
            {
                _declaredVoltage = meterConfig.GetDeclaredVoltage(scaleFactors, 0),
                _currentSensorTypes = meterConfig.CurrentSensorTypes,
                InvertCurrentChannel = meterConfig.InvertCurrentChannel,
                _compressWaveForms = meterConfig.CompressWaveforms,
                _frequencyTrend = meterConfig.EnableFrequencyTrend,
                _instrumentConfigKey = meterConfig.ConfigKey,
                _meterPointId = meterPointId,
                _minMax = meterConfig.EnableMinMax,
                _subsampleRate = meterConfig.WaveSubsampleRate,
                _tenMinuteTrend = meterConfig.Enable10MinTrend,
                _is10MinuteIntervalTrendHarmonicsEnabled = meterConfig.Enable10MinTrend ? (bool?)meterConfig.Enable10MinHarmonics : null,
                _threeSecondTrend = meterConfig.Enable3SecTrend,
                _billing = meterConfig.EnableBilling,
                _is15BlockIntervalTrendHarmonicsEnabled = meterConfig.Enable3SecTrend ? (bool?)meterConfig.Enable3SecHarmonics : null,
                _variableTrend = meterConfig.EnableVariableBlockTrend,
                _isVariableBlockIntervalTrendHarmonicsEnabled = meterConfig.EnableVariableBlockTrend ? (bool?)meterConfig.EnableVariableBlockHarmonics : null,
                _varBlocksPerPeriod = meterConfig.EnableVariableBlockTrend ? (int?)meterConfig.VariableTrendBlocksPerPeriod : null,
                _varTimeTrend = meterConfig.EnableVariableTimeTrend,
                _isVariableTimeIntervalTrendHarmonicsEnabled = meterConfig.EnableVariableTimeTrend ? (bool?)meterConfig.EnableVariableTimeHarmonics : null,
                _varTimeTrendInterval = meterConfig.EnableVariableTimeTrend ? (int?)meterConfig.VariableTrendMinutesPerPeriod : null,
                _isSynchrophasorTrendEnabled = meterConfig.EnableSynchroPhasors || (!meterConfig.IsRealtimeSynchroPhasorUnit && meterConfig.SynchroPhasorPeriod > 0),
                _isRealtimeSynchroPhasorUnit = meterConfig.IsRealtimeSynchroPhasorUnit,
                _synchrophasorCycleInterval = default(int?),
                _vtRatios = meterConfig.VtRatios,
                _ctRatios = meterConfig.CtRatios,
                RatedCurrents = meterConfig.RatedCurrentFloats,
                _derivedCurrentChannel = meterConfig.DerivedCurrentChannel
            };
            // The double period takes precedence over the integer period; without either, the
            // cycle interval stays null.
            if ((meterConfig.SynchroPhasorPeriodDouble ?? meterConfig.SynchroPhasorPeriod ?? null) != null)
            {
                // Converts the period to a whole number of supply cycles by multiplying by the
                // supply frequency and dividing by 1000, e.g. 100 * 50.0 / 1000 = 5 cycles.
                meteringConfig._synchrophasorCycleInterval = 
                    (int)Math.Round(
                        (meterConfig.SynchroPhasorPeriodDouble ?? meterConfig.SynchroPhasorPeriod.Value) * meterConfig.SupplyFrequencyDouble / 1000.0);
            }

            // The extended fields exist only on MeteringConfigExt; for the base type this block is
            // skipped.
            var meteringConfigExt = meteringConfig as MeteringConfigExt;
            // Skipped for the base type; the Ext properties are then set through their setters,
            // after the object initializer has finished.
            if (meteringConfigExt != null)
            {
                // The copies below are one-to-one: each extended property takes the device
                // property with the same or a matching name, with no conversion.
                meteringConfigExt.TrendFilterString = meterConfig.TrendFilterString;
                meteringConfigExt.CTLinearization = meterConfig.CTLinearization;
                meteringConfigExt.CSLinearization = meterConfig.CSLinearization;
                meteringConfigExt.VoltageLinearization = meterConfig.VoltageLinearization;
                meteringConfigExt.CTLinearization4 = meterConfig.CTLinearization4;
                meteringConfigExt.CSLinearization4 = meterConfig.CSLinearization4;
                meteringConfigExt.VoltageLinearization4 = meterConfig.VoltageLinearization4;
                meteringConfigExt.EnableGridFlicker = meterConfig.EnableGridFlicker;
                meteringConfigExt.EnableFreqBands10M = meterConfig.EnableFreqBands10M;
                meteringConfigExt.EnableFreqBands3S = meterConfig.EnableFreqBands3S;
                meteringConfigExt.EnableFreqBandsVarBlock = meterConfig.EnableFreqBandsVarBlock;
                meteringConfigExt.EnableFreqBandsVarTime = meterConfig.EnableFreqBandsVarTime;
                meteringConfigExt.VoltageChannelMap = meterConfig.VoltageChannelMap;
                meteringConfigExt.CurrentChannelMap = meterConfig.CurrentChannelMap;
                meteringConfigExt.EnableContinuousWaveRec = meterConfig.EnableContinuousWaveRec;
                meteringConfigExt.EnableContinuousCycleRec = meterConfig.EnableContinuousCycleRec;
                meteringConfigExt.ContWaveEnableCurrent = meterConfig.ContWaveEnableCurrent;
                meteringConfigExt.ContWaveMaxChan = meterConfig.ContWaveMaxChan;
                meteringConfigExt.ContWaveNumComponentsV = meterConfig.ContWaveNumComponentsV;
                meteringConfigExt.ContWaveNumComponentsI = meterConfig.ContWaveNumComponentsI;
                meteringConfigExt.MinMaxOnCycleData = meterConfig.MinMaxOnCycleData;
                meteringConfigExt.ComputeEmmissionHarmonics = meterConfig.ComputeEmmissionHarmonics;
                meteringConfigExt.EnableTimeSyncEvents = meterConfig.EnableTimeSyncEvents;
                meteringConfigExt.ItalianRegDipClassification = meterConfig.ItalianRegDipClassification;
                meteringConfigExt.EnableVoltageAnonomaly = meterConfig.EnableVoltageAnonomaly;
                meteringConfigExt.DigitalInputNames = meterConfig.DigitalInputNames;
                meteringConfigExt.DigitalInputOneStateNames = meterConfig.DigitalInputOneStateNames;
                meteringConfigExt.DigitalInputZeroStateNames = meterConfig.DigitalInputZeroStateNames;
                meteringConfigExt.DigitalInputDefaultStates = meterConfig.DigitalInputDefaultStates;
                meteringConfigExt.DigitalOutputNames = meterConfig.DigitalOutputNames;
                meteringConfigExt.DigitalOutputOneStateNames = meterConfig.DigitalOutputOneStateNames;
                meteringConfigExt.DigitalOutputZeroStateNames = meterConfig.DigitalOutputZeroStateNames;
                meteringConfigExt.DigitalOutputDefaultStates = meterConfig.DigitalOutputDefaultStates;
                meteringConfigExt.IoExpanderInputChannels = meterConfig.IoExpanderInputChannels;
                meteringConfigExt.IoExpanderOutputChannels = meterConfig.IoExpanderOutputChannels;
                meteringConfigExt.MainsSignallingFreqs = meterConfig.MainsSignallingFreqs;
                meteringConfigExt.EnableSmallSignals = meterConfig.EnableSmallSignals;
                meteringConfigExt.SmallSignalsAutoHD = meterConfig.SmallSignalsAutoHD;
                meteringConfigExt.SmallSignalsAlwaysRecord = meterConfig.SmallSignalsAlwaysRecord;
                meteringConfigExt.SmallSignalsHDStartHz = meterConfig.SmallSignalsHDStartHz;
                meteringConfigExt.EnableUserDefinedTypes = meterConfig.EnableUserDefinedTypes;
                meteringConfigExt.UserDefinedTypeIds = meterConfig.UserDefinedTypeIds;
                meteringConfigExt.SmallSignalFreqCutoff = meterConfig.SmallSignalFreqCutoff;
                meteringConfigExt.SmallSignalVoltageCutoff = meterConfig.SmallSignalVoltageCutoff;
                // Copied last among the plain settings; the creation time below depends only on
                // the device timestamp.
                meteringConfigExt.SmallSignalCurrentCutoff = meterConfig.SmallSignalCurrentCutoff;
                // A timestamp of zero or less leaves CreationTime at its default.
                if (meterConfig.Timestamp > 0)
                {
                    // Ticks are 100 ns, so Timestamp * 10 reads the timestamp as microseconds,
                    // e.g. 1,000,000 gives one second after year 1 UTC.
                    meteringConfigExt.CreationTime = new DateTime(meterConfig.Timestamp * 10, DateTimeKind.Utc);
                }
            }

            // Returned as T, so a caller asking for MeteringConfigExt gets the extended fields
            // filled without needing a cast.
            return meteringConfig;
        }

        /// <summary>
        /// A meter point counts as measuring current whenever CT ratios are present, even if the
        /// array is empty.
        /// </summary>
        public bool IsCurrentMeter
        {
            get
            {
                // Reads the backing field, so only a null CtRatios makes this false; the ratio
                // values themselves are not checked.
                return _ctRatios != null;
            }
        }

        /// <summary>
        /// Applies the range check to each element when the value is a float array.
        /// </summary>
        private sealed class ElementRangeAttribute : RangeAttribute
        {
            /// <summary>
            /// The bounds are passed as ints, so RangeAttribute compares with integer bounds even
            /// when it checks float elements.
            /// </summary>
            public ElementRangeAttribute(int minimum, int maximum) : base(minimum, maximum) { }

            /// <summary>
            /// For example, {2, -1} returns false when it reaches -1, and an empty array returns
            /// true because no element fails.
            /// </summary>
            public override bool IsValid(object value)
            {
                var values = value as float[];
                if (values == null)
                {
                    // Values that are not float arrays, including null, go to the ordinary
                    // RangeAttribute check unchanged.
                    return base.IsValid(value);
                }
                foreach (var v in values)
                {
                    // Stops at the first element out of range; later elements are not checked.
                    if (!base.IsValid(v))
                    {
                        return false;
                    }
                }
                // Reached only when every element passed, which includes an empty array.
                return true;
            }
        }
    }
}
