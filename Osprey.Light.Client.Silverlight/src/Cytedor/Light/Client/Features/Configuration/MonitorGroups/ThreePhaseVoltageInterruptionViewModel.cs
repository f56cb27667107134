/*
 * Gives the channel-independent setup base class its supported fields as flags: lower limit,
 * hysteresis, holdoff and diagnostics.
 */
namespace Osprey.Light.Client.Features.Configuration.MonitorGroups
{
    public class ThreePhaseVoltageInterruptionViewModel : ChannelIndependentSetupViewModel
    {
        protected override Fields GetSupportedFields()
        {
            return Fields.LowerLimit | Fields.Hysteresis | Fields.Holdoff | Fields.Diagnostics;
        }
    }
}
