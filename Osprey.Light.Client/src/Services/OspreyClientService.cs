/*
 * Connects the client to a service on the local host, keeps that connection alive with periodic
 * pings, and mirrors the server's running tasks into a bindable collection for the UI.
 * EstablishConnection is a Caliburn coroutine: it disposes any previous session, opens a new one
 * with this object as callback target, then subscribes, loads tasks, app settings and flags in
 * sequence, resuming after each yielded service result completes. The server then calls
 * StatusChanged, TaskProgressChanged and TaskStatusChanged, which publish aggregator messages or
 * update Tasks and raise DownloadingMetersChanged for download tasks. Ping and Unregister use the
 * static Service proxy, so they only reach the server after EstablishConnection has set it.
 * Session disposal is reported as a ServiceDisconnected message posted to the UI thread.
 */
using System;
using Caliburn.Micro;
using Osprey.Common.Framework.Remote;
using Osprey.Common.Interfaces.Services;
using Osprey.Common.Log.Silverlight;
using System.ComponentModel;
using Osprey.Common.Framework;
using System.Collections.Generic;
using Osprey.Common.DataContracts;
using System.Threading;
using System.ComponentModel.Composition;
using Osprey.Light.Client.Framework;
using Osprey.Light.Client.Assets.Resources;
using System.Linq;
using Osprey.Common;
using System.Text;
using Osprey.Light.Client.Interfaces;
using Osprey.Light.Client.Features.Shell;
using System.Windows;

namespace Osprey.Light.Client.Services
{
    /// <summary>
    /// Carries the serial number of a meter whose download task was added, updated or removed;
    /// created only by OnDownloadingMetersChanged.
    /// </summary>
    public class DownloadingMetersChangedEventArgs : EventArgs
    {
        public DownloadingMetersChangedEventArgs(string meterSerialNumber)
        {
            MeterSerialNumber = meterSerialNumber;
        }
        public string MeterSerialNumber { get; set; }
    }

    /// <summary>
    /// Exported as a shared MEF part, so every importer receives the same instance and with it the
    /// same Id and Tasks collection; the static fields are shared regardless of instance count.
    /// </summary>
    [Export(typeof(OspreyClientService)), PartCreationPolicy(CreationPolicy.Shared)]
    public class OspreyClientService : IOspreyClientCallback, ICallbackTargetInfo, IDisposable
    {
        #region Fields

        public HashSet<string> AllowedNonAuthenticatedMethods { get; } = new HashSet<string>();
        /// <summary>
        /// Serialises TaskChangedReceived so task callbacks arriving on different threads update
        /// Tasks one at a time.
        /// </summary>
        private static readonly object _object = new object();
        /// <summary>
        /// Held only while the previous session is torn down in EstablishConnection; the new
        /// session is built outside the lock.
        /// </summary>
        private static object _syncLock = new object();

        private Dictionary<string, string> _appSettings;
        private OspreyRemoteSession _remoteSession;
        /// <summary>
        /// Created lazily by OspreyRemoteSessionFactory and then reused for every session made by
        /// this class, including those from CreateLiteService.
        /// </summary>
        private static OspreyRemoteService _factory;
        private static ISecureProxy _proxy;

        /// <summary>
        /// Builds a separate session and proxy that are not stored in any field, returning both the
        /// typed interface and the proxy object. Unlike EstablishConnection it starts no listener
        /// session, so no server callbacks reach this class through it.
        /// </summary>
        public static (IElveTecService, ISecureProxy) CreateLiteService()
        {
            var session = OspreyRemoteSessionFactory.CreateClientSession(new CancellationTokenSource());
            session.DisableLogging();
            session.ConnectToHost("127.0.0.1", 27032, 27030);
            var secureProxy = SecureProxyFactory<IElveTecService>.CreateProxy(session, null);
            return ((IElveTecService)secureProxy.GetTransparentProxy(), secureProxy);
        }

        public static OspreyRemoteService OspreyRemoteSessionFactory
        {
            get
            {
                if (_factory == null)
                {
                    // The selector hands the factory each session's CallbackTarget; the ten-minute
                    // span is passed through as given.
                    _factory = OspreyRemoteService.CreateSessionFactory(remoteSession => remoteSession.CallbackTarget, TimeSpan.FromMinutes(10));
                }

                return _factory;
            }
        }

        /// <summary>
        /// Public and static, so all callers share the most recent proxy; EstablishConnection sets
        /// it to null first and assigns the new proxy only after the session has connected.
        /// </summary>
        public static IElveTecService Service;

        public bool DisableCompression { get; set; } = true;

        public int ProtocolVersion { get; set; } = 4;

        /// <summary>
        /// Written by Ping's callbacks and read by its loop; the local of the same name in
        /// EstablishConnection shadows it there.
        /// </summary>
        private Exception error = null;

        /// <summary>
        /// Milliseconds between pings: 15000 gives one ping every 15 seconds plus the call's own
        /// duration.
        /// </summary>
        private int _pingInterval = 15000;

        #endregion Fields        

        #region Constructors
        [ImportingConstructor]
        public OspreyClientService(IEventAggregator eventAggregator)
        {
            // Sixteen random GUID bytes in Base64 give a 24-character Id (22 characters plus "=="
            // padding), sent with Subscribe and Ping to identify this client.
            Id = Convert.ToBase64String(Guid.NewGuid().ToByteArray());
            EventAggregator = eventAggregator;
            Tasks = new BindableCollection<TaskViewModel>();
        }
        #endregion Constructors        

        #region Methods

        /// <summary>
        /// Each yielded IResult is run by the caller, which resumes this method once it completes.
        /// Failures while connecting or in Subscribe call nextOnError and end the sequence;
        /// failures in the later calls are absorbed and the sequence continues to nextOnSuccess,
        /// which receives the flag Subscribe returned.
        /// </summary>
        public IEnumerable<IResult> EstablishConnection(Action<bool> nextOnSuccess, Action<Exception> nextOnError)
        {
            bool isNewSession = false;
            // The old session is disposed and Service cleared before the new one is built, so
            // Unregister skips its call while no session is open.
            lock (_syncLock)
            {
                // Reset other data model.
                _remoteSession?.Dispose();
                _remoteSession = null;
                Service = null;
            }

            try
            {
                _remoteSession = OspreyRemoteSessionFactory.CreateClientSession(new CancellationTokenSource());
                _remoteSession.DisableLogging();
                _remoteSession.ConnectToHost("127.0.0.1", 27032, 27030);
                // Registers this instance as the callback target; it has to happen before
                // Subscribe so the server's callbacks have somewhere to land.
                _remoteSession.InitiateListenerSession(this, null, true);
                _proxy = SecureProxyFactory<IElveTecService>.CreateProxy(_remoteSession, null);
                Service = (IElveTecService)_proxy.GetTransparentProxy();
            }
            catch (Exception ex)
            {
                if (nextOnError != null)
                {
                    nextOnError(ex);
                }

                yield break;
            }

            Exception error = null;
            // The callback runs before the coroutine resumes, so error and isNewSession are
            // already filled in when they are checked below.
            yield return new WebServiceResult<bool>(s => Service.Subscribe(Id), e =>
             {
                 error = e.Error;
                 if (error == null)
                 {
                     isNewSession = e.Result;
                 }
             });

            if (error != null)
            {
                if (nextOnError != null)
                {
                    nextOnError(error);
                }

                yield break;
            }

            IList<TaskInfo> tasks = null;
            bool isOK = false;
            System.Threading.Thread.Sleep(500);
            // If ListTasks fails, Tasks keeps its previous contents and the sequence carries on.
            yield return new WebServiceResult<List<TaskInfo>>(s => Service.ListTasks(), e =>
            {
                isOK = e.EnsureExecuteOK();
                if (isOK)
                    tasks = e.Result;
            });
            if (isOK)
            {
                PopulateTasks(tasks);
            }

            // Hooked only after Subscribe succeeded, so a session that failed earlier never
            // reports a disconnect.
            _remoteSession.Disposing += OspreyClientService_Closed;

            // Assigning AppSettings runs its setter, which updates the main window title.
            yield return new WebServiceResult<Dictionary<string, string>>(s => Service.GetAppSettings(), e =>
            {
                if (e.EnsureExecuteOK())
                    AppSettings = e.Result;
            });

            isOK = false;
            // The result is pushed straight onto the shell to show or hide the export option.
            yield return new WebServiceResult<bool>(s => Service.GetElvolioExportEnabled(), e =>
            {
                if (e.EnsureExecuteOK())
                {
                    var shell = IoC.Get<IOspreyShell>() as ShellViewModel;
                    shell.IsElvolioExportVisible = e.Result;
                }
            });

            bool mustCheck = false;
            // The variable defaults to true, so the invalid meter-point check runs unless it is
            // explicitly set to false.
            yield return Osprey.Common.Framework.SilverLightConfig.GetEnvironmentVariable<bool>("Osprey.MustCheckForInvalidConfig", true, r => mustCheck = r, (e) => isOK = e.EnsureExecuteOK());
            if (mustCheck)
            {
                // A null or empty list shows nothing; otherwise one alert lists each returned
                // meter point's name on its own line.
                yield return new WebServiceResult<List<MeterPoint>>(s => Service.GetInvalidAttachedMeterPoints(), e =>
                {
                    if (e.EnsureExecuteOK())
                    {
                        if (e.Result != null && e.Result.Any())
                        {
                            StringBuilder sb = new StringBuilder();
                            sb.AppendLine("The configuration for the following attached Meter Point(s) has invalid Monitor settings:");
                            sb.AppendLine("");
                            foreach (var item in e.Result)
                            {
                                sb.AppendLine($" {item.Name}");
                            }
                            sb.AppendLine("");
                            sb.AppendLine("Please note that the invalid Monitor settings, for next-gen (Impedo DUO and Vecto II/III) Instruments, will be automatically reset to the defaults as soon as the relevent Instrument(s) comes online. Alternatively to remove this warning, detach the affected Meter Point(s).");
                            sb.AppendLine("");
                            sb.AppendLine("For more info, please contact JalteNia Support.");
                            TelerikWindowManager.Alert("Invalid Configs", sb.ToString(), ApplicationStrings.OkButton);
                        }
                    }
                });
            }

            // Reached even if tasks, settings or the config check failed, since those steps do not
            // stop the sequence.
            if (nextOnSuccess != null)
            {
                nextOnSuccess(isNewSession);
            }
        }

        public void StatusChanged(ServerGatewayEvent e)
        {
            var message = $"Client received StatusChanged(): [{e}]";
            Logger.Log(LogLevel.Trace, message);
            EventAggregator.Publish(new OspreyClientServiceMessage(e));
        }

        /// <summary>
        /// TaskProgressChanged and TaskStatusChanged differ only in what they log; both hand the
        /// full TaskInfo to TaskChangedReceived.
        /// </summary>
        public void TaskProgressChanged(TaskInfo taskInfo)
        {
            var message = $"Client received TaskProgressChanged(): Progress = [{taskInfo.Progress}]";
            Logger.Log(LogLevel.Trace, message);
            TaskChangedReceived(taskInfo);
        }

        public void TaskStatusChanged(TaskInfo taskInfo)
        {
            var message = $"Client received TaskStatusChanged(): Status = [{taskInfo.Status}]";
            Logger.Log(LogLevel.Trace, message);
            TaskChangedReceived(taskInfo);
        }

        /// <summary>
        /// Does nothing when no proxy has been created.
        /// </summary>
        public void Unregister()
        {
            if (Service != null)
            {
                Service.Unsubscribe();
            }
        }

        /// <summary>
        /// Loops until a ping fails, then calls nextOnError once. A call that completes without
        /// error but returns false is turned into an exception, so a server that no longer knows
        /// this Id also ends the loop.
        /// </summary>
        public IEnumerable<IResult> Ping(Action<Exception> nextOnError)
        {
            bool mustStop = false;
            while (!mustStop)
            {
                var serviceCall = new WebServiceResult<bool>(s => Service.Ping(Id), e =>
                {
                    Logger.Log(LogLevel.Trace, $"Service client {Id} Ping() callback.");
                    if ((e.Error == null) && (!e.Result))
                    {
                        error = new Exception("Ping failed, must reconnect.");
                    }
                    else
                    {
                        error = e.Error;
                    }
                });

                yield return serviceCall;

                if (error == null)
                {
                    serviceCall = null;
                    // Waits _pingInterval, 15000 ms, between pings without holding the caller's
                    // thread; the coroutine resumes when the delay result completes.
                    yield return TimeDelayResult.Create(_pingInterval);
                }
                else
                {
                    mustStop = true;
                }
            }

            if (nextOnError != null)
            {
                nextOnError(error);
            }
        }

        /// <summary>
        /// Replaces the contents of Tasks with the tasks the server listed.
        /// </summary>
        private void PopulateTasks(IList<TaskInfo> tasks)
        {
            var mappedTasks = tasks.Where(t => FindTask(t.Id) == null).Select(t => new TaskViewModel(t));
            Tasks.Clear();
            Tasks.AddRange(mappedTasks);
        }

        /// <summary>
        /// May run on the session's own thread, which is why the message is posted to the UI thread
        /// rather than published directly.
        /// </summary>
        private void OspreyClientService_Closed(IOspreySession session)
        {
            // Must first return back to event consumer's context.
            EventAggregator.BeginPublishOnUIThread(new OspreyClientServiceMessage(ServerGatewayEvent.ServiceDisconnected));
        }

        private TaskViewModel FindTask(string id)
        {
            // Returns null when no task has the Id; SingleOrDefault throws if two tasks share one.
            return Tasks.Where(t => t.Id == id).SingleOrDefault();
        }

        /// <summary>
        /// Scheduled, Running and Cancelling add or update a task; Completed and Cancelled remove
        /// it; any other status is ignored. For example, a Running download with an unknown Id is
        /// added and raises DownloadingMetersChanged, and its later Completed message removes it
        /// and raises the event again.
        /// </summary>
        private void TaskChangedReceived(TaskInfo taskInfo)
        {
            lock (_object)
            {
                var task = FindTask(taskInfo.Id);

                switch (taskInfo.Status)
                {
                    case TaskStatus.Scheduled:
                    case TaskStatus.Running:
                    case TaskStatus.Cancelling:
                        {
                            if (task == null)
                            {
                                task = new TaskViewModel(taskInfo);
                                Tasks.Add(task);
                            }
                            else
                            {
                                // Only Progress and Status change; Description, type, tag and
                                // serial number keep the values from the first message for that
                                // Id.
                                task.Progress = taskInfo.Progress;
                                task.Status = taskInfo.Status;
                            }

                            // Fires on every progress or status update of a download task, not
                            // just when it is first added.
                            if ((task.TaskType == TaskType.DownloadingData) || (task.TaskType == TaskType.DownloadingTelemetry))
                            {
                                this.OnDownloadingMetersChanged(task.MeterSerialNumber);
                            }

                            break;
                        }

                    case TaskStatus.Completed:
                    case TaskStatus.Cancelled:
                        {
                            // Exceptions during removal are logged and not rethrown to the remote
                            // caller.
                            try
                            {

                                if (task != null)
                                {
                                    Tasks.Remove(task);
                                    // only process if valid task type
                                    if ((task.TaskType == TaskType.DownloadingData || task.TaskType == TaskType.DownloadingTelemetry) == false)
                                    {
                                        Logger.Log(LogLevel.Debug, "Task with description '{0}' removed from front-end, no context associated.", taskInfo.Description);
                                    }
                                    else
                                    {
                                        this.OnDownloadingMetersChanged(task.MeterSerialNumber);
                                    }
                                }
                                else
                                {
                                    Logger.Log(LogLevel.Warn, "Task with description '{0}' not found in the list of tasks on the front-end.", taskInfo.Description);
                                }
                            }
                            catch (Exception ex)
                            {
                                Logger.Log(ex, LogLevel.Error, "Task with description '{0}' failed to update on the front-end.", taskInfo.Description);
                            }

                            break;
                        }
                }
            }
        }

        #endregion Methods        

        #region Properties
        /// <summary>
        /// Set once in the constructor and never changed afterwards.
        /// </summary>
        public string Id { get; private set; }
        public BindableCollection<TaskViewModel> Tasks { get; private set; }
        public IEventAggregator EventAggregator { get; set; }

        /// <summary>
        /// The setter needs a non-null dictionary, because ContainsKey is called on it. The window
        /// title is rebuilt only when "platform" is present and non-empty: "x64" gives "64-bit" and
        /// any other value gives "32-bit", so "x86" yields "&lt;name&gt; &lt;version&gt; (32-bit)".
        /// </summary>
        public Dictionary<string, string> AppSettings
        {
            get
            {
                return _appSettings;
            }

            private set
            {
                _appSettings = value;

                // The shell is used only inside the UI-thread closure that builds the title, for
                // its AppVersion.
                var shell = IoC.Get<IOspreyShell>() as ShellViewModel;

                bool allowTelemetry = false;
                if (_appSettings.ContainsKey("AllowElveTecTelemetryAccess"))
                {
                    bool.TryParse(_appSettings["AllowElveTecTelemetryAccess"], out allowTelemetry);
                }

                string sharePointPassword = string.Empty;
                if (_appSettings.ContainsKey("WritePassword"))
                {
                    sharePointPassword = _appSettings["WritePassword"];
                }

                string platformType = string.Empty;
                if (_appSettings.ContainsKey("platform"))
                {
                    platformType = _appSettings["platform"].ToString();
                }

                if (!string.IsNullOrEmpty(platformType))
                {
                    string platformText = string.Empty;
                    if (platformType == "x64") platformText = "64-bit"; else platformText = "32-bit";
                    if (!string.IsNullOrEmpty(platformText))
                        Execute.OnUIThread(() => System.Windows.Application.Current.MainWindow.Title = string.Format("{0} {1} ({2})", ApplicationStrings.ApplicationName, shell.AppVersion, platformText));
                }
            }
        }

        /// <summary>
        /// These fixed values tell the remote layer to send this target's data uncompressed and
        /// unencrypted, with no user names and a zero inactivity timeout.
        /// </summary>
        public bool CompressData => false;

        public bool EncryptData => false;

        public string Username => null;

        public string OspreyUser => null;

        public TimeSpan InactivityTimeoutPeriod => TimeSpan.Zero;

        /// <summary>
        /// Holds a copy of a TaskInfo for binding; only Status and Progress raise change
        /// notifications, so the other properties are not expected to change after construction.
        /// </summary>
        public class TaskViewModel : PropertyChangedBase
        {
            private string _progress;

            public TaskViewModel(TaskInfo taskInfo)
            {
                Id = taskInfo.Id;
                Description = taskInfo.Description;
                Progress = taskInfo.Progress;
                Status = taskInfo.Status;
                TaskTag = taskInfo.TaskTag;
                TaskType = taskInfo.TaskType;
                MeterSerialNumber = taskInfo.MeterSerialNumber;
            }

            private TaskStatus _status;

            public string Id { get; private set; }

            public string Description { get; private set; }

            public TaskStatus Status
            {
                get
                {
                    return _status;
                }

                set
                {
                    // CanCancel is derived from Status, so it is notified as well.
                    _status = value;
                    NotifyOfPropertyChange(() => Status);
                    NotifyOfPropertyChange(() => CanCancel);
                }
            }

            public string Progress
            {
                get
                {
                    return _progress;
                }

                set
                {
                    _progress = value;
                    NotifyOfPropertyChange(() => Progress);
                }
            }

            /// <summary>
            /// False once a cancel has been requested or has finished.
            /// </summary>
            public bool CanCancel { get { return (Status != TaskStatus.Cancelled) && (Status != TaskStatus.Cancelling); } }

            public TaskType TaskType { get; set; }

            public string TaskTag { get; set; }

            public string MeterSerialNumber { get; set; }
        }
        #endregion Properties

        public event EventHandler<DownloadingMetersChangedEventArgs> DownloadingMetersChanged;

        /// <summary>
        /// The null-conditional call makes raising the event safe when nothing has subscribed.
        /// </summary>
        public void OnDownloadingMetersChanged(string meterSerialNumber)
        {
            this.DownloadingMetersChanged?.Invoke(this, new DownloadingMetersChangedEventArgs(meterSerialNumber));
        }

        /// <summary>
        /// Permits every method name; AllowedNonAuthenticatedMethods is not consulted here.
        /// </summary>
        public bool UserMayAccessMethod(string methodName)
        {
            return true;
        }

        public bool StartReceiveCallHandlingOnReceiveConnect => false;

        /// <summary>
        /// Returns this instance, so incoming calls are dispatched to its public callback methods.
        /// </summary>
        public object ServiceTarget => this;

        public void CloseConnection()
        {
            
        }

        public void Dispose()
        {
            
        }
    }
    
    /// <summary>
    /// Wraps a gateway event for the event aggregator; StatusChanged publishes it and session
    /// disposal posts it with ServiceDisconnected.
    /// </summary>
    public class OspreyClientServiceMessage
    {
        public readonly ServerGatewayEvent Event;
        public OspreyClientServiceMessage(ServerGatewayEvent @event)
        {
            Event = @event;
        }
    }
}
