/*
 * Backs a setup screen for a monitor group of up to four channels (indexes 0–3), holding for each
 * channel an included flag and either one symmetric limit or separate lower and upper limits.
 * ReadFromMonitorGroup loads each channel's monitor into these properties and then works out from
 * the monitors whether indexes 1–2, and optionally 3, mirror channel 0; WriteToMonitorGroup pushes
 * the flags and thresholds back. Four arrays of getter/setter tuples give index-based access to
 * the per-channel properties, so loops can treat channels alike. Assigning float.Epsilon to a
 * lower or upper limit clears it to null, and the enable toggles and limit-selection switches use
 * this to wipe values. While the link flags are on, changes to channel 0 are copied to the linked
 * channels, and ValidateUserInterface recomputes the read-only flags and IsValid after each
 * change.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using Osprey.Common.DataContracts;
using System.Windows;

namespace Osprey.Light.Client.Features.Configuration.MonitorGroups
{
    /// <summary>
    /// IsFieldSupported decides which limit style (Limit, LowerLimit, UpperLimit) is loaded,
    /// written, cleared and copied between channels; derived classes extend the virtual per-channel
    /// validators.
    /// </summary>
    public abstract class ChannelDependentSetupViewModel : SetupViewModel
    {
        #region Constants

        /// <summary>
        /// These names must match the property names exactly, because the validation overrides
        /// below switch on the incoming property name and throw for anything else.
        /// </summary>
        private const string Channel0LimitProperty = "Channel0Limit";
        private const string Channel1LimitProperty = "Channel1Limit";
        private const string Channel2LimitProperty = "Channel2Limit";
        private const string Channel3LimitProperty = "Channel3Limit";
        /// <summary>
        /// Also passed to PropertyHasErrors by the enable setters, so a pending validation error on
        /// a limit is cleared when its channel is toggled.
        /// </summary>
        public const string Channel0LowerLimitProperty = "Channel0LowerLimit";
        public const string Channel1LowerLimitProperty = "Channel1LowerLimit";
        public const string Channel2LowerLimitProperty = "Channel2LowerLimit";
        public const string Channel3LowerLimitProperty = "Channel3LowerLimit";
        public const string Channel0UpperLimitProperty = "Channel0UpperLimit";
        public const string Channel1UpperLimitProperty = "Channel1UpperLimit";
        public const string Channel2UpperLimitProperty = "Channel2UpperLimit";
        public const string Channel3UpperLimitProperty = "Channel3UpperLimit";

        #endregion

        #region Fields

        /// <summary>
        /// Bounds every read, write and common-monitor loop. The tuple arrays always hold four
        /// entries, so a value above 4 fails with an index out-of-range error; with 3, index 3 is
        /// skipped and the index-3 link is forced off on read.
        /// </summary>
        public int ChannelCount = 4;    // Default to Channel4 models

        /// <summary>
        /// When true, indexes 1 and 2 take channel 0's enabled flag and limits whenever channel 0
        /// changes, and their inputs become read-only.
        /// </summary>
        private bool _isChannel13Linked;
        /// <summary>
        /// Extends the link to index 3; it only holds while _isChannel13Linked is true, because
        /// UpdateLinkedChannelControls clears it otherwise.
        /// </summary>
        private bool _isChannel4Linked;

        private bool _isChannel0Enabled, _isChannel1Enabled, _isChannel2Enabled, _isChannel3Enabled;
        private bool _isChannel0Readonly, _isChannel1Readonly, _isChannel2Readonly, _isChannel3Readonly;
        /// <summary>
        /// Each holds "not locked by a link" for its channel and feeds the matching Readonly flag
        /// in ValidateUserInterface.
        /// </summary>
        private bool _isChannel1NotReadonly, _isChannel2NotReadonly, _isChannel3NotReadonly;
        /// <summary>
        /// Both start true; the setters keep at least one of the two selected.
        /// </summary>
        private bool _isLowerLimitSelected = true;
        private bool _isUpperLimitSelected = true;

        /// <summary>
        /// Null means no value entered or a value cleared through the float.Epsilon path.
        /// </summary>
        private float? _channel0Limit;
        private float? _channel0LowerLimit;
        private float? _channel0UpperLimit;
        private float? _channel1Limit;
        private float? _channel1LowerLimit;
        private float? _channel1UpperLimit;
        private float? _channel2Limit;
        private float? _channel2LowerLimit;
        private float? _channel2UpperLimit;
        private float? _channel3Limit;
        private float? _channel3LowerLimit;
        private float? _channel3UpperLimit;

        #endregion

        #region Initialization

        /// <summary>
        /// Both constructors must build the tuple arrays, since IsValid, the read/write loops and
        /// UpdateLinkedChannelControls index into them and would throw on null arrays.
        /// </summary>
        public ChannelDependentSetupViewModel()
        {
            SetupChannelEnabledLimits();
        }

        public ChannelDependentSetupViewModel(InstrumentAbilities instrumentAbilities)
            : base(instrumentAbilities)
        {
            SetupChannelEnabledLimits();
        }

        protected void SetupChannelEnabledLimits()
        {
            // Array position equals the channel index passed to GetMonitorForChannel, so entry
            // order must stay 0, 1, 2, 3.
            IsChannelEnabled = new[]
            {
                new Tuple<Func<bool>, Action<bool>>(() => IsChannel0Enabled, v => IsChannel0Enabled = v),
                new Tuple<Func<bool>, Action<bool>>(() => IsChannel1Enabled, v => IsChannel1Enabled = v),
                new Tuple<Func<bool>, Action<bool>>(() => IsChannel2Enabled, v => IsChannel2Enabled = v),
                new Tuple<Func<bool>, Action<bool>>(() => IsChannel3Enabled, v => IsChannel3Enabled = v),
            };

            // The setter ignores null, so copying or loading a null lower limit leaves the
            // target's current value; for example, a null channel 0 lower limit copied by the link
            // leaves channel 1's 2.5 in place.
            ChannelLowerLimit = new[]
            {
                new Tuple<Func<float?>, Action<float?>>(() => Channel0LowerLimit, v => { if (v.HasValue) Channel0LowerLimit = v;}),
                new Tuple<Func<float?>, Action<float?>>(() => Channel1LowerLimit, v => { if (v.HasValue) Channel1LowerLimit = v;}),
                new Tuple<Func<float?>, Action<float?>>(() => Channel2LowerLimit, v => { if (v.HasValue) Channel2LowerLimit = v;}),
                new Tuple<Func<float?>, Action<float?>>(() => Channel3LowerLimit, v => { if (v.HasValue) Channel3LowerLimit = v;})
            };

            ChannelUpperLimit = new[]
            {
                new Tuple<Func<float?>, Action<float?>>(() => Channel0UpperLimit, v => { if (v.HasValue) Channel0UpperLimit = v;}),
                new Tuple<Func<float?>, Action<float?>>(() => Channel1UpperLimit, v => { if (v.HasValue) Channel1UpperLimit = v;}),
                new Tuple<Func<float?>, Action<float?>>(() => Channel2UpperLimit, v => { if (v.HasValue) Channel2UpperLimit = v;}),
                new Tuple<Func<float?>, Action<float?>>(() => Channel3UpperLimit, v => { if (v.HasValue) Channel3UpperLimit = v;})
            };

            // Unlike the lower/upper tuples, these pass null through, so clearing channel 0's
            // limit clears the linked channels' limits too.
            ChannelLimit = new[]
            {
                new Tuple<Func<float?>, Action<float?>>(() => Channel0Limit, v => Channel0Limit = v),
                new Tuple<Func<float?>, Action<float?>>(() => Channel1Limit, v => Channel1Limit = v),
                new Tuple<Func<float?>, Action<float?>>(() => Channel2Limit, v => Channel2Limit = v),
                new Tuple<Func<float?>, Action<float?>>(() => Channel3Limit, v => Channel3Limit = v)
            };
        }

        #endregion

        #region Properties

        public override bool IsValid
        {
            // Counts all four enabled flags regardless of ChannelCount; at least one enabled
            // channel is required on top of the base rules.
            get { return base.IsValid && IsChannelEnabled.Count(t => t.Item1()) > 0; }
        }

        public bool IsChannel13Linked
        {
            get { return _isChannel13Linked; }
            set
            {
                // Runs only on a real change: copies channel 0 into the linked channels (or, when
                // turned off, drops the index-3 link), then recomputes read-only flags.
                if (_isChannel13Linked != value)
                {
                    _isChannel13Linked = value;
                    UpdateLinkedChannelControls();
                    ValidateUserInterface();
                    NotifyOfPropertyChange(() => IsChannel13Linked);
                }
            }
        }

        public bool IsChannel4Linked
        {
            get { return _isChannel4Linked; }
            set
            {
                // Turning this on while IsChannel13Linked is false does not stick:
                // UpdateLinkedChannelControls assigns false back through this same setter, whose
                // nested call finds the value changed, stores false and stops at the next pass.
                if (_isChannel4Linked != value)
                {
                    _isChannel4Linked = value;
                    UpdateLinkedChannelControls();
                    ValidateUserInterface();
                    NotifyOfPropertyChange(() => IsChannel4Linked);
                }
            }
        }

        public bool IsChannel0Enabled
        {
            get { return _isChannel0Enabled; }
            set
            {
                if (_isChannel0Enabled != value)
                {
                    // Runs before the new flag is stored, whether enabling or disabling, so the
                    // limit setter sees the previous enabled state: disabling a channel holding
                    // 2.5 validates float.Epsilon as an enabled channel and then stores null.
                    if (IsFieldSupported(Fields.LowerLimit) && (PropertyHasErrors(Channel0LowerLimitProperty) || Channel0LowerLimit.HasValue))
                    {
                        Channel0LowerLimit = float.Epsilon;
                    }
                    if (IsFieldSupported(Fields.UpperLimit) && (PropertyHasErrors(Channel0UpperLimitProperty) || Channel0UpperLimit.HasValue))
                    {
                        Channel0UpperLimit = float.Epsilon;
                    }
                    _isChannel0Enabled = value;
                    // Only channel 0 propagates to linked channels; indexes 1–3 are copy targets,
                    // not sources.
                    UpdateLinkedChannelControls();
                    ValidateUserInterface();
                }
                // Raised outside the change guard, so every assignment notifies even when the
                // value is unchanged.
                NotifyOfPropertyChange(() => IsChannel0Enabled);
            }
        }

        public bool IsChannel1Enabled
        {
            get { return _isChannel1Enabled; }
            set
            {
                if (_isChannel1Enabled != value)
                {
                    if (IsFieldSupported(Fields.LowerLimit) && (PropertyHasErrors(Channel1LowerLimitProperty) || Channel1LowerLimit.HasValue))
                    {
                        Channel1LowerLimit = float.Epsilon;
                    }
                    if (IsFieldSupported(Fields.UpperLimit) && (PropertyHasErrors(Channel1UpperLimitProperty) || Channel1UpperLimit.HasValue))
                    {
                        Channel1UpperLimit = float.Epsilon;
                    }
                    _isChannel1Enabled = value;
                    // No UpdateLinkedChannelControls call here; only channel 0's setters push
                    // values into linked channels.
                    ValidateUserInterface();
                }
                NotifyOfPropertyChange(() => IsChannel1Enabled);
            }
        }

        public bool IsChannel2Enabled
        {
            get { return _isChannel2Enabled; }
            set
            {
                if (_isChannel2Enabled != value)
                {
                    if (IsFieldSupported(Fields.LowerLimit) && (PropertyHasErrors(Channel2LowerLimitProperty) || Channel2LowerLimit.HasValue))
                    {
                        Channel2LowerLimit = float.Epsilon;
                    }
                    if (IsFieldSupported(Fields.UpperLimit) && (PropertyHasErrors(Channel2UpperLimitProperty) || Channel2UpperLimit.HasValue))
                    {
                        Channel2UpperLimit = float.Epsilon;
                    }
                    _isChannel2Enabled = value;
                    ValidateUserInterface();
                }
                NotifyOfPropertyChange(() => IsChannel2Enabled);
            }
        }

        public bool IsChannel3Enabled
        {
            get { return _isChannel3Enabled; }
            set
            {
                if (_isChannel3Enabled != value)
                {
                    if (IsFieldSupported(Fields.LowerLimit) && (PropertyHasErrors(Channel3LowerLimitProperty) || Channel3LowerLimit.HasValue))
                    {
                        Channel3LowerLimit = float.Epsilon;
                    }
                    if (IsFieldSupported(Fields.UpperLimit) && (PropertyHasErrors(Channel3UpperLimitProperty) || Channel3UpperLimit.HasValue))
                    {
                        Channel3UpperLimit = float.Epsilon;
                    }
                    _isChannel3Enabled = value;
                    ValidateUserInterface();
                }
                NotifyOfPropertyChange(() => IsChannel3Enabled);
            }
        }

        /// <summary>
        /// Private setter: only ValidateUserInterface assigns this, from the channel's enabled
        /// flag.
        /// </summary>
        public bool IsChannel0Readonly
        {
            get { return _isChannel0Readonly; }
            private set
            {
                if (_isChannel0Readonly != value)
                {
                    _isChannel0Readonly = value;
                    NotifyOfPropertyChange(() => IsChannel0Readonly);
                }
            }
        }

        /// <summary>
        /// Although public, any value set here is overwritten on the next ValidateUserInterface
        /// from the link flags.
        /// </summary>
        public bool IsChannel1NotReadonly
        {
            get { return _isChannel1NotReadonly; }
            set
            {
                if (_isChannel1NotReadonly != value)
                {
                    _isChannel1NotReadonly = value;
                    NotifyOfPropertyChange(() => IsChannel1NotReadonly);
                }
            }
        }

        public bool IsChannel2NotReadonly
        {
            get { return _isChannel2NotReadonly; }
            set
            {
                if (_isChannel2NotReadonly != value)
                {
                    _isChannel2NotReadonly = value;
                    NotifyOfPropertyChange(() => IsChannel2NotReadonly);
                }
            }
        }

        public bool IsChannel3NotReadonly
        {
            get { return _isChannel3NotReadonly; }
            set
            {
                if (_isChannel3NotReadonly != value)
                {
                    _isChannel3NotReadonly = value;
                    NotifyOfPropertyChange(() => IsChannel3NotReadonly);
                }
            }
        }

        /// <summary>
        /// Set by ValidateUserInterface as not (enabled and not locked by a link).
        /// </summary>
        public bool IsChannel1Readonly
        {
            get { return _isChannel1Readonly; }
            private set
            {
                if (_isChannel1Readonly != value)
                {
                    _isChannel1Readonly = value;
                    NotifyOfPropertyChange(() => IsChannel1Readonly);
                }
            }
        }

        public bool IsChannel2Readonly
        {
            get { return _isChannel2Readonly; }
            set
            {
                if (_isChannel2Readonly != value)
                {
                    _isChannel2Readonly = value;
                    NotifyOfPropertyChange(() => IsChannel2Readonly);
                }
            }
        }

        public bool IsChannel3Readonly
        {
            get { return _isChannel3Readonly; }
            set
            {
                if (_isChannel3Readonly != value)
                {
                    _isChannel3Readonly = value;
                    NotifyOfPropertyChange(() => IsChannel3Readonly);
                }
            }
        }

        [CustomValidation(typeof(SetupViewModel), "ValidateChannelLowerLimit")]
        public float? Channel0LowerLimit
        {
            get { return _channel0LowerLimit; }
            set
            {
                // float.Epsilon is a clear request: validation runs only while the channel is
                // enabled, and the field becomes null whatever the result. This path does not copy
                // to linked channels, so a user value of exactly float.Epsilon can never be
                // stored.
                if (value.HasValue && value.Value == float.Epsilon)
                {
                    if (IsChannel0Enabled)
                    {
                        Validate(value, () => Channel0LowerLimit);
                    }
                    _channel0LowerLimit = null;
                }
                else
                {
                    // Any other value is stored only if Validate returns true and it differs from
                    // the current one; an invalid entry leaves the previous value in the field,
                    // and the notification below is raised on every path.
                    if (Validate(value, () => Channel0LowerLimit) && _channel0LowerLimit != value)
                    {
                        _channel0LowerLimit = value;
                        // After a stored change, linked channels receive the new value through the
                        // tuple setters.
                        UpdateLinkedChannelControls();
                    }
                }
                NotifyOfPropertyChange(() => Channel0LowerLimit);
            }
        }

        [CustomValidation(typeof(SetupViewModel), "ValidateChannelUpperLimit")]
        public float? Channel0UpperLimit
        {
            get { return _channel0UpperLimit; }
            set
            {
                if (value.HasValue && value.Value == float.Epsilon)
                {
                    if (IsChannel0Enabled)
                    {
                        Validate(value, () => Channel0UpperLimit);
                    }
                    _channel0UpperLimit = null;
                }
                else
                {
                    if (Validate(value, () => Channel0UpperLimit) && _channel0UpperLimit != value)
                    {
                        _channel0UpperLimit = value;
                        UpdateLinkedChannelControls();
                    }
                }
                NotifyOfPropertyChange(() => Channel0UpperLimit);
            }
        }

        [CustomValidation(typeof(SetupViewModel), "ValidateChannelLimit")]
        public float? Channel0Limit
        {
            get { return _channel0Limit; }
            set
            {
                // No float.Epsilon case for the symmetric limit; null goes through Validate like
                // any other value and is stored if accepted.
                if (Validate(value, () => Channel0Limit) && Channel0Limit != value)
                {
                    _channel0Limit = value;
                    UpdateLinkedChannelControls();
                }
                NotifyOfPropertyChange(() => Channel0Limit);
            }
        }

        [CustomValidation(typeof(SetupViewModel), "ValidateChannelLowerLimit")]
        public float? Channel1LowerLimit
        {
            get { return _channel1LowerLimit; }
            set
            {
                if (value.HasValue && value.Value == float.Epsilon)
                {
                    if (IsChannel1Enabled)
                    {
                        Validate(value, () => Channel1LowerLimit);
                    }
                    _channel1LowerLimit = null;
                }
                else
                {
                    // Same store rule as channel 0, but without copying to other channels.
                    if (Validate(value, () => Channel1LowerLimit) && _channel1LowerLimit != value)
                    {
                        _channel1LowerLimit = value;
                    }
                }
                NotifyOfPropertyChange(() => Channel1LowerLimit);
            }
        }

        [CustomValidation(typeof(SetupViewModel), "ValidateChannelUpperLimit")]
        public float? Channel1UpperLimit
        {
            get { return _channel1UpperLimit; }
            set
            {
                if (value.HasValue && value.Value == float.Epsilon)
                {
                    if (IsChannel1Enabled)
                    {
                        Validate(value, () => Channel1UpperLimit);
                    }
                    _channel1UpperLimit = null;
                }
                else
                {
                    if (Validate(value, () => Channel1UpperLimit) && _channel1UpperLimit != value)
                    {
                        _channel1UpperLimit = value;
                    }
                }
                NotifyOfPropertyChange(() => Channel1UpperLimit);
            }
        }

        [CustomValidation(typeof(SetupViewModel), "ValidateChannelLimit")]
        public float? Channel1Limit
        {
            get { return _channel1Limit; }
            set
            {
                // Stored only when valid and different; the channel is never a link source.
                if (Validate(value, () => Channel1Limit) && Channel1Limit != value)
                {
                    _channel1Limit = value;
                }
                NotifyOfPropertyChange(() => Channel1Limit);
            }
        }

        [CustomValidation(typeof(SetupViewModel), "ValidateChannelLowerLimit")]
        public float? Channel2LowerLimit
        {
            get { return _channel2LowerLimit; }
            set
            {
                if (value.HasValue && value.Value == float.Epsilon)
                {
                    if (IsChannel2Enabled)
                    {
                        Validate(value, () => Channel2LowerLimit);
                    }
                    _channel2LowerLimit = null;
                }
                else
                {
                    if (Validate(value, () => Channel2LowerLimit) && _channel2LowerLimit != value)
                    {
                        _channel2LowerLimit = value;
                    }
                }
                NotifyOfPropertyChange(() => Channel2LowerLimit);
            }
        }

        [CustomValidation(typeof(SetupViewModel), "ValidateChannelUpperLimit")]
        public float? Channel2UpperLimit
        {
            get { return _channel2UpperLimit; }
            set
            {
                if (value.HasValue && value.Value == float.Epsilon)
                {
                    if (IsChannel2Enabled)
                    {
                        Validate(value, () => Channel2UpperLimit);
                    }
                    _channel2UpperLimit = null;
                }
                else
                {
                    if (Validate(value, () => Channel2UpperLimit) && _channel2UpperLimit != value)
                    {
                        _channel2UpperLimit = value;
                    }
                }
                NotifyOfPropertyChange(() => Channel2UpperLimit);
            }
        }

        [CustomValidation(typeof(SetupViewModel), "ValidateChannelLimit")]
        public float? Channel2Limit
        {
            get { return _channel2Limit; }
            set
            {
                if (Validate(value, () => Channel2Limit) && Channel2Limit != value)
                {
                    _channel2Limit = value;
                }
                NotifyOfPropertyChange(() => Channel2Limit);
            }
        }

        [CustomValidation(typeof(SetupViewModel), "ValidateChannelLowerLimit")]
        public float? Channel3LowerLimit
        {
            get { return _channel3LowerLimit; }
            set
            {
                if (value.HasValue && value.Value == float.Epsilon)
                {
                    if (IsChannel3Enabled)
                    {
                        Validate(value, () => Channel3LowerLimit);
                    }
                    _channel3LowerLimit = null;
                }
                else
                {
                    if (Validate(value, () => Channel3LowerLimit) && _channel3LowerLimit != value)
                    {
                        _channel3LowerLimit = value;
                    }
                }
                NotifyOfPropertyChange(() => Channel3LowerLimit);
            }
        }

        [CustomValidation(typeof(SetupViewModel), "ValidateChannelUpperLimit")]
        public float? Channel3UpperLimit
        {
            get { return _channel3UpperLimit; }
            set
            {
                if (value.HasValue && value.Value == float.Epsilon)
                {
                    if (IsChannel3Enabled)
                    {
                        Validate(value, () => Channel3UpperLimit);
                    }
                    _channel3UpperLimit = null;
                }
                else
                {
                    if (Validate(value, () => Channel3UpperLimit) && _channel3UpperLimit != value)
                    {
                        _channel3UpperLimit = value;
                    }
                }
                NotifyOfPropertyChange(() => Channel3UpperLimit);
            }
        }

        [CustomValidation(typeof(SetupViewModel), "ValidateChannelLimit")]
        public float? Channel3Limit
        {
            get { return _channel3Limit; }
            set
            {
                if (Validate(value, () => Channel3Limit) && Channel3Limit != value)
                {
                    _channel3Limit = value;
                }
                NotifyOfPropertyChange(() => Channel3Limit);
            }
        }

        public bool IsLowerLimitSelected
        {
            get { return _isLowerLimitSelected; }
            set
            {
                // No equality guard, so assigning the current value still runs the clearing and
                // notifications.
                _isLowerLimitSelected = value;
                if (!_isLowerLimitSelected)
                {
                    // Keeps at least one limit type selected: setting lower to false while upper
                    // is false forces upper to true, and that nested call returns without clearing
                    // anything.
                    if (!IsUpperLimitSelected)
                    {
                        IsUpperLimitSelected = true;
                    }

                    // Clears all four lower limits through the float.Epsilon path, including
                    // channels beyond ChannelCount.
                    Channel0LowerLimit = float.Epsilon;
                    Channel1LowerLimit = float.Epsilon;
                    Channel2LowerLimit = float.Epsilon;
                    Channel3LowerLimit = float.Epsilon;
                }
                NotifyOfPropertyChange(() => IsLowerLimitSelected);
                // Raises change events for the read-only flags without recomputing them.
                NotifyOfPropertyChange(() => IsChannel0Readonly);
                NotifyOfPropertyChange(() => IsChannel1Readonly);
                NotifyOfPropertyChange(() => IsChannel2Readonly);
                NotifyOfPropertyChange(() => IsChannel3Readonly);
            }
        }

        public bool IsUpperLimitSelected
        {
            get { return _isUpperLimitSelected; }
            set
            {
                _isUpperLimitSelected = value;
                if (!_isUpperLimitSelected)
                {
                    if (!IsLowerLimitSelected)
                    {
                        IsLowerLimitSelected = true;
                    }

                    // Clears all four upper limits through the float.Epsilon path.
                    Channel0UpperLimit = float.Epsilon;
                    Channel1UpperLimit = float.Epsilon;
                    Channel2UpperLimit = float.Epsilon;
                    Channel3UpperLimit = float.Epsilon;
                }
                NotifyOfPropertyChange(() => IsUpperLimitSelected);
                NotifyOfPropertyChange(() => IsChannel0Readonly);
                NotifyOfPropertyChange(() => IsChannel1Readonly);
                NotifyOfPropertyChange(() => IsChannel2Readonly);
                NotifyOfPropertyChange(() => IsChannel3Readonly);
            }
        }
        #endregion

        #region Properties (Protected/Hidden)

        /// <summary>
        /// Each array is indexed by channel 0–3; Item1 reads the property and Item2 assigns it
        /// through the normal setter, so side effects such as clearing and linking still run.
        /// </summary>
        protected Tuple<Func<bool>, Action<bool>>[] IsChannelEnabled { get; set; }
        protected Tuple<Func<float?>, Action<float?>>[] ChannelLowerLimit { get; set; }
        protected Tuple<Func<float?>, Action<float?>>[] ChannelUpperLimit { get; set; }
        protected Tuple<Func<float?>, Action<float?>>[] ChannelLimit { get; set; }

        #endregion

        #region Methods (Public/Protected)

        protected override void ReadFromMonitorGroup()
        {
            // Enabled is set before the limits because the enable setter clears the channel's
            // limits when the flag changes; loading limits afterwards keeps the loaded values.
            for (int index = 0; index < ChannelCount; index++)
            {
                MonitorViewModel monitor = MonitorGroup.GetMonitorForChannel(index);

                IsChannelEnabled[index].Item2(monitor.IsIncluded);
                // The symmetric limit is taken from UpperThreshold alone; WriteToMonitorGroup
                // rebuilds LowerThreshold as its negative.
                if (IsFieldSupported(Fields.Limit)) ChannelLimit[index].Item2(monitor.DTO.UpperThreshold);
                // A threshold that converts to null is skipped by the tuple setter, leaving the
                // current UI value.
                if (IsFieldSupported(Fields.LowerLimit)) ChannelLowerLimit[index].Item2(ChannelLowerLimitToUI(monitor.DTO.LowerThreshold));
                if (IsFieldSupported(Fields.UpperLimit)) ChannelUpperLimit[index].Item2(ChannelUpperLimitToUI(monitor.DTO.UpperThreshold));
                if (IsFieldSupported(Fields.Limit)) ChannelLimit[index].Item2(monitor.DTO.UpperThreshold);
            }

            // The base reads the common values after the per-channel fields are in place.
            base.ReadFromMonitorGroup();

            // Link flags are derived from the monitors only after the channels are loaded; turning
            // the link on here copies channel 0 into indexes 1 and 2, which already match it in
            // the monitors.
            IsChannel13Linked = CalculateIsChannel13Linked();
            // The index-3 link is considered only on four-channel models and only if the first
            // link holds.
            IsChannel4Linked = ChannelCount == 4 ? CalculateIsChannel4Linked(IsChannel13Linked) : false;
            // Called again because the link setters skip it when their values did not change.
            ValidateUserInterface();
        }

        protected override void WriteToMonitorGroup()
        {
            // Common values are written first, then the per-channel flags and thresholds.
            base.WriteToMonitorGroup();

            for (int index = 0; index < ChannelCount; index++)
            {
                MonitorViewModel monitor = MonitorGroup.GetMonitorForChannel(index);

                // Assignment inside the condition: IsIncluded is stored from the UI flag and then
                // tested, so disabled channels are marked excluded and keep their previous
                // thresholds.
                if (monitor.IsIncluded = IsChannelEnabled[index].Item1())
                {
                    if (IsFieldSupported(Fields.Limit))
                    {
                        // Symmetric range: a limit of 5 writes LowerThreshold -5 and
                        // UpperThreshold 5; a null limit writes null to both.
                        monitor.DTO.LowerThreshold = !ChannelLimit[index].Item1().HasValue ? (float?)null : -ChannelLimit[index].Item1().Value;
                        monitor.DTO.UpperThreshold = ChannelLimit[index].Item1();
                    }

                    // Separate limits pass through the FromUI conversions and overwrite any values
                    // written above.
                    if (IsFieldSupported(Fields.LowerLimit)) monitor.DTO.LowerThreshold = ChannelLowerLimitFromUI(ChannelLowerLimit[index].Item1());
                    if (IsFieldSupported(Fields.UpperLimit)) monitor.DTO.UpperThreshold = ChannelUpperLimitFromUI(ChannelUpperLimit[index].Item1());
                    // Written again last, so when Limit is supported alongside lower/upper limits
                    // the symmetric range wins.
                    if (IsFieldSupported(Fields.Limit))
                    {
                        monitor.DTO.UpperThreshold = ChannelLimit[index].Item1();
                        monitor.DTO.LowerThreshold = !ChannelLimit[index].Item1().HasValue ? (float?)null : -ChannelLimit[index].Item1().Value;
                    } 
                }
            }
        }

        /// <summary>
        /// Picks the first channel whose monitor is currently included in the group, judged by the
        /// monitor and not the UI flags; returns null when no channel below ChannelCount is
        /// included.
        /// </summary>
        protected override MonitorViewModel GetMonitorToReadCommonFrom()
        {
            for (int index = 0; index < ChannelCount; index++)
            {
                MonitorViewModel monitor = MonitorGroup.GetMonitorForChannel(index);

                if (monitor.IsIncluded)
                {
                    return monitor;
                }
            }

            return null;
        }

        /// <summary>
        /// Gets the channels to write common values to
        /// </summary>
        protected override IEnumerable<MonitorViewModel> GetMonitorsToWriteCommonTo()
        {
            // Lazy iterator: the UI enabled flags are read when the caller enumerates, not when
            // this method is called.
            for (int i = 0; i < ChannelCount; i++)
            {
                if (IsChannelEnabled[i].Item1()) yield return MonitorGroup.GetMonitorForChannel(i);
            }
        }

        protected override Func<ValidationResult>[] ValidateChannelLimit(float? value, string propertyName)
        {
            // Routes a property name to the per-channel overload with that channel's current
            // enabled flag and index.
            switch (propertyName)
            {
                case Channel0LimitProperty:
                    return ValidateChannelLimit(value, IsChannel0Enabled, 0, propertyName);
                case Channel1LimitProperty:
                    return ValidateChannelLimit(value, IsChannel1Enabled, 1, propertyName);
                case Channel2LimitProperty:
                    return ValidateChannelLimit(value, IsChannel2Enabled, 2, propertyName);
                case Channel3LimitProperty:
                    return ValidateChannelLimit(value, IsChannel3Enabled, 3, propertyName);
            }

            // A property name that is not one of the four limit constants is rejected with an
            // exception.
            throw new NotImplementedException();
        }

        protected override Func<ValidationResult>[] ValidateChannelUpperLimit(float? value, string propertyName)
        {
            switch (propertyName)
            {
                case Channel0UpperLimitProperty:
                    return ValidateChannelUpperLimit(value, IsChannel0Enabled, 0, propertyName);
                case Channel1UpperLimitProperty:
                    return ValidateChannelUpperLimit(value, IsChannel1Enabled, 1, propertyName);
                case Channel2UpperLimitProperty:
                    return ValidateChannelUpperLimit(value, IsChannel2Enabled, 2, propertyName);
                case Channel3UpperLimitProperty:
                    return ValidateChannelUpperLimit(value, IsChannel3Enabled, 3, propertyName);
            }

            throw new NotImplementedException();
        }

        protected override Func<ValidationResult>[] ValidateChannelLowerLimit(float? value, string propertyName)
        {
            switch (propertyName)
            {
                case Channel0LowerLimitProperty:
                    return ValidateChannelLowerLimit(value, IsChannel0Enabled, 0, propertyName);
                case Channel1LowerLimitProperty:
                    return ValidateChannelLowerLimit(value, IsChannel1Enabled, 1, propertyName);
                case Channel2LowerLimitProperty:
                    return ValidateChannelLowerLimit(value, IsChannel2Enabled, 2, propertyName);
                case Channel3LowerLimitProperty:
                    return ValidateChannelLowerLimit(value, IsChannel3Enabled, 3, propertyName);
            }

            throw new NotImplementedException();
        }

        /// <summary>
        /// Enabled channels must have a value; disabled channels must be empty. The checks are
        /// returned as deferred functions evaluated by the caller, so they capture value and
        /// propertyName at call time.
        /// </summary>
        protected virtual Func<ValidationResult>[] ValidateChannelLimit(float? value, bool isEnabled, int channelIndex, string propertyName)
        {
            var validationRequests = isEnabled ?
                new Func<ValidationResult>[] { () => ValidateValueIsRequired(value, propertyName), } :
                new Func<ValidationResult>[] { () => ValidateValueIsEmpty(value, propertyName) };

            return validationRequests;
        }

        /// <summary>
        /// Since disabling a channel clears its limits to null, a disabled channel's limits
        /// normally pass the emptiness check.
        /// </summary>
        protected virtual Func<ValidationResult>[] ValidateChannelLowerLimit(float? value, bool isEnabled, int channelIndex, string propertyName)
        {
            var validationRequests = isEnabled ?
                new Func<ValidationResult>[] { () => ValidateValueIsRequired(value, propertyName), } :
                new Func<ValidationResult>[] { () => ValidateValueIsEmpty(value, propertyName) };

            return validationRequests;
        }

        protected virtual Func<ValidationResult>[] ValidateChannelUpperLimit(float? value, bool isEnabled, int channelIndex, string propertyName)
        {
            var validationRequests = isEnabled ?
                new Func<ValidationResult>[] { () => ValidateValueIsRequired(value, propertyName), } :
                new Func<ValidationResult>[] { () => ValidateValueIsEmpty(value, propertyName) };

            return validationRequests;
        }

        /// <summary>
        /// Raises PropertyChanged for each requested name that is a public instance property, each
        /// property at most once even if its name is repeated.
        /// </summary>
        protected void UpdatePropertyNotifications(params string[] propertyNames)
        {
            // Reflects on CurrentExceedanceViewModel rather than the runtime type, so a name that
            // is not a public instance property of that type is silently ignored.
            var properties = typeof(CurrentExceedanceViewModel)
                .GetProperties(System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance)
                .Where(p => propertyNames.Contains(p.Name))
                .ToList();

            foreach (var property in properties)
            {
                OnPropertyChanged(new PropertyChangedEventArgs(property.Name));
            }
        }

        #endregion

        #region Methods (Private)

        /// <summary>
        /// Derives read-only state from enabled and link flags; for example, with IsChannel13Linked
        /// on and channel 1 enabled, IsChannel1NotReadonly is false, so IsChannel1Readonly is true.
        /// </summary>
        private void ValidateUserInterface()
        {
            IsChannel0Readonly = !IsChannel0Enabled;
            IsChannel1NotReadonly = !IsChannel13Linked;
            IsChannel1Readonly = !(IsChannel1Enabled && IsChannel1NotReadonly);

            IsChannel2NotReadonly = !IsChannel13Linked;
            IsChannel2Readonly = !(IsChannel2Enabled && IsChannel2NotReadonly);

            // Index 3 is locked only by the index-3 link, not by IsChannel13Linked alone.
            IsChannel3NotReadonly = !IsChannel4Linked;
            IsChannel3Readonly = !(IsChannel3Enabled && IsChannel3NotReadonly);

            // Enabled flags may have changed, so bindings re-read IsValid.
            NotifyOfPropertyChange(() => IsValid);
        }

        private void UpdateLinkedChannelControls()
        {
            // Copies channel 0 to indexes 1–2, or 1–3 when the index-3 link is on; count 4 gives
            // indexes 1, 2, 3 and count 3 gives 1, 2.
            if (IsChannel13Linked)
            {
                int count = IsChannel4Linked ? 4 : 3;
                for (int index = 1; index < count; index++)
                {
                    // Enabled is copied before the limits because a flag change clears the
                    // target's limits; copying limits afterwards leaves them equal to channel 0's.
                    IsChannelEnabled[index].Item2(IsChannel0Enabled);
                    if (IsFieldSupported(Fields.Limit)) ChannelLimit[index].Item2(Channel0Limit);
                    if (IsFieldSupported(Fields.LowerLimit)) ChannelLowerLimit[index].Item2(Channel0LowerLimit);
                    if (IsFieldSupported(Fields.UpperLimit)) ChannelUpperLimit[index].Item2(Channel0UpperLimit);
                }
            }
            else
            {
                // Unlinking indexes 1–2 always drops the index-3 link too.
                IsChannel4Linked = false;
            }
        }

        /// <summary>
        /// True only if indexes 1 and 2 both match channel 0 on included flag and both thresholds,
        /// using exact equality where two nulls count as equal; returns false at the first
        /// mismatch.
        /// </summary>
        private bool CalculateIsChannel13Linked()
        {
            MonitorViewModel channelMonitor1 = MonitorGroup.GetMonitorForChannel(0);
            for (int index = 1; index <= 2; index++)
            {
                MonitorViewModel channelMonitor2 = MonitorGroup.GetMonitorForChannel(index);

                var isLinked = channelMonitor1.IsIncluded == channelMonitor2.IsIncluded &&
                               channelMonitor1.DTO.LowerThreshold == channelMonitor2.DTO.LowerThreshold &&
                               channelMonitor1.DTO.UpperThreshold == channelMonitor2.DTO.UpperThreshold;

                if (!isLinked)
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Requires the first link to hold and index 3 to match channel 0 on the same three values.
        /// </summary>
        private bool CalculateIsChannel4Linked(bool isChannel13Linked)
        {
            MonitorViewModel channelMonitor1 = MonitorGroup.GetMonitorForChannel(0);
            MonitorViewModel channelMonitor4 = MonitorGroup.GetMonitorForChannel(3);

            return isChannel13Linked && channelMonitor1.IsIncluded == channelMonitor4.IsIncluded &&
                   channelMonitor1.DTO.LowerThreshold == channelMonitor4.DTO.LowerThreshold &&
                   channelMonitor1.DTO.UpperThreshold == channelMonitor4.DTO.UpperThreshold;
        }

        #endregion
    }
}
