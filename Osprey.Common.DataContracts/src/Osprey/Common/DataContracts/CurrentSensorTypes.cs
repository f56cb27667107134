/*
 * Distinguishes transducer from sensor inputs; None, value 0, is the default.
 */
namespace Osprey.Common.DataContracts
{
    public enum CurrentSensorTypes
    {
        None = 0,
        CurrentTransducer = 1,
        CurrentSensor = 2,
    }
}
