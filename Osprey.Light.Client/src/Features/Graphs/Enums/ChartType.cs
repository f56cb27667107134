/*
 * Numbers the chart kinds a graph can draw, starting at zero.
 */
namespace Osprey.Light.Client.Features.Graphs.Enums
{
    public enum ChartType
    {
        Line = 0x0,
        Spectrum = 0x1,
        Phasor = 0x2
    }
}
