/*
 * Enumerates two addressable kinds, meter point and meter, each tagged with a resource key for its
 * localized display text.
 */
using Osprey.Light.Strings;

namespace Osprey.Light.Client.Features.Other
{
    public enum AddressableType
    {
        [LocalizableDescription("Strings_AddressableType_MeterPoint", typeof(Strings))]
        MeterPoint,
        [LocalizableDescription("Strings_AddressableType_Meter", typeof (Strings))]
        Meter
    }
}
