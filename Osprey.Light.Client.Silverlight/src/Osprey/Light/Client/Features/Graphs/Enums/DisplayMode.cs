/*
 * Declares two enums, graph modes and chart types, each with three values.
 */
namespace Osprey.Light.Client.Features.Graphs.Enums
{
    public enum GraphMode
    {
        Events,
        Trends,
        Telemetry
    }

    public enum ChartType
    {
        Line,
        Spectrum,
        Phasor
    }

}
