/*
 * Distinguishes the two kinds of addressable target: meter points and meters.
 */
namespace Osprey.Light.Client.Features.Other
{
    public enum AddressableType
    {
        MeterPoint,
        Meter
    }
}
