/*
 * Holds one meter monitor's settings as a serializable data contract for change-notifying
 * bindings: IDs, threshold and alarm levels, hysteresis and hold-off, relay options, capture
 * flags, pre/post durations, filter frequencies and a recording schedule. Each property's getter
 * returns its backing field. Each setter stores a new value only when it differs from the current
 * one, then raises NotifyOfPropertyChange from DataContractBase while IsNotifying is true.
 * MainsSignallingFrequency is the one exception and raises the event unconditionally. Labels come
 * from DataContractStrings resource keys through Display attributes. No setter validates a value
 * or keeps related fields in step, so callers own ranges and consistency.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using Osprey.Light.Strings;
using Osprey.Common.DataContracts.Framework;
namespace Osprey.Common.DataContracts
{
	/// <summary>
	/// Only members marked DataMember form the contract. DataContractSerializer fills DataMember
	/// properties through their setters, so the compare-then-notify logic also runs during
	/// deserialization, under whatever IsNotifying reports at that moment.
	/// </summary>
	[Serializable]
	[DataContract]
	public class MeterMonitor : DataContractBase
	{
		/// <summary>
		/// Nullable fields let a setting be unset (null) apart from zero or false. Non-nullable
		/// bools start false and the DateTime starts at DateTime.MinValue until assigned.
		/// </summary>
		private int _meterMonitorId;
		private int _monitorId;
		private int _meteringConfigId;
		private float? _lowerThreshold;
		private float? _lowerThresholdAlarm;
		private float? _upperThreshold;
		private float? _upperThresholdAlarm;
		private float? _hysteresis;
		private int? _holdOff;
		private bool? _waveforms;
		private int? _toggleRelay;
		private bool? _oneSixCycleRmsAndPhasors;
		private bool? _tenTwelveCycleBlockRmsAndPhasors;
		private bool? _tenTwelveCycleBlockHarmonics;
		private int? _preStartDuration;
		private int? _postStartDuration;
		private int? _preStopDuration;
		private int? _postStopDuration;
		private int? _passBandFrequency;
		private int? _stopBandFrequency;
		private decimal? _interHarmonicsbin;
		private string _positionInBinWindow;
		private bool _startRecordingWithoutDelay;
		private bool _delayedRecording;
		private DateTime _delayRecordingTill;
		private string _delayRecordingTillTime;
		private bool _recordingIntervalHoursEnable;
		private int? _recordingIntervalHours;
		private bool _recordingIntervalMinutesEnable;
		private int? _recordingIntervalMinutes;
		private bool _recordingIntervalRepeatEnable;
		private int? _recordingIntervalRepeat;
		private bool _xTrigger;
		private int? _mainsSignallingFrequency;
		private bool? _disableAutoRelayReset;
		private bool? _monitorDigitalOutputs;
		/// <summary>
		/// Starts null. No list is created here, so readers of Limits must handle null.
		/// </summary>
		private List<float> _limits;
		private bool? _isFourthChannel;
		private string _parameterToMonitor;

		[DataMember]
		[Display(Name = "MeterMonitors_MeterMonitorId", ResourceType = typeof(DataContractStrings))]
		public int MeterMonitorId
		{
			get
			{
				return _meterMonitorId;
			}
			set
			{
				// Assigning the value the property already holds stores nothing and raises no
				// event, so redundant writes from bindings stay quiet.
				if (_meterMonitorId != value)
				{
					_meterMonitorId = value;
					// The field is written before the event is raised, so any handler that reads
					// the property back sees the new value.
					if (IsNotifying)
					{
						// The property is passed as an expression rather than a string literal, so
						// renaming the property through refactoring keeps this reference in step.
						NotifyOfPropertyChange(() => MeterMonitorId);
					}
				}
			}
		}

		[DataMember]
		[Display(Name = "MeterMonitors_MonitorId", ResourceType = typeof(DataContractStrings))]
		public int MonitorId
		{
			get
			{
				return _monitorId;
			}
			set
			{
				if (_monitorId != value)
				{
					_monitorId = value;
					if (IsNotifying)
					{
						NotifyOfPropertyChange(() => MonitorId);
					}
				}
			}
		}

		[DataMember]
		[Display(Name = "MeterMonitors_MeteringConfigId", ResourceType = typeof(DataContractStrings))]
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
					if (IsNotifying)
					{
						NotifyOfPropertyChange(() => MeteringConfigId);
					}
				}
			}
		}

		[DataMember]
		[Display(Name = "MeterMonitors_Phase1LowerThreshold", ResourceType = typeof(DataContractStrings))]
		public float? LowerThreshold
		{
			get
			{
				return _lowerThreshold;
			}
			set
			{
				// Both checks are needed because null and 0 both map to 0 under GetValueOrDefault.
				// For example, going from null to 0f gives 0 == 0, but HasValue differs (false vs
				// true), so the change is stored and announced. Going from 2.5f to 2.5f fails both
				// checks and is skipped.
				if (_lowerThreshold.GetValueOrDefault() != value.GetValueOrDefault() ||  _lowerThreshold.HasValue != value.HasValue)
				{
					_lowerThreshold = value;
					if (IsNotifying)
					{
						NotifyOfPropertyChange(() => LowerThreshold);
					}
				}
			}
		}

		[DataMember]
		[Display(Name = "MeterMonitors_LowerThresholdAlarm", ResourceType = typeof(DataContractStrings))]
		public float? LowerThresholdAlarm
		{
			get
			{
				return _lowerThresholdAlarm;
			}
			set
			{
				// Same null-aware comparison as LowerThreshold. Clearing an alarm level (value to
				// null) counts as a change even when the old value was 0.
				if (_lowerThresholdAlarm.GetValueOrDefault() != value.GetValueOrDefault() ||  _lowerThresholdAlarm.HasValue != value.HasValue)
				{
					_lowerThresholdAlarm = value;
					if (IsNotifying)
					{
						NotifyOfPropertyChange(() => LowerThresholdAlarm);
					}
				}
			}
		}

		[DataMember]
		[Display(Name = "MeterMonitors_Phase1UpperThreshold", ResourceType = typeof(DataContractStrings))]
		public float? UpperThreshold
		{
			get
			{
				return _upperThreshold;
			}
			set
			{
				if (_upperThreshold.GetValueOrDefault() != value.GetValueOrDefault() ||  _upperThreshold.HasValue != value.HasValue)
				{
					_upperThreshold = value;
					if (IsNotifying)
					{
						NotifyOfPropertyChange(() => UpperThreshold);
					}
				}
			}
		}

		/// <summary>
		/// This uses the same Display key as UpperThreshold, so both properties show the same
		/// label.
		/// </summary>
		[DataMember]
		[Display(Name = "MeterMonitors_Phase1UpperThreshold", ResourceType = typeof(DataContractStrings))]
		public float? UpperThresholdAlarm
		{
			get
			{
				return _upperThresholdAlarm;
			}
			set
			{
				if (_upperThresholdAlarm.GetValueOrDefault() != value.GetValueOrDefault() ||  _upperThresholdAlarm.HasValue != value.HasValue)
				{
					_upperThresholdAlarm = value;
					if (IsNotifying)
					{
						NotifyOfPropertyChange(() => UpperThresholdAlarm);
					}
				}
			}
		}

		[DataMember]
		[Display(Name = "MeterMonitors_Hysteresis", ResourceType = typeof(DataContractStrings))]
		public float? Hysteresis
		{
			get
			{
				return _hysteresis;
			}
			set
			{
				// Float comparison follows IEEE rules. 0.0f and -0.0f compare equal and are
				// skipped. A NaN never equals itself, so assigning NaN over NaN passes the first
				// check and raises the event each time.
				if (_hysteresis.GetValueOrDefault() != value.GetValueOrDefault() ||  _hysteresis.HasValue != value.HasValue)
				{
					_hysteresis = value;
					if (IsNotifying)
					{
						NotifyOfPropertyChange(() => Hysteresis);
					}
				}
			}
		}

		[DataMember]
		[Display(Name = "MeterMonitors_HoldOff", ResourceType = typeof(DataContractStrings))]
		public int? HoldOff
		{
			get
			{
				return _holdOff;
			}
			set
			{
				// For int? the same pair of checks applies. Replacing null with 0 is announced,
				// while replacing 0 with 0 is not.
				if (_holdOff.GetValueOrDefault() != value.GetValueOrDefault() ||  _holdOff.HasValue != value.HasValue)
				{
					_holdOff = value;
					if (IsNotifying)
					{
						NotifyOfPropertyChange(() => HoldOff);
					}
				}
			}
		}

		[DataMember]
		[Display(Name = "MeterMonitors_XTrigger", ResourceType = typeof(DataContractStrings))]
		public bool XTrigger
		{
			get
			{
				return _xTrigger;
			}
			set
			{
				// A plain bool cannot be unset, so a single comparison decides whether the value
				// changed.
				if (_xTrigger != value)
				{
					_xTrigger = value;
					if (IsNotifying)
					{
						NotifyOfPropertyChange(() => XTrigger);
					}
				}
			}
		}

		/// <summary>
		/// No Display attribute is set here, so no resource label is attached to this property.
		/// </summary>
		[DataMember]
		public int? MainsSignallingFrequency
		{
			get
			{
				return _mainsSignallingFrequency;
			}
			set
			{
				if (_mainsSignallingFrequency.GetValueOrDefault() != value.GetValueOrDefault() ||  _mainsSignallingFrequency.HasValue != value.HasValue)
				{
					_mainsSignallingFrequency = value;
					// No IsNotifying check guards this call, so the event is raised on every real
					// change, including while other properties are suppressing notification.
					NotifyOfPropertyChange(() => MainsSignallingFrequency);
				}
			}
		}

		[DataMember]
		[Display(Name = "MeterMonitors_ToggleRelay", ResourceType = typeof(DataContractStrings))]
		public int? ToggleRelay
		{
			get
			{
				return _toggleRelay;
			}
			set
			{
				if (_toggleRelay.GetValueOrDefault() != value.GetValueOrDefault() ||  _toggleRelay.HasValue != value.HasValue)
				{
					_toggleRelay = value;
					if (IsNotifying)
					{
						NotifyOfPropertyChange(() => ToggleRelay);
					}
				}
			}
		}

		[DataMember]
		[Display(Name = "MeterMonitors_DisableAutoRelayReset", ResourceType = typeof(DataContractStrings))]
		public bool? DisableAutoRelayReset
		{
			get
			{
				return _disableAutoRelayReset;
			}
			set
			{
				// For bool?, null and false both map to false, so only the HasValue check tells
				// them apart. For example, going from null to false is still announced.
				if (_disableAutoRelayReset.GetValueOrDefault() != value.GetValueOrDefault() ||  _disableAutoRelayReset.HasValue != value.HasValue)
				{
					_disableAutoRelayReset = value;
					if (IsNotifying)
					{
						NotifyOfPropertyChange(() => DisableAutoRelayReset);
					}
				}
			}
		}

		[DataMember]
		[Display(Name = "MeterMonitors_MonitorDigitalOutputs", ResourceType = typeof(DataContractStrings))]
		public bool? MonitorDigitalOutputs
		{
			get
			{
				return _monitorDigitalOutputs;
			}
			set
			{
				if (_monitorDigitalOutputs.GetValueOrDefault() != value.GetValueOrDefault() ||  _monitorDigitalOutputs.HasValue != value.HasValue)
				{
					_monitorDigitalOutputs = value;
					if (IsNotifying)
					{
						NotifyOfPropertyChange(() => MonitorDigitalOutputs);
					}
				}
			}
		}

		[DataMember]
		[Display(Name = "MeterMonitors_Limits", ResourceType = typeof(DataContractStrings))]
		public List<float> Limits
		{
			get
			{
				return _limits;
			}
			set
			{
				// Lists compare by reference. Adding to or editing the current list in place
				// raises nothing, while assigning a different list with identical contents does
				// raise the event.
				if (_limits != value)
				{
					_limits = value;
					if (IsNotifying)
					{
						NotifyOfPropertyChange(() => Limits);
					}
				}
			}
		}

		[DataMember]
		[Display(Name = "MeterMonitors_IsFourthChannel", ResourceType = typeof(DataContractStrings))]
		public bool? IsFourthChannel
		{
			get
			{
				return _isFourthChannel;
			}
			set
			{
				if (_isFourthChannel.GetValueOrDefault() != value.GetValueOrDefault() ||  _isFourthChannel.HasValue != value.HasValue)
				{
					_isFourthChannel = value;
					if (IsNotifying)
					{
						NotifyOfPropertyChange(() => IsFourthChannel);
					}
				}
			}
		}

		[DataMember]
		[Display(Name = "MeterMonitors_ParameterToMonitor", ResourceType = typeof(DataContractStrings))]
		public string ParameterToMonitor
		{
			get
			{
				return _parameterToMonitor;
			}
			set
			{
				// String inequality compares text, so assigning an equal string held in another
				// instance is skipped. Null and the empty string count as different values.
				if (_parameterToMonitor != value)
				{
					_parameterToMonitor = value;
					if (IsNotifying)
					{
						NotifyOfPropertyChange(() => ParameterToMonitor);
					}
				}
			}
		}

		[DataMember]
		[Display(Name = "MeterMonitors_Waveforms", ResourceType = typeof(DataContractStrings))]
		public bool? Waveforms
		{
			get
			{
				return _waveforms;
			}
			set
			{
				if (_waveforms.GetValueOrDefault() != value.GetValueOrDefault() ||  _waveforms.HasValue != value.HasValue)
				{
					_waveforms = value;
					if (IsNotifying)
					{
						NotifyOfPropertyChange(() => Waveforms);
					}
				}
			}
		}

		[DataMember]
		[Display(Name = "MeterMonitors_OneSixCycleRMSAndPhasors", ResourceType = typeof(DataContractStrings))]
		public bool? OneSixCycleRmsAndPhasors
		{
			get
			{
				return _oneSixCycleRmsAndPhasors;
			}
			set
			{
				if (_oneSixCycleRmsAndPhasors.GetValueOrDefault() != value.GetValueOrDefault() ||  _oneSixCycleRmsAndPhasors.HasValue != value.HasValue)
				{
					_oneSixCycleRmsAndPhasors = value;
					if (IsNotifying)
					{
						NotifyOfPropertyChange(() => OneSixCycleRmsAndPhasors);
					}
				}
			}
		}

		[DataMember]
		[Display(Name = "MeterMonitors_TenTwelveCycleBlockRMSAndPhasors", ResourceType = typeof(DataContractStrings))]
		public bool? TenTwelveCycleBlockRmsAndPhasors
		{
			get
			{
				return _tenTwelveCycleBlockRmsAndPhasors;
			}
			set
			{
				if (_tenTwelveCycleBlockRmsAndPhasors.GetValueOrDefault() != value.GetValueOrDefault() ||  _tenTwelveCycleBlockRmsAndPhasors.HasValue != value.HasValue)
				{
					_tenTwelveCycleBlockRmsAndPhasors = value;
					if (IsNotifying)
					{
						NotifyOfPropertyChange(() => TenTwelveCycleBlockRmsAndPhasors);
					}
				}
			}
		}

		[DataMember]
		[Display(Name = "MeterMonitors_TenTwelveCycleBlockHarmonics", ResourceType = typeof(DataContractStrings))]
		public bool? TenTwelveCycleBlockHarmonics
		{
			get
			{
				return _tenTwelveCycleBlockHarmonics;
			}
			set
			{
				if (_tenTwelveCycleBlockHarmonics.GetValueOrDefault() != value.GetValueOrDefault() ||  _tenTwelveCycleBlockHarmonics.HasValue != value.HasValue)
				{
					_tenTwelveCycleBlockHarmonics = value;
					if (IsNotifying)
					{
						NotifyOfPropertyChange(() => TenTwelveCycleBlockHarmonics);
					}
				}
			}
		}

		[DataMember]
		[Display(Name = "MeterMonitors_PreStartDuration", ResourceType = typeof(DataContractStrings))]
		public int? PreStartDuration
		{
			get
			{
				return _preStartDuration;
			}
			set
			{
				if (_preStartDuration.GetValueOrDefault() != value.GetValueOrDefault() ||  _preStartDuration.HasValue != value.HasValue)
				{
					_preStartDuration = value;
					if (IsNotifying)
					{
						NotifyOfPropertyChange(() => PreStartDuration);
					}
				}
			}
		}

		[DataMember]
		[Display(Name = "MeterMonitors_PostStartDuration", ResourceType = typeof(DataContractStrings))]
		public int? PostStartDuration
		{
			get
			{
				return _postStartDuration;
			}
			set
			{
				if (_postStartDuration.GetValueOrDefault() != value.GetValueOrDefault() ||  _postStartDuration.HasValue != value.HasValue)
				{
					_postStartDuration = value;
					if (IsNotifying)
					{
						NotifyOfPropertyChange(() => PostStartDuration);
					}
				}
			}
		}

		[DataMember]
		[Display(Name = "MeterMonitors_PreStoptDuration", ResourceType = typeof(DataContractStrings))]
		public int? PreStopDuration
		{
			get
			{
				return _preStopDuration;
			}
			set
			{
				if (_preStopDuration.GetValueOrDefault() != value.GetValueOrDefault() ||  _preStopDuration.HasValue != value.HasValue)
				{
					_preStopDuration = value;
					if (IsNotifying)
					{
						NotifyOfPropertyChange(() => PreStopDuration);
					}
				}
			}
		}

		[DataMember]
		[Display(Name = "MeterMonitors_PostStopDuration", ResourceType = typeof(DataContractStrings))]
		public int? PostStopDuration
		{
			get
			{
				return _postStopDuration;
			}
			set
			{
				if (_postStopDuration.GetValueOrDefault() != value.GetValueOrDefault() ||  _postStopDuration.HasValue != value.HasValue)
				{
					_postStopDuration = value;
					if (IsNotifying)
					{
						NotifyOfPropertyChange(() => PostStopDuration);
					}
				}
			}
		}

		[DataMember]
		[Display(Name = "MeterMonitors_PassbandFrequency", ResourceType = typeof(DataContractStrings))]
		public int? PassbandFrequency
		{
			get
			{
				return _passBandFrequency;
			}
			set
			{
				if (_passBandFrequency.GetValueOrDefault() != value.GetValueOrDefault() ||  _passBandFrequency.HasValue != value.HasValue)
				{
					_passBandFrequency = value;
					if (IsNotifying)
					{
						NotifyOfPropertyChange(() => PassbandFrequency);
					}
				}
			}
		}

		[DataMember]
		[Display(Name = "MeterMonitors_StopbandFrequency", ResourceType = typeof(DataContractStrings))]
		public int? StopbandFrequency
		{
			get
			{
				return _stopBandFrequency;
			}
			set
			{
				if (_stopBandFrequency.GetValueOrDefault() != value.GetValueOrDefault() ||  _stopBandFrequency.HasValue != value.HasValue)
				{
					_stopBandFrequency = value;
					if (IsNotifying)
					{
						NotifyOfPropertyChange(() => StopbandFrequency);
					}
				}
			}
		}

		[DataMember]
		[Display(Name = "MeterMonitors_InterHarmonicsbin", ResourceType = typeof(DataContractStrings))]
		public decimal? InterHarmonicsbin
		{
			get
			{
				return _interHarmonicsbin;
			}
			set
			{
				// Decimal equality compares numeric value, not scale. Going from 1.0m to 1.00m
				// fails both checks, so the stored scale stays at 1.0m and no event is raised.
				if (_interHarmonicsbin.GetValueOrDefault() != value.GetValueOrDefault() ||  _interHarmonicsbin.HasValue != value.HasValue)
				{
					_interHarmonicsbin = value;
					if (IsNotifying)
					{
						NotifyOfPropertyChange(() => InterHarmonicsbin);
					}
				}
			}
		}

		[DataMember]
		[Display(Name = "MeterMonitors_PositionInBinWindow", ResourceType = typeof(DataContractStrings))]
		public string PositionInBinWindow
		{
			get
			{
				return _positionInBinWindow;
			}
			set
			{
				// Stored as free text. Nothing here restricts which positions are accepted.
				if (_positionInBinWindow != value)
				{
					_positionInBinWindow = value;
					if (IsNotifying)
					{
						NotifyOfPropertyChange(() => PositionInBinWindow);
					}
				}
			}
		}

		/// <summary>
		/// StartRecordingWithoutDelay and DelayedRecording are independent fields. Setting one does
		/// not clear the other, so callers must keep the pair consistent.
		/// </summary>
		[DataMember]
		[Display(Name = "MeterMonitors_StartRecordingWithoutDelay", ResourceType = typeof(DataContractStrings))]
		public bool StartRecordingWithoutDelay
		{
			get
			{
				return _startRecordingWithoutDelay;
			}
			set
			{
				if (_startRecordingWithoutDelay != value)
				{
					_startRecordingWithoutDelay = value;
					if (IsNotifying)
					{
						NotifyOfPropertyChange(() => StartRecordingWithoutDelay);
					}
				}
			}
		}

		[DataMember]
		[Display(Name = "MeterMonitors_DelayedRecording", ResourceType = typeof(DataContractStrings))]
		public bool DelayedRecording
		{
			get
			{
				return _delayedRecording;
			}
			set
			{
				if (_delayedRecording != value)
				{
					_delayedRecording = value;
					if (IsNotifying)
					{
						NotifyOfPropertyChange(() => DelayedRecording);
					}
				}
			}
		}

		[DataMember]
		[Display(Name = "MeterMonitors_DelayRecordingTill", ResourceType = typeof(DataContractStrings))]
		public DateTime DelayRecordingTill
		{
			get
			{
				return _delayRecordingTill;
			}
			set
			{
				// DateTime inequality compares ticks only. A value with the same ticks but a
				// different Kind counts as unchanged, and the old Kind is kept.
				if (_delayRecordingTill != value)
				{
					_delayRecordingTill = value;
					if (IsNotifying)
					{
						NotifyOfPropertyChange(() => DelayRecordingTill);
					}
				}
			}
		}

		/// <summary>
		/// Shares its Display key with DelayRecordingTill. This string is stored separately and is
		/// never parsed into or derived from the DateTime.
		/// </summary>
		[DataMember]
		[Display(Name = "MeterMonitors_DelayRecordingTill", ResourceType = typeof(DataContractStrings))]
		public string DelayRecordingTillTime
		{
			get
			{
				return _delayRecordingTillTime;
			}
			set
			{
				if (_delayRecordingTillTime != value)
				{
					_delayRecordingTillTime = value;
					if (IsNotifying)
					{
						NotifyOfPropertyChange(() => DelayRecordingTillTime);
					}
				}
			}
		}

		/// <summary>
		/// Each enable flag and its matching interval value are set separately. Turning a flag off
		/// leaves the stored hours, minutes or repeat count in place.
		/// </summary>
		[DataMember]
		[Display(Name = "MeterMonitors_RecordingIntervalHoursEnable", ResourceType = typeof(DataContractStrings))]
		public bool RecordingIntervalHoursEnable
		{
			get
			{
				return _recordingIntervalHoursEnable;
			}
			set
			{
				if (_recordingIntervalHoursEnable != value)
				{
					_recordingIntervalHoursEnable = value;
					if (IsNotifying)
					{
						NotifyOfPropertyChange(() => RecordingIntervalHoursEnable);
					}
				}
			}
		}

		[DataMember]
		[Display(Name = "MeterMonitors_RecordingIntervalHours", ResourceType = typeof(DataContractStrings))]
		public int? RecordingIntervalHours
		{
			get
			{
				return _recordingIntervalHours;
			}
			set
			{
				if (_recordingIntervalHours.GetValueOrDefault() != value.GetValueOrDefault() ||  _recordingIntervalHours.HasValue != value.HasValue)
				{
					// A null interval is stored as-is, and no range check applies, so zero or
					// negative hours are kept unchanged.
					_recordingIntervalHours = value;
					if (IsNotifying)
					{
						NotifyOfPropertyChange(() => RecordingIntervalHours);
					}
				}
			}
		}

		[DataMember]
		[Display(Name = "MeterMonitors_RecordingIntervalMinutesEnable", ResourceType = typeof(DataContractStrings))]
		public bool RecordingIntervalMinutesEnable
		{
			get
			{
				return _recordingIntervalMinutesEnable;
			}
			set
			{
				if (_recordingIntervalMinutesEnable != value)
				{
					_recordingIntervalMinutesEnable = value;
					if (IsNotifying)
					{
						NotifyOfPropertyChange(() => RecordingIntervalMinutesEnable);
					}
				}
			}
		}

		[DataMember]
		[Display(Name = "MeterMonitors_RecordingIntervalMinutes", ResourceType = typeof(DataContractStrings))]
		public int? RecordingIntervalMinutes
		{
			get
			{
				return _recordingIntervalMinutes;
			}
			set
			{
				// Uses the same null-aware comparison as the other int? properties. Clearing
				// minutes from 0 to null is announced.
				if (_recordingIntervalMinutes.GetValueOrDefault() != value.GetValueOrDefault() ||  _recordingIntervalMinutes.HasValue != value.HasValue)
				{
					_recordingIntervalMinutes = value;
					if (IsNotifying)
					{
						NotifyOfPropertyChange(() => RecordingIntervalMinutes);
					}
				}
			}
		}

		[DataMember]
		[Display(Name = "MeterMonitors_RecordingIntervalRepeatEnable", ResourceType = typeof(DataContractStrings))]
		public bool RecordingIntervalRepeatEnable
		{
			get
			{
				return _recordingIntervalRepeatEnable;
			}
			set
			{
				if (_recordingIntervalRepeatEnable != value)
				{
					_recordingIntervalRepeatEnable = value;
					if (IsNotifying)
					{
						NotifyOfPropertyChange(() => RecordingIntervalRepeatEnable);
					}
				}
			}
		}

		[DataMember]
		[Display(Name = "MeterMonitors_RecordingIntervalRepeat", ResourceType = typeof(DataContractStrings))]
		public int? RecordingIntervalRepeat
		{
			get
			{
				return _recordingIntervalRepeat;
			}
			set
			{
				// Last property in the contract. Any new setting should follow the same pattern:
				// compare, store, then notify under IsNotifying, with a DataMember attribute so it
				// is serialized.
				if (_recordingIntervalRepeat.GetValueOrDefault() != value.GetValueOrDefault() ||  _recordingIntervalRepeat.HasValue != value.HasValue)
				{
					_recordingIntervalRepeat = value;
					if (IsNotifying)
					{
						NotifyOfPropertyChange(() => RecordingIntervalRepeat);
					}
				}
			}
		}
	}
}
