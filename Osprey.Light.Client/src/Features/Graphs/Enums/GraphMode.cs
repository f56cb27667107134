namespace Osprey.Light.Client.Features.Graphs.Enums
{
    /// <summary>
    /// Values are explicit, so their numbers stay fixed if members are reordered.
    /// </summary>
    public enum GraphMode
    {
        /// <summary>
        /// Event Graph
        /// </summary>
        Events = 0x0,
        /// <summary>
        /// Trend Graph
        /// </summary>
        Trends = 0x1,
        /// <summary>
        /// Telemetry Graph
        /// </summary>
        Telemetry = 0x2,
    }
}
