/*
 * Tells the channel-dependent setup base class it supports only an upper limit and hysteresis.
 */
namespace Osprey.Light.Client.Features.Configuration.MonitorGroups
{
    public class TrendVoltageDistortionViewModel : ChannelDependentSetupViewModel
    {
        protected override Fields GetSupportedFields()
        {
            return Fields.UpperLimit | Fields.Hysteresis;
        }
    }
}
