/*
 * Template kinds start at 1, so 0 names no template.
 */
using System.Runtime.Serialization;

namespace Osprey.Common.DataContracts
{
    [DataContract]
    public enum MeteringTemplateTypeEnum
    {
        [EnumMember]
        ImpedoDuoVectoII = 1,
        [EnumMember]
        VectoGraph = 2
    }
}
