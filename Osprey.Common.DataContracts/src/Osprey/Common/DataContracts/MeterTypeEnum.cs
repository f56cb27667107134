/*
 * Meter models with explicit values from Undefined (0) to Virtual (15). Every member carries
 * EnumMember, so data-contract serialization writes the member's name rather than its number.
 */
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;

namespace Osprey.Common.DataContracts
{
    /// <summary>
    /// The DataContractSerializer cannot serialize an enum value that has no EnumMember attribute,
    /// so every new member needs one.
    /// </summary>
    [DataContract]
    public enum MeterTypeEnum
    {
        /// <summary>
        /// Undefined is 0, the value of any field of this type that was never set.
        /// </summary>
        [EnumMember]
        Undefined = 0,

        [EnumMember]
        Provo = 1,

        [EnumMember]
        Vecto = 2,

        [EnumMember]
        Impedo = 3,

        [EnumMember]
        ImpedoDuo = 4,

        [EnumMember]
        VectoII = 5,

        [EnumMember]
        VectoIII = 6,

        [EnumMember]
        VectoTransient = 7,

        [EnumMember]
        VectoNode = 8,

        /// <summary>Types named by the server (Osprey.Light.Services): dual-meter, billing and gateway instruments, and virtual meters.</summary>
        [EnumMember]
        SEL734 = 9,

        [EnumMember]
        Nansen = 10,

        [EnumMember]
        Access9460 = 11,

        [EnumMember]
        PowerQ134 = 12,

        [EnumMember]
        VectoMeter = 13,

        [EnumMember]
        MeterGateway = 14,

        [EnumMember]
        Virtual = 15
    }
}
