/*
 * Carries an AddressableType value as an immutable event payload, set once at construction.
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
