/*
 * Selects the database engine: Firebird (0, the default) or Oracle (1).
 */
namespace Osprey.Common.DataContracts
{
    public enum DbTypes
    {
        Firebird = 0,
        Oracle = 1,
    }
}
