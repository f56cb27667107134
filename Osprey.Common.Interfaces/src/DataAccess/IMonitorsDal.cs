using System.Collections.Generic;
using Osprey.Common.DataContracts;

namespace Osprey.Common.Interfaces.DataAccess
{
    /// <summary>
    /// Provides the dal interface for the Instrumentation class
    /// </summary>
    public interface IMonitorsDal
    {
        /// <summary>
        /// Lists all monitors in the database
        /// </summary>
        /// <returns>A list of monitors</returns>
        List<MonitorDefinition> ListMonitors();

        /// <summary>
        /// Lists monitor parameter types defined in database and stored in Monitor parameter tree that is built on top of them.
        /// </summary>
        /// <returns>List of monitor parameter nodes sorted by leaf node, not designed for database integrity check.</returns>
        List<MonitorParameterType> ListMonitorParameterTypes();

        /// <summary>
        /// Gets a list of monitors associated with the specified metering configuration
        /// </summary>
        /// <param name="meteringConfigId">The id of the metering configuration to which the monitors apply</param>
        /// <returns>A list of monitor definitions</returns>
        List<MonitorDefinition> GetMonitors(int meteringConfigId);

        /// <summary>
        /// Gets all monitors grouped according to their monitor category
        /// </summary>
        /// <returns>Monitor groups</returns>
        List<MonitorGroup> GetMonitorGroups();

        /// <summary>
        /// Gets monitor groups for given metering configuration
        /// </summary>
        /// <param name="meteringConfigId">Identification of metering config to display monitor groups for</param>
        /// <returns>A list of meter monitor groups with full monitor as value</returns>
        List<MonitorGroup> GetMeterMonitorGroups(int meteringConfigId);

        /// <summary>
        /// Gets all monitors associated with the specified monitor group
        /// </summary>
        /// <param name="groupId">Monitor group id</param>
        /// <returns>Monitors that belong to monitor group</returns>
        List<MonitorDefinition> GetMonitorsByGroup(int groupId);

        /// <summary>
        /// Provides a lookup list of monitor definitions grouped by the monitor definition id
        /// </summary>
        /// <returns>Lookup dictionary with monitor definition ids as keys and instrumentation values</returns>
        Dictionary<int, MonitorDefinition> GetMonitorDefLookup();
    }
}
