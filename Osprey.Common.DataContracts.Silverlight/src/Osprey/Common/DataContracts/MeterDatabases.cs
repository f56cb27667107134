/*
 * Identifies one of six meter databases, numbered from Data at 0 to User at 5.
 */
namespace Osprey.Common.DataContracts
{
    public enum MeterDatabases
    {
        Data,
        Meta,
        Log,
        Telemetry,
        Env,
        User,
    }
}
