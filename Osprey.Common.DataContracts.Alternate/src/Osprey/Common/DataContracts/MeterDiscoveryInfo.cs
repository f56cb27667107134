/*
 * Carries one discovery record that ties a meter to its meter point, with a key and a date, and
 * supports both data contract and binary serialization.
 */
using System;
using System.Runtime.Serialization;
using Osprey.Common.DataContracts.Framework;

namespace Osprey.Common.DataContracts
{
    [DataContract, Serializable]
    public class MeterDiscoveryInfo : DataContractBase
    {
        /// <summary>
        /// IsRequired makes data contract deserialization fail when any of these members is missing
        /// from the payload.
        /// </summary>
        [DataMember(IsRequired = true)]
        public Guid DiscoveryKey { set; get; }

        [DataMember(IsRequired = true)]
        public MeterPoint MeterPoint { set; get; }

        [DataMember(IsRequired = true)]
        public Meter Meter { set; get; }

        [DataMember(IsRequired = true)]
        public DateTime DiscoveryDate { set; get; }
    }
}
