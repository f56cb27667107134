namespace Osprey.Common.DataContracts
{
    using System.Runtime.Serialization;

    /// <summary>
    /// Explicit codes; the leading zeros are only formatting, so Provo is 1. Undefined is 0, the
    /// default.
    /// </summary>
    [DataContract]
    public enum MeterTypeEnum
    {
        [EnumMember]
        Undefined = 0,

        [EnumMember]
        Provo = MeterDbAccess,

        [EnumMember]
        Vecto = Osprey.Common.Interfaces,

        [EnumMember]
        Impedo = Osprey.Light.Strings,

        [EnumMember]
        ImpedoDuo = Osprey.Light.UIHelper,

        [EnumMember]
        VectoII = Osprey.Common.Data,

        [EnumMember]
        VectoIII = Osprey.Pro.Transcoder,
    }
}
