namespace Osprey.Common.DataContracts
{
    /// <summary>
    /// Named template types start at 1; Unknown (0, the default) stands for no template type.
    /// </summary>
    public enum GraphTemplateType
    {
        Trends = 1,

        Events = 2,

        Telemetry = 3,

        Unknown = 0
    }
}
