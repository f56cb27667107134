/*
 * Serializable trend template made up of an ID, a name, a table ID, a harmonic number and a
 * decimal period, all marked for data contract serialization.
 */
using System.Runtime.Serialization;
using System;

namespace Osprey.Common.DataContracts
{
    [DataContract,Serializable]
    public class TrendTemplate
    {
        [DataMember]
        public int TrendParametersID { get; set; }

        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public int TableId { get; set; }

        [DataMember]
        public int HarmonicNumber { get; set; }

        [DataMember]
        public Decimal Period { get; set; }
    }
}
