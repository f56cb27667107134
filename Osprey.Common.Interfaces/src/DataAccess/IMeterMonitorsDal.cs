using Osprey.Common.DataContracts;
using System;
using System.Collections.Generic;
using System.Data;

namespace Osprey.Common.Interfaces.DataAccess
{
    /// <summary>
    /// Provides the dal interface for the MeterMonitor class
    /// </summary>
    public interface IMeterMonitorsDal
    {
        /// <summary>
        /// Gets all available meter monitors for the specified metering configuration id
        /// </summary>
        /// <param name="meteringConfigId">The if of the metering configuration to which the monitors apply</param>
        /// <returns>A list of meter monitors</returns>
        List<MeterMonitor> GetMeterMonitors(int meteringConfigId);

        /// <summary>
        /// Returns dictionary with meter monitors as value grouped by monitor definition category
        /// </summary>
        /// <param name="meteringConfigId">Metering config ID</param>
        /// <returns>Dictionary of meter monitors enumerated by category name</returns>
        Dictionary<string, List<MeterMonitor>> GetMeterGroupsForMeterPoint(int meteringConfigId);

        /// <summary>
        /// Gets the selected meter monitor for a specified id
        /// </summary>
        /// <param name="meterMonitorId">The id of the meter monitor</param>
        /// <returns>The selected meter monitor</returns>
        MeterMonitor GetSelectedMeterMonitor(int meterMonitorId);

        /// <summary>
        /// Check if given meter monitor exists
        /// </summary>
        /// <param name="meterMonitor">Meter monitor</param>
        /// <returns>Bool flag if monitor exists on given configuration ID</returns>
        bool CheckMeterMonitorExists(MeterMonitor meterMonitor);

        /// <summary>
        /// Updates meter monitors for a specified meter monitor
        /// </summary>
        /// <param name="meterMonitor">The meter monitor to update</param>
        void UpdateMeterMonitors(MeterMonitor meterMonitor);

        /// <summary>
        /// Insert meter monitor for a specified meter monitor
        /// </summary>
        /// <param name="meterMonitor">Meter monitor to insert</param>
        /// <returns>Id of inserted record.</returns>
        int InsertMeterMonitor(MeterMonitor meterMonitor);
        /// <summary>
        /// Insert meter monitor for a specified meter monitor and passed database connection to work with transaction
        /// </summary>
        /// <param name="meterMonitor">Meter monitor to insert</param>
        /// <param name="conn">Connection to work with</param>
        /// <param name="transaction">Transaction to work with</param>
        /// <returns>Id of inserted record.</returns>
        int InsertMeterMonitor(MeterMonitor meterMonitor, IDbConnection conn, IDbTransaction transaction);

        /// <summary>
        /// Deletes meter monitor for a specified meter monitor id
        /// </summary>
        /// <param name="meterMonitorId">The id of the meter monitor to delete</param>
        void DeleteMeterMonitor(int meterMonitorId);
        /// <summary>
        /// Deletes all meter monitors for a specified meter configuration
        /// </summary>
        /// <param name="meteringConfigId">Metering Configuration ID</param>
        void DeleteAllMeterMonitors(int meteringConfigId);

        /// <summary>
        /// List meter monitors for a specified meter point
        /// </summary>
        /// <param name="ids">Meter point IDs to list monitors for</param>
        /// <returns>List of meter monitors</returns>
        List<MeterMonitor> ListMeterMonitors(IList<int> ids);

        /// <summary>
        /// Gets the periods when specific monitors were actively applied for meter point
        /// </summary>
        /// <param name="meterPointId">Meter Point ID</param>
        /// <param name="dateFrom">From</param>
        /// <param name="dateTo">To</param>
        /// <returns>List of active spans</returns>
        List<MeterMonitorActiveSpan> GetMonitorActivePeriods(int meterPointId, DateTime dateFrom, DateTime dateTo);
    }
}
