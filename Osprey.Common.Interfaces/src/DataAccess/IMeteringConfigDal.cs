using Osprey.Common.DataContracts;
using System;
using System.Collections.Generic;
using System.Data;

namespace Osprey.Common.Interfaces.DataAccess
{
    /// <summary>
    /// Provides the dal interface for the MeteringConfig class
    /// </summary>
    public interface IMeteringConfigDal
    {
        /// <summary>
        /// Gets metering configuration for specific meterpoint.
        /// It should be for meterpoint and current segment
        /// </summary>
        /// <param name="meterPointId">Meter point ID to retrieve configuration for</param>
        /// <returns></returns>
        MeteringConfigExt GetMeteringConfigForMeterPoint(int meterPointId);

        /// <summary>
        /// Gets the meter id for the given meter point.
        /// </summary>
        int GetMeterId(int meterPointId);

        /// <summary>
        /// Checks if meter with such ID is present in database
        /// </summary>
        /// <param name="meterPointId">Meter point ID</param>
        /// <returns>Flag if meter ID exists in Database</returns>
        bool MeterIdExists(int meterPointId);
        /// <summary>
        /// Checks if meter config with such ID refering to METER table is present in database
        /// </summary>
        /// <param name="meterId">Meter ID</param>
        /// <returns>Flag if meter config exists in Database</returns>
        bool MeterConfigExists(int meterId);

        /// <summary>
        /// Inserts new metering config with connected monitors for specific meter point
        /// </summary>
        /// <param name="meteringConfig">Metering config to be inserted</param>
        /// <returns>ID of newly inserted metering config</returns>
        int InsertMeteringConfig(MeteringConfigExt meteringConfig);
        /// <summary>
        /// Inserts new metering config with connected monitors for specific meter point and passed database connection to be able to work through transaction
        /// </summary>
        /// <param name="meteringConfig">Metering config to be inserted</param>
        /// <param name="connection">Connection to work with</param>
        /// <param name="transaction">Transaction to work with</param>
        /// <returns>ID of newly inserted metering config</returns>
        int InsertMeteringConfig(MeteringConfigExt meteringConfig, IDbConnection connection, IDbTransaction transaction);

        /// <summary>
        /// Performes an Update of a meter point and inserts new meter monitors related to metering configuration
        /// </summary>
        /// <param name="meteringConfig">Metering config to be inserted</param>
        /// <param name="meterMonitors">Meter monitors to be updated according metering configuration</param>
        /// <param name="meteringTemplate">Metering template to use</param>
        void InsertMeteringConfig(MeteringConfigExt meteringConfig, List<MeterMonitor> meterMonitors, MeteringTemplates meteringTemplate);

        /// <summary>
        /// Composes a metering configuration from the metering configuration and the monitors
        /// </summary>
        /// <param name="config">Configuration</param>
        /// <param name="meteringTemplate">Optional metering template to use - if udnefined, will assume no template</param>
        void InsertMeteringConfig(VectoConfiguration config, MeteringTemplates meteringTemplate);

        /// <summary>
        /// Prepares metering config file to upload perform validation, generate monitor_event records if not defined etc
        /// </summary>
        /// <param name="meterType">Type of meter we are working with</param>
        /// <param name="meteringConfig">Metering config to prepare</param>
        /// <param name="meterGatewayVersion">Meter gateway version of meter config file installed on meter</param>
        void PrepareMeteringConfigForUpload(MeterTypeEnum meterType, MeteringConfigExt meteringConfig, float meterGatewayVersion);

        /// <summary>
        /// Gets metering config with specific ID.
        /// </summary>
        /// <param name="meteringConfigId">Metering Configuration ID</param>
        /// <returns>Selected MeteringConfig or null</returns>
        MeteringConfigExt GetMeteringConfig(int meteringConfigId);

        /// <summary>
        /// Gets Name of metering config template
        /// </summary>
        /// <param name="conn">Database connection</param>
        /// <param name="transaction">Database transaction</param>
        /// <param name="meterPointName">Meter point name of config to get template name for</param>
        /// <param name="serviceProviderId">Service provider ID</param>
        /// <returns>Metering config template name or null if not found.</returns>                              
        int? GetMeteringTemplateIDByName(IDbConnection conn, IDbTransaction transaction, string meterPointName, int serviceProviderId);

        /// <summary>
        /// Lists possible meter current sensor types
        /// </summary>
        /// <returns>List of current sensors</returns>
        List<CurrentSensorType> ListCurrentSensorTypes();

        /// <summary>
        /// Lists all metering configurations for the specified meter point
        /// </summary>
        /// <param name="meterPointId">Unique identifier of meter point for which to get the metering configurations</param>
        /// <returns>List of metering config objects</returns>
        List<MeteringConfigExt> ListMeteringConfigsForMeterPoint(int meterPointId);

        /// <summary>
        /// Lists metering configurations associated to the ids passed - only used by ServerGateway Upload
        /// </summary>
        /// <param name="meteringConfigIds">The are the ids of the available metering configurations based on services providers the user is allowed to access</param>
        /// <returns>List of metering config objects</returns>
        List<MeteringConfigExt> ListMeteringConfigForIds(int[] meteringConfigIds);

        /// <summary>
        /// Generates trend tree from parameter table
        /// </summary>
        /// <returns>Graph node with all leaf nodes</returns>
        GraphNode GetTrendFilterGraph();

        /// <summary>
        /// Checks if Trend filters needs to be updated and does so if required
        /// </summary>
        /// <param name="meteringConfig">Metering configuration - Trend settings that might be initialized</param>
        void InitializeTrendFilters(MeteringConfigExt meteringConfig);

        /// <summary>
        /// Generates a meter configuration file that can be sent to a server gateway.  All necessary objects are serialized as well
        /// </summary>
        /// <param name="meteringConfigId">Metering Configuration ID to serialize</param>
        /// <returns>The Meter file</returns>
        string GetMeterConfigSerialized(int meteringConfigId);
    }
}
