/*
 * Describes one selectable culture; all four members are marked Required for DataAnnotations
 * validation, where a null or empty string fails but the int Id always has a value.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using Osprey.Common.DataContracts.Framework;

namespace Osprey.Common.DataContracts
{
    [DataContract, Serializable]
    public class OspreyCulture : DataContractBase
    {
        [DataMember, Required] public int Id { get; set; }
        [DataMember, Required] public string Name { get; set; }
        [DataMember, Required] public string Description { get; set; }
        [DataMember, Required] public string DisplayName { get; set; }
    }
}
