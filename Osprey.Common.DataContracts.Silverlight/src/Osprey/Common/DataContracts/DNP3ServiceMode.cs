/*
 * Selects whether the DNP3 service runs over TCP/IP (0) or serial (1).
 */
namespace Osprey.Common.DataContracts
{
    public enum DNP3ServiceMode
    {
        TCPIP,
        Serial
    }
}
