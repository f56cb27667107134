/*
 * Message carrying the MeterPoint being activated, fixed at construction.
 */
using Osprey.Common.DataContracts;

namespace Osprey.Light.Client.Events
{
    public class MeterPointActivationEvent
    {
        public readonly MeterPoint MeterPoint;
        public MeterPointActivationEvent(MeterPoint meterPoint)
        {
            MeterPoint = meterPoint;
        }
    }
}
