/*
 * Telemetry origins numbered 1 to 5; no member is 0.
 */
namespace Osprey.Common.DataContracts
{
    public enum TelemetrySources
    {
        I2C = 1,
        Linux = 2,
        DSP = 3,
        SysDevice = 4,
        External = 5,
    }
}
