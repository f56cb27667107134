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
    /// Connecting and downloading legacy meters: the in-process host connects to the stand-in ProVo / VECTO meter (stubs/LegacyMeter on
    /// 127.0.0.1) through Osprey.Light.ServerGateway's legacy gateway and downloads its memory into Firebird; the client reads it back.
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

        /// <summary>
        /// Connects the meter and downloads what it recorded since it was configured half an hour before it started: three
        /// ten-minute trends and a dip after a quarter of an hour, stored for its meter point.
        /// </summary>
        private ClassifiedEvent DownloadRecorded(IElveTecService service, string serial, string meterPointName, StandInMeter standIn)
        {
            var meter = ConnectLegacyMeter(service, serial);
            var point = service.GetMeterMeterPoints(meter.Id).Single();
            Assert.Equal(meterPointName, point.Name);

            service.DownloadMeterData(Guid.NewGuid().ToString(), meter.Id, null);

            var from = standIn.ConfigurationDate;
            var to = from.AddMinutes(40);
            Assert.True(SpinWait.SpinUntil(() => service.ListTenMinuteTrendData(point.Id, from, to, "V_RMS_1", "V_RMS_2").Count == 3, 30000), "trends stored");
            // The meter's download highwater moved past the records.
            Assert.True(SpinWait.SpinUntil(() => service.GetMeter(meter.Id).HighwaterMarks.VectoHighwater > 0, 10000));
            var trend = service.ListTenMinuteTrendData(point.Id, from, to, "V_RMS_1", "V_RMS_2").First();
            Assert.True(trend.Data[0] > 200 && trend.Data[1] > trend.Data[0]);
            var dip = Assert.Single(service.ListEvents(ClassificationStandardType.NRS048_2007, point.Id, from, to, false));
            Assert.Equal(new object[] { from.AddMinutes(15), 0.08 }, new object[] { dip.StartTimestampUtc, dip.Duration });
            return dip;
        }

        [Fact]
        public void ProvoMeterConnectsAndItsRecordsAreDownloaded()
        {
            Run(service => DownloadRecorded(service, "Pro00000" + _meter.Provo.InstrumentNumber, "Stand-in ProVo", _meter.Provo));
        }

        [Fact]
        public void ConnectAllConnectsAnOfflineLegacyMeterWhileAnotherIsOnline()
        {
            Run(service =>
            {
                var provo = ConnectLegacyMeter(service, "Pro00000" + _meter.Provo.InstrumentNumber);
                var vectoId = new MetersDal { SqlProvider = Sql }.AddIfNotExistMeterDirect(new Meter { SerialNumber = "Vec00000" + _meter.Vecto.InstrumentNumber, Password = "admin", ServiceProviderId = 0 });
                service.UpdateMeter(vectoId, "127.0.0.1:" + _meter.Port, false);
                // An earlier test may have left it online.
                service.Disconnect(service.GetMeter(vectoId));
                Assert.False(service.CheckOnlineStatus(service.GetMeter(vectoId)));

                service.ConnectAll(false);
                Assert.True(SpinWait.SpinUntil(() => service.CheckOnlineStatus(service.GetMeter(vectoId)), 30000));
                // Both stay online with this test's stand-in meter otherwise.
                service.Disconnect(provo);
                service.Disconnect(service.GetMeter(vectoId));
            });
        }

        [Fact]
        public void VectoMeterRecordsAreDownloadedAndItsDipListedWithItsStoreWindowCyclesAndSparkline()
        {
            Run(service =>
            {
                var dip = DownloadRecorded(service, "Vec00000" + _meter.Vecto.InstrumentNumber, "Stand-in VECTO", _meter.Vecto);

                // The VECTO dip holds a profile before it and one per half cycle of it: the store window runs from the first
                // profile (half a cycle before the start) to half a cycle after the end, 8 half cycles on.
                var start = dip.StartTimestampUtc.Value;
                Assert.Equal(new DateTime?[] { start.AddMilliseconds(-10), start.AddMilliseconds(90) }, new[] { dip.PreStartTimestampUtc, dip.PostStopTimestampUtc });
                Assert.Equal(10, service.ListSixthCycleData(dip.MeterPointId, start.AddSeconds(-1), start.AddSeconds(1)).Count);
                Assert.NotEmpty(service.CreateSixthCycleSparkLine(ClassificationStandardType.NRS048_2007, dip, SixthCycleSparkLineCategory.Vrms));
            });
        }
    }
}
