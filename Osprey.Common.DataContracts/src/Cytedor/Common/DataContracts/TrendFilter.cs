using System.Runtime.Serialization;

namespace Osprey.Common.DataContracts
{
	/// <summary>
	/// Chooses which trend fields are decoded. The section arrays are filled in by the decoder on
	/// first use.
	/// </summary>
	[System.Serializable]
	[DataContract]
	public class TrendFilter
	{
		[DataMember]
		public int TrendPeriod;

		[DataMember]
		public string[] IncludedFields;

		[DataMember]
		public int[] SectionStart;   // not including roll counter
		[DataMember]
		public int[] SectionLength;
		[DataMember]
		public int TotalLen = -1;  // not including roll counter
	}
}
