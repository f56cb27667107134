/*
 * Sets up current exceedance monitoring for four channels, each with optional lower and upper
 * limits bounded by that channel's maximum network current. Validation is supplied as arrays of
 * deferred checks, which ApplyCurrentExceedance runs only for the limit kinds that are selected,
 * applying the settings only if the result is valid. After loading, a limit kind counts as
 * selected when any channel holds a value for it. When the view attaches, the view model hands
 * itself to the view's limit converter, which reads those selection flags to override limit
 * bindings.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.Composition;
using System.Linq;
using System.Linq.Expressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using Osprey.Common.Interfaces;
using Osprey.Light.Client.Framework.UI;
using Osprey.Light.Strings.Silverlight;

namespace Osprey.Light.Client.Features.Configuration.MonitorGroups
{
    public class CurrentExceedanceViewModel : ChannelDependentSetupViewModel
    {
        #region Methods

        /// <summary>
        /// No symmetric Limit field is supported, so thresholds come only from the separate lower
        /// and upper limits.
        /// </summary>
        protected override Fields GetSupportedFields()
        {
            return Fields.LowerLimit | Fields.UpperLimit | Fields.Hysteresis | Fields.Holdoff | Fields.Diagnostics;
        }

        #endregion

        #region Validation

        /// <summary>
        /// A disabled channel must leave the limit empty. An enabled one needs a value above 0 and
        /// at most the channel's maximum network current: if that maximum were 100, then 0 fails,
        /// 100 passes and 100.5 fails.
        /// </summary>
        protected override Func<ValidationResult>[] ValidateChannelLowerLimit(float? value, bool isEnabled, int channelIndex, string propertyName)
        {
            if (!isEnabled)
            {
                return new Func<ValidationResult>[]
                {
                    () => ValidateValueIsEmpty(value, propertyName),
                };
            }
            else
            {
                return new Func<ValidationResult>[]
                {
                    () => ValidateValueIsRequired(value, propertyName),
                    () => ValidateValueIsGreaterThan(value.Value, 0, propertyName),
                    () => ValidateValueIsSmallerThanOrEqual(value.Value, GetMaxNetworkCurrent(channelIndex), propertyName),
                };
            }
        }

        /// <summary>
        /// Applies the same rules as the lower limit, against the same per-channel maximum.
        /// </summary>
        protected override Func<ValidationResult>[] ValidateChannelUpperLimit(float? value, bool isEnabled, int channelIndex, string propertyName)
        {
            if (!isEnabled)
            {
                return new Func<ValidationResult>[]
                {
                    () => ValidateValueIsEmpty(value, propertyName),
                };
            }
            else
            {
                return new Func<ValidationResult>[]
                {
                    () => ValidateValueIsRequired(value, propertyName),
                    () => ValidateValueIsGreaterThan(value.Value, 0, propertyName),
                    () => ValidateValueIsSmallerThanOrEqual(value.Value, GetMaxNetworkCurrent(channelIndex), propertyName),
                };
            }
        }

        /// <summary>
        /// The hysteresis bound is the smallest per-channel headroom across channels 0 to 3.
        /// Disabled channels report float.MaxValue, so they never become the minimum unless every
        /// channel is disabled.
        /// </summary>
        protected override Func<ValidationResult>[] ValidateHysteresis(float? value, string propertyName)
        {
            var upperValue = new float[]
            { 
                GetHysteresisUpperValueForChannel(0),
                GetHysteresisUpperValueForChannel(1),
                GetHysteresisUpperValueForChannel(2),
                GetHysteresisUpperValueForChannel(3),
            };

            return new Func<ValidationResult>[]
            {
                () => ValidateValueIsRequired(value, propertyName),
                () => ValidateValueIsSmallerThanOrEqual(value.Value, upperValue.Min(), propertyName),
            };
        }

        /// <summary>
        /// Pre-durations are capped at 60000 and post-durations at 120000, for both start and stop.
        /// </summary>
        protected override Func<ValidationResult>[] ValidateStartPreDuration(float? value, string propertyName)
        {
            return new Func<ValidationResult>[]
            {
                () => ValidateValueIsRequired(value, propertyName),
                () => ValidateValueIsSmallerThanOrEqual(value.Value, 60000f, propertyName),
            };
        }

        protected override Func<ValidationResult>[] ValidateStartPostDuration(float? value, string propertyName)
        {
            return new Func<ValidationResult>[]
            {
                () => ValidateValueIsRequired(value, propertyName),
                () => ValidateValueIsSmallerThanOrEqual(value.Value, 120000f, propertyName),
            };
        }

        protected override Func<ValidationResult>[] ValidateStopPreDuration(float? value, string propertyName)
        {
            return new Func<ValidationResult>[]
            {
                () => ValidateValueIsRequired(value, propertyName),
                () => ValidateValueIsSmallerThanOrEqual(value.Value, 60000f, propertyName),
            };
        }

        protected override Func<ValidationResult>[] ValidateStopPostDuration(float? value, string propertyName)
        {
            return new Func<ValidationResult>[]
            {
                () => ValidateValueIsRequired(value, propertyName),
                () => ValidateValueIsSmallerThanOrEqual(value.Value, 120000f, propertyName),
            };
        }

        #endregion

        #region Load / Save

        protected override void ReadFromMonitorGroup()
        {
            base.ReadFromMonitorGroup();

            // Lower or upper limits count as selected if at least one of the four channels holds a
            // value of that kind.
            IsLowerLimitSelected = Channel0LowerLimit.HasValue || Channel1LowerLimit.HasValue || Channel2LowerLimit.HasValue || Channel3LowerLimit.HasValue;
            IsUpperLimitSelected = Channel0UpperLimit.HasValue || Channel1UpperLimit.HasValue || Channel2UpperLimit.HasValue || Channel3UpperLimit.HasValue;
        }

        #endregion

        #region Private

        /// <summary>
        /// Returns the headroom left above the channel's larger limit, treating a null limit as 0.
        /// With a maximum of 100, a lower limit of 20 and an upper limit of 30, this is Min(80, 70)
        /// = 70.
        /// </summary>
        private float GetHysteresisUpperValueForChannel(int channel)
        {
            if (!IsChannelEnabled[channel].Item1())
            {
                return float.MaxValue;
            }

            var maxNetworkCurrentMinusChannelLowerLimit = GetMaxNetworkCurrent(channel) - (ChannelLowerLimit[channel].Item1() ?? 0);
            return Math.Min(
                maxNetworkCurrentMinusChannelLowerLimit,
                GetMaxNetworkCurrent(channel) - (ChannelUpperLimit[channel].Item1() ?? 0));
        }
        #endregion

        #region Validation and binding

        /// <summary>
        /// Only the selected limit kinds are revalidated, so values of an unselected kind are not
        /// rechecked here. The settings are applied only when the whole model is valid.
        /// </summary>
        public void ApplyCurrentExceedance()
        {
            if (IsLowerLimitSelected)
            {
                DataErrorInfo.RunValidators(ValidateChannelLowerLimit(Channel0LowerLimit, Channel0LowerLimitProperty));
                DataErrorInfo.RunValidators(ValidateChannelLowerLimit(Channel1LowerLimit, Channel1LowerLimitProperty));
                DataErrorInfo.RunValidators(ValidateChannelLowerLimit(Channel2LowerLimit, Channel2LowerLimitProperty));
                DataErrorInfo.RunValidators(ValidateChannelLowerLimit(Channel3LowerLimit, Channel3LowerLimitProperty));
                // Refreshes all four lower-limit properties after their validators have run.
                UpdatePropertyNotifications(Channel0LowerLimitProperty, Channel1LowerLimitProperty, Channel2LowerLimitProperty, Channel3LowerLimitProperty);
            }

            if (IsUpperLimitSelected)
            {
                DataErrorInfo.RunValidators(ValidateChannelUpperLimit(Channel0UpperLimit, Channel0UpperLimitProperty));
                DataErrorInfo.RunValidators(ValidateChannelUpperLimit(Channel1UpperLimit, Channel1UpperLimitProperty));
                DataErrorInfo.RunValidators(ValidateChannelUpperLimit(Channel2UpperLimit, Channel2UpperLimitProperty));
                DataErrorInfo.RunValidators(ValidateChannelUpperLimit(Channel3UpperLimit, Channel3UpperLimitProperty));
                UpdatePropertyNotifications(Channel0UpperLimitProperty, Channel1UpperLimitProperty, Channel2UpperLimitProperty, Channel3UpperLimitProperty);
            }

            if (IsValid)
            {
                Apply();
            }
        }

        protected override void OnViewAttached(object view, object context)
        {
            base.OnViewAttached(view, context);

            // The view's LayoutRoot must hold a CurrentExceedanceLimitConverter under this key.
            // Otherwise the cast yields null and setting VM throws.
            if (view is CurrentExceedanceView)
            {
                var resources = (view as CurrentExceedanceView).LayoutRoot.Resources;
                var converter = resources["CurrentExceedanceLimitConverter"] as CurrentExceedanceLimitConverter;
                converter.VM = this;
            }
        }

        #endregion
    }

    /// <summary>
    /// Overrides bindings that name a channel limit, based on whether that limit kind is selected.
    /// </summary>
    public class CurrentExceedanceLimitConverter : IValueConverter
    {

        /// <summary>
        /// Must be set before Convert receives a limit parameter. OnViewAttached sets it.
        /// </summary>
        public CurrentExceedanceViewModel VM { get; set; }
        
        /// <summary>
        /// For a parameter such as "Channel2LowerLimit", this returns true while lower limits are
        /// unselected and passes the value through once they are selected. A null or unknown
        /// parameter always passes the value through.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (parameter == null)
            {
                return value;
            }

            switch (parameter.ToString())
            {
                case "Channel0LowerLimit":
                case "Channel1LowerLimit":
                case "Channel2LowerLimit":
                case "Channel3LowerLimit":
                    return VM.IsLowerLimitSelected ? value : true;

                case "Channel0UpperLimit":
                case "Channel1UpperLimit":
                case "Channel2UpperLimit":
                case "Channel3UpperLimit":
                    return VM.IsUpperLimitSelected ? value : true;
            }

            return value;

        }

        /// <summary>
        /// One-way only; converting back is not supported.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
