/*
 * Holds one meter's configuration as a serializable data contract: identity and calibration
 * details, supply and voltage settings, trend, dip/surge, phasor, impulse and relay options, and a
 * string-to-string metadata map. Every scalar property follows one pattern: the setter compares
 * the incoming value with its backing field, stores it only when the two differ, and then calls
 * NotifyOfPropertyChange, but only while IsNotifying is true. HarmonicsEnabled and Relays instead
 * copy incoming elements into arrays the object already holds, and Metadata swaps its dictionary
 * reference. Setters are independent of each other, so properties can be assigned in any order.
 */
using Osprey.Common.DataContracts.Framework;
using System;
using System.Collections.Generic;

namespace Osprey.Common.DataContracts
{
    /// <summary>
    /// Serializable marks the type for field-based runtime formatters. DataContract makes
    /// DataContractSerializer use only the members marked DataMember, which here are the public
    /// properties, so serialization reads through the getters and deserialization writes through
    /// the setters below.
    /// </summary>
    [Serializable]
    [System.Runtime.Serialization.DataContract]
    public class VectoConfiguration : DataContractBase
    {

        /// <summary>
        /// Field initializers run before this empty body, so a new instance already has the
        /// 26-element harmonics array, two relay entries and an empty metadata dictionary. Every
        /// other field starts at its type default: 0, false, null, DateTime.MinValue, TimeSpan.Zero
        /// or the enum's zero value. DataContractSerializer creates instances without running
        /// constructors or initializers, which is why the collection setters check their fields for
        /// null.
        /// </summary>
        public VectoConfiguration()
        {
        }

        /// <summary>
        /// Every assignment to this field in this class creates an array of exactly 26 elements,
        /// all false. The HarmonicsEnabled setter copies into this array rather than replacing it,
        /// so the length stays 26 for the life of the object.
        /// </summary>
        private bool[] _harmonicsEnabled = new bool[26];
        /// <summary>
        /// Two slots, each pre-filled so Relays[0] and Relays[1] are usable on a new object without
        /// a null check. The Relays setter overwrites these slots and keeps this array instance.
        /// </summary>
        private VectoRelayConfiguration[] _relays = new VectoRelayConfiguration[2] { new VectoRelayConfiguration(), new VectoRelayConfiguration() };
        /// <summary>
        /// Starts empty so callers can add entries right away. Unlike the two arrays, the Metadata
        /// setter replaces this reference outright, so it can later hold a caller's dictionary or
        /// null.
        /// </summary>
        private Dictionary<string, string> _metadata = new Dictionary<string, string>();

        #region Fields... serviceProviderId

        /// <summary>
        /// Defaults to 0 on a new object. No code in this class validates it.
        /// </summary>
        private int _serviceProviderId;

        #endregion    // fields - serviceProviderId

        #region Property... serviceProviderId

        /// <summary>
        /// Setting 5 on a new object stores 5 and notifies once. Setting 5 again finds the field
        /// equal and does nothing. If IsNotifying is false during the first set, the value is still
        /// stored, and nothing in this class raises the missed notification later.
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        public int ServiceProviderId
        {
            get { return _serviceProviderId; }
            set
            {
                // The equality guard keeps repeated assignment of the same value from storing or
                // notifying again. Each scalar setter below uses the same guard, with the equality
                // rules of its own field type.
                if (_serviceProviderId != value)
                {
                    _serviceProviderId = value;
                    // The store has already happened by this point, so this flag only decides
                    // whether the change is announced, never whether it is kept.
                    if (IsNotifying)
                    {
                        // The lambda refers to the property symbol itself rather than to a string,
                        // so renaming the property updates this reference at compile time. Every
                        // setter in this class passes its own property this way.
                        NotifyOfPropertyChange(() => ServiceProviderId);
                    }
                }
            }
        }

        #endregion   // property - serviceProviderId

        #region Fields... meterId

        /// <summary>
        /// Defaults to 0 on a new object and is stored as given.
        /// </summary>
        private int _meterId;

        #endregion    // fields - meterId

        #region Property... meterId

        [System.Runtime.Serialization.DataMember]
        public int MeterId
        {
            get { return _meterId; }
            set
            {
                if (_meterId != value)
                {
                    _meterId = value;
                    if (IsNotifying)
                    {
                        NotifyOfPropertyChange(() => MeterId);
                    }
                }
            }
        }

        #endregion   // property - meterId

        #region Fields... meterSerialNumber

        /// <summary>
        /// Null on a new object, not an empty string.
        /// </summary>
        private string _meterSerialNumber;

        #endregion    // fields - meterSerialNumber

        #region Property... meterSerialNumber

        [System.Runtime.Serialization.DataMember]
        public string MeterSerialNumber
        {
            get { return _meterSerialNumber; }
            set
            {
                // String inequality compares content ordinally and case-sensitively. Changing
                // "abc" to "ABC" counts as a change and notifies, and so does changing null to "".
                // Assigning an equal string held in a different instance does nothing.
                if (_meterSerialNumber != value)
                {
                    _meterSerialNumber = value;
                    if (IsNotifying)
                    {
                        NotifyOfPropertyChange(() => MeterSerialNumber);
                    }
                }
            }
        }

        #endregion   // property - meterSerialNumber

        #region Fields... meteringConfigId

        /// <summary>
        /// Defaults to 0. Like the other identifiers, it is stored without any lookup or check.
        /// </summary>
        private int _meteringConfigId;

        #endregion    // fields - meteringConfigId

        #region Property... meteringConfigId

        [System.Runtime.Serialization.DataMember]
        public int MeteringConfigId
        {
            get { return _meteringConfigId; }
            set
            {
                if (_meteringConfigId != value)
                {
                    _meteringConfigId = value;
                    if (IsNotifying)
                    {
                        NotifyOfPropertyChange(() => MeteringConfigId);
                    }
                }
            }
        }

        #endregion   // property - meteringConfigId

        #region Fields... instrumentConfigKey

        /// <summary>
        /// Null on a new object and kept exactly as assigned.
        /// </summary>
        private string _instrumentConfigKey;

        #endregion    // fields - instrumentConfigKey

        #region Property... instrumentConfigKey

        [System.Runtime.Serialization.DataMember]
        public string InstrumentConfigKey
        {
            get { return _instrumentConfigKey; }
            set
            {
                if (_instrumentConfigKey != value)
                {
                    _instrumentConfigKey = value;
                    if (IsNotifying)
                    {
                        NotifyOfPropertyChange(() => InstrumentConfigKey);
                    }
                }
            }
        }

        #endregion   // property - instrumentConfigKey

        #region Fields... meterPointId

        /// <summary>
        /// Nullable, so a new object reports null here rather than 0.
        /// </summary>
        private int? _meterPointId;

        #endregion    // fields - meterPointId

        #region Property... meterPointId

        [System.Runtime.Serialization.DataMember]
        public int? MeterPointId
        {
            get { return _meterPointId; }
            set
            {
                // The comparison is lifted over nullable values. Null and 0 differ, so clearing
                // the value from 0 to null stores and notifies, while assigning null when the
                // field is already null does nothing.
                if (_meterPointId != value)
                {
                    _meterPointId = value;
                    if (IsNotifying)
                    {
                        NotifyOfPropertyChange(() => MeterPointId);
                    }
                }
            }
        }

        #endregion   // property - meterPointId

        #region Fields... isVecto

        /// <summary>
        /// False on a new object. It is independent of every other flag in this class.
        /// </summary>
        private bool _isVecto;

        #endregion    // fields - isVecto

        #region Property... isVecto

        [System.Runtime.Serialization.DataMember]
        public bool IsVecto
        {
            get { return _isVecto; }
            set
            {
                if (_isVecto != value)
                {
                    _isVecto = value;
                    if (IsNotifying)
                    {
                        NotifyOfPropertyChange(() => IsVecto);
                    }
                }
            }
        }

        #endregion   // property - isVecto

        #region Fields... firmwareVersion

        /// <summary>
        /// Null on a new object. The text is stored as given and never parsed or compared by
        /// version here.
        /// </summary>
        private string _firmwareVersion;

        #endregion    // fields - firmwareVersion

        #region Property... firmwareVersion

        [System.Runtime.Serialization.DataMember]
        public string FirmwareVersion
        {
            get { return _firmwareVersion; }
            set
            {
                if (_firmwareVersion != value)
                {
                    _firmwareVersion = value;
                    if (IsNotifying)
                    {
                        NotifyOfPropertyChange(() => FirmwareVersion);
                    }
                }
            }
        }

        #endregion   // property - firmwareVersion

        #region Fields... calibrationLocation

        /// <summary>
        /// Null on a new object.
        /// </summary>
        private string _calibrationLocation;

        #endregion    // fields - calibrationLocation

        #region Property... calibrationLocation

        [System.Runtime.Serialization.DataMember]
        public string CalibrationLocation
        {
            get { return _calibrationLocation; }
            set
            {
                if (_calibrationLocation != value)
                {
                    _calibrationLocation = value;
                    if (IsNotifying)
                    {
                        NotifyOfPropertyChange(() => CalibrationLocation);
                    }
                }
            }
        }

        #endregion   // property - calibrationLocation

        #region Fields... calibrationDate

        /// <summary>
        /// Null until a date is assigned, which distinguishes "no calibration date" from
        /// DateTime.MinValue.
        /// </summary>
        private DateTime? _calibrationDate;

        #endregion    // fields - calibrationDate

        #region Property... calibrationDate

        [System.Runtime.Serialization.DataMember]
        public DateTime? CalibrationDate
        {
            get { return _calibrationDate; }
            set
            {
                // DateTime equality compares ticks only and ignores Kind. Assigning the same
                // instant's ticks with a different Kind, for example Utc over a stored Local
                // value, finds them equal, so the old value and its Kind are kept and nothing is
                // announced.
                if (_calibrationDate != value)
                {
                    _calibrationDate = value;
                    if (IsNotifying)
                    {
                        NotifyOfPropertyChange(() => CalibrationDate);
                    }
                }
            }
        }

        #endregion   // property - calibrationDate

        #region Fields... calibrator

        /// <summary>
        /// Null on a new object.
        /// </summary>
        private string _calibrator;

        #endregion    // fields - calibrator

        #region Property... calibrator

        [System.Runtime.Serialization.DataMember]
        public string Calibrator
        {
            get { return _calibrator; }
            set
            {
                if (_calibrator != value)
                {
                    _calibrator = value;
                    if (IsNotifying)
                    {
                        NotifyOfPropertyChange(() => Calibrator);
                    }
                }
            }
        }

        #endregion   // property - calibrator

        #region Fields... calibrationIsValid

        /// <summary>
        /// Three states: null, true and false. A new object starts at null.
        /// </summary>
        private bool? _calibrationIsValid;

        #endregion    // fields - calibrationIsValid

        #region Property... calibrationIsValid

        [System.Runtime.Serialization.DataMember]
        public bool? CalibrationIsValid
        {
            get { return _calibrationIsValid; }
            set
            {
                // Null differs from both true and false under the lifted comparison, so moving
                // from null to false stores and notifies, while null to null does nothing.
                if (_calibrationIsValid != value)
                {
                    _calibrationIsValid = value;
                    if (IsNotifying)
                    {
                        NotifyOfPropertyChange(() => CalibrationIsValid);
                    }
                }
            }
        }

        #endregion   // property - calibrationIsValid

        #region Fields... systemEventsEnabled

        /// <summary>
        /// False on a new object.
        /// </summary>
        private bool _systemEventsEnabled;

        #endregion    // fields - systemEventsEnabled

        #region Property... systemEventsEnabled

        [System.Runtime.Serialization.DataMember]
        public bool SystemEventsEnabled
        {
            get { return _systemEventsEnabled; }
            set
            {
                if (_systemEventsEnabled != value)
                {
                    _systemEventsEnabled = value;
                    if (IsNotifying)
                    {
                        NotifyOfPropertyChange(() => SystemEventsEnabled);
                    }
                }
            }
        }

        #endregion   // property - systemEventsEnabled

        #region Fields... configurationDate

        /// <summary>
        /// Not nullable, so a new or never-set object holds DateTime.MinValue here rather than
        /// null.
        /// </summary>
        private DateTime _configurationDate;

        #endregion    // fields - configurationDate

        #region Property... configurationDate

        [System.Runtime.Serialization.DataMember]
        public DateTime ConfigurationDate
        {
            get { return _configurationDate; }
            set
            {
                // The same ticks-only comparison as CalibrationDate applies: a value that differs
                // only in Kind is treated as unchanged and is not stored.
                if (_configurationDate != value)
                {
                    _configurationDate = value;
                    if (IsNotifying)
                    {
                        NotifyOfPropertyChange(() => ConfigurationDate);
                    }
                }
            }
        }

        #endregion   // property - configurationDate

        #region Fields... cyclicDataBuffer

        /// <summary>
        /// False on a new object.
        /// </summary>
        private bool _cyclicDataBuffer;

        #endregion    // fields - cyclicDataBuffer

        #region Property... cyclicDataBuffer

        [System.Runtime.Serialization.DataMember]
        public bool CyclicDataBuffer
        {
            get { return _cyclicDataBuffer; }
            set
            {
                if (_cyclicDataBuffer != value)
                {
                    _cyclicDataBuffer = value;
                    if (IsNotifying)
                    {
                        NotifyOfPropertyChange(() => CyclicDataBuffer);
                    }
                }
            }
        }

        #endregion   // property - cyclicDataBuffer

        #region Fields... topology

        /// <summary>
        /// Starts at the enum's zero value. The setter does no range check, so any integer cast to
        /// MeterPointTopologyEnum is stored, defined member or not.
        /// </summary>
        private MeterPointTopologyEnum _topology;

        #endregion    // fields - topology

        #region Property... topology

        [System.Runtime.Serialization.DataMember]
        public MeterPointTopologyEnum Topology
        {
            get { return _topology; }
            set
            {
                // Enum values compare by their underlying numbers.
                if (_topology != value)
                {
                    _topology = value;
                    if (IsNotifying)
                    {
                        NotifyOfPropertyChange(() => Topology);
                    }
                }
            }
        }

        #endregion   // property - topology

        #region Fields... frequency

        /// <summary>
        /// Starts at the zero value of SupplyFrequenciesEnum and, like Topology, accepts any cast
        /// value.
        /// </summary>
        private SupplyFrequenciesEnum _frequency;

        #endregion    // fields - frequency

        #region Property... frequency

        [System.Runtime.Serialization.DataMember]
        public SupplyFrequenciesEnum Frequency
        {
            get { return _frequency; }
            set
            {
                if (_frequency != value)
                {
                    _frequency = value;
                    if (IsNotifying)
                    {
                        NotifyOfPropertyChange(() => Frequency);
                    }
                }
            }
        }

        #endregion   // property - frequency

        #region Fields... harmonicsEnabled

        #endregion    // fields - harmonicsEnabled

        #region Property... harmonicsEnabled

        /// <summary>
        /// Serialized as an array of flags. On deserialization the serializer passes its own array
        /// to the setter, and the setter copies it into the field rather than keeping that array.
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        public bool[] HarmonicsEnabled
        {
            // Returns the live array. Writing an element through it, such as HarmonicsEnabled[3] =
            // true, changes this object's state without passing through the setter, so no
            // notification is raised for that write.
            get { return _harmonicsEnabled; }
            set
            {
                // Collects changes across the whole loop, so one assignment produces at most one
                // notification no matter how many flags differ.
                var _changed = false;
                // After DataContractSerializer deserialization the field initializer has not run,
                // so the field is null the first time this setter is called. Recreating it with 26
                // elements gives the copy below a target.
                if (_harmonicsEnabled == null) _harmonicsEnabled = new bool[26];
                // The loop bound is the field's length, 26, not the length of value. With a
                // 30-element value, indexes 0 through 25 are copied and the rest are ignored. A
                // shorter value throws IndexOutOfRangeException at its first missing index, after
                // the earlier elements have already been copied. A null value throws at value[0].
                for (var _i = 0; _i < _harmonicsEnabled.Length; _i++)
                {
                    // Only differing elements are written. For example, if the field is all false
                    // and value has only index 2 set to true, only index 2 changes, _changed
                    // becomes true and a single notification follows.
                    if (_harmonicsEnabled[_i] != value[_i])
                    {
                        // Element values are copied, not the array reference. Later changes to the
                        // caller's array therefore do not reach this object.
                        _harmonicsEnabled[_i] = value[_i];
                        _changed = true;
                    }
                }
                // Both conditions must hold. An assignment that matches all 26 current flags stays
                // silent even while notifying.
                if (IsNotifying && _changed)
                {
                    NotifyOfPropertyChange(() => HarmonicsEnabled);
                }
            }
        }

        #endregion   // property - harmonicsEnabled

        #region Fields... timeFromFrequency

        /// <summary>
        /// False on a new object.
        /// </summary>
        private bool _timeFromFrequency;

        #endregion    // fields - timeFromFrequency

        #region Property... timeFromFrequency

        [System.Runtime.Serialization.DataMember]
        public bool TimeFromFrequency
        {
            get { return _timeFromFrequency; }
            set
            {
                if (_timeFromFrequency != value)
                {
                    _timeFromFrequency = value;
                    if (IsNotifying)
                    {
                        NotifyOfPropertyChange(() => TimeFromFrequency);
                    }
                }
            }
        }

        #endregion   // property - TimeFromFrequency

        #region Fields... VTRatio

        /// <summary>
        /// A float, unlike the double-valued settings below. It is 0 on a new object.
        /// </summary>
        private float _VTRatio;

        #endregion    // fields - VTRatio

        #region Property... VTRatio

        [System.Runtime.Serialization.DataMember]
        public float VTRatio
        {
            get { return _VTRatio; }
            set
            {
                // Float comparison is exact. NaN never equals itself, so assigning NaN stores and
                // notifies on every call, while 0.0f and -0.0f compare equal, so switching between
                // them is not stored.
                if (_VTRatio != value)
                {
                    _VTRatio = value;
                    if (IsNotifying)
                    {
                        NotifyOfPropertyChange(() => VTRatio);
                    }
                }
            }
        }

        #endregion   // property - VTRatio

        #region Fields... declaredVoltage

        /// <summary>
        /// 0 on a new object. Several settings below carry "PctDeclaredVoltage" in their names, but
        /// no member of this class computes anything from this value; it is only stored.
        /// </summary>
        private double _declaredVoltage;

        #endregion    // fields - declaredVoltage

        #region Property... declaredVoltage

        [System.Runtime.Serialization.DataMember]
        public double DeclaredVoltage
        {
            get { return _declaredVoltage; }
            set
            {
                // The same exact comparison as VTRatio applies to doubles, including the NaN and
                // signed-zero cases.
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

        #endregion   // property - declaredVoltage

        #region Fields... trendEnabled

        /// <summary>
        /// False on a new object. It is independent of the TrendRmsEnabled, TrendPhasorsEnabled,
        /// TrendHarmonicsEnabled, TrendThdEnabled and TrendUnbalanceEnabled flags; none of these
        /// setters reads or changes another.
        /// </summary>
        private bool _trendEnabled;

        #endregion    // fields - trendEnabled

        #region Property... trendEnabled

        [System.Runtime.Serialization.DataMember]
        public bool TrendEnabled
        {
            get { return _trendEnabled; }
            set
            {
                if (_trendEnabled != value)
                {
                    _trendEnabled = value;
                    if (IsNotifying)
                    {
                        NotifyOfPropertyChange(() => TrendEnabled);
                    }
                }
            }
        }

        #endregion   // property - trendEnabled

        #region Fields... trendDiscardDuration

        /// <summary>
        /// TimeSpan.Zero on a new object.
        /// </summary>
        private TimeSpan _trendDiscardDuration;

        #endregion    // fields - trendDiscardDuration

        #region Property... trendDiscardDuration

        [System.Runtime.Serialization.DataMember]
        public TimeSpan TrendDiscardDuration
        {
            get { return _trendDiscardDuration; }
            set
            {
                // TimeSpan equality compares ticks, so two spans built differently but of equal
                // length, such as 60 seconds and 1 minute, count as unchanged.
                if (_trendDiscardDuration != value)
                {
                    _trendDiscardDuration = value;
                    if (IsNotifying)
                    {
                        NotifyOfPropertyChange(() => TrendDiscardDuration);
                    }
                }
            }
        }

        #endregion   // property - trendDiscardDuration

        #region Fields... trendDiscardPctDeclaredVoltage

        /// <summary>
        /// Stored as given. No range is enforced, so negative values or values above 100 are
        /// accepted.
        /// </summary>
        private double _trendDiscardPctDeclaredVoltage;

        #endregion    // fields - trendDiscardPctDeclaredVoltage

        #region Property... trendDiscardPctDeclaredVoltage

        [System.Runtime.Serialization.DataMember]
        public double TrendDiscardPctDeclaredVoltage
        {
            get { return _trendDiscardPctDeclaredVoltage; }
            set
            {
                if (_trendDiscardPctDeclaredVoltage != value)
                {
                    _trendDiscardPctDeclaredVoltage = value;
                    if (IsNotifying)
                    {
                        NotifyOfPropertyChange(() => TrendDiscardPctDeclaredVoltage);
                    }
                }
            }
        }

        #endregion   // property - trendDiscardPctDeclaredVoltage

        #region Fields... trendRmsEnabled

        /// <summary>
        /// False on a new object.
        /// </summary>
        private bool _trendRmsEnabled;

        #endregion    // fields - trendRmsEnabled

        #region Property... trendRmsEnabled

        [System.Runtime.Serialization.DataMember]
        public bool TrendRmsEnabled
        {
            get { return _trendRmsEnabled; }
            set
            {
                if (_trendRmsEnabled != value)
                {
                    _trendRmsEnabled = value;
                    if (IsNotifying)
                    {
                        NotifyOfPropertyChange(() => TrendRmsEnabled);
                    }
                }
            }
        }

        #endregion   // property - trendRmsEnabled

        #region Fields... trendPhasorsEnabled

        /// <summary>
        /// False on a new object.
        /// </summary>
        private bool _trendPhasorsEnabled;

        #endregion    // fields - trendPhasorsEnabled

        #region Property... trendPhasorsEnabled

        [System.Runtime.Serialization.DataMember]
        public bool TrendPhasorsEnabled
        {
            get { return _trendPhasorsEnabled; }
            set
            {
                if (_trendPhasorsEnabled != value)
                {
                    _trendPhasorsEnabled = value;
                    if (IsNotifying)
                    {
                        NotifyOfPropertyChange(() => TrendPhasorsEnabled);
                    }
                }
            }
        }

        #endregion   // property - trendPhasorsEnabled

        #region Fields... trendHarmonicsEnabled

        /// <summary>
        /// This is a single on/off value. It is separate from the per-element HarmonicsEnabled
        /// array, and neither setter reads the other.
        /// </summary>
        private bool _trendHarmonicsEnabled;

        #endregion    // fields - trendHarmonicsEnabled

        #region Property... trendHarmonicsEnabled

        [System.Runtime.Serialization.DataMember]
        public bool TrendHarmonicsEnabled
        {
            get { return _trendHarmonicsEnabled; }
            set
            {
                if (_trendHarmonicsEnabled != value)
                {
                    _trendHarmonicsEnabled = value;
                    if (IsNotifying)
                    {
                        NotifyOfPropertyChange(() => TrendHarmonicsEnabled);
                    }
                }
            }
        }

        #endregion   // property - trendHarmonicsEnabled

        #region Fields... trendThdEnabled

        /// <summary>
        /// False on a new object.
        /// </summary>
        private bool _trendThdEnabled;

        #endregion    // fields - trendThdEnabled

        #region Property... trendThdEnabled

        [System.Runtime.Serialization.DataMember]
        public bool TrendThdEnabled
        {
            get { return _trendThdEnabled; }
            set
            {
                if (_trendThdEnabled != value)
                {
                    _trendThdEnabled = value;
                    if (IsNotifying)
                    {
                        NotifyOfPropertyChange(() => TrendThdEnabled);
                    }
                }
            }
        }

        #endregion   // property - trendThdEnabled

        #region Fields... trendUnbalanceEnabled

        /// <summary>
        /// False on a new object.
        /// </summary>
        private bool _trendUnbalanceEnabled;

        #endregion    // fields - trendUnbalanceEnabled

        #region Property... trendUnbalanceEnabled

        [System.Runtime.Serialization.DataMember]
        public bool TrendUnbalanceEnabled
        {
            get { return _trendUnbalanceEnabled; }
            set
            {
                if (_trendUnbalanceEnabled != value)
                {
                    _trendUnbalanceEnabled = value;
                    if (IsNotifying)
                    {
                        NotifyOfPropertyChange(() => TrendUnbalanceEnabled);
                    }
                }
            }
        }

        #endregion   // property - trendUnbalanceEnabled

        #region Fields... dipSurgeEnabled

        /// <summary>
        /// False on a new object. Its threshold and profile settings below are stored whether or
        /// not this flag is set.
        /// </summary>
        private bool _dipSurgeEnabled;

        #endregion    // fields - dipSurgeEnabled

        #region Property... dipSurgeEnabled

        [System.Runtime.Serialization.DataMember]
        public bool DipSurgeEnabled
        {
            get { return _dipSurgeEnabled; }
            set
            {
                if (_dipSurgeEnabled != value)
                {
                    _dipSurgeEnabled = value;
                    if (IsNotifying)
                    {
                        NotifyOfPropertyChange(() => DipSurgeEnabled);
                    }
                }
            }
        }

        #endregion   // property - dipSurgeEnabled

        #region Fields... dipSurgeLowerThresholdPctDeclaredVoltage

        /// <summary>
        /// Independent of the upper threshold. No setter checks that lower is at most upper, so the
        /// two can be assigned in either order, even through an intermediate state where lower
        /// exceeds upper.
        /// </summary>
        private double _dipSurgeLowerThresholdPctDeclaredVoltage;

        #endregion    // fields - dipSurgeLowerThresholdPctDeclaredVoltage

        #region Property... dipSurgeLowerThresholdPctDeclaredVoltage

        [System.Runtime.Serialization.DataMember]
        public double DipSurgeLowerThresholdPctDeclaredVoltage
        {
            get { return _dipSurgeLowerThresholdPctDeclaredVoltage; }
            set
            {
                if (_dipSurgeLowerThresholdPctDeclaredVoltage != value)
                {
                    _dipSurgeLowerThresholdPctDeclaredVoltage = value;
                    if (IsNotifying)
                    {
                        NotifyOfPropertyChange(() => DipSurgeLowerThresholdPctDeclaredVoltage);
                    }
                }
            }
        }

        #endregion   // property - dipSurgeLowerThresholdPctDeclaredVoltage

        #region Fields... dipSurgeUpperThresholdPctDeclaredVoltage

        /// <summary>
        /// 0 on a new object, like the lower threshold, so both bounds start equal.
        /// </summary>
        private double _dipSurgeUpperThresholdPctDeclaredVoltage;

        #endregion    // fields - dipSurgeUpperThresholdPctDeclaredVoltage

        #region Property... dipSurgeUpperThresholdPctDeclaredVoltage

        [System.Runtime.Serialization.DataMember]
        public double DipSurgeUpperThresholdPctDeclaredVoltage
        {
            get { return _dipSurgeUpperThresholdPctDeclaredVoltage; }
            set
            {
                if (_dipSurgeUpperThresholdPctDeclaredVoltage != value)
                {
                    _dipSurgeUpperThresholdPctDeclaredVoltage = value;
                    if (IsNotifying)
                    {
                        NotifyOfPropertyChange(() => DipSurgeUpperThresholdPctDeclaredVoltage);
                    }
                }
            }
        }

        #endregion   // property - dipSurgeUpperThresholdPctDeclaredVoltage

        #region Fields... dipSurgeMovingThreshold

        /// <summary>
        /// False on a new object.
        /// </summary>
        private bool _dipSurgeMovingThreshold;

        #endregion    // fields - dipSurgeMovingThreshold

        #region Property... dipSurgeMovingThreshold

        [System.Runtime.Serialization.DataMember]
        public bool DipSurgeMovingThreshold
        {
            get { return _dipSurgeMovingThreshold; }
            set
            {
                if (_dipSurgeMovingThreshold != value)
                {
                    _dipSurgeMovingThreshold = value;
                    if (IsNotifying)
                    {
                        NotifyOfPropertyChange(() => DipSurgeMovingThreshold);
                    }
                }
            }
        }

        #endregion   // property - dipSurgeMovingThreshold

        #region Fields... dipSurgeMovingThresholdMaxPctDeclaredVoltage

        /// <summary>
        /// Stored regardless of whether DipSurgeMovingThreshold is set.
        /// </summary>
        private double _dipSurgeMovingThresholdMaxPctDeclaredVoltage;

        #endregion    // fields - dipSurgeMovingThresholdMaxPctDeclaredVoltage

        #region Property... dipSurgeMovingThresholdMaxPctDeclaredVoltage

        [System.Runtime.Serialization.DataMember]
        public double DipSurgeMovingThresholdMaxPctDeclaredVoltage
        {
            get { return _dipSurgeMovingThresholdMaxPctDeclaredVoltage; }
            set
            {
                if (_dipSurgeMovingThresholdMaxPctDeclaredVoltage != value)
                {
                    _dipSurgeMovingThresholdMaxPctDeclaredVoltage = value;
                    if (IsNotifying)
                    {
                        NotifyOfPropertyChange(() => DipSurgeMovingThresholdMaxPctDeclaredVoltage);
                    }
                }
            }
        }

        #endregion   // property - dipSurgeMovingThresholdMaxPctDeclaredVoltage

        #region Fields... dipSurgeProfilesEnabled

        /// <summary>
        /// False on a new object.
        /// </summary>
        private bool _dipSurgeProfilesEnabled;

        #endregion    // fields - dipSurgeProfilesEnabled

        #region Property... dipSurgeProfilesEnabled

        [System.Runtime.Serialization.DataMember]
        public bool DipSurgeProfilesEnabled
        {
            get { return _dipSurgeProfilesEnabled; }
            set
            {
                if (_dipSurgeProfilesEnabled != value)
                {
                    _dipSurgeProfilesEnabled = value;
                    if (IsNotifying)
                    {
                        NotifyOfPropertyChange(() => DipSurgeProfilesEnabled);
                    }
                }
            }
        }

        #endregion   // property - dipSurgeProfilesEnabled

        #region Fields... dipSurgeProfileDuration

        /// <summary>
        /// TimeSpan.Zero on a new object and compared by ticks like the other durations.
        /// </summary>
        private TimeSpan _dipSurgeProfileDuration;

        #endregion    // fields - dipSurgeProfileDuration

        #region Property... dipSurgeProfileDuration

        [System.Runtime.Serialization.DataMember]
        public TimeSpan DipSurgeProfileDuration
        {
            get { return _dipSurgeProfileDuration; }
            set
            {
                if (_dipSurgeProfileDuration != value)
                {
                    _dipSurgeProfileDuration = value;
                    if (IsNotifying)
                    {
                        NotifyOfPropertyChange(() => DipSurgeProfileDuration);
                    }
                }
            }
        }

        #endregion   // property - dipSurgeProfileDuration

        #region Fields... phasorEnabled

        /// <summary>
        /// False on a new object.
        /// </summary>
        private bool _phasorEnabled;

        #endregion    // fields - phasorEnabled

        #region Property... phasorEnabled

        [System.Runtime.Serialization.DataMember]
        public bool PhasorEnabled
        {
            get { return _phasorEnabled; }
            set
            {
                if (_phasorEnabled != value)
                {
                    _phasorEnabled = value;
                    if (IsNotifying)
                    {
                        NotifyOfPropertyChange(() => PhasorEnabled);
                    }
                }
            }
        }

        #endregion   // property - phasorEnabled

        #region Fields... phasorLowerThresholdPctDeclaredVoltage

        /// <summary>
        /// As with the dip/surge pair, no ordering is enforced between this lower bound and the
        /// upper bound below.
        /// </summary>
        private double _phasorLowerThresholdPctDeclaredVoltage;

        #endregion    // fields - phasorLowerThresholdPctDeclaredVoltage

        #region Property... phasorLowerThresholdPctDeclaredVoltage

        [System.Runtime.Serialization.DataMember]
        public double PhasorLowerThresholdPctDeclaredVoltage
        {
            get { return _phasorLowerThresholdPctDeclaredVoltage; }
            set
            {
                if (_phasorLowerThresholdPctDeclaredVoltage != value)
                {
                    _phasorLowerThresholdPctDeclaredVoltage = value;
                    if (IsNotifying)
                    {
                        NotifyOfPropertyChange(() => PhasorLowerThresholdPctDeclaredVoltage);
                    }
                }
            }
        }

        #endregion   // property - phasorLowerThresholdPctDeclaredVoltage

        #region Fields... phasorUpperThresholdPctDeclaredVoltage

        /// <summary>
        /// 0 on a new object.
        /// </summary>
        private double _phasorUpperThresholdPctDeclaredVoltage;

        #endregion    // fields - phasorUpperThresholdPctDeclaredVoltage

        #region Property... phasorUpperThresholdPctDeclaredVoltage

        [System.Runtime.Serialization.DataMember]
        public double PhasorUpperThresholdPctDeclaredVoltage
        {
            get { return _phasorUpperThresholdPctDeclaredVoltage; }
            set
            {
                if (_phasorUpperThresholdPctDeclaredVoltage != value)
                {
                    _phasorUpperThresholdPctDeclaredVoltage = value;
                    if (IsNotifying)
                    {
                        NotifyOfPropertyChange(() => PhasorUpperThresholdPctDeclaredVoltage);
                    }
                }
            }
        }

        #endregion   // property - phasorUpperThresholdPctDeclaredVoltage

        #region Fields... phasorAngleThreshold

        /// <summary>
        /// A plain double with no unit conversion or range wrapping; it is stored exactly as
        /// assigned.
        /// </summary>
        private double _phasorAngleThreshold;

        #endregion    // fields - phasorAngleThreshold

        #region Property... phasorAngleThreshold

        [System.Runtime.Serialization.DataMember]
        public double PhasorAngleThreshold
        {
            get { return _phasorAngleThreshold; }
            set
            {
                if (_phasorAngleThreshold != value)
                {
                    _phasorAngleThreshold = value;
                    if (IsNotifying)
                    {
                        NotifyOfPropertyChange(() => PhasorAngleThreshold);
                    }
                }
            }
        }

        #endregion   // property - phasorAngleThreshold

        #region Fields... phasorProfilesEnabled

        /// <summary>
        /// False on a new object.
        /// </summary>
        private bool _phasorProfilesEnabled;

        #endregion    // fields - phasorProfilesEnabled

        #region Property... phasorProfilesEnabled

        [System.Runtime.Serialization.DataMember]
        public bool PhasorProfilesEnabled
        {
            get { return _phasorProfilesEnabled; }
            set
            {
                if (_phasorProfilesEnabled != value)
                {
                    _phasorProfilesEnabled = value;
                    if (IsNotifying)
                    {
                        NotifyOfPropertyChange(() => PhasorProfilesEnabled);
                    }
                }
            }
        }

        #endregion   // property - phasorProfilesEnabled

        #region Fields... phasorProfileDuration

        /// <summary>
        /// TimeSpan.Zero on a new object.
        /// </summary>
        private TimeSpan _phasorProfileDuration;

        #endregion    // fields - phasorProfileDuration

        #region Property... phasorProfileDuration

        [System.Runtime.Serialization.DataMember]
        public TimeSpan PhasorProfileDuration
        {
            get { return _phasorProfileDuration; }
            set
            {
                if (_phasorProfileDuration != value)
                {
                    _phasorProfileDuration = value;
                    if (IsNotifying)
                    {
                        NotifyOfPropertyChange(() => PhasorProfileDuration);
                    }
                }
            }
        }

        #endregion   // property - phasorProfileDuration

        #region Fields... impulseEnabled

        /// <summary>
        /// False on a new object.
        /// </summary>
        private bool _impulseEnabled;

        #endregion    // fields - impulseEnabled

        #region Property... impulseEnabled

        [System.Runtime.Serialization.DataMember]
        public bool ImpulseEnabled
        {
            get { return _impulseEnabled; }
            set
            {
                if (_impulseEnabled != value)
                {
                    _impulseEnabled = value;
                    if (IsNotifying)
                    {
                        NotifyOfPropertyChange(() => ImpulseEnabled);
                    }
                }
            }
        }

        #endregion   // property - impulseEnabled

        #region Fields... impulseThresholdMultiplierForDeclaredVoltage

        /// <summary>
        /// Stored as given. This class never multiplies it by DeclaredVoltage or combines it with
        /// any other value.
        /// </summary>
        private double _impulseThresholdMultiplierForDeclaredVoltage;

        #endregion    // fields - impulseThresholdMultiplierForDeclaredVoltage

        #region Property... impulseThresholdMultiplierForDeclaredVoltage

        [System.Runtime.Serialization.DataMember]
        public double ImpulseThresholdMultiplierForDeclaredVoltage
        {
            get { return _impulseThresholdMultiplierForDeclaredVoltage; }
            set
            {
                if (_impulseThresholdMultiplierForDeclaredVoltage != value)
                {
                    _impulseThresholdMultiplierForDeclaredVoltage = value;
                    if (IsNotifying)
                    {
                        NotifyOfPropertyChange(() => ImpulseThresholdMultiplierForDeclaredVoltage);
                    }
                }
            }
        }

        #endregion   // property - impulseThresholdMultiplierForDeclaredVoltage

        #region Fields... relaysEnabled

        /// <summary>
        /// False on a new object. It is separate from the Relays array, whose contents are stored
        /// whether or not this flag is set.
        /// </summary>
        private bool _relaysEnabled;

        #endregion    // fields - relaysEnabled

        #region Property... relaysEnabled

        [System.Runtime.Serialization.DataMember]
        public bool RelaysEnabled
        {
            get { return _relaysEnabled; }
            set
            {
                if (_relaysEnabled != value)
                {
                    _relaysEnabled = value;
                    if (IsNotifying)
                    {
                        NotifyOfPropertyChange(() => RelaysEnabled);
                    }
                }
            }
        }

        #endregion   // property - relaysEnabled

        #region Fields... relays

        #endregion    // fields - relays

        #region Property... relays

        /// <summary>
        /// Serialized as an array. On deserialization the serializer's array is passed to the
        /// setter, which copies its elements into the field.
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        public VectoRelayConfiguration[] Relays
        {
            // Returns the live array, so replacing an element through it bypasses the setter and
            // raises no notification.
            get { return _relays; }
            set
            {
                // Handles the deserialization case where the initializer has not run. It rebuilds
                // the two default slots before they are overwritten below.
                if (_relays == null) _relays = new VectoRelayConfiguration[2] { new VectoRelayConfiguration(), new VectoRelayConfiguration() };
                // Iterates over the field's length, 2. A value with more elements has the extras
                // ignored. A one-element value throws IndexOutOfRangeException after slot 0 has
                // already been overwritten. A null value throws before anything is copied.
                for (var _i = 0; _i < _relays.Length; _i++)
                {
                    // Each slot takes value[_i] directly, with no comparison and no null check, so
                    // whatever the caller's array holds at that index becomes the slot's content.
                    _relays[_i] = value[_i];
                }
                // Unlike every other setter in this class, no change check gates this call.
                // Assigning contents identical to the current ones still notifies while
                // IsNotifying is true.
                if (IsNotifying)
                {
                    NotifyOfPropertyChange(() => Relays);
                }
            }
        }

        #endregion   // property - relays

        #region Fields... legacyCompatible

        /// <summary>
        /// False on a new object.
        /// </summary>
        private bool _legacyCompatible;

        #endregion    // fields - legacyCompatible

        #region Property... legacyCompatible

        [System.Runtime.Serialization.DataMember]
        public bool LegacyCompatible
        {
            get { return _legacyCompatible; }
            set
            {
                if (_legacyCompatible != value)
                {
                    _legacyCompatible = value;
                    if (IsNotifying)
                    {
                        NotifyOfPropertyChange(() => LegacyCompatible);
                    }
                }
            }
        }

        #endregion   // property - legacyCompatible

        #region Fields... voltageLevel

        /// <summary>
        /// An int, 0 on a new object. It is unrelated in this class to the double-valued
        /// DeclaredVoltage.
        /// </summary>
        private int _voltageLevel;

        #endregion    // fields - voltageLevel

        #region Property... voltageLevel

        [System.Runtime.Serialization.DataMember]
        public int VoltageLevel
        {
            get { return _voltageLevel; }
            set
            {
                if (_voltageLevel != value)
                {
                    _voltageLevel = value;
                    if (IsNotifying)
                    {
                        NotifyOfPropertyChange(() => VoltageLevel);
                    }
                }
            }
        }

        #endregion   // property - voltageLevel

        #region Fields... meterPointName

        /// <summary>
        /// Null on a new object.
        /// </summary>
        private string _meterPointName;

        #endregion    // fields - meterPointName

        #region Property... meterPointName

        [System.Runtime.Serialization.DataMember]
        public string MeterPointName
        {
            get { return _meterPointName; }
            set
            {
                if (_meterPointName != value)
                {
                    _meterPointName = value;
                    if (IsNotifying)
                    {
                        NotifyOfPropertyChange(() => MeterPointName);
                    }
                }
            }
        }

        #endregion   // property - meterPointName

        #region Fields... meterPointDescription

        /// <summary>
        /// Null on a new object.
        /// </summary>
        private string _meterPointDescription;

        #endregion    // fields - meterPointDescription

        #region Property... meterPointDescription

        [System.Runtime.Serialization.DataMember]
        public string MeterPointDescription
        {
            get { return _meterPointDescription; }
            set
            {
                if (_meterPointDescription != value)
                {
                    _meterPointDescription = value;
                    if (IsNotifying)
                    {
                        NotifyOfPropertyChange(() => MeterPointDescription);
                    }
                }
            }
        }

        #endregion   // property - meterPointDescription
        #region Property... metadata

        /// <summary>
        /// Serialized as a collection of key/value pairs, so keys and values are strings on both
        /// sides.
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        public Dictionary<string, string> Metadata
        {
            // Returns the live dictionary. Adding, removing or changing entries through it never
            // triggers a notification.
            get { return _metadata; }
            set
            {
                // Replaces a null field, as left by deserialization or by an earlier null
                // assignment, with an empty dictionary before the comparison.
                if (_metadata == null) _metadata = new Dictionary<string, string>();
                // Dictionary does not overload ==, so this is a reference comparison. Assigning
                // the instance already held does nothing, while assigning a different dictionary
                // with identical entries counts as a change and notifies.
                if (_metadata != value)
                {
                    // Stores the caller's instance itself rather than a copy, so later edits
                    // through either reference are seen by both. A null value also lands here: the
                    // check above leaves the field non-null, null differs from it, and the field
                    // becomes null.
                    _metadata = value;
                    if (IsNotifying)
                    {
                        NotifyOfPropertyChange(() => Metadata);
                    }
                }
            }
        }

        #endregion   // property - metadata  
    }
}
