/*
 * Sets up how a frequency-limit monitor is configured: it offers holdoff, lower and upper limit,
 * hysteresis and diagnostics fields, shows durations in seconds, and returns each property's
 * validation as an array of deferred checks. The limit and hysteresis checks compare against the
 * supply frequency of the monitor group's meter point, taken from the replicate's monitor when a
 * replicate number is set and from the group's single monitor otherwise.
 */
namespace Osprey.Light.Client.Features.Configuration.MonitorGroups
{
    using System;
    using System.ComponentModel.DataAnnotations;

    using Osprey.Common.DataContracts;

    public class BlockFrequencyViewModel : ChannelIndependentSetupViewModel
    {
        public BlockFrequencyViewModel()
        {
        }

        public BlockFrequencyViewModel(InstrumentAbilities instrumentAbilities)
            : base(instrumentAbilities)
        {
        }

        protected override Fields GetSupportedFields()
        {
            return Fields.Holdoff | Fields.LowerLimit | Fields.UpperLimit | Fields.Hysteresis | Fields.Diagnostics;
        }

        protected override DurationDisplayUnit GetDurationDisplayUnit()
        {
            return DurationDisplayUnit.Seconds;
        }

        /// <summary>
        /// The lower limit must be at least 45 and strictly below the supply frequency cast to int,
        /// so a 50 supply accepts 45 up to just under 50. ReplicateNum is treated as one-based, so
        /// replicate 1 reads the monitor at index 0.
        /// </summary>
        protected override Func<ValidationResult>[] ValidateChannelLowerLimit(float? value, string propertyName)
        {
            return new Func<ValidationResult>[]
                {
                   () => this.ValidateValueIsRequired(value, propertyName),
                   () => this.ValidateValueIsGreaterThanOrEqual(value.Value, 45, propertyName),
                   () => this.ValidateValueIsSmallerThan(value.Value, (int)(this.MonitorGroup.ReplicateNum != null ? this.MonitorGroup.GetMonitorAt(this.MonitorGroup.ReplicateNum.Value - 1).MeterPoint.SupplyFrequency : this.MonitorGroup.GetMonitor().MeterPoint.SupplyFrequency), propertyName)
                };
        }

        /// <summary>
        /// The upper limit must be strictly above the supply frequency and at most 65, so a 60
        /// supply accepts values above 60 up to 65. Between them, the two limits keep the band on
        /// opposite sides of the supply frequency.
        /// </summary>
        protected override Func<ValidationResult>[] ValidateChannelUpperLimit(float? value, string propertyName)
        {
            return new Func<ValidationResult>[]
                {
                   () => this.ValidateValueIsRequired(value, propertyName),
                   () => this.ValidateValueIsGreaterThan(value.Value, (int)(this.MonitorGroup.ReplicateNum != null ? this.MonitorGroup.GetMonitorAt(this.MonitorGroup.ReplicateNum.Value - 1).MeterPoint.SupplyFrequency : this.MonitorGroup.GetMonitor().MeterPoint.SupplyFrequency), propertyName),
                   () => this.ValidateValueIsSmallerThanOrEqual(value.Value, 65, propertyName)
                };
        }

        protected override Func<ValidationResult>[] ValidateHysteresis(float? value, string propertyName)
        {
            // Hysteresis must not be larger than the difference between the supply frequency and lower/upper limit.
            return new Func<ValidationResult>[]
                {
                   () => this.ValidateValueIsRequired(value, propertyName),
                   () => this.ValidateValueIsSmallerThan(value.Value, this.GetHysteresisUpperValueForChannel(), propertyName),
                };
        }

        /// <summary>
        /// The start and stop pre-durations are capped at 20, and the post-durations below are
        /// capped at 600. No lower bound is checked beyond the value being required.
        /// </summary>
        protected override Func<ValidationResult>[] ValidateStartPreDuration(float? value, string propertyName)
        {
            return new Func<ValidationResult>[]
                {
                   () => this.ValidateValueIsRequired(value, propertyName),
                   () => this.ValidateValueIsSmallerThanOrEqual(value.Value, 20, propertyName)
                };
        }

        protected override Func<ValidationResult>[] ValidateStartPostDuration(float? value, string propertyName)
        {
            return new Func<ValidationResult>[]
                {
                   () => this.ValidateValueIsRequired(value, propertyName),
                   () => this.ValidateValueIsSmallerThanOrEqual(value.Value, 600, propertyName)
                };
        }

        protected override Func<ValidationResult>[] ValidateStopPreDuration(float? value, string propertyName)
        {
            return new Func<ValidationResult>[]
                {
                   () => this.ValidateValueIsRequired(value, propertyName),
                   () => this.ValidateValueIsSmallerThanOrEqual(value.Value, 20, propertyName)
                };
        }

        protected override Func<ValidationResult>[] ValidateStopPostDuration(float? value, string propertyName)
        {
            return new Func<ValidationResult>[]
                {
                   () => this.ValidateValueIsRequired(value, propertyName),
                   () => this.ValidateValueIsSmallerThanOrEqual(value.Value, 600, propertyName)
                };
        }

        /// <summary>
        /// Returns the smaller gap between the supply frequency and either limit, which is the
        /// bound the hysteresis must stay under. For a 50 supply, lower 47 and upper 55, it returns
        /// min(3, 5) = 3. A missing limit counts as 0, so a missing upper limit gives 0 - 50 = -50,
        /// and a hysteresis of zero or more then fails the check.
        /// </summary>
        private float GetHysteresisUpperValueForChannel()
        {
            var supplyFrequency = (int)(this.MonitorGroup.ReplicateNum != null ? this.MonitorGroup.GetMonitorAt(this.MonitorGroup.ReplicateNum.Value - 1).MeterPoint.SupplyFrequency : this.MonitorGroup.GetMonitor().MeterPoint.SupplyFrequency);
            return Math.Min(supplyFrequency - (this.ChannelLowerLimit ?? 0), (this.ChannelUpperLimit ?? 0) - supplyFrequency);
        }
    }
}
