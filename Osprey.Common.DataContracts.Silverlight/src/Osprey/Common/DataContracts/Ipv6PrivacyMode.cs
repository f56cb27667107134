/*
 * IPv6 privacy modes with explicit values 0 to 2, marked both as a data contract and Serializable.
 */
namespace Osprey.Common.DataContracts
{
    using System;
    using System.Runtime.Serialization;

    [Serializable]
    [DataContract]
    public enum Ipv6PrivacyMode
    {
        [EnumMember]
        Disabled = 0,

        [EnumMember]
        Enabled = 1,

        [EnumMember]
        Preferred = 2,
    }
}
