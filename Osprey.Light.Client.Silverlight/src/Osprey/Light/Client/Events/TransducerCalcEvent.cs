/*
 * Message object pairing an integer effective value with the name of the parameter it applies to.
 */
namespace Osprey.Light.Client.Events
{
    public class TransducerCalcEvent
    {
        public int EffectiveValue { get; set; }

        public string ParameterToSet { get; set; }

        public TransducerCalcEvent(int effectiveValue, string parameterToSet)
        {
            EffectiveValue = effectiveValue;
            ParameterToSet = parameterToSet;
        }
    }
}
