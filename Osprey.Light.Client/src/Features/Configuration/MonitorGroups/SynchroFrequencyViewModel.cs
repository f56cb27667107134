/*
 * Configures the synchro-frequency monitor. It declares which setup fields apply, shows durations
 * in seconds, and returns, for each field, an ordered array of deferred checks that run only when
 * invoked. The lower limit and the hysteresis are checked against the supply frequency of a meter
 * point. That meter point comes from the monitor at position ReplicateNum − 1 when ReplicateNum is
 * set, and from the default monitor otherwise. GetHysteresisUpperValueForChannel combines that
 * frequency with ChannelLowerLimit and ChannelUpperLimit as they stand when the check runs, so the
 * hysteresis bound depends on both limits.
 */
using System;
using System.Collections.Generic;
using Osprey.Common.DataContracts;
using System.ComponentModel.DataAnnotations;

namespace Osprey.Light.Client.Features.Configuration.MonitorGroups
{
    public class SynchroFrequencyViewModel : ChannelIndependentSetupViewModel
    {
        #region Constructor

        /// <summary>
        /// Calls the parameterless base constructor, so no InstrumentAbilities are passed on.
        /// </summary>
        public SynchroFrequencyViewModel()
        {

        }

        public SynchroFrequencyViewModel(InstrumentAbilities instrumentAbilities)
            : base(instrumentAbilities)
        {
        }

        #endregion

        protected override Fields GetSupportedFields()
        {
            // The flags are combined with bitwise OR into one set of the fields this monitor
            // exposes.
            return Fields.LowerLimit
                 | Fields.UpperLimit
                 | Fields.Hysteresis
                 | Fields.Holdoff
                 | Fields.Diagnostics;
        }

        protected override DurationDisplayUnit GetDurationDisplayUnit()
        {
            return DurationDisplayUnit.Seconds;
        }

        protected override Func<ValidationResult>[] ValidateChannelLowerLimit(float? value, string propertyName)
        {
            // The checks are listed in order, and the second and third read value.Value, so they
            // assume a non-null value. The upper bound is the supply frequency cast to int, which
            // truncates it. For example, a 50.4 supply becomes 50, so the lower limit must lie in
            // [45, 50).
            return new Func<ValidationResult>[]
            {
                () => ValidateValueIsRequired(value, propertyName),
                () => ValidateValueIsGreaterThanOrEqual(value.Value, 45, propertyName),
                () => ValidateValueIsSmallerThan(value.Value, (int)(MonitorGroup.ReplicateNum.HasValue ? MonitorGroup.GetMonitorAt(MonitorGroup.ReplicateNum.Value - 1) : MonitorGroup.GetMonitor()).MeterPoint.SupplyFrequency, propertyName),
            };
        }

        protected override Func<ValidationResult>[] ValidateChannelUpperLimit(float? value, string propertyName)
        {
            // The upper limit has only fixed bounds: strictly above 0 and at most 65. Unlike the
            // lower limit, it is not tied to the supply frequency.
            return new Func<ValidationResult>[]
            {
                () => ValidateValueIsRequired(value, propertyName),
                () => ValidateValueIsGreaterThan(value.Value, 0, propertyName),
                () => ValidateValueIsSmallerThanOrEqual(value.Value, 65, propertyName),
            };
        }

        /// <summary>
        /// Hysteresis must be below the distance from the supply frequency to the nearer limit. A
        /// missing limit counts as 0, so the check still runs when a limit field is empty.
        /// </summary>
        protected override Func<ValidationResult>[] ValidateHysteresis(float? value, string propertyName)
        {
            // For example, a supply of 50 with limits 47 and 53 gives min(3, 3) = 3, so hysteresis
            // must be below 3. An empty upper limit gives 0 − 50 = −50, so no non-negative
            // hysteresis passes.
            return new Func<ValidationResult>[]
            {
                () => ValidateValueIsRequired(value, propertyName),
                () => ValidateValueIsSmallerThan(value.Value, GetHysteresisUpperValueForChannel(), propertyName),
            };
        }

        /// <summary>
        /// Pre-trigger durations, for start and stop alike, are capped at 30, and post-trigger
        /// durations at 660. No lower bound is checked for these durations.
        /// </summary>
        protected override Func<ValidationResult>[] ValidateStartPreDuration(float? value, string propertyName)
        {
            return new Func<ValidationResult>[]
            {
                () => ValidateValueIsRequired(value, propertyName),
                () => ValidateValueIsSmallerThanOrEqual(value.Value, 30, propertyName),
            };
        }

        protected override Func<ValidationResult>[] ValidateStartPostDuration(float? value, string propertyName)
        {
            return new Func<ValidationResult>[]
            {
                () => ValidateValueIsRequired(value, propertyName),
                () => ValidateValueIsSmallerThanOrEqual(value.Value, 660, propertyName),
            };
        }

        protected override Func<ValidationResult>[] ValidateStopPreDuration(float? value, string propertyName)
        {
            return new Func<ValidationResult>[]
            {
                () => ValidateValueIsRequired(value, propertyName),
                () => ValidateValueIsSmallerThanOrEqual(value.Value, 30, propertyName),
            };
        }

        protected override Func<ValidationResult>[] ValidateStopPostDuration(float? value, string propertyName)
        {
            return new Func<ValidationResult>[]
            {
                () => ValidateValueIsRequired(value, propertyName),
                () => ValidateValueIsSmallerThanOrEqual(value.Value, 660, propertyName),
            };
        }

        protected override Func<ValidationResult>[] ValidateActivationVoltagePctDecl(decimal? value, string propertyName)
        {
            // The decimal is cast to float so that it can reuse the float comparison. Only a lower
            // bound of 0 is enforced, with no upper cap.
            return new Func<ValidationResult>[]
            {
                () => ValidateValueIsRequired(value, propertyName),
                () => ValidateValueIsGreaterThanOrEqual((float)value.Value, 0, propertyName),
            };
        }

        protected override Func<ValidationResult>[] ValidateActivationCurrent(decimal? value, string propertyName)
        {
            return new Func<ValidationResult>[]
            {
                () => ValidateValueIsRequired(value, propertyName),
                () => ValidateValueIsGreaterThanOrEqual((float)value.Value, 0, propertyName),
            };
        }

        /// <summary>
        /// Phasor durations use the same caps of 30 before and 660 after as the start and stop
        /// durations above.
        /// </summary>
        protected override Func<ValidationResult>[] ValidatePhasorStartPreDuration(float? value, string propertyName)
        {
            return new Func<ValidationResult>[]
            {
                () => ValidateValueIsRequired(value, propertyName),
                () => ValidateValueIsSmallerThanOrEqual(value.Value, 30, propertyName),
            };
        }

        protected override Func<ValidationResult>[] ValidatePhasorStartPostDuration(float? value, string propertyName)
        {
            return new Func<ValidationResult>[]
            {
                () => ValidateValueIsRequired(value, propertyName),
                () => ValidateValueIsSmallerThanOrEqual(value.Value, 660, propertyName),
            };
        }

        protected override Func<ValidationResult>[] ValidatePhasorStopPreDuration(float? value, string propertyName)
        {
            return new Func<ValidationResult>[]
            {
                () => ValidateValueIsRequired(value, propertyName),
                () => ValidateValueIsSmallerThanOrEqual(value.Value, 30, propertyName),
            };
        }

        protected override Func<ValidationResult>[] ValidatePhasorStopPostDuration(float? value, string propertyName)
        {
            return new Func<ValidationResult>[]
            {
                () => ValidateValueIsRequired(value, propertyName),
                () => ValidateValueIsSmallerThanOrEqual(value.Value, 660, propertyName),
            };
        }

        private float GetHysteresisUpperValueForChannel()
        {
            // ReplicateNum is read as one-based, hence the − 1 when picking the monitor. The int
            // cast truncates the frequency, so 59.9 becomes 59.
            var supplyValue = (int) (MonitorGroup.ReplicateNum.HasValue ? MonitorGroup.GetMonitorAt(MonitorGroup.ReplicateNum.Value - 1) : MonitorGroup.GetMonitor()).MeterPoint.SupplyFrequency;
            // timeToLower and timeToUpper hold the frequency gaps from the supply to each limit. A
            // missing limit is read as 0.
            var timeToLower = supplyValue - ChannelLowerLimit.GetValueOrDefault();
            var timeToUpper = ChannelUpperLimit.GetValueOrDefault() - supplyValue;
            // The nearer limit sets the bound. A limit on the wrong side of the supply makes its
            // gap negative, and the bound becomes negative with it.
            return Math.Min(timeToLower, timeToUpper);
        }
    }
}
