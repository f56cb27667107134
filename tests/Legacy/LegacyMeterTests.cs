using System;
using System.Linq;
using ElreLin.Sender;
using ElreLin.Transport;
using GaldeRio;
using LegacyMeter;
using ProvoGraphLib;
using Xunit;

namespace Osprey.Tests.Legacy
{
    /// <summary>
    /// 030 ProvoGraphConnection and 007 VectoGraphConnection over VectoProvoTCPTransport against the stand-in meter
    /// (stubs/LegacyMeter) on 127.0.0.1.
    /// </summary>
    public class LegacyMeterTests : IDisposable
    {
        private const string Host = "127.0.0.1";
        private readonly LegacyMeterServer _meter = new LegacyMeterServer();

        public void Dispose() { _meter.Dispose(); }

        private VectoProvoTCPTransport Transport()
        {
            return new VectoProvoTCPTransport(Host, _meter.Port) { ReceiveTimeout = TimeSpan.FromMilliseconds(300) };
        }

        private ProvoGraphConnection Provo(string password = "admin")
        {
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
            conn.Disconnect();

            var again = Provo();
            Assert.Equal("Pump station", again.Configuration.MeterPointName);
            Assert.Equal(TimeSpan.FromMinutes(5), again.Configuration.TrendPeriod);
            Assert.Equal("Client", again.Configuration.Metadata["Client"]);
        }

        [Fact]
        public void Provo_MemoryDownloadIsDecodedIntoRecords()
        {
            // System recorder (5): mains fail at +100 s, saved (flag 1), power back at +200 s; then the next record starts.
            _meter.Provo.AppendMemory(StandInMeter.Word(5, 100, true), StandInMeter.Word(5, 0), StandInMeter.Word(5, 0), StandInMeter.Word(5, 1),
                StandInMeter.Word(5, 200), StandInMeter.Word(5, 0), StandInMeter.Word(5, 0), StandInMeter.Word(5, 300, true));
            var conn = Provo();

            var data = conn.GetData(0, 10000);

            var mainsFail = data.MainsFailEvents.First();
            Assert.Equal(conn.Configuration.ConfigurationDate.AddSeconds(100), mainsFail.StartTimestamp);
            Assert.Equal(conn.Configuration.ConfigurationDate.AddSeconds(200), mainsFail.EndTimestamp);
            Assert.False(mainsFail.PrematureShutdown);
            Assert.Equal(8, data.NewDownloadHwm);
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
            Assert.False(_meter.Vecto.Halted);
        }

        [Fact]
        public void Vecto_MemoryDownloadIsDecodedIntoRecords()
        {
            // Slot 0 holds the System recorder: a mains fail from +17 s to +32 s (date words: seconds in bits 8-11 of
            // the first, then 12 bits in each of the next two), then the next record starts.
            _meter.Vecto.AppendMemory(StandInMeter.Word(0, 0x100, true), StandInMeter.Word(0, 1), StandInMeter.Word(0, 0),
                StandInMeter.Word(0, 0), StandInMeter.Word(0, 2), StandInMeter.Word(0, 0), StandInMeter.Word(0, 0, true));
            var conn = Vecto();

            var data = conn.GetData(0, 10000);

            var mainsFail = data.MainsFailEvents.First();
            Assert.Equal(conn.Configuration.ConfigurationDate.AddSeconds(17), mainsFail.StartTimestamp);
            Assert.Equal(conn.Configuration.ConfigurationDate.AddSeconds(32), mainsFail.EndTimestamp);
        }

        [Fact]
        public void Vecto_ViewLevelMayNotConfigure()
        {
            var conn = Vecto("view");
            Assert.Equal(VectoGraphSecurityLevel.View, conn.SecurityLevel);
            Assert.Throws<VectoGraphAccessDeniedException>(() => conn.SetConfiguration(conn.Configuration));
        }

        [Fact]
        public void Vecto_SilentMeterEndsInCommsFailure()
        {
            _meter.Silent = true;
            Assert.Throws<VectoProvoCommsFailureException>(() => Vecto());
        }
    }
}
