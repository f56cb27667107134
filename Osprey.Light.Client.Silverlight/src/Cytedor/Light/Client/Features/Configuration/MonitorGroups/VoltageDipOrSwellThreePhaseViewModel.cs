/*
 * Setup view model for a three-phase voltage dip or swell monitor that exposes lower and upper
 * limits, hysteresis, holdoff and diagnostics. With a sliding reference, both limits are shown in
 * the UI 100 higher than the channel value and are lowered by 100 on the way back. Otherwise they
 * pass through unchanged.
 */
using System.ComponentModel.Composition;
using Osprey.Light.Client.Features.MeterSetup;

namespace Osprey.Light.Client.Features.Configuration.MonitorGroups
{
	public class VoltageDipOrSwellThreePhaseViewModel : ChannelIndependentSetupViewModel
	{
		protected override SetupViewModel.Fields GetSupportedFields()
		{
			return Fields.LowerLimit | Fields.UpperLimit | Fields.Hysteresis | Fields.Holdoff | Fields.Diagnostics;
		}

		protected override float? ChannelLowerLimitToUI(float? value)
		{
			// Example: a stored value of 10 with a sliding reference shows as 110, and FromUI
			// turns 110 back into 10. Null stays null.
			return value.HasValue && UseSlidingReference ? value + 100f : value;
		}

		protected override float? ChannelLowerLimitFromUI(float? value)
		{
			return value.HasValue && UseSlidingReference ? value - 100f : value;
		}

		protected override float? ChannelUpperLimitToUI(float? value)
		{
			return value.HasValue && UseSlidingReference ? value + 100f : value;
		}

		protected override float? ChannelUpperLimitFromUI(float? value)
		{
			return value.HasValue && UseSlidingReference ? value - 100f : value;
		}

		/// <summary>
		/// Reads and writes the flag through MonitorGroup cast to IChoiceMonitorGroupViewModel, so
		/// MonitorGroup must implement that interface.
		/// </summary>
		public bool UseSlidingReference
		{
			get
			{
				return (MonitorGroup as IChoiceMonitorGroupViewModel).UseSlidingReference;
			}
			set
			{
				(MonitorGroup as IChoiceMonitorGroupViewModel).UseSlidingReference = value;
				NotifyOfPropertyChange(() => UseSlidingReference);
			}
		}
	}
}
