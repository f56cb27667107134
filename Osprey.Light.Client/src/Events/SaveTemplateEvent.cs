/*
 * Message carrying the name and description under which a template is to be saved.
 */
namespace Osprey.Light.Client.Events
{
    public class SaveTemplateEvent
    {
        public string TemplateName { get; set; }
        public string TemplateDescription { get; set; }

        public SaveTemplateEvent(string templateName, string templateDescription)
        {
            this.TemplateName = templateName;
            this.TemplateDescription = templateDescription;
        }
    }
}
