/*
 * Serializable data contract holding one discovery record: a Guid key, a meter point, a meter and
 * a date. Each of the four is marked required, so data contract deserialization fails when one is
 * absent.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using Caliburn.Micro;
using Osprey.Common.DataContracts.Framework;
using Osprey.Light.Strings;

namespace Osprey.Common.DataContracts
{
    [Serializable]
    [DataContract]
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
