namespace Osprey.Common.DataContracts
{
    /// <summary>
    /// Numbering starts at 1, so a default value of 0 matches no named template.
    /// </summary>
    public enum GraphTemplateType
    {
        Trends = 1,

        Events = 2,

        Telemetry = 3
    }
}
