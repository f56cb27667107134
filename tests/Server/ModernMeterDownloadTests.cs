/*
 * Each fact registers a StandInOspreyMeter from its meter file, signs it in on the meter ports and
 * waits until the server lists its serial number online. It then creates meter points on it
 * through the RPC proxy, starts a download and polls ListTasks until no DownloadingData task for
 * that serial is left, and only then reads back what was stored. The first fact downloads twice
 * and expects the trends, high-water marks, segment and dip to be stored once. The second renames
 * a point before downloading, and the third names one of two points in a selective download. The
 * last fact calls the worker's synchro phasor insert directly, without the host.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using Osprey.Common;
using Osprey.Common.DataContracts;
using Osprey.Common.DataContracts.DataTables;
using Osprey.Common.DataContracts.Framework;
using Osprey.Common.Framework.Remote;
using Osprey.Common.Interfaces.Services;
using Osprey.Tests.Common;
using OspreyMeter;
using Xunit;

namespace Osprey.Tests.Server
{
    /// <summary>
    /// Downloading modern meters: the stand-in meter (stubs/OspreyMeter) signs in on the meter ports, a meter point is
    /// created on it, and DownloadMeterData stores the trends and the dip it recorded in Firebird through Osprey.Common.ServerGateway/Osprey.Light.ServerGateway's worker.
    /// </summary>
    [Collection("Server")]
    public class ModernMeterDownloadTests
    {
        /// <summary>
        /// xunit gives every class of the "Server" collection the same fixture, so the host and its
        /// Firebird database outlive each fact. That is why each fact uses its own meter serial
        /// number.
        /// </summary>
        private readonly ServerHostFixture _fixture;

        public ModernMeterDownloadTests(ServerHostFixture fixture)
        {
            _fixture = fixture;
        }

        [Fact]
        public void ModernMeterTrendsAreDownloadedOnceAndReadBack()
        {
            // The session and the meter are both disposed when the block ends, even when an
            // assertion throws.
            using (var session = _fixture.Connect(new ClientCallback()))
            using (var standIn = new StandInOspreyMeter("Nod000000091", Encoding.UTF8.GetBytes("pass key of meter Nod000000091 ..")))
            {
                var service = SecureProxyFactory<IElveTecService>.Create(session);
                // A fresh GUID is a client id the server has not seen, so Subscribe answers true.
                Assert.True(service.Subscribe(Guid.NewGuid().ToString()));
                // The meter is registered from its own meter file before it signs in.
                var meter = service.AddMeterFromMeterFile(standIn.CreateMeterFile(), 1);
                standIn.Connect(ServerHostFixture.Host, 27033, 27034);
                // Sign-in completes on the server's side, so the fact polls for up to 10 s until
                // the serial number appears in the online list.
                Assert.True(SpinWait.SpinUntil(() => service.GetAllOnlineMeterClientSerialNumbers().Contains("Nod000000091"), 10000));
                // The meter is read again after sign-in, because the object AddMeterFromMeterFile
                // returned was taken before the meter connected.
                meter = service.GetMeterWithSerialNumber("Nod000000091");

                var point = new MeterPoint { Name = "Download feeder", Description = "feeder", TopologyId = 1, VoltageLevel = 400, SupplyFrequency = SupplyFrequenciesEnum.Hertz50 };
                var config = new MeteringConfigExt { InstrumentConfigKey = "DL-MP-KEY", DeclaredVoltage = 230, TenMinuteTrend = true, VtRatios = new[] { 1f, 1f, 1f, 1f },
                                                     CtRatios = new[] { 1f, 1f, 1f, 1f }, CurrentSensorTypes = Enumerable.Repeat(CurrentSensorTypes.CurrentTransducer, 4).ToArray() };
                // The returned id is the key for every later read of this point's data,
                // configuration and segments.
                var meterPointId = service.CreateMeterPoint(meter, point, config, 0);
                // The meter's new configuration is stored for the point at once.
                Assert.Equal("DL-MP-KEY", Assert.Single(service.GetAllMeteringConfigsForMeterPoint(meterPointId)).InstrumentConfigKey);
                var recorded = standIn.Trends;
                // Before any download, the meter holds exactly one segment's worth of trends.
                Assert.Equal(StandInOspreyMeter.TrendsPerSegment, recorded.Count);
                // The read window is padded by five minutes on each side, so the first and last
                // trends fall inside it whichever way its ends are bounded.
                var from = recorded.First().Timestamp.AddMinutes(-5);
                var to = recorded.Last().Timestamp.AddMinutes(5);

                // There are two downloads in a row. The sequence comparisons below would see any
                // row stored twice, because a duplicate would lengthen the list that is read back.
                for (var download = 0; download < 2; download++)
                {
                    // DataDownloadSettings(true) is passed the same way in every download in this
                    // class.
                    service.DownloadMeterData(Guid.NewGuid().ToString(), meter.Id, new DataDownloadSettings(true));
                    // A download runs as a server task. The fact takes the task's absence from
                    // ListTasks, polled for up to 30 s, as the end of the download.
                    Assert.True(SpinWait.SpinUntil(() => !service.ListTasks().Any(t => t.TaskType == TaskType.DownloadingData && t.MeterSerialNumber == "Nod000000091"), 30000));
                }

                // The two columns are asked for by name, and Data keeps them in that order:
                // Data[0] is V_RMS_1 against VRms[0], and Data[1] is V_RMS_4 against VRms[3].
                var trends = service.ListTenMinuteTrendData(meterPointId, from, to, "V_RMS_1", "V_RMS_4");
                // Comparing the whole timestamp sequences checks the count, the order and each
                // value at once.
                Assert.Equal(recorded.Select(t => t.Timestamp), trends.Select(t => t.TimestampUtc));
                Assert.Equal(recorded.Select(t => (decimal?)t.VRms[0]), trends.Select(t => t.Data[0]));
                Assert.Equal(recorded.Select(t => (decimal?)t.VRms[3]), trends.Select(t => t.Data[1]));
                // The meter's stored marks moved past its trends and segment, so the second download read nothing new.
                var marks = service.GetMeter(meter.Id).HighwaterMarks;
                // The trend mark equals the id of the last recorded trend, and the segment mark is
                // 1, for the meter's one segment.
                Assert.Equal(new[] { recorded.Last().TrendId, 1 }, new[] { marks.TrendHighwater, marks.SegHighwater });
                // The marks also record which of the meter's data databases they came from,
                // compared as text.
                Assert.Equal(standIn.DataDatabaseId.ToString(), marks.DataDatabaseId);
                Assert.Equal("Nod000000091", Assert.Single(service.ListSegments(DataSource.Osprey, meterPointId)).MeterSerialNumber);
                // The stored data begins with the meter's segment, at or before its first trend.
                Assert.True(service.GetDataDateRange(DataSource.Osprey, meterPointId).StartUtc <= recorded.First().Timestamp);

                // The dip the meter recorded for the point is stored once and listed with its monitor's event type, duration and lowest phase voltage.
                var dip = Assert.Single(standIn.Dips);
                // Assert.Single fails if the two downloads had stored the dip twice.
                var listed = Assert.Single(service.ListEvents(ClassificationStandardType.NRS048_2007, meterPointId, from, to, false));
                // Six fields are compared as two object arrays in one assertion. The dip's first
                // minimum is widened to double to match Minimum1, and the dip's event id must
                // equal the stored PQEventsHighwater.
                Assert.Equal(new object[] { dip.Timestamp, StandInOspreyMeter.DipMonitorId, PQEventTypes.SinglePhaseVoltageDipOrSwell, dip.Duration, (double)dip.Min[0], dip.EventId },
                             new object[] { listed.MeasurementTimestampUtc, listed.MonitorId, listed.EventType, listed.Duration, listed.Minimum1, marks.PQEventsHighwater });
                // Disconnect takes the meter off the server's online list before the meter is
                // disposed.
                service.Disconnect(meter);
            }
        }

        [Fact]
        public void DataDownloadedAfterARenameIsStoredOnTheRenamedPoint()
        {
            using (var session = _fixture.Connect(new ClientCallback()))
            using (var standIn = new StandInOspreyMeter("Nod000000092", Encoding.UTF8.GetBytes("pass key of meter Nod000000092 ..")))
            {
                var service = SecureProxyFactory<IElveTecService>.Create(session);
                var meter = service.AddMeterFromMeterFile(standIn.CreateMeterFile(), 1);
                standIn.Connect(ServerHostFixture.Host, 27033, 27034);
                Assert.True(SpinWait.SpinUntil(() => service.GetAllOnlineMeterClientSerialNumbers().Contains("Nod000000092"), 10000));
                meter = service.GetMeterWithSerialNumber("Nod000000092");
                var point = new MeterPoint { Name = "Rename feeder", Description = "feeder", TopologyId = 1, VoltageLevel = 400, SupplyFrequency = SupplyFrequenciesEnum.Hertz50 };
                var config = new MeteringConfigExt { InstrumentConfigKey = "RN-MP-KEY", DeclaredVoltage = 230, TenMinuteTrend = true, VtRatios = new[] { 1f, 1f, 1f, 1f },
                                                     CtRatios = new[] { 1f, 1f, 1f, 1f }, CurrentSensorTypes = Enumerable.Repeat(CurrentSensorTypes.CurrentTransducer, 4).ToArray() };
                var meterPointId = service.CreateMeterPoint(meter, point, config, 0);
                // The point is read back so the update below carries the fields the server stored.
                point = service.GetMeterPoint(meterPointId);
                point.Description = "feeder, north";
                // The updated point and configuration are sent to the signed-in meter before the
                // rename.
                service.UpdateMeterPointConfig(meter, point, config, new MeterMonitor[0]);

                // The rename goes by name, old then new. The point keeps its id, so the download
                // after it is read back through the same meterPointId.
                service.RenameMeterpoint(meter, "Rename feeder", "Rename feeder N");
                service.DownloadMeterData(Guid.NewGuid().ToString(), meter.Id, new DataDownloadSettings(true));
                Assert.True(SpinWait.SpinUntil(() => !service.ListTasks().Any(t => t.TaskType == TaskType.DownloadingData && t.MeterSerialNumber == "Nod000000092"), 30000));

                // The stored name has followed the rename.
                Assert.Equal("Rename feeder N", service.GetMeterPoint(meterPointId).Name);
                var recorded = standIn.Trends;
                // This window is the exact span from the first trend to the last, without padding,
                // and the count must still equal every recorded trend, so both ends are included.
                Assert.Equal(recorded.Count, service.ListTenMinuteTrendData(meterPointId, recorded.First().Timestamp, recorded.Last().Timestamp, "V_RMS_1").Count);
                service.Disconnect(meter);
            }
        }

        [Fact]
        public void ASelectiveDownloadStoresOnlyTheNamedMeterPointsTrends()
        {
            using (var session = _fixture.Connect(new ClientCallback()))
            using (var standIn = new StandInOspreyMeter("Nod000000093", Encoding.UTF8.GetBytes("pass key of meter Nod000000093 ..")))
            {
                var service = SecureProxyFactory<IElveTecService>.Create(session);
                var meter = service.AddMeterFromMeterFile(standIn.CreateMeterFile(), 1);
                standIn.Connect(ServerHostFixture.Host, 27033, 27034);
                Assert.True(SpinWait.SpinUntil(() => service.GetAllOnlineMeterClientSerialNumbers().Contains("Nod000000093"), 10000));
                meter = service.GetMeterWithSerialNumber("Nod000000093");
                // Select with an index passes 0 for the first name and 1 for the second as
                // CreateMeterPoint's last argument. ToArray runs both creates at once, so ids[0]
                // is the selected point and ids[1] the other one.
                var ids = new[] { "Selected feeder", "Other feeder" }.Select((name, index) => service.CreateMeterPoint(meter,
                    new MeterPoint { Name = name, Description = "feeder", TopologyId = 1, VoltageLevel = 400, SupplyFrequency = SupplyFrequenciesEnum.Hertz50 },
                    new MeteringConfigExt { InstrumentConfigKey = name + " key", DeclaredVoltage = 230, TenMinuteTrend = true, VtRatios = new[] { 1f, 1f, 1f, 1f },
                                            CtRatios = new[] { 1f, 1f, 1f, 1f }, CurrentSensorTypes = Enumerable.Repeat(CurrentSensorTypes.CurrentTransducer, 4).ToArray() }, index)).ToArray();
                var from = standIn.Trends.First().Timestamp.AddMinutes(-5);
                var to = standIn.Trends.Last().Timestamp.AddMinutes(5);

                // Only the point named "Selected feeder" and the padded window are asked for.
                service.DownloadSelectiveMeterData(Guid.NewGuid().ToString(), meter.Id, "Selected feeder", from, to, new DataDownloadSettings(true));
                Assert.True(SpinWait.SpinUntil(() => !service.ListTasks().Any(t => t.TaskType == TaskType.DownloadingData && t.MeterSerialNumber == "Nod000000093"), 30000));

                // The selected point receives the whole segment of trends.
                Assert.Equal(StandInOspreyMeter.TrendsPerSegment, service.ListTenMinuteTrendData(ids[0], from, to, "V_RMS_1").Count);
                // The other point is configured the same way, yet it gets no rows.
                Assert.Empty(service.ListTenMinuteTrendData(ids[1], from, to, "V_RMS_1"));
                service.Disconnect(meter);
            }
        }

        /// <summary>Firmware 9.0 to 10.6 with a phasor table lacking the band column: every row is a synchro phasor.</summary>
        [Fact]
        public void PhasorsWithoutABandColumnFromVersion9FirmwareAreRead()
        {
            // A table with one row: every column array has a single element, and the row holds
            // zero phasors in a compressed empty buffer.
            var phasors = new PhasorsTable { PhasorID = new[] { 1 }, MEASUREMENT_DATE_UTC = new[] { DateTime.UtcNow }, METER_POINT_ID = new[] { 1 }, SEG_ID = new[] { 1 },
                                             NumPhasors = new[] { 0 }, Phasors = new[] { ZlibStream.CompressBuffer(new byte[0]) } };
            // The decoders, the id maps and the meter configs are all keyed by 1, the value the
            // row's id columns hold, and the decoder set lists only SynchroPhasor.
            var decoders = new Dictionary<int, DecoderSet> { [1] = new DecoderSet("phasors") { [BlobDecoderTypes.SynchroPhasor] = null } };
            var ids = new Dictionary<int, int> { [1] = 1 };

            // The fact has no assertion, so it passes when the insert returns without throwing.
            // The uncancelled token source lets the insert run to its end, and version 9.5.0 lies
            // within the firmware range named above.
            new Osprey.Light.ServerGateway.OspreyLightMeterWorkerInfo().ExecuteInsertSynchroPhasorsCommand(1, 1, new DuoData { ScaleFactorLookup = new Dictionary<int, ScaleFactors>() },
                phasors, decoders, ids, ids, new Dictionary<int, MeterConfig> { [1] = new MeterConfig() }, null, new CancellationTokenSource(), new Version(9, 5, 0));
        }
    }
}
