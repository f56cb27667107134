/*
 * Message object carrying the id of the metering configuration to load.
 */
namespace Osprey.Light.Client.Events
{
    public class LoadTemplateEvent
    {
        public int MeteringConfigId { get; set; }

        public LoadTemplateEvent(int meteringConfigId)
        {
            MeteringConfigId = meteringConfigId;
        }
    }
}
