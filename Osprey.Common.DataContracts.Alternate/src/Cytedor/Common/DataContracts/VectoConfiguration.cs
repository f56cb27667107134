/*
 * Holds a meter point's measurement and recording settings as a data contract whose properties
 * raise change notifications. Every property wraps a private field. The setter compares the new
 * value with the stored one, writes it only when they differ, and notifies under the property's
 * own name only while IsNotifying, which comes from DataContractBase or its bases, is true.
 * Because the members are marked on properties, DataContractSerializer reads and writes through
 * these same getters and setters. The three collection members differ: HarmonicsEnabled and Relays
 * keep their existing arrays and copy elements into them, while Metadata swaps the whole
 * dictionary by reference. No setter touches any other property, so related values such as the
 * voltage thresholds stay as each caller left them.
 */
using Caliburn.Micro;
using Osprey.Common.DataContracts.Framework;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Osprey.Common.DataContracts
{
    /// <summary>
    /// A meter's full measurement and recording configuration, built from many change-notifying
    /// properties. Each setter stores the value and notifies only on a real change while
    /// IsNotifying is on.
    /// </summary>
    [Serializable]
    [DataContract]
    public class VectoConfiguration : DataContractBase
    {
        #region Fields and Properties

        /// <summary>
        /// This field has no initializer, so it reads 0, the int default, until something is
        /// assigned. The same holds for every int, bool, double and enum field below.
        /// </summary>
        private int _serviceProviderId;
        /// <summary>
        /// DataMember sits on the property and not on the field, so deserialization assigns through
        /// the setter below. That runs the same change check and, if IsNotifying is true at that
        /// moment, the same notification.
        /// </summary>
        [DataMember]
        public int ServiceProviderId
        {
            get
            {
                return _serviceProviderId;
            }
            set
            {
                // Equal values return before anything is written. Setting 5 over a stored 5 does
                // nothing, while setting 5 over 0 stores it and then notifies if IsNotifying
                // allows.
                if (_serviceProviderId != value)
                {
                    _serviceProviderId = value;
                    // The store happens before the IsNotifying test, so with notifications off the
                    // value still changes silently. A listener attached later sees the new value
                    // without ever getting an event for it.
                    if (IsNotifying) NotifyOfPropertyChange(() => ServiceProviderId);
                }
            }
        }

        private int _meterId;
        [DataMember]
        public int MeterId
        {
            get
            {
                return _meterId;
            }
            set
            {
                if (_meterId != value)
                {
                    _meterId = value;
                    // The property is passed as a lambda instead of a string literal, so a rename
                    // of the property keeps the notified name in step with it.
                    if (IsNotifying) NotifyOfPropertyChange(() => MeterId);
                }
            }
        }

        /// <summary>
        /// Has no initializer and starts as null, so a reader must allow for a missing serial
        /// number.
        /// </summary>
        private string _meterSerialNumber;
        [DataMember]
        public string MeterSerialNumber
        {
            get
            {
                return _meterSerialNumber;
            }
            set
            {
                // String != compares the characters ordinally and is case-sensitive. "AB12"
                // replacing "ab12" counts as a change and notifies, and so does an empty string
                // replacing null.
                if (_meterSerialNumber != value)
                {
                    _meterSerialNumber = value;
                    if (IsNotifying) NotifyOfPropertyChange(() => MeterSerialNumber);
                }
            }
        }

        private int _meteringConfigId;
        [DataMember]
        public int MeteringConfigId
        {
            get
            {
                return _meteringConfigId;
            }
            set
            {
                if (_meteringConfigId != value)
                {
                    _meteringConfigId = value;
                    if (IsNotifying) NotifyOfPropertyChange(() => MeteringConfigId);
                }
            }
        }

        private string _instrumentConfigKey;
        [DataMember]
        public string InstrumentConfigKey
        {
            get
            {
                return _instrumentConfigKey;
            }
            set
            {
                // Two keys that differ only in letter case count as different values here and
                // trigger a store and a notification.
                if (_instrumentConfigKey != value)
                {
                    _instrumentConfigKey = value;
                    if (IsNotifying) NotifyOfPropertyChange(() => InstrumentConfigKey);
                }
            }
        }

        /// <summary>
        /// Lifted nullable comparison: null vs null counts as unchanged, and null vs any value
        /// counts as a change.
        /// </summary>
        private int? _meterPointId;
        [DataMember]
        public int? MeterPointId
        {
            get
            {
                return _meterPointId;
            }
            set
            {
                if (_meterPointId != value)
                {
                    _meterPointId = value;
                    if (IsNotifying) NotifyOfPropertyChange(() => MeterPointId);
                }
            }
        }

        private bool _isVecto;
        [DataMember]
        public bool IsVecto
        {
            get
            {
                return _isVecto;
            }
            set
            {
                if (_isVecto != value)
                {
                    _isVecto = value;
                    if (IsNotifying) NotifyOfPropertyChange(() => IsVecto);
                }
            }
        }

        private string _firmwareVersion;
        [DataMember]
        public string FirmwareVersion
        {
            get
            {
                return _firmwareVersion;
            }
            set
            {
                // Version text is compared as a plain string, not parsed. "1.10" versus "1.1", or
                // an added trailing space, counts as a change.
                if (_firmwareVersion != value)
                {
                    _firmwareVersion = value;
                    if (IsNotifying) NotifyOfPropertyChange(() => FirmwareVersion);
                }
            }
        }

        private string _calibrationLocation;
        [DataMember]
        public string CalibrationLocation
        {
            get
            {
                return _calibrationLocation;
            }
            set
            {
                if (_calibrationLocation != value)
                {
                    _calibrationLocation = value;
                    if (IsNotifying) NotifyOfPropertyChange(() => CalibrationLocation);
                }
            }
        }

        /// <summary>
        /// Nullable date: clearing it to null from a set date notifies, while null to null does
        /// not.
        /// </summary>
        private DateTime? _calibrationDate;
        [DataMember]
        public DateTime? CalibrationDate
        {
            get
            {
                return _calibrationDate;
            }
            set
            {
                // DateTime comparison looks only at Ticks and ignores Kind. A UTC date that
                // replaces a local date with the same ticks is neither stored nor notified, so the
                // old Kind stays.
                if (_calibrationDate != value)
                {
                    _calibrationDate = value;
                    if (IsNotifying) NotifyOfPropertyChange(() => CalibrationDate);
                }
            }
        }

        private string _calibrator;
        [DataMember]
        public string Calibrator
        {
            get
            {
                return _calibrator;
            }
            set
            {
                if (_calibrator != value)
                {
                    _calibrator = value;
                    if (IsNotifying) NotifyOfPropertyChange(() => Calibrator);
                }
            }
        }

        /// <summary>
        /// Three states: true, false and null. Moving between any two of them notifies.
        /// </summary>
        private bool? _calibrationIsValid;
        [DataMember]
        public bool? CalibrationIsValid
        {
            get
            {
                return _calibrationIsValid;
            }
            set
            {
                if (_calibrationIsValid != value)
                {
                    _calibrationIsValid = value;
                    if (IsNotifying) NotifyOfPropertyChange(() => CalibrationIsValid);
                }
            }
        }

        private bool _systemEventsEnabled;
        [DataMember]
        public bool SystemEventsEnabled
        {
            get
            {
                return _systemEventsEnabled;
            }
            set
            {
                if (_systemEventsEnabled != value)
                {
                    _systemEventsEnabled = value;
                    if (IsNotifying) NotifyOfPropertyChange(() => SystemEventsEnabled);
                }
            }
        }

        /// <summary>
        /// This date is not nullable, so an unset configuration date reads DateTime.MinValue rather
        /// than null.
        /// </summary>
        private DateTime _configurationDate;
        [DataMember]
        public DateTime ConfigurationDate
        {
            get
            {
                return _configurationDate;
            }
            set
            {
                // As with CalibrationDate, the Kind of the value plays no part in this comparison,
                // only its ticks.
                if (_configurationDate != value)
                {
                    _configurationDate = value;
                    if (IsNotifying) NotifyOfPropertyChange(() => ConfigurationDate);
                }
            }
        }

        private bool _cyclicDataBuffer;
        [DataMember]
        public bool CyclicDataBuffer
        {
            get
            {
                return _cyclicDataBuffer;
            }
            set
            {
                if (_cyclicDataBuffer != value)
                {
                    _cyclicDataBuffer = value;
                    if (IsNotifying) NotifyOfPropertyChange(() => CyclicDataBuffer);
                }
            }
        }

        /// <summary>
        /// Starts at the enum's zero value, whether or not a named member has that value.
        /// </summary>
        private MeterPointTopologyEnum _topology;
        [DataMember]
        public MeterPointTopologyEnum Topology
        {
            get
            {
                return _topology;
            }
            set
            {
                // Enums compare by their underlying integer. A value cast from a number outside
                // the declared members is stored and notified like any other, because no range
                // check is made.
                if (_topology != value)
                {
                    _topology = value;
                    if (IsNotifying) NotifyOfPropertyChange(() => Topology);
                }
            }
        }

        private SupplyFrequenciesEnum _frequency;
        [DataMember]
        public SupplyFrequenciesEnum Frequency
        {
            get
            {
                return _frequency;
            }
            set
            {
                if (_frequency != value)
                {
                    _frequency = value;
                    if (IsNotifying) NotifyOfPropertyChange(() => Frequency);
                }
            }
        }

        /// <summary>
        /// Fixed at 26 entries. The setter copies into this array and never replaces it, so its
        /// length is what sets the loop.
        /// </summary>
        private bool[] _harmonicsEnabled = new bool[26];
        [DataMember]
        public bool[] HarmonicsEnabled
        {
            get
            {
                // Returns the live array. Writing a slot through it, such as HarmonicsEnabled[2] =
                // true, changes the stored configuration without passing through the setter, so no
                // notification is raised.
                return _harmonicsEnabled;
            }
            set
            {
                // Notifies only if at least one element differs. Assigning an identical array
                // raises nothing.
                bool changed = false;
                // Data-contract deserialization skips field initializers, so this field can be
                // null when the member is first set. It is rebuilt with 26 entries before copying.
                if (_harmonicsEnabled == null)
                    _harmonicsEnabled = new bool[26];
                // The loop runs over the existing 26 slots. A value shorter than that throws
                // IndexOutOfRangeException, a null value throws NullReferenceException, and extra
                // entries are ignored.
                for (int i = 0; i < _harmonicsEnabled.Length; i++)
                {
                    // Slot-by-slot comparison. If the current flags are all false and the value
                    // has only index 3 true, only slot 3 is written and changed becomes true.
                    if (_harmonicsEnabled[i] != value[i])
                    {
                        // Element-wise copy keeps the same array instance. Anyone holding the
                        // getter's array sees the new flags.
                        _harmonicsEnabled[i] = value[i];
                        changed = true;
                    }
                }
                // One notification covers the whole array, however many slots changed. The copy in
                // the loop has already happened even when IsNotifying is false.
                if (IsNotifying && changed) NotifyOfPropertyChange(() => HarmonicsEnabled);
            }
        }

        private bool _timeFromFrequency;
        [DataMember]
        public bool TimeFromFrequency
        {
            get
            {
                return _timeFromFrequency;
            }
            set
            {
                if (_timeFromFrequency != value)
                {
                    _timeFromFrequency = value;
                    if (IsNotifying) NotifyOfPropertyChange(() => TimeFromFrequency);
                }
            }
        }

        /// <summary>
        /// Float != is exact, so tiny rounding differences count as changes. NaN never equals
        /// itself, so assigning NaN notifies every time.
        /// </summary>
        private float _VTRatio;
        [DataMember]
        public float VTRatio
        {
            get
            {
                return _VTRatio;
            }
            set
            {
                if (_VTRatio != value)
                {
                    _VTRatio = value;
                    if (IsNotifying) NotifyOfPropertyChange(() => VTRatio);
                }
            }
        }

        /// <summary>
        /// Several later members are named as percentages or multipliers of this voltage. This
        /// setter does not recompute or touch any of them when the voltage changes.
        /// </summary>
        private double _declaredVoltage;
        [DataMember]
        public double DeclaredVoltage
        {
            get
            {
                return _declaredVoltage;
            }
            set
            {
                // Double comparison is exact. 0.0 and -0.0 compare equal and do not notify, NaN
                // always notifies, and a value computed as 0.1 + 0.2 replacing a stored 0.3
                // notifies because the two differ in the last bit.
                if (_declaredVoltage != value)
                {
                    _declaredVoltage = value;
                    if (IsNotifying) NotifyOfPropertyChange(() => DeclaredVoltage);
                }
            }
        }

        private bool _trendEnabled;
        [DataMember]
        public bool TrendEnabled
        {
            get
            {
                return _trendEnabled;
            }
            set
            {
                // This flag and the Trend*Enabled flags below are stored independently. Setting
                // TrendEnabled to false leaves each of the others holding its own value.
                if (_trendEnabled != value)
                {
                    _trendEnabled = value;
                    if (IsNotifying) NotifyOfPropertyChange(() => TrendEnabled);
                }
            }
        }

        /// <summary>
        /// TimeSpan compares by ticks. A duration written a different way but equal in length (60 s
        /// vs 1 min) is no change.
        /// </summary>
        private TimeSpan _trendDiscardDuration;
        [DataMember]
        public TimeSpan TrendDiscardDuration
        {
            get
            {
                return _trendDiscardDuration;
            }
            set
            {
                if (_trendDiscardDuration != value)
                {
                    _trendDiscardDuration = value;
                    if (IsNotifying) NotifyOfPropertyChange(() => TrendDiscardDuration);
                }
            }
        }

        /// <summary>
        /// Stored as given with no range check, so values such as 150 or -5 are accepted and
        /// notified.
        /// </summary>
        private double _trendDiscardPctDeclaredVoltage;
        [DataMember]
        public double TrendDiscardPctDeclaredVoltage
        {
            get
            {
                return _trendDiscardPctDeclaredVoltage;
            }
            set
            {
                if (_trendDiscardPctDeclaredVoltage != value)
                {
                    _trendDiscardPctDeclaredVoltage = value;
                    if (IsNotifying) NotifyOfPropertyChange(() => TrendDiscardPctDeclaredVoltage);
                }
            }
        }

        private bool _trendRmsEnabled;
        [DataMember]
        public bool TrendRmsEnabled
        {
            get
            {
                return _trendRmsEnabled;
            }
            set
            {
                if (_trendRmsEnabled != value)
                {
                    _trendRmsEnabled = value;
                    if (IsNotifying) NotifyOfPropertyChange(() => TrendRmsEnabled);
                }
            }
        }

        private bool _trendPhasorsEnabled;
        [DataMember]
        public bool TrendPhasorsEnabled
        {
            get
            {
                return _trendPhasorsEnabled;
            }
            set
            {
                if (_trendPhasorsEnabled != value)
                {
                    _trendPhasorsEnabled = value;
                    if (IsNotifying) NotifyOfPropertyChange(() => TrendPhasorsEnabled);
                }
            }
        }

        private bool _trendHarmonicsEnabled;
        [DataMember]
        public bool TrendHarmonicsEnabled
        {
            get
            {
                return _trendHarmonicsEnabled;
            }
            set
            {
                if (_trendHarmonicsEnabled != value)
                {
                    _trendHarmonicsEnabled = value;
                    if (IsNotifying) NotifyOfPropertyChange(() => TrendHarmonicsEnabled);
                }
            }
        }

        private bool _trendThdEnabled;
        [DataMember]
        public bool TrendThdEnabled
        {
            get
            {
                return _trendThdEnabled;
            }
            set
            {
                if (_trendThdEnabled != value)
                {
                    _trendThdEnabled = value;
                    if (IsNotifying) NotifyOfPropertyChange(() => TrendThdEnabled);
                }
            }
        }

        private bool _trendUnbalanceEnabled;
        [DataMember]
        public bool TrendUnbalanceEnabled
        {
            get
            {
                return _trendUnbalanceEnabled;
            }
            set
            {
                if (_trendUnbalanceEnabled != value)
                {
                    _trendUnbalanceEnabled = value;
                    if (IsNotifying) NotifyOfPropertyChange(() => TrendUnbalanceEnabled);
                }
            }
        }

        private bool _dipSurgeEnabled;
        [DataMember]
        public bool DipSurgeEnabled
        {
            get
            {
                return _dipSurgeEnabled;
            }
            set
            {
                if (_dipSurgeEnabled != value)
                {
                    _dipSurgeEnabled = value;
                    if (IsNotifying) NotifyOfPropertyChange(() => DipSurgeEnabled);
                }
            }
        }

        /// <summary>
        /// Stored on its own. The setter does not compare it with the upper threshold, so the pair
        /// is only as consistent as the values callers supply.
        /// </summary>
        private double _dipSurgeLowerThresholdPctDeclaredVoltage;
        [DataMember]
        public double DipSurgeLowerThresholdPctDeclaredVoltage
        {
            get
            {
                return _dipSurgeLowerThresholdPctDeclaredVoltage;
            }
            set
            {
                if (_dipSurgeLowerThresholdPctDeclaredVoltage != value)
                {
                    _dipSurgeLowerThresholdPctDeclaredVoltage = value;
                    if (IsNotifying) NotifyOfPropertyChange(() => DipSurgeLowerThresholdPctDeclaredVoltage);
                }
            }
        }

        private double _dipSurgeUpperThresholdPctDeclaredVoltage;
        [DataMember]
        public double DipSurgeUpperThresholdPctDeclaredVoltage
        {
            get
            {
                return _dipSurgeUpperThresholdPctDeclaredVoltage;
            }
            set
            {
                if (_dipSurgeUpperThresholdPctDeclaredVoltage != value)
                {
                    _dipSurgeUpperThresholdPctDeclaredVoltage = value;
                    if (IsNotifying) NotifyOfPropertyChange(() => DipSurgeUpperThresholdPctDeclaredVoltage);
                }
            }
        }

        /// <summary>
        /// This flag and the maximum percentage below are separate members. Turning the flag off
        /// keeps the stored maximum unchanged.
        /// </summary>
        private bool _dipSurgeMovingThreshold;
        [DataMember]
        public bool DipSurgeMovingThreshold
        {
            get
            {
                return _dipSurgeMovingThreshold;
            }
            set
            {
                if (_dipSurgeMovingThreshold != value)
                {
                    _dipSurgeMovingThreshold = value;
                    if (IsNotifying) NotifyOfPropertyChange(() => DipSurgeMovingThreshold);
                }
            }
        }

        private double _dipSurgeMovingThresholdMaxPctDeclaredVoltage;
        [DataMember]
        public double DipSurgeMovingThresholdMaxPctDeclaredVoltage
        {
            get
            {
                return _dipSurgeMovingThresholdMaxPctDeclaredVoltage;
            }
            set
            {
                if (_dipSurgeMovingThresholdMaxPctDeclaredVoltage != value)
                {
                    _dipSurgeMovingThresholdMaxPctDeclaredVoltage = value;
                    if (IsNotifying) NotifyOfPropertyChange(() => DipSurgeMovingThresholdMaxPctDeclaredVoltage);
                }
            }
        }

        private bool _dipSurgeProfilesEnabled;
        [DataMember]
        public bool DipSurgeProfilesEnabled
        {
            get
            {
                return _dipSurgeProfilesEnabled;
            }
            set
            {
                if (_dipSurgeProfilesEnabled != value)
                {
                    _dipSurgeProfilesEnabled = value;
                    if (IsNotifying) NotifyOfPropertyChange(() => DipSurgeProfilesEnabled);
                }
            }
        }

        /// <summary>
        /// TimeSpan's default is TimeSpan.Zero, so an unset profile duration reads as zero length.
        /// </summary>
        private TimeSpan _dipSurgeProfileDuration;
        [DataMember]
        public TimeSpan DipSurgeProfileDuration
        {
            get
            {
                return _dipSurgeProfileDuration;
            }
            set
            {
                if (_dipSurgeProfileDuration != value)
                {
                    _dipSurgeProfileDuration = value;
                    if (IsNotifying) NotifyOfPropertyChange(() => DipSurgeProfileDuration);
                }
            }
        }

        private bool _phasorEnabled;
        [DataMember]
        public bool PhasorEnabled
        {
            get
            {
                return _phasorEnabled;
            }
            set
            {
                if (_phasorEnabled != value)
                {
                    _phasorEnabled = value;
                    if (IsNotifying) NotifyOfPropertyChange(() => PhasorEnabled);
                }
            }
        }

        private double _phasorLowerThresholdPctDeclaredVoltage;
        [DataMember]
        public double PhasorLowerThresholdPctDeclaredVoltage
        {
            get
            {
                return _phasorLowerThresholdPctDeclaredVoltage;
            }
            set
            {
                if (_phasorLowerThresholdPctDeclaredVoltage != value)
                {
                    _phasorLowerThresholdPctDeclaredVoltage = value;
                    if (IsNotifying) NotifyOfPropertyChange(() => PhasorLowerThresholdPctDeclaredVoltage);
                }
            }
        }

        private double _phasorUpperThresholdPctDeclaredVoltage;
        [DataMember]
        public double PhasorUpperThresholdPctDeclaredVoltage
        {
            get
            {
                return _phasorUpperThresholdPctDeclaredVoltage;
            }
            set
            {
                if (_phasorUpperThresholdPctDeclaredVoltage != value)
                {
                    _phasorUpperThresholdPctDeclaredVoltage = value;
                    if (IsNotifying) NotifyOfPropertyChange(() => PhasorUpperThresholdPctDeclaredVoltage);
                }
            }
        }

        /// <summary>
        /// No range or unit handling is applied. Any double, including a negative value, is stored
        /// when it differs.
        /// </summary>
        private double _phasorAngleThreshold;
        [DataMember]
        public double PhasorAngleThreshold
        {
            get
            {
                return _phasorAngleThreshold;
            }
            set
            {
                if (_phasorAngleThreshold != value)
                {
                    _phasorAngleThreshold = value;
                    if (IsNotifying) NotifyOfPropertyChange(() => PhasorAngleThreshold);
                }
            }
        }

        private bool _phasorProfilesEnabled;
        [DataMember]
        public bool PhasorProfilesEnabled
        {
            get
            {
                return _phasorProfilesEnabled;
            }
            set
            {
                if (_phasorProfilesEnabled != value)
                {
                    _phasorProfilesEnabled = value;
                    if (IsNotifying) NotifyOfPropertyChange(() => PhasorProfilesEnabled);
                }
            }
        }

        /// <summary>
        /// Like the other TimeSpan members, this compares by ticks, so the only way to skip the
        /// notification is to assign the same length of time.
        /// </summary>
        private TimeSpan _phasorProfileDuration;
        [DataMember]
        public TimeSpan PhasorProfileDuration
        {
            get
            {
                return _phasorProfileDuration;
            }
            set
            {
                if (_phasorProfileDuration != value)
                {
                    _phasorProfileDuration = value;
                    if (IsNotifying) NotifyOfPropertyChange(() => PhasorProfileDuration);
                }
            }
        }

        private bool _impulseEnabled;
        [DataMember]
        public bool ImpulseEnabled
        {
            get
            {
                return _impulseEnabled;
            }
            set
            {
                if (_impulseEnabled != value)
                {
                    _impulseEnabled = value;
                    if (IsNotifying) NotifyOfPropertyChange(() => ImpulseEnabled);
                }
            }
        }

        /// <summary>
        /// Stored independently of DeclaredVoltage. Nothing here multiplies the two together.
        /// </summary>
        private double _impulseThresholdMultiplierForDeclaredVoltage;
        [DataMember]
        public double ImpulseThresholdMultiplierForDeclaredVoltage
        {
            get
            {
                return _impulseThresholdMultiplierForDeclaredVoltage;
            }
            set
            {
                if (_impulseThresholdMultiplierForDeclaredVoltage != value)
                {
                    _impulseThresholdMultiplierForDeclaredVoltage = value;
                    if (IsNotifying) NotifyOfPropertyChange(() => ImpulseThresholdMultiplierForDeclaredVoltage);
                }
            }
        }

        /// <summary>
        /// Independent of the Relays array. Clearing this flag neither clears nor resets the two
        /// relay slots.
        /// </summary>
        private bool _relaysEnabled;
        [DataMember]
        public bool RelaysEnabled
        {
            get
            {
                return _relaysEnabled;
            }
            set
            {
                if (_relaysEnabled != value)
                {
                    _relaysEnabled = value;
                    if (IsNotifying) NotifyOfPropertyChange(() => RelaysEnabled);
                }
            }
        }

        /// <summary>
        /// Always two relay slots, each with a default configuration. The setter fills these slots
        /// rather than replacing the array.
        /// </summary>
        private VectoRelayConfiguration[] _relays = new VectoRelayConfiguration[] { new VectoRelayConfiguration(), new VectoRelayConfiguration() };
        /// <summary>
        /// During deserialization this setter receives the deserialized array and copies its first
        /// two entries into the slots, so that array must hold at least two elements.
        /// </summary>
        [DataMember]
        public VectoRelayConfiguration[] Relays
        {
            get
            {
                // Returns the live array. Assigning Relays[0] through it bypasses the setter, and
                // changes made inside a relay object are not reported by this class.
                return _relays;
            }
            set
            {
                // Deserialization bypasses the initializer, so the two default slots are recreated
                // here when the field is null.
                if (_relays == null)
                    _relays = new VectoRelayConfiguration[] { new VectoRelayConfiguration(), new VectoRelayConfiguration() };
                // Copies element references, not clones, into the existing slots, so the caller's
                // relay objects become shared. The loop runs to the existing length (two): a
                // shorter or null value throws, and extra entries are ignored.
                for (int i = 0; i < _relays.Length; i++)
                    _relays[i] = value[i];
                // Unlike the other setters, this notifies on every assignment, even when the
                // relays are unchanged.
                if (IsNotifying) NotifyOfPropertyChange(() => Relays);
            }
        }

        private bool _legacyCompatible;
        [DataMember]
        public bool LegacyCompatible
        {
            get
            {
                return _legacyCompatible;
            }
            set
            {
                if (_legacyCompatible != value)
                {
                    _legacyCompatible = value;
                    if (IsNotifying) NotifyOfPropertyChange(() => LegacyCompatible);
                }
            }
        }
        /// <summary>
        /// An int that is separate from the double DeclaredVoltage. Setting one never updates the
        /// other.
        /// </summary>
        private int _voltageLevel;
        [DataMember]
        public int VoltageLevel
        {
            get
            {
                return _voltageLevel;
            }
            set
            {
                if (_voltageLevel != value)
                {
                    _voltageLevel = value;
                    if (IsNotifying) NotifyOfPropertyChange(() => VoltageLevel);
                }
            }
        }

        private string _meterPointName;
        [DataMember]
        public string MeterPointName
        {
            get
            {
                return _meterPointName;
            }
            set
            {
                // Compared ordinally like the other strings, so a change in letter case alone
                // counts as a new name and notifies.
                if (_meterPointName != value)
                {
                    _meterPointName = value;
                    if (IsNotifying) NotifyOfPropertyChange(() => MeterPointName);
                }
            }
        }

        private string _meterPointDescription;
        [DataMember]
        public string MeterPointDescription
        {
            get
            {
                return _meterPointDescription;
            }
            set
            {
                if (_meterPointDescription != value)
                {
                    _meterPointDescription = value;
                    if (IsNotifying) NotifyOfPropertyChange(() => MeterPointDescription);
                }
            }
        }

        /// <summary>
        /// New instances start with an empty dictionary. Unlike the two arrays, the setter below
        /// replaces this instance instead of filling it.
        /// </summary>
        private Dictionary<string, string> _metadata = new Dictionary<string, string>();
        [DataMember]
        public Dictionary<string, string> Metadata
        {
            get
            {
                // Returns the live dictionary. Adding, removing or changing entries through it
                // raises no property notification.
                return _metadata;
            }
            set
            {
                // Covers a null field after deserialization. The new dictionary is then replaced
                // at once by value, unless value is that same instance.
                if (_metadata == null)
                    _metadata = new Dictionary<string, string>();

                // This is a reference comparison. A different dictionary with the same entries
                // still replaces the field and notifies. Assigning null stores null.
                if (_metadata != value)
                {
                    // From here the caller's dictionary is stored itself, not a copy, so later
                    // edits the caller makes to it show up in this object.
                    _metadata = value;
                    // Fires once for the swap of the reference. Entry-level edits made later
                    // through the same dictionary never reach this line.
                    if (IsNotifying) NotifyOfPropertyChange(() => Metadata);
                }
            }
        }
        #endregion Fields and Properties
    }
}
