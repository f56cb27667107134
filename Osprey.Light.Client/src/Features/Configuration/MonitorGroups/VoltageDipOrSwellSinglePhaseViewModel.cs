/*
 * Configures single-phase voltage dip or swell monitoring over three channels, with limits,
 * hysteresis, holdoff and diagnostics. When the monitor group uses a sliding reference, the limits
 * are shifted by 100 on their way to the UI and back. The stored value is therefore an offset from
 * 100, while the user sees the full number. UseSlidingReference reads and writes that flag on the
 * monitor group through IChoiceMonitorGroupViewModel.
 */
using Osprey.Common.DataContracts;

namespace Osprey.Light.Client.Features.Configuration.MonitorGroups
{
    public class VoltageDipOrSwellSinglePhaseViewModel : ChannelDependentSetupViewModel
    {
        #region Constructor

        public VoltageDipOrSwellSinglePhaseViewModel()
        {
            // Both constructors set ChannelCount, because the parameterless one does not chain to
            // the other.
            ChannelCount = 3;
        }

        public VoltageDipOrSwellSinglePhaseViewModel(InstrumentAbilities instrumentAbilities) : base(instrumentAbilities)
        {
            ChannelCount = 3;
        }

        #endregion

        protected override Fields GetSupportedFields()
        {
            return Fields.LowerLimit | Fields.UpperLimit | Fields.Hysteresis | Fields.Holdoff | Fields.Diagnostics;
        }

        protected override float? ChannelLowerLimitToUI(float? value)
        {
            // For example, with a sliding reference a stored −10 shows as 90. A null value, or no
            // sliding reference, passes through unchanged.
            return value.HasValue && UseSlidingReference ? value + 100f : value;
        }

        protected override float? ChannelLowerLimitFromUI(float? value)
        {
            // This is the inverse of ChannelLowerLimitToUI, so entering 110 stores 10. The two
            // conversions must stay paired or the values drift on each round trip.
            return value.HasValue && UseSlidingReference ? value - 100f : value;
        }

        protected override float? ChannelUpperLimitToUI(float? value)
        {
            // Upper limits use the same 100 offset as lower limits, so a stored 10 shows as 110.
            return value.HasValue && UseSlidingReference ? value + 100f : value;
        }

        protected override float? ChannelUpperLimitFromUI(float? value)
        {
            return value.HasValue && UseSlidingReference ? value - 100f : value;
        }

        public bool UseSlidingReference
        {
            get
            {
                return (MonitorGroup as IChoiceMonitorGroupViewModel).UseSlidingReference;
            }
            set
            {
                (MonitorGroup as IChoiceMonitorGroupViewModel).UseSlidingReference = value;
                // Raises the change notification for UseSlidingReference after the flag has been
                // written to the monitor group.
                NotifyOfPropertyChange(() => UseSlidingReference);
            }
        }
    }
}
