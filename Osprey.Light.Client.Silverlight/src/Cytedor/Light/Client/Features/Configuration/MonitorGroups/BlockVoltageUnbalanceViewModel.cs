/*
 * Sets the validation rules for a voltage unbalance monitor that uses one upper limit for all
 * channels instead of one per channel. It turns on the same four fields as the distortion monitor,
 * shows durations in seconds, and returns deferred validation delegates for each field. The
 * hysteresis check reads the shared ChannelUpperLimit when its delegate runs, not when it is
 * built, so it always compares against the latest limit.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace Osprey.Light.Client.Features.Configuration.MonitorGroups
{
    public class BlockVoltageUnbalanceViewModel : ChannelIndependentSetupViewModel
    { 
        protected override SetupViewModel.Fields GetSupportedFields()
        {
            return Fields.UpperLimit | Fields.Hysteresis | Fields.Holdoff | Fields.Diagnostics;
        }

        protected override SetupViewModel.DurationDisplayUnit GetDurationDisplayUnit()
        {
            return SetupViewModel.DurationDisplayUnit.Seconds;
        }

        /// <summary>
        /// The single limit must be present, above 0 and at most 15, so 15 passes while 0 and 15.1
        /// fail. There is no enabled flag here, so a blank value is never accepted.
        /// </summary>
        protected override Func<ValidationResult>[] ValidateChannelUpperLimit(float? value, string propertyName)
        {
            return new Func<ValidationResult>[]
            { 
                () => ValidateValueIsRequired(value, propertyName),
                () => ValidateValueIsGreaterThan(value.Value, 0f, propertyName),
                () => ValidateValueIsSmallerThanOrEqual(value.Value, 15f, propertyName)
            };
        }

        protected override Func<ValidationResult>[] ValidateHysteresis(float? value, string propertyName)
        {
            // Hysteresis must be strictly below the shared upper limit, so with a limit of 2 a
            // hysteresis of 2 fails and 1.9 passes. With no upper limit the comparison is skipped
            // and the upper limit field reports its own error.
            return new Func<ValidationResult>[] 
            {
                () => ValidateValueIsRequired(value, propertyName),
                () => ChannelUpperLimit == null ? ValidationResult.Success :
                      ValidateValueIsSmallerThan(value.Value, ChannelUpperLimit.Value, propertyName)
            };
        }

        /// <summary>
        /// The duration caps match the distortion monitor: 20 for the pre durations and 60 for the
        /// post durations, with a value exactly at the cap accepted.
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
                () => ValidateValueIsSmallerThanOrEqual(value.Value, 60f, propertyName)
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

        /// <summary>
        /// Like every check here that reads value.Value, this one assumes the required check has
        /// already passed, since reading Value on a null value throws.
        /// </summary>
        protected override Func<ValidationResult>[] ValidateStopPostDuration(float? value, string propertyName)
        {
            return new Func<ValidationResult>[]
            { 
                () => ValidateValueIsRequired(value, propertyName),
                () => ValidateValueIsSmallerThanOrEqual(value.Value, 60f, propertyName)
            };
        }
    }
}
