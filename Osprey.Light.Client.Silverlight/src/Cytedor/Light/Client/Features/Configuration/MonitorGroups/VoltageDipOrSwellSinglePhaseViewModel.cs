/*
 * Sets up single-phase dip or swell monitoring on three channels with lower and upper limits,
 * hysteresis, holdoff and diagnostics. When the parent monitor group uses a sliding reference,
 * each limit is shifted by 100 between its stored value and the value shown in the UI.
 */
namespace Osprey.Light.Client.Features.Configuration.MonitorGroups
{
    public class VoltageDipOrSwellSinglePhaseViewModel : ChannelDependentSetupViewModel
    {
        public VoltageDipOrSwellSinglePhaseViewModel()
            : base()
        {
            // Runs after the base constructor, so the instance starts with three channels.
            ChannelCount = 3;
        }

        protected override Fields GetSupportedFields()
        {
            return Fields.LowerLimit | Fields.UpperLimit | Fields.Hysteresis | Fields.Holdoff | Fields.Diagnostics;
        }

        /// <summary>
        /// With a sliding reference, a stored -10 is shown as 90; null values and fixed-reference
        /// values pass through unchanged.
        /// </summary>
        protected override float? ChannelLowerLimitToUI(float? value)
        {
            if (value.HasValue && UseSlidingReference)
            {
                return value + 100;
            }

            return value;
        }

        protected override float? ChannelLowerLimitFromUI(float? value)
        {
            if (value.HasValue && UseSlidingReference)
            {
                return value - 100;
            }

            return value;
        }

        protected override float? ChannelUpperLimitToUI(float? value)
        {
            if (value.HasValue && UseSlidingReference)
            {
                return value + 100;
            }

            return value;
        }

        /// <summary>
        /// Reverses the ToUI shift, so 90 entered in the UI is stored as -10.
        /// </summary>
        protected override float? ChannelUpperLimitFromUI(float? value)
        {
            if (value.HasValue && UseSlidingReference)
            {
                return value - 100;
            }

            return value;
        }

        /// <summary>
        /// Stored on the parent monitor group rather than here; the setter raises change
        /// notification so bindings refresh.
        /// </summary>
        public bool UseSlidingReference
        {
            get { return (MonitorGroup as IChoiceMonitorGroupViewModel).UseSlidingReference; }
            set
            {
                (MonitorGroup as IChoiceMonitorGroupViewModel).UseSlidingReference = value;
                NotifyOfPropertyChange(() => UseSlidingReference);
            }
        }
    }
}
