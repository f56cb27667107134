using System.Runtime.Serialization;

namespace Osprey.Common.DataContracts
{
    /// <summary>
    /// Value 2 is left unused on purpose, as the comment below explains.
    /// </summary>
    [DataContract]
    public enum MeterClientTypesEnum
    {
        [EnumMember]
        DataClientType = 1,
        //Unable to have both 1 and 2, because 2 needs to be backwards compatible with old 1(DSP-AB)
        //Not a Data Client Type but rather a Diagnostic Client Type
        [EnumMember]
        DiagnosticClientType = 3,
        // The kinds of online client the server asks its gateway for (Osprey.Light.Services): meter-gateway and Modbus clients.
        [EnumMember]
        MeterGateway = 4,
        [EnumMember]
        ModbusClients = 5
    }
}
