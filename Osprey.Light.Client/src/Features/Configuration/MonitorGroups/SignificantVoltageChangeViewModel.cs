/*
 * Sets up significant voltage change detection on the channel-dependent base, changing only which
 * fields it offers.
 */
using Osprey.Common.DataContracts;


namespace Osprey.Light.Client.Features.Configuration.MonitorGroups
{
    public class SignificantVoltageChangeViewModel : ChannelDependentSetupViewModel
    {
        public SignificantVoltageChangeViewModel()
        {
        }

        public SignificantVoltageChangeViewModel(InstrumentAbilities instrumentAbilities)
            : base(instrumentAbilities)
        { }

        protected override Fields GetSupportedFields()
        {
            // Same field set as current change: limit, hysteresis, holdoff and diagnostics.
            return Fields.Limit | Fields.Hysteresis | Fields.Holdoff | Fields.Diagnostics;
        }
    }
}
