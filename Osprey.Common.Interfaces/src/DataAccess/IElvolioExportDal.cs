namespace Osprey.Common.Interfaces.DataAccess
{
    /// <summary>
    /// Provides the dal interface for the ElvolioExport class
    /// </summary>
    public interface IElvolioExportDal
    {
        /// <summary>
        /// Exports new data for the specified meterpoint
        /// </summary>
        /// <param name="meterPointId">The id of the meter point for which to export power quality data</param>
        void ExportNew(int meterPointId);


        /// <summary>
        /// Exports data for the specified meterpoint within the specified date range
        /// </summary>
        /// <param name="meterPointId">The id of the meter point for which to export power quality data</param>
        /// <param name="timestampFrom">The start time from when to export data</param>
        /// <param name="timestampTo">The end time to which to export data</param>
        void ExportRange(int meterPointId, System.DateTime timestampFrom, System.DateTime timestampTo);
    }
}
