/*
 * Sets up a channel-independent setup view model for mains signalling by overriding two hooks:
 * which setup fields it supports and which unit it uses to display durations.
 */
using System.Reactive;
using System.Reactive.Linq;

namespace Osprey.Light.Client.Features.Configuration.MonitorGroups
{
    public class MainsSignallingViewModel : ChannelIndependentSetupViewModel
    {
        protected override SetupViewModel.Fields GetSupportedFields()
        {
            // The Fields flags are OR-ed into one value that names the five supported fields.
            return SetupViewModel.Fields.UpperLimit |
                SetupViewModel.Fields.Hysteresis |
                SetupViewModel.Fields.Holdoff |
                SetupViewModel.Fields.MainsSignallingFrequency |
                SetupViewModel.Fields.Diagnostics;
        }

        protected override SetupViewModel.DurationDisplayUnit GetDurationDisplayUnit()
        {
            return SetupViewModel.DurationDisplayUnit.Seconds;
        }
    }
}
