/*
 * Numeric storage types for monitor values, numbered from None at 1; Int8 comes last at 7, so the
 * values do not follow width order.
 */
namespace Osprey.Common.DataContracts
{
    using System.Runtime.Serialization;

    [DataContract]
    public enum MonitorDataTypes
    {
        [EnumMember]
        None = 1,

        [EnumMember]
        Int16 = 2,

        [EnumMember]
        Int32 = 3,

        [EnumMember]
        Float = 4,

        [EnumMember]
        Double = 5,

        [EnumMember]
        Int64 = 6,

        [EnumMember]
        Int8 = 7,
    }
}
