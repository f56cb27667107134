using System.Collections.Generic;
using Osprey.Common.DataContracts;

namespace Osprey.Common.Interfaces.DataAccess
{
    /// <summary>
    /// Provides the DAL interface for the Ocm class
    /// </summary>
    public interface IOspreyConfigDal
    {
        /// <summary>
        /// Lists all the configuration used by Osprey
        /// </summary>
        /// <returns>Osprey Configuration</returns>
        OspreyConfig ListConfig();

        /// <summary>
        /// Updates the configuration used by Osprey
        /// </summary>
        /// <param name="config"></param>
        void UpdateConfig(OspreyConfig config);

        /// <summary>
        /// Lists all the available cultures in which the server can be operated
        /// </summary>
        /// <returns></returns>
        IEnumerable<OspreyCulture> ListCultures();

        /// <summary>
        /// Lists the fleet password as set in the database based on environment table setting
        /// </summary>
        /// <returns>Fleet password or empty string if not set</returns>
        string ListFleetPassword();

        /// <summary>
        /// Lists the encrypted fleet password as set in the database based on environment table setting
        /// </summary>
        /// <returns>Encrypted fleet password or empty string if not set</returns>
        string ListEncryptedFleetPassword();

        /// <summary>
        /// List all available monitor instrumentation as Asset Graph tree
        /// </summary>
        /// <param name="includeMeterTelemetry">Bool flag to indicate if meter telemetry is also required to be included in tree</param>
        /// <returns>Available monitor instrumentation as graph tree of nodes</returns>
        GraphNode GetOspreyParameterTree(bool includeMeterTelemetry);

        /// <summary>
        /// Gets the value of an environment table setting
        /// </summary>
        /// <typeparam name="T">The type of the value</typeparam>
        /// <param name="name">The name of the property</param>
        /// <param name="emptyValue">The value to return if nothing is found</param>
        /// <returns>The value of the property or the value defined by 'emptyValue' if not present</returns>
        T GetEnvironmentValue<T>(string name, T emptyValue = default);

        /// <summary>
        /// Sets the value of an environment variable
        /// </summary>
        /// <param name="name">The name of the property</param>
        /// <param name="value">The value to set</param>
        void SetEnvironmentValue(string name, object value);

        /// <summary>
        /// Gets the version of the database
        /// </summary>
        /// <returns>The database version</returns>
        string GetDatabaseVersion();

        /// <summary>
        /// Gets the current database id in string representation
        /// </summary>
        /// <returns></returns>
        string GetDatabaseId();

        /// <summary>
        /// Lists all database high water marks
        /// </summary>
        /// <param name="databaseId">Database id for which to get high water marks</param>
        /// <returns>A list of db link highwater marks</returns>
        List<DbLinkTableHighWater> GetDbHighwater(string databaseId);

        /// <summary>
        /// Sets the highwater marks for a specified table
        /// </summary>
        /// <param name="databaseId">Database id for which to get high watermark</param>
        /// <param name="highwaterMarks"></param>
        void SetDbHighwater(string databaseId, List<DbLinkTableHighWater> highwaterMarks);

        /// <summary>
        /// Adds new highwater mark or updates existing one for specific table
        /// </summary>
        /// <param name="databaseId">Database id for which to get high watermark</param>
        /// <param name="tableName">Name of database table to add/update</param>
        /// <param name="highwater">Highwater value</param>
        void SetDbHighwater(string databaseId, string tableName, long highwater);

        /// <summary>
        /// List all available monitor instrumentation as flat list
        /// </summary>
        /// <param name="includeMeterTelemetry">Bool flag to indicate if meter telemetry is also required to be included in tree</param>
        /// <returns>Flat list of nodes</returns>
        IList<GraphNode> GetAllTelemetryNodes(bool includeMeterTelemetry);

        /// <summary>
        /// List all avaiable monitor instrumentation + Trends and Recorded Samples in flat list of graph nodes.
        /// </summary>
        /// <param name="includeMeterTelemetry">Bool flag to indicate if meter telemetry is also required to be included in tree</param>
        /// <returns>Flat list of nodes</returns>
        IList<GraphNode> GetAllGraphNodes(bool includeMeterTelemetry);

        /// <summary>
        /// Lookup list of monitor parameter types with key matching Monitor parameter type ID
        /// </summary>
        Dictionary<int, MonitorParameterType> MonitorParameterTypeLookup { get; }
        
        /// <summary>
        /// Gets the Elvolio export enabled environment variable
        /// </summary>
        /// <returns>Whether export to Elvolio enabled or not</returns>
        bool GetElvolioExportEnabled();
        /// <summary>
        /// Gets the Elvolio export Secondary environment variable
        /// </summary>
        /// <returns>Whether export to Elvolio Secondary or not</returns>
        bool GetElvolioExportSecondary();
        /// <summary>
        /// Gets the Elvolio export path environment variable
        /// </summary>
        /// <returns>Destination Elvolio export path</returns>
        string GetElvolioExportPath();
        /// <summary>
        /// Gets the Export period in minutes
        /// </summary>
        /// <returns>Number of minutes to export data for</returns>
        int GetElvolioExportMinutes();
        /// <summary>
        /// Gets the Elvolio export event delay
        /// </summary>
        /// <returns>Duration in minutes</returns>
        int GetElvolioExportEventDelayMinutes();
    }    
}
