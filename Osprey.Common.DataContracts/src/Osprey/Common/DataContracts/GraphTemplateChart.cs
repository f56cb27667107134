/*
 * Data contract for one chart in a graph template, carrying its own id, the owning template's id
 * and its parameter list.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Osprey.Common.DataContracts
{
	[DataContract]
	public class GraphTemplateChart
	{

		#region Data Contract Members

		[DataMember]
		public int ChartId { get; set; }

		[DataMember]
		public int TemplateId { get; set; }

		[DataMember]
		public List<GraphTemplateChartParameter> Params { get; set; }

		#endregion

	}
}
