/*
 * Describes one topology entry by numeric Id and Name as a data contract. Both members are marked
 * required for serialisation, and data-annotation validation limits the name to 1 to 100
 * characters.
 */
using Osprey.Common.DataContracts.Framework;
using System;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

namespace Osprey.Common.DataContracts
{
	[Serializable()]
	[System.Runtime.Serialization.DataContract()]
	public class MeterPointTopology : DataContractBase
	{
		[System.Runtime.Serialization.DataMember(IsRequired = true)]
		[Display(Name = "Id")]
		public int Id { get; set; }

		[System.Runtime.Serialization.DataMember(IsRequired = true)]
		[Display(Name = "Name")]
		[StringLength(100, ErrorMessage = "The name must be 1..100 characters long.", MinimumLength = 1)]
		public string Name { get; set; }
	}
}
