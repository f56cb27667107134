/*
 * Message carrying the name under which a trend template is to be saved.
 */
namespace Osprey.Light.Client.Events
{
    public class SaveTrendTemplateEvent
    {
        public string TrendTemplateName { get; set; }      

        public SaveTrendTemplateEvent(string trendTemplateName)
        {
            this.TrendTemplateName = trendTemplateName;         
        }
    }
}
