/*
 * Data contract joining a chart, a template and a parameter with its harmonic number, trend period
 * and table id; although it derives from DataContractBase, its auto-properties raise no change
 * notification.
 */
using System.Runtime.Serialization;
using Osprey.Common.DataContracts.Framework;

namespace Osprey.Common.DataContracts
{
	[System.Serializable]
	[DataContract]
	public class TrendTemplateChartParams : DataContractBase
	{
		[DataMember]
		public int ParamId { get; set; }

		[DataMember]
		public int ChartId { get; set; }

		[DataMember]
		public int TemplateId { get; set; }

		[DataMember]
		public string TemplateName { get; set; }

        [DataMember]
        public string ParamName { get; set; }

        [DataMember]
        public int HarmonicNumber { get; set; }

        [DataMember]
        public decimal TrendPeriod { get; set; }

        [DataMember]
        public int TableId { get; set; }
    }
}
