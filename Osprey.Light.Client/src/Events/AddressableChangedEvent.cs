/*
 * Message carrying the AddressableType that changed, fixed at construction.
 */
using Osprey.Light.Client.Features.Other;

namespace Osprey.Light.Client.Events
{
    public class AddressableChangedEvent
    {
        public readonly AddressableType Addressable;
        public AddressableChangedEvent(AddressableType addressable)
        {
            Addressable = addressable;
        }
    }
}
