/*
 * Configures voltage unbalance trending as a channel-independent setup. It exposes only an upper
 * limit and hysteresis, and every other behaviour comes from ChannelIndependentSetupViewModel.
 */
using Osprey.Common.DataContracts;

namespace Osprey.Light.Client.Features.Configuration.MonitorGroups
{
    public class TrendVoltageUnbalanceViewModel : ChannelIndependentSetupViewModel
    {
        #region Constructor

        public TrendVoltageUnbalanceViewModel()
        {
        }

        public TrendVoltageUnbalanceViewModel(InstrumentAbilities instrumentAbilities)
            : base(instrumentAbilities)
        {
        }

        #endregion

        protected override Fields GetSupportedFields()
        {
            return Fields.UpperLimit | Fields.Hysteresis;
        }
    }
}
