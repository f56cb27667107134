/*
 * Invalid is -1, so the implicit values make A 0 and B 1.
 */
namespace Osprey.Common.DataContracts
{
    public enum MeterIndex
    {
        Invalid = -1,
        A,
        B,
    }
}
