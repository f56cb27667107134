/*
 * Tells the channel-independent setup base class it supports just an upper limit and hysteresis.
 */
namespace Osprey.Light.Client.Features.Configuration.MonitorGroups
{
    public class TrendVoltageUnbalanceViewModel : ChannelIndependentSetupViewModel
    {
        protected override Fields GetSupportedFields()
        {
            return Fields.UpperLimit | Fields.Hysteresis;
        }
    }
}
