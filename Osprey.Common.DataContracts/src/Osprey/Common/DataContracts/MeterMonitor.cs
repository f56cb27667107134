/*
 * Holds one meter monitor's settings as a serializable data contract. It stores the ids that tie
 * the monitor to a monitor record and a metering configuration, plus trigger thresholds, capture
 * toggles, filter and activation values, a recording schedule, and Modbus values for start and
 * stop. Almost every property uses one setter pattern: compare the incoming value with the private
 * field, store it only if they differ, then call the inherited NotifyOfPropertyChange if the
 * inherited IsNotifying flag is set. The eight store-period members are plain auto-properties and
 * never notify. No setter validates a range or keeps related members consistent, so any
 * combination of values is stored and serialized as given.
 */
namespace Osprey.Common.DataContracts
{
    using Osprey.Common.DataContracts.Framework;
    using System.Runtime.Serialization;

    /// <summary>
    /// [Serializable] makes runtime formatters copy every instance field, including private ones
    /// and compiler-generated auto-property backing fields, so renaming a field changes that
    /// format. [DataContract] serializes only [DataMember] members, which here means every public
    /// property, under its property name. With no Order set, DataContractSerializer writes them
    /// alphabetically after base-class members.
    /// </summary>
    [System.Serializable]
    [DataContract]
    public class MeterMonitor : DataContractBase
    {
        /// <summary>
        /// The ids are plain ints rather than nullable, so an unset id reads as 0. Most settings
        /// below are nullable, which lets null mean "not given", distinct from a zero value.
        /// </summary>
        private int _meterMonitorId;
        private int _monitorId;
        private int _meteringConfigId;

        /// <summary>
        /// Nothing in this class checks that the lower threshold is below the upper one or that
        /// hysteresis is non-negative. A lower threshold of 10 with an upper of 5 is stored and
        /// round-trips unchanged.
        /// </summary>
        private float? _lowerThreshold;
        private float? _lowerThresholdAlarm;
        private float? _upperThreshold;
        private float? _upperThresholdAlarm;
        private float? _hysteresis;

        /// <summary>
        /// Nullable flags have three states. Moving from null to false counts as a change and
        /// notifies, even though code that calls GetValueOrDefault() reads both as false.
        /// </summary>
        private int? _holdOff;
        private bool? _waveforms;
        private bool? _hyperWaves;
        private bool? _hyperWavesOnStop;
        private bool? _phasors;
        private int? _toggleRelay;
        private bool? _oneSixCycleRmsAndPhasors;
        private bool? _tenTwelveCycleBlockRmsAndPhasors;
        private bool? _tenTwelveCycleBlockHarmonics;
        private int? _preStartDuration;
        private int? _postStartDuration;
        private int? _preStopDuration;
        private int? _postStopDuration;
        /// <summary>
        /// These are private auto-properties rather than fields and carry no [DataMember]. The data
        /// contract reaches their values only through the public DisableFreqDurationExt and
        /// DisableFreqBlanking wrappers.
        /// </summary>
        private bool? _disableFreqDurationExt { get; set; }
        private bool? _disableFreqBlanking { get; set; }

        /// <summary>
        /// Same arrangement as the two flags above: private auto-properties reached only through
        /// the public VoltagePowerPhaseThreshold and DipBlankingSeconds wrappers.
        /// </summary>
        private double? _voltagePowerPhaseThreshold { get; set; }
        private double? _dipBlankingSeconds { get; set; }
        /// <summary>
        /// These back PassbandFrequency and StopbandFrequency, whose names are cased differently
        /// from the fields. Only the property names appear in the data contract.
        /// </summary>
        private int? _passBandFrequency;
        private int? _stopBandFrequency;
        /// <summary>
        /// A decimal keeps its scale, but the setters compare by numeric value. Changing 1.0m to
        /// 1.00m compares equal, so the stored value keeps scale 1 and nothing is notified.
        /// </summary>
        private decimal? _interHarmonicsbin;
        private decimal? _activationVoltagePctDecl;
        private decimal? _activationCurrent;
        /// <summary>
        /// Strings compare by content with an ordinal, case-sensitive comparison. Assigning an
        /// equal but separate string instance is ignored, while "abc" to "ABC" counts as a change.
        /// </summary>
        private string _positionInBinWindow;

        /// <summary>
        /// Each delay and interval member is stored independently. Setting an Enable flag to false
        /// leaves its companion value in place, and setting a value does not turn its flag on.
        /// </summary>
        private bool _startRecordingWithoutDelay;
        private bool _delayedRecording;
        /// <summary>
        /// This is non-nullable, so a fresh or deserialized instance holds DateTime.MinValue until
        /// it is set.
        /// </summary>
        private System.DateTime _delayRecordingTill;
        private string _delayRecordingTillTime;

        private bool _recordingIntervalHoursEnable;
        private int? _recordingIntervalHours;

        private bool _recordingIntervalMinutesEnable;
        private int? _recordingIntervalMinutes;

        private bool _recordingIntervalRepeatEnable;
        private int? _recordingIntervalRepeat;
        /// <summary>
        /// A plain bool, unlike most toggles here. It cannot express "unset": false is both the
        /// default and an explicit off.
        /// </summary>
        private bool _xTrigger;
        private int? _mainsSignallingFrequency;
        private bool? _disableAutoRelayReset;
        private bool? _monitorDigitalOutputs;
        private int? _digitalInclusionMask;

        /// <summary>
        /// The explicit null matches the default anyway. DataContractSerializer creates objects
        /// without running constructors or field initializers, so a deserialized instance that
        /// lacks this member also ends up with null.
        /// </summary>
        private System.Collections.Generic.List<float> _limits = null;

        private bool? _isFourthChannel;
        private string _parameterToMonitor;
        /// <summary>
        /// It can be null as well as empty, so readers of Specialization or Limits must handle both
        /// before indexing.
        /// </summary>
        private System.Collections.Generic.List<double> _specialization = null;

        private int? _mode;

        /// <summary>
        /// For each of start and stop there is a command count plus parallel arrays of coil flags,
        /// registers and values. Nothing here checks that the array lengths agree with each other
        /// or with ModbusNumCmdOnStart or ModbusNumCmdOnStop. Code that reads the i-th entry has to
        /// bounds-check every array it touches.
        /// </summary>
        private int? _modbusNumCmdOnStart;
        private int? _modbusNumCmdOnStop;
        private byte[] _modbusServerAddress;
        private short? _modbusServerPort;
        /// <summary>
        /// The byte type limits the slave id to 0 through 255 by construction, so no range check is
        /// needed in its setter.
        /// </summary>
        private byte? _modbusSlaveId;
        private bool[] _modbusIsCoilOnStart;
        private bool[] _modbusIsCoilOnStop;
        private ushort[] _modbusRegisterOnStart;
        private ushort[] _modbusValueOnStart;
        private ushort[] _modbusRegisterOnStop;
        private ushort[] _modbusValueOnStop;

        // ------------------------
        // Properties for Serialization
        // ------------------------

        [DataMember]
        public int MeterMonitorId
        {
            get => _meterMonitorId;
            set
            {
                // The guard makes reassigning the current value a no-op. With MeterMonitorId at 7,
                // setting 7 again neither writes nor notifies, so a bulk copy raises notifications
                // only for members whose values actually differ.
                if (_meterMonitorId != value)
                {
                    _meterMonitorId = value;
                    // IsNotifying comes from DataContractBase. When it is false the assignment
                    // above still takes effect and only the notification is skipped.
                    if (IsNotifying)
                        NotifyOfPropertyChange(() => MeterMonitorId);
                }
            }
        }

        [DataMember]
        public int MonitorId
        {
            get => _monitorId;
            set
            {
                if (_monitorId != value)
                {
                    _monitorId = value;
                    if (IsNotifying)
                        NotifyOfPropertyChange(() => MonitorId);
                }
            }
        }

        [DataMember]
        public int MeteringConfigId
        {
            get => _meteringConfigId;
            set
            {
                if (_meteringConfigId != value)
                {
                    _meteringConfigId = value;
                    if (IsNotifying)
                        NotifyOfPropertyChange(() => MeteringConfigId);
                }
            }
        }

        [DataMember]
        public float? LowerThreshold
        {
            get => _lowerThreshold;
            set
            {
                // This uses the lifted comparison for float?. null != null is false, so clearing
                // an already-null threshold does nothing. 5f != null is true, so clearing a set
                // threshold stores null and notifies. NaN != NaN is true, so assigning NaN again
                // notifies every time.
                if (_lowerThreshold != value)
                {
                    _lowerThreshold = value;
                    if (IsNotifying)
                        NotifyOfPropertyChange(() => LowerThreshold);
                }
            }
        }

        [DataMember]
        public float? LowerThresholdAlarm
        {
            get => _lowerThresholdAlarm;
            set
            {
                if (_lowerThresholdAlarm != value)
                {
                    _lowerThresholdAlarm = value;
                    if (IsNotifying)
                        NotifyOfPropertyChange(() => LowerThresholdAlarm);
                }
            }
        }

        [DataMember]
        public float? UpperThreshold
        {
            get => _upperThreshold;
            set
            {
                if (_upperThreshold != value)
                {
                    _upperThreshold = value;
                    if (IsNotifying)
                        NotifyOfPropertyChange(() => UpperThreshold);
                }
            }
        }

        [DataMember]
        public float? UpperThresholdAlarm
        {
            get => _upperThresholdAlarm;
            set
            {
                if (_upperThresholdAlarm != value)
                {
                    _upperThresholdAlarm = value;
                    if (IsNotifying)
                        NotifyOfPropertyChange(() => UpperThresholdAlarm);
                }
            }
        }

        [DataMember]
        public float? Hysteresis
        {
            get => _hysteresis;
            set
            {
                if (_hysteresis != value)
                {
                    _hysteresis = value;
                    if (IsNotifying)
                        NotifyOfPropertyChange(() => Hysteresis);
                }
            }
        }

        /// <summary>
        /// Any int, including 0 and negatives, is stored as given. Null to 0 counts as a change
        /// because null != 0 is true.
        /// </summary>
        [DataMember]
        public int? HoldOff
        {
            get => _holdOff;
            set
            {
                if (_holdOff != value)
                {
                    _holdOff = value;
                    if (IsNotifying)
                        NotifyOfPropertyChange(() => HoldOff);
                }
            }
        }

        [DataMember]
        public bool XTrigger
        {
            get => _xTrigger;
            set
            {
                if (_xTrigger != value)
                {
                    _xTrigger = value;
                    if (IsNotifying)
                        NotifyOfPropertyChange(() => XTrigger);
                }
            }
        }

        [DataMember]
        public int? MainsSignallingFrequency
        {
            get => _mainsSignallingFrequency;
            set
            {
                if (_mainsSignallingFrequency != value)
                {
                    _mainsSignallingFrequency = value;
                    NotifyOfPropertyChange(() => MainsSignallingFrequency);
                }
            }
        }

        [DataMember]
        public int? ToggleRelay
        {
            get => _toggleRelay;
            set
            {
                if (_toggleRelay != value)
                {
                    _toggleRelay = value;
                    if (IsNotifying)
                        NotifyOfPropertyChange(() => ToggleRelay);
                }
            }
        }

        [DataMember]
        public bool? DisableAutoRelayReset
        {
            get => _disableAutoRelayReset;
            set
            {
                if (_disableAutoRelayReset != value)
                {
                    _disableAutoRelayReset = value;
                    if (IsNotifying)
                        NotifyOfPropertyChange(() => DisableAutoRelayReset);
                }
            }
        }

        [DataMember]
        public bool? MonitorDigitalOutputs
        {
            get => _monitorDigitalOutputs;
            set
            {
                if (_monitorDigitalOutputs != value)
                {
                    _monitorDigitalOutputs = value;
                    if (IsNotifying)
                        NotifyOfPropertyChange(() => MonitorDigitalOutputs);
                }
            }
        }

        /// <summary>
        /// The mask is stored and compared as a whole int, so flipping any single bit makes the
        /// values differ and triggers a write and a notification.
        /// </summary>
        [DataMember]
        public int? DigitalInclusionMask
        {
            get => _digitalInclusionMask;
            set
            {
                if (_digitalInclusionMask != value)
                {
                    _digitalInclusionMask = value;
                    if (IsNotifying)
                        NotifyOfPropertyChange(() => DigitalInclusionMask);
                }
            }
        }

        /// <summary>
        /// The count is independent of the lengths of the start arrays below. Setting it to 3 while
        /// those arrays hold 2 entries is accepted.
        /// </summary>
        [DataMember]
        public int? ModbusNumCmdOnStart
        {
            get => _modbusNumCmdOnStart;
            set
            {
                if (_modbusNumCmdOnStart != value)
                {
                    _modbusNumCmdOnStart = value;
                    if (IsNotifying)
                        NotifyOfPropertyChange(() => ModbusNumCmdOnStart);
                }
            }
        }

        [DataMember]
        public int? ModbusNumCmdOnStop
        {
            get => _modbusNumCmdOnStop;
            set
            {
                if (_modbusNumCmdOnStop != value)
                {
                    _modbusNumCmdOnStop = value;
                    if (IsNotifying)
                        NotifyOfPropertyChange(() => ModbusNumCmdOnStop);
                }
            }
        }

        /// <summary>
        /// Arrays compare by reference. Assigning a new array with identical bytes counts as a
        /// change and notifies. Writing into the current array, as in ModbusServerAddress[0] = x,
        /// bypasses the setter and raises nothing. Replace the whole array when a change must be
        /// seen.
        /// </summary>
        [DataMember]
        public byte[] ModbusServerAddress
        {
            get => _modbusServerAddress;
            set
            {
                // Reference inequality also treats null and an empty array as different, so either
                // one replacing the other notifies.
                if (_modbusServerAddress != value)
                {
                    _modbusServerAddress = value;
                    if (IsNotifying)
                        NotifyOfPropertyChange(() => ModbusServerAddress);
                }
            }
        }

        [DataMember]
        public short? ModbusServerPort
        {
            get => _modbusServerPort;
            set
            {
                if (_modbusServerPort != value)
                {
                    _modbusServerPort = value;
                    if (IsNotifying)
                        NotifyOfPropertyChange(() => ModbusServerPort);
                }
            }
        }

        [DataMember]
        public byte? ModbusSlaveId
        {
            get => _modbusSlaveId;
            set
            {
                if (_modbusSlaveId != value)
                {
                    _modbusSlaveId = value;
                    if (IsNotifying)
                        NotifyOfPropertyChange(() => ModbusSlaveId);
                }
            }
        }

        /// <summary>
        /// Same reference comparison as ModbusServerAddress. Element writes into the returned array
        /// change this object's state without any notification.
        /// </summary>
        [DataMember]
        public bool[] ModbusIsCoilOnStart
        {
            get => _modbusIsCoilOnStart;
            set
            {
                if (_modbusIsCoilOnStart != value)
                {
                    _modbusIsCoilOnStart = value;
                    if (IsNotifying)
                        NotifyOfPropertyChange(() => ModbusIsCoilOnStart);
                }
            }
        }

        [DataMember]
        public bool[] ModbusIsCoilOnStop
        {
            get => _modbusIsCoilOnStop;
            set
            {
                if (_modbusIsCoilOnStop != value)
                {
                    _modbusIsCoilOnStop = value;
                    if (IsNotifying)
                        NotifyOfPropertyChange(() => ModbusIsCoilOnStop);
                }
            }
        }

        /// <summary>
        /// The getter returns the live array rather than a copy, so callers that modify it share
        /// the change with this object.
        /// </summary>
        [DataMember]
        public ushort[] ModbusRegisterOnStart
        {
            get => _modbusRegisterOnStart;
            set
            {
                if (_modbusRegisterOnStart != value)
                {
                    _modbusRegisterOnStart = value;
                    if (IsNotifying)
                        NotifyOfPropertyChange(() => ModbusRegisterOnStart);
                }
            }
        }

        [DataMember]
        public ushort[] ModbusValueOnStart
        {
            get => _modbusValueOnStart;
            set
            {
                if (_modbusValueOnStart != value)
                {
                    _modbusValueOnStart = value;
                    if (IsNotifying)
                        NotifyOfPropertyChange(() => ModbusValueOnStart);
                }
            }
        }

        [DataMember]
        public ushort[] ModbusRegisterOnStop
        {
            get => _modbusRegisterOnStop;
            set
            {
                if (_modbusRegisterOnStop != value)
                {
                    _modbusRegisterOnStop = value;
                    if (IsNotifying)
                        NotifyOfPropertyChange(() => ModbusRegisterOnStop);
                }
            }
        }

        [DataMember]
        public ushort[] ModbusValueOnStop
        {
            get => _modbusValueOnStop;
            set
            {
                if (_modbusValueOnStop != value)
                {
                    _modbusValueOnStop = value;
                    if (IsNotifying)
                        NotifyOfPropertyChange(() => ModbusValueOnStop);
                }
            }
        }

        /// <summary>
        /// The setter accepts any int; no set of allowed modes is checked here.
        /// </summary>
        [DataMember]
        public int? Mode
        {
            get => _mode;
            set
            {
                if (_mode != value)
                {
                    _mode = value;
                    if (IsNotifying)
                        NotifyOfPropertyChange(() => Mode);
                }
            }
        }

        /// <summary>
        /// Lists compare by reference, like the arrays. Add, Remove or index writes on the current
        /// list raise no notification; only assigning a different list instance does. The getter
        /// hands out the live list, so callers share and can mutate this object's state.
        /// </summary>
        [DataMember]
        public System.Collections.Generic.List<float> Limits
        {
            get => _limits;
            set
            {
                // Assigning the same list instance after changing its contents is a no-op here,
                // because the references are equal. Assign a new list to make the change notify.
                if (_limits != value)
                {
                    _limits = value;
                    if (IsNotifying)
                        NotifyOfPropertyChange(() => Limits);
                }
            }
        }

        /// <summary>
        /// Same reference semantics as Limits: in-place edits stay silent, and only replacing the
        /// list notifies.
        /// </summary>
        [DataMember]
        public System.Collections.Generic.List<double> Specialization
        {
            get => _specialization;
            set
            {
                if (_specialization != value)
                {
                    _specialization = value;
                    if (IsNotifying)
                        NotifyOfPropertyChange(() => Specialization);
                }
            }
        }
        /// <summary>
        /// This reads and writes the private auto-property rather than a field. The comparison and
        /// notification work the same way as in the field-backed properties.
        /// </summary>
        [DataMember]
        public bool? DisableFreqDurationExt
        {
            get => _disableFreqDurationExt;
            set
            {
                if (_disableFreqDurationExt != value)
                {
                    _disableFreqDurationExt = value;
                    if (IsNotifying)
                        NotifyOfPropertyChange(() => DisableFreqDurationExt);
                }
            }
        }
        [DataMember]
        public bool? DisableFreqBlanking
        {
            get => _disableFreqBlanking;
            set
            {
                if (_disableFreqBlanking != value)
                {
                    _disableFreqBlanking = value;
                    if (IsNotifying)
                        NotifyOfPropertyChange(() => DisableFreqBlanking);
                }
            }
        }

        /// <summary>
        /// The double? wrappers use the same lifted comparison as the floats, so null to null is
        /// ignored and any change from a value to null notifies.
        /// </summary>
        [DataMember]
        public double? VoltagePowerPhaseThreshold
        {
            get => _voltagePowerPhaseThreshold;
            set
            {
                if (_voltagePowerPhaseThreshold != value)
                {
                    _voltagePowerPhaseThreshold = value;
                    if (IsNotifying)
                        NotifyOfPropertyChange(() => VoltagePowerPhaseThreshold);
                }
            }
        }

        [DataMember]
        public double? DipBlankingSeconds
        {
            get => _dipBlankingSeconds;
            set
            {
                if (_dipBlankingSeconds != value)
                {
                    _dipBlankingSeconds = value;
                    if (IsNotifying)
                        NotifyOfPropertyChange(() => DipBlankingSeconds);
                }
            }
        }
        /// <summary>
        /// null, false and true are three distinct states. null to false is a change and notifies,
        /// and false to null notifies as well.
        /// </summary>
        [DataMember]
        public bool? IsFourthChannel
        {
            get => _isFourthChannel;
            set
            {
                if (_isFourthChannel != value)
                {
                    _isFourthChannel = value;
                    if (IsNotifying)
                        NotifyOfPropertyChange(() => IsFourthChannel);
                }
            }
        }

        [DataMember]
        public string ParameterToMonitor
        {
            get => _parameterToMonitor;
            set
            {
                // The comparison is ordinal and case-sensitive, so replacing "abc" with "ABC"
                // stores the new text and notifies.
                if (_parameterToMonitor != value)
                {
                    _parameterToMonitor = value;
                    if (IsNotifying)
                        NotifyOfPropertyChange(() => ParameterToMonitor);
                }
            }
        }

        /// <summary>
        /// Each capture toggle is independent. Nothing stops HyperWaves and HyperWavesOnStop from
        /// both being true, and setting one never clears another.
        /// </summary>
        [DataMember]
        public bool? Waveforms
        {
            get => _waveforms;
            set
            {
                if (_waveforms != value)
                {
                    _waveforms = value;
                    if (IsNotifying)
                        NotifyOfPropertyChange(() => Waveforms);
                }
            }
        }

        [DataMember]
        public bool? HyperWaves
        {
            get => _hyperWaves;
            set
            {
                if (_hyperWaves != value)
                {
                    _hyperWaves = value;
                    if (IsNotifying)
                        NotifyOfPropertyChange(() => HyperWaves);
                }
            }
        }
        [DataMember]
        public bool? HyperWavesOnStop
        {
            get => _hyperWavesOnStop;
            set
            {
                if (_hyperWavesOnStop != value)
                {
                    _hyperWavesOnStop = value;
                    if (IsNotifying)
                        NotifyOfPropertyChange(() => HyperWavesOnStop);
                }
            }
        }

        [DataMember]
        public bool? Phasors
        {
            get => _phasors;
            set
            {
                if (_phasors != value)
                {
                    _phasors = value;
                    if (IsNotifying)
                        NotifyOfPropertyChange(() => Phasors);
                }
            }
        }

        [DataMember]
        public bool? OneSixCycleRmsAndPhasors
        {
            get => _oneSixCycleRmsAndPhasors;
            set
            {
                if (_oneSixCycleRmsAndPhasors != value)
                {
                    _oneSixCycleRmsAndPhasors = value;
                    if (IsNotifying)
                        NotifyOfPropertyChange(() => OneSixCycleRmsAndPhasors);
                }
            }
        }

        [DataMember]
        public bool? TenTwelveCycleBlockRmsAndPhasors
        {
            get => _tenTwelveCycleBlockRmsAndPhasors;
            set
            {
                if (_tenTwelveCycleBlockRmsAndPhasors != value)
                {
                    _tenTwelveCycleBlockRmsAndPhasors = value;
                    if (IsNotifying)
                        NotifyOfPropertyChange(() => TenTwelveCycleBlockRmsAndPhasors);
                }
            }
        }

        [DataMember]
        public bool? TenTwelveCycleBlockHarmonics
        {
            get => _tenTwelveCycleBlockHarmonics;
            set
            {
                if (_tenTwelveCycleBlockHarmonics != value)
                {
                    _tenTwelveCycleBlockHarmonics = value;
                    if (IsNotifying)
                        NotifyOfPropertyChange(() => TenTwelveCycleBlockHarmonics);
                }
            }
        }

        /// <summary>
        /// The four pre- and post-durations are separate nullable ints with no unit or range check,
        /// so a negative value is stored as given.
        /// </summary>
        [DataMember]
        public int? PreStartDuration
        {
            get => _preStartDuration;
            set
            {
                if (_preStartDuration != value)
                {
                    _preStartDuration = value;
                    if (IsNotifying)
                        NotifyOfPropertyChange(() => PreStartDuration);
                }
            }
        }

        [DataMember]
        public int? PostStartDuration
        {
            get => _postStartDuration;
            set
            {
                if (_postStartDuration != value)
                {
                    _postStartDuration = value;
                    if (IsNotifying)
                        NotifyOfPropertyChange(() => PostStartDuration);
                }
            }
        }

        [DataMember]
        public int? PreStopDuration
        {
            get => _preStopDuration;
            set
            {
                if (_preStopDuration != value)
                {
                    _preStopDuration = value;
                    if (IsNotifying)
                        NotifyOfPropertyChange(() => PreStopDuration);
                }
            }
        }

        [DataMember]
        public int? PostStopDuration
        {
            get => _postStopDuration;
            set
            {
                if (_postStopDuration != value)
                {
                    _postStopDuration = value;
                    if (IsNotifying)
                        NotifyOfPropertyChange(() => PostStopDuration);
                }
            }
        }
        /// <summary>
        /// Unlike the float thresholds, a decimal holds base-10 digits exactly, so a value such as
        /// 0.1m is stored without binary rounding.
        /// </summary>
        [DataMember]
        public decimal? ActivationVoltagePctDecl
        {
            get => _activationVoltagePctDecl;
            set
            {
                if (_activationVoltagePctDecl != value)
                {
                    _activationVoltagePctDecl = value;
                    if (IsNotifying)
                        NotifyOfPropertyChange(() => ActivationVoltagePctDecl);
                }
            }
        }

        [DataMember]
        public decimal? ActivationCurrent
        {
            get => _activationCurrent;
            set
            {
                if (_activationCurrent != value)
                {
                    _activationCurrent = value;
                    if (IsNotifying)
                        NotifyOfPropertyChange(() => ActivationCurrent);
                }
            }
        }

        /// <summary>
        /// These are auto-properties with no change check or notification. Setting them never calls
        /// NotifyOfPropertyChange, whatever IsNotifying holds, so listeners for change
        /// notifications will not see updates to any of the eight store periods.
        /// </summary>
        [DataMember]
        public int? WaveStartPreStorePeriod { get; set; }

        [DataMember]
        public int? WaveStartPostStorePeriod { get; set; }

        [DataMember]
        public int? WaveStopPreStorePeriod { get; set; }

        [DataMember]
        public int? WaveStopPostStorePeriod { get; set; }

        /// <summary>
        /// These are the phasor counterparts of the wave store periods and are just as silent. They
        /// are set and read only as plain nullable ints.
        /// </summary>
        [DataMember]
        public int? PhasorStartPreStorePeriod { get; set; }

        [DataMember]
        public int? PhasorStartPostStorePeriod { get; set; }

        [DataMember]
        public int? PhasorStopPreStorePeriod { get; set; }

        [DataMember]
        public int? PhasorStopPostStorePeriod { get; set; }

        /// <summary>
        /// Renaming this property changes the DataContractSerializer element name. Renaming the
        /// field leaves that unchanged, but it does alter the [Serializable] field-based format.
        /// </summary>
        [DataMember]
        public int? PassbandFrequency
        {
            get => _passBandFrequency;
            set
            {
                if (_passBandFrequency != value)
                {
                    _passBandFrequency = value;
                    if (IsNotifying)
                        NotifyOfPropertyChange(() => PassbandFrequency);
                }
            }
        }

        [DataMember]
        public int? StopbandFrequency
        {
            get => _stopBandFrequency;
            set
            {
                if (_stopBandFrequency != value)
                {
                    _stopBandFrequency = value;
                    if (IsNotifying)
                        NotifyOfPropertyChange(() => StopbandFrequency);
                }
            }
        }

        /// <summary>
        /// The lowercase "bin" in the name is part of the data-contract wire name, so it must stay
        /// as written for existing serialized data to keep matching.
        /// </summary>
        [DataMember]
        public decimal? InterHarmonicsbin
        {
            get => _interHarmonicsbin;
            set
            {
                if (_interHarmonicsbin != value)
                {
                    _interHarmonicsbin = value;
                    if (IsNotifying)
                        NotifyOfPropertyChange(() => InterHarmonicsbin);
                }
            }
        }

        /// <summary>
        /// Free text with no check against a list of allowed positions. Any string, including null,
        /// is stored as given.
        /// </summary>
        [DataMember]
        public string PositionInBinWindow
        {
            get => _positionInBinWindow;
            set
            {
                if (_positionInBinWindow != value)
                {
                    _positionInBinWindow = value;
                    if (IsNotifying)
                        NotifyOfPropertyChange(() => PositionInBinWindow);
                }
            }
        }

        /// <summary>
        /// This is stored independently of DelayedRecording. Both can be true, or both false,
        /// because neither setter updates the other.
        /// </summary>
        [DataMember]
        public bool StartRecordingWithoutDelay
        {
            get => _startRecordingWithoutDelay;
            set
            {
                {
                    if (_startRecordingWithoutDelay != value)
                    {
                        _startRecordingWithoutDelay = value;
                        if (IsNotifying)
                            NotifyOfPropertyChange(() => StartRecordingWithoutDelay);
                    }
                }
            }
        }

        [DataMember]
        public bool DelayedRecording
        {
            get => _delayedRecording;
            set
            {
                if (_delayedRecording != value)
                {
                    _delayedRecording = value;
                    if (IsNotifying)
                        NotifyOfPropertyChange(() => DelayedRecording);
                }
            }
        }

        /// <summary>
        /// DateTime inequality compares ticks only and ignores Kind. Replacing a Local time with a
        /// Utc time of the same tick count counts as no change, so the stored Kind stays as it was.
        /// </summary>
        [DataMember]
        public System.DateTime DelayRecordingTill
        {
            get => _delayRecordingTill;
            set
            {
                if (_delayRecordingTill != value)
                {
                    _delayRecordingTill = value;
                    if (IsNotifying)
                        NotifyOfPropertyChange(() => DelayRecordingTill);
                }
            }
        }

        /// <summary>
        /// This string is never derived from or copied into DelayRecordingTill. The setters keep
        /// the two completely separate, so their contents can disagree.
        /// </summary>
        [DataMember]
        public string DelayRecordingTillTime
        {
            get => _delayRecordingTillTime;
            set
            {
                if (_delayRecordingTillTime != value)
                {
                    _delayRecordingTillTime = value;
                    if (IsNotifying)
                        NotifyOfPropertyChange(() => DelayRecordingTillTime);
                }
            }
        }

        [DataMember]
        public bool RecordingIntervalHoursEnable
        {
            get => _recordingIntervalHoursEnable;
            set
            {
                if (_recordingIntervalHoursEnable != value)
                {
                    _recordingIntervalHoursEnable = value;
                    if (IsNotifying)
                        NotifyOfPropertyChange(() => RecordingIntervalHoursEnable);
                }
            }
        }

        /// <summary>
        /// It keeps its number when RecordingIntervalHoursEnable is false. Hours set to 4 with the
        /// flag off still serializes as 4, so a reader that ignores the flag will see 4.
        /// </summary>
        [DataMember]
        public int? RecordingIntervalHours
        {
            get => _recordingIntervalHours;
            set
            {
                if (_recordingIntervalHours != value)
                {
                    _recordingIntervalHours = value;
                    if (IsNotifying)
                        NotifyOfPropertyChange(() => RecordingIntervalHours);
                }
            }
        }

        [DataMember]
        public bool RecordingIntervalMinutesEnable
        {
            get => _recordingIntervalMinutesEnable;
            set
            {
                if (_recordingIntervalMinutesEnable != value)
                {
                    _recordingIntervalMinutesEnable = value;
                    if (IsNotifying)
                        NotifyOfPropertyChange(() => RecordingIntervalMinutesEnable);
                }
            }
        }

        /// <summary>
        /// This is compared as int?, so changing 15 to null notifies, and so does null to 0.
        /// </summary>
        [DataMember]
        public int? RecordingIntervalMinutes
        {
            get => _recordingIntervalMinutes;
            set
            {
                if (_recordingIntervalMinutes != value)
                {
                    _recordingIntervalMinutes = value;
                    if (IsNotifying)
                        NotifyOfPropertyChange(() => RecordingIntervalMinutes);
                }
            }
        }

        [DataMember]
        public bool RecordingIntervalRepeatEnable
        {
            get => _recordingIntervalRepeatEnable;
            set
            {
                if (_recordingIntervalRepeatEnable != value)
                {
                    _recordingIntervalRepeatEnable = value;
                    if (IsNotifying)
                        NotifyOfPropertyChange(() => RecordingIntervalRepeatEnable);
                }
            }
        }

        /// <summary>
        /// Like the other interval values, 0, negatives and null are all accepted and stored
        /// unchanged, with no check against RecordingIntervalRepeatEnable.
        /// </summary>
        [DataMember]
        public int? RecordingIntervalRepeat
        {
            get => _recordingIntervalRepeat;
            set
            {
                if (_recordingIntervalRepeat != value)
                {
                    _recordingIntervalRepeat = value;
                    if (IsNotifying)
                        NotifyOfPropertyChange(() => RecordingIntervalRepeat);
                }
            }
        }
    }
}
