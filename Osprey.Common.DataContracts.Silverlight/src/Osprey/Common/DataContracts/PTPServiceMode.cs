/*
 * PTP service modes with explicit even values 0, 2, 4 and 6.
 */
namespace Osprey.Common.DataContracts
{
    public enum PTPServiceMode
    {
        Default = 0,

        IEEE1588 = 2,

        IPv4 = 4,

        IPv6 = 6,
    }
}
