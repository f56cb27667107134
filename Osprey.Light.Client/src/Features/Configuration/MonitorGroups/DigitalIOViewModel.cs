/*
 * Sets up a digital I/O monitor group through the shared channel-independent logic, offering only
 * the Diagnostics field, so none of the limit fields that the base checks with IsFieldSupported
 * are declared.
 */
namespace Osprey.Light.Client.Features.Configuration.MonitorGroups
{
    using Osprey.Common.DataContracts;

    public class DigitalIOViewModel : ChannelIndependentSetupViewModel
    {
        #region Construction and Disposal

        public DigitalIOViewModel()
        {
        }

        public DigitalIOViewModel(InstrumentAbilities instrumentAbilities)
            : base(instrumentAbilities)
        {
        }

        #endregion Construction and Disposal

        #region ViewModel Overrides

        protected override Fields GetSupportedFields()
        {
            return Fields.Diagnostics;
        } 

        #endregion ViewModel Overrides
    }
}
