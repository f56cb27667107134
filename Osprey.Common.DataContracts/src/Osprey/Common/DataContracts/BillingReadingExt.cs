/*
 * Serializable billing totals that add separate import and export figures for Wh, VAh and VARh,
 * plus the meter point they belong to. The class enforces no relation between the net, import and
 * export values.
 */
using System;
using System.Runtime.Serialization;

namespace Osprey.Common.DataContracts
{
    [Serializable]
    [DataContract]
    public class BillingReadingExt
    {
        [DataMember]
        public double Wh { get; set; }

        [DataMember]
        public double VAh { get; set; }

        [DataMember]
        public double VARh { get; set; }

        [DataMember]
        public double WhImport { get; set; }

        [DataMember]
        public double VAhImport { get; set; }

        [DataMember]
        public double VARhImport { get; set; }

        [DataMember]
        public double WhExport { get; set; }

        [DataMember]
        public double VAhExport { get; set; }

        [DataMember]
        public double VARhExport { get; set; }

        [DataMember]
        public long SampleCount { get; set; }

        [DataMember]
        public DateTime Timestamp { get; set; }

        [DataMember]
        public int MeterPointId { get; set; }
    }
}
