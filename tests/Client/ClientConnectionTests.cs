using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Osprey.Common;
using Osprey.Common.DataContracts;
using Osprey.Common.Framework;
using Osprey.Common.Framework.Remote;
using Osprey.Common.Interfaces.Services;
using Osprey.Tests.Common;
using Xunit;

namespace Osprey.Tests.Client
{
    /// <summary>
    /// The WPF client's connection (028 OspreyClientService.EstablishConnection) made over Osprey.Common's
    /// secure channel: a client session with a callback listener and an IElveTecService proxy, against a server
    /// started as the server host starts its client listener. The server object is a test double with the
    /// operations EstablishConnection calls (the server project is not built yet).
    /// </summary>
    public class ClientConnectionTests
    {
        /// <summary>The operations of IElveTecService that EstablishConnection calls, answered as a server would.</summary>
        public class ElveTecServiceDouble
        {
            public IOspreyClientCallback Client;
            public readonly List<string> Subscribed = new List<string>();

            public bool Subscribe(string id)
            {
                var isNew = !Subscribed.Contains(id);
                Subscribed.Add(id);
                Client.TaskStatusChanged(new TaskInfo("t1", "download", TaskStatus.Running, "50%", "SN1", "tag", TaskType.DownloadingData));
                return isNew;
            }

            public List<TaskInfo> ListTasks() => new List<TaskInfo> { new TaskInfo("t1", "download", TaskStatus.Running, "50%", "SN1", "tag", TaskType.DownloadingData) };

            public Dictionary<string, string> GetAppSettings() => new Dictionary<string, string> { { "Osprey.GraphDataLimited", "True" } };

            public bool GetElvolioExportEnabled() => false;

            public string GetEnvironmentVariable(string name, string defaultValue) => name == "Osprey.MustCheckForInvalidConfig" ? "False" : defaultValue;
        }

        /// <summary>The client's callback target (OspreyClientService's role): receives the server's task notifications.</summary>
        public class ClientCallbackTarget : IOspreyClientCallback
        {
            public readonly List<TaskInfo> Tasks = new List<TaskInfo>();
            public readonly ManualResetEventSlim Received = new ManualResetEventSlim();

            public void StatusChanged(ServerGatewayEvent e) { }
            public void TaskProgressChanged(TaskInfo taskInfo) { }

            public void TaskStatusChanged(TaskInfo taskInfo)
            {
                lock (Tasks) Tasks.Add(taskInfo);
                Received.Set();
            }
        }

        [Fact]
        public void EstablishConnectionCallsReachTheServerAndItsNotificationsReachTheClient()
        {
            TestLogging.Ensure();
            int receivePort = FreePort(), sendPort = FreePort();
            var service = new ElveTecServiceDouble();
            OspreyRemoteService.Start(receivePort, sendPort, TimeSpan.FromSeconds(30), session =>
            {
                service.Client = SecureProxyFactory<IOspreyClientCallback>.Create(session);
                var target = new TargetInfo { ServiceTarget = service, Session = session };
                target.AllowedNonAuthenticatedMethods.UnionWith(typeof(ElveTecServiceDouble).GetMethods().Select(m => m.Name));
                return target;
            }, null, true, null);
            try
            {
                // As EstablishConnection: session factory routing callbacks to the session's target, a client
                // session connected to the server, a callback listener on it, then the IElveTecService proxy.
                var factory = OspreyRemoteService.CreateSessionFactory(remoteSession => remoteSession.CallbackTarget, TimeSpan.FromMinutes(10));
                var client = new ClientCallbackTarget();
                var remote = Connect(factory, receivePort, sendPort);
                var callbackTarget = new TargetInfo { ServiceTarget = client };
                callbackTarget.AllowedNonAuthenticatedMethods.UnionWith(typeof(IOspreyClientCallback).GetMethods().Select(m => m.Name));
                remote.InitiateListenerSession(callbackTarget, null, true);
                var proxy = SecureProxyFactory<IElveTecService>.CreateProxy(remote, null);
                var elveTec = (IElveTecService)proxy.GetTransparentProxy();
                var id = Convert.ToBase64String(Guid.NewGuid().ToByteArray());

                Assert.True(elveTec.Subscribe(id));
                Assert.False(elveTec.Subscribe(id));
                Assert.True(client.Received.Wait(TimeSpan.FromSeconds(10)));
                Assert.Equal(TaskStatus.Running, client.Tasks.First().Status);
                var task = Assert.Single(elveTec.ListTasks());
                Assert.Equal(("t1", "SN1", TaskType.DownloadingData), (task.Id, task.MeterSerialNumber, task.TaskType));
                Assert.Equal("True", elveTec.GetAppSettings()["Osprey.GraphDataLimited"]);
                Assert.False(elveTec.GetElvolioExportEnabled());
                Assert.Equal("False", elveTec.GetEnvironmentVariable("Osprey.MustCheckForInvalidConfig", "True"));
                Assert.Equal(new[] { id, id }, service.Subscribed);
                proxy.Terminate();
            }
            finally
            {
                OspreyRemoteService.Stop(receivePort);
            }
        }

        private static OspreyRemoteSession Connect(OspreyRemoteService factory, int receivePort, int sendPort)
        {
            // The listener threads bind in the background: retry until they accept.
            for (var attempt = 0; ; attempt++)
            {
                var session = factory.CreateClientSession(new CancellationTokenSource());
                session.DisableLogging();
                try
                {
                    session.ConnectToHost(RpcServer.Host, receivePort, sendPort);
                    return session;
                }
                catch (SocketException) when (attempt < 50)
                {
                    Thread.Sleep(100);
                }
            }
        }

        private static int FreePort()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }
    }
}
