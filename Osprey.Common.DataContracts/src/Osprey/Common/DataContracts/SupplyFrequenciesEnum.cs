using System.Runtime.Serialization;

namespace Osprey.Common.DataContracts
{
    /// <summary>
    /// Each value is the frequency in hertz, except Hertz16_6, which holds 16 2/3 Hz rounded up to
    /// 17.
    /// </summary>
    [DataContract]
    public enum SupplyFrequenciesEnum
    {
        ///<summary>
        ///16 2/3 hertz
        ///</summary>
        [EnumMember]
        Hertz16_6 = 17,

        ///<summary>
        ///50 hertz
        ///</summary>
        [EnumMember]
        Hertz50 = 50,

        ///<summary>
        ///60 hertz
        ///</summary>
        [EnumMember]
        Hertz60 = 60,
        ///<summary>
        ///400 hertz
        ///</summary>
        [EnumMember]
        Hertz400 = 400
    }
}
