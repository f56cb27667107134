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
            // The installed definitions of the monitors the legacy meters report: the ProVo's dip/surge monitor per
            // channel, the VECTO's three-phase dip/surge monitor and its spike monitors.
            foreach (var monitor in new[] { Monitors.Channel1Volt, Monitors.Channel2Volt, Monitors.Channel3Volt })
                _fixture.Database.Execute($"UPDATE OR INSERT INTO MONITORS (MONITOR_ID, MONITOR_NAME, MONITOR_TYPE_ID) VALUES ({(int)monitor}, '{monitor}', {(int)MonitorTypes.Cycle}) MATCHING (MONITOR_ID)");
            _fixture.Database.Execute($"UPDATE OR INSERT INTO MONITORS (MONITOR_ID, MONITOR_NAME, MONITOR_TYPE_ID) VALUES ({(int)Monitors.ThreePhaseVolt}, 'ThreePhaseVolt', {(int)MonitorTypes.ThreePhase}) MATCHING (MONITOR_ID)");
            foreach (var monitor in new[] { Monitors.VSpike1, Monitors.VSpike2, Monitors.VSpike3 })
                _fixture.Database.Execute($"UPDATE OR INSERT INTO MONITORS (MONITOR_ID, MONITOR_NAME, MONITOR_TYPE_ID) VALUES ({(int)monitor}, '{monitor}', {(int)MonitorTypes.Spike}) MATCHING (MONITOR_ID)");
            // The installed field mappers name the columns the legacy clients write (the meters send none).
            var decoders = new BlobDecoderDal { SqlProvider = Sql };
            decoders.InsertFieldMapper(FieldMapperTypes.MDATA_10M, Mapper("MDATA_10M",
                "METER_POINT_ID Int32", "SEG_ID Int32", "METER_ID Int32", "SERVICE_PROVIDER_ID Int32", "IEC_CONF_FLAG Int32", "TIMESTAMP_UTC Int64",
                "MEASUREMENT_DATE_UTC DateTime", "PERIOD Int32", "FREQ Double", "V_UNBALANCE Double",
                "V_RMS_1 Double", "V_RMS_2 Double", "V_RMS_3 Double", "V_RMS_PCT_1 Double", "V_RMS_PCT_2 Double", "V_RMS_PCT_3 Double",
                "V_RMS_UNDER_1 Double", "V_RMS_UNDER_2 Double", "V_RMS_UNDER_3 Double", "V_RMS_OVER_1 Double", "V_RMS_OVER_2 Double", "V_RMS_OVER_3 Double",
                "V_FUND_1 Double", "V_FUND_2 Double", "V_FUND_3 Double", "V_FUND_PCT_1 Double", "V_FUND_PCT_2 Double", "V_FUND_PCT_3 Double",
                "V_THD_1 Double", "V_THD_2 Double", "V_THD_3 Double"));
            decoders.InsertFieldMapper(FieldMapperTypes.MDATA_HARM_10M, Mapper("MDATA_HARM_10M",
                "METER_POINT_ID Int32", "SEG_ID Int32", "METER_ID Int32", "SERVICE_PROVIDER_ID Int32", "HARM_NUMBER Int32", "TIMESTAMP_UTC Int64",
                "MEASUREMENT_DATE_UTC DateTime", "V_HARM_1 Double", "V_HARM_2 Double", "V_HARM_3 Double",
                "V_HARM_PCT_FUND_1 Double", "V_HARM_PCT_FUND_2 Double", "V_HARM_PCT_FUND_3 Double", "V_HARM_PCT_DEC_1 Double", "V_HARM_PCT_DEC_2 Double", "V_HARM_PCT_DEC_3 Double"));
            decoders.InsertFieldMapper(FieldMapperTypes.MDATA_EVENTS, Mapper("MDATA_EVENTS",
                "METER_POINT_ID Int32", "SEG_ID Int32", "METER_ID Int32", "SERVICE_PROVIDER_ID Int32", "TIMESTAMP_UTC Int64", "MEASUREMENT_DATE_UTC DateTime",
                "EVENT_TYPE_ID Int32", "MONITOR_ID Int32", "GROUP_ID Int32", "COMPLETED Int32", "START_TIMESTAMP_UTC Int64", "DURATION Double",
                "THRESHOLD_EXCEEDED Double", "TRANSFER_ON_EXCEED Int32", "IS_UPPER_THRESHOLD Int32", "START_PRE_STORE_TIME Int64", "START_POST_STORE_TIME Int64",
                "STOP_PRE_STORE_TIME Int64", "STOP_POST_STORE_TIME Int64", "MIN1 Double", "MIN2 Double", "MIN3 Double", "MAX1 Double", "MAX2 Double", "MAX3 Double",
                "SPIKE_COUNT Int32"));
            decoders.InsertFieldMapper(FieldMapperTypes.MDATA_CYCLE, Mapper("MDATA_CYCLE",
                "METER_POINT_ID Int32", "SEG_ID Int32", "METER_ID Int32", "SERVICE_PROVIDER_ID Int32", "TIMESTAMP_UTC Int64", "MEASUREMENT_DATE_UTC DateTime",
                "FREQ Double", "V_RMS_1 Double", "V_RMS_2 Double", "V_RMS_3 Double", "V_RMS_PCT_1 Double", "V_RMS_PCT_2 Double", "V_RMS_PCT_3 Double"));
        }

        public void Dispose() { _meter.Dispose(); }

        /// <summary>A field mapper into table whose source fields are the column names ("NAME Type" per column).</summary>
        private static FieldMapper Mapper(string table, params string[] columns)
        {
            return FieldMapper.Create(new[] { "Table " + table }.Concat(columns.Select(c => c.Split(' ')).Select(c => c[0] + ", " + c[0] + ", " + c[1])).ToArray());
        }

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
    }
}
