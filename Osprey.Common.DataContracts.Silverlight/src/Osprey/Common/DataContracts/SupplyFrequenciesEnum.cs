/*
 * Supply frequencies whose values are whole hertz, so the 16.6 Hz member is stored as 17.
 */
namespace Osprey.Common.DataContracts
{
    using System.Runtime.Serialization;

    [DataContract]
    public enum SupplyFrequenciesEnum
    {
        [EnumMember]
        Hertz16_6 = 17,

        [EnumMember]
        Hertz50 = 50,

        [EnumMember]
        Hertz60 = 60,

        [EnumMember]
        Hertz400 = 400,
    }
}
