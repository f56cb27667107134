/*
 * Two metering template kinds, numbered 1 and 2, exposed as a data contract.
 */
namespace Osprey.Common.DataContracts
{
    using System.Runtime.Serialization;

    [DataContract]
    public enum MeteringTemplateTypeEnum
    {
        [EnumMember]
        ImpedoDuoVectoII = 1,

        [EnumMember]
        VectoGraph = 2,
    }
}
