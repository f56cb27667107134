/*
 * Data contract for an installed package: its name, version and install time.
 */
using System;
using System.Runtime.Serialization;

namespace Osprey.Common.DataContracts
{
	[Serializable]
	[DataContract]
	public class Package
	{
		[DataMember]
		public string Name { get; set; }

		[DataMember]
		public string Version { get; set; }

		[DataMember]
		public DateTime InstallTimestamp { get; set; }
	}
}
