/*
 * Reads meter trend, spectrum, phasor, waveform and telemetry data from the database and shapes it
 * into timestamped points for graphing, and stores and evaluates user-written arithmetic functions
 * over two graphs. GetGraphData does most of the work: it picks a branch from the node's data
 * source, flags and name, runs SQL built by the injected SqlProvider with RANGE_START and
 * RANGE_END parameters, then trims and decimates the rows against a configured record limit. At
 * the end it flags truncation and sorts by time. CalculateGraph calls GetGraphData once per
 * function argument, checks the function text against a character and name allow-list, compiles it
 * in memory and applies it point by point. SqlProvider and ConfigDal are filled by MEF import and
 * must be set before any call.
 */
using Microsoft.CSharp;
using Newtonsoft.Json;
using Osprey.Common.Data;
using Osprey.Common.DataContracts;
using Osprey.Common.DataContracts.DataTables;
using Osprey.Common.DataContracts.Extensions;
using static Osprey.Common.DataContracts.TrendStatistics;
using Osprey.Common.Helpers;
using Osprey.Common.Interfaces.DataAccess;
using Osprey.Common.Interfaces.Providers;
using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Data;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.Json;
using System.Text.RegularExpressions;

namespace Osprey.Common.DataAccess
{
    /// <summary>
    /// MEF exports the class as IMeterPointTrendsDal, and NonShared gives each importer its own
    /// instance, so the two imported properties belong to that instance alone.
    /// </summary>
    [Export(typeof(IMeterPointTrendsDal))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public class MeterPointTrendsDal : DalBase<IOspreySqlProvider>, IMeterPointTrendsDal
    {
        /// <summary>
        /// Builds the SQL text used throughout this class and supplies DbName for every DbHelper
        /// connection; it is filled by MEF import, so it stays null until composition.
        /// </summary>
        [Import(typeof(IOspreySqlProvider))]
        public override IOspreySqlProvider SqlProvider { get; set; }

        /// <summary>
        /// Supplies the environment settings (record limit, billing interval), the graph node list
        /// and the parameter type lookup used below.
        /// </summary>
        [Import(typeof(IOspreyConfigDal))]
        public IOspreyConfigDal ConfigDal { get; set; }

        /// <summary>
        /// Returns ten-minute trend rows for one meter point between two UTC instants, one
        /// TrendDataSample per row, holding the columns for the requested parameter names.
        /// </summary>
        public List<TrendDataSample> ListTenMinuteTrendData(int meterPointId, DateTime periodStartUtc, DateTime periodEndUtc, params string[] paramNames)
        {
            // Both bounds must carry DateTimeKind.Utc; a Local or Unspecified value throws
            // ArgumentException before any database access, even when its clock value is right.
            EnsureUniversalTime(periodStartUtc);

            EnsureUniversalTime(periodEndUtc);

            // Maps the positional argument array onto named parameters: args[0] is the meter point
            // id, args[1] and args[2] the period bounds, so the object array in the call below
            // must keep that order.
            Func<object[], IEnumerable<DbParameterMapping>> outputMethod = args =>
            {
                return new[]
                {
                    DbParameterMapping.Create("METER_POINT_ID", DbType.Int32, args[0]),
                    DbParameterMapping.Create("PERIOD_START",   DbType.DateTime, args[1]),
                    DbParameterMapping.Create("PERIOD_END",     DbType.DateTime, args[2])
                };
            };

            // The provider builds the query for the MDATA_10M table and the given parameter names,
            // and ToTrendDataSample turns each result row into a sample.
            return ExecuteReader(
                SqlProvider.ListTrendDataParams("MDATA_10M", paramNames),
                new object[] { meterPointId, periodStartUtc, periodEndUtc },
                outputMethod,
                ToTrendDataSample);
        }
        /// <summary>
        /// Checks only the Kind flag, not the value: a UTC DateTime.MinValue passes, while the same
        /// instant with Unspecified kind throws.
        /// </summary>
        static void EnsureUniversalTime(DateTime value)
        {
            if (value.Kind != DateTimeKind.Utc)
                throw new ArgumentException("UTC date time expected.");
        }

        /// <summary>
        /// Unlike ListTenMinuteTrendData, the date bounds are not checked for UTC kind here; they
        /// go straight to the provider's query builder, and each row becomes a span through
        /// ToGetGetTrendDataSpans.
        /// </summary>
        public List<TrendDataAvailableSpan> GetTrendDataAvailableSpans(int meterPointId, DateTime dateFrom, DateTime dateTo)
        {
            return ExecuteReader<TrendDataAvailableSpan>(
                SqlProvider.GetTrendDataAvailability(meterPointId, dateFrom, dateTo),
                ToGetGetTrendDataSpans).ToList();
        }

        /// <summary>
        /// Builds one graph for a leaf node over a date range and fills Content,
        /// HarmonicSpectrumContent or PhasorContent depending on the node. meterId is used only by
        /// the telemetry branch and harmonicNumber only by the plain trend query; period is
        /// overwritten in both statistics paths.
        /// </summary>
        public GraphData GetGraphData(int meterId, int meterPointId, GraphNode leafNode, DateRange dateRange, TrendPeriod trendPeriod, int period, decimal harmonicNumber)
        {
            // All three outputs start non-null so the truncation test and the final sort work even
            // when a branch adds nothing; PhasorContent gets an empty timestamp list for the same
            // reason.
            GraphData graphData = new GraphData
            {
                Config = leafNode,
                Content = new List<GraphPoint>(),
                HarmonicSpectrumContent = new List<GraphHarmonicSpectrum>(),
                PhasorContent = new GraphPhasor { TimestampsUTC = new List<DateTime>() },
            };

            // Row cap from the environment setting, 100000 when unset; it is passed into most
            // queries and compared against the result counts at the end to set ResultsTruncated.
            int recordLimit = this.ConfigDal.GetEnvironmentValue("Osprey.GraphDataLimited", 100000);

            MonitorDataStructureType sourceType = leafNode.DataSource;
            // The data source chooses the branch first; inside Wideband, Summary and Duo the
            // checks run in order spectrum, phasor, continuous, statistics, plain, so a spectrum
            // node whose name contains "Trends Stats" takes the spectrum path, not the statistics
            // path.
            switch (sourceType)
            {
                case MonitorDataStructureType.Wideband:
                case MonitorDataStructureType.Summary:
                case MonitorDataStructureType.Duo:
                    // Each branch opens its own connection; the using blocks close it even when an
                    // inner break leaves the switch early.
                    using (var conn = DbHelper.CreateDbConnection(this.SqlProvider.DbName))
                    {
                        conn.Open();
                        using (var cmd = conn.CreateCommand())
                        {
                            if (leafNode.IsSpectrum)
                            {
                                // Statistics spectrum: each database row holds one key and a JSON
                                // array of Statistics, and rows sharing a timestamp are gathered
                                // and expanded into one spectrum per timestamp.
                                if (leafNode.Name.Contains("Trends Stats")) // Harmonic Spectrum Trends
                                {
                                    // SqlColumnName must have the form "parameter:property", the
                                    // part after the colon naming a public property of Statistics;
                                    // otherwise GetProperty returns null and the reads below
                                    // throw.
                                    string[] stats = leafNode.SqlColumnName.Split(':');
                                    var hourlyTrends = leafNode.Name.Contains("Hourly");
                                    var isVoltage = stats[0] == "VRms";
                                    // Worked: an hourly node always uses 3000; a daily node uses
                                    // 600000 when trendPeriod is Three_Second and 3000 otherwise.
                                    // The incoming period argument is discarded.
                                    period = hourlyTrends ? 3000 : trendPeriod == TrendPeriod.Three_Second ? 600000 : 3000;
                                    cmd.CommandText = this.SqlProvider.GetStatSpectrumData(meterPointId, hourlyTrends, period, recordLimit, isVoltage);
                                    cmd.AddNewParameter("RANGE_START", System.Data.DbType.DateTime, dateRange.StartUtc);
                                    cmd.AddNewParameter("RANGE_END", System.Data.DbType.DateTime, dateRange.EndUtc);
                                    // Resolved once by reflection and reused for every array
                                    // element below.
                                    var property = typeof(Statistics).GetProperty(stats[1]);

                                    SortedList<float, GraphHarmonicSpectrum> sortData;
                                    // Deal with matrix data and populate harmonic spectrum content
                                    using (var r = cmd.ExecuteReader())
                                    {
                                        // Holds the keyed arrays of the timestamp now being
                                        // gathered; null means nothing has been gathered yet.
                                        Dictionary<string, Statistics[]> collection = null;
                                        DateTime currentTimestamp = DateTime.MinValue;
                                        // The loop runs one extra pass after the last row (ready
                                        // false, collection non-null) so the final timestamp's
                                        // group is flushed; with no rows at all it never starts.
                                        var ready = r.Read();
                                        while (ready || collection != null)
                                        {
                                            // A missing row maps to DateTime.MinValue, which
                                            // differs from any real group timestamp and so forces
                                            // the flush below. Rows must arrive ordered by
                                            // timestamp, since a timestamp seen again later starts
                                            // a new group.
                                            var ts = ready ? r.GetField<long>(0).ConvertTimestamp() : DateTime.MinValue;
                                            if (ts != currentTimestamp)
                                            {
                                                if (collection != null)
                                                {
                                                    // The array length under the first key sets the
                                                    // harmonic count for every key; a shorter array
                                                    // under another key makes statsJson[j] throw
                                                    // IndexOutOfRangeException.
                                                    var jsonArray = collection.First();
                                                    var length = jsonArray.Value.Length;
                                                    sortData = new SortedList<float, GraphHarmonicSpectrum>();
                                                    // For each harmonic j, k = 0 gives entry j read from
                                                    // "H_" keys and k = 1 gives entry j + 0.5 read from
                                                    // "I_" keys. Worked: length 3 gives entries 0, 0.5,
                                                    // 1, 1.5, 2, 2.5, and with stats[0] "VRms", channel
                                                    // c = 1 of entry 1.5 reads key "I_VRms_1", element
                                                    // 1.
                                                    for (int j = 0; j < length; j++)
                                                    {
                                                        for (int k = 0; k < 2; k++)
                                                        {
                                                            GraphHarmonicSpectrum sortEntry = new GraphHarmonicSpectrum
                                                            {
                                                                TimestampUTC = currentTimestamp,
                                                                HarmonicNumber = j + (k == 1 ? 0.5f : 0)
                                                            };
                                                            // The SortedList keeps entries in harmonic order;
                                                            // keys cannot collide because j and j + 0.5 are
                                                            // distinct for every j.
                                                            sortData.Add(sortEntry.HarmonicNumber, sortEntry);
                                                            for (int c = 0; c < 3; c++)
                                                            {
                                                                string key = $"{(k == 0 ? "H_" : "I_")}{stats[0]}_{c}";
                                                                // A missing key leaves that channel at its default
                                                                // value instead of failing.
                                                                if (collection.TryGetValue(key, out var statsJson))
                                                                {
                                                                    switch (c)
                                                                    {
                                                                        // The unboxing cast to float requires the Statistics
                                                                        // property to be declared float; a boxed value of
                                                                        // another numeric type throws InvalidCastException.
                                                                        case 0: sortEntry.Channel1 = (float)property.GetValue(statsJson[j]); break;
                                                                        case 1: sortEntry.Channel2 = (float)property.GetValue(statsJson[j]); break;
                                                                        case 2: sortEntry.Channel3 = (float)property.GetValue(statsJson[j]); break;
                                                                    }
                                                                }
                                                            }
                                                        }
                                                    }
                                                    // Appends this timestamp's entries in ascending
                                                    // harmonic order, after those of earlier timestamps.
                                                    graphData.HarmonicSpectrumContent.AddRange(sortData.Select(x => x.Value));
                                                }

                                                // The end-of-data sentinel stops the loop here,
                                                // after the last group has been flushed.
                                                if (ts == DateTime.MinValue) { break; }

                                                collection = new Dictionary<string, Statistics[]>();
                                                currentTimestamp = ts;
                                            }

                                            // Column 1 is the JSON array and column 2 its key; a
                                            // key repeated within one timestamp makes
                                            // Dictionary.Add throw ArgumentException.
                                            var statsData = System.Text.Json.JsonSerializer.Deserialize<Statistics[]>(r.GetString(1));
                                            collection.Add(r.GetString(2), statsData);
                                            ready = r.Read();
                                        }

                                        // This break leaves the switch, not a loop, so control
                                        // goes straight to the truncation check; the using blocks
                                        // dispose the reader, command and connection on the way
                                        // out.
                                        break;
                                    }
                                }
                                else
                                {
                                    // Plain spectrum: the provider's query returns one row per
                                    // harmonic and timestamp with three channel columns, and a
                                    // NULL channel becomes 0, so every row yields exactly one
                                    // entry.
                                    cmd.CommandText = this.SqlProvider.GetHarmonicSpectrumGraphData(meterPointId, leafNode, trendPeriod, period, recordLimit);
                                    cmd.AddNewParameter("RANGE_START", System.Data.DbType.DateTime, dateRange.StartUtc);
                                    cmd.AddNewParameter("RANGE_END", System.Data.DbType.DateTime, dateRange.EndUtc);

                                    using (var reader = cmd.ExecuteReader())
                                    {
                                        while (reader.Read())
                                        {
                                            // Column 0 is the harmonic number read as float;
                                            // column 4 holds the stored long timestamp.
                                            float harm = reader.GetFloat(0);
                                            var channel1 = reader.GetValue(1);
                                            var channel2 = reader.GetValue(2);
                                            var channel3 = reader.GetValue(3);
                                            DateTime ts = reader.GetField<long>(4).ConvertTimestamp();

                                            graphData.HarmonicSpectrumContent.Add(new GraphHarmonicSpectrum
                                            {
                                                HarmonicNumber = harm,
                                                Channel1 = channel1 is DBNull ? 0 : Convert.ToDouble(channel1),
                                                Channel2 = channel2 is DBNull ? 0 : Convert.ToDouble(channel2),
                                                Channel3 = channel3 is DBNull ? 0 : Convert.ToDouble(channel3),
                                                TimestampUTC = ts
                                            });
                                        }
                                        // Leaves the switch, as in the statistics spectrum path.
                                        break;
                                    }
                                }
                            }
                            else if (leafNode.IsPhasor)
                            {
                                // The tuple carries the SQL text, the phasor column names in
                                // result order, and the phasor type as a value cast to PhasorType.
                                var phasorData = SqlProvider.GetPhasorGraphData(meterPointId, leafNode, recordLimit);
                                cmd.CommandText = phasorData.Item1;

                                cmd.AddNewParameter("RANGE_START", System.Data.DbType.DateTime, dateRange.StartUtc);
                                cmd.AddNewParameter("RANGE_END", System.Data.DbType.DateTime, dateRange.EndUtc);
                                using (var reader = cmd.ExecuteReader())
                                {
                                    // Replaces the placeholder created at the top, including its
                                    // timestamp list.
                                    graphData.PhasorContent = new GraphPhasor();
                                    graphData.PhasorContent.PhasorColumns = phasorData.Item2;
                                    graphData.PhasorContent.PhasorType = (PhasorType)phasorData.Item3;

                                    // Arrange the data into a nice data block.
                                    graphData.PhasorContent.Data = new Dictionary<string, List<double>>();
                                    // Data is column-oriented: one list per phasor field, each
                                    // parallel to TimestampsUTC, so index n of every list belongs
                                    // to the n-th timestamp.
                                    graphData.PhasorContent.TimestampsUTC = new List<DateTime>();
                                    while (reader.Read())
                                    {
                                        // Extract Timestamp first.
                                        var ts = reader.GetField<long>(0).ConvertTimestamp();
                                        graphData.PhasorContent.TimestampsUTC.Add(ts);

                                        // Now step through each phasor field to add to the collection.
                                        for (int i = 1; i < reader.FieldCount; i++)
                                        {
                                            // index 0 is timestamp field.
                                            var v = reader[i];
                                            // Result column i after the timestamp maps to name i -
                                            // 1, so the name list needs at least FieldCount - 1
                                            // entries; a NULL value is stored as 0 to keep the
                                            // lists aligned.
                                            var phasorFieldName = phasorData.Item2[i - 1];

                                            if (!graphData.PhasorContent.Data.ContainsKey(phasorFieldName))
                                            {
                                                graphData.PhasorContent.Data[phasorFieldName] = new List<double>();
                                            }
                                            graphData.PhasorContent.Data[phasorFieldName].Add(v is DBNull ? 0 : Convert.ToDouble(v));
                                        }
                                    }

                                    break;
                                }
                            }
                            else if (leafNode.Name.StartsWith("UltraHighDef") || leafNode.Name.StartsWith("Events Continuous")) // Continious Waves & Cycles
                            {
                                // Worked: with the default recordLimit of 100000 the cap is
                                // 100000; the 2000000 ceiling applies only when the setting is
                                // larger.
                                int maxSampleCount = Math.Min(recordLimit, 2000000);
                                // Caches metering configurations by segment id so each segment is
                                // fetched once, through GetMeteringConfigBySegId on a separate
                                // connection, while this reader stays open.
                                var seg2Config = new Dictionary<int, MeteringConfigExt>();
                                if (leafNode.Name.Contains("Waves")) // Waveforms
                                {
                                    // The instance's realtr and sing methods are passed to
                                    // ContWavesTable as delegates for rebuilding the waveform.
                                    FFT fft = new FFT();

                                    cmd.CommandText = SqlProvider.GetContWaveData(meterPointId, leafNode);

                                    // The query window is widened by 300 seconds on each side;
                                    // points outside the requested range are trimmed after each
                                    // row.
                                    cmd.AddNewParameter("RANGE_START", System.Data.DbType.DateTime,
                                        dateRange.StartUtc.AddSeconds(-300));
                                    cmd.AddNewParameter("RANGE_END", System.Data.DbType.DateTime,
                                        dateRange.EndUtc.AddSeconds(300));

                                    using (var reader = cmd.ExecuteReader())
                                    {
                                        // ccnt is the current decimation factor (1 means none, 2
                                        // means each kept point stands for two), and ccnt_prev is
                                        // the Content size after the previous row was processed.
                                        int ccnt = 1;
                                        int ccnt_prev = 0;

                                        // Reading stops once Content exceeds maxSampleCount, which
                                        // can only remain true after decimation has reached its
                                        // limit below.
                                        while (graphData.Content.Count <= maxSampleCount && reader.Read())
                                        {
                                            var segId = reader.GetInt32(0);

                                            if (!seg2Config.TryGetValue(segId, out var config))
                                            {
                                                config = this.GetMeteringConfigBySegId(segId);
                                                seg2Config[segId] = config;
                                            }

                                            var sf = config.CreateScaleFactors();

                                            // ParameterType.Id 1 selects voltage scale factors and
                                            // any other id current; the channel number is 1-based
                                            // and defaults to 1, so channel 3 uses index 2.
                                            var source = leafNode.ParameterType.Id == 1 ? sf.VoltageScaleFactors : sf.CurrentScaleFactors;
                                            var scaleFactor = source[leafNode.ChannelNumber.GetValueOrDefault(1) - 1];
                                            var periods = ContWavesTable.GetPeriods(reader.GetField<byte[]>(1));

                                            // Appends this row's decoded samples to Content, with
                                            // ccnt passed as the current decimation factor.
                                            ContWavesTable.GetChannelWave(graphData.Content, scaleFactor, periods, new ContWavesTable.RealTr(fft.realtr), new ContWavesTable.Sing(fft.sing), reader.GetField<byte[]>(2), reader.GetField<byte[]>(3), reader.GetInt32(4), reader.GetInt32(5), reader.GetInt64(6).ConvertTimestamp(), ccnt);
                                            if (graphData.Content.Count > 0)
                                            {
                                                // Orders by time and trims to the requested range
                                                // after every row, since the widened window brings
                                                // in points outside it.
                                                graphData.Content = graphData.Content.OrderBy(x => x.TimestampUTC.Ticks).ToList();
                                                var removeStart = graphData.Content.FindIndex(x => x.TimestampUTC.Ticks >= dateRange.StartUtc.Ticks);
                                                if (removeStart < 0)
                                                {
                                                    graphData.Content.Clear();
                                                }
                                                else if (removeStart > 0)
                                                {
                                                    graphData.Content.RemoveRange(0, removeStart - 1);
                                                }
                                                if (graphData.Content.Count > 0)
                                                {
                                                    var removeEnd = graphData.Content.FindLastIndex(x => x.TimestampUTC.Ticks <= dateRange.EndUtc.Ticks);
                                                    if (removeEnd < 0)
                                                    {
                                                        graphData.Content.Clear();
                                                    }
                                                    else if (removeEnd > 0 && removeEnd < graphData.Content.Count - 1)
                                                    {
                                                        graphData.Content.RemoveRange(removeEnd + 1, graphData.Content.Count - removeEnd - 1);
                                                    }
                                                }
                                            }

                                            // New points arrive at full resolution, so when
                                            // existing content is already decimated the tail from
                                            // ccnt_prev on is halved log2(ccnt) times: i runs 2,
                                            // 4, … up to ccnt, so ccnt = 4 gives two passes.
                                            if (graphData.Content.Count > ccnt_prev && ccnt > 1)
                                            {
                                                for (int i = 2; i <= ccnt; i *= 2)
                                                {
                                                    var temp = new List<GraphPoint>(maxSampleCount);
                                                    // The already-reduced head is copied unchanged; only
                                                    // the new tail is reduced.
                                                    temp.AddRange(graphData.Content.GetRange(0, ccnt_prev));
                                                    for (int j = ccnt_prev; j < graphData.Content.Count; j += 2)
                                                    {
                                                        if (j < graphData.Content.Count - 1)
                                                        {
                                                            // Each pair keeps the point with the larger absolute
                                                            // value, the second on a tie, so peaks survive; an
                                                            // odd last point is kept alone. Worked: values 1,
                                                            // -5, 3, 2, 4 reduce to -5, 3, 4.
                                                            if (Math.Abs(graphData.Content[j].Value) > Math.Abs(graphData.Content[j + 1].Value))
                                                                temp.Add(graphData.Content[j]);
                                                            else
                                                                temp.Add(graphData.Content[j + 1]);
                                                        }
                                                        else
                                                        {
                                                            temp.Add(graphData.Content[j]);
                                                        }
                                                    }
                                                    graphData.Content = temp;
                                                }
                                            }

                                            // While the whole list exceeds the cap, ccnt doubles
                                            // and every pair is reduced the same way; ccnt grows
                                            // no further than 128, after which the list may stay
                                            // over the cap. Worked: 150000 points with a cap of
                                            // 100000 become 75000 and ccnt becomes 2.
                                            while (graphData.Content.Count > maxSampleCount && ccnt <= 64)
                                            {
                                                ccnt *= 2;
                                                List<GraphPoint> temp = new List<GraphPoint>(maxSampleCount);
                                                for (int j = 0; j < graphData.Content.Count; j += 2)
                                                {
                                                    if (j < graphData.Content.Count - 1)
                                                    {
                                                        if (Math.Abs(graphData.Content[j].Value) > Math.Abs(graphData.Content[j + 1].Value))
                                                            temp.Add(graphData.Content[j]);
                                                        else
                                                            temp.Add(graphData.Content[j + 1]);
                                                    }
                                                    else
                                                    {
                                                        temp.Add(graphData.Content[j]);
                                                    }
                                                }
                                                graphData.Content = temp;
                                            }
                                            // Records the size at the current factor so the next
                                            // row's points can be told apart from the head.
                                            ccnt_prev = graphData.Content.Count;
                                        }
                                        // Cuts the tail when the list is still over the cap after
                                        // reading ends.
                                        if (graphData.Content.Count > maxSampleCount)
                                        {
                                            graphData.Content.RemoveRange(maxSampleCount + 1, graphData.Content.Count - maxSampleCount - 1);
                                        }
                                    }
                                }
                                else // Cycles
                                {
                                    // Cycle data widens the window by only 30 seconds on each side
                                    // before the shared trim below.
                                    cmd.CommandText = this.SqlProvider.GetContCycleData(meterPointId, leafNode);

                                    cmd.AddNewParameter("RANGE_START", System.Data.DbType.DateTime,
                                        dateRange.StartUtc.AddSeconds(-30));
                                    cmd.AddNewParameter("RANGE_END", System.Data.DbType.DateTime,
                                        dateRange.EndUtc.AddSeconds(30));
                                    // For "VPctD" nodes, values are scaled to percent of the
                                    // declared voltage.
                                    var varpctd = leafNode.Name.Contains("VPctD");

                                    using (var reader = cmd.ExecuteReader())
                                    {
                                        var rows = 0;
                                        // rows counts points produced, not database rows; Read
                                        // runs before the limit test, so the row read when the
                                        // limit is met is not processed.
                                        while (reader.Read() && rows < recordLimit)
                                        {
                                            var segId = reader.GetInt32(0);

                                            if (!seg2Config.TryGetValue(segId, out var config))
                                            {
                                                config = this.GetMeteringConfigBySegId(segId);
                                                seg2Config[segId] = config;
                                            }

                                            var sf = config.CreateScaleFactors();

                                            // The test is reversed from the waves branch:
                                            // ParameterType.Id 2 selects current factors and any
                                            // other id voltage.
                                            var source = leafNode.ParameterType.Id == 2 ? sf.CurrentScaleFactors : sf.VoltageScaleFactors;
                                            var scaleFactor = source[leafNode.ChannelNumber.GetValueOrDefault(1) - 1];

                                            if (varpctd)
                                                scaleFactor *= (float)(100.0 / config.DeclaredVoltage);
                                            var periods = ContWavesTable.GetPeriods(reader.GetField<byte[]>(1));
                                            // The helper returns the number of points it appended,
                                            // which feeds the limit test.
                                            rows += ContWavesTable.GetChannelCyclePoints(graphData.Content, reader.GetField<byte[]>(2), scaleFactor, reader.GetInt32(3), reader.GetInt32(4), periods, reader.GetInt64(5).ConvertTimestamp());
                                        }
                                    }
                                }
                                // Both continuous paths share this ordering and trimming to the
                                // requested range; for waves it repeats the per-row trim.
                                if (graphData.Content.Count > 0)
                                {
                                    graphData.Content = graphData.Content.OrderBy(x => x.TimestampUTC.Ticks).ToList();
                                    var removeStart = graphData.Content.FindIndex(x => x.TimestampUTC.Ticks >= dateRange.StartUtc.Ticks);
                                    if (removeStart < 0)
                                    {
                                        graphData.Content.Clear();
                                    }
                                    else if (removeStart > 0)
                                    {
                                        graphData.Content.RemoveRange(0, removeStart - 1);
                                    }
                                }
                                // FindLastIndex finds the last point at or before the range end,
                                // and the points after it are removed.
                                if (graphData.Content.Count > 0)
                                {
                                    var removeEnd = graphData.Content.FindLastIndex(x => x.TimestampUTC.Ticks <= dateRange.EndUtc.Ticks);
                                    if (removeEnd < 0)
                                    {
                                        graphData.Content.Clear();
                                    }
                                    else if (removeEnd > 0 && removeEnd < graphData.Content.Count - 1)
                                    {
                                        graphData.Content.RemoveRange(removeEnd + 1, graphData.Content.Count - removeEnd - 1);
                                    }
                                }
                                // Final cap against recordLimit, for cycles and for waves whose
                                // own cap may be lower.
                                if (graphData.Content.Count > recordLimit)
                                {
                                    graphData.Content.RemoveRange(recordLimit + 1, graphData.Content.Count - recordLimit - 1);
                                }
                            }
                            else if (leafNode.Name.Contains("Trends Stats"))
                            {
                                // Statistics trends: each row's JSON holds one Statistics object,
                                // the part before the colon filters rows by statistic parameter,
                                // and the property named after it supplies the plotted value.
                                string[] stats = leafNode.SqlColumnName.Split(':');
                                var hourlyTrends = leafNode.Name.Contains("Hourly");
                                // GapPeriod is set to the expected spacing: one hour for hourly
                                // nodes, one day otherwise.
                                graphData.Config.GapPeriod = TimeSpan.FromHours(hourlyTrends ? 1 : 24);
                                // Same period choice as in the statistics spectrum path.
                                period = hourlyTrends ? 3000 : (trendPeriod == TrendPeriod.Three_Second ? 600000 : 3000);
                                cmd.CommandText = SqlProvider.GetStatsData(meterPointId, hourlyTrends, period, recordLimit);
                                cmd.AddNewParameter("RANGE_START", System.Data.DbType.DateTime, dateRange.StartUtc);
                                cmd.AddNewParameter("RANGE_END", System.Data.DbType.DateTime, dateRange.EndUtc);
                                cmd.AddNewParameter("STAT_PARAMETER", System.Data.DbType.String, stats[0]);
                                var property = typeof(Statistics).GetProperty(stats[1]);
                                using (var reader = cmd.ExecuteReader())
                                {
                                    while (reader.Read())
                                    {
                                        var ts = reader.GetField<long>(0).ConvertTimestamp();
                                        var statsData = System.Text.Json.JsonSerializer.Deserialize<Statistics>(reader.GetString(1));
                                        // The unboxing cast requires the property to be declared
                                        // float.
                                        var value = (float)property.GetValue(statsData);
                                        if (value.GetType() != typeof(DBNull))
                                        {
                                            graphData.Content.Add(new GraphPoint
                                            {
                                                TimestampUTC = ts,
                                                Value = value
                                            });
                                        }
                                    }
                                    break;
                                }
                            }
                            else
                            {
                                // Plain trends: harmonicNumber reaches a query only here.
                                cmd.CommandText = SqlProvider.GetGraphData(meterPointId, leafNode, trendPeriod,
                                    period, harmonicNumber, recordLimit);

                                cmd.AddNewParameter("RANGE_START", System.Data.DbType.DateTime, dateRange.StartUtc);
                                cmd.AddNewParameter("RANGE_END", System.Data.DbType.DateTime, dateRange.EndUtc);

                                // Ten-minute-only nodes return an empty graph unless trendPeriod
                                // is Three_Second; this early return skips the query, the
                                // truncation flag and the final sort, though the command text is
                                // already built.
                                if (leafNode.IsTenMinPeriodOnly && trendPeriod != TrendPeriod.Three_Second)
                                {
                                    return graphData;
                                }

                                using (var reader = cmd.ExecuteReader())
                                {
                                    while (reader.Read())
                                    {
                                        // NULL values are skipped, so gaps show as missing points
                                        // rather than zeros.
                                        DateTime ts = reader.GetField<long>(0).ConvertTimestamp();
                                        var val = reader.GetValue(1);
                                        if (val.GetType() != typeof(DBNull))
                                            graphData.Content.Add(new GraphPoint { TimestampUTC = ts, Value = Convert.ToDouble(val) });
                                    }
                                }
                                // Billing nodes hold cumulative readings; this block turns them
                                // into the amount consumed per billing interval.
                                if (leafNode.Name == "Trends Billing Energy"
                                    || leafNode.Name == "Trends Billing VAh"
                                    || leafNode.Name == "Trends Billing VARh")
                                {
                                    if (graphData.Content.Count > 0)
                                    {
                                        // Interval in minutes from the environment, 5 when unset;
                                        // it also becomes the GapPeriod.
                                        int cycleInterval = ConfigDal.GetEnvironmentValue<int>("Osprey.BillingIntervalMinutes", 5);
                                        graphData.Config.GapPeriod = TimeSpan.FromMinutes(cycleInterval);
                                        var prevReading = graphData.Content[0];
                                        var ts0 = prevReading.TimestampUTC;
                                        // The first boundary is the start of the first reading's
                                        // hour plus one interval. Worked: interval 5 and a first
                                        // reading at 10:03:00 give 10:05:00.
                                        var nextPeriod = new DateTime(ts0.Year, ts0.Month, ts0.Day, ts0.Hour, 0, 0, DateTimeKind.Utc).AddMinutes(cycleInterval);
                                        List<GraphPoint> content = new List<GraphPoint>(graphData.Content.Count);
                                        foreach (var reading in graphData.Content)
                                        {
                                            // Readings before the next boundary are ignored. A
                                            // reading within 2 seconds of the boundary counts as a
                                            // boundary reading, and its delta is emitted only when
                                            // the previous accepted reading is one interval, ±2 s,
                                            // earlier.
                                            if (reading.TimestampUTC >= nextPeriod)
                                            {
                                                if (Math.Abs((reading.TimestampUTC - nextPeriod).TotalSeconds) < 2)
                                                {
                                                    if (prevReading != null)
                                                    {
                                                        // Worked: prev at 10:05:01 and reading at 10:10:00
                                                        // are 299 s apart against 300 s, so a point at
                                                        // 10:10:00 gets reading minus prev. The first
                                                        // reading 10:03:00 and 10:05:01 are 121 s apart, so
                                                        // nothing is emitted at 10:05:01.
                                                        if (Math.Abs((reading.TimestampUTC - prevReading.TimestampUTC).TotalSeconds - cycleInterval * 60) < 2)
                                                        {
                                                            content.Add(new GraphPoint
                                                            {
                                                                TimestampUTC = reading.TimestampUTC,
                                                                Value = reading.Value - prevReading.Value
                                                            });
                                                        }
                                                    }

                                                    prevReading = reading;
                                                    nextPeriod = nextPeriod.AddMinutes(cycleInterval);
                                                }
                                                else
                                                {
                                                    // An off-boundary reading breaks the chain:
                                                    // prevReading becomes null so the next boundary
                                                    // reading emits nothing, and nextPeriod jumps past
                                                    // this reading. Worked: a reading at 10:17:30 moves
                                                    // nextPeriod from 10:15 to 10:20.
                                                    prevReading = null;
                                                    while (nextPeriod <= reading.TimestampUTC)
                                                        nextPeriod = nextPeriod.AddMinutes(cycleInterval);
                                                }
                                            }
                                        }

                                        // Content now holds only the interval deltas, never more
                                        // points than there were readings.
                                        graphData.Content = content;
                                    }
                                }
                            }
                        }
                    }
                    break;
                case MonitorDataStructureType.Telemetry:
                    // Telemetry rows are looked up by meter id rather than meter point id.
                    using (var conn = DbHelper.CreateDbConnection(this.SqlProvider.DbName))
                    {
                        conn.Open();
                        using (var cmd = conn.CreateCommand())
                        {
                            cmd.CommandText = SqlProvider.GetTelemetryData(recordLimit);

                            // The node's ChannelNumber serves as the telemetry channel id.
                            cmd.AddNewParameter("TELEMETRY_CHANNEL_ID", System.Data.DbType.Int32, graphData.Config.ChannelNumber);
                            cmd.AddNewParameter("METER_ID", System.Data.DbType.Int32, meterId);
                            cmd.AddNewParameter("RANGE_START", System.Data.DbType.DateTime, dateRange.StartUtc);
                            cmd.AddNewParameter("RANGE_END", System.Data.DbType.DateTime, dateRange.EndUtc);
                            using (var reader = cmd.ExecuteReader())
                            {
                                while (reader.Read())
                                {
                                    // Here the timestamp column is read directly as DateTime, not
                                    // converted from a long as in the other branches.
                                    DateTime ts = reader.GetField<DateTime>(0);
                                    var val = reader.GetValue(1);
                                    if (val.GetType() != typeof(DBNull))
                                        graphData.Content.Add(new GraphPoint { TimestampUTC = ts, Value = Convert.ToDouble(val) });
                                }
                                break;
                            }
                        }
                    }
                    break;
                case MonitorDataStructureType.Waveform:
                    // Hyper waves are decoded from compressed blobs; every other waveform node
                    // takes the slow path, which reads serialized Waveform objects.
                    if (leafNode.SqlTableName == "MDATA_HYPER_WAVES")
                    {
                        using (var conn = DbHelper.CreateDbConnection(this.SqlProvider.DbName))
                        {
                            conn.Open();
                            // segment -> scale factor mapping
                            var scaleFactors = new Dictionary<int, ScaleFactors>();
                            // The first query collects the segments present in the range so all
                            // their metering configurations can be loaded in one further query.
                            using (var cmd = conn.CreateCommand())
                            {
                                // select Metering Config and scale factors
                                // (for all used segments in one query).
                                cmd.CommandText = $@"SELECT distinct h.SEG_ID from MDATA_HYPER_WAVES h where h.METER_POINT_ID = {meterPointId} and  h.TIMESTAMP_UTC >= {dateRange.StartUtc.ConvertTimestamp()} and h.TIMESTAMP_UTC <= {dateRange.EndUtc.ConvertTimestamp()}";
                                var segments = new HashSet<int>();
                                using (var reader = cmd.ExecuteReader())
                                {
                                    while (reader.Read())
                                    {
                                        segments.Add(reader.GetInt32(0));
                                    }
                                }
                                if (segments.Count == 0)
                                {
                                    // With no segments in range this break leaves the switch, so
                                    // the graph stays empty and the connection is disposed.
                                    break;
                                }
                                // Loads the configuration JSON for every collected segment and
                                // turns each into scale factors keyed by segment id.
                                cmd.CommandText = $@"
select s.SEG_ID, METERING_CONFIG_JSON
from METERING_CONFIG m, SEGMENTS s 
where s.INSTRUMENT_CONFIG_KEY = m.INSTRUMENT_CONFIG_KEY and s.SEG_ID in ({segments.ToList().Concat(",")})";

                                using (var reader = cmd.ExecuteReader())
                                {
                                    while (reader.Read())
                                    {
                                        var meteringConfig = Newtonsoft.Json.JsonConvert.DeserializeObject<MeteringConfigExt>((string)reader[1]);
                                        scaleFactors[reader.GetInt32(0)] = meteringConfig.CreateScaleFactors();
                                    }
                                }
                            }
                            using (var cmd = conn.CreateCommand())
                            {
                                // The first letter of the column name decides voltage versus
                                // current, and a name containing "500KHZ" sets includeAmplitude.
                                var isVoltage = leafNode.SqlColumnName[0] == 'V';
                                var includeAmplitude = leafNode.SqlColumnName.Contains("500KHZ");

                                cmd.CommandText = SqlProvider.GetHyperWaveGraphData(meterPointId, recordLimit, isVoltage, includeAmplitude);
                                // These parameters are long timestamps widened by 20 ms on each
                                // side; samples are filtered against the exact range below.
                                cmd.AddNewParameter("RANGE_START", System.Data.DbType.Int64, dateRange.StartUtc.AddMilliseconds(-20.0).ConvertTimestamp());
                                cmd.AddNewParameter("RANGE_END", System.Data.DbType.Int64, dateRange.EndUtc.AddMilliseconds(20.0).ConvertTimestamp());
                                using (var reader = cmd.ExecuteReader())
                                {
                                    while (reader.Read() && graphData.Content.Count < recordLimit)
                                    {
                                        DateTime ts = reader.GetField<long>(0).ConvertTimestamp();
                                        int segId = reader.GetInt32(1);
                                        byte[] data = reader.GetField<byte[]>(2);
                                        byte[] header = reader.GetField<byte[]>(3);
                                        // When includeAmplitude is true, column 4 is not read and
                                        // samples are 20 ticks (2 µs) apart; otherwise the
                                        // amplitude blob is read and the spacing is 2 ticks (0.2
                                        // µs), one tick being 100 ns.
                                        byte[] amps = includeAmplitude ? null : reader.GetField<byte[]>(4);
                                        short[][] waveCCD;
                                        int tickStep = amps != null ? 2 : 20;

                                        // The data blob is zlib-decompressed and passed through
                                        // InverseTransposeShort before either decoding path.
                                        data = WaveParser.InverseTransposeShort(ZlibStream.UncompressBuffer(data));
                                        if (tickStep == 2)
                                        {
                                            // With amplitudes, the data is first expanded against
                                            // the header and then decoded with the amplitudes;
                                            // without them it is decoded against the header
                                            // directly. Item2 holds one short array per channel.
                                            var expanded = WaveParser.Decompress10XWaveShortByteArray(data, ZlibStream.UncompressBuffer(header));
                                            waveCCD = WaveParser.Decompress10XWaveShort(expanded, ZlibStream.UncompressBuffer(amps)).Item2;
                                        }
                                        else
                                        {
                                            waveCCD = WaveParser.Decompress10XWaveShort(data, ZlibStream.UncompressBuffer(header)).Item2;
                                        }
                                        // ChannelNumber must have a value; it is 1-based, so
                                        // channel 1 reads waveCCD[0].
                                        var idx = leafNode.ChannelNumber.Value - 1;
                                        var scaleFactor = isVoltage ? scaleFactors[segId].VoltageScaleFactors[idx] : scaleFactors[segId].CurrentScaleFactors[idx];

                                        // The timestamp advances for every sample, kept or not, so
                                        // only samples inside the exact range are added and each
                                        // keeps its true time.
                                        for (int i = 0; i < waveCCD[idx].Length; i++)
                                        {
                                            if (ts >= dateRange.StartUtc && ts <= dateRange.EndUtc)
                                            {
                                                graphData.Content.Add(new GraphPoint
                                                {
                                                    TimestampUTC = ts,
                                                    Value = waveCCD[idx][i] * scaleFactor
                                                });
                                                if (graphData.Content.Count == recordLimit)
                                                {
                                                    // Ends this row's samples; the while condition then
                                                    // stops reading further rows.
                                                    break;
                                                }
                                            }
                                            ts = ts.AddTicks(tickStep);
                                        }
                                    }
                                    break;
                                }
                            }
                        }
                    }
                    else // Slow
                    {
                        using (var conn = DbHelper.CreateDbConnection(this.SqlProvider.DbName))
                        {
                            conn.Open();
                            using (var cmd = conn.CreateCommand())
                            {
                                // Slow waveforms: each row holds a compressed Waveform in column 0
                                // and a metadata timestamp in column 1.
                                cmd.CommandText = SqlProvider.GetWaveformGraphData(meterPointId, recordLimit);
                                cmd.AddNewParameter("RANGE_START", System.Data.DbType.Int64,
                                    dateRange.StartUtc.ConvertTimestamp());
                                cmd.AddNewParameter("RANGE_END", System.Data.DbType.Int64,
                                    dateRange.EndUtc.ConvertTimestamp());
                                using (var reader = cmd.ExecuteReader())
                                {
                                    while (reader.Read() && graphData.Content.Count < recordLimit)
                                    {
                                        var wave = Waveform.FromNrbfCompressed(reader.GetField<byte[]>(0));
                                        var metadataTime = reader.GetField<long>(1).ConvertTimestamp();

                                        var _startTime = wave.StartTime;

                                        // A waveform without its own start time falls back to the
                                        // row's metadata timestamp.
                                        if (_startTime == DateTime.MinValue)
                                            _startTime = metadataTime;

                                        DateTime waveLocalStartTime = _startTime;

                                        // The sample spacing comes from DuoInterSampleTicks.
                                        var dt = TimeSpan.FromTicks((long)wave.DuoInterSampleTicks);

                                        float[] samples = null;
                                        // Only "VSamples" and "ISamples" columns produce samples;
                                        // any other name, or a missing array, leaves samples null
                                        // and the row adds nothing.
                                        if (leafNode.SqlColumnName == "VSamples" && wave.VSamples != null)
                                            samples = wave.VSamples[leafNode.ChannelNumber.Value - 1];
                                        else if (leafNode.SqlColumnName == "ISamples" && wave.ISamples != null)
                                            samples = wave.ISamples[leafNode.ChannelNumber.Value - 1];

                                        if (samples != null)
                                        {
                                            for (int i = 0; i < wave.SampleCount; i++)
                                            {
                                                // waveLocalStartTime is MinValue only when both the
                                                // waveform and the metadata lack a time; then points
                                                // are added without range filtering and carry
                                                // RelativeTime.
                                                if (waveLocalStartTime != DateTime.MinValue)
                                                {
                                                    // Time advances per sample whether or not the sample
                                                    // falls inside the range.
                                                    if (_startTime >= dateRange.StartUtc && _startTime <= dateRange.EndUtc)
                                                    {
                                                        graphData.Content.Add(new GraphPoint
                                                        {
                                                            TimestampUTC = _startTime,
                                                            Value = samples[i]
                                                        });
                                                        if (graphData.Content.Count == recordLimit)
                                                        {
                                                            break;
                                                        }
                                                    }
                                                    _startTime += dt;
                                                }
                                                else
                                                {
                                                    // RelativeTime is seconds since the first sample,
                                                    // ticks divided by 10000000. Worked: a spacing of 1
                                                    // ms gives 0, 0.001, 0.002 and so on.
                                                    graphData.Content.Add(new GraphPoint
                                                    {
                                                        RelativeTime = (_startTime - waveLocalStartTime).Ticks / 10000000.0,
                                                        TimestampUTC = _startTime,
                                                        Value = samples[i]
                                                    });
                                                    if (graphData.Content.Count == recordLimit)
                                                    {
                                                        break;
                                                    }
                                                    _startTime += dt;
                                                }
                                            }
                                        }
                                    }
                                    break;
                                }
                            }
                        }
                    }
                    break;

                default:
                    break;
            }

            // ResultsTruncated is set when any one of the three outputs holds exactly recordLimit
            // entries; the Count > 0 tests keep an empty result from being flagged when
            // recordLimit is 0.
            if ((graphData.Content.Count > 0 && graphData.Content.Count == recordLimit)
                || (graphData.HarmonicSpectrumContent.Count > 0 && graphData.HarmonicSpectrumContent.Count == recordLimit)
                || (graphData.PhasorContent.TimestampsUTC.Count > 0 && graphData.PhasorContent.TimestampsUTC.Count == recordLimit))
            {
                graphData.ResultsTruncated = true;
            }

            // Only Content is sorted by timestamp; spectrum and phasor outputs keep their query
            // order.
            graphData.Content.Sort(new GraphComparer());

            return graphData;
        }

        /// <summary>
        /// Loads one segment's metering configuration by joining SEGMENTS and METERING_CONFIG on
        /// INSTRUMENT_CONFIG_KEY; returns null when no row matches and reads only the first row if
        /// several do.
        /// </summary>
        private MeteringConfigExt GetMeteringConfigBySegId(int segId)
        {
            // Opens its own connection, so it can run while a caller's reader keeps another one
            // open.
            using (var conn = DbHelper.CreateDbConnection(this.SqlProvider.DbName))
            {
                conn.Open();
                using (var cmd = conn.CreateCommand())
                {
                    cmd.CommandText = $@"
select m.METERING_CONFIG_JSON
FROM Segments s, METERING_CONFIG m
WHERE s.SEG_ID = {segId} and s.INSTRUMENT_CONFIG_KEY = m.INSTRUMENT_CONFIG_KEY";

                    using (var reader = cmd.ExecuteReader())
                    {
                        if (!reader.Read())
                        {
                            return null;
                        }
                        // Column 0 holds the configuration JSON, deserialized with Newtonsoft.Json
                        // into MeteringConfigExt.
                        return JsonConvert.DeserializeObject<MeteringConfigExt>((string)reader[0]);
                    }
                }
            }
        }

        /// <summary>
        /// Loads the saved analysis functions, rebuilding each argument list from the stored
        /// comma-separated node names and harmonic numbers.
        /// </summary>
        public List<GraphAnalysisFunction> GetAnalysisFunctions()
        {
            var query = @"SELECT NAME,
                               MONITOR_PARAMETER_TYPE_ID,
                               FUNCTION_BODY,
                               ARGUMENTS,
                               HARMONIC_SELECTIONS
                          FROM GRAPH_ANALYSIS_FUNCTIONS";

            var first = new List<GraphAnalysisFunction>();

            // Name-to-node map in which a repeated name keeps the last node; an argument name
            // missing from it makes lookup[x] throw KeyNotFoundException.
            var lookupList = ConfigDal.GetAllGraphNodes(true).ToList();
            var lookup = new Dictionary<string, GraphNode>();
            lookupList.ForEach(x => lookup[x.Name] = x);

            using (var conn = this.CreateConnection())
            {
                conn.Open();
                var cmd = conn.CreateCommand();

                cmd.CommandText = query;
                using (IDataReader reader = cmd.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        var name = reader.GetField<string>("NAME");
                        // Splitting keeps empty entries, so an empty ARGUMENTS string yields one
                        // empty name to look up.
                        var nodes = reader.GetField<string>("ARGUMENTS").Split(new[] { ',' }, StringSplitOptions.None).Select(x => lookup[x]).ToArray();
                        // decimal.Parse uses the current culture and throws on text that does not
                        // parse.
                        var harmonics = reader.GetField<string>("HARMONIC_SELECTIONS").Split(new[] { ',' }, StringSplitOptions.None).Select(x => decimal.Parse(x)).ToList();
                        // Rows whose node and harmonic counts differ are reported on the console
                        // and left out of the result.
                        if (harmonics.Count != nodes.Length)
                        {
                            Console.WriteLine("Unable to construction function " + name);
                            continue;
                        }
                        for (int i = 0; i < harmonics.Count; i++)
                        {
                            // Harmonic numbers are applied only to harmonic nodes; the entries for
                            // other nodes are parsed but not used.
                            if (nodes[i].IsHarmonic)
                            {
                                nodes[i].SelectedHarmonic = harmonics[i];
                                nodes[i].Harmonic = harmonics[i];
                            }
                        }

                        // The result node takes the function name for all three of its names and
                        // its parameter type from the stored type id.
                        first.Add(new GraphAnalysisFunction
                        {
                            Name = name,
                            FunctionBody = reader.GetField<string>("FUNCTION_BODY"),
                            Result = new GraphNode { Name = name, LongName = name, ShortName = name, ParameterType = ConfigDal.MonitorParameterTypeLookup[reader.GetField<int>("MONITOR_PARAMETER_TYPE_ID")] },
                            Arguments = nodes
                        });
                    }
                }
            }

            return first;
        }

        /// <summary>
        /// Saves a function in the row layout GetAnalysisFunctions reads; each argument contributes
        /// one name and one SelectedHarmonic, so the two stored lists have equal length.
        /// </summary>
        public void CreateFunction(GraphAnalysisFunction function)
        {
            var query = @"INSERT INTO GRAPH_ANALYSIS_FUNCTIONS ( NAME,  MONITOR_PARAMETER_TYPE_ID,  FUNCTION_BODY,  ARGUMENTS,  HARMONIC_SELECTIONS) 
                                                      VALUES (@NAME, @MONITOR_PARAMETER_TYPE_ID, @FUNCTION_BODY, @ARGUMENTS, @HARMONIC_SELECTIONS)";

            // Argument names and harmonics are joined with "," in argument order, the separator
            // GetAnalysisFunctions splits on.
            ExecuteInsert(query, function, x => new[]
            {
                DbParameterMapping.Create("NAME", DbType.String, x.Name),
                DbParameterMapping.Create("MONITOR_PARAMETER_TYPE_ID", DbType.Int32, x.Result.ParameterType.Id),
                DbParameterMapping.Create("FUNCTION_BODY", DbType.String, x.FunctionBody),
                DbParameterMapping.Create("ARGUMENTS", DbType.String, x.Arguments.Select(y => y.Name).ToList().Concat(",")),
                DbParameterMapping.Create("HARMONIC_SELECTIONS", DbType.String, x.Arguments.Select(y => y.SelectedHarmonic).ToList().Concat(","))
            });
        }

        /// <summary>
        /// Fetches each argument's graph with its own SelectedHarmonic and the shared range and
        /// period, then evaluates the function body over those graphs.
        /// </summary>
        public GraphData CalculateGraph(GraphAnalysisFunction function, int meterId, int meterPointId, DateRange dateRange, TrendPeriod trendPeriod, int period)
        {
            var args = new List<GraphData>();
            foreach (var argument in function.Arguments)
            {
                args.Add(GetGraphData(meterId, meterPointId, argument, dateRange, trendPeriod, period, argument.SelectedHarmonic));
            }
            // Arguments are fetched in order, so the first becomes parameter a and the second b.
            return CalculateGraph(function.Result, args, function.FunctionBody);
        }

        /// <summary>
        /// Checks a function body before it is compiled: every character must be ASCII and be a
        /// letter, digit, whitespace, underscore or one of the listed signs, and every identifier
        /// must be a System.Math public static method name or one of the listed words; otherwise it
        /// throws.
        /// </summary>
        private static void EnsureArithmeticFunctionBody(string function)
        {
            // A null body is treated as empty and passes both checks.
            var body = function ?? string.Empty;
            foreach (var c in body)
            {
                // Characters such as quotes, square brackets, @ and # fail this test.
                if (c > 127 || (!char.IsLetterOrDigit(c) && !char.IsWhiteSpace(c) && c != '_' && "+-*/%<>=!&|?:;(),.{}".IndexOf(c) < 0))
                    throw new Exception("Unable to compile function: unsupported character '" + c + "'.");
            }

            var allowed = new HashSet<string>(typeof(Math).GetMethods(BindingFlags.Public | BindingFlags.Static).Select(m => m.Name))
            {
                "result", "a", "b", "Math", "PI", "E", "double", "if", "else", "return"
            };
            // Number literals are matched first, with optional fraction, exponent and d, f or m
            // suffix, so "1e5" or "2.5f" is not taken as a name. Worked: "result = Math.Sqrt(a*a +
            // b*b);" yields result, Math, Sqrt, a, a, b, b, all allowed, while "System.Console"
            // fails on "System".
            foreach (Match m in Regex.Matches(body, @"\d+(\.\d+)?([eE][+-]?\d+)?[dDfFmM]?|[A-Za-z_]\w*"))
            {
                if ((char.IsLetter(m.Value[0]) || m.Value[0] == '_') && !allowed.Contains(m.Value))
                    throw new Exception("Unable to compile function: unsupported name '" + m.Value + "'.");
            }
        }

        /// <summary>
        /// Compiles the body into a static method and evaluates it once per point index of the
        /// first argument.
        /// </summary>
        private GraphData CalculateGraph(GraphNode calcNode, List<GraphData> arguments, string function)
        {
            EnsureArithmeticFunctionBody(function);
            // The body sits between "double result = 0;" and "return result;", so it must assign
            // result and may read a and b; Calc takes exactly two doubles.
            var code = @"
namespace Osprey.Common.DataContracts
{
    public static class Script
    {
        public static double Calc(double a, double b)
        {
            double result = 0;
" + function + @"
            return result;
        }
    }
}";
            var compiler = new Microsoft.CSharp.CSharpCodeProvider();


            // Builds an in-memory library assembly rather than an executable; a new assembly is
            // compiled on every call.
            var p = new CompilerParameters();
            p.GenerateExecutable = false;
            p.GenerateInMemory = true;
            var results = compiler.CompileAssemblyFromSource(p, code);

            // All compiler error messages are joined, one per line, into a single exception.
            if (results.Errors.HasErrors)
            {
                StringBuilder sb = new StringBuilder();

                foreach (CompilerError error in results.Errors)
                {
                    sb.AppendLine(error.ErrorText);
                }

                throw new Exception("Unable to compile function: " + sb.ToString());
            }

            // Finds the generated Script type and its Calc method by name.
            var script = results.CompiledAssembly.GetExportedTypes().Where(x => x.Name == "Script").First();
            var method = script.GetMethod("Calc");
            // One slot per argument graph; method.Invoke succeeds only when there are exactly two,
            // matching a and b.
            var arr = new object[arguments.Count];
            // arguments must be non-empty, since the result size and the timestamps come from the
            // first argument.
            GraphData graph = new GraphData
            {
                Config = calcNode,
                Content = new List<GraphPoint>(arguments[0].Content.Count),
            };
            // Points are paired by index, not by timestamp, and each other argument needs at least
            // as many points as the first or Content[i] throws ArgumentOutOfRangeException.
            // Worked: a = 3.0 and b = 4.0 with the Sqrt body give 5.0 at the first argument's
            // timestamp.
            for (int i = 0; i < arguments[0].Content.Count; i++)
            {
                for (int j = 0; j < arguments.Count; j++)
                    arr[j] = arguments[j].Content[i].Value;
                var newResult = new GraphPoint
                {
                    TimestampUTC = arguments[0].Content[i].TimestampUTC,
                    Value = (double)method.Invoke(null, arr)
                };

                graph.Content.Add(newResult);
            }

            return graph;
        }

        /// <summary>
        /// Returns the data ranges for a meter or meter point between two times from a stored
        /// procedure, one entry per result row.
        /// </summary>
        public List<DataRangeDesc> GetDataRangeDesc(MonitorDataStructureType dataStructureType, int meterId, int meterPointId, DateTime startTime, DateTime endTime, string tableName, int period)
        {
            var sw = Stopwatch.StartNew();
            var dataRanges = new List<DataRangeDesc>();

            string caption = string.Empty;
            string id = string.Empty;
            int idValue = 0;

            // Wideband uses the meter point id and a table name, Telemetry the meter id and no
            // table; any other structure type leaves the procedure and id parameter names empty.
            if (dataStructureType == MonitorDataStructureType.Wideband)
            {
                caption = "RETURN_DATE_RANGES_C";
                id = "pi_meter_point_id";
                idValue = meterPointId;
            }
            else if (dataStructureType == MonitorDataStructureType.Telemetry)
            {
                caption = "RETURN_DATE_RANGES_TELEMETRY_C";
                id = "pi_meter_id";
                idValue = meterId;
            }
            using (var conn = this.CreateConnection())
            {
                conn.Open();

                using (var cmd = conn.CreateCommand())
                {
                    cmd.CommandType = CommandType.StoredProcedure;
                    cmd.CommandText = caption;

                    cmd.AddNewParameter(id, DbType.Int32, idValue);
                    cmd.AddNewParameter("pi_start_date", DbType.DateTime, startTime);
                    cmd.AddNewParameter("pi_end_date", DbType.DateTime, endTime);

                    if (dataStructureType == MonitorDataStructureType.Wideband)
                    {
                        cmd.AddNewParameter("pi_table", DbType.String, tableName);

                    }
                    
                    using (var reader = cmd.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            var summary = new DataRangeDesc();
                             
                            // Column 0 is the range start and column 1 the end, stored as read
                            // without changing their Kind.
                            summary.StartDateUtc = reader.GetDateTime(0);
                            summary.EndDateUtc = reader.GetDateTime(1);
                            dataRanges.Add(summary);
                        }
                    }
                }
            }
            sw.Stop();
            return dataRanges;
        }

        /// <summary>
        /// Returns the latest date available across the given tables for one id, in local time, or
        /// null.
        /// </summary>
        public DateTime? GetMaxAvailableGraphDate(string[] tables, int id)
        {
            var sw = Stopwatch.StartNew();
            // Telemetry tables are keyed by meter id and the others by meter point id, so
            // including TELEMETRY_DATA switches the column for every table in the list.
            var columnName = tables.Contains("TELEMETRY_DATA") ? "METER_ID" : "METER_POINT_ID";
            var result = ExecuteReaderSingle(SqlProvider.GetMaxAvailableGraphDate(tables, columnName), id, parameter => new List<DbParameterMapping> { DbParameterMapping.Create(columnName, System.Data.DbType.Int32, parameter) }, reader =>
            {
                DateTime? date = null;
                var value = reader.GetValue(0);
                // Any value that is not a DateTime, DBNull included, leaves the result null.
                if (value.GetType() != typeof(DBNull) && value.GetType() == typeof(DateTime))
                {
                    // The stored value is treated as UTC and converted to the machine's local
                    // zone. Worked: 12:00 UTC on a UTC+2 machine returns 14:00.
                    date = DateTime.SpecifyKind((DateTime)value, DateTimeKind.Utc).ToLocalTime();
                }
                return date;
            });
            sw.Stop();
            return result;
        }

        /// <summary>
        /// Orders graph points by timestamp alone, for the final sort in GetGraphData.
        /// </summary>
        private class GraphComparer : IComparer<GraphPoint>
        {
            public int Compare(GraphPoint x, GraphPoint y)
            {
                return x.TimestampUTC.CompareTo(y.TimestampUTC);
            }
        }

        /// <summary>
        /// Maps one trend row: column 0 is the timestamp, marked UTC, and the remaining columns
        /// fill Data one place to the left. Worked: four fields give Data of length 3 with column 2
        /// in Data[1]; a NULL becomes a null entry.
        /// </summary>
        static TrendDataSample ToTrendDataSample(IDataReader reader)
        {
            TrendDataSample dataSample = new TrendDataSample();
            dataSample.TimestampUtc = DateTime.SpecifyKind(reader.GetDateTime(0), DateTimeKind.Utc);
            dataSample.Data = new decimal?[reader.FieldCount - 1];
            for (int i = 1; i < reader.FieldCount; ++i)
                dataSample.Data[i - 1] = reader[i] == DBNull.Value ? default(decimal?) : Convert.ToDecimal(reader[i]);
            return dataSample;
        }

        private static HarmonicTrendSpectrumData ToHarmonicTrendSpectrumDataSample(
            IDataReader reader)
        {
            HarmonicTrendSpectrumData dataSample = new HarmonicTrendSpectrumData();
            dataSample.HarmNum = reader.GetInt32(0);
            dataSample.Data = reader.GetFloat(1);
            return dataSample;
        }

        static IEnumerable<DbParameterMapping> ToGetGetTrendDataParamsWithDateRange(
            object[] args)
        {
            return new[]
            {
                DbParameterMapping.Create("METER_POINT_ID", DbType.Int32, args[0]),
                DbParameterMapping.Create("PERIOD_START_UTC", DbType.DateTime, args[1]),
                DbParameterMapping.Create("PERIOD_END_UTC", DbType.DateTime, args[2]),
            };
        }

        static IEnumerable<DbParameterMapping> ToGetGetTrendDataParams(
            int meterPointId)
        {
            return new[]
            {
                DbParameterMapping.Create("METER_POINT_ID", DbType.Int32, meterPointId)
            };
        }

        /// <summary>
        /// Builds one availability span: column 0 read as a 16-bit table id, column 1 as the start,
        /// and Duration as column 2 minus column 1.
        /// </summary>
        static TrendDataAvailableSpan ToGetGetTrendDataSpans(
            IDataReader reader)
        {
            return new TrendDataAvailableSpan
            {
                TrendParameterTableID = reader.GetInt16(0),
                StartDate = reader.GetDateTime(1),
                Duration = reader.GetDateTime(2) - reader.GetDateTime(1)
            };
        }

        IEnumerable<DbParameterMapping> MapTelemetryParameters(
            object[] values)
        {
            return new List<DbParameterMapping>
            {
                DbParameterMapping.Create("PI_METER", DbType.Int32, values[0]),
                DbParameterMapping.Create("PI_START_DATE", DbType.DateTime, values[1]),
                DbParameterMapping.Create("PI_END_DATE", DbType.DateTime, values[2])
            };
        }

        DataRangeDesc GetDateRangeDescData(
                IDataReader reader)
        {
            DataRangeDesc summary = new DataRangeDesc();
            int index = 0;

            DateTime start = reader.GetDateTime(index++);
            DateTime end = reader.GetDateTime(index++);
            summary.StartDateUtc = new DateTime(start.Year, start.Month, start.Day, start.Hour, start.Minute, start.Second, start.Millisecond, DateTimeKind.Utc);
            summary.EndDateUtc = new DateTime(end.Year, end.Month, end.Day, end.Hour, end.Minute, end.Second, end.Millisecond, DateTimeKind.Utc);

            return summary;
        }

        IEnumerable<DbParameterMapping> MapTrendParameters(
            object[] values)
        {
            return new List<DbParameterMapping>
            {
                DbParameterMapping.Create("PI_METERPOINT", DbType.Int32, values[0]),
                DbParameterMapping.Create("PI_START_DATE", DbType.DateTime, values[1]),
                DbParameterMapping.Create("PI_END_DATE", DbType.DateTime, values[2]),
                DbParameterMapping.Create("PI_TABLE", DbType.String, values[3])
            };
        }
    }
}
