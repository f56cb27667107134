/*
 * Chooses TCP/IP (0, the default) or serial transport for the DNP3 service.
 */
namespace Osprey.Common.DataContracts
{
    public enum DNP3ServiceMode
    {
        TCPIP = 0,
        Serial = 1,
    }
}
