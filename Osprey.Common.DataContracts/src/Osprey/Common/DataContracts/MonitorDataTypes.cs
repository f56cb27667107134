/*
 * None starts at 1 and the rest count up implicitly, so Int16 is 2, Int64 is 6 and Int8 is 7,
 * listed after Double (5).
 */
using System.Runtime.Serialization;

namespace Osprey.Common.DataContracts
{
    [DataContract]
    public enum MonitorDataTypes
    {
        [EnumMember]
        None = 1,

        [EnumMember]
        Int16,

        [EnumMember]
        Int32,

        [EnumMember]
        Float,

        [EnumMember]
        Double,

        [EnumMember]
        Int64,

        [EnumMember]
        Int8
    }
}
