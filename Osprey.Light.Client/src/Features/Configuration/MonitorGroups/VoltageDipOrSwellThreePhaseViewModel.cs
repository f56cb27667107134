/*
 * Sets up a three-phase voltage dip or swell monitor, offering lower and upper limits, hysteresis,
 * holdoff and diagnostics. When sliding reference is on, limits are shown in the UI 100 higher
 * than the channel stores them. The sliding-reference flag lives on the monitor group, so the
 * conversions read it each time they run.
 */
using Osprey.Common.DataContracts;

namespace Osprey.Light.Client.Features.Configuration.MonitorGroups
{
    public class VoltageDipOrSwellThreePhaseViewModel : ChannelIndependentSetupViewModel
    {
        public VoltageDipOrSwellThreePhaseViewModel()
        {

        }

        public VoltageDipOrSwellThreePhaseViewModel(InstrumentAbilities instrumentAbilities)
            : base(instrumentAbilities)
        {

        }

        protected override Fields GetSupportedFields()
        {
            return
                Fields.LowerLimit |
                Fields.UpperLimit |
                Fields.Hysteresis |
                Fields.Holdoff |
                Fields.Diagnostics;
        }

        protected override float? ChannelLowerLimitToUI(float? value)
        {
            // Null passes through unchanged, and so does any value while sliding reference is off;
            // with it on, a stored -10 shows as 90.
            return !value.HasValue || !this.UseSlidingReference ? value : (value + 100f);
        }

        protected override float? ChannelLowerLimitFromUI(float? value)
        {
            // Inverse of the lower-limit display offset: with sliding reference on, an entered 90
            // is stored as -10.
            return !value.HasValue || !this.UseSlidingReference ? value : (value - 100f);
        }

        protected override float? ChannelUpperLimitToUI(float? value)
        {
            return !value.HasValue || !this.UseSlidingReference ? value : (value + 100f);
        }

        protected override float? ChannelUpperLimitFromUI(float? value)
        {
            return !value.HasValue || !this.UseSlidingReference ? value : (value - 100f);
        }

        // ReSharper disable once InconsistentNaming
        public bool UseSlidingReference
        {
            // MonitorGroup must implement IChoiceMonitorGroupViewModel, or this cast throws
            // InvalidCastException.
            get { return ((IChoiceMonitorGroupViewModel)this.MonitorGroup).UseSlidingReference; }
            set
            {
                ((IChoiceMonitorGroupViewModel)this.MonitorGroup).UseSlidingReference = value;
                this.NotifyOfPropertyChange(() => this.UseSlidingReference);
            }
        }
    }
}
