/*
 * Sets up and validates a block voltage unbalance monitor that uses one upper limit shared by all
 * channels, building on a channel-independent base view model. It offers the same fields and
 * seconds-based durations as the distortion monitor. Its limit has no enable flag, so a value is
 * always required. Each Validate override returns deferred checks with the required check first,
 * and hysteresis is compared with the shared ChannelUpperLimit.
 */
using System;
using System.ComponentModel.DataAnnotations;
using Osprey.Common.DataContracts;

namespace Osprey.Light.Client.Features.Configuration.MonitorGroups
{
    public class BlockVoltageUnbalanceViewModel : ChannelIndependentSetupViewModel
    {
        public BlockVoltageUnbalanceViewModel()
        {
        }

        public BlockVoltageUnbalanceViewModel(InstrumentAbilities instrumentAbilities) :
            base(instrumentAbilities)
        {
        }

        protected override Fields GetSupportedFields()
        {
            return Fields.UpperLimit | Fields.Hysteresis | Fields.Holdoff | Fields.Diagnostics;
        }

        protected override DurationDisplayUnit GetDurationDisplayUnit()
        {
            return DurationDisplayUnit.Seconds;
        }

        protected override Func<ValidationResult>[] ValidateChannelUpperLimit(
            float? value, string propertyName)
        {
            // The shared limit must lie above 0 and at most 15, so 15 passes and 15.1 fails.
            return new Func<ValidationResult>[] {
                () => ValidateValueIsRequired(value, propertyName),
                () => ValidateValueIsGreaterThan((float)value, 0, propertyName),
                () => ValidateValueIsSmallerThanOrEqual((float)value, 15, propertyName),
            };
        }

        /// <summary>
        /// ChannelUpperLimit is read inside the check, when it runs, not when this method is
        /// called. Example: with a limit of 3, hysteresis 2.9 passes and 3 fails.
        /// </summary>
        protected override Func<ValidationResult>[] ValidateHysteresis(
            float? value, string propertyName)
        {
            // Hysteresis must be strictly below the single upper limit. If ChannelUpperLimit is
            // null, the comparison is skipped and the upper limit field reports its own error.
            return new Func<ValidationResult>[] {
                () => ValidateValueIsRequired(value, propertyName),
                () => ChannelUpperLimit == null ? ValidationResult.Success :
                      ValidateValueIsSmallerThan((float)value,
                                                 (float)ChannelUpperLimit, propertyName),
            };
        }

        protected override Func<ValidationResult>[] ValidateStartPreDuration(
            float? value, string propertyName)
        {
            // Pre-durations are capped at 20 and post-durations at 60, both inclusive, for start
            // and stop alike. No lower bound is checked.
            return new Func<ValidationResult>[] {
                () => ValidateValueIsRequired(value, propertyName),
                () => ValidateValueIsSmallerThanOrEqual((float)value, 20, propertyName),
            };
        }

        protected override Func<ValidationResult>[] ValidateStartPostDuration(
            float? value, string propertyName)
        {
            return new Func<ValidationResult>[] {
                () => ValidateValueIsRequired(value, propertyName),
                () => ValidateValueIsSmallerThanOrEqual((float)value, 60, propertyName),
            };
        }

        protected override Func<ValidationResult>[] ValidateStopPreDuration(
            float? value, string propertyName)
        {
            return new Func<ValidationResult>[] {
                () => ValidateValueIsRequired(value, propertyName),
                () => ValidateValueIsSmallerThanOrEqual((float)value, 20, propertyName),
            };
        }

        /// <summary>
        /// Stop post-duration shares the 60 cap of the start post-duration.
        /// </summary>
        protected override Func<ValidationResult>[] ValidateStopPostDuration(
            float? value, string propertyName)
        {
            return new Func<ValidationResult>[] {
                () => ValidateValueIsRequired(value, propertyName),
                () => ValidateValueIsSmallerThanOrEqual((float)value, 60, propertyName),
            };
        }
    }
}
