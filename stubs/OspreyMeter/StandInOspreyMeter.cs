// Stand-in for a modern Osprey meter (device): its RPC session to the server and the meter calls it answers.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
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
        private readonly MeterGateway _gateway;
        private int _acceptPort;

        public StandInOspreyMeter(string serialNumber, byte[] passKey, float gatewayVersion = 5.4f)
        {
            SerialNumber = serialNumber;
            PassKey = passKey;
            GatewayVersion = gatewayVersion;
            _gateway = new MeterGateway(this);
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
            _session.InitiateListenerSession(new MeterTarget(_gateway), null, true);
            SignIn(_session);
        }

        private void SignIn(OspreyRemoteSession session)
        {
            Server = SecureProxyFactory<ISecureServerGatewayServiceContract>.Create(session);
            Server.Login(MeterClientTypesEnum.DataClientType, SerialNumber, GatewayVersion);
            var challenge = Server.GetChallenge();
            using (var hmac = new HMACSHA256(PassKey))
                Server.SingleAuthenticate(hmac.ComputeHash(challenge), challenge);
        }

        /// <summary>
        /// Listens on address:port for the server's OSPREY_SERVER_AVAILABLE broadcast (server type, meter ports) and,
        /// when not connected, connects to the server it came from; until the returned listener is disposed.
        /// </summary>
        public IDisposable ListenForServers(string address, int port = 27033)
        {
            var udp = new UdpClient(new IPEndPoint(IPAddress.Parse(address), port));
            new Thread(() =>
            {
                try
                {
                    while (true)
                    {
                        IPEndPoint from = null;
                        var words = Encoding.ASCII.GetString(udp.Receive(ref from)).Split(' ');
                        if (words.Length != 4 || words[0] != "OSPREY_SERVER_AVAILABLE" || (_session != null && _session.IsSocketsConnected)) continue;
                        try
                        {
                            Connect(from.Address.ToString(), int.Parse(words[2]), int.Parse(words[3]));
                        }
                        catch (Exception)
                        {
                            // A server that cannot be reached is announced again.
                        }
                    }
                }
                catch (SocketException) { }
                catch (ObjectDisposedException) { }
            }) { IsBackground = true }.Start();
            return udp;
        }

        /// <summary>
        /// Accepts the server's availability connection (SendAvailability) on address:port / port+1 and signs in on
        /// it as on a connection of its own; the listener stops when the meter is disposed.
        /// </summary>
        public void AcceptServers(string address, int port)
        {
            _acceptPort = port;
            OspreyRemoteService.AddIPListener(IPAddress.Parse(address), port, port + 1, s => new MeterTarget(_gateway), TimeSpan.FromSeconds(60), SignIn);
        }

        public void Dispose()
        {
            if (_acceptPort > 0) OspreyRemoteService.Stop(_acceptPort);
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
