/*
 * Message carrying an integer effective value and the name of the parameter it is meant for.
 */
using Osprey.Common.DataContracts;

namespace Osprey.Light.Client.Events
{
    public class TransducerCalcEvent
    {
        public int EffectiveValue { get; set; }
        public string ParameterToSet { get; set; }

        public TransducerCalcEvent(int effectiveValue, string parameterToSet)
        {
            this.EffectiveValue = effectiveValue;
            this.ParameterToSet = parameterToSet;
        }
    }
}
