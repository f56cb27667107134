/*
 * Log severities run from Trace (0) to Fatal (5), with Off at 6. The values are implicit, and
 * every member is marked for data-contract serialization by name.
 */
using System;
using System.Runtime.Serialization;

namespace Osprey.Common.DataContracts.Framework
{
    [Serializable]
    [DataContract]
    public enum LogLevelEnum
    {
        [EnumMember]
        Trace,

        [EnumMember]
        Debug,

        [EnumMember]
        Info,

        [EnumMember]
        Warn,

        [EnumMember]
        Error,

        [EnumMember]
        Fatal,

        [EnumMember]
        Off,
    }
}
