using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Osprey.Common;
using Osprey.Common.DataContracts;
using Osprey.Common.DataContracts.Framework;
using Osprey.Common.Framework.Remote;
using Osprey.Common.Interfaces.Services;
using Osprey.Light.Services;
using Osprey.Tests.Common;
using Osprey.Tests.Dal;
using OspreyMeter;
using Xunit;

namespace Osprey.Tests.Server
{
    /// <summary>
    /// The ElveTec server started in-process (Osprey.Light.Services.Host.Console's OspreyLightServiceHost) on a fresh Firebird database,
    /// listening on its own ports: 27032/27030 for clients, 27033/27034 for meters.
    /// </summary>
    public sealed class ServerHostFixture : IDisposable
    {
        public static readonly string Host = Environment.GetEnvironmentVariable("OSPREY_TEST_HOST") ?? "127.0.0.1";

        public FirebirdFixture Database { get; } = new FirebirdFixture();
        public OspreyLightServiceHost Server { get; }

        public ServerHostFixture()
        {
            WaitForFreePorts();
            // Elvolio export is switched on in the database before start-up, when the server decides
            // whether to run its export scheduler.
            new Osprey.Common.DataAccess.OspreyConfigDal { SqlProvider = new Osprey.Light.Providers.FbOspreySqlProvider() }
                .SetEnvironmentValue("Osprey.ElvolioExportEnabled", true);
            Server = new OspreyLightServiceHost();
        }

        // Another server on this machine (a second test run) holds the fixed ports until it stops; a
        // client would otherwise reach that server and its database.
        private static void WaitForFreePorts()
        {
            var until = DateTime.UtcNow.AddMinutes(10);
            foreach (var port in new[] { 27030, 27032, 27033, 27034 })
            {
                while (true)
                {
                    var listener = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Any, port);
                    try
                    {
                        listener.Start();
                        listener.Stop();
                        break;
                    }
                    catch (SocketException) when (DateTime.UtcNow < until)
                    {
                        Thread.Sleep(1000);
                    }
                }
            }
        }

        /// <summary>A client session as the WPF client (Osprey.Light.Client) opens one; its callbacks go to callback.</summary>
        public OspreyRemoteSession Connect(IOspreyClientCallback callback) => RpcServer.Connect(Host, 27032, 27030, callback, 100);

        public void Dispose()
        {
            Server.Stop();
            Database.Dispose();
        }
    }

    // The host owns fixed ports and stops every RPC listener of the process when it stops: it runs alone.
    [CollectionDefinition("Server", DisableParallelization = true)]
    public class ServerCollection : ICollectionFixture<ServerHostFixture> { }

    [Collection("Server")]
    public class ServerHostTests
    {
        private readonly ServerHostFixture _fixture;

        public ServerHostTests(ServerHostFixture fixture)
        {
            _fixture = fixture;
        }

        [Fact]
        public void ClientSubscribesPingsAndReadsSettingsAndMeters()
        {
            var callback = new ClientCallback();
            using (var session = _fixture.Connect(callback))
            {
                var service = SecureProxyFactory<IElveTecService>.Create(session);

                // An unknown id answers true (the client must subscribe); a subscribed one is known.
                Assert.True(service.Ping("ui-1"));
                Assert.True(service.Subscribe("ui-1"));
                Assert.False(service.Subscribe("ui-1"));
                Assert.True(service.Ping("ui-1"));

                Assert.NotNull(service.ListConfig());
                Assert.Empty(service.ListTasks());
            }
        }

        /// <summary>A client's live notifications go on after one of its callbacks has failed.</summary>
        [Fact]
        public void NotificationsGoOnAfterACallbackFails()
        {
            var callback = new TaskFailingCallback();
            var client = new Osprey.Common.ServerGateway.OspreyServiceClient("ui-2", callback) { IsConnected = true };
            client.OnTaskStatusChanged(new TaskInfo("t1", "Download", TaskStatus.Completed, "", "Nod000000086", null, TaskType.DownloadingData));
            client.OnStatusChanged(ServerGatewayEvent.MetersChanged);
            Assert.True(callback.Received.Wait(10000));
        }

        /// <summary>A client's delivery worker ends when the client is disconnected, so the client is released; connecting again restarts it.</summary>
        [Fact]
        public void ADisconnectedClientIsReleasedAndAReconnectedOneDeliversAgain()
        {
            var released = ConnectedThenDisconnectedClient();
            Assert.True(SpinWait.SpinUntil(() => { GC.Collect(); GC.WaitForPendingFinalizers(); return !released.IsAlive; }, 10000));

            var callback = new ClientCallback();
            var client = new Osprey.Common.ServerGateway.OspreyServiceClient("ui-4", callback) { IsConnected = true };
            client.IsConnected = false;
            client.IsConnected = true;
            client.OnStatusChanged(ServerGatewayEvent.MetersChanged);
            Assert.True(callback.Received.Wait(10000));
            client.IsConnected = false;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static WeakReference ConnectedThenDisconnectedClient()
        {
            var callback = new ClientCallback();
            var client = new Osprey.Common.ServerGateway.OspreyServiceClient("ui-3", callback) { IsConnected = true };
            client.OnStatusChanged(ServerGatewayEvent.MetersChanged);
            Assert.True(callback.Received.Wait(10000));
            client.IsConnected = false;
            return new WeakReference(client);
        }

        private sealed class TaskFailingCallback : ClientCallback, IOspreyClientCallback
        {
            void IOspreyClientCallback.TaskStatusChanged(TaskInfo taskInfo) => throw new InvalidOperationException("client gone");
        }

        [Fact]
        public void LogEntriesWrittenByAClientAreListed()
        {
            using (var session = _fixture.Connect(new ClientCallback()))
            {
                var service = SecureProxyFactory<IElveTecService>.Create(session);
                var from = DateTime.UtcNow.AddMinutes(-1);

                service.Log(LogLevelEnum.Error, "Meter {0} unreachable", new List<string> { "P42" });

                var to = DateTime.UtcNow.AddMinutes(1);
                Assert.True(service.GetCountLogEntries(from, to) >= 1);
                Assert.Contains(service.GetLogEntries(100, 0, from, to), e => e.LogMessage == "Meter P42 unreachable");
            }
        }

        [Fact]
        public void ModernMeterSignsInOnTheMeterPortsAndIsOnlineUntilDisconnected()
        {
            using (var session = _fixture.Connect(new ClientCallback()))
            using (var meter = new StandInOspreyMeter("Nod000000042", Encoding.UTF8.GetBytes("pass key of meter Nod000000042 ..")))
            {
                var service = SecureProxyFactory<IElveTecService>.Create(session);
                var stored = service.AddMeterFromMeterFile(meter.CreateMeterFile(), 1);
                Assert.Contains(service.GetMeters(), m => m.Id == stored.Id && m.SerialNumber == "Nod000000042");

                meter.Connect(ServerHostFixture.Host, 27033, 27034);

                Assert.True(SpinWait.SpinUntil(() => service.GetAllOnlineMeterClientSerialNumbers().Contains("Nod000000042"), 10000));
                Assert.True(service.CheckOnlineStatus(stored));
                Assert.True(meter.ConfigReads > 0);
                // Before it has a meter point it is listed online with both sides free.
                Assert.Contains(service.GetOnlineMeterClients(), c => c.InstrumentId == stored.Id && c.MeterPointOnMeterA == null && c.MeterPointOnMeterB == null);

                service.Disconnect(stored);
                Assert.False(service.CheckOnlineStatus(stored));
            }
        }

        [Fact]
        public void MeterWithAnotherKeyIsRefused()
        {
            using (var session = _fixture.Connect(new ClientCallback()))
            using (var meter = new StandInOspreyMeter("Nod000000043", Encoding.UTF8.GetBytes("pass key of meter Nod000000043 ..")))
            using (var impostor = new StandInOspreyMeter("Nod000000043", Encoding.UTF8.GetBytes("a guessed pass key, 32 bytes ....")))
            {
                var service = SecureProxyFactory<IElveTecService>.Create(session);
                service.AddMeterFromMeterFile(meter.CreateMeterFile(), 1);

                Assert.ThrowsAny<Exception>(() => impostor.Connect(ServerHostFixture.Host, 27033, 27034));
                // Without signing in the meter may not call the server.
                Assert.ThrowsAny<Exception>(() => impostor.Server.NotifyConfigurationChanged());
                Assert.DoesNotContain("Nod000000043", service.GetAllOnlineMeterClientSerialNumbers());
            }
        }
    }

    /// <summary>
    /// The host base's own thread (Osprey.Common.ServerGateway's OspreyServiceHostBase), without the gateway, the
    /// services and their ports.
    /// </summary>
    public class ServiceHostBaseTests
    {
        private sealed class BareHost : Osprey.Common.Services.OspreyServiceHostBase
        {
            public readonly Thread HostThread;

            public BareHost()
            {
                HostThread = _hostThread;
                // A host thread that never ends does not keep the test process alive.
                HostThread.IsBackground = true;
            }

            public override string DbName => "none";
            protected override Osprey.Common.ServerGateway.OspreyServerGateway CreateServerGateway() => null;
            protected override System.ComponentModel.Composition.Hosting.CompositionContainer Compose() => new System.ComponentModel.Composition.Hosting.CompositionContainer();
            protected override void StartServiceThreads() { }
        }

        /// <summary>Stop comes before or after the host thread's first step, as the threads happen to run.</summary>
        [Fact]
        public void StopRightAfterConstructionEndsTheHostThread()
        {
            for (var i = 0; i < 100; i++)
            {
                var host = new BareHost();
                host.Stop();
                Assert.True(host.HostThread.Join(5000));
            }
        }
    }
}
