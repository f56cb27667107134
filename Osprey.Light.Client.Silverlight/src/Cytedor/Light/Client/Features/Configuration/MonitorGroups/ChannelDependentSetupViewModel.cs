/*
 * Backs a setup screen for a monitor group of up to four channels, holding per-channel enabled
 * flags, read-only flags and lower, upper or symmetric limits for the view to bind to.
 * ReadFromMonitorGroup fills these from each channel's monitor. It then checks whether indexes 1
 * and 2, and then index 3, match channel 0 in the stored monitor data and sets the link flags.
 * WriteToMonitorGroup copies the values back into the monitors of enabled channels. While a link
 * is on, UpdateLinkedChannelControls copies channel 0's state onto the follower channels, and
 * ValidateUserInterface recomputes the read-only flags and IsValid after each change. Assigning
 * float.Epsilon to a lower or upper limit clears it to null instead of storing it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using Osprey.Common.DataContracts;
using Caliburn.Micro;
using System.ComponentModel;

namespace Osprey.Light.Client.Features.Configuration.MonitorGroups
{
  /// <summary>
  /// Derived classes decide through IsFieldSupported which of Limit, LowerLimit and UpperLimit
  /// apply, and every per-channel read, write, clear and copy here is gated on that check.
  /// </summary>
  public abstract class ChannelDependentSetupViewModel : SetupViewModel
  {
    #region API

    /// <summary>
    /// These strings must match the property names exactly, because the ValidateChannel* overrides
    /// switch on the property name passed in to find the channel's enabled flag and index; a name
    /// that matches no case throws NotImplementedException.
    /// </summary>
    public const string Channel0LowerLimitProperty = "Channel0LowerLimit";
    public const string Channel1LowerLimitProperty = "Channel1LowerLimit";
    public const string Channel2LowerLimitProperty = "Channel2LowerLimit";
    public const string Channel3LowerLimitProperty = "Channel3LowerLimit";
    public const string Channel0UpperLimitProperty = "Channel0UpperLimit";
    public const string Channel1UpperLimitProperty = "Channel1UpperLimit";
    public const string Channel2UpperLimitProperty = "Channel2UpperLimit";
    public const string Channel3UpperLimitProperty = "Channel3UpperLimit";
    /// <summary>
    /// Private, unlike the lower and upper names, and used only as case labels in
    /// ValidateChannelLimit.
    /// </summary>
    private const string Channel0LimitProperty = "Channel0Limit";
    private const string Channel1LimitProperty = "Channel1Limit";
    private const string Channel2LimitProperty = "Channel2Limit";
    private const string Channel3LimitProperty = "Channel3Limit";
    #endregion


    /// <summary>
    /// Bounds the read, write and common-monitor loops; the tuple arrays and per-channel properties
    /// always hold four entries, so this must stay at most 4, and index 3 is only checked for
    /// linking when it is exactly 4.
    /// </summary>
    public int ChannelCount = 4;
    #region CAB
    /// <summary>
    /// True when the channels at indexes 1 and 2 follow channel 0; set from
    /// CalculateIsChannel13Linked on read or by the view.
    /// </summary>
    bool _isChannel13Linked;
    public bool IsChannel13Linked
    {
      get { return _isChannel13Linked; }
      set
      {
        if (_isChannel13Linked != value)
        {
          _isChannel13Linked = value;
          // Channel 0 is copied onto the followers before ValidateUserInterface, so the read-only
          // flags come from the copied enabled states; turning the link off also resets
          // IsChannel4Linked through the else branch of UpdateLinkedChannelControls.
          UpdateLinkedChannelControls();
          ValidateUserInterface();
          NotifyOfPropertyChange(() => IsChannel13Linked);
        }
      }
    }

    /// <summary>
    /// Extends the link to index 3 and holds only while IsChannel13Linked is true. Setting it true
    /// while unlinked is undone at once: the nested UpdateLinkedChannelControls sets it back to
    /// false, and the repeated assignment stops at the equality check.
    /// </summary>
    bool _isChannel4Linked;
    public bool IsChannel4Linked
    {
      get { return _isChannel4Linked; }
      set
      {
        if (_isChannel4Linked != value)
        {
          _isChannel4Linked = value;
          UpdateLinkedChannelControls();
          ValidateUserInterface();
          NotifyOfPropertyChange(() => IsChannel4Linked);
        }
      }
    }

    bool _isChannel0Enabled;
    public bool IsChannel0Enabled
    {
      get { return _isChannel0Enabled; }
      set
      {
        if (_isChannel0Enabled != value)
        {
          // Limits are cleared before the flag is stored, so the clearing setters still see the
          // old enabled state: switching off runs Validate on the sentinel, while switching on
          // skips it. A limit is cleared when it holds a value or when it holds an error, so an
          // error left from a rejected entry is reset too.
          if (IsFieldSupported(Fields.LowerLimit))
          {
            if (PropertyHasErrors(Channel0LowerLimitProperty) || Channel0LowerLimit.HasValue)
            {
              Channel0LowerLimit = float.Epsilon;
            }
          }
          if (IsFieldSupported(Fields.UpperLimit))
          {
            if (PropertyHasErrors(Channel0UpperLimitProperty) || Channel0UpperLimit.HasValue)
            {
              Channel0UpperLimit = float.Epsilon;
            }
          }
          _isChannel0Enabled = value;
          // Only channel 0's enabled setter pushes its state to the linked channels; the setters
          // for indexes 1 to 3 skip UpdateLinkedChannelControls.
          UpdateLinkedChannelControls();
          ValidateUserInterface();
        }
        // Raised even when the value is unchanged, so assigning the same flag still refreshes the
        // binding.
        NotifyOfPropertyChange(() => IsChannel0Enabled);
      }
    }

    bool _isChannel1Enabled;
    public bool IsChannel1Enabled
    {
      get { return _isChannel1Enabled; }
      set
      {
        if (_isChannel1Enabled != value)
        {
          // Same clearing and ordering as channel 0, without propagation; while linked,
          // UpdateLinkedChannelControls calls this setter with channel 0's flag.
          if (IsFieldSupported(Fields.LowerLimit))
          {
            if (PropertyHasErrors(Channel1LowerLimitProperty) || Channel1LowerLimit.HasValue)
            {
              Channel1LowerLimit = float.Epsilon;
            }
          }
          if (IsFieldSupported(Fields.UpperLimit))
          {
            if (PropertyHasErrors(Channel1UpperLimitProperty) || Channel1UpperLimit.HasValue)
            {
              Channel1UpperLimit = float.Epsilon;
            }
          }
          _isChannel1Enabled = value;
          ValidateUserInterface();
        }
        NotifyOfPropertyChange(() => IsChannel1Enabled);
      }
    }

    bool _isChannel2Enabled;
    public bool IsChannel2Enabled
    {
      get { return _isChannel2Enabled; }
      set
      {
        if (_isChannel2Enabled != value)
        {
          // Same steps as channel 1: clear the limits under the old state, store the flag, then
          // recompute the read-only flags.
          if (IsFieldSupported(Fields.LowerLimit))
          {
            if (PropertyHasErrors(Channel2LowerLimitProperty) || Channel2LowerLimit.HasValue)
            {
              Channel2LowerLimit = float.Epsilon;
            }
          }
          if (IsFieldSupported(Fields.UpperLimit))
          {
            if (PropertyHasErrors(Channel2UpperLimitProperty) || Channel2UpperLimit.HasValue)
            {
              Channel2UpperLimit = float.Epsilon;
            }
          }
          _isChannel2Enabled = value;
          ValidateUserInterface();
        }
        NotifyOfPropertyChange(() => IsChannel2Enabled);
      }
    }

    bool _isChannel3Enabled;
    public bool IsChannel3Enabled
    {
      get { return _isChannel3Enabled; }
      set
      {
        if (_isChannel3Enabled != value)
        {
          // Index 3 follows channel 0 only through IsChannel4Linked, but its enabled setter
          // behaves like those of indexes 1 and 2.
          if (IsFieldSupported(Fields.LowerLimit))
          {
            if (PropertyHasErrors(Channel3LowerLimitProperty) || Channel3LowerLimit.HasValue)
            {
              Channel3LowerLimit = float.Epsilon;
            }
          }
          if (IsFieldSupported(Fields.UpperLimit))
          {
            if (PropertyHasErrors(Channel3UpperLimitProperty) || Channel3UpperLimit.HasValue)
            {
              Channel3UpperLimit = float.Epsilon;
            }
          }
          _isChannel3Enabled = value;
          ValidateUserInterface();
        }
        NotifyOfPropertyChange(() => IsChannel3Enabled);
      }
    }

    /// <summary>
    /// Written only by ValidateUserInterface and true whenever channel 0 is disabled; channel 0 has
    /// no NotReadonly counterpart because it never follows another channel.
    /// </summary>
    bool _isChannel0Readonly;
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
    /// Holds the negation of IsChannel13Linked; the setter is public, but ValidateUserInterface
    /// overwrites the value on its next run.
    /// </summary>
    bool _isChannel1NotReadonly;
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

    bool _isChannel2NotReadonly;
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

    /// <summary>
    /// Tracks the negation of IsChannel4Linked rather than IsChannel13Linked, because index 3
    /// follows channel 0 only under the second link.
    /// </summary>
    bool _isChannel3NotReadonly;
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
    /// True when the channel is disabled or follows channel 0; for example, enabled and linked
    /// gives NotReadonly false and so Readonly true.
    /// </summary>
    bool _isChannel1Readonly;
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

    bool _isChannel2Readonly;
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

    bool _isChannel3Readonly;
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
    #endregion

    /// <summary>
    /// Requires at least one enabled channel on top of the base checks; the count runs over all
    /// four tuples, not only the first ChannelCount.
    /// </summary>
    public override bool IsValid
    {
      get
      {
        return base.IsValid && IsChannelEnabled.Count(t => t.Item1()) > 0;
      }
    }

    /// <summary>
    /// With IsUpperLimitSelected, at least one of the two stays true, because clearing one forces
    /// the other on. The setter has no equality check, so every assignment raises all five
    /// notifications again.
    /// </summary>
    bool _isLowerLimitSelected = true;
    public bool IsLowerLimitSelected
    {
      get { return _isLowerLimitSelected; }
      set
      {
        _isLowerLimitSelected = value;
        if (!_isLowerLimitSelected)
        {
          if (!IsUpperLimitSelected)
          {
            // This cannot recurse back, because the upper setter touches this property only while
            // upper is being turned off, and here it is being turned on.
            IsUpperLimitSelected = true;
          }
          // Clears all four lower limits through the float.Epsilon sentinel, validating only on
          // enabled channels.
          Channel0LowerLimit = float.Epsilon;
          Channel1LowerLimit = float.Epsilon;
          Channel2LowerLimit = float.Epsilon;
          Channel3LowerLimit = float.Epsilon;
        }
        NotifyOfPropertyChange(() => IsLowerLimitSelected);
        // The read-only flags are notified although this setter leaves their stored values as they
        // were.
        NotifyOfPropertyChange(() => IsChannel0Readonly);
        NotifyOfPropertyChange(() => IsChannel1Readonly);
        NotifyOfPropertyChange(() => IsChannel2Readonly);
        NotifyOfPropertyChange(() => IsChannel3Readonly);
      }
    }

    bool _isUpperLimitSelected = true;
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
          // Mirror of the lower case: all four upper limits are cleared through the sentinel.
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

    /// <summary>
    /// The attribute names a validation method on SetupViewModel. When Validate returns false, the
    /// stored value stays as it was, but the change notification below still fires.
    /// </summary>
    [CustomValidation(typeof(SetupViewModel), "ValidateChannelLowerLimit")]
    public float? Channel0LowerLimit
    {
      get { return _channel0LowerLimit; }
      set
      {
        // float.Epsilon is the clear sentinel; any other value, null included, takes the
        // validating path, since null already compares unequal to float.Epsilon.
        if (value == null || value != float.Epsilon)
        {
          if (Validate(value, () => Channel0LowerLimit))
          {
            if (_channel0LowerLimit != value)
            {
              _channel0LowerLimit = value;
              // Only channel 0's limit setters propagate, copying the new value onto whichever
              // channels are linked.
              UpdateLinkedChannelControls();
            }
          }
        }
        else
        {
          // Validation on clear runs only when the channel is enabled. The field becomes null
          // either way, and a clear does not propagate to linked channels.
          if (IsChannel0Enabled)
          {
            Validate(value, () => Channel0LowerLimit);
          }
          _channel0LowerLimit = null;
        }
        NotifyOfPropertyChange(() => Channel0LowerLimit);
      }
    }
    float? _channel0LowerLimit;

    [CustomValidation(typeof(SetupViewModel), "ValidateChannelUpperLimit")]
    public float? Channel0UpperLimit
    {
      get { return _channel0UpperLimit; }
      set
      {
        if (value == null || value != float.Epsilon)
        {
          if (Validate(value, () => Channel0UpperLimit))
          {
            if (_channel0UpperLimit != value)
            {
              _channel0UpperLimit = value;
              UpdateLinkedChannelControls();
            }
          }
        }
        else
        {
          if (IsChannel0Enabled)
          {
            Validate(value, () => Channel0UpperLimit);
          }
          _channel0UpperLimit = null;
        }
        NotifyOfPropertyChange(() => Channel0UpperLimit);
      }
    }
    float? _channel0UpperLimit;

    /// <summary>
    /// A symmetric limit that WriteToMonitorGroup stores as UpperThreshold, with its negation as
    /// LowerThreshold; it has no clear sentinel, so null is validated and stored like any other
    /// value.
    /// </summary>
    [CustomValidation(typeof(SetupViewModel), "ValidateChannelLimit")]
    public float? Channel0Limit
    {
      get { return _channel0Limit; }
      set
      {
        if (Validate(value, () => Channel0Limit))
        {
          // Compares through the getter, which reads the same backing field.
          if (Channel0Limit != value)
          {
            _channel0Limit = value;
            UpdateLinkedChannelControls();
          }
        }
        NotifyOfPropertyChange(() => Channel0Limit);
      }
    }
    float? _channel0Limit;

    /// <summary>
    /// Same as channel 0's lower limit minus the propagation; while linked,
    /// UpdateLinkedChannelControls writes channel 0's value here, skipping null.
    /// </summary>
    [CustomValidation(typeof(SetupViewModel), "ValidateChannelLowerLimit")]
    public float? Channel1LowerLimit
    {
      get { return _channel1LowerLimit; }
      set
      {
        if (value == null || value != float.Epsilon)
        {
          if (Validate(value, () => Channel1LowerLimit))
          {
            if (_channel1LowerLimit != value)
            {
              _channel1LowerLimit = value;
            }
          }
        }
        else
        {
          if (IsChannel1Enabled)
          {
            Validate(value, () => Channel1LowerLimit);
          }
          _channel1LowerLimit = null;
        }
        NotifyOfPropertyChange(() => Channel1LowerLimit);
      }
    }
    float? _channel1LowerLimit;

    /// <summary>
    /// Same pattern as the lower limit; clearing validates only while IsChannel1Enabled is true.
    /// </summary>
    [CustomValidation(typeof(SetupViewModel), "ValidateChannelUpperLimit")]
    public float? Channel1UpperLimit
    {
      get { return _channel1UpperLimit; }
      set
      {
        if (value == null || value != float.Epsilon)
        {
          if (Validate(value, () => Channel1UpperLimit))
          {
            if (_channel1UpperLimit != value)
            {
              _channel1UpperLimit = value;
            }
          }
        }
        else
        {
          if (IsChannel1Enabled)
          {
            Validate(value, () => Channel1UpperLimit);
          }
          _channel1UpperLimit = null;
        }
        NotifyOfPropertyChange(() => Channel1UpperLimit);
      }
    }
    float? _channel1UpperLimit;

    /// <summary>
    /// Receives channel 0's symmetric limit while linked, with null passed through, unlike the
    /// lower and upper limits.
    /// </summary>
    [CustomValidation(typeof(SetupViewModel), "ValidateChannelLimit")]
    public float? Channel1Limit
    {
      get { return _channel1Limit; }
      set
      {
        if (Validate(value, () => Channel1Limit))
        {
          if (Channel1Limit != value)
          {
            _channel1Limit = value;
          }
        }
        NotifyOfPropertyChange(() => Channel1Limit);
      }
    }
    float? _channel1Limit;

    /// <summary>
    /// Index 2 is a follower under IsChannel13Linked, just like index 1.
    /// </summary>
    [CustomValidation(typeof(SetupViewModel), "ValidateChannelLowerLimit")]
    public float? Channel2LowerLimit
    {
      get { return _channel2LowerLimit; }
      set
      {
        if (value == null || value != float.Epsilon)
        {
          if (Validate(value, () => Channel2LowerLimit))
          {
            if (_channel2LowerLimit != value)
            {
              _channel2LowerLimit = value;
            }
          }
        }
        else
        {
          if (IsChannel2Enabled)
          {
            Validate(value, () => Channel2LowerLimit);
          }
          _channel2LowerLimit = null;
        }
        NotifyOfPropertyChange(() => Channel2LowerLimit);
      }
    }
    float? _channel2LowerLimit;

    [CustomValidation(typeof(SetupViewModel), "ValidateChannelUpperLimit")]
    public float? Channel2UpperLimit
    {
      get { return _channel2UpperLimit; }
      set
      {
        if (value == null || value != float.Epsilon)
        {
          if (Validate(value, () => Channel2UpperLimit))
          {
            if (_channel2UpperLimit != value)
            {
              _channel2UpperLimit = value;
            }
          }
        }
        else
        {
          if (IsChannel2Enabled)
          {
            Validate(value, () => Channel2UpperLimit);
          }
          _channel2UpperLimit = null;
        }
        NotifyOfPropertyChange(() => Channel2UpperLimit);
      }
    }
    float? _channel2UpperLimit;

    [CustomValidation(typeof(SetupViewModel), "ValidateChannelLimit")]
    public float? Channel2Limit
    {
      get { return _channel2Limit; }
      set
      {
        if (Validate(value, () => Channel2Limit))
        {
          if (Channel2Limit != value)
          {
            _channel2Limit = value;
          }
        }
        NotifyOfPropertyChange(() => Channel2Limit);
      }
    }
    float? _channel2Limit;

    /// <summary>
    /// Index 3 receives channel 0's value only while IsChannel4Linked is also on.
    /// </summary>
    [CustomValidation(typeof(SetupViewModel), "ValidateChannelLowerLimit")]
    public float? Channel3LowerLimit
    {
      get { return _channel3LowerLimit; }
      set
      {
        if (value == null || value != float.Epsilon)
        {
          if (Validate(value, () => Channel3LowerLimit))
          {
            if (_channel3LowerLimit != value)
            {
              _channel3LowerLimit = value;
            }
          }
        }
        else
        {
          if (IsChannel3Enabled)
          {
            Validate(value, () => Channel3LowerLimit);
          }
          _channel3LowerLimit = null;
        }
        NotifyOfPropertyChange(() => Channel3LowerLimit);
      }
    }
    float? _channel3LowerLimit;

    [CustomValidation(typeof(SetupViewModel), "ValidateChannelUpperLimit")]
    public float? Channel3UpperLimit
    {
      get { return _channel3UpperLimit; }
      set
      {
        if (value == null || value != float.Epsilon)
        {
          if (Validate(value, () => Channel3UpperLimit))
          {
            if (_channel3UpperLimit != value)
            {
              _channel3UpperLimit = value;
            }
          }
        }
        else
        {
          if (IsChannel3Enabled)
          {
            Validate(value, () => Channel3UpperLimit);
          }
          _channel3UpperLimit = null;
        }
        NotifyOfPropertyChange(() => Channel3UpperLimit);
      }
    }
    float? _channel3UpperLimit;

    [CustomValidation(typeof(SetupViewModel), "ValidateChannelLimit")]
    public float? Channel3Limit
    {
      get { return _channel3Limit; }
      set
      {
        if (Validate(value, () => Channel3Limit))
        {
          if (Channel3Limit != value)
          {
            _channel3Limit = value;
          }
        }
        NotifyOfPropertyChange(() => Channel3Limit);
      }
    }
    float? _channel3Limit;

    /// <summary>
    /// Getter and setter pairs indexed by channel, so loops can read or write channel N without a
    /// switch; the setters go through the public properties and so run their validation and side
    /// effects.
    /// </summary>
    protected Tuple<Func<bool>, Action<bool>>[] IsChannelEnabled { get; set; }

    /// <summary>
    /// The lower and upper setters ignore null, so writing null through these arrays leaves the
    /// current value in place, whereas ChannelLimit's setters pass null through.
    /// </summary>
    protected Tuple<Func<float?>, Action<float?>>[] ChannelLowerLimit { get; set; }

    protected Tuple<Func<float?>, Action<float?>>[] ChannelUpperLimit { get; set; }

    protected Tuple<Func<float?>, Action<float?>>[] ChannelLimit { get; set; }

    public ChannelDependentSetupViewModel()
    {
      // All four arrays always hold four entries in channel order, whatever ChannelCount is.
      IsChannelEnabled = new Tuple<Func<bool>, Action<bool>>[]
      {
        new Tuple<Func<bool>, Action<bool>>
        (
          () => IsChannel0Enabled, v => IsChannel0Enabled = v
        ),
        new Tuple<Func<bool>, Action<bool>>
        (
          () => IsChannel1Enabled, v => IsChannel1Enabled = v
        ),
        new Tuple<Func<bool>, Action<bool>>
        (
          () => IsChannel2Enabled, v => IsChannel2Enabled = v
        ),
        new Tuple<Func<bool>, Action<bool>>
        (
          () => IsChannel3Enabled, v => IsChannel3Enabled = v
        ),
      };

      ChannelLowerLimit = new Tuple<Func<float?>, Action<float?>>[]
      {
        new Tuple<Func<float?>, Action<float?>>
        (
          () => Channel0LowerLimit, v => { if (v != null) Channel0LowerLimit = v; }
        ),
        new Tuple<Func<float?>, Action<float?>>
        (
          () => Channel1LowerLimit, v => { if (v != null) Channel1LowerLimit = v; }
        ),
        new Tuple<Func<float?>, Action<float?>>
        (
          () => Channel2LowerLimit, v => { if (v != null) Channel2LowerLimit = v; }
        ),
        new Tuple<Func<float?>, Action<float?>>
        (
          () => Channel3LowerLimit, v => { if (v != null) Channel3LowerLimit = v; }
        ),
      };

      ChannelUpperLimit = new Tuple<Func<float?>, Action<float?>>[]
      {
        new Tuple<Func<float?>, Action<float?>>
        (
          () => Channel0UpperLimit, v => { if (v != null) Channel0UpperLimit = v; }
        ),
        new Tuple<Func<float?>, Action<float?>>
        (
          () => Channel1UpperLimit, v => { if (v != null) Channel1UpperLimit = v; }
        ),
        new Tuple<Func<float?>, Action<float?>>
        (
          () => Channel2UpperLimit, v => { if (v != null) Channel2UpperLimit = v; }
        ),
        new Tuple<Func<float?>, Action<float?>>
        (
          () => Channel3UpperLimit, v => { if (v != null) Channel3UpperLimit = v; }
        ),
      };

      ChannelLimit = new Tuple<Func<float?>, Action<float?>>[]
      {
        new Tuple<Func<float?>, Action<float?>>
        (
          () => Channel0Limit, v => Channel0Limit = v
        ),
        new Tuple<Func<float?>, Action<float?>>
        (
          () => Channel1Limit, v => Channel1Limit = v
        ),
        new Tuple<Func<float?>, Action<float?>>
        (
          () => Channel2Limit, v => Channel2Limit = v
        ),
        new Tuple<Func<float?>, Action<float?>>
        (
          () => Channel3Limit, v => Channel3Limit = v
        ),
      };
    }

    /// <summary>
    /// Loads each channel from its monitor, then derives the link flags from the monitors' stored
    /// thresholds rather than from the UI values.
    /// </summary>
    protected override void ReadFromMonitorGroup()
    {
      for (int channelIndex = 0; channelIndex < ChannelCount; channelIndex++)
      {
        var monitor = MonitorGroup.GetMonitorForChannel(channelIndex);
        // Going through the enabled setter runs its clearing logic, so a channel whose flag flips
        // loses its previous limits before the new ones load; for channel 0 it also propagates,
        // using the link flags left from before.
        IsChannelEnabled[channelIndex].Item2(monitor.IsIncluded);
        if (IsFieldSupported(Fields.Limit))
        {
          // The symmetric limit is taken from UpperThreshold only, since the lower threshold is
          // written as its negation.
          ChannelLimit[channelIndex].Item2(monitor.DTO.UpperThreshold);
        }
        if (IsFieldSupported(Fields.LowerLimit))
        {
          // A null from ChannelLowerLimitToUI is dropped by the tuple setter and leaves the
          // previous value in place.
          ChannelLowerLimit[channelIndex].Item2(ChannelLowerLimitToUI(monitor.DTO.LowerThreshold));
        }
        if (IsFieldSupported(Fields.UpperLimit))
        {
          ChannelUpperLimit[channelIndex].Item2(ChannelUpperLimitToUI(monitor.DTO.UpperThreshold));
        }
        if (IsFieldSupported(Fields.Limit))
        {
          ChannelLimit[channelIndex].Item2(monitor.DTO.UpperThreshold);
        }
      }

      base.ReadFromMonitorGroup();

      // IsChannel13Linked is set first because the index 3 check requires it, and setting it true
      // copies channel 0 onto indexes 1 and 2. For example, if indexes 0 to 3 all share the
      // included state and thresholds, both flags end true and indexes 1 to 3 become read-only.
      IsChannel13Linked = CalculateIsChannel13Linked();
      // With fewer than four channels, index 3 never links.
      IsChannel4Linked = ChannelCount == 4 ? CalculateIsChannel4Linked(IsChannel13Linked) : false;

      // Recomputes the read-only flags once more after both link flags are final.
      ValidateUserInterface();
    }

    /// <summary>
    /// Base settings are written first, then each channel's included flag and thresholds.
    /// </summary>
    protected override void WriteToMonitorGroup()
    {
      base.WriteToMonitorGroup();

      
      for (int channelIndex = 0; channelIndex < ChannelCount; channelIndex++)
      {
        var monitor = MonitorGroup.GetMonitorForChannel(channelIndex);

        
        // The assignment inside the condition stores the enabled flag on the monitor and also
        // tests it; disabled channels keep whatever thresholds they already had.
        if (monitor.IsIncluded = IsChannelEnabled[channelIndex].Item1())
        {
          if (IsFieldSupported(Fields.Limit))
          {
            // Negating a nullable float keeps null as null; for example, a limit of 5 writes a
            // lower threshold of -5 and an upper threshold of 5.
            monitor.DTO.LowerThreshold = -ChannelLimit[channelIndex].Item1();
            monitor.DTO.UpperThreshold = ChannelLimit[channelIndex].Item1();

          }
          // When Limit is supported as well, the last Limit block overwrites both of these writes
          // with the symmetric pair.
          if (IsFieldSupported(Fields.LowerLimit))
          {
            monitor.DTO.LowerThreshold = ChannelLowerLimitFromUI(ChannelLowerLimit[channelIndex].Item1());
          }
          if (IsFieldSupported(Fields.UpperLimit))
          {
            monitor.DTO.UpperThreshold = ChannelUpperLimitFromUI(ChannelUpperLimit[channelIndex].Item1());
          }
          if (IsFieldSupported(Fields.Limit))
          {
            monitor.DTO.UpperThreshold = ChannelLimit[channelIndex].Item1();
            monitor.DTO.LowerThreshold = -ChannelLimit[channelIndex].Item1();
          }
        }
      }
    }

    protected override MonitorViewModel GetMonitorToReadCommonFrom()
    {
      // Returns the first channel in index order whose monitor is included, or null when none is;
      // it reads the monitors' flags, not the view's enabled flags.
      foreach (var channelIndex in Enumerable.Range(0, ChannelCount))
      {
        var monitor = MonitorGroup.GetMonitorForChannel(channelIndex);
        if (monitor.IsIncluded)
        {
          return monitor;
        }
      }
      return null;
    }

    protected override IEnumerable<MonitorViewModel> GetMonitorsToWriteCommonTo()
    {
      // This is a lazy iterator, so each enabled flag is read only as the caller reaches that
      // channel.
      for (int channelIndex = 0; channelIndex < ChannelCount; channelIndex++)
      {
        if (IsChannelEnabled[channelIndex].Item1())
        {
          yield return MonitorGroup.GetMonitorForChannel(channelIndex);
        }
      }
    }

    /// <summary>
    /// Maps the property name to its channel's enabled flag and index, then calls the virtual
    /// overload below, which derived classes can override.
    /// </summary>
    protected override Func<ValidationResult>[] ValidateChannelLimit(float? value, string propertyName)
    {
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
        default:
          // Reached for any name outside the four constants, such as a new limit property that is
          // not listed here.
          throw new NotImplementedException();
      }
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
        default:
          throw new NotImplementedException();
      }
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
        default:
          throw new NotImplementedException();
      }
    }

    /// <summary>
    /// An enabled channel must have a value and a disabled one must have none; the returned
    /// delegates capture the value and run only when invoked. channelIndex is unused in this base
    /// version.
    /// </summary>
    protected virtual Func<ValidationResult>[] ValidateChannelLimit(float? value, bool isEnabled, int channelIndex, string propertyName)
    {
      if (isEnabled)
      {
        return new Func<ValidationResult>[]
        {
          () => ValidateValueIsRequired(value, propertyName)
        };
      }

      return new Func<ValidationResult>[]
      {
        () => ValidateValueIsEmpty(value, propertyName)
      };
    }

    /// <summary>
    /// Same rule for lower limits: required while the channel is enabled, empty otherwise.
    /// </summary>
    protected virtual Func<ValidationResult>[] ValidateChannelLowerLimit(float? value, bool isEnabled, int channelIndex, string propertyName)
    {
      if (isEnabled)
      {
        return new Func<ValidationResult>[]
        {
          () => ValidateValueIsRequired(value, propertyName)
        };
      }
      
      return new Func<ValidationResult>[]
      {
        () => ValidateValueIsEmpty(value, propertyName)
      };
    }

    /// <summary>
    /// Same rule for upper limits.
    /// </summary>
    protected virtual Func<ValidationResult>[] ValidateChannelUpperLimit(float? value, bool isEnabled, int channelIndex, string propertyName)
    {
      if (isEnabled)
      {
        return new Func<ValidationResult>[]
        {
          () => ValidateValueIsRequired(value, propertyName)
        };
      }
      
      return new Func<ValidationResult>[]
      {
        () => ValidateValueIsEmpty(value, propertyName)
      };
    }

    /// <summary>
    /// Raises PropertyChanged for each given name that is a public instance property of
    /// CurrentExceedanceViewModel. Names that match none are dropped, and a name repeated in the
    /// arguments fires only once, because the loop runs over the matched properties.
    /// </summary>
    protected void UpdatePropertyNotifications(params string[] propertyNames)
    {
      var properties = typeof(CurrentExceedanceViewModel)
        .GetProperties(BindingFlags.Instance | BindingFlags.Public)
        .Where(p => propertyNames.Contains(p.Name))
        .ToList();
      foreach (PropertyInfo property in properties)
      {
        base.OnPropertyChanged(new PropertyChangedEventArgs(property.Name));
      }
    }

    void ValidateUserInterface()
    {
      // A channel is read-only when it is disabled or when it follows channel 0; this runs after
      // every enabled or link change.
      IsChannel0Readonly = !IsChannel0Enabled;

      IsChannel1NotReadonly = !IsChannel13Linked;
      IsChannel1Readonly = !IsChannel1Enabled || !IsChannel1NotReadonly;

      IsChannel2NotReadonly = !IsChannel13Linked;
      IsChannel2Readonly = !IsChannel2Enabled || !IsChannel2NotReadonly;

      // Index 3 depends on IsChannel4Linked, not on IsChannel13Linked.
      IsChannel3NotReadonly = !IsChannel4Linked;
      IsChannel3Readonly = !IsChannel3Enabled || !IsChannel3NotReadonly;

      // Refreshed here because the count of enabled channels that IsValid checks may have changed.
      NotifyOfPropertyChange(() => IsValid);
    }

    /// <summary>
    /// Copies channel 0's enabled flag and values onto the followers. For example, with both links
    /// on, lastLinkedChannelIndex is 4 and indexes 1, 2 and 3 are written; with only the first link
    /// on, it is 3 and only indexes 1 and 2 are written.
    /// </summary>
    void UpdateLinkedChannelControls()
    {
      if (IsChannel13Linked)
      {
        int lastLinkedChannelIndex = IsChannel4Linked ? 4 : 3;
        for (int channelIndex = 1; channelIndex < lastLinkedChannelIndex; channelIndex++)
        {
          // Follower setters do not call back into this method, so the copy does not recurse; a
          // flipped follower flag clears that channel's limits before the values below are copied
          // in.
          IsChannelEnabled[channelIndex].Item2(IsChannel0Enabled);

          if (IsFieldSupported(Fields.Limit))
          {
            ChannelLimit[channelIndex].Item2(Channel0Limit);
          }
          if (IsFieldSupported(Fields.LowerLimit))
          {
            // A null on channel 0 is not copied, because the lower and upper tuple setters skip
            // null.
            ChannelLowerLimit[channelIndex].Item2(Channel0LowerLimit);
          }
          if (IsFieldSupported(Fields.UpperLimit))
          {
            ChannelUpperLimit[channelIndex].Item2(Channel0UpperLimit);
          }
        }
      }
      else
      {
        // The second link cannot hold without the first; the IsChannel4Linked setter calls back
        // here, and the repeated false assignment stops at its equality check.
        IsChannel4Linked = false;
      }
    }

    bool CalculateIsChannel13Linked()
    {
      // Determine if channels 1, 2, and 3 are configured identically.
      // We'll compare the first channel and the rest to it.

      MonitorViewModel referenceMonitor = MonitorGroup.GetMonitorForChannel(0);
      // Range(1, 2) yields indexes 1 and 2; index 3 is compared separately in
      // CalculateIsChannel4Linked.
      foreach (int channelIndex in Enumerable.Range(1, 2))
      {
        MonitorViewModel monitor = MonitorGroup.GetMonitorForChannel(channelIndex);

        // Uses exact equality on the nullable thresholds, so two nulls match but any numeric
        // difference breaks the link.
        if (referenceMonitor.IsIncluded != monitor.IsIncluded ||
          referenceMonitor.DTO.LowerThreshold != monitor.DTO.LowerThreshold ||
          referenceMonitor.DTO.UpperThreshold != monitor.DTO.UpperThreshold)
        {
          return false;
        }
      }
      return true;
    }

    bool CalculateIsChannel4Linked(bool isChannel13Linked)
    {
      // Determine if channel 4 is configured identically to channel 1.

      MonitorViewModel monitor1 = MonitorGroup.GetMonitorForChannel(0);
      MonitorViewModel monitor4 = MonitorGroup.GetMonitorForChannel(3);

      // Short-circuits to false when the first link is off, without looking at index 3.
      return
        (isChannel13Linked) &&
        (monitor1.IsIncluded == monitor4.IsIncluded) &&
        (monitor1.DTO.LowerThreshold == monitor4.DTO.LowerThreshold) &&
        (monitor1.DTO.UpperThreshold == monitor4.DTO.UpperThreshold);
    }
  }
}
