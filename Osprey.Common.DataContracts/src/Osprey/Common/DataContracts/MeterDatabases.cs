/*
 * Meter database kinds count up from Data at 0, and Invalid is -1.
 */
namespace Osprey.Common.DataContracts
{
    public enum MeterDatabases
    {
        Data = 0,
        Meta,
        Log,
        Telemetry,
        Env,
        User,
        DataInMem,
        SourceCopy,
        Invalid = -1
    }
}
