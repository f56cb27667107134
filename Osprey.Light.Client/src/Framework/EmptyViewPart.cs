/*
 * A shared, empty screen, and every import receives the same single instance.
 */
using System.ComponentModel.Composition;
using Caliburn.Micro;

namespace Osprey.Light.Client.Framework
{
	[Export(typeof(EmptyViewPart))]
	[PartCreationPolicy(CreationPolicy.Shared)]
    public class EmptyViewPart : Caliburn.Micro.Screen
    {
        
    }
}
