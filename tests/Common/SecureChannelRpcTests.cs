/*
 * Serves a calculator service over OspreyRemoteService on two free loopback ports and checks the
 * secure channel against it from both ends. RpcServer creates one CalculatorService and one
 * TargetInfo per accepted session. Connect opens a client session and lets the server call back
 * into a ClientCallback on that same session. Most tests call through SecureProxyFactory proxies
 * and cover results, out parameters, callbacks, exception codes, the encryption handshake and the
 * idle timeout. Other tests feed a protocol 1 request straight to SecureChannelStub, or check that
 * each serialization binder refuses a Hashtable.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Threading;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using Osprey.Common;
using Osprey.Common.DataContracts;
using Osprey.Common.DataContracts.Framework;
using Osprey.Common.Framework;
using Osprey.Common.Framework.Remote;
using Osprey.Common.Framework.Wcf;
using Osprey.Common.Interfaces.Services;
using Xunit;

namespace Osprey.Tests.Common
{
    /// <summary>The service the tests call through the secure channel.</summary>
    public interface ICalculatorService
    {
        int Add(int a, int b);
        /// <summary>
        /// Calls back the caller before returning, which gives the callback test something to wait
        /// for.
        /// </summary>
        bool Subscribe(string id);
        /// <summary>
        /// Once the session has the provider from RpcServer, the client has to install a matching
        /// one before its next call.
        /// </summary>
        void Authenticate();
        void Deny(string user);
        int Divide(int a, int b, out int remainder);
    }

    public class CalculatorService : ICalculatorService
    {
        /// <summary>
        /// RpcServer's createTarget sets all three fields for each session; InvokeFirstProtocolStub
        /// leaves them null and calls only Add.
        /// </summary>
        public OspreyRemoteSession Session;
        public IOspreyClientCallback Client;
        public SecurityProvider SessionSecurity;

        public int Add(int a, int b) => a + b;

        public bool Subscribe(string id)
        {
            // Client is a proxy over this same session, so the event goes to the listener target
            // that the connecting client installed.
            Client.StatusChanged(ServerGatewayEvent.MetersChanged);
            return true;
        }

        public void Authenticate() => Session.SetSecurityProvider(SessionSecurity);

        public int Divide(int a, int b, out int remainder)
        {
            // Divide(7, 2) gives 3 with a remainder of 1, and the remainder travels back to the
            // caller as the out value.
            remainder = a % b;
            return a / b;
        }

        /// <summary>
        /// The {0} in the message is filled with the user name, so the client's exception text
        /// contains "bob".
        /// </summary>
        public void Deny(string user) =>
            throw OspreyExceptionManager.CreateException(OspreyCommonExceptions.UserNotAuthorised, "User {0} not authorised", user);
    }

    public class ClientCallback : IOspreyClientCallback
    {
        /// <summary>
        /// Callbacks arrive on session threads, so Events is only used under its lock; Received is
        /// set by the first event.
        /// </summary>
        public readonly List<ServerGatewayEvent> Events = new List<ServerGatewayEvent>();
        public readonly ManualResetEventSlim Received = new ManualResetEventSlim();

        public void StatusChanged(ServerGatewayEvent @event)
        {
            lock (Events) Events.Add(@event);
            Received.Set();
        }

        public void TaskProgressChanged(TaskInfo taskInfo) { }
        public void TaskStatusChanged(TaskInfo taskInfo) { }
    }

    /// <summary>What the session dispatches to: the object, who may call what, and the idle timeout.</summary>
    public class TargetInfo : ICallbackTargetInfo
    {
        public object ServiceTarget { get; set; }
        public OspreyRemoteSession Session;
        public TimeSpan InactivityTimeoutPeriod { get; set; }
        /// <summary>
        /// Names of the methods a peer may call before authenticating; it is empty unless a caller
        /// fills it.
        /// </summary>
        public HashSet<string> AllowedNonAuthenticatedMethods { get; set; } = new HashSet<string>();
        public bool EncryptData => true;
        public bool CompressData => true;
        public string Username => null;
        public string OspreyUser => null;
        public bool DisableCompression { get; set; }
        public int ProtocolVersion { get; set; } = 3;
        public bool StartReceiveCallHandlingOnReceiveConnect => false;
        /// <summary>
        /// Incremented atomically for each CloseConnection; the idle test expects exactly one.
        /// </summary>
        public int Closed;
        public bool UserMayAccessMethod(string methodName) => true;

        public void CloseConnection()
        {
            Interlocked.Increment(ref Closed);
            // Session is null on targets built by Connect and by the stub tests.
            Session?.Dispose();
        }

        public void Dispose() { }
    }

    public sealed class RpcServer : IDisposable
    {
        /// <summary>
        /// OSPREY_TEST_HOST, when set, replaces the loopback address.
        /// </summary>
        public static readonly string Host = Environment.GetEnvironmentVariable("OSPREY_TEST_HOST") ?? "127.0.0.1";
        /// <summary>
        /// Each server takes its own pair of ports, so servers in different tests do not share
        /// listeners.
        /// </summary>
        public readonly int ReceivePort = FreePort(), SendPort = FreePort();
        public readonly List<TargetInfo> Targets = new List<TargetInfo>();

        public RpcServer(TimeSpan inactivityTimeout, SecurityProvider sessionSecurity = null)
        {
            TestLogging.Ensure();
            // Called once for each accepted session; it wires a new CalculatorService to that
            // session and to a callback proxy over it.
            Func<OspreyRemoteSession, ICallbackTargetInfo> createTarget = session =>
            {
                var service = new CalculatorService
                {
                    Session = session,
                    Client = SecureProxyFactory<IOspreyClientCallback>.Create(session),
                    SessionSecurity = sessionSecurity,
                };
                var target = new TargetInfo { ServiceTarget = service, Session = session, InactivityTimeoutPeriod = inactivityTimeout };
                // Without security every public method name is open before authentication
                // (GetMethods also lists the ones inherited from object); with security only
                // Authenticate is, so Add fails until the handshake.
                target.AllowedNonAuthenticatedMethods.UnionWith(sessionSecurity == null
                    ? typeof(CalculatorService).GetMethods().Select(m => m.Name)
                    : new[] { nameof(ICalculatorService.Authenticate) });
                // Sessions are created on listener threads while tests read Targets, hence the
                // lock.
                lock (Targets) Targets.Add(target);
                return target;
            };
            // Authenticating peers (meters) are served as Osprey.Common.ServerGateway starts the meter listener; clients as Osprey.Light.Services does.
            if (sessionSecurity != null)
                OspreyRemoteService.Start(ReceivePort, SendPort, createTarget, TimeSpan.FromSeconds(600), TimeSpan.FromSeconds(300), null, false, true, null);
            else
                OspreyRemoteService.Start(ReceivePort, SendPort, TimeSpan.FromSeconds(30), createTarget, null, true, null);
        }

        /// <summary>A client session as the WPF client opens one, listening for callbacks on its own target.</summary>
        public OspreyRemoteSession Connect(IOspreyClientCallback callback) => Connect(Host, ReceivePort, SendPort, callback, 50);

        /// <summary>Opens a client session to host, retrying while the listener threads are still binding.</summary>
        public static OspreyRemoteSession Connect(string host, int receivePort, int sendPort, IOspreyClientCallback callback, int attempts)
        {
            // Session factory whose dispatch target is each session's CallbackTarget.
            var factory = OspreyRemoteService.CreateSessionFactory(s => s.CallbackTarget, TimeSpan.FromSeconds(30));
            OspreyRemoteSession session = null;
            // The listener threads bind in the background: retry until they accept.
            for (var attempt = 0; session == null; attempt++)
            {
                // A new session is made for each attempt, because a failed one is discarded.
                session = factory.CreateClientSession(new CancellationTokenSource());
                try
                {
                    session.ConnectToHost(host, receivePort, sendPort);
                }
                catch (SocketException) when (attempt < attempts)
                {
                    session = null;
                    Thread.Sleep(100);
                }
            }
            // The client's own target opens every IOspreyClientCallback method before
            // authentication, so the server's StatusChanged is dispatched to the callback.
            var target = new TargetInfo { ServiceTarget = callback };
            target.AllowedNonAuthenticatedMethods.UnionWith(typeof(IOspreyClientCallback).GetMethods().Select(m => m.Name));
            session.InitiateListenerSession(target, null, true);
            return session;
        }

        private static int FreePort()
        {
            // Port 0 lets the system pick a free port, which is read and released again for the
            // server to bind.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        /// <summary>
        /// The service is stopped by its receive port.
        /// </summary>
        public void Dispose() => OspreyRemoteService.Stop(ReceivePort);
    }

    public class SecureChannelRpcTests
    {
        [Fact]
        public void ProxyCallsServerObjectAndGetsItsResult()
        {
            using (var server = new RpcServer(TimeSpan.Zero))
            using (var session = server.Connect(new ClientCallback()))
            {
                var calculator = SecureProxyFactory<ICalculatorService>.Create(session);

                Assert.Equal(5, calculator.Add(2, 3));
            }
        }

        [Fact]
        public void OutParameterReachesTheCaller()
        {
            using (var server = new RpcServer(TimeSpan.Zero))
            using (var session = server.Connect(new ClientCallback()))
            {
                var calculator = SecureProxyFactory<ICalculatorService>.Create(session);

                // The result 3 and the out remainder 1 both come back from one call.
                Assert.Equal(3, calculator.Divide(7, 2, out var remainder));
                Assert.Equal(1, remainder);
            }
        }

        [Fact]
        public void FirstProtocolStubAnswersAPlainCall()
        {
            using (var reply = InvokeFirstProtocolStub(new object[] { "Add", new object[] { 2, 3 } }))
            {
                reply.Position = 0;
                var reader = new BinaryReader(reply);
                // A reply starts with an exception flag and a compression flag; the test skips the
                // next 12 bytes and reads the result array that follows.
                Assert.False(reader.ReadBoolean()); // no exception
                Assert.False(reader.ReadBoolean()); // not compressed
                reply.Position += 12;
                Assert.Equal(5, ((object[])new BinaryFormatter().Deserialize(reply))[0]);
            }
        }

        [Fact]
        public void FirstProtocolStubRefusesATypeOutsideTheContracts()
        {
            // The plain call above, with a Hashtable after it that the stub does not read.
            using (var reply = InvokeFirstProtocolStub(new object[] { "Add", new object[] { 2, 3 }, new Hashtable() }))
            {
                reply.Position = 0;
                var reader = new BinaryReader(reply);
                // An exception reply has the flag set, then an int, a bool and a message naming
                // the refused type.
                Assert.True(reader.ReadBoolean()); // exception
                Assert.Equal(int.MaxValue, reader.ReadInt32());
                Assert.True(reader.ReadBoolean());
                Assert.Contains("Type not allowed: System.Collections.Hashtable", reader.ReadString());
            }
        }

        /// <summary>
        /// Protocol 1 (BinaryFormatter) request: not compressed, length, then the call { method, args },
        /// to the calculator with Add open before authentication.
        /// </summary>
        private static BufferPoolMemoryStream InvokeFirstProtocolStub(object[] call)
        {
            TestLogging.Ensure();
            // The request layout is the compression flag, an int and then the BinaryFormatter
            // payload, as the summary describes.
            var request = new BufferPoolMemoryStream();
            var writer = new BinaryWriter(request);
            writer.Write(false);
            writer.Write(0);
            new BinaryFormatter().Serialize(request, call);
            // Rewound so that the stub reads the request from its start.
            request.Position = 0;
            var target = new TargetInfo { ServiceTarget = new CalculatorService() };
            target.AllowedNonAuthenticatedMethods.Add("Add");
            return new SecureChannelStub(target, TimeSpan.FromSeconds(30), new CancellationTokenSource()).Invoke(request, false);
        }

        [Fact]
        public void FirstProtocolProxyBinderRefusesATypeOutsideTheContracts()
        {
            TestLogging.Ensure();
            var result = new MemoryStream();
            // Writing the Hashtable succeeds; only MonoDictionaryBinder refuses it on read.
            new BinaryFormatter().Serialize(result, new object[] { 5, new Hashtable() });
            result.Position = 0;

            Assert.Throws<SerializationException>(() => new BinaryFormatter { Binder = new MonoDictionaryBinder() }.Deserialize(result));
        }

        [Fact]
        public void JsonProxyBinderRefusesATypeOutsideTheContracts()
        {
            // The binder type is loaded by name from the proxy's assembly; throwOnError is true,
            // so a missing type fails the test.
            var binder = (ISerializationBinder)Activator.CreateInstance(typeof(SecureChannelJsonProxy).Assembly.GetType("Osprey.Common.JsonSerializationBinder", true));
            // TypeNameHandling.All makes the serializer act on $type, so the binder alone decides
            // whether the type is allowed.
            var serializer = new Newtonsoft.Json.JsonSerializer { TypeNameHandling = TypeNameHandling.All, SerializationBinder = binder };

            Assert.Throws<JsonSerializationException>(() => serializer.Deserialize(new JsonTextReader(new StringReader("{\"$type\":\"System.Collections.Hashtable, mscorlib\"}")), typeof(object)));
        }

        [Fact]
        public void ServerCallsBackTheClientOnTheSameSession()
        {
            var callback = new ClientCallback();
            using (var server = new RpcServer(TimeSpan.Zero))
            using (var session = server.Connect(callback))
            {
                Assert.True(SecureProxyFactory<ICalculatorService>.Create(session).Subscribe("ui"));

                // The callback may arrive after Subscribe returns, hence the wait.
                Assert.True(callback.Received.Wait(TimeSpan.FromSeconds(10)));
                Assert.Equal(ServerGatewayEvent.MetersChanged, Assert.Single(callback.Events));
            }
        }

        [Fact]
        public void OspreyExceptionOnServerReachesClientWithItsCode()
        {
            using (var server = new RpcServer(TimeSpan.Zero))
            using (var session = server.Connect(new ClientCallback()))
            {
                var calculator = SecureProxyFactory<ICalculatorService>.Create(session);

                var ex = Assert.ThrowsAny<Exception>(() => calculator.Deny("bob"));
                // The exception code survives the trip from server to client.
                Assert.True(OspreyExceptionManager.IsCode(ex, OspreyCommonExceptions.UserNotAuthorised));
                Assert.Contains("bob", ex.Message);
                // The session survives a failed call.
                Assert.Equal(2, calculator.Add(1, 1));
            }
        }

        [Fact]
        public void EncryptedCallsNeedTheSessionKey()
        {
            // Both sides derive the same key from the same text and share both challenges; they
            // differ only in role, Service or Meter.
            var encKey = SecurityProvider.DeriveKey("fleet");
            var part1 = SecurityProvider.GetChallenge();
            var part2 = SecurityProvider.GetChallenge();
            using (var server = new RpcServer(TimeSpan.Zero, new SecurityProvider(encKey, part1, part2, SecurityProvider.Role.Service)))
            using (var session = server.Connect(new ClientCallback()))
            {
                // CreateProxy keeps the proxy object, so the test can later install the client's
                // security provider on it.
                var proxy = SecureProxyFactory<ICalculatorService>.CreateProxy(session);
                var calculator = (ICalculatorService)proxy.GetTransparentProxy();

                // Add is not among the unauthenticated methods while the server has a security
                // provider.
                Assert.ThrowsAny<Exception>(() => calculator.Add(1, 2));
                // Authenticate goes out before the client has a provider; only then is the
                // matching Meter-role provider installed for later calls.
                calculator.Authenticate();
                proxy.SetSecurityProvider(new SecurityProvider(encKey, part1, part2, SecurityProvider.Role.Meter));
                Assert.Equal(3, calculator.Add(1, 2));
            }
        }

        [Fact]
        public void IdleSessionIsClosedAfterItsInactivityTimeout()
        {
            using (var server = new RpcServer(TimeSpan.FromMilliseconds(500)))
            using (var session = server.Connect(new ClientCallback()))
            {
                var calculator = SecureProxyFactory<ICalculatorService>.Create(session);
                Assert.Equal(4, calculator.Add(2, 2));

                // Polls for up to 10 seconds while the server closes the session after 500 ms
                // without calls.
                var deadline = DateTime.UtcNow.AddSeconds(10);
                while (!session.IsDisposed && DateTime.UtcNow < deadline)
                    Thread.Sleep(50);

                Assert.True(session.IsDisposed);
                // Only one session was opened, so Single holds, and its target was closed once.
                Assert.Equal(1, server.Targets.Single().Closed);
                // A call on the disposed session fails.
                Assert.ThrowsAny<Exception>(() => calculator.Add(2, 2));
            }
        }
    }
}
