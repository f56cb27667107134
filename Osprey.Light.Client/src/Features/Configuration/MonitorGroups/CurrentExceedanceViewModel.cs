/*
 * Configures current-exceedance monitoring with separate lower and upper limits for four channels,
 * each checked against that channel's maximum network current. The view model overrides the base
 * validation hooks with per-field rules built as deferred lambdas. It derives the lower and upper
 * selection flags from the loaded values and re-validates all four channels of each selected kind
 * before applying. A companion converter, handed this view model when the view attaches,
 * substitutes true for per-channel limit bindings whose limit kind is not selected.
 */
namespace Osprey.Light.Client.Features.Configuration.MonitorGroups
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations;
    using System.Linq;
    using System.Windows;
    using System.Windows.Data;
    using Osprey.Common.DataContracts;
    using Osprey.Light.Client.Framework.UI;

    public class CurrentExceedanceViewModel : ChannelDependentSetupViewModel
    {
        #region Construction and Disposal

        public CurrentExceedanceViewModel()
        {
        }

        public CurrentExceedanceViewModel(InstrumentAbilities instrumentAbilities)
            : base(instrumentAbilities)
        {
        }

        #endregion Construction and Disposal

        #region ViewModel Overrides

        /// <summary>
        /// Offers separate lower and upper limits instead of the single symmetric Limit, along with
        /// hysteresis, holdoff and diagnostics.
        /// </summary>
        protected override Fields GetSupportedFields()
        {
            return Fields.LowerLimit | Fields.UpperLimit | Fields.Hysteresis | Fields.Holdoff | Fields.Diagnostics;
        }

        /// <summary>
        /// A disabled channel must have no lower limit. An enabled channel needs a value above 0
        /// and no more than that channel's maximum network current. The rules are lambdas, so
        /// value.Value is read only when a rule is invoked, not when the array is built.
        /// </summary>
        protected override Func<ValidationResult>[] ValidateChannelLowerLimit(float? value, bool isEnabled, int channelIndex, string propertyName)
        {
            if (!isEnabled)
                return new Func<ValidationResult>[] { () => ValidateValueIsEmpty(value, propertyName) };

            return new Func<ValidationResult>[]
            {
                () => ValidateValueIsRequired(value, propertyName),
                () => ValidateValueIsGreaterThan(value.Value, 0, propertyName),
                () => ValidateValueIsSmallerThanOrEqual(value.Value, GetMaxNetworkCurrent(channelIndex), propertyName),
            };
        }

        /// <summary>
        /// Applies the same rules as the lower limit to the upper limit of the given channel.
        /// </summary>
        protected override Func<ValidationResult>[] ValidateChannelUpperLimit(float? value, bool isEnabled, int channelIndex, string propertyName)
        {
            if (!isEnabled)
                return new Func<ValidationResult>[] { () => ValidateValueIsEmpty(value, propertyName) };

            return new Func<ValidationResult>[]
            {
                () => ValidateValueIsRequired(value, propertyName),
                () => ValidateValueIsGreaterThan(value.Value, 0, propertyName),
                () => ValidateValueIsSmallerThanOrEqual(value.Value, GetMaxNetworkCurrent(channelIndex), propertyName),
            };
        }

        /// <summary>
        /// The per-channel bounds are computed here, when the rules are built, not when they run.
        /// Hysteresis must fit within the tightest enabled channel. Disabled channels contribute
        /// float.MaxValue and so never lower the minimum.
        /// </summary>
        protected override Func<ValidationResult>[] ValidateHysteresis(float? value, string propertyName)
        {
            float[] upperValue = new float[]
            { 
                GetHysteresisUpperValueForChannel(0), 
                GetHysteresisUpperValueForChannel(1), 
                GetHysteresisUpperValueForChannel(2), 
                GetHysteresisUpperValueForChannel(3)
            };

            return new Func<ValidationResult>[] 
            {
              () => ValidateValueIsRequired(value, propertyName),
              () => ValidateValueIsSmallerThanOrEqual(value.Value, upperValue.Min(), propertyName),
            };
        }

        /// <summary>
        /// Both pre-durations, start and stop, share the 60000 cap, while the post-duration
        /// overrides below allow up to 120000.
        /// </summary>
        protected override Func<ValidationResult>[] ValidateStartPreDuration(float? value, string propertyName)
        {
            return new Func<ValidationResult>[]
            {
                () => ValidateValueIsRequired(value, propertyName),
                () => ValidateValueIsSmallerThanOrEqual(value.Value, 60000, propertyName),
            };
        }

        protected override Func<ValidationResult>[] ValidateStartPostDuration(float? value, string propertyName)
        {
            return new Func<ValidationResult>[]
            {
                () => ValidateValueIsRequired(value, propertyName),
                () => ValidateValueIsSmallerThanOrEqual(value.Value, 120000, propertyName),
            };
        }      

        protected override Func<ValidationResult>[] ValidateStopPreDuration(float? value, string propertyName)
        {
            return new Func<ValidationResult>[]
            {
                () => ValidateValueIsRequired(value, propertyName),
                () => ValidateValueIsSmallerThanOrEqual(value.Value, 60000, propertyName),
            };
        }

        protected override Func<ValidationResult>[] ValidateStopPostDuration(float? value, string propertyName)
        {
            return new Func<ValidationResult>[]
            {
                () => ValidateValueIsRequired(value, propertyName),
                () => ValidateValueIsSmallerThanOrEqual(value.Value, 120000, propertyName),
            };
        }       

        /// <summary>
        /// The selection flags are derived after the base read fills the channel values. A limit
        /// kind counts as selected when any of the four channels has a value for it.
        /// </summary>
        protected override void ReadFromMonitorGroup()
        {
            base.ReadFromMonitorGroup();
            IsLowerLimitSelected = Channel0LowerLimit != null || Channel1LowerLimit != null || Channel2LowerLimit != null || Channel3LowerLimit != null;
            IsUpperLimitSelected = Channel0UpperLimit != null || Channel1UpperLimit != null || Channel2UpperLimit != null || Channel3UpperLimit != null;
        }

        #endregion ViewModel Overrides

        #region Helper Methods

        /// <summary>
        /// For an enabled channel, the bound is the smaller gap between the maximum network current
        /// and each limit, with a missing limit treated as 0. Example: a maximum of 100, lower 20
        /// and upper 90 gives min(80, 10) = 10.
        /// </summary>
        private float GetHysteresisUpperValueForChannel(int channel)
        {
            return IsChannelEnabled[channel].Item1() ?
                Math.Min(GetMaxNetworkCurrent(channel) - ChannelLowerLimit[channel].Item1().GetValueOrDefault(),
                GetMaxNetworkCurrent(channel) - ChannelUpperLimit[channel].Item1().GetValueOrDefault()) : float.MaxValue;
        }           

        #endregion Helper Methods

        /// <summary>
        /// Rules are re-run only for the selected limit kinds, across all four channels of each
        /// kind, and the bound properties are refreshed so the view shows the results. Apply is
        /// called only if the whole view model is valid afterwards.
        /// </summary>
        public void ApplyCurrentExceedance()
        {
            if (IsLowerLimitSelected)
            {
                DataErrorInfo.RunValidators(ValidateChannelLowerLimit(Channel0LowerLimit, Channel0LowerLimitProperty));
                DataErrorInfo.RunValidators(ValidateChannelLowerLimit(Channel1LowerLimit, Channel1LowerLimitProperty));
                DataErrorInfo.RunValidators(ValidateChannelLowerLimit(Channel2LowerLimit, Channel2LowerLimitProperty));
                DataErrorInfo.RunValidators(ValidateChannelLowerLimit(Channel3LowerLimit, Channel3LowerLimitProperty));
                UpdatePropertyNotifications(new string[] { Channel0LowerLimitProperty, Channel1LowerLimitProperty, Channel2LowerLimitProperty, Channel3LowerLimitProperty });
            }

            if (IsUpperLimitSelected) { 
                DataErrorInfo.RunValidators(ValidateChannelUpperLimit(Channel0UpperLimit, Channel0UpperLimitProperty));
                DataErrorInfo.RunValidators(ValidateChannelUpperLimit(Channel1UpperLimit, Channel1UpperLimitProperty));
                DataErrorInfo.RunValidators(ValidateChannelUpperLimit(Channel2UpperLimit, Channel2UpperLimitProperty));
                DataErrorInfo.RunValidators(ValidateChannelUpperLimit(Channel3UpperLimit, Channel3UpperLimitProperty));

                UpdatePropertyNotifications(new string[] { Channel0UpperLimitProperty, Channel1UpperLimitProperty, Channel2UpperLimitProperty, Channel3UpperLimitProperty});
            }

            if (IsValid)
            {                
                Apply();
            }
        }

        /// <summary>
        /// The converter is a resource of the view, so it is handed this instance here. This must
        /// happen before any binding passes a channel-limit parameter, because Convert then reads
        /// VM.
        /// </summary>
        protected override void OnViewAttached(object view, object context)
        {
            base.OnViewAttached(view, context);
                       
            if (view is CurrentExceedanceView)
            {               
                (((CurrentExceedanceView)view).LayoutRoot.Resources["CurrentExceedanceLimitConverter"] as CurrentExceedanceLimitConverter).VM = this;
            }
        }
    }

    /// <summary>
    /// One-way converter. For a ChannelN lower or upper limit parameter, it returns true when that
    /// limit kind is not selected on VM, and otherwise passes the value through. Example: parameter
    /// "Channel2UpperLimit" with IsUpperLimitSelected false yields true whatever the input.
    /// </summary>
    public class CurrentExceedanceLimitConverter : IValueConverter
    {
        public CurrentExceedanceViewModel VM { get; set; }

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // With no parameter there is no channel-specific handling, and the value passes
            // through unchanged.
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
                    if (VM.IsLowerLimitSelected)
                    {
                        return value;
                    }
                    return true;
                case "Channel0UpperLimit":
                case "Channel1UpperLimit":
                case "Channel2UpperLimit":
                case "Channel3UpperLimit":
                    if (VM.IsUpperLimitSelected) { 
                    return value;
                    }
                    return true;
            }

            // Parameters that name anything else also pass through unchanged.
            return value;

        }

        /// <summary>
        /// Only source-to-target conversion is supported, and any attempt to convert back throws.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
