/*
 * Message carrying the id of a metering configuration to load a template for.
 */
namespace Osprey.Light.Client.Events
{
    public class LoadTemplateEvent
    {
        public int MeteringConfigId { get; set; }    

        public LoadTemplateEvent(int meteringConfigId)
        {
            this.MeteringConfigId = meteringConfigId;
        }
    }
}
