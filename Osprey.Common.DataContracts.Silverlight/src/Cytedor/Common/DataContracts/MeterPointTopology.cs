using System;
using System.Runtime.Serialization;
using System.ComponentModel.DataAnnotations;
using Osprey.Common.DataContracts.Framework;

namespace Osprey.Common.DataContracts
{
	/// <summary>
	/// Represents the topology through which a MeterPointConfigs are network points to.
	/// </summary>
	[Serializable]
	[DataContract]
	public class MeterPointTopology : DataContractBase
	{
		/// <summary>
        /// Gets or sets the meter point topology id.
        /// </summary>
        /// <value>
        /// The meter point topology id.
        /// </value>
		[Display(Name = "Id")]
		[DataMember(IsRequired = true)]
		public int Id { get; set; }

		/// <summary>
        /// Gets or sets the name of the supply topology.
        /// </summary>
        /// <value>
        /// The name of the supply topology.
        /// </value>
		[Display(Name = "Name")]
		[DataMember(IsRequired = true)]
		[StringLength(100, MinimumLength = 1, ErrorMessage = "The name must be 1..100 characters long.")]
		public string Name { get; set; }
	}
}
