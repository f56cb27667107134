/*
 * Data contract for a current sensor type (id, name, unit) that converts implicitly to the
 * CurrentSensorTypes enum by casting its Id.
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
