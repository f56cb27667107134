using Osprey.Common.DataContracts.Framework;
using System;
using System.Runtime.Serialization;

namespace Osprey.Common.DataContracts
{
	/// <summary>
	/// Class that contains the information about monitors that are supported by a meter.
	/// </summary>
	[Serializable]
	[DataContract]
	public class MonitorDefinition : DataContractBase
	{
		/// <summary>
		/// Database id
		/// </summary>
		[DataMember]
		public int MonitorId
		{
			get { return _monitorId; }
			set
			{
				// Returns early on an unchanged value so that no change notification is raised.
				if (_monitorId == value)
					return;
				_monitorId = value;
				// Notification is sent only while IsNotifying is set, so bulk loads can fill the
				// object quietly.
				if (IsNotifying)
					NotifyOfPropertyChange(() => MonitorId);
			}
		}
		private int _monitorId;

		/// <summary>
		/// Description of monitor
		/// </summary>
		[DataMember]
		public string MonitorDescription
		{
			get { return _monitorDescription; }
			set
			{
				if (_monitorDescription == value)
					return;
				_monitorDescription = value;
				if (IsNotifying)
					NotifyOfPropertyChange(() => MonitorDescription);
			}
		}
		private string _monitorDescription;

		/// <summary>
		/// Monitor structure type. Can be Standard, Direct, Harmonics
		/// </summary>
		[DataMember]
		public MonitorDataStructureType DataStructureType { get; set; }

		/// <summary>
		/// Monitor parameter type. May contains data averaged/combined/..
		/// </summary>
		[DataMember]
		public MonitorParameterTypes ParameterType { get; set; }

		/// <summary>
		/// Type of IEC communication (Standard/MMS)
		/// </summary>
		[DataMember]
		public int? IEC { get; set; }

		/// <summary>
		/// Type of monitor (resource/dataset..)
		/// </summary>
		[DataMember]
		public MonitorTypes MonitorType { get; set; }		

		/// <summary>
		/// Name known by remote database
		/// </summary>
		[DataMember]
		public string Name { get; set; }

		/// <summary>
		/// 0=PhasePhase, 1=Neutral
		/// </summary>
		[DataMember]
		public int ParameterOffset { get; set; }

		/// <summary>
		/// Description of the monitored parameter
		/// </summary>
		[DataMember]
		public string ParameterDescription { get; set; }

		/// <summary>
		/// Data type of the monitored parameter
		/// </summary>
		[DataMember]
		public MonitorDataTypes ParameterDataType { get; set; }

		/// <summary>
		/// By which function the monitored value will be sent out
		/// </summary>
		[DataMember]
		public MonitorTransferFunctions TransferFunction { get; set; }

		/// <summary>
		/// The arguments that is needed by the TransferFunction
		/// </summary>
		[DataMember]
		public double[] TransferFunctionArguments { get; set; }

		/// <summary>
		/// Will the threshold be updated on exeedence according to the threshold moving definition or will the TransferFunction define how the threshold will be increased
		/// </summary>
		[DataMember]
		public bool IsMovingThreshold { get; set; }

		/// <summary>
		/// On exceedence always update on nect method according to configuration
		/// </summary>
		[DataMember]
		public bool ContinueThresholdUpdateOnExceedence { get; set; }

		/// <summary>
		/// Minutes the monitor will not be triggered on the next method
		/// </summary>
		[DataMember]
		public int? NextTriggerHoldOff { get; set; }

		/// <summary>
		/// True if the thresholds are fractional
		/// </summary>
		[DataMember]
		public bool IsFractionalThresholds { get; set; }

		/// <summary>
		/// Number of measurements that the value have to be above threshold before trigger
		/// </summary>
		[DataMember]
		public int TransferFunctionSettleTime { get; set; }

		/// <summary>
		/// Physical channel (zero based index) on the meter can be null for virtual monitors
		/// </summary>
		[DataMember]
		public int? Channel { get; set; }
	}
}
