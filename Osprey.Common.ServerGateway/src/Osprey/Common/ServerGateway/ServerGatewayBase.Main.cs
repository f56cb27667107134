using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using NLog;
using Osprey.Common.DataAccess;
using Osprey.Common.DataContracts;
using Osprey.Common.Framework.Remote;
using Osprey.Common.Interfaces.Services;
using Osprey.Common.ServerGateway.Interfaces;
using Osprey.Common.ServerGateway.Services;
using Osprey.Common.Services;
using Osprey.Common.Framework;
using ServerGatewayTypes = Osprey.Common.DataContracts.Constants.ServerGatewayTypes;

namespace Osprey.Common.ServerGateway
{
    /// <summary>
    /// The meter side of the server: the connected meter clients (data and diagnostic), the
    /// download scheduler and the ways a meter is asked to connect (Connect, ReverseConnect,
    /// BroadcastServerAvailable). The modern (OspreyServerGateway) and legacy gateways derive from it.
    /// </summary>
    public abstract partial class ServerGatewayBase
    {
        /// <summary>Meters connect their RPC session to these ports (receive / send).</summary>
        public const int MeterReceivePort = 27033;
        public const int MeterSendPort = 27034;

        private static readonly Logger _log = LogManager.GetCurrentClassLogger();
        private MetersDal _metersDal;

        protected ServerGatewayBase(int numWorkerThreads)
        {
            NumWorkerThreads = numWorkerThreads;
        }

        protected int NumWorkerThreads { get; }

        /// <summary>Meters connected for data (locked while enumerated).</summary>
        public List<IMeterClient> DataClients { get; } = new List<IMeterClient>();

        /// <summary>Meters connected as diagnostic clients.</summary>
        public List<IMeterClient> DiagnosticClients { get; } = new List<IMeterClient>();

        /// <summary>The scheduler that downloads from connected meters while auto retrieve is on.</summary>
        protected CancelableThread DataDownloadSchedulerThread { get; set; }

        public MetersDal MetersDal
        {
            get
            {
                if (_metersDal == null)
                {
                    _metersDal = new MetersDal();
                    AttributedModelServices.SatisfyImportsOnce(MefComposer.Instance.Container, _metersDal);
                }
                return _metersDal;
            }
        }

        #region abstract / virtual members
        protected abstract IMeterWorkerInfo CreateWorker();

        public abstract void AutoConnectInstruments();

        protected abstract void DownloadClientData(IMeterClient meterClient, IMeterWorkerInfo worker, IProgressIndicator progressIndicator, ICancellation cancellationToken,
                                                   DateTime? periodStartUtc = null, DateTime? periodEndUtc = null, DataDownloadSettings dataDownloadSettings = null);

        protected abstract void DownloadClientTelemetry(IMeterClient meterClient, IMeterWorkerInfo worker, IProgressIndicator progressIndicator, ICancellation cancellationToken);

        /// <summary>Whether the download scheduler runs (the database setting Osprey.AutoRetrieveData).</summary>
        protected abstract bool AutoRetrieveData();

        /// <summary>Connects a ProVo/VECTO meter; only the legacy gateway can.</summary>
        public virtual void LegacyConnect(Meter meter)
        {
            throw new NotSupportedException($"{GetType().Name} does not connect legacy meters ({meter.SerialNumber}).");
        }

        public abstract void ScheduleDownloadTask(string taskOwnerId, IMeterClient meterClient, string meterPointName, DateTime? periodStartUtc = null, DateTime? periodEndUtc = null,
                                                  DataDownloadSettings dataDownloadSettings = null, string taskTag = null);
        #endregion

        #region run / stop
        public virtual void Run()
        {
            if (AutoRetrieveData() && DataDownloadSchedulerThread != null && !DataDownloadSchedulerThread.IsAlive)
            {
                DataDownloadSchedulerThread.Start(null);
            }
        }

        public virtual void Stop(bool closeClients)
        {
            if (DataDownloadSchedulerThread != null && DataDownloadSchedulerThread.IsAlive)
            {
                DataDownloadSchedulerThread.Cancel();
                DataDownloadSchedulerThread.Join(TimeSpan.FromSeconds(3));
            }

            if (closeClients)
            {
                foreach (var client in SnapShot(DataClients).Concat(SnapShot(DiagnosticClients)))
                {
                    try
                    {
                        client.Terminate = true;
                        client.Close();
                    }
                    catch (Exception e)
                    {
                        _log.Warn(e, "Closing {0} failed", client);
                    }
                }
                lock (DataClients) DataClients.Clear();
                lock (DiagnosticClients) DiagnosticClients.Clear();
            }
        }
        #endregion

        #region client lookup
        protected static IMeterClient[] SnapShot(List<IMeterClient> clients)
        {
            lock (clients)
            {
                return clients.ToArray();
            }
        }

        public bool TryGetMeterClientByMeterId(List<IMeterClient> clients, int meterId, out IMeterClient meterClient)
        {
            meterClient = SnapShot(clients).FirstOrDefault(c => c.Id == meterId);
            return meterClient != null;
        }

        public bool TryGetMeterClientByMeterSerial(List<IMeterClient> clients, long meterSerial, out IMeterClient meterClient)
        {
            meterClient = SnapShot(clients).FirstOrDefault(c => c.SerialNumberVal == meterSerial);
            return meterClient != null;
        }

        /// <summary>The connected data client of the meter; throws when the meter is not online.</summary>
        public IMeterClient GetMeterDataClientByMeterId(int meterId)
        {
            if (TryGetMeterClientByMeterId(DataClients, meterId, out var meterClient))
            {
                return meterClient;
            }
            throw new Exception($"Meter with id {meterId} is not connected");
        }

        public void RemoveDataClient(IMeterClient meterClient)
        {
            bool removed;
            lock (DataClients)
            {
                removed = DataClients.Remove(meterClient);
            }
            if (!removed)
            {
                throw new Exception($"Meter client {meterClient} is not connected");
            }
            meterClient.Terminate = true;
            meterClient.Close();
        }
        #endregion

        #region download scheduling
        /// <summary>
        /// While auto retrieve is on, every minute each idle connected data client gets a download task.
        /// </summary>
        protected void DataDownloadSchedulerThreadProc(CancellationTokenSource tokenSource)
        {
            _log.Info("{0} download scheduler started", GetType().Name);
            var next = DateTime.UtcNow;
            while (!tokenSource.IsCancellationRequested)
            {
                if (DateTime.UtcNow >= next)
                {
                    foreach (var client in SnapShot(DataClients))
                    {
                        if (tokenSource.IsCancellationRequested) break;
                        try
                        {
                            if (client.DownloadState == MeterDownloadState.NotQueued && !client.Terminate)
                            {
                                ScheduleDownloadTask(null, client, null);
                            }
                        }
                        catch (Exception e)
                        {
                            _log.Error(e, "Scheduling the download for {0} failed", client);
                        }
                    }
                    next = DateTime.UtcNow.AddMinutes(1);
                }
                tokenSource.Token.WaitHandle.WaitOne(1000);
            }
            _log.Info("{0} download scheduler stopped", GetType().Name);
        }

        /// <summary>
        /// Connects the meters marked AutoConnect: legacy (ProVo/VECTO) ones when legacy is true, the others otherwise.
        /// </summary>
        protected void GatewaySpecificAutoConnectInstruments(bool legacy)
        {
            foreach (var meter in MetersDal.GetMeters().Where(m => m.AutoConnect && m.IsLegacyInstrument == legacy))
            {
                if (TryGetMeterClientByMeterId(DataClients, meter.Id, out _)) continue;
                try
                {
                    if (legacy)
                        LegacyConnect(meter);
                    else
                        Connect(meter.TransportParameter);
                }
                catch (Exception e)
                {
                    _log.Warn(e, "Auto connect of {0} failed", meter.SerialNumber);
                }
            }
        }
        #endregion

        #region asking meters to connect
        /// <summary>
        /// Connects out to a modern meter at transportParameter ("host[:port]", port defaults to 27033;
        /// the meter's send port is the next one) and serves the meter's side of the RPC on that session,
        /// as for a meter that connected in.
        /// </summary>
        public static void Connect(string transportParameter, ServerGatewayTypes serverType = ServerGatewayTypes.Network, bool disconnectExisting = false)
        {
            if (string.IsNullOrWhiteSpace(transportParameter))
                throw new ArgumentException("The meter has no address to connect to.");

            var parts = transportParameter.Trim().Split(':');
            var port = parts.Length > 1 ? int.Parse(parts[1]) : MeterReceivePort;
            ReverseConnect(parts[0], disconnectExisting, serverType, port);
        }

        /// <summary>
        /// Opens the RPC session to the meter at ipAddress:port (send port port+1). With disconnectExisting,
        /// clients already connected from that address are dropped first.
        /// </summary>
        public static void ReverseConnect(string ipAddress, bool disconnectExisting, ServerGatewayTypes serverType, int port)
        {
            var gateway = MefComposer.Instance.Container.GetExportedValueOrDefault<OspreyServerGateway>();
            if (disconnectExisting && gateway != null)
            {
                foreach (var client in SnapShot(gateway.DataClients).OfType<OspreyMeterClient>().Where(c => c.IPAddress == ipAddress))
                {
                    gateway.RemoveClient(client, false);
                }
            }

            var factory = OspreyRemoteService.CreateSessionFactory(s => s.CallbackTarget, TimeSpan.FromSeconds(600));
            var session = factory.CreateClientSession(new CancellationTokenSource());
            session.ConnectToHost(ipAddress, port, port + 1);
            session.InitiateListenerSession(CreateSecureServerGatewayTarget(session), null, false);
            _log.Info("Connected to meter at {0}:{1} as {2}", ipAddress, port, serverType);
        }

        private static ICallbackTargetInfo CreateSecureServerGatewayTarget(OspreyRemoteSession session)
        {
            var service = new SecureServerGatewayService { RemoteSession = session };
            AttributedModelServices.SatisfyImportsOnce(MefComposer.Instance.Container, service);
            return service;
        }

        /// <summary>
        /// Tells meters on the local networks that this server is available: a UDP broadcast to port 27033 of
        /// "OSPREY_SERVER_AVAILABLE &lt;serverType&gt; 27033 27034"; a meter that hears it connects in.
        /// The setting Osprey.MeterDiscoveryBroadcastAddress names another broadcast address (127.255.255.255: this machine only).
        /// </summary>
        public static void BroadcastServerAvailable(ServerGatewayTypes serverType)
        {
            var message = Encoding.ASCII.GetBytes($"OSPREY_SERVER_AVAILABLE {serverType} {MeterReceivePort} {MeterSendPort}");
            var address = MefComposer.Instance.Container.GetExportedValue<Osprey.Common.Interfaces.DataAccess.IOspreyConfigDal>()
                .GetEnvironmentValue("Osprey.MeterDiscoveryBroadcastAddress", IPAddress.Broadcast.ToString());
            using (var udp = new UdpClient())
            {
                udp.EnableBroadcast = true;
                udp.Send(message, message.Length, new IPEndPoint(IPAddress.Parse(address), MeterReceivePort));
            }
            _log.Info("Broadcast server available ({0})", serverType);
        }
        #endregion
    }
}
