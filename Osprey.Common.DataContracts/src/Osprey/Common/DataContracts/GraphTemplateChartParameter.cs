/*
 * Data contract for one chart parameter, tied to its chart by ChartId, with a name plus
 * HarmNumber, TrendPeriod and TableId values.
 */
using System.Runtime.Serialization;

namespace Osprey.Common.DataContracts
{
	[DataContract]
	public class GraphTemplateChartParameter
	{

		#region Data Contract Members

		[DataMember]
		public int ParameterId { get; set; }

		[DataMember]
		public int ChartId { get; set; }

		[DataMember]
		public string ParamName { get; set; }

		[DataMember]
		public double HarmNumber { get; set; }

		[DataMember]
		public decimal TrendPeriod { get; set; }

		[DataMember]
		public int TableId { get; set; }

		#endregion

	}
}
