/*
 * Tells the channel-dependent setup base class it supports lower and upper limits plus hysteresis.
 */
namespace Osprey.Light.Client.Features.Configuration.MonitorGroups
{
    public class TrendVoltageRegulationViewModel : ChannelDependentSetupViewModel
    {
        protected override Fields GetSupportedFields()
        {
            return Fields.LowerLimit | Fields.UpperLimit | Fields.Hysteresis;
        }
    }
}
