/*
 * Sets up a frequency block monitor group, where the user can edit limits, hysteresis, holdoff and
 * diagnostics, and durations are shown in seconds. For each limit and duration it returns an
 * ordered list of validation rules. The frequency limits and the hysteresis bound are checked
 * against the meter point's supply frequency, cast to an integer, so the lower limit must sit
 * below it and the upper limit above it.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using Caliburn.Micro;
using Osprey.Light.Client.Features.MonitorSetup;

namespace Osprey.Light.Client.Features.Configuration.MonitorGroups
{
    public class BlockFrequencyViewModel : ChannelIndependentSetupViewModel
    {
        protected override Fields GetSupportedFields()
        {
            return Fields.LowerLimit | Fields.UpperLimit | Fields.Hysteresis | Fields.Holdoff | Fields.Diagnostics;
        }

        protected override DurationDisplayUnit GetDurationDisplayUnit()
        {
            return DurationDisplayUnit.Seconds;
        }

        /// <summary>
        /// Each rule is a lambda, so the supply frequency is read from the monitor only when the
        /// base class runs the rule, not when the array is built. With a 50 Hz supply, the lower
        /// limit must lie in [45, 50).
        /// </summary>
        protected override Func<ValidationResult>[] ValidateChannelLowerLimit(float? value, string propertyName)
        {
            return new Func<ValidationResult>[]
            {
                () => ValidateValueIsRequired(value, propertyName),
                () => ValidateValueIsGreaterThanOrEqual(value.Value, 45f, propertyName),
                () => ValidateValueIsSmallerThan(value.Value, (int)MonitorGroup.GetMonitor().MeterPoint.SupplyFrequency, propertyName)
            };
        }

        /// <summary>
        /// This mirrors the lower limit: with a 50 Hz supply, the upper limit must lie in (50, 65].
        /// </summary>
        protected override Func<ValidationResult>[] ValidateChannelUpperLimit(float? value, string propertyName)
        {
            return new Func<ValidationResult>[]
            {
                () => ValidateValueIsRequired(value, propertyName),
                () => ValidateValueIsGreaterThan(value.Value, (int)MonitorGroup.GetMonitor().MeterPoint.SupplyFrequency, propertyName),
                () => ValidateValueIsSmallerThanOrEqual(value.Value, 65f, propertyName)
            };
        }

        /// <summary>
        /// Hysteresis must stay below the smaller gap between the supply frequency and either
        /// limit, as computed by GetHysteresisUpperValueForChannel.
        /// </summary>
        protected override Func<ValidationResult>[] ValidateHysteresis(float? value, string propertyName)
        {
            return new Func<ValidationResult>[]
            {
                () => ValidateValueIsRequired(value, propertyName),
                () => ValidateValueIsSmallerThan(value.Value, GetHysteresisUpperValueForChannel(), propertyName)
            };
        }
        /// <summary>
        /// Start pre duration may not exceed 20, while start post duration may not exceed 600; the
        /// stop durations below use the same pair of caps.
        /// </summary>
        protected override Func<ValidationResult>[] ValidateStartPreDuration(float? value, string propertyName)
        {
            return new Func<ValidationResult>[]
            {
                () => ValidateValueIsRequired(value, propertyName),
                () => ValidateValueIsSmallerThanOrEqual(value.Value, 20f, propertyName)
            };
        }

        protected override Func<ValidationResult>[] ValidateStartPostDuration(float? value, string propertyName)
        {
            return new Func<ValidationResult>[]
            {
                () => ValidateValueIsRequired(value, propertyName),
                () => ValidateValueIsSmallerThanOrEqual(value.Value, 600f, propertyName)
            };
        }

        protected override Func<ValidationResult>[] ValidateStopPreDuration(float? value, string propertyName)
        {
            return new Func<ValidationResult>[]
            {
                () => ValidateValueIsRequired(value, propertyName),
                () => ValidateValueIsSmallerThanOrEqual(value.Value, 20f, propertyName)
            };
        }

        protected override Func<ValidationResult>[] ValidateStopPostDuration(float? value, string propertyName)
        {
            return new Func<ValidationResult>[]
            {
                () => ValidateValueIsRequired(value, propertyName),
                () => ValidateValueIsSmallerThanOrEqual(value.Value, 600f, propertyName)
            };
        }

        private float GetHysteresisUpperValueForChannel()
        {
            var supplyFrequency = (int)MonitorGroup.GetMonitor().MeterPoint.SupplyFrequency;

            // With a supply of 50, a lower limit of 48 and an upper limit of 52.5, this gives
            // min(2, 2.5) = 2. An unset limit counts as 0, so an unset upper limit makes the bound
            // 0 - 50 = -50.
            return Math.Min(supplyFrequency - (ChannelLowerLimit ?? 0), (ChannelUpperLimit ?? 0) - supplyFrequency);
        }
    }
}
