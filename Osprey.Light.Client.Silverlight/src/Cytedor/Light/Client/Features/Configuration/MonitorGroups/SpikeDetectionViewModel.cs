/*
 * Tells the channel-dependent setup base class it supports only a limit and diagnostics.
 */
namespace Osprey.Light.Client.Features.Configuration.MonitorGroups
{
    public class SpikeDetectionViewModel : ChannelDependentSetupViewModel
    {
        protected override Fields GetSupportedFields()
        {
            return Fields.Limit | Fields.Diagnostics;
        }
    }
}
