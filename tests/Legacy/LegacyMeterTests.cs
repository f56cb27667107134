using System;
using System.IO;
using System.Linq;
using ElreLin.Sender;
using ElreLin.Transport;
using ElreLin.Util;
using GaldeRio;
using LegacyMeter;
using ProvoGraphLib;
using Xunit;

namespace Osprey.Tests.Legacy
{
    /// <summary>
    /// ProvoGraphLib ProvoGraphConnection and GaldeRio VectoGraphConnection over VectoProvoTCPTransport against the stand-in meter
    /// (stubs/LegacyMeter) on 127.0.0.1.
    /// </summary>
    public class LegacyMeterTests : IDisposable
    {
        private const string Host = "127.0.0.1";
        private readonly LegacyMeterServer _meter = new LegacyMeterServer();

        public void Dispose() { _meter.Dispose(); }

        private VectoProvoTCPTransport Transport()
        {
            // A short receive timeout keeps the silent-meter and bad-packet tests quick.
            return new VectoProvoTCPTransport(Host, _meter.Port) { ReceiveTimeout = TimeSpan.FromMilliseconds(300) };
        }

        private ProvoGraphConnection Provo(string password = "admin")
        {
            // One connect attempt only, so a refusal or comms failure surfaces straight away.
            var conn = new ProvoGraphConnection(_meter.Provo.InstrumentNumber, Transport()) { MaxNoConnectAttempts = 1 };
            conn.Connect(password);
            return conn;
        }

        private VectoGraphConnection Vecto(string password = "admin")
        {
            var conn = new VectoGraphConnection(_meter.Vecto.InstrumentNumber, Transport()) { MaxNoConnectAttempts = 1 };
            conn.Connect(password);
            return conn;
        }

        [Fact]
        public void Provo_ConnectReadsInfoCalibrationConfigurationAndRealtimeData()
        {
            var conn = new ProvoGraphConnection(_meter.Provo.InstrumentNumber, Host, _meter.Port);
            conn.Connect("ADMIN");   // sent lower-cased

            Assert.True(conn.Connected);
            Assert.Equal(ProvoGraphSecurityLevel.Administration, conn.SecurityLevel);
            Assert.Equal(3, conn.BasicInfo.HardwareVersion);
            Assert.Equal("Calibrator", conn.Calibration.Calibrator);
            Assert.Equal(new DateTime(2010, 5, 4, 10, 0, 0), conn.Calibration.CalibrationDate);
            Assert.Equal("Stand-in ProVo", conn.Configuration.MeterPointName);
            Assert.Equal("Feeder 1", conn.Configuration.Metadata["Feeder"]);
            Assert.Equal("Hertz50", conn.Configuration.Frequency.ToString());
            Assert.Equal(TimeSpan.FromMinutes(10), conn.Configuration.TrendPeriod);
            Assert.Equal(231.0, conn.RealtimeData.VRms[1], 3);
            Assert.Equal(50.0, conn.RealtimeData.Frequency, 3);
            conn.Disconnect();
        }

        [Fact]
        public void Provo_SetConfigurationIsReadBack()
        {
            var conn = Provo();
            var config = conn.Configuration;
            config.MeterPointName = "Pump station";
            config.TrendPeriod = TimeSpan.FromMinutes(5);
            conn.SetConfiguration(config);
            // Disconnecting first lets the second connection read what the meter stored, not a
            // cached copy.
            conn.Disconnect();

            var again = Provo();
            Assert.Equal("Pump station", again.Configuration.MeterPointName);
            Assert.Equal(TimeSpan.FromMinutes(5), again.Configuration.TrendPeriod);
            // Metadata not touched keeps its value through SetConfiguration.
            Assert.Equal("Client", again.Configuration.Metadata["Client"]);
            // The new configuration started the memory afresh: no trend period has passed since.
            Assert.Empty(again.GetData(0, 10000).Trends);
        }

        [Fact]
        public void Provo_MemoryDownloadHoldsWhatTheMeterRecorded()
        {
            // Configured half an hour before it started: a trend every ten minutes and a dip on channel 1 after a quarter
            // of an hour; then the timed recording.
            var conn = Provo();
            conn.DoTimedRecording(TimeSpan.FromMilliseconds(100));

            var data = conn.GetData(0, 10000);

            // Half an hour since configuration gives three ten-minute trends.
            Assert.Equal(3, data.Trends.Count);
            Assert.Equal(231.0, data.Trends[2].VRms[1], 3);
            var dip = data.DipSurgeEvents.Single();
            Assert.True(dip.IsDipEvent);
            Assert.Equal(conn.Configuration.ConfigurationDate.AddMinutes(15), dip.StartTimestamp);
            Assert.Equal(TimeSpan.FromMilliseconds(80), dip.Duration);
            Assert.Equal(229.0, data.TimedEvents.Single().VoltageProfiles[0].VRms[2], 3);
        }

        [Fact]
        public void Provo_SyncClockSetsTheMeterClockButNotBeforeItsConfigurationDate()
        {
            // Configured half an hour ago and running an hour ahead: the clock goes back the whole hour.
            _meter.Provo.ClockOffset = TimeSpan.FromHours(1);
            var conn = Provo();
            conn.SyncClock(null);
            conn.Disconnect();
            // ±2 s allows for the time the exchange itself takes.
            Assert.InRange(_meter.Provo.ClockOffset.TotalSeconds, -2, 2);

            // Configured from a clock an hour ahead of this one and running two hours ahead: the clock goes back only
            // to the configuration date, an hour ahead.
            var configured = new DateTime(DateTime.UtcNow.Ticks / TimeSpan.TicksPerSecond * TimeSpan.TicksPerSecond, DateTimeKind.Utc).AddHours(1);
            // The configuration date goes into the scratch area as well as ConfigurationDate, so
            // both give the same date. It is cut to whole seconds first.
            new BinaryWriter(new MemoryStream(_meter.Provo.ScratchArea)).WriteDaysSince1900Utc(configured);
            _meter.Provo.ConfigurationDate = configured;
            _meter.Provo.ClockOffset = TimeSpan.FromHours(2);
            conn = Provo();
            conn.SyncClock(null);
            conn.Disconnect();
            Assert.InRange(_meter.Provo.ClockOffset.TotalSeconds, 3600 - 2, 3600 + 2);
        }

        [Fact]
        public void Provo_WrongPasswordIsDenied()
        {
            Assert.Throws<ProvoGraphAccessDeniedException>(() => Provo("guess"));
        }

        [Fact]
        public void Provo_InvalidPacketsEndInCommsFailure()
        {
            _meter.CorruptChecksums = true;
            Assert.Throws<VectoProvoCommsFailureException>(() => Provo());
        }

        [Fact]
        public void Vecto_ConnectReadsInfoCalibrationConfigurationRealtimeDataAndWaveforms()
        {
            var conn = Vecto();

            Assert.Equal(31, conn.BasicInfo.SoftwareVersion);
            Assert.Equal("3.25", conn.FirmwareInfo.FirmwareVersion);
            Assert.Equal("Calibrator", conn.Calibration.Calibrator);
            Assert.Equal(new DateTime(2012, 3, 4, 8, 0, 0), conn.Calibration.CalibrationDate);
            Assert.Equal("Stand-in VECTO", conn.Configuration.MeterPointName);
            Assert.Equal("Local", conn.Configuration.Metadata["Substation"]);
            Assert.True(conn.Configuration.RelaysEnabled);
            Assert.Equal(110.0, conn.Configuration.DipSurgeUpperThresholdPctDeclaredVoltage, 3);

            var rt = conn.GetRealtimeData(true);
            Assert.Equal(229.0, rt.VRms[2], 3);
            // The second phase's fundamental lies 120° behind the first.
            Assert.Equal(-120.0, rt.VFundRelativeAngle[1], 3);
            // Harmonics come from the latched waveform segments through the FFT: all in the fundamental.
            Assert.Equal(230.0, rt.Harmonics[1].VRms[0], 0);
            Assert.True(rt.Harmonics[3].VRms[0] < 0.5);
        }

        [Fact]
        public void Vecto_SetConfigurationIsReadBack()
        {
            var conn = Vecto();
            var config = conn.Configuration;
            config.MeterPointName = "Substation North";
            config.Metadata["Feeder"] = "F7";
            config.TrendPeriod = TimeSpan.FromMinutes(1);
            config.ImpulseEnabled = false;
            conn.SetConfiguration(config);
            conn.Disconnect();

            var again = Vecto();
            Assert.Equal("Substation North", again.Configuration.MeterPointName);
            Assert.Equal("F7", again.Configuration.Metadata["Feeder"]);
            Assert.Equal(TimeSpan.FromMinutes(1), again.Configuration.TrendPeriod);
            Assert.False(again.Configuration.ImpulseEnabled);
            // Setting the configuration leaves the meter running.
            Assert.False(_meter.Vecto.Halted);
            // The memory started afresh: the dip recorded before is gone (read against the new date it lay ahead).
            var data = again.GetData(0, 10000);
            Assert.Empty(data.Trends);
            Assert.Empty(data.DipSurgeEvents);
        }

        [Fact]
        public void Vecto_MemoryDownloadHoldsWhatTheMeterRecorded()
        {
            var conn = Vecto();

            var data = conn.GetData(0, 10000);

            Assert.Equal(new[] { 10, 20, 30 }.Select(m => conn.Configuration.ConfigurationDate.AddMinutes(m)), data.Trends.Select(t => t.Timestamp));
            Assert.Equal(230.0, data.Trends[0].VFund[0], 3);
            var dip = data.DipSurgeEvents.Single();
            Assert.Equal(conn.Configuration.ConfigurationDate.AddMinutes(15), dip.StartTimestamp);
            Assert.True(dip.IsDip[2]);
            // Profile 8 of channel index 1 sits at 70 % of 231 V, about 161.7 V.
            Assert.Equal(0.7 * 231.0, dip.VoltageProfiles[8].VRms[1], 1);
        }

        [Fact]
        public void Vecto_ViewLevelMayNotConfigure()
        {
            var conn = Vecto("view");
            Assert.Equal(VectoGraphSecurityLevel.View, conn.SecurityLevel);
            // The view level may read the configuration but not set it.
            Assert.Throws<VectoGraphAccessDeniedException>(() => conn.SetConfiguration(conn.Configuration));
        }

        [Fact]
        public void DisconnectedMetersReadAsNotConnected()
        {
            var vecto = Vecto();
            vecto.Disconnect();
            var provo = Provo();
            provo.Disconnect();

            Assert.Equal(new[] { false, false }, new[] { vecto.Connected, provo.Connected });
        }

        [Fact]
        public void Vecto_SilentMeterEndsInCommsFailure()
        {
            // A silent meter times out on every attempt, ending in a comms failure.
            _meter.Silent = true;
            Assert.Throws<VectoProvoCommsFailureException>(() => Vecto());
        }
    }
}
