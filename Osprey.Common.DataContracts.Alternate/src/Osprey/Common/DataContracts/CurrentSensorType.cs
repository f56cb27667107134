/*
 * A data-contract record for a sensor type whose implicit conversion turns it into a
 * CurrentSensorTypes value by casting its Id.
 */
using System.Runtime.Serialization;

namespace Osprey.Common.DataContracts
{
    [DataContract]
    public class CurrentSensorType
    {
        [DataMember]
        public int Id { get; set; }

        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public string MeasurementUnit { get; set; }

        /// <summary>
        /// A null argument throws NullReferenceException, and an Id with no matching enum member
        /// still converts, to an unnamed value.
        /// </summary>
        public static implicit operator CurrentSensorTypes(CurrentSensorType cst)
        {
            return (CurrentSensorTypes)cst.Id;
        }
    }
}
