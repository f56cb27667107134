using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Data;
using System.Linq;
using Osprey.Common.DataContracts;
using Osprey.Common.DataContracts.Extensions;
using Osprey.Common.Helpers;
using Osprey.Common.Interfaces.DataAccess;
using Osprey.Common.Interfaces.Providers;
using Osprey.Common.Interfaces.Services;
using PQDif.Codec;
using PQDif.Data;

namespace Osprey.Common.DataAccess
{
    /// <summary>
    /// Reads a PQDIF file (PQDif PQDifCodec) into the server database: the ten-minute trends of each
    /// PQDIF meter point into MDATA_10M and its events into MDATA_EVENTS (the columns
    /// PQDifExportDal writes from), in one transaction per file. Observations the decoder lists as
    /// events without a disturbance category (the trends' own) are not events. The meter-point index maps the
    /// position of a PQDIF meter point in the file to (meter point id, metering configuration id);
    /// a PQDIF meter point without an entry is not imported.
    /// </summary>
    [Export(typeof(IPQDifImportDal))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public class PQDifImportDal : DalBase<IOspreySqlProvider>, IPQDifImportDal
    {
        [Import(typeof(IOspreySqlProvider))]
        public override IOspreySqlProvider SqlProvider { get; set; }

        [Import(typeof(IMeterPointsDal))]
        public IMeterPointsDal MeterPointsDal { get; set; }

        [Import(typeof(IMeteringConfigDal))]
        public IMeteringConfigDal MeteringConfigDal { get; set; }

        /// <summary>
        /// Imports every trend and event of the mapped PQDIF meter points, with no segment and no
        /// date limits.
        /// </summary>
        public void ImportPQDif(string fileFullName, Dictionary<int, Tuple<int, int>> meterPointIndexIds, IProgressIndicator progressIndicator = default)
        {
            Import(fileFullName, meterPointIndexIds, null, null, null, progressIndicator);
        }

        /// <summary>
        /// The rows are written with segment segId (none when null).
        /// </summary>
        public void ImportPQDif(string fileFullName, Dictionary<int, Tuple<int, int>> meterPointIndexIds, int? segId, IProgressIndicator progressIndicator = default)
        {
            Import(fileFullName, meterPointIndexIds, segId, null, null, progressIndicator);
        }

        /// <summary>
        /// Keeps only trends whose timestamp, and events whose end timestamp, lie between fromDate
        /// and toDate, both ends included. A null bound leaves that side open.
        /// </summary>
        public void ImportPQDif(string fileFullName, Dictionary<int, Tuple<int, int>> meterPointIndexIds, DateTime? fromDate, DateTime? toDate, IProgressIndicator progressIndicator = default)
        {
            Import(fileFullName, meterPointIndexIds, null, fromDate, toDate, progressIndicator);
        }

        /// <summary>
        /// Each PQDIF meter point goes to the meter point of its name (service provider 0), created
        /// from the PQDIF meter point when there is none, with that meter point's newest metering
        /// configuration (0 when none). Entries already in the given map are kept; with
        /// deleteExistingMatches the PQDIF meter points that match an existing meter point are
        /// removed from the map instead, so only new meter points are imported.
        /// </summary>
        public Dictionary<int, Tuple<int, int>> SetupDefaultMeterPointIndex(List<PQDifMeterPointRecord> pqDifMeterPointRecords, Dictionary<int, Tuple<int, int>> meterPointIndexIds = null, bool deleteExistingMatches = false)
        {
            // A map passed in is changed in place and also returned. Without one, a new map is
            // built.
            var map = meterPointIndexIds ?? new Dictionary<int, Tuple<int, int>>();
            for (var index = 0; index < pqDifMeterPointRecords.Count; index++)
            {
                var record = pqDifMeterPointRecords[index];
                // Keys are positions in this list. Import reads them as positions in the records
                // decoded from the file, so the list has to be in that order.
                var existing = MeterPointsDal.GetMeterPointIDByName(record.MeterPointName, 0);
                // Removal comes before the ContainsKey check, so with deleteExistingMatches even
                // an entry the caller supplied for an existing meter point is dropped.
                if (existing.HasValue && deleteExistingMatches)
                {
                    map.Remove(index);
                    continue;
                }

                // Caller-supplied entries win: for them no meter point is created and no
                // configuration is looked up.
                if (map.ContainsKey(index))
                    continue;

                // A meter point is created only when none has this name. The description falls
                // back to the name when there is no serial number. The enum casts carry the PQDIF
                // numeric values over unchanged.
                var meterPointId = existing ?? MeterPointsDal.CreateMeterPoint(new MeterPoint
                {
                    Name = record.MeterPointName,
                    Description = record.InstrumentSerialNumber ?? record.MeterPointName,
                    TopologyId = (int)record.Topology,
                    SupplyFrequency = (SupplyFrequenciesEnum)(int)record.Frequency,
                    VoltageLevel = (int)record.VoltageLevel
                });
                var config = MeteringConfigDal.GetMeteringConfigForMeterPoint(meterPointId);
                // A meter point without a metering configuration gets configuration id 0. Import
                // reads only Item1; the configuration id is kept for the caller.
                map[index] = Tuple.Create(meterPointId, config?.MeteringConfigID ?? 0);
            }
            return map;
        }

        /// <summary>
        /// The whole file is decoded before the connection opens. All rows go into one transaction,
        /// and it is committed only after the last meter point. If any insert throws, the
        /// transaction is disposed uncommitted and nothing from the file stays.
        /// </summary>
        private void Import(string fileFullName, Dictionary<int, Tuple<int, int>> meterPointIndexIds, int? segId, DateTime? fromDate, DateTime? toDate, IProgressIndicator progress)
        {
            progress?.Update("Decoding " + fileFullName);
            var records = PQDifCodec.Decode(fileFullName);
            // Bounds are compared as given, with no time-zone conversion. With fromDate 01:00 and
            // toDate 02:00, a trend at 02:00 is taken and one at 02:00:01 is not.
            bool InRange(DateTime timestamp) => (!fromDate.HasValue || timestamp >= fromDate) && (!toDate.HasValue || timestamp <= toDate);

            using (var connection = CreateConnection())
            {
                connection.Open();
                using (var transaction = connection.BeginTransaction())
                {
                    // The column list is read once per file, inside the same transaction, and
                    // reused for every trend row.
                    var trendColumns = Columns(connection, transaction, "MDATA_10M");
                    // Keys outside the decoded records are skipped rather than throwing.
                    foreach (var entry in meterPointIndexIds.Where(e => e.Key >= 0 && e.Key < records.Count))
                    {
                        var record = records[entry.Key];
                        var meterPointId = entry.Value.Item1;
                        progress?.Update("Importing " + record.MeterPointName);
                        foreach (var trend in record.TenMinTrend.TrendRecords.Where(t => InRange(t.Timestamp)))
                            InsertTrend(connection, transaction, meterPointId, segId, trend, trendColumns);
                        // A null Category marks the trend's own observations. Events are filtered
                        // on their end time, which is also their key.
                        foreach (var pqdifEvent in record.Events.Where(e => e.Category != null && InRange(e.EndTimestamp)))
                            InsertEvent(connection, transaction, meterPointId, segId, pqdifEvent);
                    }
                    transaction.Commit();
                }
            }
        }

        /// <summary>
        /// FIRST 0 returns no rows, but the reader still reports every column of the table. Names
        /// are matched ignoring case.
        /// </summary>
        private static ISet<string> Columns(IDbConnection connection, IDbTransaction transaction, string table)
        {
            using (var command = connection.CreateDbCommand())
            {
                command.Transaction = transaction;
                command.CommandText = $"SELECT FIRST 0 * FROM {table}";
                using (var reader = command.ExecuteReader())
                    return new HashSet<string>(Enumerable.Range(0, reader.FieldCount).Select(reader.GetName), StringComparer.OrdinalIgnoreCase);
            }
        }

        private static void InsertTrend(IDbConnection connection, IDbTransaction transaction, int meterPointId, int? segId, PQDifTrendRecord trend, ISet<string> columns)
        {
            // Only values that have a column in MDATA_10M and are not null are written. Because
            // UPDATE only touches listed columns, a re-import never blanks a stored value.
            var values = PQDifTrendColumns.Values(trend, columns).Where(v => v.Item2.HasValue).ToList();
            using (var command = connection.CreateDbCommand())
            {
                command.Transaction = transaction;
                // UPDATE OR INSERT keyed on (METER_POINT_ID, TIMESTAMP_UTC): importing the same
                // file again updates the rows instead of adding new ones.
                command.CommandText = "UPDATE OR INSERT INTO MDATA_10M (TIMESTAMP_UTC, MEASUREMENT_DATE_UTC, METER_POINT_ID, SEG_ID" +
                                      string.Concat(values.Select(v => ", " + v.Item1)) + ") VALUES (@TIMESTAMP_UTC, @MEASUREMENT_DATE_UTC, @METER_POINT_ID, @SEG_ID" +
                                      string.Concat(values.Select(v => ", @" + v.Item1)) + ") MATCHING (METER_POINT_ID, TIMESTAMP_UTC)";
                // TIMESTAMP_UTC holds the Int64 form from DuoData.ConvertTimestamp and is the key.
                // MEASUREMENT_DATE_UTC holds the same instant as a DateTime.
                command.AddNewParameter("TIMESTAMP_UTC", DbType.Int64, DuoData.ConvertTimestamp(trend.Timestamp));
                command.AddNewParameter("MEASUREMENT_DATE_UTC", DbType.DateTime, trend.Timestamp);
                command.AddNewParameter("METER_POINT_ID", DbType.Int32, meterPointId);
                // The cast to object lets ?? pick DBNull.Value, so a null segId is written as SQL
                // NULL.
                command.AddNewParameter("SEG_ID", DbType.Int32, (object)segId ?? DBNull.Value);
                foreach (var value in values)
                    command.AddNewParameter(value.Item1, DbType.Double, value.Item2.Value);
                command.ExecuteNonQuery();
            }
        }

        private static void InsertEvent(IDbConnection connection, IDbTransaction transaction, int meterPointId, int? segId, PQDifEventRecord pqdifEvent)
        {
            // Events are keyed on their end timestamp; the start is kept in START_TIMESTAMP_UTC.
            long start = DuoData.ConvertTimestamp(pqdifEvent.StartTimestamp), end = DuoData.ConvertTimestamp(pqdifEvent.EndTimestamp);
            using (var command = connection.CreateDbCommand())
            {
                command.Transaction = transaction;
                // Events of different monitors ending at the same instant stay separate rows.
                // Another event with the same meter point, end time and monitor replaces the row.
                command.CommandText = "UPDATE OR INSERT INTO MDATA_EVENTS (TIMESTAMP_UTC, MEASUREMENT_DATE_UTC, METER_POINT_ID, SEG_ID, MONITOR_ID, START_TIMESTAMP_UTC, " +
                                      "DURATION, MIN1, MAX1, START_PRE_STORE_TIME, START_POST_STORE_TIME, STOP_PRE_STORE_TIME, STOP_POST_STORE_TIME) VALUES " +
                                      "(@TIMESTAMP_UTC, @MEASUREMENT_DATE_UTC, @METER_POINT_ID, @SEG_ID, @MONITOR_ID, @START_TIMESTAMP_UTC, @DURATION, @MIN1, @MAX1, " +
                                      "@START_PRE_STORE_TIME, @START_POST_STORE_TIME, @STOP_PRE_STORE_TIME, @STOP_POST_STORE_TIME) MATCHING (METER_POINT_ID, TIMESTAMP_UTC, MONITOR_ID)";
                command.AddNewParameter("TIMESTAMP_UTC", DbType.Int64, end);
                command.AddNewParameter("MEASUREMENT_DATE_UTC", DbType.DateTime, pqdifEvent.EndTimestamp);
                command.AddNewParameter("METER_POINT_ID", DbType.Int32, meterPointId);
                command.AddNewParameter("SEG_ID", DbType.Int32, (object)segId ?? DBNull.Value);
                command.AddNewParameter("MONITOR_ID", DbType.Int32, (int)pqdifEvent.Monitor);
                command.AddNewParameter("START_TIMESTAMP_UTC", DbType.Int64, start);
                // Duration is stored in seconds; for example, 1500 ms is stored as 1.5.
                command.AddNewParameter("DURATION", DbType.Double, pqdifEvent.Duration.TotalSeconds);
                // Magnitudes may be absent and are then stored as NULL.
                command.AddNewParameter("MIN1", DbType.Double, (object)pqdifEvent.MinMagnitude ?? DBNull.Value);
                command.AddNewParameter("MAX1", DbType.Double, (object)pqdifEvent.MaxMagnitude ?? DBNull.Value);
                command.AddNewParameter("START_PRE_STORE_TIME", DbType.Int64, DuoData.ConvertTimestamp(pqdifEvent.PreStartTimestamp));
                command.AddNewParameter("START_POST_STORE_TIME", DbType.Int64, DuoData.ConvertTimestamp(pqdifEvent.PostStartTimestamp));
                command.AddNewParameter("STOP_PRE_STORE_TIME", DbType.Int64, DuoData.ConvertTimestamp(pqdifEvent.PreEndTimestamp));
                command.AddNewParameter("STOP_POST_STORE_TIME", DbType.Int64, DuoData.ConvertTimestamp(pqdifEvent.PostEndTimestamp));
                command.ExecuteNonQuery();
            }
        }
    }
}
