/*
 * Configures three-phase voltage interruption monitoring as a channel-independent setup. It
 * exposes a lower limit, hysteresis, holdoff and diagnostics, with no upper limit, and leaves
 * validation to the base class.
 */
using Osprey.Common.DataContracts;

namespace Osprey.Light.Client.Features.Configuration.MonitorGroups
{
    public class ThreePhaseVoltageInterruptionViewModel : ChannelIndependentSetupViewModel
    {
        #region Constructor

        public ThreePhaseVoltageInterruptionViewModel()
        {
        }

        public ThreePhaseVoltageInterruptionViewModel(InstrumentAbilities instrumentAbilities)
            : base(instrumentAbilities)
        {
        }

        #endregion

        protected override Fields GetSupportedFields()
        {
            return Fields.LowerLimit | Fields.Hysteresis | Fields.Holdoff | Fields.Diagnostics;
        }
    }
}
