/*
 * Data contract naming an opkg package and version, with extra opkg arguments and an optional
 * custom command.
 */
using System;
using System.Runtime.Serialization;

namespace Osprey.Common.DataContracts
{
	[Serializable]
	[DataContract]
	public class OpkgPackageVersionInfo
	{
		[DataMember]
		public string Name { get; set; }
		[DataMember]
		public string Version { get; set; }
		[DataMember]
		public string OpkgArguments { get; set; }
		[DataMember]
		public string CustomCommand { get; set; }
	}
}
