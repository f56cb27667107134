/*
 * Message object describing a database export: what to do, a message, a file name, a date range
 * and whether meter keys are included. The constructor never sets MeterPointId, so it stays 0
 * unless assigned afterwards.
 */
namespace Osprey.Light.Client.Events
{
    using System;

    public class ExportToDatabaseEvent
    {
        /// <summary>
        /// Close ends the export; the other values choose between all meter points, one meter
        /// point, or one meter point limited to a range.
        /// </summary>
        public enum ActionToDo
        {
            Close,
            DoAllMeterPoints,
            DoSingleMeterPoint,
            MeterPointWithRange
        }

        public ActionToDo EventType { get; set; }
        public string EventMessage { get; set; }
        public string FileName { get; set; }
        public int MeterPointId { get; set; }

        public bool ExportMeterKeys { get; set; }

        public DateTime DateFrom { get; set; }
        public DateTime DateTo { get; set; }

        public ExportToDatabaseEvent(ActionToDo eventType, string eventMessage, string fileName, DateTime dateFrom, DateTime dateTo, bool exportMeterKeys)
        {
            EventType = eventType;
            EventMessage = eventMessage;
            FileName = fileName;
            DateFrom = dateFrom;
            DateTo = dateTo;
            ExportMeterKeys = exportMeterKeys;
        }
    }
}
