/*
 * Sets the validation rules for a voltage distortion monitor that has its own upper limit on each
 * channel. It turns on the upper limit, hysteresis, holdoff and diagnostics fields and shows
 * durations in seconds. For each field it returns a list of validation delegates that run later.
 * Each delegate captures the field value, so the later checks can read value.Value only after the
 * required check has passed. Hysteresis is linked to the channel limits through
 * GetHysteresisUpperValueForChannel, which turns the four channels into one bound.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Linq;

namespace Osprey.Light.Client.Features.Configuration.MonitorGroups
{
    public class BlockVoltageDistortionViewModel : ChannelDependentSetupViewModel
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
        /// A disabled channel must leave its limit blank. An enabled channel needs a value above 0
        /// and at most 25, so 25 passes while 0 and 25.5 fail.
        /// </summary>
        protected override Func<ValidationResult>[] ValidateChannelUpperLimit(float? value, bool isEnabled, int channelIndex, string propertyName)
        {
            if (!isEnabled)
            {
                return new Func<ValidationResult>[]
                { 
                    () => ValidateValueIsEmpty(value, propertyName)
                };
            }

            return new Func<ValidationResult>[]
            { 
                () => ValidateValueIsRequired(value, propertyName),
                () => ValidateValueIsGreaterThan(value.Value, 0f, propertyName),
                () => ValidateValueIsSmallerThanOrEqual(value.Value, 25f, propertyName)
            };
        }

        protected override Func<ValidationResult>[] ValidateHysteresis(float? value, string propertyName)
        {
            // The four channel bounds are read now, when the delegates are built, not when they
            // run, and the smallest one becomes the hysteresis ceiling. Example: limits 5 and 3
            // with the other two channels disabled give bounds 5, 3, MaxValue and MaxValue, so
            // hysteresis must be below 3.
            float[] upperValue = new float[] 
            {
                GetHysteresisUpperValueForChannel(0), GetHysteresisUpperValueForChannel(1), GetHysteresisUpperValueForChannel(2), GetHysteresisUpperValueForChannel(3)
            };

            return new Func<ValidationResult>[] 
            {
                () => ValidateValueIsRequired(value, propertyName),
                () => ValidateValueIsSmallerThan(value.Value, upperValue.Min(), propertyName)
            };
        }

        /// <summary>
        /// Pre durations are capped at 20 and post durations at 60, in both the start and the stop
        /// pair, and a value exactly at the cap is accepted.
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

        protected override Func<ValidationResult>[] ValidateStopPostDuration(float? value, string propertyName)
        {
            return new Func<ValidationResult>[]
            { 
                () => ValidateValueIsRequired(value, propertyName),
                () => ValidateValueIsSmallerThanOrEqual(value.Value, 60f, propertyName)
            };
        }

        /// <summary>
        /// A disabled channel returns float.MaxValue so it never lowers the minimum, which means
        /// any finite hysteresis passes when all four are disabled. An enabled channel with no
        /// limit returns 0, which forces hysteresis below 0 until that limit is filled in. Indices
        /// 0 to 3 must exist in both IsChannelEnabled and ChannelUpperLimit.
        /// </summary>
        private float GetHysteresisUpperValueForChannel(int channel)
        {
            if (!IsChannelEnabled[channel].Item1())
            {
                return float.MaxValue;
            }

            return ChannelUpperLimit[channel].Item1() ?? 0f;
        }
    }
}
