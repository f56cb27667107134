/*
 * Meter folder kinds: Data (0, the default) and Tmp (1).
 */
namespace Osprey.Common.DataContracts
{
    public enum MeterFolders
    {
        Data = 0,
        Tmp = 1,
    }
}
