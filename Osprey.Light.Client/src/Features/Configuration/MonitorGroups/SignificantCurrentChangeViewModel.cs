/*
 * Sets up significant current change detection on the channel-dependent base, changing only which
 * fields it offers.
 */
using Osprey.Common.DataContracts;


namespace Osprey.Light.Client.Features.Configuration.MonitorGroups
{
    public class SignificantCurrentChangeViewModel : ChannelDependentSetupViewModel
    {
        public SignificantCurrentChangeViewModel()
        {

        }

        public SignificantCurrentChangeViewModel(InstrumentAbilities instrumentAbilities)
            : base(instrumentAbilities)
        { }

        protected override Fields GetSupportedFields()
        {
            // Unlike spike detection, hysteresis and holdoff are offered along with the limit.
            return Fields.Limit | Fields.Hysteresis | Fields.Holdoff | Fields.Diagnostics;
        }
    }
}
