/*
 * IPv6 privacy setting with implicit values Disabled 0, Enabled 1 and Preferred 2, each a
 * data-contract member.
 */
using System;
using System.Runtime.Serialization;

namespace Osprey.Common.DataContracts
{
    [Serializable]
    [DataContract]
    public enum Ipv6PrivacyMode
    {
        [EnumMember]
        Disabled,
        [EnumMember]
        Enabled,
        [EnumMember]
        Preferred
    }
}
