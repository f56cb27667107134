/*
 * Reads and writes meter monitor rows, which tie a monitor to a metering configuration with
 * thresholds and durations. Every public method asks the imported SqlProvider for the SQL text,
 * then passes it, with an input value and a static mapper, to the DalBase Execute helpers. Insert
 * and update store the scalar columns and also a JSON copy of the whole MeterMonitor. Reads
 * rebuild each monitor from that JSON, take the row id from its own column, and fall back to the
 * id columns alone when the JSON cannot be turned back into a MeterMonitor. SqlProvider must be
 * set before any call.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Data;
using System.Linq;
using Newtonsoft.Json;
using Osprey.Common.Data;
using Osprey.Common.DataAccess;
using Osprey.Common.DataContracts;
using Osprey.Common.DataContracts.Extensions;
using Osprey.Common.Helpers;
using Osprey.Common.Interfaces.DataAccess;
using Osprey.Common.Interfaces.Providers;
using DbTypes = Osprey.Common.Interfaces.Providers.DbTypes;

namespace Osprey.Common.DataAccess
{
    /// <summary>
    /// Exported through MEF under IMeterMonitorsDal; NonShared means each import gets its own
    /// instance, with its own imported SqlProvider.
    /// </summary>
    [Export(typeof(IMeterMonitorsDal))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public class MeterMonitorsDal : DalBase<IOspreySqlProvider>,
                                    IMeterMonitorsDal
    {
        /// <summary>
        /// Filled in by MEF composition; every method reads SQL text and DbType from it, so an
        /// instance built by hand without setting it fails on first use.
        /// </summary>
        [Import(typeof(IOspreySqlProvider))]
        public override IOspreySqlProvider SqlProvider { get; set; }

        /// <summary>
        /// Returns all monitors for one metering config, bound through the METERING_CONFIG_ID
        /// parameter and read row by row with ToMeterMonitors.
        /// </summary>
        public List<MeterMonitor> GetMeterMonitors(int meteringConfigId)
        {
            return ExecuteReader(SqlProvider.GetMeterMonitors(), meteringConfigId, ToGetMeterMonitorsParams, ToMeterMonitors);
        }

        /// <summary>
        /// The provider builds the SQL from the id list itself, so no parameter mapper is passed;
        /// only the row mapper is supplied.
        /// </summary>
        public List<MeterMonitor> ListMeterMonitors(IList<int> ids)
        {
            return ExecuteReader(SqlProvider.ListMeterMonitors(ids), ToMeterMonitors);
        }

        /// <summary>
        /// Uses the same query as GetMeterMonitors but keeps each row's MONITOR_GROUP_NAME, then
        /// buckets monitors by that name; rows (A,g1),(B,g2),(C,g1) give {g1:[A,C], g2:[B]}, and no
        /// rows give an empty dictionary.
        /// </summary>
        public Dictionary<string, List<MeterMonitor>> GetMeterGroupsForMeterPoint(int meteringConfigId)
        {
            var result = ExecuteReader(SqlProvider.GetMeterMonitors(), meteringConfigId, ToGetMeterMonitorsParams, ToMeterMonitorWithGroupName);
            
            var groupNames = result.Select(e => e.Item2).Distinct();
            var dictionary = new Dictionary<string, List<MeterMonitor>>();

            foreach (var groupName in groupNames)
            {
                // Each group rescans the full result list, so cost grows with rows times distinct
                // group names.
                var list = result.Where(e => e.Item2 == groupName).Select(e => e.Item1);

                dictionary.Add(groupName, list.ToList());
            }

            return dictionary;
        }

        /// <summary>
        /// Single() throws if the query returns no row or more than one, so callers get exactly one
        /// monitor or an exception.
        /// </summary>
        public MeterMonitor GetSelectedMeterMonitor(int meterMonitorId)
        {
            var result = ExecuteReader(SqlProvider.GetSelectedMeterMonitor(), meterMonitorId, ToGetSelectedMeterMonitorParams, ToMeterMonitors);

            return result.Single();
        }

        /// <summary>
        /// The check is keyed on MonitorId plus MeteringConfigId only, so "exists" means that
        /// monitor is already attached to that config, whatever its thresholds.
        /// </summary>
        public bool CheckMeterMonitorExists(MeterMonitor meterMonitorParams)
        {            
            var meterMonitorCount = ExecuteScalar<MeterMonitor, int>(SqlProvider.CheckMeterMonitorExists(),
                meterMonitorParams, ToMeterMonitorExistsParams);

            return meterMonitorCount > 0;
        }

        /// <summary>
        /// The new row's id is whatever scalar the provider's insert SQL returns.
        /// </summary>
        public int InsertMeterMonitor(MeterMonitor meterMonitor)
        {
            var meterMonitorId = ExecuteScalar<MeterMonitor, int>(SqlProvider.InsertMeterMonitor(), meterMonitor, ToMeterMonitorInsertParams);
            
            return meterMonitorId;
        }

        /// <summary>
        /// Runs on the caller's connection and transaction so the insert can commit or roll back
        /// together with other work. Oracle and other databases get the new id in different ways.
        /// </summary>
        public int InsertMeterMonitor(MeterMonitor meterMonitor, IDbConnection conn, IDbTransaction transaction)
        {
            if (SqlProvider.DbType == DbTypes.Oracle)
            {
                DbHelper.ExecuteInsert(DBName,SqlProvider.InsertMeterMonitor(), meterMonitor, ToMeterMonitorInsertParams, conn,transaction);

                // Oracle's currval is scoped to the session, so it must run on the same connection
                // right after the insert to read the id that insert just took from the sequence.
                return DbHelper.ExecuteScalar<int>("select gen_meter_monitors_id.currval from dual", conn, transaction);
            }
            else
            {
                // Outside Oracle the insert SQL itself is expected to return the new id as its
                // scalar result.
                return DbHelper.ExecuteScalar<MeterMonitor, int>(DBName, SqlProvider.InsertMeterMonitor(), meterMonitor, ToMeterMonitorInsertParams, conn, transaction);    
            }
            
        }

        public void DeleteMeterMonitor(int meterMonitorId)
        {
            ExecuteDelete(SqlProvider.DeleteMeterMonitor(), meterMonitorId, ToMeterMonitorDeleteParams);
        }

        /// <summary>
        /// Removes every monitor of one metering config, keyed by METERING_CONFIG_ID, as opposed to
        /// the single-row delete above.
        /// </summary>
        public void DeleteAllMeterMonitors(int meteringConfigId)
        {
            ExecuteDelete(SqlProvider.DeleteAllMeterMonitors(), meteringConfigId, ToMeterMonitorDeleteAllParams);
        }

        /// <summary>
        /// The JSON column is serialized again from the passed object, so it stays in step with the
        /// scalar columns written in the same update.
        /// </summary>
        public void UpdateMeterMonitors(MeterMonitor meterMonitor)
        {
            ExecuteUpdate(SqlProvider.UpdateMeterMonitor(), meterMonitor, ToMeterMonitorUpdateParams);
        }

        /// <summary>
        /// The point id and date range go into the SQL text from the provider, not into mapped
        /// parameters.
        /// </summary>
        public List<MeterMonitorActiveSpan> GetMonitorActivePeriods(int meterPointId, DateTime dateFrom, DateTime dateTo)
        {
            return ExecuteReader(SqlProvider.GetMonitorActivePeriods(meterPointId, dateFrom, dateTo), ToGetMonitorActivePeriods);
        }

        /// <summary>
        /// Rebuilds a monitor from the METER_MONITOR_JSON column, then sets IsNotifying to true on
        /// the result. Any exception while reading or deserializing falls through to a reduced
        /// object built from the id columns only.
        /// </summary>
        private static MeterMonitor ToMeterMonitors(IDataReader reader)
        {
            try
            {
                var meterMonitors = JsonConvert.DeserializeObject<MeterMonitor>(reader.GetField<string>("METER_MONITOR_JSON"));

                // The row's id column wins over any MeterMonitorId inside the JSON, which was
                // serialized when the row was written.
                meterMonitors.MeterMonitorId = reader.GetField<int>("METER_MONITOR_ID");
                
                meterMonitors.IsNotifying = true;
                
                return meterMonitors;
            }
            catch (Exception ex)
            {
                // The fallback fills only the three id fields; thresholds and durations keep their
                // default values.
                Console.WriteLine(ex);

                var meterMonitors = new MeterMonitor
                                        {
                                            MeterMonitorId = reader.GetField<int>("METER_MONITOR_ID"),
                                            MeteringConfigId = reader.GetField<int>("METERING_CONFIG_ID"),
                                            MonitorId = reader.GetField<int>("MONITOR_ID"),
                                        };

                meterMonitors.IsNotifying = true;
                
                return meterMonitors;
            }
        }

        private static Tuple<MeterMonitor, string> ToMeterMonitorWithGroupName(IDataReader reader)
        {
            var meterMonitor = ToMeterMonitors(reader);
            // Read after ToMeterMonitors and paired in a Tuple so GetMeterGroupsForMeterPoint can
            // group on Item2 and keep Item1.
            var monitorGroupName = reader.GetField<string>("MONITOR_GROUP_NAME");

            return Tuple.Create(meterMonitor, monitorGroupName);
        }

        private static IEnumerable<DbParameterMapping> ToGetMeterMonitorsParams(int meteringConfigId)
        {
            return new[]
                       {
                           DbParameterMapping.Create("METERING_CONFIG_ID",DbType.Int32,meteringConfigId)
                       };
        }

        private static IEnumerable<DbParameterMapping> ToGetSelectedMeterMonitorParams(int meterMonitorId)
        {
            return new[]
                       {
                           DbParameterMapping.Create("MONITOR_ID",DbType.Int32,meterMonitorId)
                       };
        }

        private static IEnumerable<DbParameterMapping> ToMeterMonitorExistsParams(MeterMonitor meterMonitor)
        {
            return new List<DbParameterMapping>
                       {
                           DbParameterMapping.Create("MONITOR_ID",DbType.Int32,meterMonitor.MonitorId),
                           DbParameterMapping.Create("METERING_CONFIG_ID",DbType.Int32,meterMonitor.MeteringConfigId)
                       };
        }

        /// <summary>
        /// Insert mapping: each scalar column plus an indented JSON snapshot of the whole object,
        /// including its MeterMonitorId at that moment, which later reads replace with the real row
        /// id.
        /// </summary>
        private static IEnumerable<DbParameterMapping> ToMeterMonitorInsertParams(MeterMonitor meterMonitor)
        {
            return new List<DbParameterMapping>
                       {
                           DbParameterMapping.Create("MONITOR_ID",DbType.Int32,meterMonitor.MonitorId),
                           DbParameterMapping.Create("METERING_CONFIG_ID",DbType.Int32,meterMonitor.MeteringConfigId),
                           DbParameterMapping.Create("LOWER_THRESHOLD",DbType.Decimal,meterMonitor.LowerThreshold),
                           DbParameterMapping.Create("UPPER_THRESHOLD",DbType.Decimal,meterMonitor.UpperThreshold),
                           DbParameterMapping.Create("PRE_START_DURATION",DbType.Int32,meterMonitor.PreStartDuration),
                           DbParameterMapping.Create("POST_START_DURATION",DbType.Int32,meterMonitor.PostStartDuration),
                           DbParameterMapping.Create("PRE_STOP_DURATION",DbType.Int32,meterMonitor.PreStopDuration),
                           DbParameterMapping.Create("POST_STOP_DURATION",DbType.Int32,meterMonitor.PostStopDuration),
                           DbParameterMapping.Create("METER_MONITOR_JSON",DbType.String,JsonConvert.SerializeObject(meterMonitor,Formatting.Indented))
                       };
        }

        private static IEnumerable<DbParameterMapping> ToMeterMonitorDeleteParams(int meterMonitorId)
        {
            return new List<DbParameterMapping>
                       {
                           DbParameterMapping.Create("METER_MONITOR_ID",DbType.Int32,meterMonitorId)
                       };
        }

        private static IEnumerable<DbParameterMapping> ToMeterMonitorDeleteAllParams(int meteringConfigId)
        {
            return new List<DbParameterMapping>
                       {
                           DbParameterMapping.Create("METERING_CONFIG_ID",DbType.Int32,meteringConfigId)
                       };
        }

        /// <summary>
        /// Same as the insert mapping plus METER_MONITOR_ID to select the row; the JSON is rebuilt
        /// from the current object state.
        /// </summary>
        private static IEnumerable<DbParameterMapping> ToMeterMonitorUpdateParams(MeterMonitor meterMonitor)
        {
            return new List<DbParameterMapping>
                       {
                           DbParameterMapping.Create("METER_MONITOR_ID",DbType.Int32,meterMonitor.MeterMonitorId),
                           DbParameterMapping.Create("MONITOR_ID",DbType.Int32,meterMonitor.MonitorId),
                           DbParameterMapping.Create("METERING_CONFIG_ID",DbType.Int32,meterMonitor.MeteringConfigId),
                           DbParameterMapping.Create("LOWER_THRESHOLD",DbType.Decimal,meterMonitor.LowerThreshold),
                           DbParameterMapping.Create("UPPER_THRESHOLD",DbType.Decimal,meterMonitor.UpperThreshold),
                           DbParameterMapping.Create("PRE_START_DURATION",DbType.Int32,meterMonitor.PreStartDuration),
                           DbParameterMapping.Create("POST_START_DURATION",DbType.Int32,meterMonitor.PostStartDuration),
                           DbParameterMapping.Create("PRE_STOP_DURATION",DbType.Int32,meterMonitor.PreStopDuration),
                           DbParameterMapping.Create("POST_STOP_DURATION",DbType.Int32,meterMonitor.PostStopDuration),
                           DbParameterMapping.Create("METER_MONITOR_JSON",DbType.String,JsonConvert.SerializeObject(meterMonitor,Formatting.Indented))
                       };
        }

        /// <summary>
        /// Maps columns by position rather than name, so the provider's SELECT must return them in
        /// this order. Duration is end minus start: column 4 at 10:00 and column 5 at 10:30 give 30
        /// minutes.
        /// </summary>
        private static MeterMonitorActiveSpan ToGetMonitorActivePeriods(IDataReader reader)
        {
            return new MeterMonitorActiveSpan
                       {
                           EventTypeID = reader.GetInt16(0),
                           MonitorID = reader.GetInt16(1),
                           EventTypeName = reader.GetString(2),
                           MonitorDescription = reader.GetString(3),
                           StartDate = reader.GetDateTime(4),
                           Duration = reader.GetDateTime(5) - reader.GetDateTime(4)
                       };
        }
    }
}
