/*
 * Links one trend parameter to a chart within a template, with its names, harmonic number, trend
 * period and table id. All members are plain auto-properties, so none raises the change
 * notification DataContractBase offers.
 */
using System;
using System.Runtime.Serialization;
using Osprey.Common.DataContracts.Framework;

namespace Osprey.Common.DataContracts
{
    [DataContract, Serializable]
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
