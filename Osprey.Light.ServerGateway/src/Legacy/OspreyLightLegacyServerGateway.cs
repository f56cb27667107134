/*
 * Manages connections, downloads, timed recordings and Elvolio exports for legacy meters.
 * LegacyConnect builds a Provo or Vecto client, records it as connecting, and connects it on its
 * own thread with a bounded number of tries before adding it to DataClients. Downloads and timed
 * recordings run as thread-pool tasks scheduled through the shared OspreyServerGateway. A
 * per-client DownloadState flag, checked under _lockerSchedule and reset by DownloadClientData,
 * stops a second download being queued while one is pending. A scheduler thread exports new data
 * on a configured minute interval and, between those runs, drains the export requests queued by
 * ElvolioExportNew and ElvolioExportRange.
 */
using Osprey.Common;
using Osprey.Common.DataAccess;
using Osprey.Common.DataContracts;
using Osprey.Common.Helpers;
using Osprey.Common.Interfaces.Services;
using Osprey.Common.ServerGateway;
using Osprey.Common.ServerGateway.Interfaces;
using Osprey.Common.Services;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Data;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;

namespace Osprey.Light.ServerGateway.Legacy
{
    /// <summary>
    /// Gateway for the Provo and Vecto legacy meter families. It connects meters on background
    /// threads with retries, schedules downloads and timed recordings, and runs a scheduler thread
    /// for Elvolio exports. Each MEF import gets its own instance (NonShared).
    /// </summary>
    [Export(typeof(OspreyLightLegacyServerGateway))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public class OspreyLightLegacyServerGateway : ServerGatewayBase
    {
        /// <summary>
        /// Upper bound on connection attempts for each LegacyConnect call. The attempts follow one
        /// another with no delay between them.
        /// </summary>
        private static int MaxConnectionTries = 10;

        /// <summary>
        /// Guards _connectingMeterClients, which both LegacyConnect and its connect threads change.
        /// </summary>
        private object _locker;
        /// <summary>
        /// Guards _elvolioExportRequestsNew. The range queue is a ConcurrentQueue and is used
        /// without this lock.
        /// </summary>
        private object _lockerElvolioExport;
        /// <summary>
        /// Makes the DownloadState check and the following set to InProgress one atomic step in
        /// both ScheduleDownloadTask overloads.
        /// </summary>
        private object _lockerSchedule;
        private IOspreyNLogger _logger;
        private MeterPointsDal _meterPointsDal;
        private OspreyConfigDal _ospreyConfigDal;
        private VectoDal _vectoDal;
        private BlobDecoderDal _blobDecoderDal;
        private ElvolioExportDal _elvolioExportDal;
        private OspreyServerGateway _serverGateway;

        /// <summary>
        /// Meters whose connect thread is still running, keyed by meter id. LegacyConnect uses it
        /// to ignore repeat requests until that thread succeeds or gives up.
        /// </summary>
        private Dictionary<int, IMeterClient> _connectingMeterClients;
        private CancelableThread _elvolioExportSchedulerThread;
        /// <summary>
        /// Pending "export new data" requests keyed by meter point id, so repeated requests for one
        /// meter point collapse into a single export.
        /// </summary>
        private Dictionary<int, ElvolioExportRequest> _elvolioExportRequestsNew;
        /// <summary>
        /// Range export requests, processed in arrival order by the scheduler thread.
        /// </summary>
        private ConcurrentQueue<ElvolioExportRequest> _elvolioExportRequestsRange;

        /// <summary>
        /// One export request. The first constructor marks a new-data request with no timestamps.
        /// The second sets both timestamps, which the scheduler reads with .Value.
        /// </summary>
        class ElvolioExportRequest
        {
            public string ClientId;
            public int MeterPointId;
            public bool ForNewData;
            public DateTime? TimestampFrom;
            public DateTime? TimestampTo;

            public ElvolioExportRequest(string clientId, int meterPointId)
            {
                MeterPointId = meterPointId;
                ForNewData = true;
            }

            public ElvolioExportRequest(string clientId, int meterPointId, DateTime timestampFrom, DateTime timestampTo)
            {
                ClientId = clientId;
                MeterPointId = meterPointId;
                ForNewData = false;
                TimestampFrom = timestampFrom;
                TimestampTo = timestampTo;
            }
        }

        /// <summary>
        /// MEF container used to resolve the server gateway and to satisfy the imports of the
        /// lazily created DAL objects.
        /// </summary>
        private System.ComponentModel.Composition.Hosting.CompositionContainer Container => MefComposer.Instance.Container;

        public OspreyLightLegacyServerGateway(int numWorkerThreads)
            : base (numWorkerThreads)
        {
            _locker = new object();
            _lockerElvolioExport = new object();
            _lockerSchedule = new object();
            _logger = OspreyLogManager.GetNLogger();
            _connectingMeterClients = new Dictionary<int, IMeterClient>();
            _elvolioExportRequestsNew = new Dictionary<int, ElvolioExportRequest>();
            _elvolioExportRequestsRange = new ConcurrentQueue<ElvolioExportRequest>();

            // When the configuration asks for automatic retrieval, the download scheduler thread
            // is created and started here.
            if (AutoRetrieveData())
            {
                EnableAutoRetrieve();
            }

            // The export scheduler thread exists only when Elvolio export is enabled at
            // construction time. The setting is not checked again later.
            if (OspreyConfigDal.GetElvolioExportEnabled())
            {
                _elvolioExportSchedulerThread = new CancelableThread(ElvolioExportSchedulerThreadProc, "Elvolio Export Scheduler", new CancellationTokenSource());
                _elvolioExportSchedulerThread.Start(null);
            }

            // Assigns an unstarted download scheduler thread to DataDownloadSchedulerThread.
            DataDownloadSchedulerThread = new CancelableThread(DataDownloadSchedulerThreadProc, "Legacy Download Scheduler", new CancellationTokenSource());
        }

        /// <summary>
        /// Resolved from the container on first access and cached for later calls.
        /// </summary>
        public OspreyServerGateway ServerGateway
        {
            get
            {
                if (_serverGateway == null)
                {
                    _serverGateway = Container.GetExportedValue<OspreyServerGateway>();
                }

                return _serverGateway;
            }
        }

        /// <summary>
        /// Created on first access. SatisfyImportsOnce fills its MEF imports a single time before
        /// the instance is cached. The DAL properties below follow the same pattern.
        /// </summary>
        public MeterPointsDal MeterPointsDal
        {
            get
            {
                if (_meterPointsDal == null)
                {
                    _meterPointsDal = new MeterPointsDal();
                    System.ComponentModel.Composition.AttributedModelServices.SatisfyImportsOnce(Container, _meterPointsDal);
                }

                return _meterPointsDal;
            }
        }

        public OspreyConfigDal OspreyConfigDal
        {
            get
            {
                if (_ospreyConfigDal == null)
                {
                    _ospreyConfigDal = new OspreyConfigDal();
                    System.ComponentModel.Composition.AttributedModelServices.SatisfyImportsOnce(Container, _ospreyConfigDal);
                }

                return _ospreyConfigDal;
            }
        }

        public VectoDal VectoDal
        {
            get
            {
                if (_vectoDal == null)
                {
                    _vectoDal = new VectoDal();
                    System.ComponentModel.Composition.AttributedModelServices.SatisfyImportsOnce(Container, _vectoDal);
                }

                return _vectoDal;
            }
        }

        public BlobDecoderDal BlobDecoderDal
        {
            get
            {
                if (_blobDecoderDal == null)
                {
                    _blobDecoderDal = new BlobDecoderDal();
                    System.ComponentModel.Composition.AttributedModelServices.SatisfyImportsOnce(Container, _blobDecoderDal);
                }

                return _blobDecoderDal;
            }
        }

        public ElvolioExportDal ElvolioExportDal
        {
            get
            {
                if (_elvolioExportDal == null)
                {
                    _elvolioExportDal = new ElvolioExportDal();
                    System.ComponentModel.Composition.AttributedModelServices.SatisfyImportsOnce(Container, _elvolioExportDal);
                }

                return _elvolioExportDal;
            }
        }

        /// <summary>
        /// Stops the download scheduler only if it is running. It waits up to three seconds for the
        /// thread to end, then clears the field so that EnableAutoRetrieve can create a new one.
        /// </summary>
        public void DisableAutoRetrieve()
        {
            if (DataDownloadSchedulerThread != null && DataDownloadSchedulerThread.IsAlive)
            {
                DataDownloadSchedulerThread?.Cancel();
                DataDownloadSchedulerThread?.Join(TimeSpan.FromSeconds(3));
                DataDownloadSchedulerThread = null;
            }
        }

        /// <summary>
        /// Does nothing while a scheduler thread object is assigned, whether or not it was started.
        /// </summary>
        public void EnableAutoRetrieve()
        {
            if (DataDownloadSchedulerThread == null)
            {
                DataDownloadSchedulerThread = new CancelableThread(DataDownloadSchedulerThreadProc, "Legacy Download Scheduler", new CancellationTokenSource());
                DataDownloadSchedulerThread.Start(null);
            }
        }

        /// <summary>
        /// Starts an asynchronous connection for a meter. It returns at once if the meter is
        /// already connecting or already present in DataClients.
        /// </summary>
        public override void LegacyConnect(Meter meter)
        {
            IOspreyLightLegacyMeterClient meterClient = null;

            lock (_locker)
            {
                IMeterClient existingClient;

                if (_connectingMeterClients.TryGetValue(meter.Id, out existingClient))
                {
                    return;
                }

                if (TryGetMeterClientByMeterId(DataClients, meter.Id, out existingClient))
                {
                    return;
                }

                // The text after the first three characters of the serial number must be an
                // integer. For example, "ABC12345" gives 12345. Shorter or non-numeric serial
                // numbers make Convert or Substring throw, and the meter is not marked as
                // connecting.
                var serialNumber = Convert.ToInt32(meter.SerialNumber.Substring(3));

                switch (meter.MeterType)
                {
                    case MeterTypeEnum.Provo:
                        meterClient = new OspreyLightProvoMeterClient(meter, serialNumber, this);
                        break;
                    case MeterTypeEnum.Vecto:
                        meterClient = new OspreyLightVectoMeterClient(meter, serialNumber, this);
                        break;
                    default:
                        // Meter types other than Provo and Vecto throw before the meter is
                        // recorded as connecting.
                        throw new NotImplementedException(meter.MeterType.ToString());
                }

                // Registered while still under the lock, so a concurrent call for the same meter
                // id sees it and returns.
                _connectingMeterClients[meter.Id] = meterClient;
            }

            // The connect runs off the caller's thread. On success the client joins DataClients,
            // listeners are notified, and the connecting entry is removed.
            var t = new Thread(delegate ()
            {
                for (var i = 0; i < MaxConnectionTries; i++)
                {
                    try
                    {
                        meterClient.Connect(meter);
                        DataClients.Add(meterClient);
                        ServerGateway.NotifyServiceClientStatusChanged(ServerGatewayEvent.ConnectedMetersChanged);

                        lock (_locker)
                        {
                            _connectingMeterClients.Remove(meter.Id);
                        }
                    }
                    catch (Exception e)
                    {
                        _logger.ErrorException($"Error connecting to {meter.SerialNumber}: {e.Message}", e);
                        // Any failure during connect, add or notify is logged and the loop goes on
                        // to the next attempt.
                        continue;
                    }

                    return;
                }

                // Reached only after every attempt has thrown. The connecting entry is then
                // removed so that a later LegacyConnect can try again.
                _logger.Warn($"Could not connect to {meter.SerialNumber} after {MaxConnectionTries} tries.");

                lock (_locker)
                {
                    _connectingMeterClients.Remove(meter.Id);
                }
            });

            t.Start();
        }

        /// <summary>
        /// Removes a connected meter's client and notifies listeners. The method returns without
        /// notifying if the lookup or the removal throws.
        /// </summary>
        public void Disconnect(Meter meter)
        {
            IOspreyLightLegacyMeterClient meterClient = null;

            try
            {
                meterClient = (IOspreyLightLegacyMeterClient)GetMeterDataClientByMeterId(meter.Id);
            }
            catch
            {
                return;
            }

            try
            {
                RemoveDataClient(meterClient);
            }
            catch
            {
                return;
            }

            ServerGateway.NotifyServiceClientStatusChanged(ServerGatewayEvent.ConnectedMetersChanged);
        }

        /// <summary>
        /// Returns a snapshot copy taken under the DataClients lock. Cast&lt;T&gt; throws
        /// InvalidCastException if any client is not a T.
        /// </summary>
        public List<T> GetOnlineMeterClients<T>() where T : class
        {
            lock (DataClients)
            {
                return new List<T>(DataClients.Cast<T>());
            }
        }

        /// <summary>
        /// Finds the client whose configurations include the given meter point name. Every entry in
        /// DataClients is cast to IOspreyLightLegacyMeterClient while the loop runs.
        /// </summary>
        public IOspreyLightLegacyMeterClient GetMeterDataClient(string meterPointName)
        {
            lock (DataClients)
            {
                foreach (IOspreyLightLegacyMeterClient meterClient in DataClients)
                {
                    foreach (var meterConfig in meterClient.MeterConfigs)
                    {
                        if (meterConfig != null && meterConfig.MeterPointName == meterPointName)
                        {
                            return meterClient;
                        }
                    }
                }
            }

            // Reached when no configuration matches, including when DataClients is empty.
            throw new Exception($"Meter client with meterpoint name {meterPointName} not found");
        }

        /// <summary>
        /// Queues a download only when the client's state is NotQueued. Setting InProgress under
        /// the same lock means repeated calls are ignored until DownloadClientData resets the
        /// state.
        /// </summary>
        public void ScheduleDownloadTask(string serviceClientId, IMeterClient meterClient)
        {
            lock (_lockerSchedule)
            {
                if (meterClient.DownloadState == MeterDownloadState.NotQueued)
                {
                    ServerGateway.ScheduleThreadPoolTask("Download for " + meterClient.DBSerialNumber + " (" + Guid.NewGuid().ToString() + ")", serviceClientId,
                       delegate (ICancellation cancelationToken, IProgressIndicator progressUpdate)
                       {
                           // Each task gets its own worker and database connection. The connection
                           // is closed in finally even if the download throws.
                           IMeterWorkerInfo worker = CreateWorker();
                           worker.Init(DbHelper.CreateDbConnection(ServerGateway.DatabaseName));
                           worker.DbConnection.Open();

                           try
                           {
                               DownloadClientData(meterClient, worker, progressUpdate, cancelationToken);
                           }
                           finally
                           {
                               worker.DbConnection.Close();
                           }
                       }, meterClient.DBSerialNumber, Osprey.Common.DataContracts.TaskType.DownloadingData, null, null);

                    meterClient.DownloadState = MeterDownloadState.InProgress;
                }
            }
        }

        /// <summary>
        /// Queues a new-data export for the scheduler thread. A later call for the same meter point
        /// replaces the earlier request.
        /// </summary>
        public void ElvolioExportNew(MeterPoint meterPoint, string clientId)
        {
            lock (_lockerElvolioExport)
            {
                _elvolioExportRequestsNew[meterPoint.Id] = new ElvolioExportRequest(clientId, meterPoint.Id);
            }
        }

        /// <summary>
        /// Queues a range export. The scheduler thread drains these one by one after its new-data
        /// requests.
        /// </summary>
        public void ElvolioExportRange(MeterPoint meterPoint, string clientId, DateTime timestampFrom, DateTime timestampTo)
        {
            _elvolioExportRequestsRange.Enqueue(new ElvolioExportRequest(clientId, meterPoint.Id, timestampFrom, timestampTo));
        }

        /// <summary>
        /// Runs the timed recording as a thread-pool task. Errors are logged, and the finally block
        /// then always asks for a download so the recorded data is fetched, subject to the
        /// NotQueued check.
        /// </summary>
        public void DoTimedRecording(string serviceClientId, IMeterClient meterClient, TimeSpan duration)
        {
            ServerGateway.ScheduleThreadPoolTask("Timed Recording for " + meterClient.DBSerialNumber + " (" + Guid.NewGuid().ToString() + ")", serviceClientId,
               delegate (ICancellation cancelationToken, IProgressIndicator progressUpdate)
               {
                   try
                   {
                       ((IOspreyLightLegacyMeterClient)meterClient).DoTimedRecording(duration, progressUpdate, cancelationToken);
                   }
                   catch (Exception e)
                   {
                       _logger.ErrorException($"Error recording timed event on {meterClient.DBSerialNumber}: {e.Message}", e);
                   }
                   finally
                   {
                       ScheduleDownloadTask(serviceClientId, meterClient);
                   }
               }, meterClient.DBSerialNumber, Osprey.Common.DataContracts.TaskType.SchedulingTimedRecording, null, null);
        }

        /// <summary>
        /// Loops until cancellation. Each pass may run the periodic export, then the pending
        /// new-data requests, then all queued range requests, with one-second sleeps between the
        /// stages. Cancellation is checked only at the top of the loop.
        /// </summary>
        private void ElvolioExportSchedulerThreadProc(System.Threading.CancellationTokenSource tokenSource)
        {
            _logger.Info("ElvolioExportSchedulerThreadProc started.");

            try
            {
                // Starts at the current time, so the first pass exports right away.
                var dateTimeScheduled = DateTime.Now;

                while (!tokenSource.IsCancellationRequested)
                {
                    if (dateTimeScheduled <= DateTime.Now)
                    {
                        // Periodic run: every meter point with export enabled gets its new data
                        // exported.
                        foreach (var meterPoint in MeterPointsDal.GetMeterPoints().Where(rec => rec.ElvolioExportEnabled).ToArray())
                        {
                            lock (_lockerElvolioExport)
                            {
                                // A pending new-data request for this meter point is dropped,
                                // because this export already covers it.
                                if (_elvolioExportRequestsNew.ContainsKey(meterPoint.Id))
                                {
                                    _elvolioExportRequestsNew.Remove(meterPoint.Id);
                                }
                            }

                            try
                            {
                                ElvolioExportDal.ExportNew(meterPoint.Id);
                            }
                            catch (Exception e)
                            {
                                // A failure for one meter point is logged and the loop moves on to
                                // the next one.
                                _logger.ErrorException("Error exporting new data in the Elvolio format.", e);
                            }
                        }

                        var minutesToSchedule = OspreyConfigDal.GetElvolioExportMinutes();
                        // The next run is counted from the previous scheduled time, not from now.
                        // For example, with 15 minutes and a start at 10:00 the next run is at
                        // 10:15. If a run ends late, later runs follow closer together until the
                        // schedule catches up.
                        dateTimeScheduled = dateTimeScheduled.AddMinutes(minutesToSchedule);
                    }

                    Thread.Sleep(1000);

                    ElvolioExportRequest[] elvolioExportRequests;

                    lock (_lockerElvolioExport)
                    {
                        // Takes the pending requests and clears them under the lock, so requests
                        // added during the exports wait for the next pass.
                        elvolioExportRequests = _elvolioExportRequestsNew.Values.ToArray();
                        _elvolioExportRequestsNew.Clear();
                    }

                    for (var i = 0; i < elvolioExportRequests.Length; i++)
                    {
                        try
                        {
                            ElvolioExportDal.ExportNew(elvolioExportRequests[i].MeterPointId);
                        }
                        catch (Exception e)
                        {
                            _logger.ErrorException("Error exporting new data in the Elvolio format.", e);
                        }
                    }

                    Thread.Sleep(1000);

                    // Drains everything queued so far, including requests added while draining.
                    while (_elvolioExportRequestsRange.TryDequeue(out ElvolioExportRequest rec))
                    {
                        try
                        {
                            ElvolioExportDal.ExportRange(rec.MeterPointId, rec.TimestampFrom.Value, rec.TimestampTo.Value);
                        }
                        catch (Exception e)
                        {
                            _logger.ErrorException("Error exporting new data in the Elvolio format.", e);
                        }
                    }

                    Thread.Sleep(1000);
                }
            }
            catch (Exception e)
            {
                // An exception outside the per-export try blocks lands here, for example one from
                // GetMeterPoints or GetElvolioExportMinutes, and ends the thread.
                _logger.ErrorException("Error in Elvolio Export scheduler.", e);
            }
            finally
            {
                _logger.Info("ElvolioExportSchedulerThreadProc terminated.");
            }
        }

        /// <summary>
        /// Automatic retrieval stays off when no database name is configured or when reading the
        /// setting throws.
        /// </summary>
        protected override bool AutoRetrieveData()
        {
            try
            {
                if (OspreyConfigDal.SqlProvider.DbName != null)
                {
                    return OspreyConfigDal.GetEnvironmentValue("Osprey.AutoRetrieveData", false);
                }
                else
                {
                    return false;
                }
            }
            catch (Exception)
            {
                return false;
            }
        }

        protected override IMeterWorkerInfo CreateWorker()
        {
            return new OspreyLightMeterWorkerInfo()
            {
                Properties = new Dictionary<string, object>()
            };
        }

        /// <summary>
        /// Passes true to GatewaySpecificAutoConnectInstruments.
        /// </summary>
        public override void AutoConnectInstruments()
        {
            GatewaySpecificAutoConnectInstruments(true);
        }

        /// <summary>
        /// Repeats DownloadData until it reports completion or cancellation is requested. If the
        /// client has lost its connection, it is replaced by a freshly connected one before the
        /// next attempt. The finally block returns the state to NotQueued so a new download can be
        /// scheduled.
        /// </summary>
        protected override void DownloadClientData(IMeterClient meterClient, IMeterWorkerInfo worker, IProgressIndicator progressIndicator, ICancellation cancellationToken,
                                                   DateTime? periodStartUtc = null, DateTime? periodEndUtc = null, Osprey.Common.DataContracts.DataDownloadSettings dataDownload = null)
        {
            meterClient.DownloadState = MeterDownloadState.InProgress;

            try
            {
                var ospreyLightLegacyMeterClient = (IOspreyLightLegacyMeterClient)meterClient;

                while (!cancellationToken.IsCancellationRequested)
                {
                    try
                    {
                        int clockSyncLag;

                        // A lag of -1 is passed when clock sync on download is disabled. Otherwise
                        // the configured lag is read, defaulting to 60.
                        if (OspreyConfigDal.GetEnvironmentValue("Osprey.SyncLegacyInstrumentClockOnDownload", false))
                        {
                            clockSyncLag = OspreyConfigDal.GetEnvironmentValue("Osprey.SyncLegacyInstrumentClockOnDownloadLag", 60);
                        }
                        else
                        {
                            clockSyncLag = -1;
                        }

                        if (ospreyLightLegacyMeterClient.DownloadData(worker, progressIndicator, cancellationToken, clockSyncLag))
                        {
                            break;
                        }
                    }
                    catch (Exception e)
                    {
                        // The exception is logged and the loop goes on to the connection check and
                        // another attempt.
                        _logger.ErrorException(e.Message, e);
                    }

                    if (!ospreyLightLegacyMeterClient.Connected)
                    {
                        // The client is removed first because LegacyConnect returns early while
                        // the meter's client is still in DataClients.
                        RemoveDataClient(meterClient);
                        ServerGateway.NotifyServiceClientStatusChanged(ServerGatewayEvent.ConnectedMetersChanged);
                        var meter = MetersDal.GetMeter(meterClient.Id);
                        LegacyConnect(meter);
                        ospreyLightLegacyMeterClient = null;
                        progressIndicator.Update($"Waiting to connect to {meter.TransportParameter}...");

                        // Polls once a second until the reconnect thread has added a client for
                        // this meter that is not marked Terminate. The wait ends early on
                        // cancellation. The new client then becomes meterClient.
                        while (!cancellationToken.IsCancellationRequested && ospreyLightLegacyMeterClient == null)
                        {
                            Thread.Sleep(1000);

                            if (TryGetMeterClientByMeterId(DataClients, meter.Id, out meterClient) && !meterClient.Terminate)
                            {
                                ospreyLightLegacyMeterClient = meterClient as IOspreyLightLegacyMeterClient;
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                _logger.ErrorException(e.Message, e);
            }
            finally
            {
                if (meterClient != null)
                {
                    meterClient.DownloadState = MeterDownloadState.NotQueued;
                }
            }
        }

        /// <summary>
        /// Same queuing rule as the two-argument overload, and it also passes taskTag. The period,
        /// download settings and meter point name arguments are not used in the body.
        /// </summary>
        public override void ScheduleDownloadTask(string taskOwnerId, IMeterClient meterClient, string meterPointName, DateTime? periodStartUtc = null, DateTime? periodEndUtc = null, Osprey.Common.DataContracts.DataDownloadSettings dataDownloadSettings = null, string taskTag = null)
        {
            lock (_lockerSchedule)
            {
                if (meterClient.DownloadState == MeterDownloadState.NotQueued)
                {
                    ServerGateway.ScheduleThreadPoolTask("Download for " + meterClient.DBSerialNumber + " (" + Guid.NewGuid().ToString() + ")", taskOwnerId,
                       delegate (ICancellation cancelationToken, IProgressIndicator progressUpdate)
                       {
                           IMeterWorkerInfo worker = CreateWorker();
                           worker.Init(DbHelper.CreateDbConnection(ServerGateway.DatabaseName));
                           worker.DbConnection.Open();

                           try
                           {
                               DownloadClientData(meterClient, worker, progressUpdate, cancelationToken);
                           }
                           finally
                           {
                               worker.DbConnection.Close();
                           }
                       }, meterClient.DBSerialNumber, Osprey.Common.DataContracts.TaskType.DownloadingData, taskTag);

                    meterClient.DownloadState = MeterDownloadState.InProgress;
                }
            }
        }

        protected override void DownloadClientTelemetry(IMeterClient meterClient, IMeterWorkerInfo worker, IProgressIndicator progressIndicator, ICancellation cancellationToken)
        {
            throw new NotImplementedException();
        }
    }
}
