using System;
using System.ComponentModel.Composition;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using Osprey.Common.DataContracts;
using Osprey.Common.Helpers;
using Osprey.Common.Interfaces.DataAccess;
using Osprey.Common.Interfaces.Providers;

namespace Osprey.Common.DataAccess
{
    /// <summary>
    /// Exports a meter point's ten-minute trends (with their harmonics) and its EN50160 events (with
    /// the cycle data around their start and end) as delimited text files into the Elvolio export
    /// folder (Osprey.ElvolioExportPath), one file per kind and export, every column of the rows.
    /// ExportNew continues from the meter point's high-water marks (row ids) and moves them on; events
    /// are exported only once they are older than Osprey.ElvolioExportEventDelayMinutes, so an event
    /// still open on the meter is not cut off. ExportRange exports a period and leaves the marks.
    /// </summary>
    [Export(typeof(IElvolioExportDal))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public class ElvolioExportDal : DalBase<IOspreySqlProvider>, IElvolioExportDal
    {
        private const string FileTimeFormat = "yyyyMMddHHmmss";

        [Import(typeof(IOspreySqlProvider))]
        public override IOspreySqlProvider SqlProvider { get; set; }

        [Import(typeof(IMeterPointsDal))]
        public IMeterPointsDal MeterPointsDal { get; set; }

        [Import(typeof(IOspreyConfigDal))]
        public IOspreyConfigDal OspreyConfigDal { get; set; }

        public void ExportNew(int meterPointId)
        {
            var meterPoint = MeterPointsDal.GetMeterPoint(meterPointId);
            // Store timestamp of now minus the configured delay. Only events older than this are
            // selected, so an event the meter may still extend is taken on a later run.
            var eventsUntil = DuoData.ConvertTimestamp(DateTime.UtcNow.AddMinutes(-OspreyConfigDal.GetElvolioExportEventDelayMinutes()));
            // Export handles the trend select when one is given and otherwise the event select, so
            // trends and events take separate calls.
            var hwm10M = Export(meterPoint, SqlProvider.GetElvolioExport_10M(meterPointId, meterPoint.ElvolioExportHwm10M, null, null, null), null, null);
            var hwmEvents = Export(meterPoint, null, SqlProvider.GetElvolioExport_Events(meterPointId, meterPoint.ElvolioExportHwmEvents, null, null, eventsUntil), null);
            // Export returns 0 when it writes nothing; Math.Max keeps the stored mark then, so
            // marks never move back.
            MeterPointsDal.UpdateMeterPointElvolioHwms(meterPointId, Math.Max(hwm10M, meterPoint.ElvolioExportHwm10M), Math.Max(hwmEvents, meterPoint.ElvolioExportHwmEvents));
        }

        public void ExportRange(int meterPointId, DateTime timestampFrom, DateTime timestampTo)
        {
            var meterPoint = MeterPointsDal.GetMeterPoint(meterPointId);
            long from = DuoData.ConvertTimestamp(timestampFrom), to = DuoData.ConvertTimestamp(timestampTo);
            // A mark of 0 selects every row id in the period. The marks are left as they are, and
            // the file stamp comes from timestampFrom, so exporting the same range again writes
            // the same file names.
            Export(meterPoint, SqlProvider.GetElvolioExport_10M(meterPointId, 0, null, from, to), null, timestampFrom);
            Export(meterPoint, null, SqlProvider.GetElvolioExport_Events(meterPointId, 0, null, from, to), timestampFrom);
        }

        /// <summary>
        /// Writes the rows of the trend or event select and their harmonic or cycle rows; returns the
        /// highest row id written (0 when none).
        /// </summary>
        private long Export(MeterPoint meterPoint, string trendSql, string eventSql, DateTime? rangeStart)
        {
            var folder = OspreyConfigDal.GetElvolioExportPath();
            // CreateDirectory does nothing when the folder already exists.
            Directory.CreateDirectory(folder);
            var separator = OspreyConfigDal.GetEnvironmentValue("Osprey.CsvSeparator", ",");
            // Exports of one meter point and kind within the same second share a file name, and
            // the later file replaces the earlier.
            var stamp = (rangeStart ?? DateTime.UtcNow).ToString(FileTimeFormat, CultureInfo.InvariantCulture);
            string FileName(string kind) => Path.Combine(folder, $"{Sanitise(meterPoint.Name)}_{kind}_{stamp}.csv");

            using (var connection = CreateConnection())
            {
                connection.Open();
                if (trendSql != null)
                {
                    var rows = WriteRows(connection, trendSql, FileName("10M"), separator);
                    // The harmonics select uses the span of the trend rows just written. It runs
                    // only when rows came back, because otherwise the span still holds the
                    // sentinel values.
                    if (rows.Count > 0)
                        WriteRows(connection, SqlProvider.GetElvolioExport_Harm_10M(meterPoint.Id, rows.MinTimestamp, rows.MaxTimestamp), FileName("HARM_10M"), separator);
                    // With a trend select, any event select is not used.
                    return rows.MaxRowId;
                }

                var events = WriteRows(connection, eventSql, FileName("EVENTS"), separator);
                if (events.Count > 0)
                {
                    // One cycles select per event window, all written into one CYCLES file.
                    var cycles = events.Windows.Select(w => SqlProvider.GetElvolioExport_Cycles(meterPoint.Id, w.Item1, w.Item2, w.Item3, w.Item4)).ToList();
                    WriteRows(connection, cycles, FileName("CYCLES"), separator);
                }
                return events.MaxRowId;
            }
        }

        private sealed class Written
        {
            public int Count;
            public long MaxRowId;
            /// <summary>
            /// MinTimestamp and MaxTimestamp are sentinels and mean something only when Count &gt;
            /// 0.
            /// </summary>
            public long MinTimestamp = long.MaxValue;
            public long MaxTimestamp = long.MinValue;
            /// <summary>
            /// Per row: start pre, start post, stop pre and stop post store times.
            /// </summary>
            public readonly System.Collections.Generic.List<Tuple<long, long, long, long>> Windows = new System.Collections.Generic.List<Tuple<long, long, long, long>>();
        }

        private static Written WriteRows(IDbConnection connection, string sql, string fileName, string separator)
        {
            return WriteRows(connection, new[] { sql }, fileName, separator);
        }

        /// <summary>
        /// One file for the rows of all the selects (a header from the first one); no file when no
        /// row comes back.
        /// </summary>
        private static Written WriteRows(IDbConnection connection, System.Collections.Generic.IEnumerable<string> sqls, string fileName, string separator)
        {
            var written = new Written();
            StreamWriter writer = null;
            try
            {
                foreach (var sql in sqls)
                {
                    using (var command = connection.CreateDbCommand())
                    {
                        command.CommandText = sql;
                        using (var reader = command.ExecuteReader())
                        {
                            while (reader.Read())
                            {
                                // The file is opened at the first row, so an empty result leaves
                                // no file. The header is the first select's column names, and
                                // later selects are expected to return the same columns.
                                if (writer == null)
                                {
                                    writer = new StreamWriter(fileName);
                                    writer.WriteLine(string.Join(separator, Enumerable.Range(0, reader.FieldCount).Select(reader.GetName)));
                                }
                                writer.WriteLine(string.Join(separator, Enumerable.Range(0, reader.FieldCount).Select(i => Format(reader.GetValue(i)))));
                                Track(written, reader);
                            }
                        }
                    }
                }
            }
            finally
            {
                // Disposing in finally flushes and closes the rows written so far, even when a
                // later select throws.
                writer?.Dispose();
            }
            return written;
        }

        private static void Track(Written written, IDataReader reader)
        {
            // Finds the column case-insensitively; a missing column and NULL both give null.
            long? Long(string column)
            {
                for (var i = 0; i < reader.FieldCount; i++)
                    if (string.Equals(reader.GetName(i), column, StringComparison.OrdinalIgnoreCase))
                        return reader.IsDBNull(i) ? (long?)null : Convert.ToInt64(reader.GetValue(i), CultureInfo.InvariantCulture);
                return null;
            }

            written.Count++;
            // A row without ROW_ID counts as 0 and leaves the mark as it is.
            written.MaxRowId = Math.Max(written.MaxRowId, Long("ROW_ID") ?? 0);
            var timestamp = Long("TIMESTAMP_UTC") ?? 0;
            written.MinTimestamp = Math.Min(written.MinTimestamp, timestamp);
            written.MaxTimestamp = Math.Max(written.MaxTimestamp, timestamp);
            // Missing store times fall back to the event's start (itself TIMESTAMP_UTC when
            // absent) and end. A row with only TIMESTAMP_UTC 5000 gives the window (5000, 5000,
            // 5000, 5000).
            var start = Long("START_TIMESTAMP_UTC") ?? timestamp;
            written.Windows.Add(Tuple.Create(Long("START_PRE_STORE_TIME") ?? start, Long("START_POST_STORE_TIME") ?? start,
                Long("STOP_PRE_STORE_TIME") ?? timestamp, Long("STOP_POST_STORE_TIME") ?? timestamp));
        }

        /// <summary>
        /// NULL becomes empty. Other values use the invariant culture, so numbers always use '.'
        /// whatever the separator or machine culture is.
        /// </summary>
        private static string Format(object value)
        {
            switch (value)
            {
                case DBNull _:
                    return string.Empty;
                case DateTime date:
                    return date.ToString("yyyy-MM-dd HH:mm:ss.fff", CultureInfo.InvariantCulture);
                case byte[] bytes:
                    return Convert.ToBase64String(bytes);
                default:
                    return Convert.ToString(value, CultureInfo.InvariantCulture);
            }
        }

        private static string Sanitise(string name)
        {
            // A null name becomes "MeterPoint", and every invalid file-name character becomes '_':
            // "Feeder 1/2" gives "Feeder 1_2".
            return Path.GetInvalidFileNameChars().Aggregate(name ?? "MeterPoint", (current, c) => current.Replace(c, '_'));
        }
    }
}
