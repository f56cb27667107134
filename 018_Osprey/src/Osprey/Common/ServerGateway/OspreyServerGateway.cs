using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using NLog;
using Osprey.Common.DataAccess;
using Osprey.Common.Helpers;
using Osprey.Common.DataContracts;
using Osprey.Common.Interfaces.Services;
using Osprey.Common.ServerGateway.Interfaces;

namespace Osprey.Common.ServerGateway
{
    /// <summary>
    /// The gateway of modern Osprey meters: the connected meter clients (their RPC sessions come in
    /// on 27033/27034), the UI clients subscribed for notifications, the task pool and the
    /// downloads into the database. Exported into the MEF container by the service host.
    /// </summary>
    public abstract class OspreyServerGateway : ServerGatewayBase
    {
        private static readonly Logger _log = LogManager.GetCurrentClassLogger();
        private readonly object _tasksLock = new object();
        private readonly List<ITask> _tasks = new List<ITask>();
        private readonly object _scheduleLock = new object();

        protected OspreyServerGateway(int numWorkerThreads)
            : base(numWorkerThreads)
        {
            DataDownloadSchedulerThread = new CancelableThread(DataDownloadSchedulerThreadProc, "Download Scheduler", new CancellationTokenSource());
        }

        #region properties
        public bool IsOspreyLight { get; set; }

        /// <summary>Connection-string name of the database the downloads go into.</summary>
        public string DatabaseName { get; set; }

        /// <summary>Meter (RADIUS) user the server signs in to meters with.</summary>
        public string Username { get; set; }
        public string Password { get; set; }

        /// <summary>The Osprey (domain) user signed in through AuthenticateOspreyUser.</summary>
        public string OspreyUser { get; set; }
        public string OspreyDomain { get; set; }

        /// <summary>UI clients subscribed for status and task notifications.</summary>
        public List<IServiceClient> ServiceClients { get; } = new List<IServiceClient>();

        public List<string> ServiceClientIds
        {
            get
            {
                lock (ServiceClients)
                {
                    return ServiceClients.Select(c => c.Id).ToList();
                }
            }
        }

        /// <summary>Tasks that are scheduled or running.</summary>
        public List<ITask> ActiveTaskQueue
        {
            get
            {
                lock (_tasksLock)
                {
                    return _tasks.Where(t => t.Status == TaskStatus.Created || t.Status == TaskStatus.Scheduled || t.Status == TaskStatus.Running || t.Status == TaskStatus.Cancelling).ToList();
                }
            }
        }

        /// <summary>Raised before each scheduled download.</summary>
        public event EventHandler BeforeToDownload;
        #endregion

        #region service clients
        public void AddServiceClient(IServiceClient serviceClient)
        {
            serviceClient.IsConnected = true;
            lock (ServiceClients)
            {
                ServiceClients.RemoveAll(c => c.Id == serviceClient.Id);
                ServiceClients.Add(serviceClient);
            }
        }

        public void RemoveServiceClient(IOspreyClientCallback callback)
        {
            lock (ServiceClients)
            {
                foreach (var client in ServiceClients.Where(c => c.Callback == callback).ToArray())
                {
                    client.IsConnected = false;
                    ServiceClients.Remove(client);
                }
            }
        }

        public void NotifyServiceClientStatusChanged(ServerGatewayEvent @event, string meterSerialNumber = null)
        {
            IServiceClient[] clients;
            lock (ServiceClients) clients = ServiceClients.ToArray();
            foreach (var client in clients)
            {
                client.OnStatusChanged(@event);
            }
        }

        private void NotifyTaskStatusChanged(ITask task)
        {
            IServiceClient[] clients;
            lock (ServiceClients) clients = ServiceClients.ToArray();
            var info = task.CreateTaskInfo();
            foreach (var client in clients) client.OnTaskStatusChanged(info);
        }

        private void NotifyTaskProgressChanged(ITask task)
        {
            IServiceClient[] clients;
            lock (ServiceClients) clients = ServiceClients.ToArray();
            var info = task.CreateTaskInfo();
            foreach (var client in clients) client.OnTaskProgressChanged(info);
        }
        #endregion

        #region tasks
        /// <summary>
        /// Runs workItem as a task on the thread pool; its cancellation follows Cancel on the task.
        /// </summary>
        public ITask ScheduleThreadPoolTask(string description, string ownerId, Action<ICancellation, IProgressIndicator> workItem,
                                           string meterSerialNumber, TaskType taskType, string taskTag = null, Action resetAction = null)
        {
            var cancellation = CancellationFactory.Create();
            var task = new Task(description, ownerId, (token, progress) =>
            {
                using (new Timer(_ => { if (token.DoCancel) cancellation.TokenSource.Cancel(); }, null, 0, 200))
                {
                    workItem(cancellation, progress);
                }
            }, taskType, taskTag, meterSerialNumber, resetAction);

            task.StatusChanged += t =>
            {
                if (t.Status == TaskStatus.Cancelling || t.Status == TaskStatus.Cancelled) cancellation.TokenSource.Cancel();
                if (t.Status == TaskStatus.Completed || t.Status == TaskStatus.Cancelled)
                {
                    lock (_tasksLock) _tasks.Remove(t);
                }
                NotifyTaskStatusChanged(t);
            };
            task.ProgressChanged += NotifyTaskProgressChanged;

            lock (_tasksLock) _tasks.Add(task);
            task.Schedule();
            ThreadPool.QueueUserWorkItem(_ => task.Execute());
            return task;
        }

        public List<TaskInfo> ListTasks()
        {
            return ActiveTaskQueue.Select(t => t.CreateTaskInfo()).ToList();
        }

        public ITask FindTask(string id)
        {
            lock (_tasksLock)
            {
                return _tasks.FirstOrDefault(t => t.Id == id);
            }
        }
        #endregion

        #region meter clients
        public abstract IMeterClient CreateMeterClient(string serialNumber);

        /// <summary>A worker that stores meter data into the database (the gateway's own kind).</summary>
        public IMeterWorkerInfo NewWorker()
        {
            return CreateWorker();
        }

        /// <summary>Adds a meter that signed in on its RPC session (SecureServerGatewayService.Login).</summary>
        public void AddClient(IMeterClient meterClient, MeterClientTypesEnum clientType)
        {
            var clients = clientType == MeterClientTypesEnum.DiagnosticClientType ? DiagnosticClients : DataClients;
            IMeterClient[] replaced;
            lock (clients)
            {
                replaced = clients.Where(c => c.SerialNumberVal == meterClient.SerialNumberVal && c.Type == meterClient.Type).ToArray();
                foreach (var old in replaced) clients.Remove(old);
                clients.Add(meterClient);
            }
            foreach (var old in replaced)
            {
                old.Terminate = true;
                old.Close();
            }
            NotifyServiceClientStatusChanged(ServerGatewayEvent.ConnectedMetersChanged);
        }

        public void RemoveClient(IMeterClient meterClient, bool notify = true)
        {
            lock (DataClients) DataClients.Remove(meterClient);
            lock (DiagnosticClients) DiagnosticClients.Remove(meterClient);
            meterClient.Terminate = true;
            meterClient.Close();
            // The list of connected meters changes either way; notify only says whether the meter caused it.
            NotifyServiceClientStatusChanged(ServerGatewayEvent.ConnectedMetersChanged);
            if (notify) _log.Info("Meter {0} disconnected", meterClient);
        }

        /// <summary>Online clients of the kind asked for: diagnostic clients, or else the data clients.</summary>
        public List<IMeterClient> GetOnlineMeterClients(MeterClientTypesEnum clientTypes)
        {
            return SnapShot(clientTypes == MeterClientTypesEnum.DiagnosticClientType ? DiagnosticClients : DataClients).Where(c => !c.Terminate).ToList();
        }

        public List<T> GetOnlineMeterClients<T>(MeterClientTypesEnum clientTypes) where T : class
        {
            return GetOnlineMeterClients(clientTypes).OfType<T>().ToList();
        }

        public List<T> GetOnlineMeterClients<T>() where T : class
        {
            return GetOnlineMeterClients<T>(MeterClientTypesEnum.DataClientType);
        }

        /// <summary>All clients (data and diagnostic) of the meter with this serial number.</summary>
        public IEnumerable<IMeterClient> GetMeterClients(string serialNumber)
        {
            return SnapShot(DataClients).Concat(SnapShot(DiagnosticClients)).OfType<MeterClientBase>()
                .Where(c => c.SerialNumber == serialNumber || c.DBSerialNumber == serialNumber).Cast<IMeterClient>().ToList();
        }

        public IMeterClient GetMeterDataClientBySerial(string serialNumber)
        {
            var client = SnapShot(DataClients).OfType<MeterClientBase>().FirstOrDefault(c => c.SerialNumber == serialNumber || c.DBSerialNumber == serialNumber);
            if (client == null) throw new Exception($"Meter {serialNumber} is not connected");
            return client;
        }

        public T GetMeterDataClient<T>(int meterId, bool throwIfNotConnected) where T : class, IMeterClient
        {
            if (TryGetMeterClientByMeterId(DataClients, meterId, out var client) && client is T result)
                return result;
            if (throwIfNotConnected)
                throw new Exception($"Meter with id {meterId} is not connected");
            return null;
        }

        public bool TryGetMeterDataClientByMeterPointName(string meterPointName, out OspreyMeterClient meterClient)
        {
            meterClient = SnapShot(DataClients).OfType<OspreyMeterClient>()
                .FirstOrDefault(c => c.MeterConfigs != null && c.MeterConfigs.Any(mc => mc != null && mc.MeterPointName == meterPointName));
            return meterClient != null;
        }

        public OspreyMeterClient GetMeterDataClientByMeterPointName(string meterPointName)
        {
            if (TryGetMeterDataClientByMeterPointName(meterPointName, out var client)) return client;
            throw new Exception($"Meter client with meterpoint name {meterPointName} not found");
        }

        /// <summary>Meter point names on the meter (its configs, by slot) mapped to the names stored for those meter points.</summary>
        public Dictionary<string, string> MapMeterSideToMeterPoint(int meterId)
        {
            var client = GetMeterDataClient<OspreyMeterClient>(meterId, true);
            var meterPointsDal = new MeterPointsDal();
            System.ComponentModel.Composition.AttributedModelServices.SatisfyImportsOnce(Osprey.Common.Services.MefComposer.Instance.Container, meterPointsDal);
            var map = new Dictionary<string, string>();
            foreach (var config in client.MeterConfigs.Where(c => c != null))
            {
                var meterPoint = meterPointsDal.GetMeterPoints().FirstOrDefault(mp => mp.Id == config.MeterPointID);
                map[config.MeterPointName] = meterPoint != null ? meterPoint.Name : config.MeterPointName;
            }
            return map;
        }
        #endregion

        #region auto retrieve
        public void EnableAutoRetrieve()
        {
            if (DataDownloadSchedulerThread == null || !DataDownloadSchedulerThread.IsAlive)
            {
                DataDownloadSchedulerThread = new CancelableThread(DataDownloadSchedulerThreadProc, "Download Scheduler", new CancellationTokenSource());
                DataDownloadSchedulerThread.Start(null);
            }
        }

        public void DisableAutoRetrieve()
        {
            if (DataDownloadSchedulerThread != null && DataDownloadSchedulerThread.IsAlive)
            {
                DataDownloadSchedulerThread.Cancel();
                DataDownloadSchedulerThread.Join(TimeSpan.FromSeconds(3));
            }
        }

        protected override bool AutoRetrieveData()
        {
            try
            {
                var configDal = new OspreyConfigDal();
                System.ComponentModel.Composition.AttributedModelServices.SatisfyImportsOnce(Osprey.Common.Services.MefComposer.Instance.Container, configDal);
                return configDal.GetEnvironmentValue("Osprey.AutoRetrieveData", false);
            }
            catch (Exception)
            {
                return false;
            }
        }
        #endregion

        #region downloads
        public override void ScheduleDownloadTask(string taskOwnerId, IMeterClient meterClient, string meterPointName, DateTime? periodStartUtc = null, DateTime? periodEndUtc = null,
                                                  DataDownloadSettings dataDownloadSettings = null, string taskTag = null)
        {
            lock (_scheduleLock)
            {
                if (meterClient.DownloadState != MeterDownloadState.NotQueued) return;
                meterClient.DownloadState = MeterDownloadState.Queued;
            }

            ScheduleThreadPoolTask("Download for " + meterClient.DBSerialNumber + " (" + Guid.NewGuid() + ")", taskOwnerId,
                (cancellationToken, progressIndicator) =>
                {
                    meterClient.DownloadState = MeterDownloadState.InProgress;
                    try
                    {
                        BeforeToDownload?.Invoke(this, EventArgs.Empty);
                        var worker = CreateWorker();
                        worker.Properties["ContinueDataDownload"] = true;
                        worker.Properties["MeterPointName"] = meterPointName;
                        worker.Init(DbHelper.CreateDbConnection(DatabaseName));
                        worker.DbConnection.Open();
                        try
                        {
                            DownloadClientData(meterClient, worker, progressIndicator, cancellationToken, periodStartUtc, periodEndUtc, dataDownloadSettings);
                        }
                        finally
                        {
                            worker.DbConnection.Close();
                        }
                    }
                    finally
                    {
                        meterClient.DownloadState = MeterDownloadState.NotQueued;
                    }
                }, meterClient.DBSerialNumber, TaskType.DownloadingData, taskTag);
        }

        public void ScheduleDownloadTelemetryTask(string taskOwnerId, IMeterClient meterClient)
        {
            ScheduleThreadPoolTask("Telemetry download for " + meterClient.DBSerialNumber + " (" + Guid.NewGuid() + ")", taskOwnerId,
                (cancellationToken, progressIndicator) =>
                {
                    var worker = CreateWorker();
                    worker.Init(DbHelper.CreateDbConnection(DatabaseName));
                    worker.DbConnection.Open();
                    try
                    {
                        DownloadClientTelemetry(meterClient, worker, progressIndicator, cancellationToken);
                    }
                    finally
                    {
                        worker.DbConnection.Close();
                    }
                }, meterClient.DBSerialNumber, TaskType.DownloadingTelemetry, null);
        }

        /// <summary>
        /// Reads the meter's data past the high-water marks (or within the period) in blocks and
        /// stores each block; false when the session broke off, so the caller retries.
        /// </summary>
        protected bool DownloadOspreyClientData(OspreyMeterClient client, IMeterWorkerInfo worker, IProgressIndicator progressIndicator, ICancellation cancellationToken,
                                                DateTime? periodStartUtc, DateTime? periodEndUtc, DataDownloadSettings dataDownloadSettings, HighwaterMarks highWater)
        {
            try
            {
                var names = client.MeterConfigs?.Where(c => c != null).Select(c => c.MeterPointName).ToArray() ?? new string[0];
                var masks = worker.CreateMeterPointNameToMaskMap(names, client.ServiceProviderId);
                while (!cancellationToken.IsCancellationRequested)
                {
                    if (client.MeterGatewayService == null) return false;
                    progressIndicator?.Update($"[Downloading data for {client.SerialNumberShortString}]");
                    using (var data = periodStartUtc.HasValue && periodEndUtc.HasValue
                        ? client.MeterGatewayService.ReadData(highWater, periodStartUtc.Value, periodEndUtc.Value, masks, dataDownloadSettings)
                        : client.MeterGatewayService.ReadNewData(highWater, masks, dataDownloadSettings))
                    {
                        if (data == null) break;
                        worker.ProcessData(client.Id, client.DBSerialNumber, client.ServiceProviderId, highWater, data);
                        client.HighWater = highWater;
                        if (!MoreDataRemaining(data)) break;
                    }
                }
                client.MoreDataAvailable = false;
                return true;
            }
            catch (Exception e) when (client.RemoteSession == null || !client.RemoteSession.IsSocketsConnected)
            {
                _log.Warn(e, "Download from {0} interrupted", client);
                return false;
            }
        }

        private static bool MoreDataRemaining(DuoData data)
        {
            return data.RemainingTrends > 0 || data.RemainingBlocks > 0 || data.RemainingFrequency > 0 || data.RemainingSynchroPhasors > 0 ||
                   data.RemainingOscillationPhasors > 0 || data.RemainingEvents > 0 || data.RemainingLogs > 0 || data.RemainingBilling > 0;
        }

        /// <summary>
        /// Reads the whole period (or everything) from empty high-water marks in one pass, without retries.
        /// </summary>
        protected void BruteForceDataDownload(OspreyMeterClient client, MeterWorkerInfoBase worker, IProgressIndicator progressIndicator, ICancellation cancellationToken,
                                              DateTime? periodStartUtc, DateTime? periodEndUtc, DataDownloadSettings dataDownloadSettings, HighwaterMarks highWater)
        {
            DownloadOspreyClientData(client, worker, progressIndicator, cancellationToken, periodStartUtc ?? DateTime.MinValue, periodEndUtc ?? DateTime.UtcNow,
                dataDownloadSettings, new HighwaterMarks());
        }

        protected void DownloadOspreyClientTelemetry(OspreyMeterClient client, IMeterWorkerInfo worker, IProgressIndicator progressIndicator, ICancellation cancellationToken)
        {
            var settings = new DataDownloadSettings(false) { GetTelemetry = true };
            DownloadOspreyClientData(client, worker, progressIndicator, cancellationToken, null, null, settings, client.HighWater);
        }
        #endregion

        #region imports
        public void ImportMeterDbs(string directoryName, Meter meter, DataDownloadSettings downloadSettings, HighwaterMarks previousHighwater, DateTime? fromDate, DateTime? toDate,
                                   IProgressIndicator progressIndicator, ICancellation cancellationToken)
        {
            throw new NotSupportedException("Importing meter database folders is not part of this server build.");
        }

        public void ImportMeterData(string filename, Meter meter, IProgressIndicator progressIndicator, CancellationTokenSource tokenSource)
        {
            throw new NotSupportedException("Importing meter data files is not part of this server build.");
        }

        public void ImportMeterDbsMeterPoints(string directoryName, Meter meter)
        {
            throw new NotSupportedException("Importing meter points from meter databases is not part of this server build.");
        }

        public void ImportFromDBLink(string hostAddress, bool useNrbf = true, bool useJalteNiaFormat = false)
        {
            throw new NotSupportedException("Importing through a database link is not part of this server build.");
        }
        #endregion
    }
}
