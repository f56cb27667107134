// Stand-in for a modern Osprey meter (device): its RPC session to the server and the meter calls it answers.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Threading;
using Osprey.Common;
using Osprey.Common.DataContracts;
using Osprey.Common.Framework;
using Osprey.Common.Framework.Remote;
using Osprey.Common.Interfaces.Services;

namespace OspreyMeter
{
    /// <summary>
    /// A meter with a serial number, a pass key and its meter points. Connect opens the session to the
    /// server's meter ports, logs in and authenticates (HMAC-SHA256 of the server's challenge under the pass
    /// key); afterwards the server calls the public methods below (a subset of IMeterGatewayServiceContract).
    /// </summary>
    public sealed partial class StandInOspreyMeter : IDisposable
    {
        private OspreyRemoteSession _session;

        public StandInOspreyMeter(string serialNumber, byte[] passKey, float gatewayVersion = 5.4f)
        {
            SerialNumber = serialNumber;
            PassKey = passKey;
            GatewayVersion = gatewayVersion;
        }

        public string SerialNumber { get; }
        public byte[] PassKey { get; }
        public float GatewayVersion { get; }

        /// <summary>The meter points configured on the meter, by slot (index A, B; null where none is attached).</summary>
        public List<MeterConfig> MeterConfigs { get; } = new List<MeterConfig> { null, null };

        /// <summary>How many times the server asked for the configuration.</summary>
        public int ConfigReads;

        /// <summary>The meter file the server imports (AddMeterFromMeterFile): serial, key length, key.</summary>
        public byte[] CreateMeterFile()
        {
            using (var stream = new MemoryStream())
            using (var writer = new BinaryWriter(stream))
            {
                writer.Write(SerialNumber);
                writer.Write(PassKey.Length);
                writer.Write(PassKey);
                writer.Flush();
                return stream.ToArray();
            }
        }

        public ISecureServerGatewayServiceContract Server { get; private set; }

        public void Connect(string host, int receivePort, int sendPort)
        {
            var factory = OspreyRemoteService.CreateSessionFactory(s => s.CallbackTarget, TimeSpan.FromSeconds(60));
            _session = factory.CreateClientSession(new CancellationTokenSource());
            _session.ConnectToHost(host, receivePort, sendPort);
            var target = new MeterTarget(new MeterGateway(this));
            _session.InitiateListenerSession(target, null, true);

            Server = SecureProxyFactory<ISecureServerGatewayServiceContract>.Create(_session);
            Server.Login(MeterClientTypesEnum.DataClientType, SerialNumber, GatewayVersion);
            var challenge = Server.GetChallenge();
            using (var hmac = new HMACSHA256(PassKey))
                Server.SingleAuthenticate(hmac.ComputeHash(challenge), challenge);
        }

        public void Dispose()
        {
            _session?.Dispose();
            _session = null;
        }

        /// <summary>The calls the server makes on the meter.</summary>
        public sealed partial class MeterGateway
        {
            private readonly StandInOspreyMeter _meter;

            public MeterGateway(StandInOspreyMeter meter)
            {
                _meter = meter;
            }

            public string GetSerialNumber() => _meter.SerialNumber;

            public MeterConfig[] ReadInstrumentConfig()
            {
                Interlocked.Increment(ref _meter.ConfigReads);
                return _meter.MeterConfigs.ToArray();
            }

            public string[] GetMeterPointNames() => _points.Keys.ToArray();

            public void Pong()
            {
            }

            public void TerminatingConnection(bool tryReconnect)
            {
            }
        }

        private sealed class MeterTarget : ICallbackTargetInfo
        {
            public MeterTarget(object service)
            {
                ServiceTarget = service;
                AllowedNonAuthenticatedMethods = new HashSet<string>(service.GetType().GetMethods().Select(m => m.Name));
            }

            public object ServiceTarget { get; }
            public HashSet<string> AllowedNonAuthenticatedMethods { get; }
            public bool CompressData => false;
            public bool EncryptData => false;
            public string Username => null;
            public string OspreyUser => null;
            public TimeSpan InactivityTimeoutPeriod => TimeSpan.Zero;
            public bool DisableCompression { get; set; }
            public int ProtocolVersion { get; set; } = 3;
            public bool StartReceiveCallHandlingOnReceiveConnect => false;
            public bool UserMayAccessMethod(string methodName) => true;
            public void CloseConnection() { }
            public void Dispose() { }
        }
    }
}
