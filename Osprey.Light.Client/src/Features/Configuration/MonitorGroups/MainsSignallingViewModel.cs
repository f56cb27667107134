/*
 * Sets up the mains signalling monitor group view on top of ChannelIndependentSetupViewModel,
 * showing upper limit, hysteresis, holdoff, mains signalling frequency and diagnostics fields,
 * with durations shown in seconds.
 */
using Osprey.Common.DataContracts;

namespace Osprey.Light.Client.Features.Configuration.MonitorGroups
{
	public class MainsSignallingViewModel : ChannelIndependentSetupViewModel
	{
		public MainsSignallingViewModel()
		{ }

		public MainsSignallingViewModel(InstrumentAbilities instrumentAbilities) : base(instrumentAbilities)
		{ }

		protected override Fields GetSupportedFields()
		{
			return Fields.UpperLimit | Fields.Hysteresis | Fields.Holdoff | Fields.MainsSignallingFrequency | Fields.Diagnostics;
		}

		protected override DurationDisplayUnit GetDurationDisplayUnit()
		{
			return DurationDisplayUnit.Seconds;
		}
	}
}
