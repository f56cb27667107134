/*
 * Background task kinds, each with an explicit number from 1 to 14 plus Uninitialized at 0,
 * together with the states a task can be in.
 */
namespace Osprey.Common.DataContracts
{
    public enum TaskType
    {
        Uninitialized = 0,

        DownloadingData = 1,

        DownloadingTelemetry = 2,

        ImportingFromDbLink = 3,

        SchedulingTimedRecording = 4,

        PushingConfigTemplateToInstruments = 5,

        DeletingOspreyData = 6,

        MergingOspreyMeterPoints = 7,

        ImportingFromMeterDb = 8,

        ImportingFromMeterExportFile = 9,

        FirmwareUpdate = 10,

        CsvExport = 11,

        PqdifExport = 12,

        DbExport = 13,

        DbImport = 14,
    }

    /// <summary>
    /// Status values follow declaration order, Created at 0 to Completed at 5, so ordering
    /// comparisons follow this sequence.
    /// </summary>
    public enum TaskStatus
    {
        Created,

        Scheduled,

        Running,

        Cancelling,

        Cancelled,

        Completed,
    }
}
