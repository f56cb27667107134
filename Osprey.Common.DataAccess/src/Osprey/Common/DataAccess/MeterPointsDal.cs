/*
 * Reads, creates, updates, merges and deletes meter point records and their measurement data,
 * using SQL text built by the imported SQL provider and row mapping and parameter helpers from the
 * base class. The bulk operations open one connection and one transaction and reuse a single
 * command over a list of table names. Before each table they report progress to an optional
 * indicator, and they commit once at the end. InsertNewConfig is the upload path: under a lock,
 * and in one transaction, it upserts meter points, stores new instrument configurations with their
 * metering configs and monitors, and advances the meter's highwater marks.
 * ValidateMeterpointLocations and CreateOrRelocateMeterPointsIfNecessary create missing meter
 * points and move existing ones onto the given meter.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Data.Common;
using System.Linq;
using Osprey.Common.Data;
using Osprey.Common.DataContracts;
using Osprey.Common.DataContracts.Extensions;
using Osprey.Common.Helpers;
using Osprey.Common.Interfaces.DataAccess;
using Osprey.Common.Interfaces.Providers;
using Osprey.Common.Interfaces.Services;

namespace Osprey.Common.DataAccess
{
    /// <summary>
    /// Data access component for Common Database.
    /// </summary>
    [Export(typeof(IMeterPointsDal))]
    [PartCreationPolicy(CreationPolicy.Shared)]
    public partial class MeterPointsDal : DalBase<IOspreySqlProvider>,IMeterPointsDal
    {
        #region Properties

        /// <summary>
        /// Imported SQL provider.
        /// </summary>
        [Import(typeof(IOspreySqlProvider))]
        public override IOspreySqlProvider SqlProvider { get; set; }

        /// <summary>
        /// Imported data access to Meters.
        /// </summary>
        [Import(typeof(IMetersDal))]
        private IMetersDal MetersDal { get; set; }

        /// <summary>
        /// Imported data access to Monitors.
        /// </summary>
        [Import(typeof(IMonitorsDal))]
        private IMonitorsDal MonitorsDal { get; set; }

        /// <summary>
        /// Imported data access to Metering Config.
        /// </summary>
        [Import(typeof(IMeteringConfigDal))]
        private IMeteringConfigDal MeteringConfigDal { get; set; }

        [Import(typeof(IVectoDal))]
        private IVectoDal VectoDal { get; set; }

        /// <summary>
        /// Checks, inserts or updates the monitor rows that InsertNewConfig derives from each newly
        /// stored configuration.
        /// </summary>
        [Import(typeof(IMeterMonitorsDal))]
        private IMeterMonitorsDal MeterMonitorsDal { get; set; }

        [Import(typeof(IBlobDecoderDal))]
        private IBlobDecoderDal BlobDecoderDal { get; set; }

        [Import(typeof(IOspreyConfigDal))]
        private IOspreyConfigDal ConfigDal { get; set; }
        #endregion

        #region IMeterPointsDal Implementation
        /// <summary>
        /// Gets a list of all meter points.
        /// </summary>
        /// <returns></returns>
        public List<MeterPoint> GetMeterPoints()
        {
            // The provider's select statement runs with no parameters, and ToMeterPoint maps each
            // row into the returned list.
            return ExecuteReader(SqlProvider.SelectMeterPoints(), ToMeterPoint);
        }

        /// <summary>
        /// Returns the Data Segments in the given MeterPoint.
        /// </summary>
        /// <param name="meterPointId"></param>
        /// <returns></returns>
        public List<DataSegment> ListSegments(int meterPointId)
        {
            // The meter point ID goes into the provider's statement text rather than being bound
            // as a parameter. Rows map through ToMeterPointDataSegment, the same mapper
            // GetFirstDataSegment uses.
            return ExecuteReader(SqlProvider.SelectMeterPointDataSegments(meterPointId), ToMeterPointDataSegment);
        }

        /// <summary>
        /// Gets a list of all MeterPointTopoloies
        /// </summary>
        /// <returns></returns>
        public List<MeterPointTopology> GetMeterPointTopologies()
        {
            // No filter is applied, and ToMeterPointTopologies maps each row.
            return ExecuteReader(SqlProvider.SelectMeterPointTopologies(), ToMeterPointTopologies);
        }

        /// <summary>
        /// Gets the timestamps of the first and last data for a meter point. (Returns null if the date range is invalid)
        /// </summary>
        /// <param name="meterPointId">The meter point.</param>
        public DateRange GetDataDateRange(int meterPointId)
        {
            // The range runs from the first stored segment's timestamp to the current UTC time.
            // For example, a first segment stamped eight hours ago gives an eight-hour range
            // ending now.
            var firstData = GetFirstDataSegment(meterPointId);
            // Null is returned when the meter point has no segment or its first segment is stamped
            // later than now, so a caller never gets a range whose start follows its end.
            if(firstData != null && firstData.TimestampUtc <= DateTime.UtcNow)
                return new DateRange(firstData.TimestampUtc,DateTime.UtcNow);
            return null;
        }

        /// <summary>
        /// Gets the timestamp of the first data for a meter point. (Returns null if the date range is invalid)
        /// </summary>
        /// <param name="meterPointId">The meter point.</param>
        public DataSegment GetFirstDataSegment(int meterPointId)
        {
            // Unlike ListSegments, the statement text is fixed and the ID is bound as the
            // METER_POINT_ID Int32 parameter. The single result is mapped with
            // ToMeterPointDataSegment.
            return ExecuteReaderSingle(SqlProvider.SelectMeterPointFirstDataSegment(), meterPointId,
                                       args => new[]{
                            DbParameterMapping.Create("METER_POINT_ID",DbType.Int32,args)},
                                        ToMeterPointDataSegment);
        }
        #endregion

        /// <summary>
        /// Moves the data of meterPointId1 into meterPointId2 table by table, inside one
        /// transaction. The progress text names the first ID's meter point as the source and the
        /// second as the target.
        /// </summary>
        public void MergeMeterPointData(int meterPointId1, int meterPointId2, IProgressIndicator progressIndicator)
        {
            // The merge covers this fixed list rather than SqlProvider.DataTableNames, which the
            // delete methods use. A table is merged only if its name appears in this list.
            string[] dataTableNames = new[] { "INSTRUMENT_CONFIGURATIONS", "MDATA_10M", "MDATA_10SF", "MDATA_3S", "MDATA_BLOCKS", "MDATA_CYCLE", 
                "MDATA_EVENTS", "MDATA_HARM_10M", "MDATA_HARM_3S", "MDATA_HARM_BLOCKS", "MDATA_HARM_VAR", "MDATA_FREQBANDS_10M", 
                "MDATA_FREQBANDS_3S", "MDATA_FREQBANDS_VAR", "MDATA_SP", "MDATA_OP_L", "MDATA_OP_M", "MDATA_OP_H", "MDATA_VAR", "MDATA_WAVES", "METERING_CONFIG", "METERING_CONFIG_VECTO", "METERING_CONFIG_VECTO_META", "SEGMENTS", "SPARK_LINE_CACHE" };
            // Both names are read before any connection opens, and they only feed the progress
            // text.
            string meterPointName = GetMeterPoint(meterPointId1).Name;
            string toMeterPointName = GetMeterPoint(meterPointId2).Name;
            // On each pass the table name fills the {0} placeholder, giving for example "Merging A
            // into B: processing SEGMENTS".
            string progressFormat = "Merging " + meterPointName + " into " + toMeterPointName + ": processing {0}";
            using (IDbConnection connection = CreateConnection())
            {
                connection.Open();
                // One command object serves every table, and only its CommandText changes per
                // pass.
                using(IDbCommand cmd = DbHelper.CreateDbCommand(connection))
                using (IDbTransaction transaction = connection.BeginTransaction())
                { 
                    // Binding the transaction makes every per-table statement part of the single
                    // unit committed below.
                    cmd.Transaction = transaction;
                    foreach (string tableName in dataTableNames)
                    {
                        
                        // Progress is reported before each statement, so the message names the
                        // table currently being processed. A null indicator simply skips
                        // reporting.
                        if (progressIndicator != null)
                            progressIndicator.Update(string.Format(progressFormat, tableName));

                        // The provider builds the whole statement from both IDs and the table
                        // name, and no parameters are bound.
                        cmd.CommandText = SqlProvider.MergeMeterPointData(meterPointId1, meterPointId2, tableName);
                        cmd.ExecuteNonQuery();
                    }
                    // Commit is reached only after every table's statement succeeded. An exception
                    // from any statement leaves the using block with the transaction uncommitted.
                    transaction.Commit();
                }
            }
        }

        /// <summary>
        /// Deletes all data for a meter point.
        /// </summary>
        /// <param name="meterPointId">The ID of the meter point.</param>
        /// <param name="progressIndicator">The progress indicator.</param>
        public void DeleteMeterPoint(int meterPointId, IProgressIndicator progressIndicator)
        {
            // The name is looked up only for the progress text.
            string meterPointName = GetMeterPoint(meterPointId).Name;
            // Unlike the merge, each table name is appended rather than substituted, so each
            // message reads "Deleting meterpoint X: processing TABLE".
            string progressFormat = string.Format("Deleting meterpoint {0}: processing ", meterPointName);
            using (IDbConnection connection = CreateConnection())
            {
                connection.Open();
                using (IDbTransaction transaction = connection.BeginTransaction())
                using (IDbCommand cmd = DbHelper.CreateDbCommand(connection))
                {
                    cmd.Transaction = transaction;
                    // Deletion runs in three stages inside one transaction: first the tables in
                    // DataTableNames, then the metering configuration, then the tables in
                    // MeterPointMetaDataTableNames.
                    foreach (string tableName in SqlProvider.DataTableNames)
                    {
                        if (progressIndicator != null)
                            progressIndicator.Update(progressFormat + tableName);

                        cmd.CommandText = SqlProvider.DeleteMeterPointData(tableName,meterPointId);
                        cmd.ExecuteNonQuery();
                    }

                    // The configuration stage reports the fixed label "Configurations" in place of
                    // a table name.
                    if(progressIndicator != null)
                        progressIndicator.Update(progressFormat+"Configurations");
                    cmd.CommandText = SqlProvider.DeleteMeterPointMeteringConfig(meterPointId);
                    cmd.ExecuteNonQuery();


                    // The metadata tables go last, after the meter point's data and configuration
                    // rows have been deleted.
                    foreach (string tableName in SqlProvider.MeterPointMetaDataTableNames)
                    {
                        if (progressIndicator != null)
                            progressIndicator.Update(progressFormat + tableName);
                        cmd.CommandText = SqlProvider.DeleteMeterPointData(tableName, meterPointId);
                        cmd.ExecuteNonQuery();
                    }

                    // Nothing is committed until all three stages have succeeded.
                    transaction.Commit();

                }
            }
            // The trend date range cache entry is cleared after the commit, in its own call
            // outside the transaction, with the ID bound as METER_POINT_ID.
            ExecuteDelete(SqlProvider.DeleteTrendDateRangeCache(), meterPointId,id=>new List<DbParameterMapping>{DbParameterMapping.Create("METER_POINT_ID",DbType.Int32,id)});
        }

        /// <summary>
        /// Deletes data for a meterpoint for a date range. If meterpoint is null, deletes it for all meterpoints.
        /// </summary>
        /// <param name="meterPointId">The ID of the meter point.</param>
        /// <param name="periodStartUtc">The start date of the range to be deleted.</param>
        /// <param name="periodEndUtc">The end date of the range to be deleted.</param>
        /// <param name="progressIndicator">The progress indicator.</param>
        public void DeleteDataByDateRange(int? meterPointId, DateTime periodStartUtc, DateTime periodEndUtc, IProgressIndicator progressIndicator)
        {
            // With no meter point ID, the progress text says "all meter points" and no lookup is
            // made.
            string meterPointName = meterPointId.HasValue ? GetMeterPoint(meterPointId.Value).Name : "all meter points";
            string progressFormat;
            // A range from DateTime.MinValue to DateTime.MaxValue is treated as deleting
            // everything and gets a shorter message. Any other range prints both ends converted to
            // local time, while the bounds bound to SQL stay in UTC.
            if(periodStartUtc == DateTime.MinValue && periodEndUtc == DateTime.MaxValue)
                progressFormat = string.Format("Deleting all data for {0}: processing ", meterPointName);
            else
                progressFormat = string.Format("Deleting data for {0} from {1} to {2}: processing ", meterPointName, periodStartUtc.ToLocalTime(),periodEndUtc.ToLocalTime());
            using (IDbConnection connection = CreateConnection())
            {
                connection.Open();
                using (IDbTransaction transaction = connection.BeginTransaction())
                using (IDbCommand cmd = DbHelper.CreateDbCommand(connection))
                {
                    cmd.Transaction = transaction;
                    // The two date parameters are added once and stay on the reused command. Every
                    // per-table statement the provider builds therefore draws on BEGIN_DATE and
                    // END_DATE, and only CommandText changes per table.
                    cmd.AddNewParameter("BEGIN_DATE", periodStartUtc);
                    cmd.AddNewParameter("END_DATE", periodEndUtc);
                    foreach (string tableName in SqlProvider.DataTableNames)
                    {
                        if (progressIndicator != null)
                            progressIndicator.Update(progressFormat + tableName);

                        // The provider receives the nullable ID itself, so a null ID yields a
                        // statement for all meter points, as the summary describes.
                        cmd.CommandText = SqlProvider.DeleteMeterPointDataByDate(tableName,meterPointId);
                        cmd.ExecuteNonQuery();
                    }

                    transaction.Commit();

                }
            }
            // The cache is cleared after the commit. Only this meter point's entry is removed when
            // an ID was given; otherwise the entire trend date range cache is cleared.
            if(meterPointId.HasValue)
                ExecuteDelete(SqlProvider.DeleteTrendDateRangeCache(), meterPointId.Value, id => new List<DbParameterMapping> { DbParameterMapping.Create("METER_POINT_ID", DbType.Int32, id) });
            else
                ExecuteNonQuery(SqlProvider.DeleteEntireTrendDateRangeCache());
        }

        /// <summary>
        /// Maps the meter point through ToMeterPointUpdateParams and runs the provider's update
        /// statement. It takes no connection or transaction argument, unlike the inserts in
        /// InsertNewConfig.
        /// </summary>
        public void UpdateMeterPoint(MeterPoint meterPoint)
        {
            ExecuteUpdate(SqlProvider.UpdateMeterPoint(), meterPoint, ToMeterPointUpdateParams);
        }

        /// <summary>
        /// Inserts the meter point and returns its new ID. The ID is read back by name and service
        /// provider within the same transaction, so the uncommitted row can be found.
        /// </summary>
        public int CreateMeterPoint(MeterPoint meterPoint)
        {
            using (IDbConnection connection = CreateConnection())
            {
                connection.Open();
                using (IDbTransaction transaction = connection.BeginTransaction())
                {
                    ExecuteInsert(SqlProvider.CreateMeterPoint(), meterPoint, ToMeterPointInsertParams, connection, transaction);

                    // Grab MeterPointID from DB.
                    int? ID = GetMeterPointIDByName(connection, transaction, meterPoint.Name,meterPoint.ServiceProviderId);
                    // If no row matches, ID is null and .Value throws InvalidOperationException
                    // before Commit is reached, so the insert is not committed.
                    int ID2 = ID.Value;
                    transaction.Commit();
                    return ID2;
                }
            }
        }

        /// <summary>
        /// The MeterPoint exists only to carry the name and service provider through
        /// ToMeterPointNameParams. A count above zero from the provider's query means the name is
        /// taken for that service provider.
        /// </summary>
        public bool MeterPointWithNameExists(string name, int serviceProviderId)
        {
            var meterPoint = new MeterPoint{Name = name, ServiceProviderId = serviceProviderId};
            return ExecuteScalar<MeterPoint, int>(SqlProvider.GetNumberOfMeterPointsWithName(), meterPoint, ToMeterPointNameParams)>0;
        }

        public List<MeterPoint> GetMeterMeterPoints(int meterId)
        {
            // The meter ID is bound through ToMeterMeterPointsParams, and every matching row maps
            // through ToMeterPoint.
            return ExecuteReader(SqlProvider.GetMeterMeterPoints(), meterId, ToMeterMeterPointsParams,ToMeterPoint);
        }

        public MeterPoint GetMeterPoint(int meterPointId)
        {
            // The ID goes into the provider's statement text. The merge and both delete methods
            // call this only to read Name for their progress text.
            return ExecuteReaderSingle(SqlProvider.GetMeterPoint(meterPointId), ToMeterPoint);
        }

        public MeterPoint GetMeterPoint(string meterPointName, int serviceProviderId)
        {
            var meterPoint = new MeterPoint {Name = meterPointName, ServiceProviderId = serviceProviderId};
            // The lookup key is name plus service provider, the same key InsertNewConfig uses to
            // match uploaded meter points.
            return ExecuteReaderSingle(SqlProvider.GetMeterPointByName(), meterPoint,ToMeterPointNameParams, ToMeterPoint);
        }

        public MeterPoint GetConnectedMeterPoint(string meterPointName,int serviceProviderId)
        {
            var meterPoint = new MeterPoint {Name = meterPointName, ServiceProviderId = serviceProviderId};
            // Uses the same name and service provider key as GetMeterPoint(string, int), but the
            // provider's connected-meter-point statement decides which rows qualify.
            return ExecuteReaderSingle(SqlProvider.GetConnectedMeterPointByName(), meterPoint, ToMeterPointNameParams, ToMeterPoint);
        }

        /// <summary>
        /// Inserts a new meter point configuration
        /// </summary>
        /// <param name="meterPoints">The MeterPoints to be added.</param>
        /// <param name="configs">The configs to be added.</param>
        /// <param name="meterSerialNumber">The serial number of the meter being % associated with these configurations</param>
        /// <param name="meterId">The meter ID.</param>
        /// <param name="meterpointsHighwater">The last upload's meterpoints highwater ID</param>
        /// <param name="configurationsHighwater">The last upload's configuration highwater mark.</param>
        /// <param name="metaDatabaseId">The meta database id. (if null leaves unchanged)</param>
        /// <param name="currentMeterConfigs">The current meter configurations.</param>
        /// <returns>New highwater mark</returns>
        public Tuple<int, int> InsertNewConfig(MeterPointsMeterTable meterPoints, InstrumentConfigurationMeterTable configs, 
            string meterSerialNumber,int meterId, int meterpointsHighwater, int configurationsHighwater, string metaDatabaseId,MeterConfig[] currentMeterConfigs)
        {
            // Calls that lock on the same object run one at a time. So the meter point upserts,
            // configuration inserts and highwater updates of two uploads cannot interleave in this
            // process.
            lock (_insertNewConfigLock)
            {
                using (IDbConnection connection = CreateConnection())
                {
                    // These running maxima start at the previous upload's marks and only grow.
                    // They are returned at the end, and are written to the meter only where they
                    // increased.
                    int metersHighwater = meterpointsHighwater;
                    int configHighwater = configurationsHighwater;
                    connection.Open();
                    // The meter is read before the transaction starts. Its ServiceProviderId
                    // scopes every meter point name lookup below and is stamped onto the current
                    // configs.
                    var meter = MetersDal.GetMeterWithSerialNumber(meterSerialNumber);
                    using (IDbTransaction transaction = connection.BeginTransaction())
                    {

                        #region MeterPoints
                        if (meterPoints != null)
                        {
                            // The MeterPointsMeterTable columns are parallel arrays indexed by i,
                            // so every column must be at least as long as MeterPointName.
                            for (int i = 0; i < meterPoints.MeterPointName.Length; i++)
                            {
                                //correct any 230V to 400V meter points
                                if (meterPoints.VoltageLevel[i] == 230)
                                    meterPoints.VoltageLevel[i] = 400;

                                // Example: with meterpointsHighwater 5 and MeterPointID values 3,
                                // 7 and 6, the maximum becomes 7, which later triggers the
                                // highwater update. If every ID is 5 or less, the value stays 5
                                // and no update is written.
                                if (metersHighwater < meterPoints.MeterPointID[i])
                                    metersHighwater = meterPoints.MeterPointID[i];

                                // The candidate combines the uploaded fields with this meter's ID
                                // and service provider. The 230-to-400 correction above already
                                // wrote into the caller's VoltageLevel array, so 400 is the value
                                // that is compared and stored.
                                var newMeterPoint = new MeterPoint
                                                        {
                                                            Name = meterPoints.MeterPointName[i],
                                                            Description = meterPoints.Description[i],
                                                            TopologyId = meterPoints.TopologyID[i],
                                                            SupplyFrequency = (SupplyFrequenciesEnum) meterPoints.SupplyFrequency[i],
                                                            VoltageLevel = meterPoints.VoltageLevel[i],
                                                            MeterId = meterId,
                                                            ServiceProviderId = meter.ServiceProviderId
                                                        };
                                // The lookup runs on the transaction's connection, so meter points
                                // inserted earlier in this loop are found. A match lends its ID to
                                // the candidate.
                                var existingMeterPoint = ExecuteReaderSingle(SqlProvider.GetMeterPointByName(), newMeterPoint, ToMeterPointNameParams,
                                                                             ToMeterPoint, connection, transaction);
                                if (existingMeterPoint != null) newMeterPoint.Id = existingMeterPoint.Id;

                                // Only a change in topology, supply frequency or voltage level
                                // updates an existing meter point here. Its description can still
                                // change later, in the configuration stage.
                                if (existingMeterPoint != null && (existingMeterPoint.TopologyId != newMeterPoint.TopologyId
                                    || existingMeterPoint.SupplyFrequency != newMeterPoint.SupplyFrequency || existingMeterPoint.VoltageLevel != newMeterPoint.VoltageLevel))
                                {   
                                    _logger.Warn("Meter point properties changed: TopologyId [{0}] > [{1}], SupplyFrequency [{2}] > [{3}], VoltageLevel [{4}] > [{5}]",existingMeterPoint.TopologyId,newMeterPoint.TopologyId,existingMeterPoint.SupplyFrequency,newMeterPoint.SupplyFrequency,existingMeterPoint.VoltageLevel,newMeterPoint.VoltageLevel);
                                    existingMeterPoint.TopologyId = newMeterPoint.TopologyId;
                                    existingMeterPoint.SupplyFrequency = newMeterPoint.SupplyFrequency;
                                    existingMeterPoint.VoltageLevel = newMeterPoint.VoltageLevel;
                                    // The existing record keeps its meter ID and other fields,
                                    // with only the three changed properties overwritten before
                                    // saving.
                                    UpdateMeterPoint(existingMeterPoint);
                                }
                                // A new meter point is inserted inside the transaction, but its ID
                                // is not read back, so newMeterPoint.Id stays unset for it.
                                if(existingMeterPoint == null)
                                {
                                    // Adding a new meter point
                                    ExecuteInsert(SqlProvider.CreateMeterPoint(), newMeterPoint,
                                                  ToMeterPointInsertParams, connection, transaction);

                                    _logger.Info("Inserted new meter point '{0}' for '{1}'.",newMeterPoint.Name,meterSerialNumber);
                                }
                                // Each pass stamps every non-null current config with the meter's
                                // ServiceProviderId. Only a config whose meter point name matches
                                // an already existing meter point can move that meter point.
                                foreach (var config in currentMeterConfigs)
                                {
                                    if (null != config)
                                    {
                                        config.ServiceProviderId = meter.ServiceProviderId;
                                    }
                                    if (config != null && config.MeterPointName == newMeterPoint.Name && null != existingMeterPoint)
                                    {
                                        // An existing meter point attached to a different meter is
                                        // moved with RelocateMeterpoint, while one attached to no
                                        // meter goes through the provider's relocate statement
                                        // below.
                                        if(existingMeterPoint.MeterId != null)
                                        {
                                            if(existingMeterPoint.MeterId != meterId)
                                            {
                                                RelocateMeterpoint(existingMeterPoint.Name, existingMeterPoint.ServiceProviderId, meterId);
                                            }
                                        }
                                        else if (existingMeterPoint.MeterId == null)
                                        {
                                            // newMeterPoint.Id here is the existing meter point's
                                            // ID, copied in above.
                                            ExecuteScalar<object>(SqlProvider.RelocateMeterPoint(newMeterPoint.Id, meterId));
                                        }
                                    }
                                }
                            }

                            // The meter's meter point highwater is written only when some row
                            // raised it, using a command enlisted in the upload transaction.
                            if (metersHighwater > meterpointsHighwater)
                            {
                                using (IDbCommand cmd = DbHelper.CreateDbCommand(connection))
                                {
                                    cmd.CommandText = SqlProvider.UpdateMeterMeterPointsHighwater(meterId, metersHighwater);
                                    cmd.Transaction = transaction;
                                    cmd.ExecuteNonQuery();
                                }
                            }
                        }
                        #endregion

                        #region Instrument Configurations
                        // A null configs leaves instrument configurations and their highwater
                        // untouched.
                        if (configs != null)
                        {
                            using (IDbCommand cmd = DbHelper.CreateDbCommand(connection))
                            {
                                // The insert command is built once, with parameters added in the
                                // order METER_ID, INSTRUMENT_CONFIG_KEY, METER_POINT_ID,
                                // INSERT_TIME, CONFIGURATION. The loop sets them by indexes 1 to
                                // 4, so this order must stay in step with those indexes.
                                cmd.CommandText = SqlProvider.InsertInstrumentConfig();
                                // METER_ID keeps the same value for every row, while the other
                                // four start as placeholders that each row overwrites.
                                cmd.AddNewParameter("METER_ID", DbType.Int32, meterId);
                                cmd.AddNewParameter("INSTRUMENT_CONFIG_KEY", DbType.StringFixedLength, null);
                                cmd.AddNewParameter("METER_POINT_ID", DbType.Int32, 0);
                                cmd.AddNewParameter("INSERT_TIME", DateTime.UtcNow);
                                cmd.AddNewParameter("CONFIGURATION", null);
                                string configuration;
                                cmd.Transaction = transaction;
                                // The configuration columns are parallel arrays indexed by i, and
                                // the loop length comes from LocalConfigId.
                                for (int i = 0; i < configs.LocalConfigId.Length; i++)
                                {
                                    // Rows with a null key or a local ID of zero are skipped
                                    // entirely and never raise the highwater.
                                    if (configs.ConfigKey[i] != null && configs.LocalConfigId[i] != 0)
                                    {
                                        // The highwater counts every keyed row with a non-zero
                                        // local ID, even one that is later skipped because its
                                        // MeterConfig is null or its key is already stored.
                                        if (configHighwater < configs.LocalConfigId[i])
                                            configHighwater = configs.LocalConfigId[i];

                                        if (configs.MeterConfig[i] != null)
                                        {
                                            using (IDbCommand cmd2 = DbHelper.CreateDbCommand(connection))
                                            {
                                                cmd2.Transaction = transaction;
                                                // A second command counts stored configurations with
                                                // this key. It is enlisted in the same transaction,
                                                // so keys inserted earlier in this loop are counted
                                                // too.
                                                cmd2.CommandText = SqlProvider.GetInstrumentConfigCount();
                                                cmd2.AddNewParameter("INSTRUMENT_CONFIG_KEY", configs.ConfigKey[i]);
                                                // A count above zero means the key is already stored
                                                // and the row is skipped, so a configuration is
                                                // inserted only when the count is zero.
                                                bool configUnchanged = Convert.ToInt32(cmd2.ExecuteScalar()) != 0;
                                                if (!configUnchanged)
                                                {
                                                    // The target meter point is resolved by the row's
                                                    // name and the meter's service provider inside the
                                                    // transaction, so a meter point created in the stage
                                                    // above is found.
                                                    var meterPoint = new MeterPoint { Name = configs.MeterPointName[i], ServiceProviderId = meter.ServiceProviderId };
                                                    var meterpoint =
                                                        ExecuteReaderSingle<MeterPoint, MeterPoint>(SqlProvider.GetMeterPointByName(), meterPoint, ToMeterPointNameParams, ToMeterPoint, connection, transaction);
                                                    // A missing meter point throws, ending the upload
                                                    // before Commit, so nothing enlisted in the
                                                    // transaction is committed.
                                                    if(meterpoint == null)
                                                        throw new Exception("Meterpoint " + meterPoint.Name + " not found while trying to insert configuration for it");

                                                    configuration = configs.Config[i];
                                                    ((IDbDataParameter)cmd.Parameters[1]).Value = configs.ConfigKey[i];

                                                    ((IDbDataParameter)cmd.Parameters[2]).Value = meterpoint.Id;
                                                    ((IDbDataParameter)cmd.Parameters[3]).Value = configs.Timestamp[i];
                                                    ((IDbDataParameter)cmd.Parameters[4]).Value = configuration;
                                                    // The insert uses the values just set at indexes 1
                                                    // to 4, while METER_ID at index 0 still holds the
                                                    // meter's ID.
                                                    cmd.ExecuteNonQuery();

                                                    // A metering config row for this meter point is
                                                    // built from the parsed configuration and inserted
                                                    // in the transaction. Its returned ID is then set on
                                                    // each monitor row.
                                                    var parsedConfig = configs.MeterConfig[i];
                                                    var dbConfig = MeteringConfig.Create<MeteringConfigExt>(parsedConfig, meterpoint.Id);
                                                    dbConfig.MeteringConfigID = MeteringConfigDal.InsertMeteringConfig(dbConfig, connection, transaction);
                                                    // The monitor definition lookup is fetched for every
                                                    // inserted configuration and indexed by each
                                                    // monitor's ID.
                                                    var monitorDefs = MonitorsDal.GetMonitorDefLookup();
                                                    foreach (var monitor in parsedConfig.GetAllMonitors())
                                                    {
                                                        var monitorDef = monitorDefs[monitor.ID];
                                                        var monitorConfig = monitor.ToMeterMonitor(dbConfig,parsedConfig,monitorDef);
                                                        monitorConfig.MeteringConfigId = dbConfig.MeteringConfigID;
                                                        // A monitor not yet stored is inserted in the
                                                        // transaction; if that insert throws, the exception
                                                        // is caught and the monitor is updated instead. A
                                                        // monitor that already exists is updated directly.
                                                        if(!MeterMonitorsDal.CheckMeterMonitorExists(monitorConfig))
                                                        {
                                                            try
                                                            {
                                                                monitorConfig.MeterMonitorId = MeterMonitorsDal.InsertMeterMonitor(monitorConfig, connection, transaction);
                                                                

                                                            } catch
                                                            {
                                                                MeterMonitorsDal.UpdateMeterMonitors(monitorConfig);
                                                                
                                                            }
                                                        } else
                                                        {
                                                            MeterMonitorsDal.UpdateMeterMonitors(monitorConfig);
                                                        }
                                                        
                                                    }
                                                    // The meter point's description follows the parsed
                                                    // configuration, and is overwritten and saved
                                                    // whenever the two differ.
                                                    if(meterpoint.Description != parsedConfig.Description)
                                                    {
                                                        meterpoint.Description = parsedConfig.Description;
                                                        UpdateMeterPoint(meterpoint);
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }

                                // As with meter points, the configurations highwater is written
                                // only when it rose above the value passed in.
                                if (configHighwater > configurationsHighwater)
                                {
                                    using (IDbCommand highwaterCmd = DbHelper.CreateDbCommand(connection))
                                    {
                                        highwaterCmd.CommandText = SqlProvider.UpdateMeterConfigurationsHighwater(meterId, configHighwater);
                                        highwaterCmd.Transaction = transaction;
                                        highwaterCmd.ExecuteNonQuery();
                                    }
                                }

                            }
                        }
                        #endregion

                        #region Meta Database ID
                        // A null metaDatabaseId leaves the meter's stored meta database ID
                        // unchanged. Any other value, including an empty string, is bound as
                        // META_DB_ID.
                        if(metaDatabaseId != null)
                        {
                            using (IDbCommand cmd = DbHelper.CreateDbCommand(connection))
                            {
                                cmd.CommandText = SqlProvider.UpdateMeterMetaDatabaseId(meterId);
                                cmd.AddNewParameter("META_DB_ID", metaDatabaseId);
                                cmd.Transaction = transaction;
                                cmd.ExecuteNonQuery();
                            }
                        }
                        #endregion

                        // Everything enlisted in the transaction is committed together, and only
                        // after all three stages have completed.
                        transaction.Commit();
                        // The tuple holds the meter point highwater first and the configurations
                        // highwater second, and each is at least the value passed in.
                        return Tuple.Create(metersHighwater, configHighwater);
                    }
                }
            }
        }

        /// <summary>
        /// Checks each config's meter point by name and the config's own ServiceProviderId. It
        /// returns true as soon as one meter point has been created or relocated, leaving later
        /// configs unchecked. False means every meter point exists and is assigned to meterId.
        /// </summary>
        public bool ValidateMeterpointLocations(int meterId, MeterConfig[] meterConfigs)
        {
            MetersDal.GetMeter(meterId);
            using (IDbConnection connection = CreateConnection())
            {
                connection.Open();
                using (IDbCommand cmd = DbHelper.CreateDbCommand(connection))
                {
                    // Both parameters are created without values and set by index 0 and 1 in the
                    // loop. The count query and the meter ID query share them.
                    cmd.AddNewParameter("METER_POINT_NAME");
                    cmd.AddNewParameter("SERVICE_PROVIDER_ID");

                    foreach (var config in meterConfigs)
                    {
                        cmd.CommandText = SqlProvider.CheckMeterPointExistsByName();
                        ((IDbDataParameter)cmd.Parameters[0]).Value = config.MeterPointName;
                        ((IDbDataParameter)cmd.Parameters[1]).Value = config.ServiceProviderId;
                        int numMeterpoints = Convert.ToInt32(cmd.ExecuteScalar());
                        if (numMeterpoints == 0)
                        {
                            _logger.Warn("Meter point '{0}' not in database",config.MeterPointName);
                            // CreateMeterPoint opens its own connection and transaction, separate
                            // from this command's connection.
                            CreateMeterPoint(MeterPoint.CreateFromConfig(config, meterId));
                            _logger.Info("Created meter point '{0}'", config.MeterPointName);
                            return true;
                        } else
                        {
                            // Check to see if meterpoint is in the correct meter - it might have been located on a different one.
                            cmd.CommandText = SqlProvider.GetMeterIdByMeterPointName();
                            var meterIdMeterIsAssignedTo = cmd.ExecuteScalar();
                            // A null result, a database NULL or a different meter ID all count as
                            // assigned elsewhere. For example, a stored meter ID of 12 checked
                            // against meterId 15 relocates the meter point to 15.
                            if(meterIdMeterIsAssignedTo == null || meterIdMeterIsAssignedTo == DBNull.Value || Convert.ToInt32(meterIdMeterIsAssignedTo) != meterId)
                            {
                                RelocateMeterpoint(config.MeterPointName, config.ServiceProviderId, meterId);
                                return true;
                            }
                        }
                    }
                }
            }
            return false;
        }
        /// <summary>
        /// Works like ValidateMeterpointLocations but checks every non-null config instead of
        /// stopping at the first change. It returns whether at least one meter point was created or
        /// relocated.
        /// </summary>
        public bool CreateOrRelocateMeterPointsIfNecessary(int meterId, MeterConfig[] meterConfigs)
        {

            // Counts creations plus relocations, and only whether the count is above zero is
            // returned.
            int metered = 0;
            var meter = MetersDal.GetMeter(meterId);
            using (IDbConnection connection = CreateConnection())
            {
                connection.Open();
                using (IDbCommand cmd = DbHelper.CreateDbCommand(connection))
                {
                    cmd.AddNewParameter("METER_POINT_NAME");
                    cmd.AddNewParameter("SERVICE_PROVIDER_ID");

                    // Null entries in meterConfigs are skipped.
                    foreach (var config in meterConfigs.Where(config => config != null))
                    {
                        cmd.CommandText = SqlProvider.CheckMeterPointExistsByName();
                        ((IDbDataParameter)cmd.Parameters[0]).Value = config.MeterPointName;
                        ((IDbDataParameter)cmd.Parameters[1]).Value = meter.ServiceProviderId;
                        // The existence check binds the meter's ServiceProviderId, while the
                        // relocation call below passes the config's own ServiceProviderId.
                        int numMeterpoints = Convert.ToInt32(cmd.ExecuteScalar());
                        
                        if (numMeterpoints == 0)
                        {
                            _logger.Warn("Meter point '{0}' not in database",config.MeterPointName);
                            // Each creation runs in its own transaction through CreateMeterPoint
                            // and counts once.
                            CreateMeterPoint(MeterPoint.CreateFromConfig(config, meterId));
                            _logger.Info("Created meter point '{0}'", config.MeterPointName);
                            metered++;
                        }
                        else
                        {
                            // Check to see if meterpoint is in the correct meter - it might have been located on a different one.
                            cmd.CommandText = SqlProvider.GetMeterIdByMeterPointName();
                            var meterIdMeterIsAssignedTo = cmd.ExecuteScalar();
                            // As in ValidateMeterpointLocations, a NULL or different assigned
                            // meter ID triggers relocation to meterId.
                            if (meterIdMeterIsAssignedTo == null || meterIdMeterIsAssignedTo == DBNull.Value || Convert.ToInt32(meterIdMeterIsAssignedTo) != meterId)
                            {
                                RelocateMeterpoint(config.MeterPointName, config.ServiceProviderId, meterId);
                                metered++;
                            }


                        }
                    }

                }
                
            }
            // Example: with three configs, where one meter point is created, one is relocated and
            // one is already correct, metered ends at 2 and the result is true.
            return metered > 0;
        }
    }
}
