/*
 * Drives the setup view for oscillation phasor monitor groups on top of
 * ChannelIndependentSetupViewModel. The overrides choose the visible fields (upper limit,
 * hysteresis, holdoff, diagnostics), show durations in milliseconds, and replace the base rules
 * for the upper limit, the hysteresis and the four trigger durations. Each validator returns an
 * ordered array of deferred checks that starts with the required check. LimitUnit and the
 * hysteresis bound both read the current replicate's monitor from MonitorGroup, so the unit label
 * and the hysteresis limit follow the selected replicate.
 */
using Osprey.Common.DataContracts;
using System.ComponentModel.DataAnnotations;
using Osprey.Light.Client.Assets.Resources;
using Osprey.Light.Client.Common;

namespace Osprey.Light.Client.Features.Configuration.MonitorGroups
{
	
	public class OscillationPhasorViewModel : ChannelIndependentSetupViewModel
	{
		public OscillationPhasorViewModel()
		{ }

		public OscillationPhasorViewModel(InstrumentAbilities instrumentAbilities) : base(instrumentAbilities)
		{ }

		protected override Fields GetSupportedFields()
		{
			return Fields.UpperLimit | Fields.Hysteresis | Fields.Holdoff | Fields.Diagnostics;
		}

		protected override DurationDisplayUnit GetDurationDisplayUnit()
		{
			return DurationDisplayUnit.Milliseconds;
		}

		/// <summary>
		/// Picks the unit label from the prototype id of the monitor at index ReplicateNum - 1, so
		/// replicate 1 reads monitor 0. V1 to V3 give the declared percentage, P1 and P2 give
		/// watts, and Q1 and Q2 give vars. Any other id also falls back to the declared percentage.
		/// ReplicateNum must hold a value for this getter to run.
		/// </summary>
		public string LimitUnit
		{
			get
			{
				if (MonitorGroup.GetMonitorAt(MonitorGroup.ReplicateNum.Value - 1).Prototype.MonitorId == (int)Osprey.Common.DataContracts.Monitors.OscillationPhasorV1
					|| MonitorGroup.GetMonitorAt(MonitorGroup.ReplicateNum.Value - 1).Prototype.MonitorId == (int)Osprey.Common.DataContracts.Monitors.OscillationPhasorV2
					|| MonitorGroup.GetMonitorAt(MonitorGroup.ReplicateNum.Value - 1).Prototype.MonitorId == (int)Osprey.Common.DataContracts.Monitors.OscillationPhasorV3)
				{
					return ApplicationStrings.PercentageDeclared;
				}
				else if (MonitorGroup.GetMonitorAt(MonitorGroup.ReplicateNum.Value - 1).Prototype.MonitorId == (int)Osprey.Common.DataContracts.Monitors.OscillationPhasorP1
					|| MonitorGroup.GetMonitorAt(MonitorGroup.ReplicateNum.Value - 1).Prototype.MonitorId == (int)Osprey.Common.DataContracts.Monitors.OscillationPhasorP2)
				{
					return ApplicationStrings.UnitWatt;
				}
				else if (MonitorGroup.GetMonitorAt(MonitorGroup.ReplicateNum.Value - 1).Prototype.MonitorId == (int)Osprey.Common.DataContracts.Monitors.OscillationPhasorQ1
					|| MonitorGroup.GetMonitorAt(MonitorGroup.ReplicateNum.Value - 1).Prototype.MonitorId == (int)Osprey.Common.DataContracts.Monitors.OscillationPhasorQ2)
				{
					return ApplicationStrings.UnitVar;
				}
				else
				{
					return ApplicationStrings.PercentageDeclared;
				}
			}
		}

		/// <summary>
		/// Accepts values above 0 up to and including 65, so 0 fails and 65 passes. The checks
		/// after the first read value.Value, so they expect the required check to have passed.
		/// </summary>
		protected override System.Func<ValidationResult>[] ValidateChannelUpperLimit(float? value, string propertyName)
		{
			return new System.Func<ValidationResult>[]
			{
				() => ValidateValueIsRequired(value, propertyName),
				() => ValidateValueIsGreaterThan(value.Value, 0f, propertyName),
				() => ValidateValueIsSmallerThanOrEqual(value.Value, 65f, propertyName)
			};
		}

		/// <summary>
		/// Hysteresis must be strictly below the whole-number bound from
		/// GetHysteresisUpperValueForChannel. With a supply frequency of 50, the value 49.9 passes
		/// and 50 fails.
		/// </summary>
		protected override System.Func<ValidationResult>[] ValidateHysteresis(float? value, string propertyName)
		{
			return new System.Func<ValidationResult>[]
			{
				() => ValidateValueIsRequired(value, propertyName),
				() => ValidateValueIsSmallerThan(value.Value, GetHysteresisUpperValueForChannel(), propertyName),
			};
		}

		protected override System.Func<ValidationResult>[] ValidateStartPreDuration(float? value, string propertyName)
		{
			// The same inclusive cap of 30000 applies to all four start and stop pre and post
			// durations, so 30000 passes and 30000.1 fails.
			const float maxStartPostDuration = 30000f;
			return new System.Func<ValidationResult>[]
			{
				() => ValidateValueIsRequired(value, propertyName),
				() => ValidateValueIsSmallerThanOrEqual(value.Value, maxStartPostDuration, propertyName)
			};
		}

		protected override System.Func<ValidationResult>[] ValidateStartPostDuration(float? value, string propertyName)
		{
			const float maxStartPostDuration = 30000f;
			return new System.Func<ValidationResult>[]
			{
				() => ValidateValueIsRequired(value, propertyName),
				() => ValidateValueIsSmallerThanOrEqual(value.Value, maxStartPostDuration, propertyName)
			};
		}

		protected override System.Func<ValidationResult>[] ValidateStopPreDuration(float? value, string propertyName)
		{
			const float maxStartPostDuration = 30000f;
			return new System.Func<ValidationResult>[]
			{
				() => ValidateValueIsRequired(value, propertyName),
				() => ValidateValueIsSmallerThanOrEqual(value.Value, maxStartPostDuration, propertyName)
			};
		}

		protected override System.Func<ValidationResult>[] ValidateStopPostDuration(float? value, string propertyName)
		{
			const float maxStartPostDuration = 30000f;
			return new System.Func<ValidationResult>[]
			{
				() => ValidateValueIsRequired(value, propertyName),
				() => ValidateValueIsSmallerThanOrEqual(value.Value, maxStartPostDuration, propertyName)
			};
		}


		/// <summary>
		/// Uses the replicate's monitor when ReplicateNum is set and the group's monitor from
		/// GetMonitor otherwise. It then casts the meter point's SupplyFrequency to int before
		/// returning it as a float.
		/// </summary>
		private float GetHysteresisUpperValueForChannel()
		{
			var upperValue = (int) (MonitorGroup.ReplicateNum.HasValue
				? MonitorGroup.GetMonitorAt(MonitorGroup.ReplicateNum.Value - 1)
				: MonitorGroup.GetMonitor()).MeterPoint.SupplyFrequency;
			return upperValue;
		}
	}
}
