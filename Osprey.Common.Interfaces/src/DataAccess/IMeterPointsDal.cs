using System;
using System.Collections.Generic;
using Osprey.Common.DataContracts;
using Osprey.Common.Interfaces.Services;

namespace Osprey.Common.Interfaces.DataAccess
{
    /// <summary>
    /// Provides the dal interface for the MeterPoints class
    /// </summary>
    public interface IMeterPointsDal
    {
        /// <summary>
        /// Gets all meter points
        /// </summary>
        /// <returns>A list of meter points</returns>
        List<MeterPoint> GetMeterPoints();

        /// <summary>
        /// Gets all meter points by meter id
        /// </summary>
        /// <returns>A list of meter points</returns>
        List<MeterPoint> GetMeterMeterPoints(int meterId);

        /// <summary>
        /// Returns a meter point in the context of the segment active at the specified time
        /// </summary>
        /// <param name="meterPointId">ID of meter point to look up</param>
        /// <returns>Null or meter point configured for timestamp</returns>
        MeterPoint GetMeterPoint(int meterPointId);

        /// <summary>
        /// Returns a meter point with the specified name in the context of the segment active at the specified time
        /// </summary>
        /// <param name="meterPointName">Name of the meter point to look up</param>
        /// <param name="serviceProviderId">Service provider ID</param>
        /// <returns>Null or meter point configured for timestamp</returns>
        MeterPoint GetMeterPoint(string meterPointName, int serviceProviderId);

        /// <summary>
        /// Gets scale factors for a specific meter point and segment
        /// </summary>
        /// <param name="meterPointID">meter point id for which to get scale factors</param>
        /// <param name="segmentID">segment id for which to get scale factors</param>
        /// <returns>Scale factor object</returns>
        ScaleFactors GetScalefactors(int meterPointID, int segmentID);

        /// <summary>
        /// Get list of meterpoint files
        /// </summary>
        /// <param name="meterPointId">The id of the meter point</param>
        /// <returns>A list of data segments</returns>
        List<DataSegment> ListSegments(int meterPointId);

        /// <summary>
        /// Gets a list of all meter point topologies
        /// </summary>
        /// <returns></returns>
        List<MeterPointTopology> GetMeterPointTopologies();

        /// <summary>
        /// Returns the overall maximum range of data available between the meter point's segments
        /// </summary>
        /// <param name="meterPointId">ID of meter point to look up</param>
        /// <returns>Date range of the available data</returns>
        DateRange GetDataDateRange(int meterPointId);

        /// <summary>
        /// Returns the connected meter point with the specified name
        /// </summary>
        /// <param name="meterPointName">Name of the meter point to look up</param>
        /// <param name="serviceProviderId">Service provider ID</param>
        /// <returns>The connected meter point</returns>
        MeterPoint GetConnectedMeterPoint(string meterPointName, int serviceProviderId);

        /// <summary>
        /// Creates a new meter point and associated meter segment and time span
        /// </summary>
        /// <param name="meterPoint">The meter point to be created</param>
        /// <returns>The id of the created meter point</returns>
        int CreateMeterPoint(MeterPoint meterPoint);

        /// <summary>
        /// Updates an existing meter point
        /// </summary>
        /// <param name="meterPoint">The meter point to add or update</param>
        void UpdateMeterPoint(MeterPoint meterPoint);

        /// <summary>
        /// Returns meter point id using meter point name
        /// </summary>
        /// <param name="meterPointName">Meter point name</param>
        /// <param name="serviceProviderId">Service provider ID</param>
        /// <returns>Meter point id</returns>
        int? GetMeterPointIDByName(string meterPointName, int serviceProviderId);

        /// <summary>
        /// Creates default harmonic masks for all available harmonics and interharmonics for all meterpoints
        /// </summary>
        /// <param name="meterPointId">Meter point to create harmonic masks for</param>
        /// <param name="harmonicMask">Harmonic mask value to update</param>
        /// <param name="interHarmonicMask">Inter harmonic mask value to update</param>
        void UpdateHarmonicMasks(int meterPointId, long harmonicMask, long interHarmonicMask);

        /// <summary>
        /// Returns the harmonic and interharmonic masks for the specified meter point ids
        /// </summary>
        /// <param name="meterPointIds">Meter point ids</param>
        /// <returns></returns>
        List<Tuple<int, HarmonicMask>> ListHarmonicMasks(List<int> meterPointIds);

        /// <summary>
        /// Insert data as new meter point and meter config and leave a trail behing if something goes wrong.
        /// </summary>
        ///<param name="meterPoints">Meter points mapping table</param>
        ///<param name="configs">Configurations mapping table</param>
        ///<param name="meterSerialNumber">Serial number of connected meter, current of new imported data</param>
        ///<param name="meterId">Meter id of connected meter to save MeterPoints for</param>
        ///<param name="meterpointsHighwater">Current meter points table highwater value on remote system.This value is not ever the same as actual MAX(HEADER_ID) from meter points table from remote site.
        ///Remote client is sending this value during data synchronization, because this is a highwater not true value we must update data highwater of meterpoints table ourselves there</param>
        ///<param name="configurationsHighwater">Current instrumentation configurations highwater value on remote system.This value is not ever the same as actual MAX(HEADER_ID) from configuration table from remote site.
        ///Remote client is sending this value during data synchronization, because this is a highwater not true value we must update data highwater of configurations table ourselves there</param>
        /// <param name="metaDatabaseId">Remote meta database id to be stored with meter points and configurations</param>
        /// <returns>Returns a tuple of DB meter point ID and first inserted meter point config ID</returns>
        Tuple<int, int> InsertNewConfig(MeterPointsMeterTable meterPoints, InstrumentConfigurationMeterTable configs, string meterSerialNumber, int meterId, int meterpointsHighwater, int configurationsHighwater, string metaDatabaseId, MeterConfig[] currentMeterConfigs);

        /// <summary>
        /// Updates Meter Point with Meter id
        /// </summary>
        /// <param name="mpName">Meter point name</param>
        /// <param name="Id">METER Table Id</param>
        void UpdateMeterPointMeterId(string mpName, int? Id);

        /// <summary>
        /// Deletes all data regarding the specified meter point including
        /// Metering configuration
        /// Meter point
        /// All raw events
        /// All classified events
        /// All four and six-cycle data
        /// All ten-minute verification data
        /// </summary>
        /// <param name="meterPointId">The id of the meter point to merge</param>
        /// <param name="progressIndicator">Progress indicator</param>
        void DeleteMeterPoint(int meterPointId, IProgressIndicator progressIndicator);

        /// <summary>
        /// Deletes data of the specified meter point filtered by date range
        /// </summary>
        /// <param name="meterPointId">The id of the meter point to merge</param>        
        /// <param name="periodStartUtc">The start of the period (UTC)</param>
        /// <param name="periodEndUtc">The end of the period (UTC)</param>
        /// <param name="progressIndicator">Progress indicator</param>
        void DeleteDataByDateRange(int? meterPointId, DateTime periodStartUtc, DateTime periodEndUtc, IProgressIndicator progressIndicator);

        /// <summary>
        /// Merges all data from the second specified meterPoint into the first
        /// </summary>
        /// <param name="meterPointId1">The id of the meter point into which to merge</param>
        /// <param name="meterPointId2">The id of the meter point to merge</param>
        /// <param name="progressIndicator">Progress indicator</param>
        void MergeMeterPointData(int meterPointId1, int meterPointId2, IProgressIndicator progressIndicator);

        /// <summary>
        /// Returns metering config id using meter point id and instrument config key
        /// </summary>
        /// <param name="meterPointId">Meter point ID</param>
        /// <param name="instrumentConfigKey">Instrument config key</param>
        /// <returns>Metering config id</returns>
        int? GetMeteringConfigByMeterPointAndKey(int? meterPointId, string instrumentConfigKey);

        /// <summary>
        /// Validates meter point locations for specified meter id and all meter configuration provided
        /// </summary>
        /// <param name="meterId">Meter id</param>
        /// <param name="meterConfig">Meter config list</param>
        /// <returns></returns>
        bool ValidateMeterpointLocations(int meterId, MeterConfig[] meterConfig);

        /// <summary>
        /// Relocates meter points if specified location names are different from those stored in Database.
        /// New meter point will be created if not existing.
        /// </summary>
        /// <param name="meterId">Meter id</param>
        /// <param name="meterConfigs">Meter configs</param>
        /// <returns></returns>
        bool CreateOrRelocateMeterPointsIfNecessary(int meterId, MeterConfig[] meterConfigs);


        /// <summary>
        /// Returns all meter points that are not existing in database
        /// </summary>
        /// <param name="meterpointNames"> Name of Meterpoints to Verify</param>
        /// <returns>String[] </returns>
        string[] VerifyMeterpointsExist(string[] meterpointNames);

        /// <summary>
        /// Exports all meter point configurations, segments and data into a DB transfer file
        /// </summary>
        /// <param name="filename">The name of the file to which to write</param>
        /// <param name="clientId">The client id (operator) for whom to export files</param>
        /// <param name="progressIndicator">Progress indicator</param>
        /// <param name="cancelToken">Cancellation token</param>
        /// <param name="useNrbf">True to indicate that NRBF encoding is to be used (Default)</param>
        /// <param name="useJalteNiaFormat">True to indicate that the JalteNia format is to be used</param>
        void ExportAllDataToDbTransfer(string filename, string clientId, IProgressIndicator progressIndicator, ICancellation cancelToken, bool exportMeterKeys, bool useNrbf = true, bool useJalteNiaFormat = false);

        /// <summary>
        /// Exports all meter point configurations, segments and data within the specified period into a DB transfer file
        /// </summary>
        /// <param name="filename">The name of the file to which to write</param>
        /// <param name="clientId">The client id (operator) for whom to export files</param>
        /// <param name="meterPointId">The id of the meter point to which data requested refers</param>
        /// <param name="progressIndicator">Progress indicator</param>
        /// <param name="cancelToken">Cancellation token</param>
        /// <param name="useNrbf">True to indicate that NRBF encoding is to be used (Default)</param>
        /// <param name="useJalteNiaFormat">True to indicate that the JalteNia format is to be used</param>
        void ExportMeterPointDataToDbTransfer(string filename, int meterPointId, string clientId, IProgressIndicator progressIndicator, ICancellation cancelToken, bool exportMeterKeys, bool useNrbf = true, bool useJalteNiaFormat = false);

        /// <summary>
        /// Export meter point data in specific date range to DB transfer file
        /// </summary>
        /// <param name="filename">The name of the file to which to write</param>
        /// <param name="meterPointId">The id of the meter point to which data requested refers</param>
        /// <param name="periodStartUtc">The start of the period (UTC)</param>
        /// <param name="periodEndUtc">The end of the period (UTC)</param>
        /// <param name="clientId">The client id (operator) for whom to export files</param>
        /// <param name="progressIndicator">Progress indicator</param>
        /// <param name="cancelToken">Cancellation token</param>
        /// <param name="useNrbf">True to indicate that NRBF encoding is to be used (Default)</param>
        /// <param name="useJalteNiaFormat">True to indicate that the JalteNia format is to be used</param>
        void ExportMeterPointRangeDataToDbTransfer(string filename, int meterPointId, DateTime periodStartUtc, DateTime periodEndUtc, string clientId, IProgressIndicator progressIndicator, ICancellation cancelToken, bool exportMeterKeys, bool useNrbf = true, bool useJalteNiaFormat = false);

        /// <summary>
        /// Import data from a DbTransferFile
        /// </summary>
        /// <param name="filename">The name of the file to import</param>
        /// <param name="clientId">The id of the client</param>
        /// <param name="progressIndicator">Progress Indicator</param>
        /// <param name="cancelToken">Cancellation token</param>
        /// <param name="useNrbf">True to indicate that NRBF encoding is to be used (Default)</param>
        /// <param name="useJalteNiaFormat">True to indicate that the JalteNia format is to be used</param>
        void ImportDataFromDbTransferFile(string filename, string clientId, IProgressIndicator progressIndicator, ICancellation cancelToken, bool useNrbf = true, bool useJalteNiaFormat = false);

        /// <summary>
        /// Import data from a DbLink Service 
        /// </summary>
        /// <param name="linkService">The link service from which to import</param>
        /// <param name="linkStream">The link stream from which to import</param>
        /// <param name="remoteAddress">Remote address as string</param>
        /// <param name="progressIndicator">Progress Indicator</param>
        /// <param name="cancelToken">Cancellation token</param>
        /// <param name="useNrbf">True to indicate that NRBF encoding is to be used (Default)</param>
        /// <param name="useJalteNiaFormat">True to indicate that the JalteNia format is to be used</param>
        void ImportDataFromDBLink(IOspreyDatabaseLinkService linkService, System.IO.Stream linkStream, string remoteAddress, IProgressIndicator progressIndicator, ICancellation cancelToken, bool useNrbf = true, bool useJalteNiaFormat = false);

        /// <summary>
        /// Exports all data for specified meter point into text (or xml) file
        /// </summary>
        /// <param name="filename">The name of the file into which to write</param>
        /// <param name="meterPointId">The id of the meter point</param>
        /// <param name="clientId">Client ID</param>
        /// <param name="isXml">True to export XML</param>
        /// <param name="includeContDiagnostics">Include continuous diagnostics</param>
        /// <param name="progressIndicator">Progress indicator</param>
        /// <param name="cancelToken">Cancellation token</param>
        void ExportMeterPointDataToTxt(string filename, int meterPointId, string clientId, bool isXml, bool includeContDiagnostics, IProgressIndicator progressIndicator, ICancellation cancelToken);

        /// <summary>
        /// Exports meter point data within the specified date range to a text (or xml) file 
        /// </summary>
        /// <param name="filename">The name of the file into which to write</param>
        /// <param name="meterPointID">The id of the meter point</param>
        /// <param name="periodStartUtc">The start of the period (UTC)</param>
        /// <param name="periodEndUtc">The end of the period (UTC)</param>
        /// <param name="clientId">Client ID</param>
        /// <param name="isXml">True to export XML</param>
        /// <param name="includeContDiagnostics">Include continuous diagnostics</param>
        /// <param name="progressIndicator">Progress indicator</param>
        /// <param name="cancelToken">Cancellation token</param>
        void ExportMeterPointDataByRangeToTxt(string filename, int meterPointID, DateTime periodStartUtc, DateTime periodEndUtc, string clientId, bool isXml, bool includeContDiagnostics, IProgressIndicator progressIndicator, ICancellation cancelToken);

        /// <summary>
        /// Checks if there is a meter point with the specified name
        /// </summary>
        /// <param name="name">Name of meter point to check</param>
        /// <param name="serviceProviderId">Service provider ID</param>
        /// <returns>True if there is a meter point</returns>
        bool MeterPointWithNameExists(string name, int serviceProviderId);

        /// <summary>
        /// Update Elvolio export enabled flag for a meter point in a database
        /// </summary>
        /// <param name="meterPointId">Meter point ID</param>
        /// <param name="enabled">Value of new elvolio export enabled state</param>
        void UpdateMeterPointElvolioExportEnabled(int meterPointId, bool enabled);

        /// <summary>
        /// Update meterpoint high water marks for Elvolio exports
        /// </summary>
        /// <param name="meterPointId">Meter point ID</param>
        /// <param name="hwm10M">New HWM for ten minutes</param>
        /// <param name="hwmEvents">New HWM for events</param>
        void UpdateMeterPointElvolioHwms(int meterPointId, long hwm10M, long hwmEvents);

        /// <summary>
        /// Delete a specific event from the database
        /// </summary>
        /// <param name="meterpointId">Meterpoint id of the event</param>
        /// <param name="eventStartTime">Event time stamp for the event to delete</param>
        /// <param name="monitorId">Id of the monitor responsible for the event</param>
        void DeleteSelectedEvent(int meterpointId, DateTime eventStartTime, int monitorId);
        
        /// <summary>
        /// Gets a list of harmonic linearizationfor the transducer types from the database
        /// </summary>
        /// <returns></returns>
        List<HarmonicLinearization> GetTransducerTypes();
        
        /// <summary>
        /// Merges the supplied list of transducer types into the database.  Any existing transducers in the
        /// database that are not in the list will be removed
        /// </summary>
        /// <param name="transducers"></param>
        void MergeTransducerTypes(List<HarmonicLinearization> transducers);
        
        /// <summary>
        /// Adds or updates the supplied transducer type supplied
        /// </summary>
        /// <param name="transducer"></param>
        void AddOrUpdateTransducerType(HarmonicLinearization transducer);
        
        /// <summary>
        /// Exports data that the passed in command to retrieve.  The dates are also used as parameters on the commands
        /// </summary>
        void ExportDataToTxtRawStream(string commandText, string tableName, string dateFormat, DateTime? periodStartUtc, DateTime? periodEndUtc, System.IO.Stream outputStream);

        /// <summary>
        /// Gets the current meter configurations of all meters connected to the meter point
        /// This is used to provide data that can be sent to a server gateway such as voltage dip wizard so they can determine what data is available to analyse
        /// </summary>
        /// <param name="meterPointId"></param>
        /// <returns></returns>
        List<string> GetMeterConfigsSerialized(int meterPointId);
    }
}
