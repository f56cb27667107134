using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.IO.Compression;
using System.Runtime.Serialization.Formatters.Binary;
using System.Threading;
using NLog;
using Osprey.Common.Framework.Remote;
using Osprey.Common.Interfaces.DataAccess;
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
                    // Created, Scheduled, Running and Cancelling count as active; every other
                    // status is left out.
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
                // One entry per Id: a client that subscribes again replaces its earlier entry.
                ServiceClients.RemoveAll(c => c.Id == serviceClient.Id);
                ServiceClients.Add(serviceClient);
            }
        }

        public void RemoveServiceClient(IOspreyClientCallback callback)
        {
            lock (ServiceClients)
            {
                // Copied with ToArray so the list can be changed while matching clients are
                // removed.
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
            // Clients are copied under the lock and called outside it, so a slow callback, or one
            // that adds or removes clients, doesn't block the list.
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
            // The task info is built once and the same one goes to every client.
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
                // The timer polls the task's own cancel flag every 200 ms, starting at once, and
                // passes it on to the token source the work item watches; disposing it when
                // workItem returns stops the polling.
                using (new Timer(_ => { if (token.DoCancel) cancellation.TokenSource.Cancel(); }, null, 0, 200))
                {
                    workItem(cancellation, progress);
                }
            }, taskType, taskTag, meterSerialNumber, resetAction);

            task.StatusChanged += t =>
            {
                // Cancelling and Cancelled both trip the work item's token; only Completed and
                // Cancelled take the task out of the list, and that happens before clients are
                // told, so a client that lists tasks on that notice no longer sees it.
                if (t.Status == TaskStatus.Cancelling || t.Status == TaskStatus.Cancelled) cancellation.TokenSource.Cancel();
                if (t.Status == TaskStatus.Completed || t.Status == TaskStatus.Cancelled)
                {
                    lock (_tasksLock) _tasks.Remove(t);
                }
                NotifyTaskStatusChanged(t);
            };
            task.ProgressChanged += NotifyTaskProgressChanged;

            // The task is listed before it is scheduled and queued, so the StatusChanged handler,
            // which can run on the pool thread, always finds it to remove on completion or
            // cancellation.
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
            // Matching is by serial number and type, so a meter that signs in again replaces its
            // earlier session.
            lock (clients)
            {
                replaced = clients.Where(c => c.SerialNumberVal == meterClient.SerialNumberVal && c.Type == meterClient.Type).ToArray();
                foreach (var old in replaced) clients.Remove(old);
                clients.Add(meterClient);
            }
            // Old sessions are closed outside the list lock, so closing them doesn't hold up other
            // readers of the list.
            foreach (var old in replaced)
            {
                old.Terminate = true;
                old.Close();
            }
            NotifyServiceClientStatusChanged(ServerGatewayEvent.ConnectedMetersChanged);
        }

        public void RemoveClient(IMeterClient meterClient, bool notify = true)
        {
            // The meter leaves both lists, so callers needn't know which kind it is.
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
            // One meter can have a data client and a diagnostic client; either serial-number field
            // matches.
            return SnapShot(DataClients).Concat(SnapShot(DiagnosticClients)).OfType<MeterClientBase>()
                .Where(c => c.SerialNumber == serialNumber || c.DBSerialNumber == serialNumber).Cast<IMeterClient>().ToList();
        }

        public IMeterClient GetMeterDataClientBySerial(string serialNumber)
        {
            // The first data client whose SerialNumber or DBSerialNumber matches is returned.
            var client = SnapShot(DataClients).OfType<MeterClientBase>().FirstOrDefault(c => c.SerialNumber == serialNumber || c.DBSerialNumber == serialNumber);
            if (client == null) throw new Exception($"Meter {serialNumber} is not connected");
            return client;
        }

        public T GetMeterDataClient<T>(int meterId, bool throwIfNotConnected) where T : class, IMeterClient
        {
            // A connected client of a different type is treated as not connected: an exception, or
            // null when throwIfNotConnected is false.
            if (TryGetMeterClientByMeterId(DataClients, meterId, out var client) && client is T result)
                return result;
            if (throwIfNotConnected)
                throw new Exception($"Meter with id {meterId} is not connected");
            return null;
        }

        public bool TryGetMeterDataClientByMeterPointName(string meterPointName, out OspreyMeterClient meterClient)
        {
            // The first data client with a config bearing this meter point name is returned.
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
            // The DAL is made with new, so its imports are filled from the MEF container here.
            System.ComponentModel.Composition.AttributedModelServices.SatisfyImportsOnce(Osprey.Common.Services.MefComposer.Instance.Container, meterPointsDal);
            var map = new Dictionary<string, string>();
            foreach (var config in client.MeterConfigs.Where(c => c != null))
            {
                var meterPoint = meterPointsDal.GetMeterPoints().FirstOrDefault(mp => mp.Id == config.MeterPointID);
                // No stored meter point with the config's id: the meter-side name maps to itself.
                // A later config with the same name overwrites an earlier one.
                map[config.MeterPointName] = meterPoint != null ? meterPoint.Name : config.MeterPointName;
            }
            return map;
        }
        #endregion

        #region auto retrieve
        public void EnableAutoRetrieve()
        {
            // A new thread replaces one that is absent or has ended; one still running is left
            // alone.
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
                // Waits at most 3 seconds, so the thread can still be running on return, and
                // EnableAutoRetrieve then leaves it in place.
                DataDownloadSchedulerThread.Join(TimeSpan.FromSeconds(3));
            }
        }

        protected override bool AutoRetrieveData()
        {
            try
            {
                var configDal = new OspreyConfigDal();
                System.ComponentModel.Composition.AttributedModelServices.SatisfyImportsOnce(Osprey.Common.Services.MefComposer.Instance.Container, configDal);
                // Missing setting means off; any failure while reading it also means off.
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
            // The check and the move to Queued happen together under the lock, so one meter has at
            // most one download queued or running; a second call meanwhile returns without
            // scheduling anything.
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
                        // Raised on the pool thread, inside the try, so a handler that throws
                        // still leaves the meter NotQueued.
                        BeforeToDownload?.Invoke(this, EventArgs.Empty);
                        var worker = CreateWorker();
                        worker.Properties["ContinueDataDownload"] = true;
                        worker.Properties["MeterPointName"] = meterPointName;
                        worker.Init(DbHelper.CreateDbConnection(DatabaseName));
                        // If opening fails, the outer finally still resets the download state.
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
                        // Reset even when the download throws or is cancelled, so the meter can be
                        // queued again.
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
                // A client without configs downloads with an empty name list.
                var names = client.MeterConfigs?.Where(c => c != null).Select(c => c.MeterPointName).ToArray() ?? new string[0];
                var masks = worker.CreateMeterPointNameToMaskMap(names, client.ServiceProviderId);
                while (!cancellationToken.IsCancellationRequested)
                {
                    // A session lost between blocks ends the download as broken off, so the caller
                    // retries.
                    if (client.MeterGatewayService == null) return false;
                    progressIndicator?.Update($"[Downloading data for {client.SerialNumberShortString}]");
                    // Both bounds are needed for a period read; with only one of them the meter's
                    // new data is read.
                    using (var data = periodStartUtc.HasValue && periodEndUtc.HasValue
                        ? client.MeterGatewayService.ReadData(highWater, periodStartUtc.Value, periodEndUtc.Value, masks, dataDownloadSettings)
                        : client.MeterGatewayService.ReadNewData(highWater, masks, dataDownloadSettings))
                    {
                        if (data == null) break;
                        // The decoders of the data's segments come from the meter when the database lacks them.
                        if (data.SegmentsData?.BlobDecoderSetKey != null)
                            client.CheckDecoderSets(Osprey.Common.Services.MefComposer.Instance.Container.GetExportedValue<IBlobDecoderDal>(), data.SegmentsData.BlobDecoderSetKey.Where(k => k != null).ToArray());
                        worker.ProcessData(client.Id, client.DBSerialNumber, client.ServiceProviderId, highWater, data);
                        // The meter's stored marks follow a download of new data (not one of a period).
                        if (!periodStartUtc.HasValue && !periodEndUtc.HasValue)
                            worker.UpdateDataHighwaterMarks(client.Id, highWater);
                        // The client's in-memory marks follow each block in both modes, unlike the
                        // stored ones.
                        client.HighWater = highWater;
                        // Reading goes on while any of the eight Remaining counters is above zero;
                        // a null block also ends it, and that counts as success.
                        if (!MoreDataRemaining(data)) break;
                    }
                }
                // Reached on cancellation as well as when the meter reports nothing left.
                client.MoreDataAvailable = false;
                return true;
            }
            catch (Exception e) when (client.RemoteSession == null || !client.RemoteSession.IsSocketsConnected)
            {
                // Only errors raised once the session has dropped end up here as false; while the
                // sockets are still connected the exception goes on up to the task.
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
            // Passing both bounds always makes this a period read, from DateTime.MinValue to now
            // when a bound is missing, starting from empty marks; the stored marks therefore never
            // change, and the result is not checked, so nothing is retried.
            DownloadOspreyClientData(client, worker, progressIndicator, cancellationToken, periodStartUtc ?? DateTime.MinValue, periodEndUtc ?? DateTime.UtcNow,
                dataDownloadSettings, new HighwaterMarks());
        }

        /// <summary>
        /// Reads the meter's telemetry past its telemetry high-water mark in batches and stores each batch;
        /// the meter's stored marks follow every batch.
        /// </summary>
        protected void DownloadOspreyClientTelemetry(OspreyMeterClient client, IMeterWorkerInfo worker, IProgressIndicator progressIndicator, ICancellation cancellationToken)
        {
            var settings = new DataDownloadSettings(false) { GetTelemetry = true };
            settings.SetMediumRetrieval();
            var highWater = client.HighWater;
            while (!cancellationToken.IsCancellationRequested && client.MeterGatewayService != null)
            {
                progressIndicator?.Update($"[Downloading telemetry for {client.SerialNumberShortString}]");
                var telemetry = client.MeterGatewayService.ReadNewTelemetryData(highWater, settings);
                if (telemetry == null) break;
                ((MeterWorkerInfoBase)worker).ProcessTelemetry(client, telemetry);
                highWater.TelemetryHighwater = telemetry.HighwaterMark;
                highWater.TelemetryDatabaseId = telemetry.DatabaseId.ToString();
                // The marks are stored after every batch, so an interrupted download resumes after
                // the last stored batch.
                worker.UpdateDataHighwaterMarks(client.Id, highWater);
                // Zero or negative rows remaining ends the download; a null batch ends it too.
                if (telemetry.TelemetryRowsRemaining <= 0) break;
            }
        }
        #endregion

        #region imports
        /// <summary>DbAccess (MeterDbAccess) reads one meter database folder at a time: it is static.</summary>
        private static readonly object _meterDbFolderLock = new object();

        /// <summary>
        /// Imports the data of a copied meter database folder (metastore.db, datastore.db) for meter:
        /// its meter points and configurations first (ImportMeterDbsMeterPoints), the decoder sets the
        /// data names, then the data in blocks as a download reads them from the meter. Without dates
        /// the data past previousHighwater is read and the meter's high-water marks follow it; with
        /// dates only that period is read.
        /// </summary>
        public void ImportMeterDbs(string directoryName, Meter meter, DataDownloadSettings downloadSettings, HighwaterMarks previousHighwater, DateTime? fromDate, DateTime? toDate,
                                   IProgressIndicator progressIndicator, ICancellation cancellationToken)
        {
            ImportMeterDbsMeterPoints(directoryName, meter);
            var settings = downloadSettings ?? new DataDownloadSettings(true);
            // A local folder is read at the fast speed: without row limits no block would ever be read.
            settings.SetFastRetrieval();
            // Either date alone switches to a period read from empty marks, and previousHighwater
            // is then ignored.
            var highWater = fromDate.HasValue || toDate.HasValue ? new HighwaterMarks() : previousHighwater ?? new HighwaterMarks();
            var blobDecoderDal = Osprey.Common.Services.MefComposer.Instance.Container.GetExportedValue<IBlobDecoderDal>();
            // The lock covers the whole import because DbAccess's file names are static: another
            // import pointing it elsewhere would read its rows into this meter.
            lock (_meterDbFolderLock)
            {
                UseMeterDbFolder(directoryName);
                var worker = CreateWorker();
                worker.Init(DbHelper.CreateDbConnection(DatabaseName));
                worker.DbConnection.Open();
                try
                {
                    var masks = worker.CreateMeterPointNameToMaskMap(MeterDbAccess.DbAccess.GetMeterPointNames(), meter.ServiceProviderId);
                    // With no maskable meter point names the loop never starts, and nothing is
                    // loaded.
                    while (!cancellationToken.IsCancellationRequested && masks.Count > 0)
                    {
                        progressIndicator?.Update($"[Importing data for {meter.SerialNumber} from {directoryName}]");
                        using (var data = fromDate.HasValue || toDate.HasValue
                            ? MeterDbAccess.DbAccess.LoadData(highWater, fromDate ?? DateTime.MinValue, toDate ?? DateTime.UtcNow, masks, settings)
                            : MeterDbAccess.DbAccess.LoadNewData(highWater, masks, settings))
                        {
                            if (data == null) break;
                            if (data.SegmentsData?.BlobDecoderSetKey != null)
                                StoreDecoderSets(blobDecoderDal, data.SegmentsData.BlobDecoderSetKey);
                            worker.ProcessData(meter.Id, meter.SerialNumber, meter.ServiceProviderId, highWater, data);
                            if (!fromDate.HasValue && !toDate.HasValue)
                                worker.UpdateDataHighwaterMarks(meter.Id, highWater);
                            if (!MoreDataRemaining(data)) break;
                        }
                    }
                }
                finally
                {
                    worker.DbConnection.Close();
                    // Reset in finally so that, after a failed import too, later readers of
                    // DbAccess don't keep reading this folder.
                    UseMeterDbFolder(null);
                }
            }
            NotifyServiceClientStatusChanged(ServerGatewayEvent.MeterPointsChanged, meter.SerialNumber);
        }

        /// <summary>
        /// Imports a meter export file (.exp, gzip-compressed when its name ends in .gz): the DuoData
        /// blocks the meter exported, binary-formatted one after another, each stored as a downloaded block.
        /// </summary>
        public void ImportMeterData(string filename, Meter meter, IProgressIndicator progressIndicator, CancellationTokenSource tokenSource)
        {
            var worker = CreateWorker();
            worker.Init(DbHelper.CreateDbConnection(DatabaseName));
            worker.DbConnection.Open();
            // A compressed file is unpacked beside the temporary files first: the blocks are read up to its end.
            var plain = filename.EndsWith(".gz", StringComparison.OrdinalIgnoreCase) ? Path.GetTempFileName() : filename;
            try
            {
                if (plain != filename)
                {
                    using (var gz = new GZipStream(File.OpenRead(filename), CompressionMode.Decompress))
                    using (var target = File.Create(plain))
                        gz.CopyTo(target);
                }
                using (var file = File.OpenRead(plain))
                {
                    var formatter = new BinaryFormatter();
                    var highWater = new HighwaterMarks();
                    // Blocks are read back to back until the file ends; one set of marks is
                    // carried from block to block.
                    while (!tokenSource.IsCancellationRequested && file.Position < file.Length)
                    {
                        // 1048576 bytes make one MB here: a position of 3,145,728 shows as 3.000
                        // MB.
                        progressIndicator?.Update($"[Importing data for {meter.SerialNumber} from '{Path.GetFileName(filename)}']: {file.Position / 1048576.0:F3} MB read");
                        using (var data = (DuoData)formatter.Deserialize(file))
                        {
                            worker.ProcessData(meter.Id, meter.SerialNumber, meter.ServiceProviderId, highWater, data);
                        }
                    }
                }
            }
            finally
            {
                worker.DbConnection.Close();
                // GetTempFileName has already created the file, so it is deleted whenever a .gz
                // was given, failures included.
                if (plain != filename) File.Delete(plain);
            }
            NotifyServiceClientStatusChanged(ServerGatewayEvent.MeterPointsChanged, meter.SerialNumber);
        }

        /// <summary>
        /// Stores the meter points and configurations of a copied meter database folder for meter, as
        /// a connected meter's new meter points and configurations are stored.
        /// </summary>
        public void ImportMeterDbsMeterPoints(string directoryName, Meter meter)
        {
            var meterPointsDal = Osprey.Common.Services.MefComposer.Instance.Container.GetExportedValue<IMeterPointsDal>();
            // Read before the folder lock is taken; a meter with no stored marks starts from empty
            // ones.
            var stored = MetersDal.GetMeter(meter.Id).HighwaterMarks ?? new HighwaterMarks();
            lock (_meterDbFolderLock)
            {
                UseMeterDbFolder(directoryName);
                try
                {
                    var meterPoints = MeterDbAccess.DbAccess.LoadNewMeterPointsData(0);
                    var configs = MeterDbAccess.DbAccess.LoadNewConfigurations(0);
                    // A folder with neither meter points nor configurations returns here, and no
                    // MeterPointsChanged notice is sent.
                    if (meterPoints.MeterPointName.Length == 0 && configs.ConfigKey.Length == 0) return;
                    // The newest configuration of each meter point is its current one.
                    var current = configs.MeterConfig.Where(c => c != null).GroupBy(c => c.MeterPointName).Select(g => g.Last()).ToArray();
                    meterPointsDal.InsertNewConfig(meterPoints, configs, meter.SerialNumber, meter.Id, stored.MeterPointsHighwater, stored.ConfigurationsHighwater, null, current);
                }
                finally
                {
                    UseMeterDbFolder(null);
                }
            }
            NotifyServiceClientStatusChanged(ServerGatewayEvent.MeterPointsChanged, meter.SerialNumber);
        }

        /// <summary>Points DbAccess at the meter databases of directoryName (null: back to its own).</summary>
        private static void UseMeterDbFolder(string directoryName)
        {
            // Checked before anything is changed, so a folder without the metastore file throws
            // and leaves DbAccess pointing where it did; null skips the check and resets both
            // names.
            if (directoryName != null && !File.Exists(Path.Combine(directoryName, Osprey.Common.Constants.MetaStoreDbFilename)))
                throw new FileNotFoundException($"'{directoryName}' holds no meter database ({Osprey.Common.Constants.MetaStoreDbFilename}).");
            MeterDbAccess.DbAccess.MetaStoreDbFilename = directoryName == null ? null : Path.Combine(directoryName, Osprey.Common.Constants.MetaStoreDbFilename);
            MeterDbAccess.DbAccess.DataStoreDbFilename = directoryName == null ? null : Path.Combine(directoryName, Osprey.Common.Constants.DataStoreDbFilename);
        }

        /// <summary>The decoder sets of the folder that the database lacks, as a meter hands them over (CheckDecoderSets).</summary>
        private static void StoreDecoderSets(IBlobDecoderDal blobDecoderDal, IEnumerable<string> decoderSetKeys)
        {
            // Empty and repeated keys are skipped, so each set is looked up once.
            foreach (var setKey in decoderSetKeys.Where(k => !string.IsNullOrEmpty(k)).Distinct())
            {
                // A set already stored is skipped as a whole, decoders included.
                if (blobDecoderDal.BlobDecoderSetExists(setKey)) continue;
                var set = MeterDbAccess.DbAccess.GetDecoderSetInfo(setKey);
                foreach (var info in set)
                {
                    // A decoder shared by several sets is inserted once.
                    if (!blobDecoderDal.BlobDecoderExists(info.BlobDecoderKey))
                        blobDecoderDal.InsertBlobDecoder(info.BlobDecoderType, MeterDbAccess.DbAccess.GetBlobDecoder(setKey, info.BlobDecoderType), setKey);
                }
                // The set goes in after its decoders, so the keys it lists are already stored.
                blobDecoderDal.InsertBlobDecoderSet(setKey, set.Select(d => d.BlobDecoderKey).ToArray());
            }
        }

        /// <summary>
        /// Schedules the import of another Osprey server's database through its database link: the
        /// server at hostAddress ("host[:port]", its meter port, 27033 by default) hands out the rows
        /// past this database's high-water marks for it, in MS-NRBF or the JalteNia format.
        /// An import from a host that is still running is not scheduled again.
        /// </summary>
        public void ImportFromDBLink(string hostAddress, bool useNrbf = true, bool useJalteNiaFormat = false)
        {
            if (string.IsNullOrWhiteSpace(hostAddress))
                throw new ArgumentException("No database link host to import from.");
            // The tag is built from the trimmed address, so " host" and "host" count as the same
            // import, while "host" and "host:27033" do not.
            var tag = "DBLink:" + hostAddress.Trim();
            lock (_scheduleLock)
            {
                // Check and scheduling share the lock, so two concurrent calls for one host can't
                // both pass; a queued or cancelling import also blocks a new one.
                if (ActiveTaskQueue.Any(t => t.TaskType == TaskType.ImportingFromDbLink && t.TaskTag == tag)) return;
                ScheduleThreadPoolTask($"Importing from DB link {hostAddress} ({Guid.NewGuid()})", null,
                    (cancellationToken, progressIndicator) => ImportFromDBLinkHost(hostAddress.Trim(), useNrbf, useJalteNiaFormat, progressIndicator, cancellationToken),
                    null, TaskType.ImportingFromDbLink, tag);
            }
        }

        private void ImportFromDBLinkHost(string hostAddress, bool useNrbf, bool useJalteNiaFormat, IProgressIndicator progressIndicator, ICancellation cancellationToken)
        {
            var parts = hostAddress.Split(':');
            // Only the text after the first colon is taken as the port; a non-numeric port throws
            // FormatException inside the task.
            var port = parts.Length > 1 ? int.Parse(parts[1]) : MeterReceivePort;
            var factory = OspreyRemoteService.CreateSessionFactory(s => s.CallbackTarget, TimeSpan.FromSeconds(600));
            using (var session = factory.CreateClientSession(new CancellationTokenSource()))
            {
                progressIndicator?.Update("Connecting to DB link " + hostAddress);
                // The second connection uses the next port up: 27033 gives 27033 and 27034.
                session.ConnectToHost(parts[0], port, port + 1);
                var link = SecureProxyFactory<IOspreyDatabaseLinkService>.Create(session);
                var meterPointsDal = Osprey.Common.Services.MefComposer.Instance.Container.GetExportedValue<IMeterPointsDal>();
                using (var stream = new DbLinkStream(link))
                {
                    meterPointsDal.ImportDataFromDBLink(link, stream, hostAddress, progressIndicator, cancellationToken, useNrbf, useJalteNiaFormat);
                }
            }
            // Sent only when the import finished without throwing.
            NotifyServiceClientStatusChanged(ServerGatewayEvent.MeterPointsChanged);
        }

        /// <summary>The prepared dump of a database link read as a stream (IOspreyDatabaseLink.Read).</summary>
        public sealed class DbLinkStream : Stream
        {
            private const int PieceSize = 1024 * 1024;
            private readonly IOspreyDatabaseLink _link;
            private byte[] _piece = new byte[0];
            private int _offset;
            private long _position;

            public DbLinkStream(IOspreyDatabaseLink link)
            {
                _link = link;
            }

            public override int Read(byte[] buffer, int offset, int count)
            {
                // The starting empty piece makes the first Read fetch one; after that a new piece
                // of up to 1,048,576 bytes is fetched only once the current one is used up.
                if (_offset >= _piece.Length)
                {
                    _piece = _link.Read(PieceSize) ?? new byte[0];
                    _offset = 0;
                    // A null or empty piece means the end of the dump; each later Read asks the
                    // link again.
                    if (_piece.Length == 0) return 0;
                }
                // A Read returns no more than what is left of the current piece: with count 4096 a
                // full piece takes 256 reads. A count of 0 returns 0.
                int n = Math.Min(count, _piece.Length - _offset);
                Buffer.BlockCopy(_piece, _offset, buffer, offset, n);
                _offset += n;
                // Position counts the bytes handed out; Length is unknown, so readers must read
                // until Read returns 0.
                _position += n;
                return n;
            }

            public override bool CanRead => true;
            public override bool CanSeek => false;
            public override bool CanWrite => false;
            public override long Length => throw new NotSupportedException();
            public override long Position { get => _position; set => throw new NotSupportedException(); }
            public override void Flush() { }
            public override long Seek(long offset, SeekOrigin origin) => throw new NotSupportedException();
            public override void SetLength(long value) => throw new NotSupportedException();
            public override void Write(byte[] buffer, int offset, int count) => throw new NotSupportedException();
        }
        #endregion
    }
}
