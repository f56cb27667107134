/*
 * Holds one meter's instrument configuration as a serializable contract built on DataContractBase.
 * Each scalar setter compares the new value with its backing field, stores it only when it
 * differs, and then calls NotifyOfPropertyChange if the inherited IsNotifying flag is true, so
 * assigning an unchanged value is silent. HarmonicsEnabled and Relays are not replaced on
 * assignment: their contents are copied element by element into fixed-size backing arrays of 26
 * flags and 2 relays. Metadata, by contrast, is swapped by reference. DataContractSerializer
 * creates objects without running field initializers, so these three setters rebuild a backing
 * collection when they find it null.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Osprey.Common.DataContracts.Framework;

namespace Osprey.Common.DataContracts
{
    [Serializable]
    [DataContract]
    public class VectoConfiguration : DataContractBase
    {
        #region Private Members

        /// <summary>
        /// Each field below is written by its property setter before NotifyOfPropertyChange is
        /// called, so the field already holds the new value whenever a notification is raised. When
        /// IsNotifying is false, the value is still stored, just without notification.
        /// </summary>
        private int _serviceProviderId;
        private int _meterId;
        private string _meterSerialNumber;
        private int _meteringConfigId;
        private string _instrumentConfigKey;
        /// <summary>
        /// Nullable, so the lifted != in the MeterPointId setter treats null to 5 and 5 to null as
        /// changes, but null to null as no change.
        /// </summary>
        private int? _meterPointId;
        private bool _isVecto;
        private string _firmwareVersion;
        private string _calibrationLocation;
        /// <summary>
        /// Nullable. In the CalibrationDate setter, null against any date counts as a change, while
        /// two dates are compared by their ticks alone.
        /// </summary>
        private DateTime? _calibrationDate;
        private string _calibrator;
        /// <summary>
        /// Has three states: null, false and true. Moving from null to false is a change in the
        /// CalibrationIsValid setter, even though both read as "not true".
        /// </summary>
        private bool? _calibrationIsValid;
        private bool _systemEventsEnabled;
        private DateTime _configurationDate;
        private bool _cyclicDataBuffer;
        private MeterPointTopologyEnum _topology;
        private SupplyFrequenciesEnum _frequency;
        /// <summary>
        /// Sized at 26 entries. The HarmonicsEnabled setter loops over this array's length, so its
        /// size decides how many flags any assigned array must supply.
        /// </summary>
        private bool[] _harmonicsEnabled = new bool[26];
        private bool _timeFromFrequency;
        /// <summary>
        /// Compared by exact float equality in VTRatio, so any difference in the last bit counts as
        /// a change. NaN always counts as one, because NaN != NaN is true.
        /// </summary>
        private float _VTRatio;
        private double _declaredVoltage;
        private bool _trendEnabled;
        private TimeSpan _trendDiscardDuration;
        private double _trendDiscardPctDeclaredVoltage;
        private bool _trendRmsEnabled;
        private bool _trendPhasorsEnabled;
        private bool _trendHarmonicsEnabled;
        private bool _trendThdEnabled;
        private bool _trendUnbalanceEnabled;
        private bool _dipSurgeEnabled;
        private double _dipSurgeLowerThresholdPctDeclaredVoltage;
        private double _dipSurgeUpperThresholdPctDeclaredVoltage;
        private bool _dipSurgeMovingThreshold;
        private double _dipSurgeMovingThresholdMaxPctDeclaredVoltage;
        private bool _dipSurgeProfilesEnabled;
        private TimeSpan _dipSurgeProfileDuration;
        private bool _phasorEnabled;
        private double _phasorLowerThresholdPctDeclaredVoltage;
        private double _phasorUpperThresholdPctDeclaredVoltage;
        private double _phasorAngleThreshold;
        private bool _phasorProfilesEnabled;
        private TimeSpan _phasorProfileDuration;
        private bool _impulseEnabled;
        private double _impulseThresholdMultiplierForDeclaredVoltage;
        private bool _relaysEnabled;
        /// <summary>
        /// Starts with two default relay entries. The Relays setter copies into these slots, so an
        /// assigned array must hold at least two elements, and any beyond the second are dropped.
        /// </summary>
        private VectoRelayConfiguration[] _relays = new VectoRelayConfiguration[]{new VectoRelayConfiguration(),new VectoRelayConfiguration()};
        /// <summary>
        /// Starts empty, but unlike the two arrays it is replaced outright by the Metadata setter.
        /// After an assignment, it is the very dictionary instance the caller passed in.
        /// </summary>
        private Dictionary<string, string> _metadata = new Dictionary<string, string>();

        private bool _legacyCompatible;
        private int _voltageLevel;
        private string _meterPointName;
        private string _meterPointDescription;
        #endregion

        #region Properties

        [DataMember]
        public int ServiceProviderId
        {
            get { return this._serviceProviderId; }
            set
            {
                // Same pattern as every scalar property in this class: an equal value skips both
                // the store and the notification, so setting 12 over 12 raises nothing, while 12
                // over 13 stores 12 and notifies once.
                if (_serviceProviderId != value)
                {
                    _serviceProviderId = value;
                    if (this.IsNotifying)
                        this.NotifyOfPropertyChange(() => ServiceProviderId);
                }
            }
        }

        [DataMember]
        public int MeterId
        {
            get { return this._meterId; }
            set
            {
                if (_meterId != value)
                {
                    _meterId = value;
                    if (this.IsNotifying)
                        this.NotifyOfPropertyChange(() => MeterId);
                }
            }
        }

        [DataMember]
        public string MeterSerialNumber
        {
            get { return this._meterSerialNumber; }
            set
            {
                // String != compares content ordinally and case-sensitively. An equal string from
                // another source is no change, but "ABC" assigned over "abc" is a change.
                if (_meterSerialNumber != value)
                {
                    _meterSerialNumber = value;
                    if (this.IsNotifying)
                        this.NotifyOfPropertyChange(() => MeterSerialNumber);
                }
            }
        }

        [DataMember]
        public int MeteringConfigId
        {
            get { return this._meteringConfigId; }
            set
            {
                if (_meteringConfigId != value)
                {
                    _meteringConfigId = value;
                    if (this.IsNotifying)
                        this.NotifyOfPropertyChange(() => MeteringConfigId);
                }
            }
        }

        [DataMember]
        public string InstrumentConfigKey
        {
            get { return this._instrumentConfigKey; }
            set
            {
                if (_instrumentConfigKey != value)
                {
                    _instrumentConfigKey = value;
                    if (this.IsNotifying)
                        this.NotifyOfPropertyChange(() => InstrumentConfigKey);
                }
            }
        }

        [DataMember]
        public int? MeterPointId
        {
            get { return this._meterPointId; }
            set
            {
                if (_meterPointId != value)
                {
                    _meterPointId = value;
                    if (this.IsNotifying)
                        this.NotifyOfPropertyChange(() => MeterPointId);
                }
            }
        }

        [DataMember]
        public bool IsVecto
        {
            get { return this._isVecto; }
            set
            {
                if (_isVecto != value)
                {
                    _isVecto = value;
                    if (this.IsNotifying)
                        this.NotifyOfPropertyChange(() => IsVecto);
                }
            }
        }

        [DataMember]
        public string FirmwareVersion
        {
            get { return this._firmwareVersion; }
            set
            {
                if (_firmwareVersion != value)
                {
                    _firmwareVersion = value;
                    if (this.IsNotifying)
                        this.NotifyOfPropertyChange(() => FirmwareVersion);
                }
            }
        }

        [DataMember]
        public string CalibrationLocation
        {
            get { return this._calibrationLocation; }
            set
            {
                if (_calibrationLocation != value)
                {
                    _calibrationLocation = value;
                    if (this.IsNotifying)
                        this.NotifyOfPropertyChange(() => CalibrationLocation);
                }
            }
        }

        [DataMember]
        public DateTime? CalibrationDate
        {
            get { return this._calibrationDate; }
            set
            {
                // DateTime equality looks only at ticks and ignores Kind. A local and a UTC value
                // with identical ticks therefore count as unchanged, and the stored Kind stays as
                // it was.
                if (_calibrationDate != value)
                {
                    _calibrationDate = value;
                    if (this.IsNotifying)
                        this.NotifyOfPropertyChange(() => CalibrationDate);
                }
            }
        }

        [DataMember]
        public string Calibrator
        {
            get { return this._calibrator; }
            set
            {
                if (_calibrator != value)
                {
                    _calibrator = value;
                    if (this.IsNotifying)
                        this.NotifyOfPropertyChange(() => Calibrator);
                }
            }
        }

        [DataMember]
        public bool? CalibrationIsValid
        {
            get { return this._calibrationIsValid; }
            set
            {
                if (_calibrationIsValid != value)
                {
                    _calibrationIsValid = value;
                    if (this.IsNotifying)
                        this.NotifyOfPropertyChange(() => CalibrationIsValid);
                }
            }
        }

        [DataMember]
        public bool SystemEventsEnabled
        {
            get { return this._systemEventsEnabled; }
            set
            {
                if (_systemEventsEnabled != value)
                {
                    _systemEventsEnabled = value;
                    if (this.IsNotifying)
                        this.NotifyOfPropertyChange(() => SystemEventsEnabled);
                }
            }
        }

        [DataMember]
        public DateTime ConfigurationDate
        {
            get { return this._configurationDate; }
            set
            {
                // Same tick-only comparison as CalibrationDate, but not nullable. An uninitialized
                // instance holds DateTime.MinValue, so assigning MinValue raises no notification.
                if (_configurationDate != value)
                {
                    _configurationDate = value;
                    if (this.IsNotifying)
                        this.NotifyOfPropertyChange(() => ConfigurationDate);
                }
            }
        }

        [DataMember]
        public bool CyclicDataBuffer
        {
            get { return this._cyclicDataBuffer; }
            set
            {
                if (_cyclicDataBuffer != value)
                {
                    _cyclicDataBuffer = value;
                    if (this.IsNotifying)
                        this.NotifyOfPropertyChange(() => CyclicDataBuffer);
                }
            }
        }

        [DataMember]
        public MeterPointTopologyEnum Topology
        {
            get { return this._topology; }
            set
            {
                // Enum values compare by their underlying number, and the setter performs no
                // validation. A value cast from a number that is not defined in the enum is stored
                // and notified like any other.
                if (_topology != value)
                {
                    _topology = value;
                    if (this.IsNotifying)
                        this.NotifyOfPropertyChange(() => Topology);
                }
            }
        }

        [DataMember]
        public SupplyFrequenciesEnum Frequency
        {
            get { return this._frequency; }
            set
            {
                if (_frequency != value)
                {
                    _frequency = value;
                    if (this.IsNotifying)
                        this.NotifyOfPropertyChange(() => Frequency);
                }
            }
        }

        [DataMember]
        public bool[] HarmonicsEnabled
        {
            // Returns the backing array itself rather than a copy. Writing an element through it
            // changes the configuration without raising any notification.
            get { return this._harmonicsEnabled; }
            set
            {
                var changed = false;
                // Deserialization through DataContractSerializer skips the field initializer,
                // leaving this null on first assignment. Recreating it here gives the copy loop an
                // array of 26 to fill.
                if (_harmonicsEnabled == null)
                    _harmonicsEnabled = new bool[26];

                // Reads exactly _harmonicsEnabled.Length elements (26) from value. A 30-element
                // input has its last 4 ignored. A 24-element input throws IndexOutOfRangeException
                // at i = 24, after the first 24 flags are already copied. A null input throws at
                // value[0].
                for (int i = 0; i < _harmonicsEnabled.Length; i++)
                {
                    if (_harmonicsEnabled[i] != value[i])
                    {
                        _harmonicsEnabled[i] = value[i];
                        changed = true;
                    }
                }
                // Notifies at most once per assignment, after the whole loop, and only if at least
                // one of the 26 flags actually differed.
                if (this.IsNotifying && changed)
                    this.NotifyOfPropertyChange(() => HarmonicsEnabled);
            }
        }

        [DataMember]
        public bool TimeFromFrequency
        {
            get { return this._timeFromFrequency; }
            set
            {
                if (_timeFromFrequency != value)
                {
                    _timeFromFrequency = value;
                    if (this.IsNotifying)
                        this.NotifyOfPropertyChange(() => TimeFromFrequency);
                }
            }
        }

        [DataMember]
        public float VTRatio
        {
            get { return this._VTRatio; }
            set
            {
                if (_VTRatio != value)
                {
                    _VTRatio = value;
                    if (this.IsNotifying)
                        this.NotifyOfPropertyChange(() => VTRatio);
                }
            }
        }

        [DataMember]
        public double DeclaredVoltage
        {
            get { return this._declaredVoltage; }
            set
            {
                // Every double setter in this class uses this exact equality. 230.0 assigned over
                // 230.0 is silent, while values that differ only by rounding, such as 0.1 + 0.2
                // against 0.3, count as a change and notify.
                if (_declaredVoltage != value)
                {
                    _declaredVoltage = value;
                    if (this.IsNotifying)
                        this.NotifyOfPropertyChange(() => DeclaredVoltage);
                }
            }
        }

        [DataMember]
        public bool TrendEnabled
        {
            get { return this._trendEnabled; }
            set
            {
                if (_trendEnabled != value)
                {
                    _trendEnabled = value;
                    if (this.IsNotifying)
                        this.NotifyOfPropertyChange(() => TrendEnabled);
                }
            }
        }

        [DataMember]
        public TimeSpan TrendDiscardDuration
        {
            get { return this._trendDiscardDuration; }
            set
            {
                // TimeSpan equality compares ticks, so TimeSpan.FromSeconds(60) assigned over
                // TimeSpan.FromMinutes(1) is no change. Negative durations are stored without any
                // check.
                if (_trendDiscardDuration != value)
                {
                    _trendDiscardDuration = value;
                    if (this.IsNotifying)
                        this.NotifyOfPropertyChange(() => TrendDiscardDuration);
                }
            }
        }

        [DataMember]
        public double TrendDiscardPctDeclaredVoltage
        {
            get { return this._trendDiscardPctDeclaredVoltage; }
            set
            {
                if (_trendDiscardPctDeclaredVoltage != value)
                {
                    _trendDiscardPctDeclaredVoltage = value;
                    if (this.IsNotifying)
                        this.NotifyOfPropertyChange(() => TrendDiscardPctDeclaredVoltage);
                }
            }
        }

        [DataMember]
        public bool TrendRmsEnabled
        {
            get { return this._trendRmsEnabled; }
            set
            {
                if (_trendRmsEnabled != value)
                {
                    _trendRmsEnabled = value;
                    if (this.IsNotifying)
                        this.NotifyOfPropertyChange(() => TrendRmsEnabled);
                }
            }
        }

        [DataMember]
        public bool TrendPhasorsEnabled
        {
            get { return this._trendPhasorsEnabled; }
            set
            {
                if (_trendPhasorsEnabled != value)
                {
                    _trendPhasorsEnabled = value;
                    if (this.IsNotifying)
                        this.NotifyOfPropertyChange(() => TrendPhasorsEnabled);
                }
            }
        }

        [DataMember]
        public bool TrendHarmonicsEnabled
        {
            get { return this._trendHarmonicsEnabled; }
            set
            {
                if (_trendHarmonicsEnabled != value)
                {
                    _trendHarmonicsEnabled = value;
                    if (this.IsNotifying)
                        this.NotifyOfPropertyChange(() => TrendHarmonicsEnabled);
                }
            }
        }

        [DataMember]
        public bool TrendThdEnabled
        {
            get { return this._trendThdEnabled; }
            set
            {
                if (_trendThdEnabled != value)
                {
                    _trendThdEnabled = value;
                    if (this.IsNotifying)
                        this.NotifyOfPropertyChange(() => TrendThdEnabled);
                }
            }
        }

        [DataMember]
        public bool TrendUnbalanceEnabled
        {
            get { return this._trendUnbalanceEnabled; }
            set
            {
                if (_trendUnbalanceEnabled != value)
                {
                    _trendUnbalanceEnabled = value;
                    if (this.IsNotifying)
                        this.NotifyOfPropertyChange(() => TrendUnbalanceEnabled);
                }
            }
        }

        [DataMember]
        public bool DipSurgeEnabled
        {
            get { return this._dipSurgeEnabled; }
            set
            {
                if (_dipSurgeEnabled != value)
                {
                    _dipSurgeEnabled = value;
                    if (this.IsNotifying)
                        this.NotifyOfPropertyChange(() => DipSurgeEnabled);
                }
            }
        }

        [DataMember]
        public double DipSurgeLowerThresholdPctDeclaredVoltage
        {
            get { return this._dipSurgeLowerThresholdPctDeclaredVoltage; }
            set
            {
                // The lower and upper thresholds are set independently, with no check that the
                // lower stays below the upper. Each raises its own notification, so changing both
                // raises two.
                if (_dipSurgeLowerThresholdPctDeclaredVoltage != value)
                {
                    _dipSurgeLowerThresholdPctDeclaredVoltage = value;
                    if (this.IsNotifying)
                        this.NotifyOfPropertyChange(() => DipSurgeLowerThresholdPctDeclaredVoltage);
                }
            }
        }

        [DataMember]
        public double DipSurgeUpperThresholdPctDeclaredVoltage
        {
            get { return this._dipSurgeUpperThresholdPctDeclaredVoltage; }
            set
            {
                if (_dipSurgeUpperThresholdPctDeclaredVoltage != value)
                {
                    _dipSurgeUpperThresholdPctDeclaredVoltage = value;
                    if (this.IsNotifying)
                        this.NotifyOfPropertyChange(() => DipSurgeUpperThresholdPctDeclaredVoltage);
                }
            }
        }

        [DataMember]
        public bool DipSurgeMovingThreshold
        {
            get { return this._dipSurgeMovingThreshold; }
            set
            {
                if (_dipSurgeMovingThreshold != value)
                {
                    _dipSurgeMovingThreshold = value;
                    if (this.IsNotifying)
                        this.NotifyOfPropertyChange(() => DipSurgeMovingThreshold);
                }
            }
        }

        [DataMember]
        public double DipSurgeMovingThresholdMaxPctDeclaredVoltage
        {
            get { return this._dipSurgeMovingThresholdMaxPctDeclaredVoltage; }
            set
            {
                if (_dipSurgeMovingThresholdMaxPctDeclaredVoltage != value)
                {
                    _dipSurgeMovingThresholdMaxPctDeclaredVoltage = value;
                    if (this.IsNotifying)
                        this.NotifyOfPropertyChange(() => DipSurgeMovingThresholdMaxPctDeclaredVoltage);
                }
            }
        }

        [DataMember]
        public bool DipSurgeProfilesEnabled
        {
            get { return this._dipSurgeProfilesEnabled; }
            set
            {
                if (_dipSurgeProfilesEnabled != value)
                {
                    _dipSurgeProfilesEnabled = value;
                    if (this.IsNotifying)
                        this.NotifyOfPropertyChange(() => DipSurgeProfilesEnabled);
                }
            }
        }

        [DataMember]
        public TimeSpan DipSurgeProfileDuration
        {
            get { return this._dipSurgeProfileDuration; }
            set
            {
                // Stored as given; no range or sign check is applied to the profile duration.
                if (_dipSurgeProfileDuration != value)
                {
                    _dipSurgeProfileDuration = value;
                    if (this.IsNotifying)
                        this.NotifyOfPropertyChange(() => DipSurgeProfileDuration);
                }
            }
        }

        [DataMember]
        public bool PhasorEnabled
        {
            get { return this._phasorEnabled; }
            set
            {
                if (_phasorEnabled != value)
                {
                    _phasorEnabled = value;
                    if (this.IsNotifying)
                        this.NotifyOfPropertyChange(() => PhasorEnabled);
                }
            }
        }

        [DataMember]
        public double PhasorLowerThresholdPctDeclaredVoltage
        {
            get { return this._phasorLowerThresholdPctDeclaredVoltage; }
            set
            {
                if (_phasorLowerThresholdPctDeclaredVoltage != value)
                {
                    _phasorLowerThresholdPctDeclaredVoltage = value;
                    if (this.IsNotifying)
                        this.NotifyOfPropertyChange(() => PhasorLowerThresholdPctDeclaredVoltage);
                }
            }
        }

        [DataMember]
        public double PhasorUpperThresholdPctDeclaredVoltage
        {
            get { return this._phasorUpperThresholdPctDeclaredVoltage; }
            set
            {
                if (_phasorUpperThresholdPctDeclaredVoltage != value)
                {
                    _phasorUpperThresholdPctDeclaredVoltage = value;
                    if (this.IsNotifying)
                        this.NotifyOfPropertyChange(() => PhasorUpperThresholdPctDeclaredVoltage);
                }
            }
        }

        [DataMember]
        public double PhasorAngleThreshold
        {
            get { return this._phasorAngleThreshold; }
            set
            {
                // Any double is accepted as given, including negative values, with only the
                // exact-equality change test deciding whether to notify.
                if (_phasorAngleThreshold != value)
                {
                    _phasorAngleThreshold = value;
                    if (this.IsNotifying)
                        this.NotifyOfPropertyChange(() => PhasorAngleThreshold);
                }
            }
        }

        [DataMember]
        public bool PhasorProfilesEnabled
        {
            get { return this._phasorProfilesEnabled; }
            set
            {
                if (_phasorProfilesEnabled != value)
                {
                    _phasorProfilesEnabled = value;
                    if (this.IsNotifying)
                        this.NotifyOfPropertyChange(() => PhasorProfilesEnabled);
                }
            }
        }

        [DataMember]
        public TimeSpan PhasorProfileDuration
        {
            get { return this._phasorProfileDuration; }
            set
            {
                if (_phasorProfileDuration != value)
                {
                    _phasorProfileDuration = value;
                    if (this.IsNotifying)
                        this.NotifyOfPropertyChange(() => PhasorProfileDuration);
                }
            }
        }

        [DataMember]
        public bool ImpulseEnabled
        {
            get { return this._impulseEnabled; }
            set
            {
                if (_impulseEnabled != value)
                {
                    _impulseEnabled = value;
                    if (this.IsNotifying)
                        this.NotifyOfPropertyChange(() => ImpulseEnabled);
                }
            }
        }

        [DataMember]
        public double ImpulseThresholdMultiplierForDeclaredVoltage
        {
            get { return this._impulseThresholdMultiplierForDeclaredVoltage; }
            set
            {
                if (_impulseThresholdMultiplierForDeclaredVoltage != value)
                {
                    _impulseThresholdMultiplierForDeclaredVoltage = value;
                    if (this.IsNotifying)
                        this.NotifyOfPropertyChange(() => ImpulseThresholdMultiplierForDeclaredVoltage);
                }
            }
        }

        [DataMember]
        public bool RelaysEnabled
        {
            get { return this._relaysEnabled; }
            set
            {
                if (_relaysEnabled != value)
                {
                    _relaysEnabled = value;
                    if (this.IsNotifying)
                        this.NotifyOfPropertyChange(() => RelaysEnabled);
                }
            }
        }

        [DataMember]
        public VectoRelayConfiguration[] Relays
        {
            // Returns the live backing array, so replacing an element through it bypasses the
            // setter and its notification.
            get { return this._relays; }
            set
            {
                // Rebuilds the two default relays when deserialization has left the field null.
                // The copy loop then overwrites both slots from value.
                if (_relays == null)
                    _relays = new VectoRelayConfiguration[]{new VectoRelayConfiguration(),new VectoRelayConfiguration()};
                // Copies exactly _relays.Length elements (2) from value and does not keep value's
                // own array. A single-element input throws IndexOutOfRangeException after slot 0
                // is already overwritten, and a null input throws at value[0].
                for (int i = 0; i < _relays.Length; i++)
                    _relays[i] = value[i];
                // Unlike the other setters, there is no change test here, so every assignment
                // notifies while IsNotifying is true, even one that copies identical relays.
                if (this.IsNotifying)
                    this.NotifyOfPropertyChange(() => Relays);
            }
        }

        /// <summary>
        /// Indicates the instrument should configure itself to be compliant with all previously defined ASDremLoad
        /// or previous generation configurations.
        /// </summary>
        [DataMember]
        public bool LegacyCompatible
        {
            get { return this._legacyCompatible; }
            set
            {
                if (_legacyCompatible != value)
                {
                    _legacyCompatible = value;
                    if (this.IsNotifying)
                        this.NotifyOfPropertyChange(() => LegacyCompatible);
                }
            }
        }

        [DataMember]
        public int VoltageLevel
        {
            get { return this._voltageLevel; }
            set
            {
                if (_voltageLevel != value)
                {
                    _voltageLevel = value;
                    if (this.IsNotifying)
                        this.NotifyOfPropertyChange(()=>VoltageLevel);
                }
            }
        }

        [DataMember]
        public string MeterPointName
        {
            get { return this._meterPointName; }
            set
            {
                if (_meterPointName != value)
                {
                    _meterPointName = value;
                    if (this.IsNotifying)
                        this.NotifyOfPropertyChange(()=>MeterPointName);
                }
            }
        }

        [DataMember]
        public string MeterPointDescription
        {
            get { return this._meterPointDescription; }
            set
            {
                if (_meterPointDescription != value)
                {
                    _meterPointDescription = value;
                    if (this.IsNotifying)
                        this.NotifyOfPropertyChange(()=>MeterPointDescription);
                }
            }
        }

        [DataMember]
        public Dictionary<string,string> Metadata
        {
            // Returns the stored dictionary itself. Adding or removing entries through it changes
            // the configuration without any notification.
            get => _metadata;
            set
            {
                // Recreates an empty dictionary when deserialization left the field null, so that
                // the reference comparison below has an instance to compare against.
                if (_metadata == null)
                    _metadata = new Dictionary<string, string>();

                // Change is detected by reference, not by content. Assigning the same dictionary
                // instance is silent, while a different instance with identical entries replaces
                // the stored one and notifies. If value is null, the comparison fails against the
                // new empty dictionary, so null is stored.
                if( !ReferenceEquals(_metadata,value))
                {
                    _metadata = value;
                    if (this.IsNotifying)
                        this.NotifyOfPropertyChange(() => Metadata);
                }
            }
        }
        #endregion
    }
}
