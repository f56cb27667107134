/*
 * Data contract identifying one instrument by id and IP address, with two meter point names
 * labelled A and B.
 */
using System.Runtime.Serialization;

namespace Osprey.Common.DataContracts
{
    [DataContract]
    public class InstrumentInfo
    {
        [DataMember]
        public int InstrumentId { get; set; }
        [DataMember]
        public string MeterPointOnMeterA { get; set; }
        [DataMember]
        public string MeterPointOnMeterB { get; set; }
        [DataMember]
        public string IPAddress { get; set; }
    }
}
