/*
 * Data contract for a trend template entry: parameters id, name, table id, harmonic number and a
 * decimal period.
 */
using System;
using System.Runtime.Serialization;
namespace Osprey.Common.DataContracts
{
	[System.Serializable]
	[DataContract]
	public class TrendTemplate
	{
		[DataMember]
		public int TrendParametersID { get; set; }

		[DataMember]
		public string Name { get; set; }

		[DataMember]
		public int TableId { get; set;  }

		[DataMember]
		public int HarmonicNumber { get; set; }

		[DataMember]
		public decimal Period { get; set; }
	}
}
