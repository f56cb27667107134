/*
 * Turns a classified event into bindable state for an event list and fetches small chart images
 * (sparklines) for it from a web service only when they are first needed. Each sparkline property
 * starts its request the first time a binding reads it and hands the work to one static
 * SparklineProcessor that every view model shares. The processor keeps a locked queue and a
 * bounded set of background threads. Each thread dequeues one item, calls the service and blocks
 * until the reply arrives. On non-empty bytes it builds a BitmapImage on the UI thread and passes
 * it back through the item's callback, whose private setter raises the change notification that
 * makes the binding read the image.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using Caliburn.Micro;
using Osprey.Common.DataContracts;
using Osprey.Common.Log.Silverlight;
using System.Windows.Media.Imaging;
using Osprey.Common.Extensions;
using Osprey.Common.Framework;


namespace Osprey.Light.Client.Features.EventViewer
{
    /// <summary>
    /// The event, meter point and classification standard are fixed at construction; Definition,
    /// Prototype, MonitorGroup and SixCycleDataPoints are left for callers to set afterwards.
    /// </summary>
    public class ClassifiedEventViewModel : PropertyChangedBase
    {
        /// <summary>
        /// Static, so every instance feeds the same queue and the same thread pool; creating a view
        /// model never creates worker threads of its own.
        /// </summary>
        static SparklineProcessor _sparklineProcessor = new SparklineProcessor();

        public ClassifiedEventViewModel(ClassificationStandardType classificationStandardType, MeterPoint meterPoint, ClassifiedEvent value)
        {
            ClassificationStandardType = classificationStandardType;
            MeterPoint = meterPoint;
            Value = value;
        }

        internal ClassificationStandardType ClassificationStandardType
        {
            get;
            private set;
        }

        private bool _isSelected;
        public bool IsSelected
        {
            get
            {
                return _isSelected;
            }
            set
            {
                if (_isSelected != value)
                {
                    _isSelected = value;
                    NotifyOfPropertyChange(() => IsSelected);
                }
            }
        }

        /// <summary>
        /// Gates every sparkline request: with no Definition, or with a flag that is anything but
        /// true, no request is queued.
        /// </summary>
        public bool ContainsSixthCycleData
        {
            get
            {
                return Definition != null && Definition.OneSixCycleRmsAndPhasors == true;
            }
        }

        public ClassifiedEvent Value
        {
            get;
            private set;
        }

        public DateTime MeasurementTimestampLocal
        {
            get
            {
                // Converts using the machine's current time zone each time it is read; nothing is
                // cached.
                return Value.MeasurementTimestampUtc.ToLocalTime();
            }
        }

        public MonitorDefinition Prototype
        { 
            get; 
            set; 
        }

        public MeterMonitor Definition
        {
            get;
            set;
        }

        public MonitorGroup MonitorGroup
        {
            get;
            set;
        }

        public IList<SixthCycleDataPoint> SixCycleDataPoints
        {
            get;
            set;
        }

        public MeterPoint MeterPoint 
        { 
            get; 
            private set;
        }

        #region SparkLines

        /// <summary>
        /// Only queues work and returns at once. onSetValue runs later on the UI thread, and only
        /// if the service returned at least one byte, so an empty reply leaves the property null.
        /// </summary>
        void CreateSixthCycleSparkLineAsync(SixthCycleSparkLineCategory category, Action<BitmapImage> onSetValue)
        {
            _sparklineProcessor.CreateSparkline(category, Value, ClassificationStandardType, onSetValue);
        }

        private BitmapImage _vrmsSparkLine;
        private bool _isVrmsSparkLineLoaded;
        public BitmapImage VrmsSparkLine 
        { 
            get
            {
                // The flag is set before the data check and is never cleared, so each instance
                // makes at most one request. If Definition is still null on the first read, this
                // property stays null, so Definition must be set before bindings first read it.
                if (!_isVrmsSparkLineLoaded)
                {
                    _isVrmsSparkLineLoaded = true;
                    if (ContainsSixthCycleData)
                    {
                        // The lambda routes the image through the private setter so the view
                        // receives its change notification.
                        CreateSixthCycleSparkLineAsync(SixthCycleSparkLineCategory.Vrms,
                            img => VrmsSparkLine = img);
                    }
                }
                return _vrmsSparkLine;
            }
            private set
            {
                // Skips the notification when the same image instance is assigned again.
                if (_vrmsSparkLine != value)
                {
                    _vrmsSparkLine = value;
                    NotifyOfPropertyChange(() => VrmsSparkLine);                    
                }
            }
        }

        private BitmapImage _irmsSparkLine;
        private bool _isIrmsSparkLineLoaded;
        public BitmapImage IrmsSparkLine
        {
            get
            {
                // The current-based sparklines (Irms, Ptotal, Qtotal) return null and queue no
                // request for events without current; the voltage, frequency and angle getters
                // have no such check.
                if (!Value.HasCurrent)
                    return null;

                if (!_isIrmsSparkLineLoaded)
                {
                    _isIrmsSparkLineLoaded = true;
                    if (ContainsSixthCycleData)
                    {
                        CreateSixthCycleSparkLineAsync(SixthCycleSparkLineCategory.Irms,
                            img => IrmsSparkLine = img);
                    }
                }
                return _irmsSparkLine;
            }
            private set
            {
                if (_irmsSparkLine != value)
                {
                    _irmsSparkLine = value;
                    NotifyOfPropertyChange(() => IrmsSparkLine);
                }
            }
        }

        private BitmapImage _ptotalSparkLine;
        private bool _isPtotalSparkLineLoaded;
        public BitmapImage PtotalSparkLine
        {
            get
            {
                if (!Value.HasCurrent)
                    return null;

                if (!_isPtotalSparkLineLoaded)
                {
                    _isPtotalSparkLineLoaded = true;
                    if (ContainsSixthCycleData)
                    {
                        CreateSixthCycleSparkLineAsync(SixthCycleSparkLineCategory.Ptotal,
                            img => PtotalSparkLine = img);
                    }
                }
                return _ptotalSparkLine;
            }
            private set
            {
                if (_ptotalSparkLine != value)
                {
                    _ptotalSparkLine = value;
                    NotifyOfPropertyChange(() => PtotalSparkLine);
                }
            }
        }

        private BitmapImage _qtotalSparkLine;
        private bool _isQtotalSparkLineLoaded;
        public BitmapImage QtotalSparkLine
        {
            get
            {
                if (!Value.HasCurrent)
                    return null;

                if (!_isQtotalSparkLineLoaded)
                {
                    _isQtotalSparkLineLoaded = true;
                    if (ContainsSixthCycleData)
                    {
                        CreateSixthCycleSparkLineAsync(SixthCycleSparkLineCategory.Qtotal,
                            img => QtotalSparkLine = img);
                    }
                }
                return _qtotalSparkLine;
            }
            private set
            {
                if (_qtotalSparkLine != value)
                {
                    _qtotalSparkLine = value;
                    NotifyOfPropertyChange(() => QtotalSparkLine);
                }
            }
        }

        private BitmapImage _freqSparkLine;
        private bool _isFreqSparkLineLoaded;
        public BitmapImage FreqSparkLine
        {
            get
            {
                if (!_isFreqSparkLineLoaded)
                {
                    _isFreqSparkLineLoaded = true;
                    if (ContainsSixthCycleData)
                    {
                        CreateSixthCycleSparkLineAsync(SixthCycleSparkLineCategory.Freq,
                            img => FreqSparkLine = img);
                    }
                }
                return _freqSparkLine;
            }
            private set
            {
                if (_freqSparkLine != value)
                {
                    _freqSparkLine = value;
                    NotifyOfPropertyChange(() => FreqSparkLine);
                }
            }
        }

        private BitmapImage _angleSparkLine;
        private bool _isAngleSparkLineLoaded;
        public BitmapImage AngleSparkLine
        {
            get
            {
                if (!_isAngleSparkLineLoaded)
                {
                    _isAngleSparkLineLoaded = true;
                    if (ContainsSixthCycleData)
                    {
                        CreateSixthCycleSparkLineAsync(SixthCycleSparkLineCategory.Angle,
                            img => AngleSparkLine = img);
                    }
                }
                return _angleSparkLine;
            }
            private set
            {
                if (_angleSparkLine != value)
                {
                    _angleSparkLine = value;
                    NotifyOfPropertyChange(() => AngleSparkLine);
                }
            }
        }

        #endregion SparkLines
    }

    /// <summary>
    /// A worker pool started on demand: threads exist only while there is work, leave after a run
    /// of empty polls, and are started again by the next CreateSparkline call. _workQueue also
    /// serves as the lock for the thread slots and _runningCount.
    /// </summary>
    internal class SparklineProcessor
    {
        Queue<QueueItem> _workQueue = new Queue<QueueItem>();
        Thread[] _sparklineProcessingThreads;
        int _processorCount;
        int _runningCount;

        public SparklineProcessor()
        {
            // Leaves two cores free but keeps at least one worker: 8 cores give 6 threads, and 2
            // cores give 0, which is raised to 1.
            _processorCount = Environment.ProcessorCount - 2;
            if (_processorCount < 1)
                    _processorCount = 1;

            _sparklineProcessingThreads = new Thread[_processorCount];                
        }

        internal void CreateSparkline(SixthCycleSparkLineCategory category, ClassifiedEvent Value, ClassificationStandardType classificationStandardType, Action<BitmapImage> onSetValue)
        {
            lock (_workQueue)
            {
                // A shortfall means some slot is empty, either never used or freed by a worker
                // that exited. Start refills every empty slot, not just one.
                if (_runningCount < _processorCount)
                    Start();

                // The item is enqueued after the threads start. Workers take this same lock before
                // dequeuing, so none can see the queue until this block exits.
                _workQueue.Enqueue(new QueueItem 
                       {
                           ClassificationStandardType = classificationStandardType,
                           Category = category,
                           CEvent = Value,
                           SetAction = onSetValue
                       });       
            }
        }

        void Start()
        {
            for (int i = 0; i < _processorCount; ++i)
            {
                // A null slot marks a free position. The index is passed as the thread's state so
                // the worker can clear its own slot when it exits.
                if (_sparklineProcessingThreads[i] == null)
                {
                    _sparklineProcessingThreads[i] = new Thread(SparklineProcessorThread);
                    _sparklineProcessingThreads[i].Name = "Sparkline processor " + i.ToString();
                    _sparklineProcessingThreads[i].Start(i);
                    _runningCount++;
                }
            }
        }

        void SparklineProcessorThread(Object state)
        {
            try
            {
                int id = (int)state;
                // The worker polls every 100 ms rather than waiting on a signal. idleCount counts
                // consecutive empty polls and any item resets it, so a worker exits only after 100
                // empty polls in a row.
                int idleCount = 0;
                while (true)
                {
                    QueueItem workItem = null;
                    // Only the dequeue runs under the lock; the slow service call runs outside it,
                    // so other workers and CreateSparkline are not blocked.
                    lock (_workQueue)
                    {
                        if (_workQueue.Count > 0)
                            workItem = _workQueue.Dequeue();
                    }

                    if (workItem == null) // nothing to work on
                    {
                        idleCount++;
                        Thread.Sleep(100);
                        //** waited ten seconds without any work, get outta here
                        if (idleCount == 100)
                            break;
                    }
                    else
                    {
                        idleCount = 0;

                        // Lets this worker block until the service callback runs, so each worker
                        // has at most one request in flight and the number of concurrent requests
                        // equals the number of live workers.
                        ManualResetEvent waitHandle = new ManualResetEvent(false);

                        new WebServiceResult<byte[]>(
                                 s => s.CreateSixthCycleSparkLine(workItem.ClassificationStandardType, workItem.CEvent, workItem.Category),
                                 e =>
                                 {
                                     // Set at the start of the callback, so the worker resumes as
                                     // soon as the reply arrives; image decoding happens later on
                                     // the UI thread and does not hold the worker.
                                     waitHandle.Set();
                                     if (e.Result != null && e.Result.Length > 0)
                                     {
                                         // The BitmapImage is built on the UI thread because it is
                                         // handed to a property bound to the UI; the MemoryStream
                                         // wraps the returned bytes as they are.
                                         Execute.OnUIThread(() =>
                                         {
                                             BitmapImage bmp = new BitmapImage();
                                             bmp.BeginInit();
                                             bmp.StreamSource = new System.IO.MemoryStream(e.Result);
                                             bmp.EndInit();
                                             workItem.SetAction(bmp);
                                         });
                                     }
                                 }
                              ).Execute(null);
                        waitHandle.WaitOne();//** process each sparkline in sequence
                    }
                }
                // On the normal exit path the slot is freed under the lock, so a concurrent
                // CreateSparkline sees an accurate count and can start a replacement.
                lock (_workQueue)
                {
                    _sparklineProcessingThreads[id] = null;
                    _runningCount--;
                }

            }
            catch (Exception ex)
            {
                Logger.Log(ex, LogLevel.Error,
                                "An error occurred in SparklineProcessorThread: "
                                + ex.Message);
                // The slot is released so that a later request can start a new worker.
                lock (_workQueue)
                {
                    _sparklineProcessingThreads[(int)state] = null;
                    _runningCount--;
                }
            }
        }

        /// <summary>
        /// Holds everything one request needs, captured when it is enqueued, so the worker reaches
        /// the view model only through SetAction.
        /// </summary>
        class QueueItem
        {
            public SixthCycleSparkLineCategory Category;
            public ClassifiedEvent CEvent;
            public ClassificationStandardType ClassificationStandardType;
            public Action<BitmapImage> SetAction;
        }
    }

}
