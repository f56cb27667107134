/*
 * Task kinds with explicit values 0 to 15. Uninitialized (0) marks a task with no kind set, and
 * the export and import kinds occupy 11 to 15.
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
        ComtradeExport = 15,
    }
}
