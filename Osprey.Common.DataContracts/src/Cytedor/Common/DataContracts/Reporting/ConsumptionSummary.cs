/*
 * Summarises consumption for a report: energy totals, average power, power factor and current
 * unbalance, plus the time and readings of maximum demand. Every numeric member is a non-nullable
 * decimal, so an unset value serializes as 0 rather than as missing.
 */
using System;
using System.Runtime.Serialization;

namespace Osprey.Common.DataContracts.Reporting
{
    [System.Serializable]
    [DataContract]
    public class ConsumptionSummary
    {
        [DataMember]
        public decimal TotalApparantEnergy { get; set; }
        [DataMember]
        public decimal TotalActiveEnergy { get; set; }
        [DataMember]
        public decimal AverageReactivePower { get; set; }
        [DataMember]
        public decimal AverageActivePower { get; set; }
        [DataMember]
        public decimal AverageApparantPower { get; set; }
        [DataMember]
        public decimal AveragePF { get; set; }
        [DataMember]
        public decimal AverageIUnbalance { get; set; }
        /// <summary>
        /// Defaults to DateTime.MinValue if never set.
        /// </summary>
        [DataMember]
        public DateTime MaxDemandDateUtc { get; set; }
        /// <summary>
        /// Computed and not serialized; it converts with the host's time zone each time it is read.
        /// </summary>
        public DateTime MaxDemandDateLocal => MaxDemandDateUtc.ToLocalTime();
        [DataMember]
        public decimal MaxDemandP { get; set; }
        [DataMember]
        public decimal MaxDemandQ { get; set; }
        [DataMember]
        public decimal MaxDemandS { get; set; }
        [DataMember]
        public decimal MaxDemandPF { get; set; }
        [DataMember]
        public decimal MaxDemandIUnbalance { get; set; }
    }
}
