/*
 * Holds the relative service path used for meter point requests.
 */
namespace Osprey.Light.Client.Features.MeterPoints
{
    public static class Constants
    {
        public const string MeterPointServiceUri = "/MeterPoint";
    }
}
