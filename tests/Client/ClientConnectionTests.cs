extern alias client;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using Caliburn.Micro;
using Osprey.Common.DataContracts;
using Osprey.Tests.Server;
using OspreyMeter;
using Xunit;
using OspreyClientService = client::Osprey.Light.Client.Services.OspreyClientService;
using OspreyClientServiceMessage = client::Osprey.Light.Client.Services.OspreyClientServiceMessage;
using ImportMetersViewModel = client::Osprey.Light.Client.Features.Meters.ImportMetersViewModel;
using MeterPointRegistry = client::Osprey.Light.Client.Features.MeterPoints.MeterPointRegistry;
using WebServiceResultOfSettings = client::Osprey.Common.Framework.WebServiceResult<System.Collections.Generic.Dictionary<string, string>>;

namespace Osprey.Tests.Client
{
    /// <summary>
    /// The WPF client's connection (Osprey.Light.Client OspreyClientService.EstablishConnection: its session to 127.0.0.1:27032/27030
    /// with a callback listener, its IElveTecService proxy and the calls it makes on connecting) against the real
    /// server started in-process. The coroutine is run the way Caliburn runs it, without a WPF application.
    /// </summary>
    [Collection("Server")]
    public class ClientConnectionTests
    {
        private readonly ServerHostFixture _fixture;

        public ClientConnectionTests(ServerHostFixture fixture)
        {
            _fixture = fixture;
        }

        /// <summary>What the client publishes on its event aggregator (the shell and meter-point registry's role).</summary>
        public class Messages : IHandle<OspreyClientServiceMessage>
        {
            public readonly List<ServerGatewayEvent> Events = new List<ServerGatewayEvent>();

            public void Handle(OspreyClientServiceMessage message)
            {
                lock (Events) Events.Add(message.Event);
            }
        }

        [Fact]
        public void EstablishConnectionSubscribesReadsTheSettingsAndReceivesTheServersNotifications()
        {
            Execute.ResetWithoutDispatcher();
            var aggregator = new EventAggregator();
            var messages = new Messages();
            aggregator.Subscribe(messages);
            var clientService = new OspreyClientService(aggregator);

            Assert.True(Connect(clientService));
            Assert.NotNull(clientService.AppSettings);
            // A reconnect ends the old session; the server still knows the client's id.
            Assert.False(Connect(clientService));

            // A meter that signs in is announced to the connected client through its callback listener.
            using (var meter = new StandInOspreyMeter("Nod000000044", Encoding.UTF8.GetBytes("pass key of meter Nod000000044 ..")))
            {
                OspreyClientService.Service.AddMeterFromMeterFile(meter.CreateMeterFile(), 1);
                meter.Connect(ServerHostFixture.Host, 27033, 27034);
                Assert.True(SpinWait.SpinUntil(() => { lock (messages.Events) return messages.Events.Contains(ServerGatewayEvent.ConnectedMetersChanged); }, 10000));
            }

            clientService.Unregister();
        }

        /// <summary>The Import meters screen lists the serial the server reads from each meter file it is given.</summary>
        [Fact]
        public void ImportMetersListsTheSerialTheServerReadsFromAMeterFile()
        {
            Execute.ResetWithoutDispatcher();
            var aggregator = new EventAggregator();
            var clientService = new OspreyClientService(aggregator);
            Connect(clientService);
            var file = Path.GetTempFileName();
            using (var meter = new StandInOspreyMeter("Nod000000045", Encoding.UTF8.GetBytes("pass key of meter Nod000000045 ..")))
                File.WriteAllBytes(file, meter.CreateMeterFile());

            // The screen's Browse hands the file dialog's names to BrowseAsync (the dialog is WPF, which Mono lacks).
            var importMeters = new ImportMetersViewModel(aggregator, new MeterPointRegistry(aggregator, null));
            // Its button guards are refreshed through reflection over DetailViewPart, whose WPF-typed member Mono can't load.
            importMeters.ListMetersCollection.IsNotifying = false;
            Run((IEnumerable<IResult>)typeof(ImportMetersViewModel).GetMethod("BrowseAsync", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)
                .Invoke(importMeters, new object[] { new[] { file } }));
            Assert.Equal(new[] { "Nod000000045" }, importMeters.ListMetersCollection);
            File.Delete(file);
            clientService.Unregister();
        }

        /// <summary>A screen's web service call goes through the session it opens for the call, not the shared one.</summary>
        [Fact]
        public void AWebServiceCallRunsThroughItsOwnSessionWithoutTheSharedService()
        {
            Execute.ResetWithoutDispatcher();
            var shared = OspreyClientService.Service;
            OspreyClientService.Service = null;
            try
            {
                Dictionary<string, string> settings = null;
                Run(new[] { new WebServiceResultOfSettings(s => s.GetAppSettings(), e => settings = e.Result) });
                Assert.NotNull(settings);
                Assert.True(settings.ContainsKey("platform"));
            }
            finally
            {
                OspreyClientService.Service = shared;
            }
        }

        /// <summary>After a successful ping the coroutine yields the wait to the next round instead of holding the caller's thread.</summary>
        [Fact]
        public void PingWaitsBetweenRoundsWithoutHoldingTheCallersThread()
        {
            Execute.ResetWithoutDispatcher();
            var clientService = new OspreyClientService(new EventAggregator());
            Connect(clientService);
            using (var ping = clientService.Ping(null).GetEnumerator())
            {
                Assert.True(ping.MoveNext());
                Run(new[] { ping.Current });
                var watch = System.Diagnostics.Stopwatch.StartNew();
                Assert.True(ping.MoveNext());
                Assert.True(watch.Elapsed < TimeSpan.FromSeconds(5), $"the caller was held for {watch.Elapsed}");
            }
            clientService.Unregister();
        }

        /// <summary>Runs EstablishConnection's results one after another as Caliburn's coroutine runner does.</summary>
        private static bool Connect(OspreyClientService clientService)
        {
            bool? isNewSession = null;
            Exception error = null;
            Run(clientService.EstablishConnection(isNew => isNewSession = isNew, e => error = e));
            Assert.Null(error);
            return isNewSession.Value;
        }

        private static void Run(IEnumerable<IResult> results)
        {
            foreach (var result in results)
            {
                var completed = new ManualResetEventSlim();
                ResultCompletionEventArgs outcome = null;
                result.Completed += (s, e) =>
                {
                    outcome = e;
                    completed.Set();
                };
                result.Execute(new CoroutineExecutionContext());
                Assert.True(completed.Wait(TimeSpan.FromSeconds(30)));
                Assert.Null(outcome.Error);
            }
        }
    }
}
