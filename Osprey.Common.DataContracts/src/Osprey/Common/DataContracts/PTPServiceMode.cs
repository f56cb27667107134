/*
 * Values skip odd numbers: Default 0, IEEE1588 2, IPv4 4 and IPv6 6.
 */
namespace Osprey.Common.DataContracts
{
    public enum PTPServiceMode
    {
        Default = 0,
        IEEE1588 = 2,
        IPv4 = 4,
        IPv6 = 6
    }
}
