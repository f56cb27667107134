/*
 * Edits a monitor group's limits as one set of values for the whole group rather than per channel.
 * Each limit property is stored and announced only after validation against the SetupViewModel
 * rules passes. Reading and writing both use a single monitor chosen from ReplicateNum, falling
 * back to GetMonitor when ReplicateNum is null. ReadFromMonitorGroup fills the properties before
 * the base read and then re-raises IsValid. WriteToMonitorGroup runs the base write first and then
 * writes the thresholds, so a supported Limit is the last thing to set them.
 */
namespace Osprey.Light.Client.Features.Configuration.MonitorGroups
{
    using Osprey.Light.Client.Framework.UI;
    using Caliburn.Micro;
    using Osprey.Common.DataContracts;
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations;

    public abstract class ChannelIndependentSetupViewModel : SetupViewModel
    {
        /// <summary>
        /// Backing fields. A null here is written to the DTO thresholds as null. Each setter stores
        /// a value only when validation passes and the value differs, so assigning the same value
        /// again raises no change notification.
        /// </summary>
        private float? _channelLimit;
        private float? _channelLowerLimit;
        private float? _channelUpperLimit;
        private float? _detectionLimit;

        #region Construction and Disposal

        public ChannelIndependentSetupViewModel()
        {
        }

        public ChannelIndependentSetupViewModel(InstrumentAbilities instrumentAbilities) : base(instrumentAbilities)
        {
        }

        #endregion Construction and Disposal

        #region Public Properties

        [CustomValidation(typeof(SetupViewModel), "ValidateChannelLowerLimit")]
        public float? ChannelLowerLimit
        {
            get
            {
                return _channelLowerLimit;
            }

            set
            {
                if (Validate(value, () => ChannelLowerLimit) && _channelLowerLimit != value)
                {
                    _channelLowerLimit = value;
                    NotifyOfPropertyChange(() => ChannelLowerLimit);
                }
            }
        }

        [CustomValidation(typeof(SetupViewModel), "ValidateChannelUpperLimit")]
        public float? ChannelUpperLimit
        {
            get
            {
                return _channelUpperLimit;
            }

            set
            {
                if (Validate(value, () => ChannelUpperLimit) && _channelUpperLimit != value)
                {
                    _channelUpperLimit = value;
                    NotifyOfPropertyChange(() => ChannelUpperLimit);
                }
            }
        }

        [CustomValidation(typeof(SetupViewModel), "ValidateChannelLimit")]
        public float? ChannelLimit
        {
            get
            {
                return _channelLimit;
            }
            set
            {
                if (Validate(value, () => ChannelLimit) && ChannelLimit != value)
                {
                    _channelLimit = value;
                    NotifyOfPropertyChange(() => ChannelLimit);
                }
            }
        }

        #endregion Public Properties

        [CustomValidation(typeof(SetupViewModel), "ValidateDetectionLimit")]
        public float? DetectionLimit
        {
            get { return _detectionLimit; }
            set
            {
                if (Validate(value, () => DetectionLimit) && _detectionLimit != value)
                {
                    _detectionLimit = value;
                    NotifyOfPropertyChange(() => DetectionLimit);
                }
            }
        }

        /// <summary>
        /// ReplicateNum is one-based, so ReplicateNum 2 selects GetMonitorAt(1). When ReplicateNum
        /// is null, the group's default monitor is used. The read and write overrides must pick the
        /// same monitor, or edits would land on a different replicate than the one shown.
        /// </summary>
        protected override MonitorViewModel GetMonitorToReadCommonFrom()
        {
            return MonitorGroup.ReplicateNum != null ?
                MonitorGroup.GetMonitorAt(MonitorGroup.ReplicateNum.Value - 1) :
                MonitorGroup.GetMonitor();
        }

        /// <summary>
        /// Wraps the same single monitor that GetMonitorToReadCommonFrom chooses in an array, so
        /// common settings are written to that one monitor alone.
        /// </summary>
        protected override IEnumerable<MonitorViewModel> GetMonitorsToWriteCommonTo()
        {
            return new MonitorViewModel[] { MonitorGroup.ReplicateNum != null ?
                MonitorGroup.GetMonitorAt(MonitorGroup.ReplicateNum.Value - 1) :
                MonitorGroup.GetMonitor() };
        }

        protected override void ReadFromMonitorGroup()
        {
            var monitor = MonitorGroup.ReplicateNum != null ?
                 MonitorGroup.GetMonitorAt(MonitorGroup.ReplicateNum.Value - 1) :
                 MonitorGroup.GetMonitor();

            // Limit is a symmetric band, so only the upper threshold is read back. The write path
            // derives the lower threshold as its negation.
            if (IsFieldSupported(Fields.Limit))
                ChannelLimit = monitor.DTO.UpperThreshold;

            // The lower and upper thresholds pass through the inherited UI conversions, and the
            // write path applies the matching FromUI conversions.
            if (IsFieldSupported(Fields.LowerLimit))
                ChannelLowerLimit = ChannelLowerLimitToUI(monitor.DTO.LowerThreshold);

            if (IsFieldSupported(Fields.UpperLimit))
                ChannelUpperLimit = ChannelUpperLimitToUI(monitor.DTO.UpperThreshold);

            // The base read runs after the limits are set. IsValid is raised afterwards because
            // each setter notifies only its own property.
            base.ReadFromMonitorGroup();
            NotifyOfPropertyChange(() => IsValid); // Make sure OK button enabling updates after all values are read               
        }

        protected override void WriteToMonitorGroup()
        {
            // Base fields are written first, so the threshold assignments below are the last to
            // touch the DTO thresholds.
            base.WriteToMonitorGroup();

            // Writes go to the same monitor as the read path, which honours ReplicateNum.
            var monitor = MonitorGroup.ReplicateNum != null ?
                 MonitorGroup.GetMonitorAt(MonitorGroup.ReplicateNum.Value - 1) :
                 MonitorGroup.GetMonitor();

            //
            // Write to monitor(s)
            //
            if (IsFieldSupported(Fields.LowerLimit))
                monitor.DTO.LowerThreshold = ChannelLowerLimitFromUI(ChannelLowerLimit);

            if (IsFieldSupported(Fields.UpperLimit))
                monitor.DTO.UpperThreshold = ChannelUpperLimitFromUI(ChannelUpperLimit);

            // This runs after the lower and upper writes, so when Limit is supported it overwrites
            // both thresholds. Example: ChannelLimit 5 gives LowerThreshold -5 and UpperThreshold
            // 5, and a null Limit clears both.
            if (IsFieldSupported(Fields.Limit))
            {
                monitor.DTO.LowerThreshold = ChannelLimit != null ? -ChannelLimit : default(float?);
                monitor.DTO.UpperThreshold = ChannelLimit;
            }
        }       
    }
}
