/*
 * Groups a meter configuration, an extended metering configuration and a list of monitors into one
 * serialisable contract. The nested class pairs each MeterMonitor with a MonitorParameterTypes
 * value, so both travel together as one list entry.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Osprey.Common.DataContracts
{
	[Serializable()]
	[System.Runtime.Serialization.DataContract()]

	public class MeterPointTemplateConfig
	{
		[System.Runtime.Serialization.DataMember()]
		public MeterConfig MeterConfig { get; set; }

		[System.Runtime.Serialization.DataMember()]
		public MeteringConfigExt MeteringConfig { get; set; }

		/// <summary>
		/// Has no initialiser, so the list is null until it is assigned.
		/// </summary>
		[System.Runtime.Serialization.DataMember()]
		public List<MeterMonitorWithParamterType> Monitors { get; set; }

		[Serializable()]
		[DataContract()]
		public class MeterMonitorWithParamterType
		{
			[DataMember()]
			public MeterMonitor MeterMonitor { get; set; }

			[DataMember()]
			public MonitorParameterTypes ParameterType { get; set; }
		}

	}




}
