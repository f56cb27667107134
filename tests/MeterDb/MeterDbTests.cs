/*
 * Runs the static DbAccess layer against a private copy of the meter databases and checks meter
 * points, segments, trends, events, Lua configuration text, PQDIF and CSV export, and incremental
 * loading. xUnit builds a new instance for each test, so the constructor points DbAccess at a new
 * folder: it copies the meta store template there and restores an empty data store. Dispose then
 * clears the static file names and decoder set and deletes the folder. The helpers build rows in
 * dependency order. A meter point comes first, then its configuration and a segment that names a
 * decoder folder, then trends or events whose blobs Blob packs to match that folder's field specs.
 * Tests sharing the "MeterDb" collection run one at a time, so no test sees another's static
 * settings.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using MeterDbAccess;
using Osprey.Common.DataContracts;
using Osprey.Common.DataContracts.Extensions;
using PQDif.Codec;
using PQDif.Tag;
using Xunit;
using Constants = Osprey.Common.Constants;

namespace Osprey.Tests.MeterDb
{
    /// <summary>
    /// The meter databases of one test: the shipped empty templates copied into a folder of its own.
    /// DbAccess is static, so these tests run one after the other.
    /// </summary>
    [Collection("MeterDb")]
    public class MeterDbTests : IDisposable
    {
        /// <summary>
        /// Each test instance gets its own folder. It holds both database files, any decoder spec
        /// folder, and the exported .pqd files.
        /// </summary>
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "meterdb-" + Guid.NewGuid().ToString("N"));

        public MeterDbTests()
        {
            // DbAccess takes its logger when first used; the host sets the log factory before that.
            Osprey.Tests.Common.TestLogging.Ensure();
            // The folder must exist before File.Copy, which does not create directories.
            Directory.CreateDirectory(_folder);
            // Both file names are set before anything is copied or restored, so the template copy
            // below lands at the meta store path.
            DbAccess.MetaStoreDbFilename = Path.Combine(_folder, "metastore.db");
            DbAccess.DataStoreDbFilename = Path.Combine(_folder, "datastore.db");
            // The target path is inside a brand-new folder, so File.Copy never meets an existing
            // file here.
            File.Copy(Constants.MetaStoreDbRestoreFilename, DbAccess.MetaStoreDbFilename);
            DbAccess.RestoreEmptyDatabase(MeterDatabases.Data);
        }

        /// <summary>
        /// Resets every static DbAccess setting a test may have changed, CurrentDecoderSet
        /// included, so the next test starts from the constructor's state alone.
        /// </summary>
        public void Dispose()
        {
            DbAccess.MetaStoreDbFilename = null;
            DbAccess.DataStoreDbFilename = null;
            DbAccess.CurrentDecoderSet = null;
            // An IOException, such as a file still held open, only leaves the folder behind in the
            // temp path. Any other exception type still fails the test.
            try { Directory.Delete(_folder, true); } catch (IOException) { }
        }

        private static int NewMeterPoint(string name)
        {
            // Returns the ID that CreateMeterPoint assigns; TopologyId 1 and VoltageLevel 230 are
            // the same for every point made here.
            return DbAccess.CreateMeterPoint(new MeterPoint { Name = name, Description = "test", TopologyId = 1, VoltageLevel = 230 });
        }

        private static void StoreSegments(int meterPointId, params long[] starts)
        {
            // Every array passed below has length n with one slot per segment. Segment IDs run
            // 1..n in the order of starts, so starts {1000, 2000} become segments 1 and 2. The end
            // timestamps are all null, and every segment names config "cfg" and decoder set
            // "decoders".
            var n = starts.Length;
            DbAccess.Insert_Segments(n, new string[n], Enumerable.Repeat(true, n).ToArray(), Enumerable.Range(1, n).ToArray(),
                Enumerable.Repeat(meterPointId, n).ToArray(), new int[n], starts, new long?[n], new int[n],
                Enumerable.Repeat("cfg", n).ToArray(), Enumerable.Repeat("decoders", n).ToArray());
        }

        [Fact]
        public void MeterPointIsCreatedOnceAndFoundByName()
        {
            var id = NewMeterPoint("Substation A");

            Assert.Equal(id, DbAccess.GetMeterPointId("Substation A"));
            Assert.Equal("Substation A", DbAccess.GetMeterPointName(id));
            // Assert.Throws passes only when the thrown type is exactly System.Exception, not a
            // subclass, so a duplicate name must fail with that type.
            Assert.Throws<Exception>(() => NewMeterPoint("Substation A"));
        }

        [Fact]
        public void SegmentsAreReadBackAndALaterSegmentClosesTheOpenOne()
        {
            var id = NewMeterPoint("Feeder 1");
            StoreSegments(id, 1000, 2000);
            // A reload of stored rows adds nothing.
            StoreSegments(id, 1000, 2000);

            // The second StoreSegments call reuses IDs 1 and 2, and each ID still appears once.
            Assert.Equal(new[] { 1, 2 }, DbAccess.GetAllSegments().OrderBy(x => x).ToArray());
            var segments = DbAccess.LoadSegmentsData(new[] { 1 });
            Assert.Equal(1, segments.SegmentID[0]);
            // Segment 1 was stored without an end, and it reads back ending at 2000, the start of
            // segment 2.
            Assert.Equal(DuoData.ConvertTimestamp(2000), segments.SegmentEndTimestamp[0]);
        }

        [Fact]
        public void TrendsAreKeptByDateRangeAndRestoreEmptiesTheDataStore()
        {
            var id = NewMeterPoint("Feeder 2");
            StoreSegments(id, 1000);
            var blob = new byte[0];
            // Timestamps are in microseconds, so the stamps below are 10 minutes (600_000_000)
            // apart.
            var t0 = DuoData.ConvertTimestamp(new DateTime(2024, 1, 1, 0, 0, 0, DateTimeKind.Utc));
            var stamps = new[] { t0, t0 + 600_000_000L, t0 + 1_200_000_000L };
            // Three trend rows share meter point id and segment 1, and every blob is empty. The
            // predicate accepts every row.
            DbAccess.Insert_Trends(3, new string[3], new[] { true, true, true }, new[] { 1, 2, 3 }, new[] { id, id, id }, new[] { 1, 1, 1 }, new int[3],
                stamps, Enumerable.Repeat(DbAccess.TenMinTrendPeriod, 3).ToArray(), new int[3], new int[3],
                new[] { blob, blob, blob }, new[] { blob, blob, blob }, new[] { blob, blob, blob }, new[] { blob, blob, blob }, new[] { blob, blob, blob }, new[] { blob, blob, blob },
                DbAccess.GetConnection(MeterDatabases.Data).OpenAnd(), p => true, null);
            Assert.Equal(t0, DbAccess.GetOldestTrendPointDate());

            // Only the first trend lies before the range that is deleted.
            DbAccess.DeleteDataForSingleMeterPointForDateRange(id, stamps[1], stamps[2]);
            Assert.Equal(t0, DbAccess.GetOldestTrendPointDate());
            // A range from t0 to t0 removes the last row, so no trend is left to report.
            DbAccess.DeleteDataForSingleMeterPointForDateRange(id, t0, t0);
            Assert.Throws<DatabaseEmptyException>(() => DbAccess.GetOldestTrendPointDate());

            // Restoring the data store also drops the segments stored at the start of this test.
            DbAccess.RestoreEmptyDatabase(MeterDatabases.Data);
            Assert.Empty(DbAccess.GetAllSegments());
        }

        [Fact]
        public void ConfigurationIsStoredAsLuaAndReadBackEqual()
        {
            // The description's square brackets must survive the trip through Lua text and come
            // back unchanged.
            var meterPoint = new MeterPoint { Name = "Feeder 3", Description = "Ring main [west]", TopologyId = 1, VoltageLevel = 230, SupplyFrequency = SupplyFrequenciesEnum.Hertz50 };
            // The second input's one-state name is null. Its round trip is checked below, as are
            // the swapped current channel map and the inverted second current channel.
            var metering = new MeteringConfigExt
            {
                VtRatios = new[] { 100f, 100f, 100f, 1f }, CtRatios = new[] { 40f, 40f, 40f, 1f },
                CurrentSensorTypes = Enumerable.Repeat(CurrentSensorTypes.CurrentTransducer, 4).ToArray(), InvertCurrentChannel = new[] { false, true, false, false },
                DeclaredVoltage = 230, DeclaredVoltage4 = 0, TenMinuteTrend = true, Is10MinuteTrendHarmonicsEnabled = true, MinMax = true,
                DigitalInputNames = new List<string> { "Breaker", "Door" }, DigitalInputZeroStateNames = new List<string> { "Open", "Shut" },
                DigitalInputOneStateNames = new List<string> { "Closed", null }, DigitalInputDefaultStates = new List<bool> { true, false },
                DigitalOutputNames = new List<string> { "Alarm" }, DigitalOutputZeroStateNames = new List<string> { "Off" },
                DigitalOutputOneStateNames = new List<string> { "On" }, DigitalOutputDefaultStates = new List<bool> { false },
                VoltageChannelMap = new[] { 0, 1, 2, 3 }, CurrentChannelMap = new[] { 1, 0, 2, 3 }, MaxEventsPerHour = 20, CreationTime = new DateTime(2024, 1, 1, 0, 0, 0, DateTimeKind.Utc)
            };

            // The meter's firmware names the decoder set its monitors are resolved against.
            DbAccess.CurrentDecoderSet = "decoders";
            // The result carries both the Lua text that was stored (ConfigScript) and the parsed
            // Config with its assigned ConfigID.
            var stored = DbAccess.CreateOrUpdateMeterPoint(meterPoint, metering, new MonitorConfig[0]);
            var back = DbAccess.ReadMeterPointConfigFile("Feeder 3");

            // Gains the config leaves unset are read back as 0.
            Assert.Equal(stored.ConfigScript, Regex.Replace(LuaSerializers.MeterConfigSerializer.Serialize(back), @"\t[VI]Gain(13|4) = 0,\r?\n", ""));
            // meterPoint.Id is read after the call, so CreateOrUpdateMeterPoint is relied on to
            // fill it in.
            Assert.Equal(new[] { stored.Config.ConfigID, meterPoint.Id }, new[] { back.ConfigID, back.MeterPointID });
            Assert.Equal(new[] { "Feeder 3", "Ring main [west]" }, new[] { back.MeterPointName, back.Description });
            Assert.Equal(metering.VtRatios, back.VtRatios);
            Assert.Equal(metering.InvertCurrentChannel, back.InvertCurrentChannel);
            Assert.Equal(metering.CurrentChannelMap, back.CurrentChannelMap);
            // The single DeclaredVoltage of 230 comes back on all four channels, the fourth
            // included, although DeclaredVoltage4 is 0.
            Assert.Equal(new[] { 230f, 230f, 230f, 230f }, back.DeclaredVoltageFloats);
            Assert.True(back.Enable10MinTrend && back.Enable10MinHarmonics && back.EnableMinMax);
            Assert.Equal(metering.DigitalInputNames, back.DigitalInputNames);
            Assert.Equal(metering.DigitalOutputNames, back.DigitalOutputNames);
            Assert.Equal(metering.DigitalInputOneStateNames, back.DigitalInputOneStateNames);
            Assert.Equal(metering.DigitalInputDefaultStates, back.DigitalInputDefaultStates);
            Assert.Equal(metering.DigitalOutputZeroStateNames, back.DigitalOutputZeroStateNames);

            // A meter point name is written between apostrophes, so it may not hold one.
            var error = Assert.ThrowsAny<Exception>(() => LuaSerializers.MeterConfigSerializer.Serialize(new MeterConfig { DeclaredVoltage = new int[4], MeterPointName = "Bay 'A'" }));
            Assert.True(OspreyExceptionManager.IsCode(error, Osprey.Common.OspreyMeterExceptions.IllegalStringField));
        }

        [Fact]
        public void ConfigurationWrittenUnderACommaCultureIsReadBackWithItsTimerMonitor()
        {
            var culture = System.Globalization.CultureInfo.CurrentCulture;
            // de-DE writes decimals with a comma, so 100.5 would become "100,5" if the serializer
            // formatted with the current culture.
            System.Globalization.CultureInfo.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
            try
            {
                var config = new MeterConfig
                {
                    DeclaredVoltage = new[] { 230, 230, 230, 230 }, VtRatios = new[] { 100.5f, 100.5f, 100.5f, 1f }, CtRatios = new[] { 40f, 40f, 40f, 1f },
                    TimerMonitor = new MonitorConfig { ID = 57, Name = "Timer", MonitorType = MonitorTypes.Timer, ParameterType = MonitorParameterTypes.Data }
                };

                var back = LuaSerializers.MeterConfigSerializer.DeserializeFromText(LuaSerializers.MeterConfigSerializer.Serialize(config));

                Assert.Equal(config.VtRatios, back.VtRatios);
                // The null-conditional reads turn a lost TimerMonitor into a failed comparison
                // instead of a NullReferenceException.
                Assert.Equal(new object[] { 57, "Timer" }, new object[] { back.TimerMonitor?.ID, back.TimerMonitor?.Name });
            }
            finally
            {
                // Restored in finally so a failed assertion does not leave the thread in de-DE for
                // later tests.
                System.Globalization.CultureInfo.CurrentCulture = culture;
            }
        }

        [Fact]
        public void LegacyCurrentMeterConfigKeepsItsRatedCurrents()
        {
            var config = new MeterConfig
            {
                IsCurrentMeter = true, DeclaredVoltage = new[] { 230, 230, 230, 230 }, VtRatios = new[] { 1f, 1f, 1f, 1f }, CtRatios = new[] { 40f, 40f, 40f, 1f },
                CurrentSensorTypes = Enumerable.Repeat(CurrentSensorTypes.CurrentTransducer, 4).ToArray(), RatedCurrent = new[] { 1000, 2000, 3000, 4000 }
            };
            // A config of an older version holds only the digital ratings.
            var legacy = Regex.Replace(LuaSerializers.MeterConfigSerializer.Serialize(config), @"\tRatedCurrentFloats = .*\r?\n", "");

            var back = LuaSerializers.MeterConfigSerializer.DeserializeFromText(legacy);

            Assert.Equal(config.RatedCurrent, back.RatedCurrent);
            // The float ratings must come back equal even though their line was removed, so the
            // reader rebuilds them from the integer ratings.
            Assert.Equal(config.RatedCurrentFloats, back.RatedCurrentFloats);
        }

        /// <summary>
        /// A voltage meter point configured with the given monitors, and its first segment, whose
        /// decoder set the meter hands over as a folder of specs (one per blob type; the given one
        /// with fields, the others empty).
        /// </summary>
        private int ConfiguredMeterPoint(string name, MonitorConfig[] monitors, DateTime start, BlobDecoderTypes decoded, params string[] spec)
        {
            // Set before CreateOrUpdateMeterPoint, which resolves the monitors' decoders against
            // this set.
            DbAccess.CurrentDecoderSet = "decoders";
            var meterPoint = new MeterPoint { Name = name, Description = "", TopologyId = 1, VoltageLevel = 230, SupplyFrequency = SupplyFrequenciesEnum.Hertz50 };
            var config = DbAccess.CreateOrUpdateMeterPoint(meterPoint, new MeteringConfigExt
            {
                VtRatios = new[] { 1f, 1f, 1f, 1f }, CurrentSensorTypes = Enumerable.Repeat(CurrentSensorTypes.CurrentTransducer, 4).ToArray(),
                DeclaredVoltage = 230, TenMinuteTrend = true,
                DigitalInputNames = new List<string> { "Breaker" }, DigitalInputZeroStateNames = new List<string> { "Open" },
                DigitalInputOneStateNames = new List<string> { "Closed" }, DigitalInputDefaultStates = new List<bool> { false },
                DigitalOutputNames = new List<string> { "Alarm" }, DigitalOutputZeroStateNames = new List<string> { "Off" },
                DigitalOutputOneStateNames = new List<string> { "On" }, DigitalOutputDefaultStates = new List<bool> { false }
            }, monitors).Config;

            // One spec file per BlobDecoderTypes value, named after the value. Each begins with
            // "Type <value>", and only the decoded type also gets the spec lines.
            var decoders = Path.Combine(_folder, "decoders");
            Directory.CreateDirectory(decoders);
            foreach (BlobDecoderTypes type in Enum.GetValues(typeof(BlobDecoderTypes)))
                File.WriteAllLines(Path.Combine(decoders, type + ".txt"), new[] { "Type " + type }.Concat(type == decoded ? spec : new string[0]));
            // The segment is always ID 1 and starts at start. It points at the stored config's ID
            // and key, and its decoder set is the folder path just written.
            DbAccess.Insert_Segments(1, new string[1], new[] { true }, new[] { 1 }, new[] { meterPoint.Id }, new int[1], new[] { DuoData.ConvertTimestamp(start) },
                new long?[1], new[] { config.ConfigID }, new[] { config.ConfigKey }, new[] { decoders });
            return meterPoint.Id;
        }

        /// <summary>
        /// Packs values with BinaryWriter in little-endian order: a long as 8 bytes, a float as 4
        /// and a byte as 1. Values of any other type, such as an int or double literal, write
        /// nothing, so callers must type each value to match the spec.
        /// </summary>
        private static byte[] Blob(params object[] values)
        {
            var stream = new MemoryStream();
            using (var writer = new BinaryWriter(stream))
                foreach (var value in values)
                    switch (value)
                    {
                        case long l: writer.Write(l); break;
                        case float f: writer.Write(f); break;
                        case byte b: writer.Write(b); break;
                    }
            // MemoryStream.ToArray still works after the writer has closed the stream.
            return stream.ToArray();
        }

        [Fact]
        public void StoredTrendsAreExportedAsPqdifAndDecodedBack()
        {
            var t0 = new DateTime(2024, 1, 1, 0, 0, 0, DateTimeKind.Utc);
            // The spec lays out each trend blob as an 8-byte timestamp, a 4-byte frequency and
            // four 4-byte RMS voltages, 28 bytes in all.
            var id = ConfiguredMeterPoint("Feeder 4", new MonitorConfig[0], t0, BlobDecoderTypes.TrendRms,
                "Field Timestamp, Int64", "Field Frequency, Single", "Field VRms, Single, None, 4");
            var stamps = new[] { t0.AddMinutes(10), t0.AddMinutes(20) }.Select(DuoData.ConvertTimestamp).ToArray();
            var none = new[] { new byte[0], new byte[0] };
            // For row i the frequency is 50 + i/100 and all four voltages are 230 + i, so row 1
            // holds 50.01 Hz and 231 V.
            DbAccess.Insert_Trends(2, new string[2], new[] { true, true }, new[] { 1, 2 }, new[] { id, id }, new[] { 1, 1 }, new int[2], stamps, new[] { 600000, 600000 },
                new int[2], new int[2], stamps.Select((t, i) => Blob(t, 50f + i / 100f, 230f + i, 230f + i, 230f + i, 230f + i)).ToArray(),
                none, none, none, none, none, DbAccess.GetConnection(MeterDatabases.Data).OpenAnd(), p => true, null);

            var file = Path.Combine(_folder, "feeder4.pqd");
            PQDIFExport.ExportPQDIF(file, "SN-1", id);

            // Single also checks that the file decodes to exactly one record.
            var exported = Assert.Single(PQDifCodec.Decode(file));
            Assert.Equal("Feeder 4", exported.MeterPointName);
            var trend = exported.TenMinTrend.TrendRecords;
            Assert.Equal(stamps.Select(DuoData.ConvertTimestamp), trend.Select(r => r.Timestamp));
            // 50.01f is not exact as a double, so frequencies are compared after rounding to four
            // places.
            Assert.Equal(new double?[] { 50, 50.01 }, trend.Select(r => r.FREQUENCY.HasValue ? Math.Round(r.FREQUENCY.Value, 4) : (double?)null));
            // Index 2 picks the third voltage channel; all four hold the same value.
            Assert.Equal(new double?[] { 230, 231 }, trend.Select(r => r.V_RMS[2]));
        }

        [Fact]
        public void StoredEventsAreExportedAsPqdifAndDecodedBack()
        {
            // The meter's own definitions: monitor 5 watches the voltage of channel 1, monitor 59 the digital IO.
            using (var meta = DbAccess.GetConnection(DbAccess.MetaStoreDbFilename).OpenAnd())
            using (var cmd = meta.CreateCommand())
            {
                // Monitor 5 reads PQ parameter VRms_0 on channel 1 and monitor 59 reads DigitalIO,
                // which has no channel. Both parameters are bound to decoder set key 'decoders'.
                cmd.CommandText = @"INSERT INTO MONITORS (MONITOR_ID, MONITOR_NAME, MONITOR_DESCRIPTION, MONITOR_TYPE_ID, PQ_PARAMETER_DESCRIPTION, MONITOR_TRANSFER_TYPE_ID,
                        IS_MOVING_THRESHOLD, CONT_THRESHOLD_UPDATE, IS_FRACTIONAL_THRESHOLDS, TRANSFER_SETTLE_TIME) VALUES (5, 'Channel1Volt', 'Dip L1', 1, 'VRms_0', 1, 0, 0, 0, 0),
                        (59, 'DigitalIoMonitor', 'IO', 10, 'DigitalIO', 1, 0, 0, 0, 0);
                    INSERT INTO PQ_PARAMETERS (PQ_PARAMETER_DESCRIPTION, PQ_PARAMETER_CHANNEL, MONITOR_PARAMETER_TYPE_ID, MONITOR_DATA_STRUCTURE_ID, MONITOR_DATA_TYPE_ID,
                        MONITOR_PARAMETER_OFFSET, BLOB_DECODER_SET_KEY) VALUES ('VRms_0', 1, 1, 2, 4, 8, 'decoders'), ('DigitalIO', NULL, 15, 2, 7, 0, 'decoders');";
                cmd.ExecuteNonQuery();
            }
            var dip = new MonitorConfig { ID = 5, Name = "Dip L1", MonitorType = MonitorTypes.Cycle, ParameterType = MonitorParameterTypes.Voltage, LowerLimit = 207 };
            var t0 = new DateTime(2024, 1, 1, 0, 0, 0, DateTimeKind.Utc);
            var io = new MonitorConfig { ID = 59, Name = "IO", MonitorType = MonitorTypes.DigitalIO, ParameterType = MonitorParameterTypes.Data };
            // The Dip layout is an 8-byte duration, then three minimum floats and three maximum
            // floats. The digital IO layout is a duration followed by the current and previous
            // state bytes.
            var id = ConfiguredMeterPoint("Feeder 5", new[] { dip, io }, t0, BlobDecoderTypes.CycleRms,
                "Sub Dip", "Field Duration, Int64", "Field Minimum, Single, None, 3", "Field Maximum, Single, None, 3", "End",
                "Sub DititalIO", "Field Duration, Int64", "Field CurrentState, Byte", "Field PreviousState, Byte", "End");
            // The event ends at its row's timestamp and lasts 150 ms (the duration is in microseconds).
            var end = t0.AddMinutes(5);
            using (var data = DbAccess.GetConnection(MeterDatabases.Data).OpenAnd())
            using (var cmd = data.CreateCommand())
            {
                // The IO row is stamped 1 000 000 µs (1 s) after the dip, which keeps the dip
                // first in the exported order.
                cmd.CommandText = "INSERT INTO PQEvents (MeterPointID, SegmentID, MonitorID, Timestamp, Payload) VALUES (@mp, 1, 5, @ts, @dip), (@mp, 1, 59, @ts + 1000000, @io)";
                cmd.AddNewParameter("mp", id);
                cmd.AddNewParameter("ts", DuoData.ConvertTimestamp(end));
                // Duration 150000 µs, minimums 180, 229 and 230, maximums 231, 232 and 233.
                cmd.AddNewParameter("dip", Blob(150000L, 180f, 229f, 230f, 231f, 232f, 233f));
                // Output 1 (bit 0) and input 1 (bit 4) switch on.
                cmd.AddNewParameter("io", Blob(0L, (byte)0x11, (byte)0));
                cmd.ExecuteNonQuery();
            }

            var file = Path.Combine(_folder, "feeder5.pqd");
            // A VectoII meter (4 outputs, then 4 inputs) names its digital IO events after its channels.
            PQDIFExport.ExportPQDIF(file, "MON0000123", id);

            var events = Assert.Single(PQDifCodec.Decode(file)).Events;
            // The single IO row becomes two events, one per bit that switched, named after output
            // "Alarm" and input "Breaker".
            Assert.Equal(new[] { "Dip L1", "IO (Alarm)", "IO (Breaker)" }, events.Select(e => e.Name));
            var exported = events[0];
            // The start is the row time minus 150 ms, and MinMagnitude is the first minimum, 180.
            Assert.Equal(new object[] { "Dip L1", Monitors.Channel1Volt, end.AddMilliseconds(-150), TimeSpan.FromMilliseconds(150), 180d },
                new object[] { exported.Name, exported.Monitor, exported.StartTimestamp, exported.Duration, exported.MinMagnitude });
            Assert.Equal(PQDifTagOptions.AllOptions.TagDisturbanceCategoryIDOptions.ID_DISTURB_1159_SHORTDUR_INSTANT_SAG, exported.Category);
            // Only the first channel triggers, matching monitor 5's channel 1.
            Assert.Equal(new[] { true, false, false, false }, exported.ChannelTriggers);
        }

        [Fact]
        public void ContBlocksOfAMeterPointAreListedUpToTheFirstPastTheRange()
        {
            var t0 = DuoData.ConvertTimestamp(new DateTime(2024, 1, 1, 0, 0, 0, DateTimeKind.Utc));
            using (var data = DbAccess.GetConnection(MeterDatabases.Data).OpenAnd())
            using (var cmd = data.CreateCommand())
            {
                // Continuous waves every 10 s for meter point 1, and one of meter point 2 in between.
                cmd.CommandText = "INSERT INTO ContWaves (ContWaveID, MeterPointID, SegmentID, Timestamp) VALUES (1, 1, 1, @t0), (2, 2, 1, @t0 + 5000000), " +
                    "(3, 1, 1, @t0 + 10000000), (4, 1, 1, @t0 + 20000000), (5, 1, 1, @t0 + 30000000)";
                cmd.AddNewParameter("t0", t0);
                cmd.ExecuteNonQuery();
            }

            // Waves 1 and 3 lie in the range and 4 is the first of meter point 1 past it. Wave 2
            // belongs to meter point 2 and wave 5 lies beyond wave 4.
            Assert.Equal(new[] { 1, 3, 4 }, DbAccess.GetContBlocks(1, t0, t0 + 10000000));
        }

        [Fact]
        public void TrendsOfASegmentWithoutConfigurationAreExportedToCsvUnscaled()
        {
            var t0 = new DateTime(2024, 1, 1, 0, 0, 0, DateTimeKind.Utc);
            var id = ConfiguredMeterPoint("Feeder 6", new MonitorConfig[0], t0, BlobDecoderTypes.TrendRms,
                "Field Timestamp, Int64", "Field Frequency, Single", "Field VRms, Single, None, 4");
            // A second segment on the same decoders whose configuration is not in the meta store.
            DbAccess.Insert_Segments(1, new string[1], new[] { true }, new[] { 2 }, new[] { id }, new int[1], new[] { DuoData.ConvertTimestamp(t0.AddHours(1)) },
                new long?[1], new[] { 999 }, new[] { "cfg" }, new[] { Path.Combine(_folder, "decoders") });
            var stamp = DuoData.ConvertTimestamp(t0.AddHours(1).AddMinutes(10));
            var none = new[] { new byte[0] };
            // This single trend belongs to segment 2. Its second blob is a zlib-compressed buffer
            // of two zero bytes rather than an empty array.
            DbAccess.Insert_Trends(1, new string[1], new[] { true }, new[] { 1 }, new[] { id }, new[] { 2 }, new int[1], new[] { stamp }, new[] { 600000 },
                new int[1], new int[1], new[] { Blob(stamp, 50f, 231.5f, 231.5f, 231.5f, 231.5f) },
                new[] { Ionic.Zlib.ZlibStream.CompressBuffer(new byte[2]) }, none, none, none, none, DbAccess.GetConnection(MeterDatabases.Data).OpenAnd(), p => true, null);

            var text = ExportCsv(2);
            // The value must appear between the "Trends" and "Harmonics" headings, not merely
            // somewhere in the file.
            Assert.Contains("231.5", text.Substring(text.IndexOf("Trends"), text.IndexOf("Harmonics") - text.IndexOf("Trends")));
        }

        [Fact]
        public void TrendsStoredWithoutHarmonicsAreExportedToCsv()
        {
            var t0 = new DateTime(2024, 1, 1, 0, 0, 0, DateTimeKind.Utc);
            var id = ConfiguredMeterPoint("Feeder 8", new MonitorConfig[0], t0, BlobDecoderTypes.TrendRms,
                "Field Timestamp, Int64", "Field Frequency, Single", "Field VRms, Single, None, 4");
            var stamp = DuoData.ConvertTimestamp(t0.AddMinutes(10));
            var none = new[] { new byte[0] };
            DbAccess.Insert_Trends(1, new string[1], new[] { true }, new[] { 1 }, new[] { id }, new[] { 1 }, new int[1], new[] { stamp }, new[] { 600000 },
                new int[1], new int[1], new[] { Blob(stamp, 50f, 232.5f, 232.5f, 232.5f, 232.5f) },
                none, none, none, none, none, DbAccess.GetConnection(MeterDatabases.Data).OpenAnd(), p => true, null);

            // Every blob but the first is empty here, and the trend value must still reach the
            // CSV.
            Assert.Contains("232.5", ExportCsv(1));
        }

        /// <summary>The meter point's CSV export; it ends with the meter's system log, read here from memory.</summary>
        private static string ExportCsv(int meterPointId)
        {
            // The log database is loaded in memory from its restore template, so the export needs
            // no log file in the test folder.
            DbAccess.SetInMemoryDb(MeterDatabases.Log, Constants.LogDbRestoreFilename);
            try
            {
                var csv = new MemoryStream();
                DbAccess.WriteDataToCsv(new[] { meterPointId }, csv);
                // The CSV is read back as UTF-8 text for substring checks.
                return System.Text.Encoding.UTF8.GetString(csv.ToArray());
            }
            finally
            {
                // Both settings are cleared even if the export throws, so later tests read the
                // file databases again.
                DbAccess.MemoryDbLogConnection = null;
                DbAccess.UsingInMemoryDB = false;
            }
        }

        [Fact]
        public void TrendsOfASegmentWithoutDecodersAreNotLeftRemaining()
        {
            var id = NewMeterPoint("Feeder 7");
            // The segment names no decoder set, so its trends cannot be decoded and are passed over.
            DbAccess.Insert_Segments(1, new string[1], new[] { true }, new[] { 1 }, new[] { id }, new int[1], new[] { 1000L }, new long?[1], new int[1], new[] { "cfg" }, new string[1]);
            var blob = new byte[0];
            var t0 = DuoData.ConvertTimestamp(new DateTime(2024, 1, 1, 0, 0, 0, DateTimeKind.Utc));
            DbAccess.Insert_Trends(2, new string[2], new[] { true, true }, new[] { 1, 2 }, new[] { id, id }, new[] { 1, 1 }, new int[2],
                new[] { t0, t0 + 600_000_000L }, new[] { DbAccess.TenMinTrendPeriod, DbAccess.TenMinTrendPeriod }, new int[2], new int[2],
                new[] { blob, blob }, new[] { blob, blob }, new[] { blob, blob }, new[] { blob, blob }, new[] { blob, blob }, new[] { blob, blob },
                DbAccess.GetConnection(MeterDatabases.Data).OpenAnd(), p => true, null);

            // Fresh highwater marks and an empty harmonic mask map ask for everything from the
            // start, with trends on and at most 10 rows per load.
            var data = DbAccess.LoadNewData(new HighwaterMarks(), new Dictionary<string, HarmonicMask>(),
                new DataDownloadSettings(false) { GetTrends = true, MaxTrendRowsOnLoad = 10 });

            // Neither trend is loaded, and neither is counted as remaining for a later load.
            Assert.Equal(0, data.TrendData10Min.MaxRow);
            Assert.Equal(0, data.RemainingTrends);
        }
    }

    internal static class ConnectionExtensions
    {
        /// <summary>
        /// Opens the connection and returns it, so a connection can be opened inside an expression
        /// such as an Insert_Trends argument or a using header.
        /// </summary>
        public static System.Data.IDbConnection OpenAnd(this System.Data.IDbConnection connection)
        {
            connection.Open();
            return connection;
        }
    }
}
