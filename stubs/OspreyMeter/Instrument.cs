// Stand-in for a modern Osprey meter (device): the instrument settings, users and packages it keeps and reports.
using System;
using System.Collections.Generic;
using System.IO.Ports;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Threading;
using Osprey.Common.DataContracts;
using Osprey.Common.DataContracts.Framework;

namespace OspreyMeter
{
    public sealed partial class StandInOspreyMeter
    {
        // Guards the settings below: the server calls in on its own threads.
        private readonly object _settingsLock = new object();

        /// <summary>The meter's environment variables (the server reads the HMI, DNP3 serial and wifi settings from here).</summary>
        public Dictionary<string, object> EnvironmentVariables { get; } = new Dictionary<string, object>();

        /// <summary>The services the meter runs (Storer, Modbus, DNP3, FTP export, IEC 61850), on or off.</summary>
        public Dictionary<string, bool> Services { get; } = new Dictionary<string, bool> { ["Storer"] = true };

        /// <summary>Restarts, resets and other one-off commands the meter was given, in order.</summary>
        public List<string> Commands { get; } = new List<string>();

        public DNP3ServiceMode Dnp3Mode;
        public string Dnp3ClassAssignment;
        public NetworkInfo Network = new NetworkInfo(0, null) { Method = "dhcp" };
        public SpaceReclaimerSettings SpaceReclaimer = new SpaceReclaimerSettings { MaxUsagePercentage = 90, CheckPeriodSeconds = 30 };
        public string TimeSource = "ntp";
        public string CustomNtpServer;
        public string ModbusPassword;
        public LogLevelEnum MinDbLogLevel = LogLevelEnum.Info;
        public RegistrationSettings Registration = new RegistrationSettings();
        public FrontendParameters FrontendParameters = new FrontendParameters();
        public InstrumentAbilities Abilities = new InstrumentAbilities();

        /// <summary>The meter clock runs this far from the host's clock; SetTime moves it.</summary>
        public TimeSpan ClockOffset;
        public bool HasValidTime;

        /// <summary>The instrument's users: password and level.</summary>
        public Dictionary<string, Tuple<string, AuthorisationLevels>> Users { get; } = new Dictionary<string, Tuple<string, AuthorisationLevels>>();

        public IPEndPoint SnmpServer;
        public bool SnmpEnabled;
        public string RadiusServer, RadiusPassword;
        public uint InactivityPeriodSeconds;
        public bool AuthenticationModelEnabled;

        /// <summary>Installed packages: name and version.</summary>
        public Dictionary<string, string> Packages { get; } = new Dictionary<string, string>();

        /// <summary>Package files downloaded to the meter's opkg cache.</summary>
        public List<string> PackageCache { get; } = new List<string>();

        /// <summary>Telnet is switched on by a datagram to the meter's port 27031 holding the MD5 hash of its pass key.</summary>
        public bool TelnetEnabled;

        /// <summary>Listens for telnet requests on address:port until the returned listener is disposed.</summary>
        public IDisposable ListenForTelnetRequests(string address, int port = 27031)
        {
            var udp = new UdpClient(new IPEndPoint(IPAddress.Parse(address), port));
            byte[] expected;
            using (var md5 = MD5.Create())
                expected = md5.ComputeHash(PassKey);
            new Thread(() =>
            {
                try
                {
                    while (true)
                    {
                        IPEndPoint from = null;
                        if (udp.Receive(ref from).SequenceEqual(expected))
                            TelnetEnabled = true;
                    }
                }
                catch (SocketException) { }
                catch (ObjectDisposedException) { }
            }) { IsBackground = true }.Start();
            return udp;
        }

        public sealed partial class MeterGateway
        {
            private object Lock => _meter._settingsLock;

            private void Run(string command)
            {
                lock (Lock) _meter.Commands.Add(command);
            }

            private void SetService(string name, bool enable)
            {
                lock (Lock) _meter.Services[name] = enable;
            }

            private bool GetService(string name)
            {
                lock (Lock) return _meter.Services.TryGetValue(name, out var on) && on;
            }

            public void SetEnvironmentVariable(string variableName, object value)
            {
                lock (Lock) _meter.EnvironmentVariables[variableName] = value;
            }

            public object GetEnvironmentVariable(string variableName, object defaultValue)
            {
                lock (Lock) return _meter.EnvironmentVariables.TryGetValue(variableName, out var value) ? value : defaultValue;
            }

            // Services
            public void SetHMIEnabled(bool enable) => SetEnvironmentVariable("Meter.MongooseHMIEnabled", enable);
            public void EnableSSH() => Run("EnableSSH");
            public void ToggleStorer(bool enable) => SetService("Storer", enable);
            public void DisableStorer(bool disable) => SetService("Storer", !disable);
            public void ToggleModBus(bool enable) => SetService("Modbus", enable);
            public void ToggleDnp3(bool enable) => SetService("DNP3", enable);
            public void ToggleFtpExport(bool enable) => SetService("FTPExport", enable);
            public void ToggleIEC61850(bool enable) => SetService("IEC61850", enable);
            public bool GetStorerState() => GetService("Storer");
            public bool GetModBusState() => GetService("Modbus");
            public bool GetDnp3State() => GetService("DNP3");
            public bool GetFtpExportState() => GetService("FTPExport");
            public bool GetIEC61850State() => GetService("IEC61850");

            public DNP3ServiceMode GetDnp3Mode()
            {
                lock (Lock) return _meter.Dnp3Mode;
            }

            public void SetDnp3Mode(DNP3ServiceMode mode)
            {
                lock (Lock) _meter.Dnp3Mode = mode;
            }

            public void SetDnp3Serial(int baud, int bits, Parity parity, StopBits stopBits)
            {
                SetEnvironmentVariable("Meter.DNP3SerialBaud", baud);
                SetEnvironmentVariable("Meter.DNP3SerialBits", bits);
                SetEnvironmentVariable("Meter.DNP3SerialParity", parity.ToString());
                SetEnvironmentVariable("Meter.DNP3SerialStopBits", stopBits.ToString());
            }

            public void UploadNewDnp3ClassAssignment(string output)
            {
                lock (Lock) _meter.Dnp3ClassAssignment = output;
            }

            // Restarts and resets
            public void RestartStorer() => Run("RestartStorer");
            public void RestartMeterGateway() => Run("RestartMeterGateway");
            public void RebootDevice() => Run("RebootDevice");
            public void ResetInstrument() => Run("ResetInstrument");

            /// <summary>Back to the settings the meter left the factory with: no users, no environment variables.</summary>
            public void FactoryResetInstrument()
            {
                lock (Lock)
                {
                    _meter.Commands.Add("FactoryResetInstrument");
                    _meter.Users.Clear();
                    _meter.EnvironmentVariables.Clear();
                }
            }

            // Network, time and miscellaneous settings
            public NetworkInfo GetNetworkInfo()
            {
                lock (Lock) return _meter.Network;
            }

            public void SetNetworkInfo(NetworkInfo networkInfo)
            {
                lock (Lock) _meter.Network = networkInfo;
            }

            public SpaceReclaimerSettings GetSpaceReclaimerSettingsV2()
            {
                lock (Lock) return _meter.SpaceReclaimer;
            }

            public void SetSpaceReclaimerSettings(int maxUsagePercentage, int minFreeMegaBytes, int checkPeriodSeconds, bool deleteCurrentMeterpointsOnly)
            {
                lock (Lock)
                    _meter.SpaceReclaimer = new SpaceReclaimerSettings
                    {
                        MaxUsagePercentage = maxUsagePercentage, MinFreeMegaBytes = minFreeMegaBytes, CheckPeriodSeconds = checkPeriodSeconds,
                        DeleteCurrentMeterpointsOnly = deleteCurrentMeterpointsOnly,
                        EnableMemFullEvents = _meter.SpaceReclaimer.EnableMemFullEvents, MemEventThreshold = _meter.SpaceReclaimer.MemEventThreshold
                    };
            }

            public string GetTimeSource()
            {
                lock (Lock) return _meter.TimeSource;
            }

            public void SetTimeSource(string timeSource)
            {
                lock (Lock) _meter.TimeSource = timeSource;
            }

            public string GetCustomNtpServerSettings()
            {
                lock (Lock) return _meter.CustomNtpServer;
            }

            public void SetCustomNtpServerSettings(string ntpServer)
            {
                lock (Lock) _meter.CustomNtpServer = ntpServer;
            }

            public string GetModbusPassword()
            {
                lock (Lock) return _meter.ModbusPassword;
            }

            public void SetModbusPassword(string modbusPassword)
            {
                lock (Lock) _meter.ModbusPassword = modbusPassword;
            }

            public LogLevelEnum GetMinDbLogLevel()
            {
                lock (Lock) return _meter.MinDbLogLevel;
            }

            public void SetMinDbLogLevel(LogLevelEnum minLogLevel)
            {
                lock (Lock) _meter.MinDbLogLevel = minLogLevel;
            }

            /// <summary>A clock already valid keeps its time unless the caller overrides it.</summary>
            public void SetTime(DateTime timeUtc, bool overrideValidTime)
            {
                lock (Lock)
                {
                    if (_meter.HasValidTime && !overrideValidTime)
                        return;
                    _meter.ClockOffset = timeUtc.ToUniversalTime() - DateTime.UtcNow;
                    _meter.HasValidTime = true;
                }
            }

            // Registration
            public RegistrationStatus GetRegistrationStatus()
            {
                lock (Lock) return _meter.Registration.RegistrationStatus;
            }

            public void SetRegistrationSettings(RegistrationSettings settings)
            {
                lock (Lock) _meter.Registration = settings;
            }

            public void RegisterForStandalone(string standAlonePassword)
            {
                lock (Lock)
                {
                    _meter.Registration.StandAlonePassword = standAlonePassword;
                    _meter.Registration.RegistrationStatus = RegistrationStatus.StandAlone;
                }
            }

            // Modem and wifi (the wifi state is an environment variable the server reads)
            public void EnableModem(string apn, string watchdogIp)
            {
                SetEnvironmentVariable("Meter.ModemApn", apn);
                SetEnvironmentVariable("Meter.ModemWatchdogIp", watchdogIp);
                SetService("Modem", true);
            }

            public void DisableModem() => SetService("Modem", false);

            public void EnableWifiAccessPoint(string ssid, string password, bool? defaultRoute = null) => SetWifi(ssid, password, true);

            public void EnableWifiInfrastructure(string ssidToConnectTo, string passphrase, string watchdogAddress, bool? defaultRoute = null) =>
                SetWifi(ssidToConnectTo, passphrase, false);

            private void SetWifi(string ssid, string passphrase, bool accessPoint)
            {
                SetEnvironmentVariable("Meter.WifiSSID", ssid);
                SetEnvironmentVariable("Meter.WifiPassphrase", passphrase);
                SetEnvironmentVariable("Meter.WifiIsAccessPoint", accessPoint);
                SetEnvironmentVariable("Meter.WifiEnabled", true);
            }

            public void DisableWifi() => SetEnvironmentVariable("Meter.WifiEnabled", false);

            // Status, front end and abilities
            public InstrumentStatusInfo GetInstrumentStatus()
            {
                lock (Lock)
                {
                    var wifi = GetEnvironmentVariable("Meter.WifiEnabled", false) is bool on && on;
                    return new InstrumentStatusInfo
                    {
                        IsMeterAttachedA = _meter.MeterConfigs.Count > 0 && _meter.MeterConfigs[0] != null,
                        IsMeterAttachedB = _meter.MeterConfigs.Count > 1 && _meter.MeterConfigs[1] != null,
                        IsStorerRunning = GetService("Storer"),
                        HasValidTime = _meter.HasValidTime,
                        InstrumentTime = DateTime.UtcNow + _meter.ClockOffset,
                        TimeSource = _meter.TimeSource,
                        IPAddress = _meter.Network.Address,
                        Firmware = _meter.Packages.TryGetValue("metergateway", out var version) ? version : null,
                        WifiSSID = wifi ? (string)GetEnvironmentVariable("Meter.WifiSSID", null) : null,
                        WifiIsAccessPoint = wifi ? GetEnvironmentVariable("Meter.WifiIsAccessPoint", null) as bool? : null
                    };
                }
            }

            public FrontendParameters GetFrontendParameters()
            {
                lock (Lock) return _meter.FrontendParameters;
            }

            public InstrumentAbilities GetInstrumentAbilities()
            {
                lock (Lock) return _meter.Abilities;
            }

            // Users and security
            public void SetUserAuthentication(string username, string password, AuthorisationLevels authorisationLevel)
            {
                lock (Lock) _meter.Users[username] = Tuple.Create(password, authorisationLevel);
            }

            public List<string> GetInstrumentUsers()
            {
                lock (Lock) return _meter.Users.Keys.ToList();
            }

            public void DeleteInstrumentUsers(string[] usernames)
            {
                lock (Lock)
                    foreach (var username in usernames)
                        _meter.Users.Remove(username);
            }

            public void SetSNMPServer(IPAddress ipAddress, ushort port, bool enable)
            {
                lock (Lock)
                {
                    _meter.SnmpServer = new IPEndPoint(ipAddress, port);
                    _meter.SnmpEnabled = enable;
                }
            }

            public void SetRadiusServer(string radiusServer, string radiusPassword)
            {
                lock (Lock)
                {
                    _meter.RadiusServer = radiusServer;
                    _meter.RadiusPassword = radiusPassword;
                }
            }

            public void SetInactivityPeriod(uint periodSeconds)
            {
                lock (Lock) _meter.InactivityPeriodSeconds = periodSeconds;
            }

            public void SetInstrumentAuthenticationModel(bool enable)
            {
                lock (Lock) _meter.AuthenticationModelEnabled = enable;
            }

            // Packages: "name - version" per installed package, as opkg lists them
            public string[] GetOpkgPackageVersions()
            {
                lock (Lock) return _meter.Packages.Select(p => $"{p.Key} - {p.Value}").ToArray();
            }

            public void DeleteOpkgPackageCache()
            {
                lock (Lock) _meter.PackageCache.Clear();
            }
        }
    }
}
