/*
 * Configures voltage regulation trending as a channel-dependent setup. It exposes a lower limit,
 * an upper limit and hysteresis, with no holdoff or diagnostics fields, and inherits everything
 * else from ChannelDependentSetupViewModel.
 */
using Osprey.Common.DataContracts;
using System.ComponentModel.DataAnnotations;

namespace Osprey.Light.Client.Features.Configuration.MonitorGroups
{
    public class TrendVoltageRegulationViewModel : ChannelDependentSetupViewModel
    {
        #region Constructor

        public TrendVoltageRegulationViewModel()
        {
        }

        public TrendVoltageRegulationViewModel(InstrumentAbilities instrumentAbilities)
            : base(instrumentAbilities)
        {
        }

        #endregion

        protected override Fields GetSupportedFields()
        {
            return Fields.LowerLimit | Fields.UpperLimit | Fields.Hysteresis;
        }
    }
}
