/*
 * Sets up fast-transient monitoring on the per-channel base with only the Limit and Diagnostics
 * fields, so unlike current exceedance it declares no separate lower and upper limits, hysteresis
 * or holdoff.
 */
namespace Osprey.Light.Client.Features.Configuration.MonitorGroups
{
    using  Osprey.Common.DataContracts;

    public class FastTransientViewModel : ChannelDependentSetupViewModel
    {         
        #region Construction and Disposal

        public FastTransientViewModel()
        {
        }

        public FastTransientViewModel(InstrumentAbilities instrumentAbilities) : base(instrumentAbilities)
        {            
        }
        #endregion Construction and Disposal

        #region ViewModel Overrides

        protected override Fields GetSupportedFields()
        {
            return Fields.Limit | Fields.Diagnostics;
        }

        #endregion ViewModel Overrides                
    }
}
