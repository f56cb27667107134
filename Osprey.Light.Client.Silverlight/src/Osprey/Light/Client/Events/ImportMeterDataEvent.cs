/*
 * Message object whose only content is the import action, currently just Close.
 */
namespace Osprey.Light.Client.Events
{
    public class ImportMeterDataEvent
    {
        public enum ActionToDo
        {
            Close
        }

        public ActionToDo EventType { get; set; }

        public ImportMeterDataEvent(ActionToDo eventType)
        {
            EventType = eventType;
        }
    }
}
