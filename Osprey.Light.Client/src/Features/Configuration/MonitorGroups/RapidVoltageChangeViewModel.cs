/*
 * Sets up the rapid voltage change monitor group view with only upper limit, hysteresis and
 * diagnostics fields, and keeps the base class duration display unit.
 */
using Osprey.Common.DataContracts;

namespace Osprey.Light.Client.Features.Configuration.MonitorGroups
{
	public class RapidVoltageChangeViewModel : ChannelIndependentSetupViewModel
	{
		public RapidVoltageChangeViewModel()
		{ }

		public RapidVoltageChangeViewModel(InstrumentAbilities instrumentAbilities) : base(instrumentAbilities)
		{ }

		protected override Fields GetSupportedFields()
		{
			return Fields.UpperLimit | Fields.Hysteresis | Fields.Diagnostics;
		}
	}
}
