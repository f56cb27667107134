/*
 * Carries one meter discovery record through data-contract serialization: a Guid key, the meter
 * point, the meter itself and a discovery timestamp, all four marked as required members.
 */
using System;
using System.Runtime.Serialization;
using Osprey.Common.DataContracts.Framework;

namespace Osprey.Common.DataContracts
{
    [Serializable, DataContract()]
    public class MeterDiscoveryInfo : DataContractBase
    {
        [DataMember(IsRequired = true)]
        public Guid DiscoveryKey { get; set; }

        [DataMember(IsRequired = true)]
        public MeterPoint MeterPoint { get; set; }

        [DataMember(IsRequired = true)]
        public Meter Meter { get; set; }

        [DataMember(IsRequired = true)]
        public DateTime DiscoveryDate { get; set; }
    }
}
