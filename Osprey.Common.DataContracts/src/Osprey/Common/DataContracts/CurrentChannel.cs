/*
 * Current channels I1 to I4 take values 1 to 4, and None is 0, the default.
 */
namespace Osprey.Common.DataContracts
{
    public enum CurrentChannel
    {
        None = 0,
        I1 = 1,
        I2 = 2,
        I3 = 3,
        I4 = 4
    }
}
