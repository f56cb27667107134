/*
 * UserDefined is 0, and the two named types start at 1000.
 */
namespace Osprey.Common.DataContracts
{
    public enum MDatUserDefinedTypes
    {
        UserDefined = 0,
        JALTENIA = 1000,
        VRT = 1001
    }
}
