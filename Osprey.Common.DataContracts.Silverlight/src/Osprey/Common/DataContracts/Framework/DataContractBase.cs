/*
 * Switches property-change notifications off while the serializer fills in an instance and back on
 * once deserialization completes.
 */
using System;
using System.Runtime.Serialization;

namespace Osprey.Common.DataContracts.Framework
{
	[Serializable]
	[DataContract]
	public class DataContractBase : DataErrorInfo
	{
		[OnDeserializing]
		public void DisableNotifications(StreamingContext context)
		{
			IsNotifying = false;
		}

		[OnDeserialized]
		public void EnableNotifications(StreamingContext context)
		{
			IsNotifying = true;
		}
	}
}
