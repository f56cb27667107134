/*
 * Kinds of current sensor an input can use; None is the zero default.
 */
namespace Osprey.Common.DataContracts
{
    public enum CurrentSensorTypes
    {
        None,
        CurrentTransducer,
        CurrentSensor
    }
}
