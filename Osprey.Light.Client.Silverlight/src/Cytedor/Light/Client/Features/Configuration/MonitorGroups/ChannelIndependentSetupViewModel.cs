/*
 * Abstract base for setup screens that use only the one monitor returned by
 * MonitorGroup.GetMonitor(). It copies that monitor's DTO thresholds into nullable float
 * properties and writes them back, touching only the fields GetSupportedFields enables. Reading
 * fills the channel limits before calling the base read and then raises IsValid. Writing calls the
 * base write first and then sets the thresholds. Each limit setter passes its value through
 * Validate before storing it, and raises a change notification only when the stored value actually
 * changes.
 */
using Caliburn.Micro;
using Osprey.Common.DataContracts;
using Osprey.Common.Interfaces;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.Composition;
using System.Linq.Expressions;
using Osprey.Light.Client.Framework.Controls.Indicators;
using Osprey.Light.Client.Framework.UI;
using Osprey.Light.Strings.Silverlight;

namespace Osprey.Light.Client.Features.Configuration.MonitorGroups
{
    public abstract class ChannelIndependentSetupViewModel : SetupViewModel
    {
        #region Methods

        /// <summary>
        /// Common settings are read from the group's single monitor.
        /// </summary>
        protected override MonitorViewModel GetMonitorToReadCommonFrom()
        {
            return MonitorGroup.GetMonitor();
        }

        /// <summary>
        /// Common settings are written back to that same monitor, wrapped in a one-element array.
        /// </summary>
        protected override IEnumerable<MonitorViewModel> GetMonitorsToWriteCommonTo()
        {
            return new MonitorViewModel[] { MonitorGroup.GetMonitor() };
        }

        protected override void ReadFromMonitorGroup()
        {
            var monitor = MonitorGroup.GetMonitor();

            // The symmetric Limit is read from UpperThreshold without the UI conversion the
            // separate lower and upper limits go through.
            if (IsFieldSupported(Fields.Limit))
            {
                ChannelLimit = monitor.DTO.UpperThreshold;
            }

            if (IsFieldSupported(Fields.LowerLimit))
            {
                ChannelLowerLimit = ChannelLowerLimitToUI(monitor.DTO.LowerThreshold);
            }

            if (IsFieldSupported(Fields.UpperLimit))
            {
                ChannelUpperLimit = ChannelUpperLimitToUI(monitor.DTO.UpperThreshold);
            }

            // The base read runs only after the channel limits are set. IsValid is raised last so
            // the screen's validity reflects every loaded field.
            base.ReadFromMonitorGroup();

            NotifyOfPropertyChange(() => IsValid);
        }

        protected override void WriteToMonitorGroup()
        {
            // Base settings are written first, so the thresholds set below are the last writes to
            // the DTO.
            base.WriteToMonitorGroup();

            var monitor = MonitorGroup.GetMonitor();

            if (IsFieldSupported(Fields.LowerLimit))
            {
                monitor.DTO.LowerThreshold = ChannelLowerLimitFromUI(ChannelLowerLimit);
            }

            if (IsFieldSupported(Fields.UpperLimit))
            {
                monitor.DTO.UpperThreshold = ChannelUpperLimitFromUI(ChannelUpperLimit);
            }

            if (IsFieldSupported(Fields.Limit))
            {
                // A limit of 5 writes -5 and 5, and a null limit stays null after negation. This
                // block runs after the LowerLimit and UpperLimit branches, so it overwrites them
                // when both kinds of field are supported.
                monitor.DTO.LowerThreshold = -ChannelLimit;
                monitor.DTO.UpperThreshold = ChannelLimit;
            }
        }

        #endregion

        #region Properties

        private float? _channelLowerLimit;
        [CustomValidation(typeof(SetupViewModel), "ValidateChannelLowerLimit")]
        public float? ChannelLowerLimit
        {
            get { return _channelLowerLimit; }
            set
            {
                // When Validate returns false, the new value is discarded and the field keeps its
                // previous value.
                if (Validate(value, () => ChannelLowerLimit))
                {
                    if (_channelLowerLimit != value)
                    {
                        _channelLowerLimit = value;
                        NotifyOfPropertyChange(() => ChannelLowerLimit);
                    }
                }
            }
        }

        private float? _channelUpperLimit;
        [CustomValidation(typeof(SetupViewModel), "ValidateChannelUpperLimit")]
        public float? ChannelUpperLimit
        {
            get { return _channelUpperLimit; }
            set
            {
                if (Validate(value, () => ChannelUpperLimit))
                {
                    if (_channelUpperLimit != value)
                    {
                        _channelUpperLimit = value;
                        NotifyOfPropertyChange(() => ChannelUpperLimit);
                    }
                }
            }
        }

        private float? _channelLimit;
        [CustomValidation(typeof(SetupViewModel), "ValidateChannelLimit")]
        public float? ChannelLimit
        {
            get { return _channelLimit; }
            set
            {
                if (Validate(value, () => ChannelLimit))
                {
                    // This compares through the property getter rather than the field, which gives
                    // the same result.
                    if (ChannelLimit != value)
                    {
                        _channelLimit = value;
                        NotifyOfPropertyChange(() => ChannelLimit);
                    }
                }
            }
        }

        /// <summary>
        /// This class never loads or saves DetectionLimit itself. SignalDetectionViewModel maps it
        /// onto the upper or lower limit.
        /// </summary>
        private float? _detectionLimit;
        [CustomValidation(typeof(SetupViewModel), "ValidateDetectionLimit")]
        public float? DetectionLimit
        {
            get { return _detectionLimit; }
            set
            {
                if (Validate(value, () => DetectionLimit))
                {
                    if (_detectionLimit != value)
                    {
                        _detectionLimit = value;
                        NotifyOfPropertyChange(() => DetectionLimit);
                    }
                }
            }
        }

        #endregion

        #region Construction

        protected ChannelIndependentSetupViewModel()
        {
        }

        #endregion
    }
}
