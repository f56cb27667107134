/*
 * Log severity levels from Trace at 0 up to Fatal, then Off, marked as a data contract and
 * Serializable so each member serializes by name.
 */
namespace Osprey.Common.DataContracts.Framework
{
    using System;
    using System.Runtime.Serialization;

    [DataContract]
    [Serializable]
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
        Off
    }
}
