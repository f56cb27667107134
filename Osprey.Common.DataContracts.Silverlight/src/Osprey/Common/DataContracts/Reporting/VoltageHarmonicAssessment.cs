/*
 * Serializable record of voltage harmonic figures for one harmonic number on one channel, with the
 * VHARM_MAX, VHARM_99, VHARM_95 and VHARM_AVG values.
 */
using System;
using System.Runtime.Serialization;

namespace Osprey.Common.DataContracts.Reporting
{
    [Serializable]
    [DataContract]
    public class VoltageHarmonicAssessment
    {
        [DataMember]
        public int HarmonicNumber { get; set; }
        [DataMember]
        public decimal VHARM_MAX { get; set; }
        [DataMember]
        public decimal VHARM_99 { get; set; }
        [DataMember]
        public decimal VHARM_95 { get; set; }
        [DataMember]
        public decimal VHARM_AVG { get; set; }
        [DataMember]
        public int ChannelNumber { get; set; }
    }
}
