using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using Osprey.Common.DataContracts;
using Osprey.Common.DataContracts.Extensions;
using Osprey.Common.Helpers;
using Osprey.Common.Interfaces.DataAccess;
using Osprey.Common.Interfaces.Providers;
using Osprey.Common.Interfaces.Services;
using PQDif.Codec;
using PQDif.Data;
using PQDif.Util;

namespace Osprey.Common.DataAccess
{
    /// <summary>
    /// Writes a meter point's stored ten-minute trends (MDATA_10M) and events (MDATA_EVENTS) as a
    /// PQDIF file (PQDif PQDifCodec), one PQDIF meter point per metering configuration of the
    /// meter point's segments, as the meter store's export (MeterDbAccess PQDIFExport) groups them.
    /// </summary>
    [Export(typeof(IPQDifExportDal))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public class PQDifExportDal : DalBase<IOspreySqlProvider>, IPQDifExportDal
    {
        /// <summary>As the meter store's export: four weeks of ten-minute records per observation.</summary>
        private const int TrendMaxRecordsPerObservation = 201600;

        [Import(typeof(IOspreySqlProvider))]
        public override IOspreySqlProvider SqlProvider { get; set; }

        [Import(typeof(IMeterPointsDal))]
        public IMeterPointsDal MeterPointsDal { get; set; }

        [Import(typeof(IMetersDal))]
        public IMetersDal MetersDal { get; set; }

        [Import(typeof(IMeteringConfigDal))]
        public IMeteringConfigDal MeteringConfigDal { get; set; }

        [Import(typeof(IMonitorsDal))]
        public IMonitorsDal MonitorsDal { get; set; }

        public void ExportPQDif(string fileFullName, int meterPointId, IProgressIndicator progressIndicator = null)
        {
            Export(fileFullName, meterPointId, null, null, null, progressIndicator);
        }

        public void ExportPQDif(string fileFullName, int meterPointId, int? segId, IProgressIndicator progressIndicator = null)
        {
            Export(fileFullName, meterPointId, segId, null, null, progressIndicator);
        }

        public void ExportPQDif(string fileFullName, int meterPointId, DateTime? fromDate, DateTime? toDate, IProgressIndicator progressIndicator = null)
        {
            Export(fileFullName, meterPointId, null, fromDate, toDate, progressIndicator);
        }

        private void Export(string fileFullName, int meterPointId, int? segId, DateTime? fromDate, DateTime? toDate, IProgressIndicator progress)
        {
            var meterPoint = MeterPointsDal.GetMeterPoint(meterPointId);
            if (meterPoint == null)
                throw new ArgumentException("No meter point with id " + meterPointId);
            // The serial is null when no meter is assigned or the meter is not found.
            var serialNumber = meterPoint.MeterId.HasValue ? MetersDal.GetMeter(meterPoint.MeterId.Value)?.SerialNumber : null;
            // ToDictionary throws on a duplicate metering config id or segment id.
            var configs = MeteringConfigDal.ListMeteringConfigsForMeterPoint(meterPointId).ToDictionary(c => c.MeteringConfigID);
            var segmentConfigs = MeterPointsDal.ListSegments(meterPointId).ToDictionary(s => s.Id, s => s.MeteringConfigId);
            // Rows without a segment, or with an unknown segment, go to the highest config id.
            // With no configs this is 0 and the record is built without a config.
            var latestConfigId = configs.Count > 0 ? configs.Keys.Max() : 0;
            var records = new Dictionary<int, PQDifMeterPointRecord>();

            // One record per config id, created at its first row. Without a config there is no
            // rated current, current is off, and EffectiveFrom stays default until filled below.
            PQDifMeterPointRecord RecordFor(int? rowSegId)
            {
                var configId = rowSegId.HasValue && segmentConfigs.TryGetValue(rowSegId.Value, out var id) ? id : latestConfigId;
                if (!records.TryGetValue(configId, out var record))
                {
                    configs.TryGetValue(configId, out var config);
                    record = new PQDifMeterPointRecord
                    {
                        MeterPointName = meterPoint.Name,
                        Topology = meterPoint.GetTopology(),
                        Frequency = (decimal)meterPoint.SupplyFrequency,
                        VoltageLevel = meterPoint.VoltageLevel,
                        RatedCurrent = (decimal?)config?.RatedCurrents?.FirstOrDefault(),
                        CurrentEnabled = config?.IsCurrentMeter ?? false,
                        EffectiveFrom = config?.CreationTime ?? default(DateTime),
                        InstrumentSerialNumber = serialNumber
                    };
                    records[configId] = record;
                }
                return record;
            }

            // A monitor id missing from the lookup gives a null monitor, and the event is named
            // after the enum value.
            var monitors = MonitorsDal.GetMonitorDefLookup();
            progress?.Update("Querying 10 Minute Trend Data");
            ReadRows("MDATA_10M", meterPointId, segId, fromDate, toDate, reader =>
            {
                var trend = PQDifTrendColumns.Read(reader);
                RecordFor(reader.GetField<int?>("SEG_ID")).TenMinTrend.TrendRecords.Add(trend);
            });

            progress?.Update("Querying Events");
            ReadRows("MDATA_EVENTS", meterPointId, segId, fromDate, toDate, reader =>
            {
                var record = RecordFor(reader.GetField<int?>("SEG_ID"));
                monitors.TryGetValue(reader.GetField<int>("MONITOR_ID"), out var monitor);
                record.Events.Add(PQDifEvents.Read(reader, monitor, (int)meterPoint.SupplyFrequency, record));
            });

            // A record without a config creation time takes its earliest trend or event time, else
            // now. Min skips nulls: a trend minimum of 08:00 and a first event at 07:50 give
            // 07:50.
            foreach (var record in records.Values.Where(r => r.EffectiveFrom == default(DateTime)))
                record.EffectiveFrom = new[] { record.TenMinTrend.TimestampMin, record.Events.Select(e => (DateTime?)e.StartTimestamp).Min() }.Min() ?? DateTime.UtcNow;

            progress?.Update("Encoding");
            File.WriteAllBytes(fileFullName, PQDifCodec.Encode(Path.GetFileName(fileFullName), records.Values, TrendMaxRecordsPerObservation));
        }

        private void ReadRows(string table, int meterPointId, int? segId, DateTime? fromDate, DateTime? toDate, Action<IDataReader> read)
        {
            using (var connection = CreateConnection())
            {
                connection.Open();
                using (var command = connection.CreateDbCommand())
                {
                    // Either bound selects by date; the missing one becomes DateTime.MinValue or
                    // MaxValue, so that side is open.
                    if (fromDate.HasValue || toDate.HasValue)
                    {
                        command.CommandText = SqlProvider.SelectMeterPointDataByDate(table, meterPointId);
                        command.AddNewParameter("BEGIN_DATE", DbType.DateTime, fromDate ?? DateTime.MinValue);
                        command.AddNewParameter("END_DATE", DbType.DateTime, toDate ?? DateTime.MaxValue);
                    }
                    else
                    {
                        command.CommandText = SqlProvider.SelectMeterPointData(table, meterPointId);
                    }

                    using (var reader = command.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            // The segment filter runs here, after all of the meter point's rows
                            // are read. With segId set, rows whose SEG_ID is NULL are skipped.
                            if (segId.HasValue && reader.GetField<int?>("SEG_ID") != segId)
                                continue;
                            read(reader);
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// The PQDIF trend record's values are the MDATA_10M columns of the same name: a four-phase
    /// value NAME[i] is column NAME_(i+1); the frequency is column FREQ.
    /// </summary>
    internal static class PQDifTrendColumns
    {
        private static readonly FieldInfo[] Fields = typeof(PQDifTrendRecord).GetFields(BindingFlags.Public | BindingFlags.Instance)
            .Where(f => f.FieldType == typeof(double?) || f.FieldType == typeof(double?[])).ToArray();

        private static string Column(FieldInfo field, int? phase)
        {
            // FREQUENCY maps to column FREQ. Index i maps to suffix i+1, so field X at index 0 is
            // column X_1.
            var name = field.Name == "FREQUENCY" ? "FREQ" : field.Name;
            return phase.HasValue ? name + "_" + (phase.Value + 1) : name;
        }

        /// <summary>Column name and value of every trend value the table has a column for.</summary>
        public static IEnumerable<Tuple<string, double?>> Values(PQDifTrendRecord record, ISet<string> columns)
        {
            foreach (var field in Fields)
            {
                if (field.FieldType == typeof(double?))
                {
                    // Values with no matching column in the table are left out.
                    if (columns.Contains(Column(field, null)))
                        yield return Tuple.Create(Column(field, null), (double?)field.GetValue(record));
                    continue;
                }

                // The array length decides how many phase columns are looked up.
                var values = (double?[])field.GetValue(record);
                for (var i = 0; i < values.Length; i++)
                    if (columns.Contains(Column(field, i)))
                        yield return Tuple.Create(Column(field, i), values[i]);
            }
        }

        public static PQDifTrendRecord Read(IDataReader reader)
        {
            // Case-insensitive lookup: two columns differing only in case make ToDictionary throw.
            // A missing column or NULL reads as null.
            var ordinals = Enumerable.Range(0, reader.FieldCount).ToDictionary(reader.GetName, i => i, StringComparer.OrdinalIgnoreCase);
            double? Value(string column) => ordinals.TryGetValue(column, out var i) && !reader.IsDBNull(i) ? Convert.ToDouble(reader.GetValue(i)) : (double?)null;

            var record = new PQDifTrendRecord { Timestamp = DuoData.ConvertTimestamp(reader.GetField<long>("TIMESTAMP_UTC")) };
            foreach (var field in Fields)
            {
                if (field.FieldType == typeof(double?))
                {
                    field.SetValue(record, Value(Column(field, null)));
                    continue;
                }

                // The record's own arrays are filled in place.
                var values = (double?[])field.GetValue(record);
                for (var i = 0; i < values.Length; i++)
                    values[i] = Value(Column(field, i));
            }
            return record;
        }
    }

    /// <summary>
    /// A stored event (MDATA_EVENTS: timestamps in microseconds, duration in seconds, the phase
    /// minima and maxima, the store windows around start and stop) as a PQDIF event record; its
    /// category is PQDifUtil's, from the monitor, the supply frequency, the residual voltage and the
    /// duration.
    /// </summary>
    internal static class PQDifEvents
    {
        public static PQDifEventRecord Read(IDataReader reader, MonitorDefinition monitor, int supplyFrequency, PQDifMeterPointRecord record)
        {
            var end = reader.GetField<long>("TIMESTAMP_UTC");
            // Without a start the event starts at its end, so the duration and the start windows
            // are 0.
            var start = reader.GetField<long?>("START_TIMESTAMP_UTC") ?? end;
            // DURATION is in seconds. The fallback converts microseconds: start 1,000,000 and end
            // 3,500,000 give 2.5 s.
            var duration = reader.GetField<double?>("DURATION") ?? (end - start) / 1e6;
            // Min and Max skip NULL phases and give null only when all three are NULL.
            var minimum = new[] { "MIN1", "MIN2", "MIN3" }.Select(c => reader.GetField<double?>(c)).Min();
            var maximum = new[] { "MAX1", "MAX2", "MAX3" }.Select(c => reader.GetField<double?>(c)).Max();
            var monitorId = reader.GetField<int>("MONITOR_ID");

            // An undefined monitor id gives the number itself as the enum name. The duration of
            // 2.5 s becomes 25,000,000 ticks.
            var pqdifEvent = new PQDifEventRecord
            {
                StartTimestamp = DuoData.ConvertTimestamp(start),
                EndTimestamp = DuoData.ConvertTimestamp(end),
                Duration = TimeSpan.FromTicks((long)(duration * TimeSpan.TicksPerSecond)),
                EffectiveFrom = record.EffectiveFrom,
                Name = monitor?.MonitorDescription ?? ((Monitors)monitorId).ToString(),
                TriggerType = ((Monitors)monitorId).ToString(),
                Monitor = (Monitors)monitorId,
                MinMagnitude = minimum,
                MaxMagnitude = maximum,
                PreStart = Window(start, reader.GetField<long?>("START_PRE_STORE_TIME")),
                PostStart = Window(reader.GetField<long?>("START_POST_STORE_TIME"), start),
                PreEnd = Window(end, reader.GetField<long?>("STOP_PRE_STORE_TIME")),
                PostEnd = Window(reader.GetField<long?>("STOP_POST_STORE_TIME"), end)
            };

            // Residual as a fraction of the nominal voltage, as the meter store's export passes it.
            double? residual = null;
            // Uses the minimum when it lies below nominal, otherwise the maximum: nominal 230 and
            // minimum 115 give 0.5. It stays null when nominal is 0 or both values are NULL.
            if (record.NominalVoltage > 0 && (minimum.HasValue || maximum.HasValue))
                residual = (minimum.HasValue && minimum < record.NominalVoltage ? minimum : maximum) / record.NominalVoltage;
            pqdifEvent.Category = PQDifUtil.GetEventCategory((Monitors)monitorId, supplyFrequency, residual, duration);
            return pqdifEvent;
        }

        /// <summary>
        /// Microseconds to ticks (×10): 2,000,000 − 1,500,000 gives 5,000,000 ticks, which is 0.5
        /// s. The result is zero when either time is missing or later is not after earlier.
        /// </summary>
        private static TimeSpan Window(long? later, long? earlier)
        {
            return later.HasValue && earlier.HasValue && later > earlier ? TimeSpan.FromTicks((later.Value - earlier.Value) * 10) : TimeSpan.Zero;
        }
    }
}
