/*
 * Sets up and validates a block voltage distortion monitor whose upper limit is set per channel,
 * building on a channel-dependent base view model. Each Validate override returns an array of
 * deferred checks, with the required-value check listed first and range checks after it.
 * Hysteresis ties the channels together. It must sit below the lowest upper limit among the
 * enabled channels, which are read through the base class's IsChannelEnabled and
 * ChannelUpperLimit.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using Osprey.Common.DataContracts;

namespace Osprey.Light.Client.Features.Configuration.MonitorGroups
{
    public class BlockVoltageDistortionViewModel : ChannelDependentSetupViewModel
    {
        public BlockVoltageDistortionViewModel()
        {
        }

        public BlockVoltageDistortionViewModel(InstrumentAbilities instrumentAbilities) :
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
            float? value, bool isEnabled, int channelIndex, string propertyName)
        {
            // A disabled channel must have its limit left empty. An enabled channel needs a value
            // above 0 and at most 25, so 0 fails and 25 passes.
            if (!isEnabled)
                return
                new Func<ValidationResult>[] {
                    () => ValidateValueIsEmpty(value, propertyName),
                };


            return new Func<ValidationResult>[] {
                () => ValidateValueIsRequired(value, propertyName),
                () => ValidateValueIsGreaterThan((float)value, 0, propertyName),
                () => ValidateValueIsSmallerThanOrEqual((float)value, 25, propertyName),
            };
        }

        protected override Func<ValidationResult>[] ValidateHysteresis(
            float? value, string propertyName)
        {
            // The four channel limits are read when ValidateHysteresis is called, not when the
            // returned checks run, and indexes 0 to 3 are hard-coded. Example: channels 0 and 2
            // are enabled at 5 and 8, and the others are disabled. That gives {5, MaxValue, 8,
            // MaxValue}, Min is 5, so hysteresis 4.9 passes and 5 fails.
            var upperValue = new float[] { GetHysteresisUpperValueForChannel(0),
                                           GetHysteresisUpperValueForChannel(1),
                                           GetHysteresisUpperValueForChannel(2),
                                           GetHysteresisUpperValueForChannel(3)};

            return new Func<ValidationResult>[] {
                () => ValidateValueIsRequired(value, propertyName),
                () => ValidateValueIsSmallerThan((float)value,
                                                 upperValue.Min(), propertyName),
            };
        }

        protected override Func<ValidationResult>[] ValidateStartPreDuration(
            float? value, string propertyName)
        {
            // Start pre-duration is capped at 20 and start post-duration, below, at 60, both
            // inclusive. Only the upper bound is checked.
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
        /// Stop durations use the same caps as start durations: 20 before and 60 after.
        /// </summary>
        protected override Func<ValidationResult>[] ValidateStopPostDuration(
            float? value, string propertyName)
        {
            return new Func<ValidationResult>[] {
                () => ValidateValueIsRequired(value, propertyName),
                () => ValidateValueIsSmallerThanOrEqual((float)value, 60, propertyName),
            };
        }

        /// <summary>
        /// A disabled channel yields float.MaxValue so it never lowers the minimum. An enabled
        /// channel with no limit yields 0 through GetValueOrDefault, which leaves no hysteresis
        /// value below it.
        /// </summary>
        private float GetHysteresisUpperValueForChannel(int channel)
        {
            return IsChannelEnabled[channel].Item1() ?
                ChannelUpperLimit[channel].Item1().GetValueOrDefault() : float.MaxValue;
        }
    }
}
