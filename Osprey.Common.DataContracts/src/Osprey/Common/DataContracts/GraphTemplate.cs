/*
 * Serializable data contract for a named, typed graph template that holds a list of charts, each
 * of which points back to it by TemplateId.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Osprey.Common.DataContracts
{
	[DataContract]
	public class GraphTemplate
	{

		#region Data Contract Members

		[DataMember]
		public int TemplateId { get; set; }

		[DataMember]
		public string TemplateName { get; set; }

		[DataMember]
		public GraphTemplateType TemplateType { get; set; }

		[DataMember]
		public IList<GraphTemplateChart> Charts { get; set; }

		#endregion


	}
}
