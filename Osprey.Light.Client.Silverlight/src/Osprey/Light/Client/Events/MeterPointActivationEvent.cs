/*
 * Message object naming a meter point; the field is readonly, so it is set once by the
 * constructor.
 */
namespace Osprey.Light.Client.Events
{
    using Osprey.Common.DataContracts;

    public class MeterPointActivationEvent
    {
        public readonly MeterPoint MeterPoint;

        public MeterPointActivationEvent(MeterPoint meterPoint)
        {
            MeterPoint = meterPoint;
        }
    }
}
