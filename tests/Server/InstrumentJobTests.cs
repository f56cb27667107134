using System;
using System.IO;
using System.IO.Ports;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using ICSharpCode.SharpZipLib.Zip;
using Osprey.Common;
using Osprey.Common.DataContracts;
using Osprey.Common.DataContracts.Framework;
using Osprey.Common.Framework.Remote;
using Osprey.Common.Interfaces.Services;
using Osprey.Light.Services;
using Osprey.Tests.Common;
using OspreyMeter;
using Xunit;

namespace Osprey.Tests.Server
{
    /// <summary>
    /// Instrument administration, instrument users and security, and firmware packages:
    /// calls through Osprey.Light.Client's RPC proxy to the in-process host, which passes them over the meter RPC to a
    /// stand-in meter signed in on the meter ports.
    /// </summary>
    [Collection("Server")]
    public class InstrumentJobTests
    {
        private readonly ServerHostFixture _fixture;

        public InstrumentJobTests(ServerHostFixture fixture)
        {
            _fixture = fixture;
        }

        /// <summary>Runs calls with a client session and a stand-in meter known to the server and online.</summary>
        private void WithOnlineMeter(string serial, Action<IElveTecService, StandInOspreyMeter, Meter> calls)
        {
            // Each serial is used by one test only, and the pass key of standIn is built from it.
            using (var session = _fixture.Connect(new ClientCallback()))
            using (var standIn = new StandInOspreyMeter(serial, Encoding.UTF8.GetBytes("pass key of meter " + serial + " ..")))
            {
                var service = SecureProxyFactory<IElveTecService>.Create(session);
                // The server learns the meter from the meter file of standIn before standIn signs
                // in.
                service.AddMeterFromMeterFile(standIn.CreateMeterFile(), 1);
                // standIn connects on both meter ports. The wait below allows 10 seconds for it to
                // show as online.
                standIn.Connect(ServerHostFixture.Host, 27033, 27034);
                Assert.True(SpinWait.SpinUntil(() => service.GetAllOnlineMeterClientSerialNumbers().Contains(serial), 10000));
                var meter = service.GetMeterWithSerialNumber(serial);
                calls(service, standIn, meter);
                // Some tests end with the meter already dropped, so it is disconnected only if
                // still online.
                if (service.CheckOnlineStatus(meter))
                    service.Disconnect(meter);
            }
        }

        [Fact]
        public void InstrumentSettingsAreWrittenToTheMeterAndReadBack()
        {
            WithOnlineMeter("Nod000000151", (service, standIn, meter) =>
            {
                // Only settings whose change flag is set are written. IEC 61850 is sent as enabled
                // but not flagged, and it reads back disabled.
                service.SetInstrumentSettings(meter.Id, new InstrumentSettings
                {
                    IsModbusEnabled = true, HasModbusChanged = true, DNP3Mode = DNP3ServiceMode.Serial, HasDNP3ModeChanged = true,
                    DNP3SerialBaud = 9600, DNP3SerialBits = 7, DNP3SerialParity = "Even", DNP3SerialStopBits = (int)StopBits.Two, HasDNP3SerialSettingsChanged = true,
                    IsHMIEnabled = true, IsHMIEnabledChanged = true, IsIEC61850Enabled = true // not marked changed: left as it is
                });
                var settings = service.GetInstrumentSettings(meter.Id);
                Assert.True(settings.SupportSettings);
                Assert.True(settings.IsStorerEnabled && settings.IsModbusEnabled && settings.IsHMIEnabled);
                Assert.False(settings.IsIEC61850Enabled || settings.IsDNP3Enabled);
                Assert.Equal(DNP3ServiceMode.Serial, settings.DNP3Mode);
                Assert.Equal(new object[] { 9600, 7, "Even", 2 }, new object[] { settings.DNP3SerialBaud, settings.DNP3SerialBits, settings.DNP3SerialParity, settings.DNP3SerialStopBits });
                service.SetHMIEnabled(meter.Id, false);
                Assert.False(service.GetInstrumentSettings(meter.Id).IsHMIEnabled);

                // The constructor arguments read back as EthNum 1 and Vlan 12.
                service.SetNetworkInfo(meter.Id, new NetworkInfo(1, 12) { Method = "static", Address = "10.1.2.3", Netmask = "255.255.255.0", Gateway = "10.1.2.1" });
                var network = service.GetNetworkInfo(meter.Id);
                Assert.Equal(new object[] { "static", "10.1.2.3", 1, 12 }, new object[] { network.Method, network.Address, network.EthNum, network.Vlan });

                service.SetMiscellaneousSettings(meter.Id, new MiscellaneousSettings
                {
                    SpaceReclaimerSettings = new SpaceReclaimerSettings { MaxUsagePercentage = 80, MinFreeMegaBytes = 500, CheckPeriodSeconds = 60 }, HasSpaceReclaimerSettingsChanged = true,
                    NetworkTimeCustomServer = "ntp.example.org", HasNetworkTimeCustomServerChanged = true,
                    ModbusPassword = "mb-secret", HasModbusPasswordChanged = true, LogLevel = LogLevelEnum.Warn, LogLevelChanged = true,
                    TimeSource = "gps" // not marked changed
                });
                var misc = service.GetMiscellaneousSettings(meter.Id);
                Assert.Equal(new object[] { 80, 500, 60 }, new object[] { misc.SpaceReclaimerSettings.MaxUsagePercentage, misc.SpaceReclaimerSettings.MinFreeMegaBytes, misc.SpaceReclaimerSettings.CheckPeriodSeconds });
                // TimeSource reads back "ntp", not the "gps" that was sent without its change
                // flag.
                Assert.Equal(new object[] { "ntp", "ntp.example.org", "mb-secret", LogLevelEnum.Warn }, new object[] { misc.TimeSource, misc.NetworkTimeCustomServer, misc.ModbusPassword, misc.LogLevel });

                Assert.Equal(RegistrationStatus.None, service.GetRegistrationStatus(meter.Id));
                service.SetRegistrationSettings(meter.Id, new RegistrationSettings { RegistrationStatus = RegistrationStatus.Account, AccountCode = "ACC-7" });
                Assert.Equal(RegistrationStatus.Account, service.GetRegistrationStatus(meter.Id));
                // The account code must reach standIn itself, not only the server's view.
                Assert.Equal("ACC-7", standIn.Registration.AccountCode);

                Assert.Null(service.GetInstrumentEnvironmentVariable(meter.Id, "Site.Name"));
                service.SetInstrumentEnvironmentVariable(meter.Id, "Site.Name", "Substation 4");
                Assert.Equal("Substation 4", service.GetInstrumentEnvironmentVariable(meter.Id, "Site.Name"));

                // The clock of standIn runs three hours behind. After SetInstrumentTime, the
                // reported time must be within a minute of now.
                standIn.ClockOffset = TimeSpan.FromHours(-3);
                // The reported firmware is the metergateway package version.
                standIn.Packages["metergateway"] = "5.4.2";
                service.SetInstrumentTime(meter, true);
                var status = service.GetInstrumentStatus(meter.Id);
                Assert.True(status.HasValidTime && status.IsStorerRunning);
                Assert.True(Math.Abs((status.InstrumentTime - DateTime.UtcNow).TotalMinutes) < 1);
                // IPAddress is the static address set earlier in this test.
                Assert.Equal(new[] { "10.1.2.3", "5.4.2" }, new[] { status.IPAddress, status.Firmware });

                standIn.FrontendParameters.FullScaleVoltage13 = 600;
                standIn.Abilities.HasWifi = true;
                Assert.Equal(600, service.GetFrontendParameters(meter.Id).FullScaleVoltage13);
                Assert.True(service.GetInstrumentAbilities(meter.Id).HasWifi);
            });
        }

        [Fact]
        public void InstrumentCommandsModemWifiAndDnp3ClassesReachTheMeter()
        {
            var classList = Path.Combine(Path.GetTempPath(), "osprey-dnp-" + Guid.NewGuid().ToString("N") + ".csv");
            WithOnlineMeter("Nod000000152", (service, standIn, meter) =>
            {
                service.EnableSSH(meter.Id);
                // UpdateMeter and EnableTelnet do not appear in the command list checked below.
                service.UpdateMeter(meter.Id, ServerHostFixture.Host, false);
                // Telnet is enabled through a request that standIn listens for on the host. The
                // listener is disposed after the wait.
                using (standIn.ListenForTelnetRequests(ServerHostFixture.Host))
                {
                    service.EnableTelnet(meter.Id);
                    Assert.True(SpinWait.SpinUntil(() => standIn.TelnetEnabled, 5000));
                }
                service.RestartStorer(meter.Id);
                service.RestartMeterGateway(meter.Id);
                service.ResetInstrument(meter.Id, false);
                Assert.Equal(new[] { "EnableSSH", "RestartStorer", "RestartMeterGateway", "ResetInstrument" }, standIn.Commands);

                service.EnableModem(meter.Id, "internet.apn", "8.8.4.4");
                Assert.True(standIn.Services["Modem"]);
                Assert.Equal("internet.apn", standIn.EnvironmentVariables["Meter.ModemApn"]);
                service.DisableModem(meter.Id);
                Assert.False(standIn.Services["Modem"]);

                Assert.False(service.IsWifiEnabled(meter.Id));
                service.EnableWifiAccessPoint(meter.Id, "osprey-ap", "wifi pass");
                Assert.True(service.IsWifiEnabled(meter.Id));
                var status = service.GetInstrumentStatus(meter.Id);
                Assert.Equal("osprey-ap", status.WifiSSID);
                Assert.True(status.WifiIsAccessPoint);
                service.EnableWifiInfrastructure(meter.Id, "plant-net", "wifi pass", "10.0.0.1");
                Assert.False(service.GetInstrumentStatus(meter.Id).WifiIsAccessPoint);
                service.DisableWifi(meter.Id);
                Assert.False(service.IsWifiEnabled(meter.Id));

                // Object, variation, name, class: the meter gets the class as a bit mask; other lines are skipped.
                File.WriteAllLines(classList, new[] { "Object,Variation,Name,Class", "30,1,Analog input,2", "1,2,Binary input,0" });
                service.UploadNewDNPClassList(meter.Id, classList);
                // Class 2 becomes mask 4 (1 << 2) and class 0 becomes 1 (1 << 0). The header line
                // is dropped.
                Assert.Equal("30,1,4\n1,2,1\n", standIn.Dnp3ClassAssignment);
                File.WriteAllLines(classList, new[] { "30,1,Analog input,4" });
                // A list with class 4 is refused, and the previous assignment stays as it was.
                Assert.ThrowsAny<Exception>(() => service.UploadNewDNPClassList(meter.Id, classList));
                Assert.Equal("30,1,4\n1,2,1\n", standIn.Dnp3ClassAssignment);

                // Billing calibration and decoder reloads are for billing meters only.
                Assert.ThrowsAny<Exception>(() => service.SetBillingCalibrationMode(meter.Id));
                Assert.ThrowsAny<Exception>(() => service.ReloadBlobDecoders(meter.Id));

                standIn.EnvironmentVariables["Site.Name"] = "Substation 4";
                // ResetInstrument with true clears the meter's environment variables.
                service.ResetInstrument(meter.Id, true);
                Assert.Empty(standIn.EnvironmentVariables);

                // A restart reboots the meter and drops its connection.
                service.RestartInstrument(meter);
                Assert.Equal("RebootDevice", standIn.Commands.Last());
                Assert.False(service.CheckOnlineStatus(meter));
                // Once the meter is offline, calls that need it throw.
                Assert.ThrowsAny<Exception>(() => service.GetNetworkInfo(meter.Id));
            });
            File.Delete(classList);
        }

        [Fact]
        public void InstrumentUsersAndSecuritySettingsAreKeptOnTheMeters()
        {
            WithOnlineMeter("Nod000000161", (service, standIn, meter) =>
            {
                // The user and security calls take a set of meter ids and apply to each one.
                var meters = new[] { meter.Id };
                service.SetUserAuthentication(meters, "operator", "weak", AuthorisationLevels.ViewData);
                service.SetUserAuthentication(meters, "engineer", "Str0ng#Pass", AuthorisationLevels.Admin);
                // The names are sorted so the check does not rest on the meter's listing order.
                Assert.Equal(new[] { "engineer", "operator" }, service.GetInstrumentUsers(meter.Id).OrderBy(u => u));
                // standIn keeps each user's password and authorisation level exactly as set.
                Assert.Equal(Tuple.Create("Str0ng#Pass", AuthorisationLevels.Admin), standIn.Users["engineer"]);
                service.DeleteInstrumentUsers(meters, new[] { "operator" });
                Assert.Equal(new[] { "engineer" }, service.GetInstrumentUsers(meter.Id));

                // Setting a standalone password also switches the registration status to
                // StandAlone.
                service.SetStandalonePassword(meters, "standalone pw");
                Assert.Equal(RegistrationStatus.StandAlone, service.GetRegistrationStatus(meter.Id));
                Assert.Equal("standalone pw", standIn.Registration.StandAlonePassword);

                service.SetSNMPServer(meters, "10.20.30.40", 1162, true);
                Assert.Equal(new IPEndPoint(IPAddress.Parse("10.20.30.40"), 1162), standIn.SnmpServer);
                Assert.True(standIn.SnmpEnabled);
                service.SetRadiusServer(meters, "radius.example.org", "radius pw");
                Assert.Equal(new[] { "radius.example.org", "radius pw" }, new[] { standIn.RadiusServer, standIn.RadiusPassword });
                service.SetInactivityPeriod(meters, 900);
                Assert.Equal(900u, standIn.InactivityPeriodSeconds);
                service.SetInstrumentAuthenticationModel(meters, true);
                Assert.True(standIn.AuthenticationModelEnabled);
            });
        }

        [Fact]
        public void PasswordStrengthCountsLengthAndKindsOfCharacters()
        {
            // Empty is Blank. "Sh0rt#" has four kinds of character but only six characters, so it
            // is Weak. "Longer0ne" has nine characters of three kinds and is Medium. Adding "!"
            // gives ten characters of four kinds, which is Strong.
            Assert.Equal(SecurityHelper.PasswordStrength.Blank, SecurityHelper.GetPasswordStrength(""));
            Assert.Equal(SecurityHelper.PasswordStrength.Weak, SecurityHelper.GetPasswordStrength("Sh0rt#"));
            Assert.Equal(SecurityHelper.PasswordStrength.Medium, SecurityHelper.GetPasswordStrength("Longer0ne"));
            Assert.Equal(SecurityHelper.PasswordStrength.Strong, SecurityHelper.GetPasswordStrength("Longer0ne!"));
        }

        /// <summary>A firmware file: a password-protected zip holding the upgrade index upgrade.upd.</summary>
        private static string FirmwareFile(string index, string password)
        {
            var path = Path.Combine(Path.GetTempPath(), "osprey-firmware-" + Guid.NewGuid().ToString("N") + ".zip");
            // SharpZipLib encrypts the entry with this password, and the same password must be
            // given to open it.
            using (var zip = new ZipOutputStream(File.Create(path)) { Password = password })
            {
                zip.PutNextEntry(new ZipEntry("firmware/upgrade.upd"));
                var bytes = Encoding.ASCII.GetBytes(index);
                zip.Write(bytes, 0, bytes.Length);
                zip.CloseEntry();
            }
            return path;
        }

        [Fact]
        public void FirmwarePackagesAreListedAndTheMetersPackagesReported()
        {
            var firmware = FirmwareFile("<OpkgPackages><OpkgPackage Name=\"storer\" Version=\"5.4.2\"/><OpkgPackage Name=\"metergateway\" Version=\"5.4.3\"/>" +
                                        "<OpkgArguments>--force-reinstall</OpkgArguments><CustomCommand>reboot</CustomCommand></OpkgPackages>", "fw secret");
            // This index has a package without a Version, and listing its packages must throw.
            var corrupt = FirmwareFile("<OpkgPackages><OpkgPackage Name=\"storer\"/></OpkgPackages>", "fw secret");
            WithOnlineMeter("Nod000000171", (service, standIn, meter) =>
            {
                var packages = service.GetFirmwareFilePackages(firmware, "fw secret");
                Assert.Equal(new[] { "storer 5.4.2", "metergateway 5.4.3" }, packages.Select(p => p.Name + " " + p.Version));
                // The index's OpkgArguments and CustomCommand are copied onto every listed
                // package.
                Assert.All(packages, p => Assert.Equal(new[] { "--force-reinstall", "reboot" }, new[] { p.OpkgArguments, p.CustomCommand }));
                Assert.ThrowsAny<Exception>(() => service.GetFirmwareFilePackages(corrupt, "fw secret"));

                standIn.Packages["storer"] = "5.4.1";
                standIn.Packages["network-drivers"] = "1.40";
                var installed = service.GetOpkgPackageVersions(meter.Id);
                // Both packages of standIn are reported. They are sorted here so the check does
                // not rest on their order.
                Assert.Equal(new[] { "network-drivers 1.40", "storer 5.4.1" }, installed.Select(p => p.Name + " " + p.Version).OrderBy(p => p));

                standIn.PackageCache.Add("storer_5.4.2_armv7.ipk");
                service.DeleteOpkgPackageCache(meter.Id);
                Assert.Empty(standIn.PackageCache);
            });
            File.Delete(firmware);
            File.Delete(corrupt);
        }
    }
}
