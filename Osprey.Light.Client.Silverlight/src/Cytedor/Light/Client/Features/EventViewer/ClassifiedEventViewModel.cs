using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

using Osprey.Common.Services.Silverlight.OspreyLightServiceReference;
using Osprey.Common.DataContracts;

using Caliburn.Micro;
using System.Threading;
using Osprey.Common.Log.Silverlight;
using System.IO;
using System.Windows.Media.Imaging;

using Osprey.Common.Framework;

namespace Osprey.Light.Client.Features.EventViewer
{
    /// <summary>
    /// Encapsulates all of the data and states required to represent a single ClassifiedEvent in the UI
    /// </summary>
    public class ClassifiedEventViewModel : PropertyChangedBase
    {
        /// <summary>
        /// Creates a new instance of the ClassifiedEventViewModel
        /// </summary>
        /// <param name="classificationStandardType">The type of Classification Standard behind the event classification</param>
        /// <param name="meterPoint">The MeterPoint object from which this event was captured</param>
        /// <param name="value">The underlying ClassifiedEvent object</param>
        public ClassifiedEventViewModel(ClassificationStandardType classificationStandardType, MeterPoint meterPoint, ClassifiedEvent value)
        {
            ClassificationStandardType = classificationStandardType;
            MeterPoint = meterPoint;
            Value = value;
        }

        internal ClassificationStandardType ClassificationStandardType { get; private set; }

        /// <summary>
        /// One processor is shared by every event view model, so all sparkline requests in the
        /// client go through a single work queue and one set of worker threads.
        /// </summary>
        private static SparklineProcessor _sparklineProcessor = new SparklineProcessor();

        /// <summary>
        /// Internal variable used to store and notify of SelectionChanged events
        /// </summary>
        private bool _isSelected;

        /// <summary>
        /// Gets or sets the IsSelected property.  Wraps the private _isSelected member
        /// </summary>
        public bool IsSelected
        {
            get { return _isSelected; }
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
        ///  Returns true if the 6 cycle RMS and Phasors waveforms exist for this event, otherwise false
        /// </summary>
        public bool ContainsSixthCycleData
        {
            get
            {
                // OneSixCycleRmsAndPhasors is compared with true so that a null value counts as no
                // data, and a missing Definition also means no data.
                return Definition != null ? Definition.OneSixCycleRmsAndPhasors == true : false;
            }
        }

        /// <summary>
        /// Gets the underlying ClassifiedEvent that this view model wraps
        /// </summary>
        public ClassifiedEvent Value { get; private set; }

        /// <summary>
        /// Gets the date and time of the timestamp on the eveent, indications that it is in the local timezone
        /// </summary>
        /// <remarks>
        /// This member is used by the UI controls which don't do a good job of recognizing and respecting the DateTimeKind property
        /// </remarks>
        public DateTime MeasurementTimestampLocal
        {
            // Converts on every read, so the value follows the machine's current time zone rather
            // than one fixed when the event was loaded.
            get { return Value.MeasurementTimestampUtc.ToLocalTime(); }
        }

        /// <summary>
        /// The Monitor Definition prototype against which this event is being classified
        /// </summary>
        public MonitorDefinition Prototype { get; set; }

        /// <summary>
        /// The Meter Monitor definition or rule used to classify this event
        /// </summary>
        public MeterMonitor Definition { get; set; }

        /// <summary>
        /// The MonitorGroup to which this event "belongs"
        /// </summary>
        public MonitorGroup MonitorGroup { get; set; }

        /// <summary>
        /// The six cycle rms or phasor data points for this event, depending on the summary view
        /// </summary>
        public IList<SixthCycleDataPoint> SixCycleDataPoints { get; set; }

        /// <summary>
        /// MeterPoint object from which this event was generated, can be null
        /// </summary>
        public MeterPoint MeterPoint { get; private set; }

        /// <summary>
        /// Creates (kicks off) a sixth cycle sparkline
        /// </summary>
        /// <param name="category">The category of the sparkline</param>
        /// <param name="onSetValue">The method that will be used when the async operation is complete</param>
        private void CreateSixthCycleSparkLineAsync(SixthCycleSparkLineCategory category, Action<BitmapImage> onSetValue)
        {
            _sparklineProcessor.CreateSparkline(category, Value, ClassificationStandardType, onSetValue);
        }

        #region Sparkline Bindings

        private BitmapImage _vrmsSparkLine;
        private BitmapImage _irmsSparkLine;
        private BitmapImage _ptotalSparkLine;
        private BitmapImage _qtotalSparkLine;

        bool _isVrmsSparkLineLoaded = false;
        bool _isIrmsSparkLineLoaded = false;
        bool _isPtotalSparkLineLoaded = false;
        bool _isQtotalSparkLineLoaded = false;

        /// <summary>
        /// Gets the vrms sparkline as a PNG image from memory streamed from the server
        /// </summary>
        public BitmapImage VrmsSparkLine
        {
            get
            {
                // The flag is set before the request is made, so each image is requested at most
                // once per instance, even if the first request fails or returns nothing. After
                // that the getter returns null until the image arrives.
                if (!_isVrmsSparkLineLoaded)
                {
                    _isVrmsSparkLineLoaded = true;
                    if (ContainsSixthCycleData)
                    {
                        CreateSixthCycleSparkLineAsync(SixthCycleSparkLineCategory.Vrms, (BitmapImage img) => VrmsSparkLine = img);
                    }
                }
                return _vrmsSparkLine;
            }
            private set
            {
                if (_vrmsSparkLine != value)
                {
                    _vrmsSparkLine = value;
                    NotifyOfPropertyChange(() => VrmsSparkLine);
                }
            }
        }

        /// <summary>
        /// Gets the Irms sparkline as a PNG image from memory streamed from the server
        /// </summary>
        public BitmapImage IrmsSparkLine
        {
            get
            {
                // Events without current never request the current or power images and always bind
                // to null.
                if (!Value.HasCurrent)
                {
                    return null;
                }

                if (!_isIrmsSparkLineLoaded)
                {
                    _isIrmsSparkLineLoaded = true;
                    if (ContainsSixthCycleData)
                    {
                        CreateSixthCycleSparkLineAsync(SixthCycleSparkLineCategory.Irms, (BitmapImage img) => IrmsSparkLine = img);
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

        /// <summary>
        /// Gets the ptotal sparkline as a PNG image from memory streamed from the server
        /// </summary>
        public BitmapImage PtotalSparkLine
        {
            get
            {
                if (!Value.HasCurrent)
                {
                    return null;
                }

                if (!_isPtotalSparkLineLoaded)
                {
                    _isPtotalSparkLineLoaded = true;
                    if (ContainsSixthCycleData)
                    {
                        CreateSixthCycleSparkLineAsync(SixthCycleSparkLineCategory.Ptotal, (BitmapImage img) => PtotalSparkLine = img);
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

        /// <summary>
        /// Gets the qtotal sparkline as a PNG image from memory streamed from the server
        /// </summary>
        public BitmapImage QtotalSparkLine
        {
            get
            {
                if (!Value.HasCurrent)
                {
                    return null;
                }

                if (!_isQtotalSparkLineLoaded)
                {
                    _isQtotalSparkLineLoaded = true;
                    if (ContainsSixthCycleData)
                    {
                        CreateSixthCycleSparkLineAsync(SixthCycleSparkLineCategory.Qtotal, (BitmapImage img) => QtotalSparkLine = img);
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

        #endregion
    }

    internal class SparklineProcessor
    {
        public SparklineProcessor()
        {
            // Leaves two cores free for the UI and the rest of the client, with a minimum of one
            // worker. For example, 4 cores give 2 workers, and 2 or fewer cores give 1.
            _processorCount = Environment.ProcessorCount - 2;
            if (_processorCount < 1)
            {
                _processorCount = 1;
            }

            _sparklineProcessingThreads = new Thread[_processorCount];
        }

        internal void CreateSparkline(SixthCycleSparkLineCategory category, ClassifiedEvent Value, ClassificationStandardType classificationStandardType, Action<BitmapImage> onSetValue)
        {
            lock (_workQueue)
            {
                // Once every worker is running, new items are only enqueued. A worker that has
                // stopped for lack of work is restarted by the next request, because its slot is
                // null again.
                if (_runningCount < _processorCount)
                {
                    Start();
                }
                _workQueue.Enqueue(new QueueItem()
                {
                    ClassificationStandardType = classificationStandardType,
                    Category = category,
                    CEvent = Value,
                    SetAction = onSetValue
                });
            }
        }

        /// <summary>
        /// Called under the _workQueue lock. Only empty slots get a thread, so a slot is never
        /// started twice.
        /// </summary>
        void Start()
        {
            for (int a = 0; a < _processorCount; a++)
            {
                if (_sparklineProcessingThreads[a] == null)
                {
                    _sparklineProcessingThreads[a] = new Thread(SparklineProcessorThread);
                    _sparklineProcessingThreads[a].Name = "Sparkline processor " + a;
                    // The slot index is passed to the thread so that it can clear its own slot
                    // when it exits.
                    _sparklineProcessingThreads[a].Start(a);
                    _runningCount++;
                }
            }
        }

        class QueueItem
        {
            public ClassifiedEvent CEvent;
            public SixthCycleSparkLineCategory Category;
            public ClassificationStandardType ClassificationStandardType;
            public Action<BitmapImage> SetAction;
        }

        #region Work queue for sparkline generation

        private Queue<QueueItem> _workQueue = new Queue<QueueItem>();
        private Thread[] _sparklineProcessingThreads;
        private int _processorCount = 0;
        private int _runningCount = 0;

        private void SparklineProcessorThread(object state)
        {
            try
            {
                //initial state
                int threadID = (int)state;
                // Counts consecutive empty polls. At 100 ms each, 100 empty polls means about 10
                // seconds of idling before the thread exits.
                int emptyCount = 0;

                while (true)
                {
                    QueueItem item = null;

                    //lock (queue and get 1 item)
                    lock (_workQueue)
                    {
                        // The lock is held only long enough to take one item, so other workers and
                        // producers are not blocked while a web call runs.
                        if (_workQueue.Count > 0)
                        {
                            item = _workQueue.Dequeue();
                        }
                    }

                    if (item == null)
                    {
                        emptyCount++;
                        Thread.Sleep(100);

                        //if we waited too long (10 seconds) and nothing was there, then shut-er-down
                        if (emptyCount == 100)
                        {
                            break;
                        }
                        //try again to get an item
                        continue;
                    }
                    //if we are here, then there is an item to work on
                    emptyCount = 0; //reset the wait counter

                    // Each worker handles one web call at a time. It blocks until the completion
                    // callback signals, which limits the number of concurrent requests to the
                    // worker count.
                    var waitHandle = new ManualResetEvent(false);
                    new Osprey.Common.Framework.WebServiceResult<MeterPointEventServiceClient, CreateSixthCycleSparkLineCompletedEventArgs>(
                             s => s.CreateSixthCycleSparkLineAsync(item.ClassificationStandardType, item.CEvent, item.Category),
                             e =>
                             {
                                 // The handle is set first, so the worker moves on right away and
                                 // the image is decoded later on the UI thread.
                                 waitHandle.Set();
                                 if (e.Result != null && e.Result.Length > 0)
                                 {
                                     // BitmapImage must be created and given its source on the UI
                                     // thread.
                                     Execute.OnUIThread(() =>
                                     {
                                         var img = new BitmapImage();
                                         img.SetSource(new MemoryStream(e.Result));
                                         item.SetAction(img);
                                     });
                                 }
                             }
                         ).Execute(null);
                    waitHandle.WaitOne();
                }

                // The slot is released under the same lock that CreateSparkline uses, so a
                // producer sees a consistent running count.
                lock (_workQueue)
                {
                    _sparklineProcessingThreads[threadID] = null;
                    _runningCount--;
                }

            }
            catch (Exception ex)
            {
                // An exception ends this thread; its slot is released and _runningCount lowered so
                // that a later request can start a new worker.
                Logger.Log(ex, LogLevel.Error, "An error occurred in SparklineProcessorThread: " + ex.Message);
                lock (_workQueue)
                {
                    _sparklineProcessingThreads[(int)state] = null;
                    _runningCount--;
                }
            }
        }
        #endregion
    }
}
