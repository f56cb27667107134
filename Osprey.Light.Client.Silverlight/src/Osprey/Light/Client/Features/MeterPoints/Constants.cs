/*
 * Holds the relative path string named as the meter point service URI.
 */
namespace Osprey.Light.Client.Features.MeterPoints
{
    public static class Constants

    {
        public const string MeterPointServiceUri = "/MeterPoint";
    }
}
