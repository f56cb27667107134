/*
 * Represents one timestamped row of consumption readings, with nullable power, power-factor and
 * unbalance totals and an integer flag.
 */
using System;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace Osprey.Common.DataContracts.Reporting
{
    [System.Serializable]
    [DataContract]
    public class ConsumptionRow
    {
        [DataMember]
        public DateTime MEASUREMENT_DATE_UTC { get; set; }

        /// <summary>
        /// Not a [DataMember], so it is never serialized and is recomputed on each read in the
        /// host's time zone; ToLocalTime treats a value of Kind Unspecified as UTC.
        /// </summary>
        public DateTime MEASUREMENT_DATE_LOCAL => MEASUREMENT_DATE_UTC.ToLocalTime();

        [DataMember]
        public int IEC_CONF_FLAG { get; set; }

        [DataMember]
        public decimal? P_TOTAL { get; set; }

        [DataMember]
        public decimal? Q_TOTAL { get; set; }

        [DataMember]
        public decimal? S_TOTAL { get; set; }

        [DataMember]
        public decimal? P_FACTOR_TOTAL { get; set; }

        [DataMember]
        public decimal? I_UNBALANCE { get; set; }
    }
}
