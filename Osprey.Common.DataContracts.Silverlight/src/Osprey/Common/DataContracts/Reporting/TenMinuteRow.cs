/*
 * One serializable row of measurements keyed by its UTC timestamp. It holds per-phase voltage,
 * distortion and flicker values with suffixes _1 to _3, plus total power figures and unbalance
 * values. The totals and current unbalance are nullable, so a missing value travels as null rather
 * than 0. Only members marked DataMember are serialized.
 */
using System;
using System.Runtime.Serialization;
namespace Osprey.Common.DataContracts.Reporting
{
    [DataContract]
    [Serializable]
    public class TenMinuteRow
    {
        [DataMember]
        public DateTime MEASUREMENT_DATE_UTC { get; set; }

        /// <summary>
        /// Not serialized; computed wherever it is read, using that machine's time zone. A value
        /// with Unspecified kind is treated as UTC, and one already Local is returned unchanged.
        /// </summary>
        public DateTime MEASUREMENT_DATE_LOCAL
        {
            get { return MEASUREMENT_DATE_UTC.ToLocalTime(); }
        }

        [DataMember]
        public int IEC_CONF_FLAG { get; set; }
        [DataMember]
        public decimal V_RMS_PCT_1 { get; set; }
        [DataMember]
        public decimal V_RMS_PCT_2 { get; set; }
        [DataMember]
        public decimal V_RMS_PCT_3 { get; set; }
        [DataMember]
        public decimal V_RMS_1 { get; set; }
        [DataMember]
        public decimal V_RMS_2 { get; set; }
        [DataMember]
        public decimal V_RMS_3 { get; set; }
        [DataMember]
        public decimal V_UNBALANCE { get; set; }
        [DataMember]
        public decimal V_THD_1 { get; set; }
        [DataMember]
        public decimal V_THD_2 { get; set; }
        [DataMember]
        public decimal V_THD_3 { get; set; }
        [DataMember]
        public decimal FLICKER_PST_1 { get; set; }
        [DataMember]
        public decimal FLICKER_PST_2 { get; set; }
        [DataMember]
        public decimal FLICKER_PST_3 { get; set; }
        [DataMember]
        public decimal FLICKER_PLT_1 { get; set; }
        [DataMember]
        public decimal FLICKER_PLT_2 { get; set; }
        [DataMember]
        public decimal FLICKER_PLT_3 { get; set; }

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
        [DataMember]
        public decimal I_THD_1 { get; set; }
        [DataMember]
        public decimal I_THD_2 { get; set; }
        [DataMember]
        public decimal I_THD_3 { get; set; }
    }
}
