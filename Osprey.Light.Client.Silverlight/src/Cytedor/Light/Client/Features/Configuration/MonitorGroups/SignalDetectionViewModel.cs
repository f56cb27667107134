/*
 * Presents one DetectionLimit plus a direction flag, IsUpperLimit, in place of separate lower and
 * upper limits. Loading derives both from whichever channel limit the base read. Saving stages the
 * detection limit into the chosen limit and clears the other before the base writes them to the
 * monitor.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.Composition;
using System.Linq.Expressions;
using Osprey.Common.Interfaces;

namespace Osprey.Light.Client.Features.Configuration.MonitorGroups
{
    public class SignalDetectionViewModel : ChannelIndependentSetupViewModel
    {
        #region Methods

        protected override Fields GetSupportedFields()
        {
            return Fields.LowerLimit | Fields.UpperLimit | Fields.Hysteresis | Fields.Diagnostics;
        }

        protected override void ReadFromMonitorGroup()
        {
            base.ReadFromMonitorGroup();

            // The upper limit wins when both limits are present. If neither is present,
            // DetectionLimit becomes null and the direction falls back to lower.
            if (ChannelUpperLimit.HasValue)
            {
                IsUpperLimit = true;
                DetectionLimit = ChannelUpperLimit;
            }
            else
            {
                IsUpperLimit = false;
                DetectionLimit = ChannelLowerLimit;
            }
        }

        protected override void WriteToMonitorGroup()
        {
            // These assignments must come before the base write, because that write reads
            // ChannelLowerLimit and ChannelUpperLimit.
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

            base.WriteToMonitorGroup();
        }

        #endregion

        #region Validation

        /// <summary>
        /// Accepts any lower-limit value, including null, with a single check that always succeeds.
        /// </summary>
        protected override Func<ValidationResult>[] ValidateChannelLowerLimit(float? value, string propertyName)
        {
            return new Func<ValidationResult>[]
            {
                () => ValidationResult.Success,
            };
        }

        /// <summary>
        /// Accepts any upper-limit value, including null, with a single check that always succeeds.
        /// </summary>
        protected override Func<ValidationResult>[] ValidateChannelUpperLimit(float? value, string propertyName)
        {
            return new Func<ValidationResult>[]
            {
                () => ValidationResult.Success,
            };
        }

        #endregion

        #region Properties

        private bool _isUpperLimit;
        public bool IsUpperLimit
        {
            get { return _isUpperLimit; }
            set
            {
                // Unlike the limit properties, this raises a change notification even when the
                // value is unchanged.
                _isUpperLimit = value;
                NotifyOfPropertyChange(() => IsUpperLimit);
            }
        }

        #endregion
    }
}
