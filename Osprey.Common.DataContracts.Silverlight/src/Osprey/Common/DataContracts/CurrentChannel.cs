/*
 * Identifies current channels I1 to I4, with None as the zero default.
 */
namespace Osprey.Common.DataContracts
{
    public enum CurrentChannel
    {
        None,
        I1,
        I2,
        I3,
        I4
    }
}
