/*
 * Serializable holder naming the device that carries the default route.
 */
using System;

namespace Osprey.Common.DataContracts
{
	[Serializable]
	public class DefaultRoute
	{
		public string Device { get; set; }
	}
}
