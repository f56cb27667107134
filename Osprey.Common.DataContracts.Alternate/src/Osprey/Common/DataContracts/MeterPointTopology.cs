/*
 * Describes one meter point topology as an id and a name; the serializer requires both members,
 * and validation limits the name to 1 to 100 characters.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

namespace Osprey.Common.DataContracts
{
    using Framework;

    [Serializable]
    [DataContract]
    public class MeterPointTopology : DataContractBase
    {
        [DataMember(IsRequired = true)]
        [Display(Name = "Id")]
        public int Id { get; set; }

        [DataMember(IsRequired = true)]
        [Display(Name = "Name")]
        [StringLength(100, MinimumLength = 1, ErrorMessage = "The name must be 1..100 characters long.")]
        public string Name { get; set; }
    }
}
