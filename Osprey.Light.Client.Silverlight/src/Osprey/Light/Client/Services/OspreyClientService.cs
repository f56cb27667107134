/*
 * Keeps a client's connection to the Osprey subscription endpoint over a polling-duplex channel
 * and mirrors the server's background tasks into a bindable collection for the UI.
 * EstablishConnection and Ping are Caliburn.Micro coroutines: they yield IResult steps that run
 * asynchronous service calls one after another, and each step's callback outcome is read once the
 * coroutine resumes. EstablishConnection subscribes under a random Id, loads the current tasks,
 * attaches the push handlers, and then reads settings and configuration flags. Ping then repeats a
 * ping with the same Id until one fails. Pushed task changes update Tasks under a static lock,
 * while a closed or faulted channel publishes a Reconnect message through the event aggregator.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Caliburn.Micro;
using Osprey.Common.DataContracts;
using Osprey.Common.Framework;
using Osprey.Common.Log.Silverlight;
using Osprey.Common.Services.Silverlight.OspreyLightClientSubscriptionServiceReference;
using Osprey.Common.Services.Silverlight.OspreyLightServiceReference;
using Polenter.Serialization;
using OspreyClientSubscriptionServiceClient = Osprey.Common.Services.Silverlight.OspreyLightClientSubscriptionServiceReference.OspreyClientSubscriptionServiceClient;

namespace Osprey.Light.Client.Services
{
  using System.ServiceModel;
  using Framework;
  using Framework.Extensions;
  using Features.Shell;
  using Interfaces;

  /// <summary>
  /// NonShared makes MEF create a new instance for each import, so each importer gets its own Id,
  /// client and task list.
  /// </summary>
  [PartCreationPolicy(CreationPolicy.NonShared)]
  [Export(typeof(OspreyClientService))]
  public class OspreyClientService
  {
    private Dictionary<string, string> _appSettings;
    /// <summary>
    /// Static, so the lock in TaskChangedReceived is shared by every instance of this class, not
    /// just one.
    /// </summary>
    private static readonly object _object = new object();
    /// <summary>
    /// Written by the Ping callback and tested after each ping step; EstablishConnection declares a
    /// local of the same name that hides this field.
    /// </summary>
    private Exception error;
    /// <summary>
    /// Milliseconds passed to TimeDelayResult.Create between successful pings.
    /// </summary>
    private int _pingInterval = 15000; //15 seconds

    [ImportingConstructor]
    public OspreyClientService(IEventAggregator eventAggregator)
    {
      // The 16 GUID bytes encode to a 24-character Base64 string, which serves as the Id for
      // Subscribe, Ping and the log lines.
      Id = Convert.ToBase64String(Guid.NewGuid().ToByteArray());
      EventAggregator = eventAggregator;
      Tasks = new BindableCollection<TaskViewModel>();
    }

    /// <summary>
    /// Coroutine: nextOnError is called only when Subscribe fails. Failures in the later steps do
    /// not stop it, and nextOnSuccess then receives the isNewSession flag returned by Subscribe.
    /// </summary>
    public IEnumerable<IResult> EstablishConnection(Action<Boolean> nextOnSuccess, Action<Exception> nextOnError)
    {
      var isNewSession = false;

      SubscriptionService = null;

      // Day-long inactivity and receive timeouts keep the long-lived duplex channel open between
      // server pushes; closing is given ten seconds.
      var binding = new PollingDuplexHttpBinding()
      {
        InactivityTimeout = TimeSpan.FromDays(1),
        ReceiveTimeout = TimeSpan.FromDays(1),
        CloseTimeout = TimeSpan.FromSeconds(10),
      };

      SubscriptionService = new OspreyClientSubscriptionServiceClient(binding, new EndpointAddress(String.Format("http://{0}:{1}/{2}", "localhost", 27030, "Osprey/OspreyClientSubscription")));

      var state = SubscriptionService.State;
      Exception error = null;

      // The callback writes the captured locals error and isNewSession, which are read only after
      // the yield, when the coroutine resumes once the call has completed.
      var subscribe = new WebServiceResult<OspreyClientSubscriptionServiceClient, SubscribeCompletedEventArgs>(SubscriptionService, s => s.SubscribeAsync(Id), e =>
       {
         error = e.Error;
         if (error == null)
         {
           isNewSession = e.Result;
         }
       });

      yield return subscribe;
      // On a subscribe failure the coroutine ends here, so no tasks are loaded, no handlers are
      // attached and nextOnSuccess is not called.
      if (error != null)
      {
        if (nextOnError != null) nextOnError(error);
        yield break;
      }

      IList<TaskInfo> tasks = null;
      var isOK = false;
      System.Threading.Thread.Sleep(500); //Staying in this line for a short time is a workaround

      var list = new WebServiceResult<TaskControlClient, ListTasksCompletedEventArgs>(s => s.ListTasksAsync(), e =>
      {
        // tasks is taken only when the call succeeded, and it is only used when isOK is true.
        isOK = ErrorHelper.EnsureExecuteOK(e);
        if (isOK) tasks = e.Result;
      });

      yield return list;

      // If listing fails, Tasks keeps whatever it held and the connection carries on.
      if (isOK)
      {
        PopulateTasks(tasks);
      }

      // Push handlers are attached only after the initial task list has been applied.
      SubscriptionService.StatusChangedReceived += SubscriptionService_StatusChangedReceived;
      SubscriptionService.TaskProgressChangedReceived += SubscriptionService_TaskProgressChangedReceived;
      SubscriptionService.TaskStatusChangedReceived += SubscriptionService_TaskStatusChangedReceived;
      SubscriptionService.Closed += OspreyClientService_Closed;
      SubscriptionService.Faulted += SubscriptionService_Faulted;

      // AppSettingsReceived stores the result through the AppSettings setter, which updates the
      // window title.
      yield return new WebServiceResult<OspreyConfigServiceClient, GetAppSettingsCompletedEventArgs>(s => s.GetAppSettingsAsync(), AppSettingsReceived);

      isOK = false;

      // On success, the returned flag sets the shell view model's IsElvolioExportVisible.
      yield return new WebServiceResult<OspreyConfigServiceClient, GetElvolioExportEnabledCompletedEventArgs>(s => s.GetElvolioExportEnabledAsync(), delegate(Osprey.Common.Services.Silverlight.OspreyLightServiceReference.GetElvolioExportEnabledCompletedEventArgs e)
      {
        if (ErrorHelper.EnsureExecuteOK(e))
        {
          var shellViewModel = IoC.Get<IOspreyShell>() as ShellViewModel;
          shellViewModel.IsElvolioExportVisible = e.Result;
        }
      });

      var mustCheck = false;
      // mustCheck starts false and changes only if the result callback sets it, so the meter-point
      // check below runs only when that callback reports true.
      yield return SilverLightConfig.GetEnvironmentVariable<bool>("Osprey.MustCheckForInvalidConfig", true, r => mustCheck = r, e => isOK = ErrorHelper.EnsureExecuteOK(e));

      if (mustCheck) //Check for invalid configurations of attached meter points, and notify the user if there are any          
      {
        // Fetches attached meter points whose configuration is invalid; an alert is shown only
        // when the list is non-empty.
        yield return new WebServiceResult<MeterPointServiceClient, GetInvalidAttachedMeterPointsCompletedEventArgs>(s => s.GetInvalidAttachedMeterPointsAsync(), delegate(GetInvalidAttachedMeterPointsCompletedEventArgs e)
        {
          if (ErrorHelper.EnsureExecuteOK(e))
          {
            if (e.Result != null && e.Result.Any())
            {
              var msg = new System.Text.StringBuilder();
              msg.AppendLine("The configuration for the following attached Meter Point(s) has invalid Monitor settings:");
              msg.AppendLine("");
              foreach (var meterPoint in e.Result)
              {
                // Each meter point name goes on its own line, indented by one space.
                msg.AppendLine(String.Format(" {0}", meterPoint.Name));
              }
              msg.AppendLine("");
              msg.AppendLine(
                "Please note that the invalid Monitor settings, for next-gen (Impedo DUO and Vecto II/III) Instruments, will be automatically reset to the defaults as soon as the relevent Instrument(s) comes online. " +
                "Alternatively to remove this warning, detach the affected Meter Point(s).");
              msg.AppendLine("");
              msg.AppendLine("For more info, please contact JalteNia Support.");

              TelerikWindowManager.Alert("Invalid Configs", msg.ToString(), Assets.Resources.ApplicationStrings.OkButton);
            }
          }
        });
      }

      // Reached even when the task list, settings or checks failed, since those steps only log or
      // skip.
      if (nextOnSuccess != null) nextOnSuccess(isNewSession);
    }

    /// <summary>
    /// Set once in the constructor and reused for Subscribe, Ping and Unregister.
    /// </summary>
    public string Id { get; private set; }

    /// <summary>
    /// Only starts the unsubscribe call and does not wait for it; does nothing before
    /// EstablishConnection has created a client.
    /// </summary>
    public void Unregister()
    {
      if (SubscriptionService != null) SubscriptionService.UnsubscribeAsync();
    }

    /// <summary>
    /// Loops ping, delay, ping until one ping fails, then passes that failure to nextOnError. The
    /// coroutine therefore runs as long as the connection stays healthy.
    /// </summary>
    public IEnumerable<IResult> Ping(Action<Exception> nextOnError)
    {
      bool loopCompleted = false;
      while (!loopCompleted)
      {
        var ping = new WebServiceResult<OspreyClientSubscriptionServiceClient, PingCompletedEventArgs>(SubscriptionService, s => s.PingAsync(Id), e =>
        {
          Logger.Log(LogLevel.Trace, "Service client {0} Ping() callback.", Id);
          // A completed call that returns false counts as a failure. Example: Error null and
          // Result true leave error null and the loop continues; Error null and Result false set a
          // new exception and end the loop.
          if (e.Error == null && !e.Result)
          {
            //This should never happen, even if the server is restarted the server would still return true, but our 
            //subscription\register would have been removed so we would get a 'The specified client Id doesn't exist.' error
            error = new Exception("Ping failed, must reconnect.");
          }
          else
          {
            error = e.Error;
          }
        });

        yield return ping;

        if (error == null)
        {
          ping = null;
          // Waits between pings without blocking the coroutine's thread.
          yield return TimeDelayResult.Create(_pingInterval);
        }
        else
        {
          loopCompleted = true;
        }
      }

      // error is never null here, because the loop exits only after it has been set.
      if (nextOnError != null) nextOnError(error);
    }

    private void AppSettingsReceived(GetAppSettingsCompletedEventArgs e)
    {
      // The result is assigned only when EnsureExecuteOK reports success, and the AppSettings
      // setter then reads the dictionary.
      if (ErrorHelper.EnsureExecuteOK(e))
      {
        AppSettings = e.Result;
      }
    }

    private void PopulateTasks(IList<TaskInfo> tasks)
    {
      // The query is deferred, so FindTask is evaluated when AddRange enumerates it, which happens
      // after Clear has emptied Tasks.
      var taskViewModels = from t in tasks
                           where FindTask(t.Id) == null
                           select new TaskViewModel(t);

      Tasks.Clear();
      Tasks.AddRange(taskViewModels);
    }

    /// <summary>
    /// A closed channel is turned into a Reconnect message, published on the UI dispatcher.
    /// </summary>
    private void OspreyClientService_Closed(object sender, EventArgs e)
    {
      OspreyClientServiceMessage clientMessage = new OspreyClientServiceMessage(ServerGatewayEvent.Reconnect);
      var logMsg = String.Format("Client received Closed(): [{0}]", clientMessage);
      Logger.Log(LogLevel.Trace, logMsg);
      System.Windows.Deployment.Current.Dispatcher.BeginInvoke(() =>
        EventAggregator.Publish(clientMessage)
       );
    }

    /// <summary>
    /// Handled the same way as Closed: a faulted channel publishes Reconnect on the UI dispatcher.
    /// </summary>
    private void SubscriptionService_Faulted(object sender, EventArgs e)
    {
      OspreyClientServiceMessage clientMessage = new OspreyClientServiceMessage(ServerGatewayEvent.Reconnect);
      var logMsg = String.Format("Client received Faulted(): [{0}]", clientMessage);
      Logger.Log(LogLevel.Trace, logMsg);
      System.Windows.Deployment.Current.Dispatcher.BeginInvoke(() =>
        EventAggregator.Publish(clientMessage)
      );
    }

    /// <summary>
    /// Status events pushed by the server are republished on the aggregator as they arrive, without
    /// going through the dispatcher.
    /// </summary>
    private void SubscriptionService_StatusChangedReceived(object sender, StatusChangedReceivedEventArgs e)
    {
      if (!e.Cancelled && e.Error == null)
      {
        var logMsg = String.Format("Client received StatusChanged(): [{0}]", e.@event);
        Logger.Log(LogLevel.Trace, logMsg);
        EventAggregator.Publish(new OspreyClientServiceMessage(e.@event));
      }
    }

    /// <summary>
    /// Returns null when no task has this Id; SingleOrDefault throws if two tasks share it.
    /// </summary>
    private TaskViewModel FindTask(String id)
    {
      return (from t in Tasks
              where t.Id == id
              select t).SingleOrDefault();
    }

    /// <summary>
    /// Progress pushes and status pushes both end in TaskChangedReceived, which decides whether to
    /// add, update or remove.
    /// </summary>
    private void SubscriptionService_TaskProgressChangedReceived(object sender, TaskProgressChangedReceivedEventArgs e)
    {
      if (e.Error == null && !e.Cancelled)
      {
        var logMsg = String.Format("Client received TaskProgressChanged(): Progress = [{0}]", e.taskInfo.Progress);
        Logger.Log(LogLevel.Trace, logMsg);
        TaskChangedReceived(e.taskInfo);
      }
    }

    private void SubscriptionService_TaskStatusChangedReceived(object sender, TaskStatusChangedReceivedEventArgs e)
    {
      if (e.Error == null && !e.Cancelled)
      {
        var logMsg = String.Format("Client received TaskStatusChanged(): Status = [{0}]", e.taskInfo.Status);
        Logger.Log(LogLevel.Trace, logMsg);
        TaskChangedReceived(e.taskInfo);
      }
    }

    /// <summary>
    /// Example: a Running push for an unknown Id adds a new view model, and a later RunToCompletion
    /// push for that Id only updates Progress and Status, so the task stays listed. Cancelled or
    /// Faulted removes it. Any other status matches no case and is ignored. Download and
    /// MaintenanceDownload tasks also raise DownloadingMetersChanged with their meter serial
    /// number.
    /// </summary>
    private void TaskChangedReceived(TaskInfo taskInfo)
    {
      lock (_object)
      {
        var foundTask = FindTask(taskInfo.Id);
        switch (taskInfo.Status)
        {
          case TaskStatus.Created:
          case TaskStatus.Running:
          case TaskStatus.RunToCompletion:
          case TaskStatus.WaitingToRun:
          {
            if (foundTask == null)
            {
              foundTask = new TaskViewModel(taskInfo);
              Tasks.Add(foundTask);
            }
            else
            {
              foundTask.Progress = taskInfo.Progress;
              foundTask.Status = taskInfo.Status;
            }

            if (foundTask.TaskType == TaskType.Download || foundTask.TaskType == TaskType.MaintenanceDownload)
            {
              OnDownloadingMetersChanged(foundTask.MeterSerialNumber);
            }
          }
            break;
          case TaskStatus.Cancelled:
          case TaskStatus.Faulted:
          {
            // Failures while removing or notifying are logged as errors and not rethrown, so the
            // push handler returns normally.
            try
            {
              if (foundTask != null)
              {
                Tasks.Remove(foundTask);

                if (foundTask.TaskType == TaskType.Download || foundTask.TaskType == TaskType.MaintenanceDownload)
                {
                  OnDownloadingMetersChanged(foundTask.MeterSerialNumber);
                }
                else
                {
                  //This could be a loop
                  Logger.Log(LogLevel.Info, "Task with description '{0}' removed from front-end, no context associated.", taskInfo.Description);
                }
              }
              else
              {
                Logger.Log(LogLevel.Warning, "Task with description '{0}' not found in the list of tasks on the front-end.", taskInfo.Description);
              }
            }
            catch (Exception e)
            {
              Logger.Log(e, LogLevel.Error, "Task with description '{0}' failed to update on the front-end.", taskInfo.Description);
            }
          }
            break;
        }
      }
    }

    private IEventAggregator EventAggregator { get; set; }
    public OspreyClientSubscriptionServiceClient SubscriptionService { get; set; }
    public BindableCollection<TaskViewModel> Tasks { get; private set; }

    /// <summary>
    /// Setting the value reads the "platform" key: "x64" gives "64-bit" and any other non-empty
    /// value gives "32-bit", which becomes a title such as "&lt;name&gt; &lt;version&gt; (64-bit)".
    /// With the key missing or empty, the title is left unchanged.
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

        var shell = IoC.Get<IOspreyShell>() as ShellViewModel;
        bool allowElveTecTelemetryAccess = false;
        if (_appSettings.ContainsKey("AllowElveTecTelemetryAccess"))
        {
          bool.TryParse(_appSettings["AllowElveTecTelemetryAccess"], out allowElveTecTelemetryAccess);
        }

        var writePassword = string.Empty;

        if (_appSettings.ContainsKey("WritePassword"))
        {
          writePassword = _appSettings["WritePassword"];
        }

        //Add the "platform" text to the title.
        var platformType = string.Empty;
        if (_appSettings.ContainsKey("platform"))
        {
          platformType = _appSettings["platform"].ToString();
        }

        if (!string.IsNullOrEmpty(platformType))
        {
          var platformText = string.Empty;

          if (platformType == "x64")
          {
            platformText = "64-bit";
          }
          else
          {
            platformText = "32-bit";
          }

          if (!string.IsNullOrEmpty(platformText))
          {
            // The title is set on the UI thread because this setter runs from a service callback.
            Execute.OnUIThread(() =>
            {
              System.Windows.Application.Current.MainWindow.Title = string.Format("{0} {1} ({2})", Assets.Resources.ApplicationStrings.ApplicationName, shell.AppVersion, platformText);
            });
          }
        }
      }
    }

    /// <summary>
    /// A UI copy of a TaskInfo; only Status and Progress can change after construction, and only
    /// they (with CanCancel) raise change notifications.
    /// </summary>
    public class TaskViewModel : PropertyChangedBase
    {
      private String _progress;
      private Osprey.Common.DataContracts.TaskStatus _status;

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

      public String Id { get; private set; }
      public String Description { get; private set; }

      public Osprey.Common.DataContracts.TaskStatus Status
      {
        get { return _status; }
        set
        {
          _status = value;
          NotifyOfPropertyChange(() => Status);
          // CanCancel is derived from Status, so it is notified with it to keep bindings on it
          // current.
          NotifyOfPropertyChange(() => CanCancel);
        }
      }

      public String Progress
      {
        get { return _progress; }
        set
        {
          _progress = value;
          NotifyOfPropertyChange(() => Progress);
        }
      }

      public bool CanCancel
      {
        get
        {
          // True for every status except RunToCompletion and Cancelled, Faulted included.
          return Status != Osprey.Common.DataContracts.TaskStatus.RunToCompletion && Status != Osprey.Common.DataContracts.TaskStatus.Cancelled;
        }
      }

      public TaskType TaskType { get; set; }
      public string TaskTag { get; set; }
      public string MeterSerialNumber { get; set; }
    }

    public event EventHandler<DownloadingMetersChangedEventArgs> DownloadingMetersChanged;

    /// <summary>
    /// Public, so callers outside the class can raise it too; it does nothing when there are no
    /// subscribers.
    /// </summary>
    public void OnDownloadingMetersChanged(string meterSerialNumber)
    {
      if (DownloadingMetersChanged != null)
        DownloadingMetersChanged(this, new DownloadingMetersChangedEventArgs(meterSerialNumber));
    }
  }
}
