/*
 * Selects meter A (0) or B (1), with Invalid set to -1.
 */
namespace Osprey.Common.DataContracts
{
    public enum MeterIndex
    {
        Invalid = -1,
        A,
        B
    }
}
