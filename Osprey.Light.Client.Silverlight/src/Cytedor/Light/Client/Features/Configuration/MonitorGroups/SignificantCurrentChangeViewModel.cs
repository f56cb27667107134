/*
 * Gives the channel-dependent setup base class its supported fields as combined flags: limit,
 * hysteresis, holdoff and diagnostics.
 */
namespace Osprey.Light.Client.Features.Configuration.MonitorGroups
{
    public class SignificantCurrentChangeViewModel : ChannelDependentSetupViewModel
    {
        protected override Fields GetSupportedFields()
        {
            return Fields.Limit | Fields.Hysteresis | Fields.Holdoff | Fields.Diagnostics;
        }
    }
}
