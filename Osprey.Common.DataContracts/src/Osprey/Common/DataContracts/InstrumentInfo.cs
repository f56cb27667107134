/*
 * Data contract linking an instrument id to its two MeterPointOnMeter strings and an IP address
 * string.
 */
using System.Runtime.Serialization;

namespace Osprey.Common.DataContracts
{
	[DataContract]
	public class InstrumentInfo
	{
		[DataMember]
		public int InstrumentId { get; set; }

		[DataMember]
		public string MeterPointOnMeterA { get; set; }

		[DataMember]
		public string MeterPointOnMeterB { get; set; }

		[DataMember]
		public string IPAddress { get; set; }
	}
}
