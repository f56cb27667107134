/*
 * Runs one work item as a tracked task whose status goes from Created or Scheduled to Running and
 * then to Completed, or to Cancelled through Cancel or a failure. Execute runs the delegate on the
 * calling thread, passing the task itself as both cancellation token and progress sink, and picks
 * the final status by whether Cancel changed it meanwhile. Every status change raises
 * StatusChanged synchronously. Progress, serial number and type changes raise ProgressChanged, and
 * progress reported by the work item is applied later on a pool thread under the _sync lock.
 */
using System;
using System.Threading;
using Osprey.Common.Interfaces.Services;
using Osprey.Common.ServerGateway.Interfaces;
using Osprey.Common.DataContracts;
using NLog;

namespace Osprey.Common.ServerGateway
{
    public class Task : ITask, ICancellationToken, IProgressIndicator
    {
        #region fields
        private string _progress;
        private TaskStatus _status;
        private Thread _thread;
        private string _meterSerialNumber;
        private TaskType _taskType;
        /// <summary>
        /// Guards Thread and each queued progress update, so ProgressChanged raised from Update
        /// runs while this lock is held.
        /// </summary>
        private readonly object _sync = new object();
        #endregion fields

        #region event handlers
        /// <summary>
        /// Starting each event with an empty delegate lets the setters invoke it without a null
        /// check when nobody has subscribed.
        /// </summary>
        public event Action<ITask> ProgressChanged = delegate { };
        public event Action<ITask> StatusChanged = delegate { };
        #endregion event handlers

        #region constructors

        /// <summary>
        /// The assignments to Progress, Status, MeterSerialNumber and TaskType each raise an event,
        /// but only the empty delegates run, since no handler can be attached before construction
        /// returns.
        /// </summary>
        public Task(string description, string ownerId, 
            Action<ICancellationToken, IProgressIndicator> workItem, 
            TaskType type, string tag, string meterSerialNumber, Action resetAction = null)
        {
            Description = description;   
            // A GUID is 16 bytes, so its Base64 form is 24 characters: five full 4-character
            // groups plus a last group ending in two '=' padding characters.
            Id = Convert.ToBase64String(Guid.NewGuid().ToByteArray());
            OwnerId = ownerId;
            Progress = string.Empty;
            Status = TaskStatus.Created;
            ResetAction = resetAction;
            WorkItem = workItem;
            TaskTag = tag;
            MeterSerialNumber = meterSerialNumber;
            TaskType = type;
        }
        #endregion constructors


        #region propterties
        public string Description { get; private set; }
        public string Id { get; private set; }
        public bool DoCancel { get; private set; }
        public string OwnerId { get; private set; }
        /// <summary>
        /// StatusChanged runs on whichever thread sets the status, which includes a pool thread
        /// when the Cancel timer fires.
        /// </summary>
        public TaskStatus Status 
        { 
            get { return _status; } 
            private set 
            { 
                _status = value;
                StatusChanged(this);
            }
        }
        public string Progress 
        {
            get { return _progress; }
            private set
            {
                _progress = value;
                ProgressChanged(this);
            }
        }
        /// <summary>
        /// Changing the serial number, like changing TaskType below, raises ProgressChanged rather
        /// than StatusChanged.
        /// </summary>
        public string MeterSerialNumber 
        { 
            get { return _meterSerialNumber; }
            private set
            {
                _meterSerialNumber = value;
                ProgressChanged(this); 
            }
        }
        public TaskType TaskType
        {
            get
            {
                return _taskType;
            }
            private set
            {
                _taskType = value;
                ProgressChanged(this); 
            }
        }
        /// <summary>
        /// Holds the executing thread while Execute runs; Execute's finally block sets it back to
        /// null.
        /// </summary>
        private Thread Thread 
        {
            get
            {
                lock (_sync)
                {
                    return _thread;
                }
            }
            set
            {
                lock (_sync)
                {
                    _thread = value;
                }
            }
        }
        private Action ResetAction { get; set; }
        /// <summary>
        /// If this is null, invoking it in Execute throws, and the general catch turns that into
        /// Cancelled.
        /// </summary>
        private Action<ICancellationToken, IProgressIndicator> WorkItem { get; set; }
        #endregion propterties

        #region status helpers

        private bool StatusCreated
        {
            get { return Status == TaskStatus.Created; }
        }
        private bool StatusScheduled
        {
            get { return Status == TaskStatus.Scheduled; }
        }
        private bool StatusRunning
        {
            get { return Status == TaskStatus.Running; }
        }
        private bool StatusCanceling
        {
            get { return Status == TaskStatus.Cancelling; }
        }
        private bool StatusCanceled
        {
            get { return Status == TaskStatus.Cancelled; }
        }
        #endregion status helpers


        #region ITask Members

        public void Cancel()
        {
            // A repeated Cancel does nothing once the task is Canceling or Canceled, nor does a
            // Cancel once it is Completed.
            if (!StatusCanceling && !StatusCanceled && Status != TaskStatus.Completed)
            {
                // A task that has not started has no running work to stop, so it goes straight to
                // Cancelled.
                if (StatusCreated || StatusScheduled)
                {
                    Status = TaskStatus.Cancelled;
                }
                else
                {
                    // A running task goes to Cancelling first; when the work item returns, Execute
                    // sees it is no longer Running and sets Cancelled.
                    Status = TaskStatus.Cancelling;
                    if(StatusCanceling)
                    {
                        Timer timer = null;
                        TimerCallback callBack = (param) =>
                        {
                            Status = TaskStatus.Cancelled;
                            if (timer != null)
                            {
                                timer.Dispose();
                                timer = null;
                            }
                        };
                        // One-shot timer with a due time of 10000 ms and a period of -1, so it
                        // never repeats; if Execute has already set Cancelled, the callback sets
                        // it again and StatusChanged fires a second time.
                        timer = new Timer(callBack, null, 10000, -1);
                        // give the task 10 seconds to heed the cancel request.
                    }
                }
                LogManager.GetCurrentClassLogger().Info("Task canceled: {0}", Description);

                // Set after the status change, so a work item that checks DoCancel sees the
                // request only once the status reads Cancelling or Cancelled.
                DoCancel = true;
            }
        }

        /// <summary>
        /// Sets Scheduled from any state, including Completed or Cancelled, which lets Execute run
        /// the work item again.
        /// </summary>
        public void Schedule()
        {
            Status = TaskStatus.Scheduled;
        }

        public void Execute()
        {
            // Does nothing unless the task is Created or Scheduled, so a second call, or a call
            // after Cancel on an unstarted task, returns without running the work.
            if (StatusCreated || StatusScheduled)
            {
                try
                {
                    LogManager.GetCurrentClassLogger().Info("Task: " + Description + " - Starting [Thread Pool worker]");                    

                    Thread = Thread.CurrentThread;                    

                    Status = TaskStatus.Running;
                    // Runs synchronously, so Execute blocks until the work item returns.
                    WorkItem(this, this);

                    // For example, a task still Running becomes Completed, while one moved to
                    // Cancelling, or already set to Cancelled by the timer, ends as Cancelled.
                    bool finished = StatusRunning;
                    Status = finished ? TaskStatus.Completed : TaskStatus.Cancelled;
                    LogManager.GetCurrentClassLogger().Info("Task: " + Description + (finished ? " - Finished [Thread Pool worker]" : " - Canceled [Thread Pool worker]"));
                }
                catch (ThreadAbortException)
                {
                    Status = TaskStatus.Cancelled;
                    Thread.ResetAbort();// so it doesn't wreck the threadpool
                    LogManager.GetCurrentClassLogger().Info("Task: " + Description + " - Aborted [Thread Pool worker]");
                    
                }
                catch(Exception ex)
                {
                    // A failure in the work item is logged and not rethrown, and the task ends as
                    // Cancelled.
                    Status = TaskStatus.Cancelled;
                    LogManager.GetCurrentClassLogger().ErrorException("Task: " + Description + " [Thread Pool worker] - EXCEPTION: " + ex.Message, ex);


                }
                finally
                {
                    Thread = null;
                }
            }
        }
        /// <summary>
        /// Runs only the optional reset delegate; Status, Progress and DoCancel keep their values.
        /// </summary>
        public void Reset()
        {
            if (ResetAction != null)
            {
                ResetAction();
            }
        }

        #endregion

        #region IProgress members
        /// <summary>
        /// Queues the change and returns at once; each message is a separate pool item, so two
        /// quick updates may be applied out of order.
        /// </summary>
        void IProgressIndicator.Update(string message)
        {   
                // Do NOT use TPL's ThreadPool Task.Factory.StartNew here.
                // TPL has recursive calls to thread sync and when that runs
                // inside of the task it can cause thread lock issues with
                // the TPL task scheduler
                ThreadPool.QueueUserWorkItem((obj) =>
                {
                    lock (_sync)
                    {
                        Progress = message;
                    }
                });
        }
        #endregion

        #region ICreateTaskInfo implementation
        /// <summary>
        /// Built from the values at call time; later changes to the task do not reach the returned
        /// TaskInfo.
        /// </summary>
        public TaskInfo CreateTaskInfo()
        {
            return new TaskInfo(Id, Description, Status, Progress, MeterSerialNumber, TaskTag, TaskType);
        }
        #endregion

        #region task tag property
        /// <summary>
        /// Unlike the other properties, it has a public setter and raises no event when changed.
        /// </summary>
        public string TaskTag { get; set; }

        #endregion
    }
}
