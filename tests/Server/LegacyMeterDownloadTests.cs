using System;
using System.Linq;
using System.Threading;
using LegacyMeter;
using Osprey.Common;
using Osprey.Common.DataAccess;
using Osprey.Common.DataContracts;
using Osprey.Common.DataContracts.Framework;
using Osprey.Common.Framework.Remote;
using Osprey.Common.Interfaces.Services;
using Osprey.Light.Providers;
using Osprey.Tests.Common;
using Xunit;

namespace Osprey.Tests.Server
{
    /// <summary>
    /// S6/S7 for legacy meters: the in-process host connects to the stand-in ProVo / VECTO meter (stubs/LegacyMeter on
    /// 127.0.0.1) through 025's legacy gateway and downloads its memory into Firebird; the client reads it back.
    /// </summary>
    [Collection("Server")]
    public class LegacyMeterDownloadTests : IDisposable
    {
        private static readonly FbOspreySqlProvider Sql = new FbOspreySqlProvider();
        private readonly ServerHostFixture _fixture;
        private readonly LegacyMeterServer _meter = new LegacyMeterServer();

        public LegacyMeterDownloadTests(ServerHostFixture fixture)
        {
            _fixture = fixture;
        }

        public void Dispose() { _meter.Dispose(); }

        /// <summary>Adds the meter, points it at the stand-in, connects it and waits until it is online.</summary>
        private Meter ConnectLegacyMeter(IElveTecService service, string serial)
        {
            var meterId = new MetersDal { SqlProvider = Sql }.AddIfNotExistMeterDirect(new Meter { SerialNumber = serial, Password = "admin", ServiceProviderId = 0 });
            service.UpdateMeter(meterId, "127.0.0.1:" + _meter.Port, false);
            var meter = service.GetMeter(meterId);
            Assert.True(meter.IsLegacyInstrument);

            service.Connect(meter, Osprey.Common.DataContracts.Constants.ServerGatewayTypes.MainServer);
            Assert.True(SpinWait.SpinUntil(() => service.CheckOnlineStatus(meter), 30000), serial + " online");
            return meter;
        }

        private void Run(Action<IElveTecService> calls)
        {
            using (var session = _fixture.Connect(new ClientCallback()))
            {
                var service = SecureProxyFactory<IElveTecService>.Create(session);
                Assert.True(service.Subscribe(Guid.NewGuid().ToString()));
                calls(service);
            }
        }

        /// <summary>Connects the meter, downloads it and returns the ten-minute voltages stored for its meter point.</summary>
        private TrendDataSample DownloadOneTrend(IElveTecService service, string serial, string meterPointName, DateTime configurationDate)
        {
            var meter = ConnectLegacyMeter(service, serial);
            var point = service.GetMeterMeterPoints(meter.Id).Single();
            Assert.Equal(meterPointName, point.Name);

            service.DownloadMeterData(Guid.NewGuid().ToString(), meter.Id, null);

            var from = configurationDate.AddHours(-1);
            var to = configurationDate.AddHours(1);
            Assert.True(SpinWait.SpinUntil(() => service.ListTenMinuteTrendData(point.Id, from, to, "V_RMS_1", "V_RMS_2").Any(), 30000), "trend stored");
            // The meter's download highwater moved past the record.
            Assert.True(SpinWait.SpinUntil(() => service.GetMeter(meter.Id).HighwaterMarks.VectoHighwater > 0, 10000));
            return service.ListTenMinuteTrendData(point.Id, from, to, "V_RMS_1", "V_RMS_2").Single();
        }

        [Fact]
        public void S6_S7_ProvoMeterConnectsAndItsTrendsAreDownloaded()
        {
            // One Trend record (recorder 3): its start date (0 s after the configuration date), one sample of three
            // voltages and the unbalance, then the next record starts.
            var provo = _meter.Provo;
            provo.AppendMemory(StandInMeter.Word(3, 0, true), StandInMeter.Word(3, 0), StandInMeter.Word(3, 0),
                StandInMeter.Word(3, 2300), StandInMeter.Word(3, 2310), StandInMeter.Word(3, 2290), StandInMeter.Word(3, 5),
                StandInMeter.Word(3, 0, true));

            Run(service =>
            {
                var trend = DownloadOneTrend(service, "Pro00000" + provo.InstrumentNumber, "Stand-in ProVo", provo.ConfigurationDate);
                Assert.True(trend.Data[0] > 200 && trend.Data[1] > trend.Data[0]);
            });
        }

        [Fact]
        public void S6_S7_VectoMeterConnectsAndItsTrendsAreDownloaded()
        {
            // One Trend record in slot 4 (the Trend recorder): its date, then the words the trend setup allocates:
            // three RMS voltages, three THDs, the unbalance, three fundamentals and three voltages for each of the
            // 24 enabled harmonics; then the next record starts.
            var vecto = _meter.Vecto;
            var words = new[] { StandInMeter.Word(4, 0, true), StandInMeter.Word(4, 0), StandInMeter.Word(4, 0),
                StandInMeter.Word(4, 2300), StandInMeter.Word(4, 2310), StandInMeter.Word(4, 2290) }
                .Concat(Enumerable.Repeat(StandInMeter.Word(4, 30), 4))
                .Concat(Enumerable.Repeat(StandInMeter.Word(4, 2300), 3))
                .Concat(Enumerable.Repeat(StandInMeter.Word(4, 20), 3 * 24))
                .Concat(new[] { StandInMeter.Word(4, 0, true) });
            vecto.AppendMemory(words.ToArray());

            Run(service =>
            {
                var trend = DownloadOneTrend(service, "Vec00000" + vecto.InstrumentNumber, "Stand-in VECTO", vecto.ConfigurationDate);
                Assert.True(trend.Data[0] > 200 && trend.Data[1] > trend.Data[0]);
            });
        }

        [Fact]
        public void S11_VectoDipIsListedWithItsStoreWindowCyclesAndSparkline()
        {
            // One dip record in slot 1 (the DipSurge recorder): its start date (100 s and 0 half cycles after the
            // configuration date), four half-cycle profiles of three voltages, the complete flag, the minima, the maxima,
            // the duration in half cycles and its end date (3 half cycles on); then the next record starts.
            var vecto = _meter.Vecto;
            ushort[] Words(params int[] values) => values.Select((v, i) => StandInMeter.Word(1, v, i == 0)).ToArray();
            vecto.AppendMemory(Words(0x400, 6, 0, 2300, 2300, 2300, 1500, 2300, 2300, 1500, 2300, 2300, 1600, 2300, 2300,
                                     0xFFE, 1500, 2300, 2300, 2300, 2300, 2300, 3, 0x403, 6, 0));
            vecto.AppendMemory(StandInMeter.Word(1, 0, true));
            var start = vecto.ConfigurationDate.AddSeconds(100);

            Run(service =>
            {
                var meter = ConnectLegacyMeter(service, "Vec00000" + vecto.InstrumentNumber);
                var point = service.GetMeterMeterPoints(meter.Id).Single();
                service.DownloadMeterData(Guid.NewGuid().ToString(), meter.Id, null);
                ClassifiedEvent dip = null;
                Assert.True(SpinWait.SpinUntil(() => (dip = service.ListEvents(ClassificationStandardType.NRS048_2007, point.Id, start.AddHours(-1), start.AddHours(1), false).SingleOrDefault()) != null, 30000));

                // The store window runs from the first profile (half a cycle before the start) to half a cycle after the end.
                Assert.Equal(new DateTime?[] { start.AddMilliseconds(-10), start.AddMilliseconds(40) }, new[] { dip.PreStartTimestampUtc, dip.PostStopTimestampUtc });
                Assert.Equal(5, service.ListSixthCycleData(point.Id, start.AddSeconds(-1), start.AddSeconds(1)).Count);
                Assert.NotEmpty(service.CreateSixthCycleSparkLine(ClassificationStandardType.NRS048_2007, dip, SixthCycleSparkLineCategory.Vrms));
            });
        }
    }
}
