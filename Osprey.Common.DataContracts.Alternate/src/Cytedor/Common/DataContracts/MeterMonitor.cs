/*
 * Holds one meter monitor's settings as a serializable record. It carries the ids tying it to a
 * monitor and a metering configuration, threshold and alarm levels, capture options, pre and post
 * durations, band frequencies, inter-harmonic bin settings, a delayed-recording time and recording
 * intervals. Each property wraps one private field; its setter compares the incoming value with
 * the stored one, writes it only on a difference, and in all but one setter reports the change
 * through the base class only while IsNotifying is true. No setter validates, clamps or
 * cross-checks a value against another, so every consistency rule between settings must be kept by
 * callers.
 */
namespace Osprey.Common.DataContracts
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations;
    using System.Runtime.Serialization;
    using Osprey.Common.DataContracts.Framework;
    using Osprey.Light.Strings;

    /// <summary>
    /// Monitor
    /// </summary>
    [Serializable]
    [DataContract]
    public class MeterMonitor : DataContractBase
    {
        #region private fields

        /// <summary>
        /// With [Serializable], binary formatting stores these fields by name, so renaming a field
        /// breaks that format even when the property name stays the same.
        /// </summary>
        int _meterMonitorId;
        /// <summary>
        /// Plain int fields start at 0, so a new instance reports MonitorId 0 until assigned.
        /// Setting 0 on a fresh instance then matches the stored value and raises nothing.
        /// </summary>
        int _monitorId;
        /// <summary>
        /// Also starts at 0; nothing in this class checks that the id refers to an existing
        /// configuration.
        /// </summary>
        int _meteringConfigId;
        /// <summary>
        /// Nullable values have three states. null counts as different from any value in the
        /// setters' checks, so moving between null and 0 or false raises a notification.
        /// </summary>
        float? _lowerThreshold;
        /// <summary>
        /// Stored independently of _lowerThreshold; no setter requires the alarm level to sit on
        /// either side of the threshold.
        /// </summary>
        float? _lowerThresholdAlarm;
        float? _upperThreshold;
        float? _upperThresholdAlarm;
        /// <summary>
        /// Any float, including a negative one, is kept as given; the class never relates it to the
        /// thresholds.
        /// </summary>
        float? _hysteresis;
        int? _holdOff;
        bool? _waveforms;
        int? _toggleRelay;
        bool? _oneSixCycleRmsAndPhasors;
        bool? _tenTwelveCycleBlockRmsAndPhasors;
        bool? _tenTwelveCycleBlockHarmonics;
        int? _preStartDuration;
        int? _postStartDuration;
        int? _preStopDuration;
        int? _postStopDuration;
        int? _passBandFrequency;
        int? _stopBandFrequency;
        /// <summary>
        /// decimal has no implicit conversion to or from float, so code mixing this value with the
        /// float thresholds needs an explicit cast.
        /// </summary>
        decimal? _interHarmonicsbin;
        /// <summary>
        /// Free text with a null default; the setter accepts any string, so allowed positions are
        /// not enforced here.
        /// </summary>
        string _positionInBinWindow;
        /// <summary>
        /// Independent of _delayedRecording: both flags can be true, or both false, at the same
        /// time, since no setter clears the other.
        /// </summary>
        bool _startRecordingWithoutDelay;
        bool _delayedRecording;
        /// <summary>
        /// An unset DelayRecordingTill is DateTime.MinValue, not null. Code that reads it cannot
        /// tell "never set" from that value.
        /// </summary>
        DateTime _delayRecordingTill;
        /// <summary>
        /// Starts null, separate from the DateTime field's MinValue default, so the two can
        /// disagree on a fresh instance.
        /// </summary>
        string _delayRecordingTillTime;
        bool _recordingIntervalHoursEnable;
        int? _recordingIntervalHours;
        bool _recordingIntervalMinutesEnable;
        int? _recordingIntervalMinutes;
        bool _recordingIntervalRepeatEnable;
        int? _recordingIntervalRepeat;
        /// <summary>
        /// A plain bool, so unlike the nullable capture options it cannot be left unset; a new
        /// instance reads false.
        /// </summary>
        bool _xTrigger;
        int? _mainsSignallingFrequency;
        bool? _disableAutoRelayReset;
        bool? _monitorDigitalOutputs;
        /// <summary>
        /// The Limits setter compares references only, so changing the list's contents raises no
        /// notification.
        /// </summary>
        List<float> _limits;
        /// <summary>
        /// null, false and true are three distinct stored states; a fresh instance reads null.
        /// </summary>
        bool? _isFourthChannel;
        /// <summary>
        /// Free text, null until assigned; no list of allowed parameters is checked here.
        /// </summary>
        string _parameterToMonitor;

        #endregion private fields

        #region properties

        /// <summary>
        /// The setter only updates the field and notifies when the value actually differs, so
        /// assigning the current value again is silent. When IsNotifying is false, the field still
        /// changes but no event is raised. The data contract uses the property names as member
        /// names, so renaming a property breaks exchange with processes built against the old name.
        /// </summary>
        [Display(Name = "MeterMonitors_MeterMonitorId", ResourceType = typeof(DataContractStrings))]
        [DataMember]
        public int MeterMonitorId
        {
            // Returns the stored field as is; nothing is computed or loaded lazily.
            get { return _meterMonitorId; }
            set
            {
                // A plain int comparison. When a data-contract serializer reads an instance it
                // assigns members through these setters, so an incoming 0 matches the default and
                // stays silent, while an incoming 7 stores and may notify.
                if (_meterMonitorId != value)
                {
                    // The field is written before the notification, so a handler that reads
                    // MeterMonitorId during the event sees the new value.
                    _meterMonitorId = value;
                    // A change made while IsNotifying is false is not queued: this setter never
                    // reports it later, even after notifications are turned back on.
                    if (IsNotifying) NotifyOfPropertyChange(() => MeterMonitorId);
                }
            }
        }

        /// <summary>
        /// The Display Name is a resource key, not display text; the shown text is looked up as a
        /// property of that name on DataContractStrings, so the key and the resource must be
        /// renamed together.
        /// </summary>
        [Display(Name = "MeterMonitors_MonitorId", ResourceType = typeof(DataContractStrings))]
        [DataMember]
        public int MonitorId
        {
            get { return _monitorId; }
            set
            {
                if (_monitorId != value)
                {
                    // Binary formatting restores _monitorId directly and skips this setter, so a
                    // binary load raises no notifications, unlike a data-contract load that goes
                    // through the setters.
                    _monitorId = value;
                    if (IsNotifying) NotifyOfPropertyChange(() => MonitorId);
                }
            }
        }

        [Display(Name = "MeterMonitors_MeteringConfigId", ResourceType = typeof(DataContractStrings))]
        [DataMember]
        public int MeteringConfigId
        {
            get { return _meteringConfigId; }
            set
            {
                // Same pattern as MonitorId: an unchanged id assigned again causes no write and no
                // event.
                if (_meteringConfigId != value)
                {
                    _meteringConfigId = value;
                    if (IsNotifying) NotifyOfPropertyChange(() => MeteringConfigId);
                }
            }
        }

        [Display(Name = "MeterMonitors_Phase1LowerThreshold", ResourceType = typeof(DataContractStrings))]
        [DataMember]
        public float? LowerThreshold
        {
            get { return _lowerThreshold; }
            set
            {
                // float comparisons treat NaN as unequal to itself. Assigning NaN therefore stores
                // it and notifies every time, even if NaN is already held.
                if (_lowerThreshold != value)
                {
                    // Comparison of float? is lifted: null against 0f counts as different, so
                    // clearing a threshold from 0 to null notifies, while null against null stays
                    // silent.
                    _lowerThreshold = value;
                    if (IsNotifying) NotifyOfPropertyChange(() => LowerThreshold);
                }
            }
        }

        [Display(Name = "MeterMonitors_LowerThresholdAlarm", ResourceType = typeof(DataContractStrings))]
        [DataMember]
        public float? LowerThresholdAlarm
        {
            get { return _lowerThresholdAlarm; }
            set
            {
                // float equality treats 0f and -0f as equal, so assigning -0f over a stored 0f
                // raises nothing and keeps the old sign.
                if (_lowerThresholdAlarm != value)
                {
                    _lowerThresholdAlarm = value;
                    if (IsNotifying) NotifyOfPropertyChange(() => LowerThresholdAlarm);
                }
            }
        }

        [Display(Name = "MeterMonitors_Phase1UpperThreshold", ResourceType = typeof(DataContractStrings))]
        [DataMember]
        public float? UpperThreshold
        {
            get { return _upperThreshold; }
            set
            {
                // Example of the lifted check: stored 5f, new 5f gives no event; stored 5f, new
                // null stores null and notifies.
                if (_upperThreshold != value)
                {
                    _upperThreshold = value;
                    if (IsNotifying) NotifyOfPropertyChange(() => UpperThreshold);
                }
            }
        }

        [Display(Name = "MeterMonitors_Phase1UpperThreshold", ResourceType = typeof(DataContractStrings))]
        [DataMember]
        public float? UpperThresholdAlarm
        {
            get { return _upperThresholdAlarm; }
            set
            {
                // Stored separately from UpperThreshold; nothing keeps the alarm level on either
                // side of it.
                if (_upperThresholdAlarm != value)
                {
                    _upperThresholdAlarm = value;
                    if (IsNotifying) NotifyOfPropertyChange(() => UpperThresholdAlarm);
                }
            }
        }

        [Display(Name = "MeterMonitors_Hysteresis", ResourceType = typeof(DataContractStrings))]
        [DataMember]
        public float? Hysteresis
        {
            get { return _hysteresis; }
            set
            {
                // Hysteresis is not checked against the gap between thresholds or for sign, so any
                // float passes.
                if (_hysteresis != value)
                {
                    _hysteresis = value;
                    if (IsNotifying) NotifyOfPropertyChange(() => Hysteresis);
                }
            }
        }

        [Display(Name = "MeterMonitors_HoldOff", ResourceType = typeof(DataContractStrings))]
        [DataMember]
        public int? HoldOff
        {
            get { return _holdOff; }
            set
            {
                // Any int, negative included, passes this check and is stored; null means no
                // hold-off value was given.
                if (_holdOff != value)
                {
                    _holdOff = value;
                    if (IsNotifying) NotifyOfPropertyChange(() => HoldOff);
                }
            }
        }

        [Display(Name = "MeterMonitors_XTrigger", ResourceType = typeof(DataContractStrings))]
        [DataMember]
        public bool XTrigger
        {
            get { return _xTrigger; }
            set
            {
                // A two-state bool, so every real change is a flip between false and true and
                // always notifies when IsNotifying allows.
                if (_xTrigger != value)
                {
                    _xTrigger = value;
                    if (IsNotifying) NotifyOfPropertyChange(() => XTrigger);
                }
            }
        }

        /// <summary>
        /// This setter raises its notification whether or not IsNotifying is set. It has no Display
        /// attribute, so no resource name is attached to it.
        /// </summary>
        [DataMember]
        public int? MainsSignallingFrequency
        {
            get { return _mainsSignallingFrequency; }
            set
            {
                // int? comparison: null to 0 counts as a change, so the unconditional notification
                // below fires then as well.
                if (_mainsSignallingFrequency != value)
                {
                    _mainsSignallingFrequency = value;
                    // Unlike the other setters, this call is not gated by IsNotifying. A
                    // property-changed event can be raised while notifications are turned off
                    // elsewhere in this class.
                    NotifyOfPropertyChange(() => MainsSignallingFrequency);
                }
            }
        }

        [Display(Name = "MeterMonitors_ToggleRelay", ResourceType = typeof(DataContractStrings))]
        [DataMember]
        public int? ToggleRelay
        {
            get { return _toggleRelay; }
            set
            {
                // Stored as given with no range check, so the setter does not confine it to any
                // set of relay numbers.
                if (_toggleRelay != value)
                {
                    _toggleRelay = value;
                    if (IsNotifying) NotifyOfPropertyChange(() => ToggleRelay);
                }
            }
        }

        [Display(Name = "MeterMonitors_DisableAutoRelayReset", ResourceType = typeof(DataContractStrings))]
        [DataMember]
        public bool? DisableAutoRelayReset
        {
            get { return _disableAutoRelayReset; }
            set
            {
                // Three-state check: null to false notifies, false to false stays silent, false to
                // null notifies.
                if (_disableAutoRelayReset != value)
                {
                    _disableAutoRelayReset = value;
                    if (IsNotifying) NotifyOfPropertyChange(() => DisableAutoRelayReset);
                }
            }
        }

        [Display(Name = "MeterMonitors_MonitorDigitalOutputs", ResourceType = typeof(DataContractStrings))]
        [DataMember]
        public bool? MonitorDigitalOutputs
        {
            get { return _monitorDigitalOutputs; }
            set
            {
                // Same three-state rule as the other bool? options; null stays distinct from false
                // here.
                if (_monitorDigitalOutputs != value)
                {
                    _monitorDigitalOutputs = value;
                    if (IsNotifying) NotifyOfPropertyChange(() => MonitorDigitalOutputs);
                }
            }
        }

        /// <summary>
        /// A List is a reference type, so this property shares the caller's list rather than
        /// copying it.
        /// </summary>
        [Display(Name = "MeterMonitors_Limits", ResourceType = typeof(DataContractStrings))]
        [DataMember]
        public List<float> Limits
        {
            get { return _limits; }
            set
            {
                // Reference inequality: assigning a different list with the same items still
                // notifies, and assigning the same instance after editing it does not.
                if (_limits != value)
                {
                    // null is accepted and stored, so readers must handle a missing list as well
                    // as an empty one; a fresh instance starts with null.
                    _limits = value;
                    if (IsNotifying) NotifyOfPropertyChange(() => Limits);
                }
            }
        }

        [Display(Name = "MeterMonitors_IsFourthChannel", ResourceType = typeof(DataContractStrings))]
        [DataMember]
        public bool? IsFourthChannel
        {
            get { return _isFourthChannel; }
            set
            {
                // null against false counts as a change, so explicitly clearing the flag to false
                // on a fresh instance notifies.
                if (_isFourthChannel != value)
                {
                    _isFourthChannel = value;
                    if (IsNotifying) NotifyOfPropertyChange(() => IsFourthChannel);
                }
            }
        }

        [Display(Name = "MeterMonitors_ParameterToMonitor", ResourceType = typeof(DataContractStrings))]
        [DataMember]
        public string ParameterToMonitor
        {
            get { return _parameterToMonitor; }
            set
            {
                // String != compares text, not identity, so assigning a new string with identical
                // characters raises no notification. null and the empty string count as different.
                if (_parameterToMonitor != value)
                {
                    // Comparison is ordinal and case-sensitive, so changing only letter case
                    // counts as a change and notifies.
                    _parameterToMonitor = value;
                    if (IsNotifying) NotifyOfPropertyChange(() => ParameterToMonitor);
                }
            }
        }

        /// <summary>
        /// null here is distinct from false, so an unset capture option can be told apart from one
        /// that was switched off.
        /// </summary>
        [Display(Name = "MeterMonitors_Waveforms", ResourceType = typeof(DataContractStrings))]
        [DataMember]
        public bool? Waveforms
        {
            get { return _waveforms; }
            set
            {
                // Each capture option is stored on its own; setting one never clears or sets
                // another.
                if (_waveforms != value)
                {
                    _waveforms = value;
                    if (IsNotifying) NotifyOfPropertyChange(() => Waveforms);
                }
            }
        }

        [Display(Name = "MeterMonitors_OneSixCycleRMSAndPhasors", ResourceType = typeof(DataContractStrings))]
        [DataMember]
        public bool? OneSixCycleRmsAndPhasors
        {
            get { return _oneSixCycleRmsAndPhasors; }
            set
            {
                // Independent of the two ten-twelve block options; all three may be true at once.
                if (_oneSixCycleRmsAndPhasors != value)
                {
                    _oneSixCycleRmsAndPhasors = value;
                    if (IsNotifying) NotifyOfPropertyChange(() => OneSixCycleRmsAndPhasors);
                }
            }
        }

        [Display(Name = "MeterMonitors_TenTwelveCycleBlockRMSAndPhasors", ResourceType = typeof(DataContractStrings))]
        [DataMember]
        public bool? TenTwelveCycleBlockRmsAndPhasors
        {
            get { return _tenTwelveCycleBlockRmsAndPhasors; }
            set
            {
                // No rule ties this option to OneSixCycleRmsAndPhasors; any combination of values
                // is stored.
                if (_tenTwelveCycleBlockRmsAndPhasors != value)
                {
                    _tenTwelveCycleBlockRmsAndPhasors = value;
                    if (IsNotifying) NotifyOfPropertyChange(() => TenTwelveCycleBlockRmsAndPhasors);
                }
            }
        }

        [Display(Name = "MeterMonitors_TenTwelveCycleBlockHarmonics", ResourceType = typeof(DataContractStrings))]
        [DataMember]
        public bool? TenTwelveCycleBlockHarmonics
        {
            get { return _tenTwelveCycleBlockHarmonics; }
            set
            {
                // Like the other capture options, null, false and true are each kept as distinct
                // stored states.
                if (_tenTwelveCycleBlockHarmonics != value)
                {
                    _tenTwelveCycleBlockHarmonics = value;
                    if (IsNotifying) NotifyOfPropertyChange(() => TenTwelveCycleBlockHarmonics);
                }
            }
        }

        [Display(Name = "MeterMonitors_PreStartDuration", ResourceType = typeof(DataContractStrings))]
        [DataMember]
        public int? PreStartDuration
        {
            get { return _preStartDuration; }
            set
            {
                // The four durations are independent int? values; no unit is defined in this
                // class, and the setters neither clamp nor check sign.
                if (_preStartDuration != value)
                {
                    _preStartDuration = value;
                    if (IsNotifying) NotifyOfPropertyChange(() => PreStartDuration);
                }
            }
        }

        [Display(Name = "MeterMonitors_PostStartDuration", ResourceType = typeof(DataContractStrings))]
        [DataMember]
        public int? PostStartDuration
        {
            get { return _postStartDuration; }
            set
            {
                if (_postStartDuration != value)
                {
                    // Not compared with PreStartDuration; any pairing of the two values is stored.
                    _postStartDuration = value;
                    if (IsNotifying) NotifyOfPropertyChange(() => PostStartDuration);
                }
            }
        }

        [Display(Name = "MeterMonitors_PreStoptDuration", ResourceType = typeof(DataContractStrings))]
        [DataMember]
        public int? PreStopDuration
        {
            get { return _preStopDuration; }
            set
            {
                if (_preStopDuration != value)
                {
                    // Null to 0 counts as a change, so setting an explicit zero duration on a
                    // fresh instance notifies.
                    _preStopDuration = value;
                    if (IsNotifying) NotifyOfPropertyChange(() => PreStopDuration);
                }
            }
        }

        [Display(Name = "MeterMonitors_PostStopDuration", ResourceType = typeof(DataContractStrings))]
        [DataMember]
        public int? PostStopDuration
        {
            get { return _postStopDuration; }
            set
            {
                if (_postStopDuration != value)
                {
                    _postStopDuration = value;
                    if (IsNotifying) NotifyOfPropertyChange(() => PostStopDuration);
                }
            }
        }

        [Display(Name = "MeterMonitors_PassbandFrequency", ResourceType = typeof(DataContractStrings))]
        [DataMember]
        public int? PassbandFrequency
        {
            get { return _passBandFrequency; }
            set
            {
                // Field and property spell the band differently: the data contract uses
                // PassbandFrequency while binary formatting stores _passBandFrequency, so each
                // format must be kept stable separately.
                if (_passBandFrequency != value)
                {
                    _passBandFrequency = value;
                    if (IsNotifying) NotifyOfPropertyChange(() => PassbandFrequency);
                }
            }
        }

        [Display(Name = "MeterMonitors_StopbandFrequency", ResourceType = typeof(DataContractStrings))]
        [DataMember]
        public int? StopbandFrequency
        {
            get { return _stopBandFrequency; }
            set
            {
                // No check relates the stop band to the pass band; equal or reversed values are
                // stored as given.
                if (_stopBandFrequency != value)
                {
                    _stopBandFrequency = value;
                    if (IsNotifying) NotifyOfPropertyChange(() => StopbandFrequency);
                }
            }
        }

        [Display(Name = "MeterMonitors_InterHarmonicsbin", ResourceType = typeof(DataContractStrings))]
        [DataMember]
        public decimal? InterHarmonicsbin
        {
            // decimal holds the bin value exactly, so values such as 0.1 do not pick up binary
            // rounding before they are compared or sent.
            get { return _interHarmonicsbin; }
            set
            {
                // decimal equality ignores scale, so assigning 1.00m over a stored 1.0m raises
                // nothing and keeps the old scale of 1.0m.
                if (_interHarmonicsbin != value)
                {
                    _interHarmonicsbin = value;
                    if (IsNotifying) NotifyOfPropertyChange(() => InterHarmonicsbin);
                }
            }
        }

        [Display(Name = "MeterMonitors_PositionInBinWindow", ResourceType = typeof(DataContractStrings))]
        [DataMember]
        public string PositionInBinWindow
        {
            get { return _positionInBinWindow; }
            set
            {
                // Ordinal string comparison: a value that differs only in case or trailing spaces
                // counts as a change and notifies.
                if (_positionInBinWindow != value)
                {
                    _positionInBinWindow = value;
                    if (IsNotifying) NotifyOfPropertyChange(() => PositionInBinWindow);
                }
            }
        }

        [Display(Name = "MeterMonitors_StartRecordingWithoutDelay", ResourceType = typeof(DataContractStrings))]
        [DataMember]
        public bool StartRecordingWithoutDelay
        {
            get { return _startRecordingWithoutDelay; }
            set
            {
                // Setting this to true leaves DelayedRecording as it was; the two flags are never
                // reconciled here.
                if (_startRecordingWithoutDelay != value)
                {
                    _startRecordingWithoutDelay = value;
                    if (IsNotifying) NotifyOfPropertyChange(() => StartRecordingWithoutDelay);
                }
            }
        }

        [Display(Name = "MeterMonitors_DelayedRecording", ResourceType = typeof(DataContractStrings))]
        [DataMember]
        public bool DelayedRecording
        {
            get { return _delayedRecording; }
            set
            {
                // Independent of DelayRecordingTill: the flag can be true while the time is still
                // the default.
                if (_delayedRecording != value)
                {
                    _delayedRecording = value;
                    if (IsNotifying) NotifyOfPropertyChange(() => DelayedRecording);
                }
            }
        }

        [Display(Name = "MeterMonitors_DelayRecordingTill", ResourceType = typeof(DataContractStrings))]
        [DataMember]
        public DateTime DelayRecordingTill
        {
            get { return _delayRecordingTill; }
            set
            {
                // DateTime equality compares ticks only and ignores Kind. Replacing a local time
                // with a UTC time of the same tick count raises no notification and leaves the old
                // Kind stored.
                if (_delayRecordingTill != value)
                {
                    // Stored with whatever Kind the caller supplied; no conversion to UTC or local
                    // time is done here.
                    _delayRecordingTill = value;
                    if (IsNotifying) NotifyOfPropertyChange(() => DelayRecordingTill);
                }
            }
        }

        /// <summary>
        /// This string is kept separately from DelayRecordingTill. Setting one never updates the
        /// other, so callers must keep the two consistent themselves.
        /// </summary>
        [Display(Name = "MeterMonitors_DelayRecordingTill", ResourceType = typeof(DataContractStrings))]
        [DataMember]
        public string DelayRecordingTillTime
        {
            get { return _delayRecordingTillTime; }
            set
            {
                // Ordinal string comparison; the text is not parsed or checked against
                // DelayRecordingTill.
                if (_delayRecordingTillTime != value)
                {
                    _delayRecordingTillTime = value;
                    if (IsNotifying) NotifyOfPropertyChange(() => DelayRecordingTillTime);
                }
            }
        }

        /// <summary>
        /// Each interval value has its own enable flag. The flag and its nullable count are stored
        /// independently, so a count may be present while its flag is false, or absent while it is
        /// true.
        /// </summary>
        [Display(Name = "MeterMonitors_RecordingIntervalHoursEnable", ResourceType = typeof(DataContractStrings))]
        [DataMember]
        public bool RecordingIntervalHoursEnable
        {
            get { return _recordingIntervalHoursEnable; }
            set
            {
                // Turning the flag off leaves RecordingIntervalHours unchanged, so a later
                // re-enable restores the earlier count.
                if (_recordingIntervalHoursEnable != value)
                {
                    _recordingIntervalHoursEnable = value;
                    if (IsNotifying) NotifyOfPropertyChange(() => RecordingIntervalHoursEnable);
                }
            }
        }

        [Display(Name = "MeterMonitors_RecordingIntervalHours", ResourceType = typeof(DataContractStrings))]
        [DataMember]
        public int? RecordingIntervalHours
        {
            get { return _recordingIntervalHours; }
            set
            {
                // No range check: values such as 25 or -1 are stored as given.
                if (_recordingIntervalHours != value)
                {
                    _recordingIntervalHours = value;
                    if (IsNotifying) NotifyOfPropertyChange(() => RecordingIntervalHours);
                }
            }
        }

        [Display(Name = "MeterMonitors_RecordingIntervalMinutesEnable", ResourceType = typeof(DataContractStrings))]
        [DataMember]
        public bool RecordingIntervalMinutesEnable
        {
            get { return _recordingIntervalMinutesEnable; }
            set
            {
                // Independent of the hours flag; both intervals may be enabled at once.
                if (_recordingIntervalMinutesEnable != value)
                {
                    _recordingIntervalMinutesEnable = value;
                    if (IsNotifying) NotifyOfPropertyChange(() => RecordingIntervalMinutesEnable);
                }
            }
        }

        [Display(Name = "MeterMonitors_RecordingIntervalMinutes", ResourceType = typeof(DataContractStrings))]
        [DataMember]
        public int? RecordingIntervalMinutes
        {
            get { return _recordingIntervalMinutes; }
            set
            {
                // No range check, so a count of 90 is stored rather than carried over into hours.
                if (_recordingIntervalMinutes != value)
                {
                    _recordingIntervalMinutes = value;
                    if (IsNotifying) NotifyOfPropertyChange(() => RecordingIntervalMinutes);
                }
            }
        }

        [Display(Name = "MeterMonitors_RecordingIntervalRepeatEnable", ResourceType = typeof(DataContractStrings))]
        [DataMember]
        public bool RecordingIntervalRepeatEnable
        {
            get { return _recordingIntervalRepeatEnable; }
            set
            {
                // The repeat flag is not tied to either interval flag; it can be true while both
                // are false.
                if (_recordingIntervalRepeatEnable != value)
                {
                    _recordingIntervalRepeatEnable = value;
                    if (IsNotifying) NotifyOfPropertyChange(() => RecordingIntervalRepeatEnable);
                }
            }
        }

        [Display(Name = "MeterMonitors_RecordingIntervalRepeat", ResourceType = typeof(DataContractStrings))]
        [DataMember]
        public int? RecordingIntervalRepeat
        {
            get { return _recordingIntervalRepeat; }
            set
            {
                // null and 0 are distinct here, so setting 0 on a fresh instance notifies.
                if (_recordingIntervalRepeat != value)
                {
                    _recordingIntervalRepeat = value;
                    if (IsNotifying) NotifyOfPropertyChange(() => RecordingIntervalRepeat);
                }
            }
        }

        #endregion properties
    }
}
