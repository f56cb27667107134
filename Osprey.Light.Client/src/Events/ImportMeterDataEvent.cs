
namespace Osprey.Light.Client.Events
{
    public class ImportMeterDataEvent
    {
        public ActionToDo EventType { get; set; } //Indicates Which Command has been issued on the ImportMeterDataViewModel form

        public ImportMeterDataEvent(ActionToDo eventType)
        {
            this.EventType = eventType;
        }

        /// <summary>
        /// Close is the only command this event can carry.
        /// </summary>
        public enum ActionToDo
        {
            Close
        }

    }
}
