using System;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using Osprey.Common.DataContracts.Framework;

namespace Osprey.Common.DataContracts
{
	/// <summary>
	/// All members are Required for DataAnnotations validation.
	/// </summary>
	[Serializable]
	[DataContract]
	public class OspreyCulture : DataContractBase
	{
		/// <summary>
		/// Id for the culture
		/// </summary>
		[DataMember, Required]
		public int Id { get; set; }

		/// <summary>
		/// Name for the culture, should be the culture key for the culture in .Net
		/// </summary>
		[DataMember, Required]
		public string Name { get; set; }

		/// <summary>
		/// Description for the culture
		/// </summary>
		[DataMember, Required]
		public string Description { get; set; }

		/// <summary>
		/// Default (English) name for the culture
		/// </summary>
		[DataMember, Required]
		public string DisplayName { get; set; }
	}
}
