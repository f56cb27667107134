using System.Collections.Generic;
using System.Data;
using Osprey.Common.DataContracts;
using Osprey.Common.Interfaces.Services;

namespace Osprey.Common.Interfaces.DataAccess
{
    /// <summary>
    /// Provides the dal interface for the Meters class
    /// </summary>
    public interface IMetersDal
    {
        /// <summary>
        /// Gets all meters in the database
        /// </summary>
        /// <returns>A list of meters</returns>
        List<Meter> GetMeters();

        /// <summary>
        /// Gets the meter with the specified id
        /// </summary>
        /// <param name="meterId">The id of the meter to retrieve</param>
        /// <returns>A meter configuration</returns>
        Meter GetMeter(int meterId);

        /// <summary>
        /// Will attempt to find according Meter ID in database against provided Meter SN.
        /// If failed will return null
        /// </summary>
        /// <param name="conn"></param>
        /// <param name="transaction"></param>
        /// <param name="meterSN"></param>
        /// <returns>Meter ID or null if</returns>
        int? GetMeterID(IDbConnection conn, IDbTransaction transaction, string meterSN);

        /// <summary>
        /// Gets the meter with the specified serial number
        /// </summary>
        /// <param name="serialNumber">The serial number of the meter</param>
        /// <returns></returns>
        Meter GetMeterWithSerialNumber(string serialNumber);

        /// <summary>
        /// Gets meter password key from provided SN
        /// </summary>
        /// <param name="meterSerialNumber">meter Serial number</param>
        /// <returns>Meter Password Key</returns>
        byte[] GetMeterKey(string meterSerialNumber);

        /// <summary>
        /// Check if meter password exists in database or not against provided password.
        /// </summary>
        /// <param name="passKeyToCompare">Password to compare against database</param>
        /// <param name="meterPassKey">Password key to calculate</param>
        /// <returns>True if password key exists, false otherwise</returns>
        bool ValidatePassKey(byte[] passKeyToCompare, byte[] meterPassKey);

        /// <summary>
        /// Reads a meter file into a Meter object and attempts to insert it into the database
        /// </summary>
        /// <param name="meterFile">The meter file containing configuration for a meter instrument</param>
        /// <param name="serviceProviderId">Service provider ID</param>
        /// <returns>A meter with its ID after insertion into the database</returns>
        Meter AddMeterFromMeterFile(byte[] meterFile, int serviceProviderId);

        /// <summary>
        /// Adds meter if it does not exist into DB
        /// </summary>
        /// <param name="meter">Meter object to insert</param>
        /// <returns>ID of added meter or ID of GetMeterID if the meter already exists</returns>
        int AddIfNotExistMeterDirect(Meter meter);

        /// <summary>
        /// Gets a meter serial number from a meter file
        /// </summary>
        /// <param name="meterFile">Byte array of a meter file</param>
        /// <returns>Selected MeteringConfig or null</returns>
        string GetMeterSerialFromMeterFile(byte[] meterFile);

        /// <summary>
        /// Gets the meter associated (if any) with a meter point
        /// </summary>
        /// <param name="meterPointId">The id of the meter point to get the meter for</param>
        /// <returns>The meter associated with the meter point</returns>
        Meter GetMeterPointMeter(int meterPointId);

        /// <summary>
        /// Updates meter transport parameter and auto connect flag
        /// </summary>
        /// <param name="id">Meter id</param>
        /// <param name="transParameter">Transport parameter value. Connection string for example</param>
        /// <param name="autoConnect">Auto connect</param>
        void UpdateMeter(int id, string transParameter, bool autoConnect);

        /// <summary>
        /// Update Field report, meter date notes and sample speed in database for meter with specified ID
        /// </summary>
        /// <param name="meter">Meter to be updated</param>
        void UpdateMeterAssetInfo(Meter meter);

        /// <summary>
        /// Inserts a brand new meter into the database
        /// </summary>        
        /// <param name="conn">Database connection</param>
        /// <param name="transaction">Database transaction</param>
        /// <param name="serialNumber">Serial number of new meter</param>
        /// <param name="password">Password of new meter</param>
        /// <returns>id of inserted meter</returns>
        int InsertNewMeter(IDbConnection conn, IDbTransaction transaction, string serialNumber, byte[] password, int serviceProviderId);

        /// <summary>
        /// Update specific meter with latest packages
        /// </summary>
        /// <param name="meterId">Meter ID to update packages for</param>
        /// <param name="packages">List of packages to set</param>
        void UpdatePackages(int meterId, IList<Package> packages);

        /// <summary>
        /// Each time MeterPoints or Configuration data are imported from another site via DBTransfer or DBLink
        /// we will check if there are some unique segment IDs. We will treat segment ID as unique between sites.
        /// segment ID is actually a PK in DB as well. So we will use this verification to be able to correctly
        /// craete MeterPoint or MeterPoint configuration. Segment IDs are used to work with data rows.
        /// </summary>
        /// <param name="meterId">Current DB Meter ID</param>
        /// <param name="dbID">Unique remote DB id from which we are working with</param>
        /// <param name="meterSegmentIds">Requested segment IDs as array as rows relation array</param>
        /// <returns>Returns array of newly numbered segments related to meterSegmentIds array as rows relation array</returns>
        int[] VerifySegmentsExist(int meterId, System.Guid dbID, int[] meterSegmentIds);

        /// <summary>
        /// Each time MeterConfigurations are imported from another site via DBTransfer or DBLink
        /// we will check if there are some unique new config keys meaning we don't have some configurations in database.
        /// </summary>        
        /// <param name="configKeys">Requested config keys as array as rows relation array</param>
        /// <returns>Returns array of newly numbered config keys related to configKeys array as rows relation array</returns>
        string[] VerifyConfigKeys(string[] configKeys);

        /// <summary>
        /// Sets a range of three second trends with IEC flag.  If filterPause flag is set, a trend gap will be filled by copying an existing trend from the last
        /// day of data.
        /// </summary>
        /// <param name="meterId"></param>
        /// <param name="dateFrom"></param>
        /// <param name="dateTo"></param>
        /// <param name="do3SecTrends"></param>
        /// <param name="connection"></param>
        /// <param name="transaction"></param>
        void SetTrendsIECFlag(int meterId, System.DateTime dateFrom, System.DateTime dateTo, bool do3SecTrends, IDbConnection connection, IDbTransaction transaction);

        /// <summary>
        /// Finds unused meter ids
        /// </summary>               
        /// <param name="cancel"></param>
        /// <param name="progress"></param>
        /// <returns>List of meter ids for meters not allocated in configuration.</returns>
        List<int> FindUnusedMeterIds(ICancellation cancel, IProgressIndicator progress);

        /// <summary>
        /// Deletes a meter from the database if it is not associated with any meter points
        /// </summary>
        /// <param name="meterId">The meter id to delete</param>
        /// <param name="cancel"></param>
        /// <param name="progress"></param>
        void DeleteMeter(int meterId, ICancellation cancel, IProgressIndicator progress);
    }
}
