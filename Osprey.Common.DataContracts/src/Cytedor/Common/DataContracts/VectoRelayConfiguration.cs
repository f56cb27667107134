using System;
using System.Runtime.Serialization;

using Osprey.Common.DataContracts.Framework;

namespace Osprey.Common.DataContracts
{
	/// <summary>
	/// <para>Vector Integration - contains all relay configurations related to Vector events. This is used to toggle Vector on or off  according to whether or not a rule should be triggered.</para>
	/// </summary>
	[Serializable]
	[DataContract]
	public class VectoRelayConfiguration : DataContractBase
	{
		/// <summary>
		/// Backing fields for the data members below. Each setter compares against its field first,
		/// so assigning the current value raises no change notification.
		/// </summary>
		private bool _openByDefault;
		private bool _toggleOnDipSurgeEvent;
		private bool _toggleOnThdEvent;
		private bool _toggleOnUnbalanceEvent;
		private bool _toggleOnRegulationEvent;
		/// <summary>
		/// Stored as percentages, not fractions. Nothing in this class checks range or order,
		/// including whether the lower regulation threshold is below the upper one.
		/// </summary>
		private double _thdThresholdPct;
		private double _unbalanceThresholdPct;
		private double _regulationLowerThresholdPctDeclaredVoltage;
		private double _regulationUpperThresholdPctDeclaredVoltage;

		/// <summary>
		/// <para>
		/// Vector Integration: If true, the Vector relay will be turned off in the absence of a rule triggering the relay.
		/// </para>
		/// </summary>
		[DataMember]
		public bool OpenByDefault
		{
			get { return _openByDefault; }
			set
			{
				// Equality guard: a notification is raised only on a real change, and only while
				// IsNotifying is set on the base.
				if (_openByDefault != value)
				{
					_openByDefault = value;
					if (IsNotifying)
						NotifyOfPropertyChange(() => OpenByDefault);
				}
			}
		}

		/// <summary>
		/// <para>
		/// Vector Integration: If true, turns Vector on whenever a dip/surge event occurs.
		/// </para>
		/// </summary>
		[DataMember]
		public bool ToggleOnDipSurgeEvent
		{
			get { return _toggleOnDipSurgeEvent; }
			set
			{
				if (_toggleOnDipSurgeEvent != value)
				{
					_toggleOnDipSurgeEvent = value;
					if (IsNotifying)
						NotifyOfPropertyChange(() => ToggleOnDipSurgeEvent);
				}
			}
		}

		/// <summary>
		/// <para>
		/// Vector Integration: If true, Vector trip is controlled by the thresholds for THD
		/// </para>
		/// </summary>
		[DataMember]
		public bool ToggleOnThdEvent
		{
			get { return _toggleOnThdEvent; }
			set
			{
				if (_toggleOnThdEvent != value)
				{
					_toggleOnThdEvent = value;
					if (IsNotifying)
						NotifyOfPropertyChange(() => ToggleOnThdEvent);
				}
			}
		}

		/// <summary>
		/// <para>
		/// Vector Integration: If true, Vector trip is controlled by the thresholds for unbalance
		/// </para>
		/// </summary>
		[DataMember]
		public bool ToggleOnUnbalanceEvent
		{
			get { return _toggleOnUnbalanceEvent; }
			set
			{
				if (_toggleOnUnbalanceEvent != value)
				{
					_toggleOnUnbalanceEvent = value;
					if (IsNotifying)
						NotifyOfPropertyChange(() => ToggleOnUnbalanceEvent);
				}
			}
		}

		/// <summary>
		/// <para>
		/// Vector Integration: If true, Vector trip is controlled by the thresholds for regulation
		/// </para>
		/// </summary>
		[DataMember]
		public bool ToggleOnRegulationEvent
		{
			get { return _toggleOnRegulationEvent; }
			set
			{
				if (_toggleOnRegulationEvent != value)
				{
					_toggleOnRegulationEvent = value;
					if (IsNotifying)
						NotifyOfPropertyChange(() => ToggleOnRegulationEvent);
				}
			}
		}

		/// <summary>
		/// <para>
		/// Vector Integration: The threshold ( as percentage of nominal ) for THD above which the relay should be opened
		/// </para>
		/// </summary>
		[DataMember]
		public double ThdThresholdPct
		{
			get { return _thdThresholdPct; }
			set
			{
				// Exact double comparison. A recomputed value that differs only in its last bit
				// still counts as a change and notifies.
				if (_thdThresholdPct != value)
				{
					_thdThresholdPct = value;
					if (IsNotifying)
						NotifyOfPropertyChange(() => ThdThresholdPct);
				}
			}
		}

		/// <summary>
		/// <para>
		/// Vector Integration: The threshold (as a percentage of nominal) for unbalance above which the relay should be opened
		/// </para>
		/// </summary>
		[DataMember]
		public double UnbalanceThresholdPct
		{
			get { return _unbalanceThresholdPct; }
			set
			{
				if (_unbalanceThresholdPct != value)
				{
					_unbalanceThresholdPct = value;
					if (IsNotifying)
						NotifyOfPropertyChange(() => UnbalanceThresholdPct);
				}
			}
		}

		/// <summary>
		/// <para>
		/// Vector Integration: The threshold (as a percentage of nominal) for voltage regulation that determines closing the relay
		/// </para>
		/// </summary>
		[DataMember]
		public double RegulationLowerThresholdPctDeclaredVoltage
		{
			get { return _regulationLowerThresholdPctDeclaredVoltage; }
			set
			{
				// The lower and upper regulation thresholds are independent members. Callers must
				// keep them consistent, because no setter here enforces that.
				if (_regulationLowerThresholdPctDeclaredVoltage != value)
				{
					_regulationLowerThresholdPctDeclaredVoltage = value;
					if (IsNotifying)
						NotifyOfPropertyChange(() => RegulationLowerThresholdPctDeclaredVoltage);
				}
			}
		}

		/// <summary>
		/// <para>
		/// Vector Integration: The threshold (as a percentage of nominal) for voltage regulation that determines closing the relay
		/// </para>
		/// </summary>
		[DataMember]
		public double RegulationUpperThresholdPctDeclaredVoltage
		{
			get { return _regulationUpperThresholdPctDeclaredVoltage; }
			set
			{
				if (_regulationUpperThresholdPctDeclaredVoltage != value)
				{
					_regulationUpperThresholdPctDeclaredVoltage = value;
					if (IsNotifying)
						NotifyOfPropertyChange(() => RegulationUpperThresholdPctDeclaredVoltage);
				}
			}
		}
	}
}
