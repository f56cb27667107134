/*
 * Graph template kinds numbered from 1, so the default value 0 matches no member.
 */
namespace Osprey.Common.DataContracts
{
    public enum GraphTemplateType
    {
        Trends = 1,

        Events = 2,

        Telemetry = 3,
    }
}
