/*
 * CurrentSensor is 0 here but 2 in CurrentSensorTypes, so a cast between the two enums does not
 * keep the name.
 */
namespace Osprey.Common.DataContracts
{
    public enum MeterInputTypes
    {
        CurrentSensor = 0,
        CurrentTransducer = 1,
        Voltage = 2,
    }
}
