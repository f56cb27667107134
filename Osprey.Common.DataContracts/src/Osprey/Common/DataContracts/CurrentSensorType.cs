/*
 * Data contract for a current sensor type whose implicit conversion casts Id to
 * CurrentSensorTypes, so an id with no matching member still converts.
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

        public static implicit operator CurrentSensorTypes(CurrentSensorType cst)
        {
            return (CurrentSensorTypes)cst.Id;
        }
    }
}
