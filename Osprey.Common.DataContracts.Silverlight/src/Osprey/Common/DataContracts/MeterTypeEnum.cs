/*
 * Meter models as a data contract, valued from Undefined at 0 through 6; the leading zeros in the
 * literals are still decimal, since C# has no octal literals.
 */
namespace Osprey.Common.DataContracts
{
    using System.Runtime.Serialization;

    [DataContract]
    public enum MeterTypeEnum
    {
        [EnumMember]
        Undefined = 0,

        [EnumMember]
        Provo = 001,

        [EnumMember]
        Vecto = 002,

        [EnumMember]
        Impedo = 003,

        [EnumMember]
        ImpedoDuo = 004,

        [EnumMember]
        VectoII = 005,

        [EnumMember]
        VectoIII = 006,
    }
}
