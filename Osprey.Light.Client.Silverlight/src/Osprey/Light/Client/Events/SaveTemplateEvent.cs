/*
 * Message object carrying the name and description under which a template is saved.
 */
namespace Osprey.Light.Client.Events
{
    public class SaveTemplateEvent
    {
        public string TemplateName { get; set; }
        public string TemplateDescription { get; set; }
        public SaveTemplateEvent(string templateName, string templateDescription)
        {
            TemplateName = templateName;
            TemplateDescription = templateDescription;
        }
    }
}
