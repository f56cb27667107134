/*
 * Data contract carrying three strings together: the application version, the database version and
 * the release notes text.
 */
using System.Runtime.Serialization;
using Osprey.Common.DataContracts.Framework;

namespace Osprey.Common.DataContracts
{
	[DataContract]
	public class HelpDetails : DataContractBase
	{
		[DataMember]
		public string OspreyVersion { get; set; }

		[DataMember]
		public string DatabaseVersion { get; set; }

		[DataMember]
		public string ReleaseNotes { get; set; }
	}
}
