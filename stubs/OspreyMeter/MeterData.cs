// Stand-in for a modern Osprey meter (device): the data it records (a segment per attached meter point, ten-minute trends, a dip event, telemetry) and hands to a download.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using Osprey.Common.DataContracts;
using Osprey.Common.DataContracts.DataTables;
using Osprey.Common.DataContracts.Framework;

namespace OspreyMeter
{
    public sealed partial class StandInOspreyMeter
    {
        /// <summary>The ten-minute trend period, in ms, as the meter stamps its trends.</summary>
        public const int TenMinuteTrendPeriod = 600000;

        /// <summary>The trends recorded when a meter point is attached: the three ten-minute intervals before.</summary>
        public const int TrendsPerSegment = 3;

        /// <summary>The id of the data database; the server resets its data high-water marks when it changes.</summary>
        public Guid DataDatabaseId { get; } = Guid.NewGuid();

        /// <summary>The decoders of the meter's trend records: a timestamp and the four channel voltages.</summary>
        private static readonly BlobDecoder[] Decoders = new[] { BlobDecoderTypes.TrendRms, BlobDecoderTypes.TrendRmsMin, BlobDecoderTypes.TrendRmsMax }
            .Select(type => BlobDecoder.CreateDecoder(new[] { "Type " + type, "Field Timestamp, Int64", "Field VRms, Single, None, 4" }))
            // Event payloads: the dip sub decoder, its fields named as MDATA_EVENTS' mapper takes them (start, duration, the three phases' minimum voltages, the waveform store windows around start and stop).
            .Concat(new[] { BlobDecoder.CreateDecoder(new[] { "Type " + BlobDecoderTypes.PQEvents, "Sub Dip", "Field START_TIMESTAMP_UTC, Int64", "Field DURATION, Double",
                                                              "Field MIN1, Single", "Field MIN2, Single", "Field MIN3, Single", "Field START_PRE_STORE_TIME, Int64",
                                                              "Field START_POST_STORE_TIME, Int64", "Field STOP_PRE_STORE_TIME, Int64", "Field STOP_POST_STORE_TIME, Int64", "End" }) })
            .ToArray();

        /// <summary>The monitor of the meter's dips: MONITORS' Channel1Volt, a cycle monitor (dip payload) of single-phase dips.</summary>
        public const int DipMonitorId = 5;

        /// <summary>The key of the decoder set the meter's segments are recorded with.</summary>
        public const string DecoderSetKey = "stand-in-meter-trend-decoders";

        /// <summary>The id of the telemetry database; the server resets its telemetry high-water mark when it changes.</summary>
        public Guid TelemetryDatabaseId { get; } = Guid.NewGuid();

        /// <summary>The telemetry the meter logged, oldest first (row id = position + 1): its CPU temperature at the three ten-minute marks before it started.</summary>
        public IList<TelemetryChannelData> Telemetry { get; } = Enumerable.Range(1, TrendsPerSegment).Reverse().Select(i => new TelemetryChannelData
        {
            Timestamp = new DateTime(DateTime.UtcNow.Ticks / TimeSpan.FromMinutes(10).Ticks * TimeSpan.FromMinutes(10).Ticks, DateTimeKind.Utc).AddMinutes(-10 * i),
            ChannelID = (int)TelemetryChannelIds.DigitalTempCPU, Value = 40 + i
        }).ToList();

        private readonly object _dataLock = new object();
        private readonly List<Segment> _segments = new List<Segment>();
        private readonly List<Trend> _trends = new List<Trend>();
        private readonly List<Dip> _dips = new List<Dip>();

        public sealed class Segment
        {
            public int SegmentId;
            public int MeterPointId;
            public DateTime Start;
            public MeterConfig Config;
        }

        public sealed class Trend
        {
            public int TrendId;
            public Segment Segment;
            public DateTime Timestamp;
            public float[] VRms;
        }

        public sealed class Dip
        {
            public int EventId;
            public Segment Segment;
            public DateTime Start;
            public DateTime Timestamp;
            public double Duration;
            public float[] Min;
        }

        /// <summary>The dip events the meter keeps, oldest first.</summary>
        public IList<Dip> Dips
        {
            get { lock (_dataLock) return _dips.ToArray(); }
        }

        /// <summary>The trends the meter keeps, oldest first.</summary>
        public IList<Trend> Trends
        {
            get { lock (_dataLock) return _trends.ToArray(); }
        }

        /// <summary>
        /// A meter point attached with a configuration starts a segment; the meter holds the ten-minute trends of the
        /// intervals before it (the declared voltage plus a step per interval and channel), and the segment starts with the first.
        /// </summary>
        private void StartSegment(MeterConfig config, string configKey, float declaredVoltage)
        {
            lock (_dataLock)
            {
                var now = DateTime.UtcNow;
                // The meter's own id of the meter point: the one its earlier segments have, else the next.
                var meterPointId = _segments.Where(s => s.Config.MeterPointName == config.MeterPointName).Select(s => s.MeterPointId)
                    .DefaultIfEmpty(_segments.Select(s => s.MeterPointId).DefaultIfEmpty(0).Max() + 1).First();
                var end = new DateTime(now.Ticks - now.Ticks % TimeSpan.FromMinutes(10).Ticks, DateTimeKind.Utc);
                var segment = new Segment { SegmentId = _segments.Count + 1, MeterPointId = meterPointId, Start = end.AddMinutes(-10 * TrendsPerSegment), Config = config };
                config.MeterPointID = meterPointId;
                config.ConfigID = segment.SegmentId;
                config.ConfigKey = configKey;
                _segments.Add(segment);
                for (var i = TrendsPerSegment; i > 0; i--)
                {
                    var step = _trends.Count;
                    _trends.Add(new Trend
                    {
                        TrendId = _trends.Count + 1, Segment = segment, Timestamp = end.AddMinutes(-10 * (i - 1)),
                        VRms = Enumerable.Range(0, 4).Select(channel => declaredVoltage + step + channel / 2f).ToArray()
                    });
                }
                // One dip in the last interval: 80 ms down to 70 % of the declared voltage (less a step per phase).
                var dipEnd = end.AddMinutes(-5);
                _dips.Add(new Dip
                {
                    EventId = _dips.Count + 1, Segment = segment, Start = dipEnd.AddMilliseconds(-80), Timestamp = dipEnd, Duration = 0.08,
                    Min = Enumerable.Range(0, 3).Select(phase => declaredVoltage * 0.7f - phase).ToArray()
                });
            }
        }

        private static byte[] TrendBlob(Trend trend)
        {
            using (var stream = new MemoryStream())
            using (var writer = new BinaryWriter(stream))
            {
                writer.Write(DuoData.ConvertTimestamp(trend.Timestamp));
                foreach (var value in trend.VRms) writer.Write(value);
                writer.Flush();
                return stream.ToArray();
            }
        }

        private static byte[] DipBlob(Dip dip)
        {
            using (var stream = new MemoryStream())
            using (var writer = new BinaryWriter(stream))
            {
                writer.Write(DuoData.ConvertTimestamp(dip.Start));
                writer.Write(dip.Duration);
                foreach (var value in dip.Min) writer.Write(value);
                foreach (var time in new[] { dip.Start.AddMilliseconds(-100), dip.Start.AddMilliseconds(100), dip.Timestamp.AddMilliseconds(-100), dip.Timestamp.AddMilliseconds(100) })
                    writer.Write(DuoData.ConvertTimestamp(time));
                writer.Flush();
                return stream.ToArray();
            }
        }

        /// <summary>Everything past the high-water marks (or, with a period, only what lies in it).</summary>
        private DuoData CreateDuoData(HighwaterMarks highwater, DataDownloadSettings settings, DateTime? start, DateTime? stop)
        {
            settings = settings ?? new DataDownloadSettings(true);
            lock (_dataLock)
            {
                // Marks of another data database count from nothing.
                var marks = highwater != null && highwater.DataDatabaseId == DataDatabaseId.ToString() ? highwater : new HighwaterMarks();
                var trends = settings.GetTrends
                    ? _trends.Where(t => t.TrendId > marks.TrendHighwater && (!start.HasValue || t.Timestamp >= start) && (!stop.HasValue || t.Timestamp <= stop)).ToList()
                    : new List<Trend>();
                var dips = settings.GetPQEvents
                    ? _dips.Where(d => d.EventId > marks.PQEventsHighwater && (!start.HasValue || d.Timestamp >= start) && (!stop.HasValue || d.Timestamp <= stop)).ToList()
                    : new List<Dip>();
                var segments = settings.GetSegments ? _segments.Where(s => s.SegmentId > marks.SegHighwater).ToList() : new List<Segment>();

                var points = _segments.GroupBy(s => s.MeterPointId).Select(g => g.Last()).ToList();
                var meterPoints = new MeterPointsMeterTable(points.Count);
                for (var i = 0; i < points.Count; i++)
                {
                    meterPoints.MeterPointID[i] = points[i].MeterPointId;
                    meterPoints.MeterPointName[i] = points[i].Config.MeterPointName;
                    meterPoints.Description[i] = points[i].Config.Description;
                    meterPoints.TopologyID[i] = (int)points[i].Config.Topology;
                    meterPoints.Timestamp[i] = points[i].Start;
                }

                var segmentsTable = new SegmentsTable(segments.Count);
                for (var i = 0; i < segments.Count; i++)
                {
                    segmentsTable.SegmentID[i] = segments[i].SegmentId;
                    segmentsTable.Timestamp[i] = segments[i].Start;
                    segmentsTable.ConfigKey[i] = segments[i].Config.ConfigKey;
                    segmentsTable.ConfigId[i] = segments[i].Config.ConfigID;
                    segmentsTable.MeterPointID[i] = segments[i].MeterPointId;
                    segmentsTable.BlobDecoderSetKey[i] = DecoderSetKey;
                    segmentsTable.MeterpointNameLookup[segments[i].MeterPointId] = segments[i].Config.MeterPointName;
                }

                var trendsTable = new TrendsMeterTable(trends.Count, false);
                for (var i = 0; i < trends.Count; i++)
                {
                    trendsTable.TrendID[i] = trends[i].TrendId;
                    trendsTable.MeterPointID[i] = trends[i].Segment.MeterPointId;
                    trendsTable.SegmentID[i] = trends[i].Segment.SegmentId;
                    trendsTable.Timestamp[i] = trends[i].Timestamp;
                    trendsTable.TrendPeriod[i] = TenMinuteTrendPeriod;
                    trendsTable.TrendRms[i] = TrendBlob(trends[i]);
                }
                trendsTable.MaxRow = trends.Count;

                var events = new PQEventTable(dips.Count);
                for (var i = 0; i < dips.Count; i++)
                {
                    events.PQEventID[i] = dips[i].EventId;
                    events.MeterPointID[i] = dips[i].Segment.MeterPointId;
                    events.SegmentID[i] = dips[i].Segment.SegmentId;
                    events.Timestamp[i] = dips[i].Timestamp;
                    events.MonitorID[i] = DipMonitorId;
                    events.Payload[i] = DipBlob(dips[i]);
                }

#pragma warning disable 618
                return new DuoData
                {
                    MeterPoints = meterPoints,
                    SegmentsData = segmentsTable,
                    TrendData10Min = trendsTable,
                    PQEventData = events,
                    ScaleFactorLookup = _segments.ToDictionary(s => s.SegmentId, s => s.Config.CreateScaleFactors()),
                    DataDatabaseId = DataDatabaseId,
                    MetaDatabaseId = MetaDatabaseId,
                    LogDatabaseId = DataDatabaseId
                };
#pragma warning restore 618
            }
        }

        public sealed partial class MeterGateway
        {
            public DuoData ReadNewData(HighwaterMarks highwater, Dictionary<string, HarmonicMask> meterPointNameToMaskMap, DataDownloadSettings dataDownload) =>
                _meter.CreateDuoData(highwater, dataDownload, null, null);

            public DuoData ReadData(HighwaterMarks highwater, DateTime startTime, DateTime stopTime, Dictionary<string, HarmonicMask> meterPointNameToMaskMap,
                                    DataDownloadSettings dataDownload) =>
                _meter.CreateDuoData(highwater, dataDownload, startTime, stopTime);

            /// <summary>The telemetry past the high-water mark (marks of another telemetry database count from nothing), at most MaxTelemetryRowsOnLoad rows.</summary>
            public TelemetryData ReadNewTelemetryData(HighwaterMarks highwater, DataDownloadSettings downloadSettings)
            {
                var mark = highwater != null && highwater.TelemetryDatabaseId == _meter.TelemetryDatabaseId.ToString() ? highwater.TelemetryHighwater : 0;
                var rows = _meter.Telemetry.Skip(mark).Take(downloadSettings.MaxTelemetryRowsOnLoad).ToList();
                return new TelemetryData { DatabaseId = _meter.TelemetryDatabaseId, HighwaterMark = mark + rows.Count, Data = rows, TelemetryRowsRemaining = _meter.Telemetry.Count - mark - rows.Count };
            }

            /// <summary>Marks past which lies the data from timestamp on.</summary>
            public HighwaterMarks GetHighwaterMarksForDate(DateTime timestamp)
            {
                lock (_meter._dataLock)
                {
                    return new HighwaterMarks
                    {
                        DataDatabaseId = _meter.DataDatabaseId.ToString(), LogDatabaseId = _meter.DataDatabaseId.ToString(), MetaDatabaseId = _meter.MetaDatabaseId.ToString(),
                        TrendHighwater = _meter._trends.Where(t => t.Timestamp < timestamp).Select(t => t.TrendId).DefaultIfEmpty(0).Max(),
                        PQEventsHighwater = _meter._dips.Where(d => d.Timestamp < timestamp).Select(d => d.EventId).DefaultIfEmpty(0).Max()
                    };
                }
            }

            public DecoderSetInfo GetDecoderSetInfo(string decoderSetKey)
            {
                var set = new DecoderSetInfo();
                if (decoderSetKey == DecoderSetKey)
                    set.AddRange(Decoders.Select(d => new DecoderInfo { BlobDecoderType = d.DecoderType, BlobDecoderKey = d.DecoderKey }));
                return set;
            }

            /// <summary>The decoder as the server reads it: DataContractSerializer XML.</summary>
            public byte[] GetBlobDecoderBySet(string decoderSetKey, BlobDecoderTypes decoderType)
            {
                var decoder = decoderSetKey == DecoderSetKey ? Decoders.FirstOrDefault(d => d.DecoderType == decoderType) : null;
                if (decoder == null) return null;
                using (var stream = new MemoryStream())
                {
                    new DataContractSerializer(typeof(BlobDecoder)).WriteObject(stream, decoder);
                    return stream.ToArray();
                }
            }
        }
    }
}
