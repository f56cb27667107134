/*
 * Message carrying an export command with its file name, date range, meter point and meter-key
 * option.
 */
using System;

namespace Osprey.Light.Client.Events
{
    public class ExportToDatabaseEvent
    {
        public ActionToDo EventType { get; set; } //Indicates Which Command has been issued on the ExportToDatabaseViewModel form
        public string EventMessage { get; set; }
        public string FileName { get; set; }
        public int MeterPointId { get; set; }
        public bool ExportMeterKeys { get; set; }
        public DateTime DateFrom { get; set; }
        public DateTime DateTo { get; set; }

        /// <summary>
        /// MeterPointId is not set here, so it stays 0 unless a sender assigns it after
        /// construction.
        /// </summary>
        public ExportToDatabaseEvent(ActionToDo eventType, string eventMessage, string fileName, DateTime dateFrom, DateTime dateTo, bool exportMeterKeys)
        {
            this.EventType = eventType;
            this.EventMessage = eventMessage;
            this.FileName = fileName;
            this.DateFrom = dateFrom;
            this.DateTo = dateTo;
            this.ExportMeterKeys = exportMeterKeys;
        }

        public enum ActionToDo
        {
            Close,
            DoAllMeterPoints,
            DoSingleMeterPoint,
            MeterPointWithRange
        }

    }
}
