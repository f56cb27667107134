/*
 * Trend periods with implicit values Ten_Minute 0, Three_Second 1, Ten_Second 2 and Variable 3,
 * each serialized by name.
 */
using System.Runtime.Serialization;

namespace Osprey.Common.DataContracts
{
    [DataContract]
    public enum TrendPeriod
    {
        [EnumMember]
        Ten_Minute,

        [EnumMember]
        Three_Second,

        [EnumMember]
        Ten_Second,

        [EnumMember]
        Variable
    }
}
