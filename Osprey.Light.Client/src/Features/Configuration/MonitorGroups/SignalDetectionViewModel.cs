/*
 * Edits signal detection as one detection limit plus a flag saying whether it is an upper or a
 * lower limit. Reading lets the base class fill both channel limits first and then picks one of
 * them; writing puts the limit on one side and clears the other before the base write runs.
 * Neither channel limit is checked, since both validators only pass.
 */
using Osprey.Common.DataContracts;
using System;
using System.ComponentModel.DataAnnotations;


namespace Osprey.Light.Client.Features.Configuration.MonitorGroups
{
    public class SignalDetectionViewModel : ChannelIndependentSetupViewModel {
    // Field
    private bool _isUpperLimit;

    public SignalDetectionViewModel() {

    }

      public SignalDetectionViewModel(InstrumentAbilities instrumentAbilities)
          : base(instrumentAbilities) {
      }

    // Properties
    public bool IsUpperLimit {
      get { return _isUpperLimit; }
      set {
        _isUpperLimit = value;
        this.NotifyOfPropertyChange(() => IsUpperLimit);
      }
    }

    protected override Fields GetSupportedFields()
    {
      return Fields.LowerLimit | Fields.UpperLimit | Fields.Hysteresis | Fields.Diagnostics;
    }

    protected override void ReadFromMonitorGroup()
    {
      base.ReadFromMonitorGroup();

      // An upper limit wins if both are set; with neither set, the flag is false and the lower
      // limit, possibly null, is used.
      if (ChannelUpperLimit.HasValue)
      {
        IsUpperLimit = true;
        DetectionLimit = ChannelUpperLimit;
      }
      else {
        IsUpperLimit = false;
        DetectionLimit = ChannelLowerLimit;
      }
      
    }

    protected override void WriteToMonitorGroup()
    {
      if (IsUpperLimit)
      {
        ChannelUpperLimit = DetectionLimit;
        ChannelLowerLimit = null;
      }
      else 
      {
        ChannelLowerLimit = DetectionLimit;
        ChannelUpperLimit = null;
      }

      // Runs last so the base class sees the limits set above.
      base.WriteToMonitorGroup();
    }

      /// <summary>
      /// One check that always succeeds, so any lower limit, null included, is accepted.
      /// </summary>
      protected override Func<ValidationResult>[] ValidateChannelLowerLimit(float? value, string propertyName)
      {
          return new Func<ValidationResult>[]
          {
            () =>
            {
                return ValidationResult.Success;
            }
          };
      }

      protected override Func<ValidationResult>[] ValidateChannelUpperLimit(float? value, string propertyName)
      {
          return new Func<ValidationResult>[]
          {
            () =>
            {
                return ValidationResult.Success;
            }
          };
      }
  }
}
