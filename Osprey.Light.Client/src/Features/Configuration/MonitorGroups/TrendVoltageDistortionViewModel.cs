/*
 * Configures voltage distortion trending as a channel-dependent setup. It exposes only an upper
 * limit and hysteresis, and every other behaviour comes from ChannelDependentSetupViewModel.
 */
using Osprey.Common.DataContracts;

namespace Osprey.Light.Client.Features.Configuration.MonitorGroups
{
    public class TrendVoltageDistortionViewModel : ChannelDependentSetupViewModel
    {
        #region Constructor

        public TrendVoltageDistortionViewModel()
        {
        }

        public TrendVoltageDistortionViewModel(InstrumentAbilities instrumentAbilities)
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
