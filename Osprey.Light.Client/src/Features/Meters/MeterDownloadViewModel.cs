/*
 * Holds the download settings for the active meter and schedules downloads of its data through web
 * service calls. The constructor subscribes to the meter point registry, the client service and
 * this object's own property changes, and fills the row-count lists offered for each data type.
 * Activation hooks the new meter's Connected changes and loads its meter points. LoadDataSegments
 * loads segments for the chosen point and picks the first one, which sets the date range. Download
 * turns the type, stats, size and mode flags into one DataDownloadSettings and runs a coroutine,
 * with the workspace controls disabled until it completes. The Can* flags all derive from
 * CanDownload and are re-raised together by NotifyMeterChanged whenever the meter, its connection
 * or the client's task list changes.
 */
using Caliburn.Micro;
using Osprey.Common.DataContracts;
using DownloadSettings = Osprey.Common.DataContracts.Constants.DownloadSettings;
using Osprey.Common.Framework;
using Osprey.Common.Interfaces.Services;
using Osprey.Light.Client.Assets.Resources;
using Osprey.Light.Client.Features.Meters.Interfaces;
using Osprey.Light.Client.Features.MeterPoints;
using Osprey.Light.Client.Features.Other;
using Osprey.Light.Client.Features.Shell;
using Osprey.Light.Client.Framework;
using Osprey.Light.Client.Interfaces;
using Osprey.Light.Client.Services;
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using System.Windows.Threading;

namespace Osprey.Light.Client.Features.Meters
{
    /// <summary>
    /// MEF exports this under the "Download.Detail" contract with a non-shared policy, so each
    /// import gets a new instance with its own selection state, timer and event subscriptions.
    /// </summary>
    [Export("Download.Detail", typeof(MeterDownloadViewModel))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public class MeterDownloadViewModel : DetailViewPart<Meter>, IMeterDownloadViewModel
    {
        #region Variables and defaults

        /// <summary>
        /// Backing field for AllDataTypes, which the IsAllDataTypesSelected setter keeps equal to
        /// that flag. It starts true to match _isAllDataTypesSelected.
        /// </summary>
        private bool _allDataTypes = true;
        /// <summary>
        /// Starts true while every per-type flag starts false. This is the state the type setters
        /// fall back to when the last type is unticked.
        /// </summary>
        private bool _isAllDataTypesSelected = true;
        private bool _isStatsSelected = false;
        /// <summary>
        /// The three sub-stat flags and _isDownloadAllStats start true together. This matches the
        /// setters' rule that all three enabled means "all stats".
        /// </summary>
        private bool _isEnableTenMinuteDailyStats = true;
        private bool _isEnableThreeSecDailyStats = true;
        private bool _isEnableThreeSecHourlyStats = true;
        private bool _isDownloadAllStats = true;

        #endregion Variables and defaults

        #region Constructor

        /// <summary>
        /// MEF supplies the aggregator, registry and client service. The registry and client
        /// service events subscribed here stay attached to this instance's handlers.
        /// </summary>
        [ImportingConstructor]
        public MeterDownloadViewModel(IEventAggregator events, MeterPointRegistry meterPointRegistry, OspreyClientService ospreyClientService)
            : base(events)
        {
            // The registry is stored before its events are hooked, because both handlers read
            // MeterPointRegistry.
            MeterPointRegistry = meterPointRegistry;
            MeterPointRegistry.ActiveMeterPointChangedEvent += MeterPointRegistry_ActiveMeterPointChangedEvent;
            MeterPointRegistry.PropertyChanged += MeterPointRegistry_PropertyChanged;

            // The default range is now to a day ahead until a segment is chosen.
            StartDate = DateTime.Now;
            // Both dates are local times. They are converted to UTC only when a selective download
            // or segment range is sent to the service.
            EndDate = DateTime.Now.AddDays(1);
            // The activation handler moves the Connected handler to the newly active meter and
            // reloads its meter points. It runs on each activation, not only the first.
            ActivationProcessed += MeterDownloadViewModel_ActivationProcessed;
            DisplayName = ApplicationStrings.DownloadData_DisplayName;

            // Assigning through the property stores a copy. ConditionallyAdd then reads the
            // property back and adds to that stored copy, so the items added are the ones bindings
            // see. The order of the calls is the display order, from the slow preset to the very
            // fast one.
            EventsSizes = new BindableCollection<DownloadSizeModel>();
            ConditionallyAdd(EventsSizes, DownloadSettings.MaxPQEventsSlow);
            ConditionallyAdd(EventsSizes, DownloadSettings.MaxPQEventsMedium);
            ConditionallyAdd(EventsSizes, DownloadSettings.MaxPQEventsFast);
            ConditionallyAdd(EventsSizes, DownloadSettings.MaxPQEventsVeryFast);

            TrendsSizes = new BindableCollection<DownloadSizeModel>();
            ConditionallyAdd(TrendsSizes, DownloadSettings.MaxTrendSlow);
            ConditionallyAdd(TrendsSizes, DownloadSettings.MaxTrendMedium);
            ConditionallyAdd(TrendsSizes, DownloadSettings.MaxTrendFast);
            ConditionallyAdd(TrendsSizes, DownloadSettings.MaxTrendVeryFast);
            // A fixed option is added after the four presets. ConditionallyAdd skips it when one
            // of the presets already has the same row count.
            ConditionallyAdd(TrendsSizes, 5000);

            SynchroPhasorsSizes = new BindableCollection<DownloadSizeModel>();
            ConditionallyAdd(SynchroPhasorsSizes, DownloadSettings.MaxPhasorsSlow);
            ConditionallyAdd(SynchroPhasorsSizes, DownloadSettings.MaxPhasorsMedium);
            ConditionallyAdd(SynchroPhasorsSizes, DownloadSettings.MaxPhasorsFast);
            ConditionallyAdd(SynchroPhasorsSizes, DownloadSettings.MaxPhasorsVeryFast);
            // A fixed option is added after the phasor presets and, like the trend one, is dropped
            // when a preset equals it.
            ConditionallyAdd(SynchroPhasorsSizes, 86400);

            FrequencySizes = new BindableCollection<DownloadSizeModel>();
            ConditionallyAdd(FrequencySizes, DownloadSettings.MaxFrequencySlow);
            ConditionallyAdd(FrequencySizes, DownloadSettings.MaxFrequencyMedium);
            ConditionallyAdd(FrequencySizes, DownloadSettings.MaxFrequencyFast);
            ConditionallyAdd(FrequencySizes, DownloadSettings.MaxFrequencyVeryFast);

            ContWavesSizes = new BindableCollection<DownloadSizeModel>();
            ConditionallyAdd(ContWavesSizes, DownloadSettings.MaxContWavesSlow);
            ConditionallyAdd(ContWavesSizes, DownloadSettings.MaxContWavesMedium);
            ConditionallyAdd(ContWavesSizes, DownloadSettings.MaxContWavesFast);
            ConditionallyAdd(ContWavesSizes, DownloadSettings.MaxContWavesVeryFast);

            BillingSizes = new BindableCollection<DownloadSizeModel>();
            ConditionallyAdd(BillingSizes, DownloadSettings.MaxBillingSlow);
            ConditionallyAdd(BillingSizes, DownloadSettings.MaxBillingMedium);
            ConditionallyAdd(BillingSizes, DownloadSettings.MaxBillingFast);
            ConditionallyAdd(BillingSizes, DownloadSettings.MaxBillingVeryFast);

            LogsSizes = new BindableCollection<DownloadSizeModel>();
            ConditionallyAdd(LogsSizes, DownloadSettings.MaxSysLogEventsSlow);
            ConditionallyAdd(LogsSizes, DownloadSettings.MaxSysLogEventsMedium);
            ConditionallyAdd(LogsSizes, DownloadSettings.MaxSysLogEventsFast);
            ConditionallyAdd(LogsSizes, DownloadSettings.MaxSysLogEventsVeryFast);

            // The service is kept because CanDownload reads its Tasks list. Its
            // DownloadingMetersChanged event ends the scheduling countdown for the active meter.
            _clientService = ospreyClientService;
            _clientService.DownloadingMetersChanged += ClientService_DownloadingMetersChanged;

            // Listening to this object's own changes lets a new ActiveItem, raised by the base
            // class, refresh every Can flag through NotifyMeterChanged.
            PropertyChanged += MeterDownloadViewModel_PropertyChanged;

            // The timer ticks once per second and drives the scheduling timeout countdown.
            _timer.Interval = new TimeSpan(0, 0, 0, 1);
            // Each tick either counts down or, at zero, stops the timer and warns. The timer ticks
            // only after Start is called.
            _timer.Tick += Timer_Tick;
        }

        #endregion Constructor

        #region PropertyChanged

        /// <summary>
        /// Makes ActiveItem follow the registry's active meter point and rebuilds the harmonics
        /// panels when the meters or points they depend on change.
        /// </summary>
        private void MeterPointRegistry_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            //Meter A & Meter B Harmonics
            if (e.PropertyName == PropertyHelper.GetPropertyName(() => MeterPointRegistry.ActiveMeterPoint))
            {
                // A null active meter point leaves ActiveItem unchanged.
                if (MeterPointRegistry.ActiveMeterPoint != null)
                {
                    // The meter that owns the newly active point becomes the item this view
                    // downloads from.
                    ActiveItem = MeterPointRegistry.FindMeterForMeterPoint(MeterPointRegistry.ActiveMeterPoint);
                }
            }

            // Harmonics are rebuilt on any change to connection, active meter, active meter point
            // or online state.
            if (e.PropertyName == "Connected" || e.PropertyName == PropertyHelper.GetPropertyName(() => MeterPointRegistry.ActiveMeter) || e.PropertyName == PropertyHelper.GetPropertyName(() => MeterPointRegistry.ActiveMeterPoint) || e.PropertyName == PropertyHelper.GetPropertyName(() => MeterPointRegistry.HasOnlineMeterPoints))
            {
                // The harmonics panels list only points that are attached and connected, so any of
                // these changes can add or remove channel A or B.
                PopulateHarmonics();
            }
        }

        #endregion PropertyChanged

        #region properties

        /// <summary>
        /// Choosing a point makes the loaded segments stale. They are cleared in place rather than
        /// replaced, so the bound list object stays the same and the notification makes bindings
        /// re-read it.
        /// </summary>
        public int SelectedMeterPointId
        {
            get
            {
                return _selectedMeterPointId;
            }
            set
            {
                _selectedMeterPointId = value;
                // Segments is null before any load, after a failed load, and while
                // RefreshMeterPointsAsync resets it.
                if (Segments != null)
                {
                    Segments.Clear();
                }

                NotifyOfPropertyChange(() => Segments);
                NotifyOfPropertyChange(() => SelectedMeterPointId);

                // Both flags require a positive id, so they change with it.
                NotifyOfPropertyChange(() => CanLoadDataSegments);
                NotifyOfPropertyChange(() => CanPerformDownload);
            }
        }

        /// <summary>
        /// The chosen segment sets the date range that a targeted download sends.
        /// </summary>
        public DataSegment SelectedSegment
        {
            get
            {
                return _selectedSegment;
            }
            set
            {
                _selectedSegment = value;
                NotifyOfPropertyChange(() => SelectedSegment);
                // Clearing the selection resets StartDate to now but leaves EndDate unchanged.
                StartDate = _selectedSegment != null ? _selectedSegment.TimestampLocal : DateTime.Now;

                if (Segments != null && _selectedSegment != null)
                {
                    // The end date is the start of the first later segment in list order, or now
                    // when none is later. This relies on Segments being ordered by time.
                    var subSegments = Segments.Where(s => s.TimestampUtc > _selectedSegment.TimestampUtc);
                    // Example: with segments at 10:00, 11:00 and 12:00, choosing 10:00 sets
                    // StartDate 10:00 and EndDate 11:00. Choosing 12:00 sets StartDate 12:00 and
                    // EndDate now. The comparison uses UTC timestamps, but the dates are set from
                    // the local ones.
                    if (subSegments.Any())
                    {
                        EndDate = subSegments.First().TimestampLocal;
                    }
                    else
                    {
                        EndDate = DateTime.Now;
                    }
                }
            }
        }

        /// <summary>
        /// Backing field for SelectedSegment. It is null until RefreshSegmentsAsync picks one.
        /// </summary>
        private DataSegment _selectedSegment;

        /// <summary>
        /// Only RefreshMeterPointsAsync and RefreshSegmentsAsync set this, through the private
        /// setter. IsSegmentsGridVisible is computed from it, so callers raise that name
        /// themselves.
        /// </summary>
        public IList<DataSegment> Segments

        {
            get
            {
                return _segments;
            }
            private set
            {
                // ToList makes a new list, but it holds the same DataSegment objects. The end
                // times written by RefreshSegmentsAsync before the assignment are kept.
                _segments = value != null ? value.ToList() : null;
                NotifyOfPropertyChange(() => Segments);
            }
        }

        private DateTime _startDate;

        private DateTime _endDate;

        /// <summary>
        /// Meter points of the active meter as last returned by the service. Selection and the
        /// Single lookups work on this list.
        /// </summary>
        private IList<MeterPoint> _meterPoints;

        private IList<DataSegment> _segments;

        private bool _isTrendsSelected;

        private bool _isEventsSelected;

        private bool _isLogsSelected;

        /// <summary>
        /// Client service used for its task list and its DownloadingMetersChanged event. It is set
        /// once in the constructor.
        /// </summary>
        private OspreyClientService _clientService;

        private bool _isFrequencySelected;

        private bool _isBillingSelected;

        private bool _isSynchroPhasorsSelected;

        private bool _isOscillationPhasorsSelected;

        private bool _isContWavesSelected;

        /// <summary>
        /// The Single lookups in Download, LoadDataSegments and the no-segments alert all need
        /// SelectedMeterPointId to match exactly one entry here.
        /// </summary>
        public IList<MeterPoint> MeterPoints

        {
            get { return _meterPoints; }
            private set
            {
                _meterPoints = value;
                NotifyOfPropertyChange(() => MeterPoints);
            }
        }

        /// <summary>
        /// Local date sent, after conversion to UTC, by ApplyOnInstrument. It defaults to today at
        /// midnight through its field initializer.
        /// </summary>
        public DateTime HighwaterMarkDate
        {
            get
            {
                return _highwaterMarkDate;
            }
            set
            {
                _highwaterMarkDate = value;
                NotifyOfPropertyChange(() => HighwaterMarkDate);
            }
        }

        /// <summary>
        /// No check keeps StartDate before EndDate. The SelectedSegment setter is what keeps them
        /// in order.
        /// </summary>
        public DateTime StartDate
        {
            get { return _startDate; }
            set
            {
                _startDate = value;
                NotifyOfPropertyChange(() => StartDate);
            }
        }

        public DateTime EndDate
        {
            get { return _endDate; }
            set
            {
                _endDate = value;
                NotifyOfPropertyChange(() => EndDate);
            }
        }

        /// <summary>
        /// Set once in the constructor. The harmonics and active-point handlers all read this
        /// registry.
        /// </summary>
        public MeterPointRegistry MeterPointRegistry { get; private set; }

        /// <summary>
        /// The non-shared import gives this instance its own busy watcher. Each AddWatch below is
        /// paired with a RemoveWatch in the matching service callback or timeout.
        /// </summary>
        [Import(RequiredCreationPolicy = CreationPolicy.NonShared)]
        public IBusyWatcher Busy { get; set; }

        /// <summary>
        /// Kept equal to IsAllDataTypesSelected by the branches of that setter. It has no side
        /// effects of its own.
        /// </summary>
        public bool AllDataTypes
        {
            get { return _allDataTypes; }
            set
            {
                _allDataTypes = value;
                NotifyOfPropertyChange(() => AllDataTypes);
            }
        }

        /// <summary>
        /// This is the base gate that most Can* flags build on. Example: if Tasks holds a
        /// DownloadingData task whose serial equals the active meter's, this is false even though
        /// the meter is connected.
        /// </summary>
        public bool CanDownload
        {
            get
            {
                // A download is blocked while this meter already has a download or telemetry task
                // queued. A null task list counts as none.
                var canDownload = ActiveItem != null && ActiveItem.Connected &&
                                  (_clientService.Tasks == null || !_clientService.Tasks
                                  .Any(t => (t.TaskType == TaskType.DownloadingData || t.TaskType == TaskType.DownloadingTelemetry) &&
                                  t.MeterSerialNumber == ActiveItem.SerialNumber));
                return canDownload;
            }
        }

        /// <summary>
        /// Telemetry also needs a non-legacy instrument, so legacy meters never enable it.
        /// </summary>
        public bool CanDownloadTelemetry
        {
            get
            {
                // Unlike CanDownload, this does not check for a null task list.
                return ActiveItem != null && ActiveItem.Connected && IsNextGenInstrument &&
                       !_clientService.Tasks.Any(t => (t.TaskType == TaskType.DownloadingData || t.TaskType == TaskType.DownloadingTelemetry) &&
                                                      t.MeterSerialNumber == ActiveItem.SerialNumber);
            }
        }

        /// <summary>
        /// Example: with every type unticked, setting this to false ticks all nine types. Each type
        /// setter then calls back with false, which the guard ignores because the value is already
        /// false.
        /// </summary>
        public bool IsAllDataTypesSelected
        {
            get { return _isAllDataTypesSelected; }
            set
            {
                if (_isAllDataTypesSelected != value)
                {
                    _isAllDataTypesSelected = value;

                    // Leaving "all types" with nothing ticked ticks every type. This keeps the
                    // state from ever being "not all and none". Each type setter calls back here,
                    // but the inequality guard stops the recursion.
                    if (!_isAllDataTypesSelected)
                    {
                        // The last term reads the field directly where the others use properties.
                        // Both give the same value.
                        if (!IsStatsSelected && !IsTrendsSelected && !IsEventsSelected && !IsSynchroPhasorsSelected && !IsOscillationPhasorsSelected && !IsBillingSelected &&
                            !IsFrequencySelected && !IsLogsSelected && !_isContWavesSelected)
                        {
                            IsTrendsSelected = true;
                            IsStatsSelected = true;
                            IsEventsSelected = true;
                            IsLogsSelected = true;
                            IsSynchroPhasorsSelected = true;
                            IsOscillationPhasorsSelected = true;
                            IsFrequencySelected = true;
                            IsBillingSelected = true;
                            IsContWavesSelected = true;
                        }
                        AllDataTypes = false;
                    }
                    else
                    {
                        // Ticking "all types" clears each type. When the last type clears, its
                        // setter sets this to true, which is already true, so nothing runs again.
                        IsTrendsSelected = false;
                        IsStatsSelected = false;
                        IsEventsSelected = false;
                        IsLogsSelected = false;
                        IsSynchroPhasorsSelected = false;
                        IsOscillationPhasorsSelected = false;
                        IsFrequencySelected = false;
                        IsBillingSelected = false;
                        IsContWavesSelected = false;
                        AllDataTypes = true;
                    }

                    // This can fire only on the false branch when at least one type other than
                    // trends stays ticked. In the true branch the flag is true, and if every type
                    // was just ticked then trends is true.
                    if (!IsTrendsSelected && !IsAllDataTypesSelected)
                    {
                        IsDownloadTenMinuteTrendsOnly = false;
                    }

                    NotifyOfPropertyChange(() => IsAllDataTypesSelected);
                    NotifyOfPropertyChange(() => CanDownloadStats);
                    NotifyOfPropertyChange(() => CanSpecifyReadCount);
                }
            }
        }

        /// <summary>
        /// Trends also control, in Download, whether frequency bands are fetched and the
        /// ten-minute-only trend option.
        /// </summary>
        public bool IsTrendsSelected
        {
            get { return _isTrendsSelected; }
            set
            {
                if (_isTrendsSelected != value)
                {
                    _isTrendsSelected = value;

                    // Ticking any single type ends "all types". Unticking the last one turns "all
                    // types" back on. Every type setter repeats this pair of rules.
                    if (_isTrendsSelected)
                    {
                        // Example: with "all types" on, ticking trends runs the false branch of
                        // IsAllDataTypesSelected. Trends is now ticked, so nothing else is ticked,
                        // and AllDataTypes becomes false. Only trends ends up selected.
                        IsAllDataTypesSelected = false;
                    }
                    if (!_isStatsSelected && !_isTrendsSelected && !_isEventsSelected && !_isBillingSelected && !_isFrequencySelected &&
                        !_isSynchroPhasorsSelected && !_isOscillationPhasorsSelected && !_isLogsSelected && !_isContWavesSelected)
                    {
                        IsAllDataTypesSelected = true;
                    }
                    // The ten-minute-only trend option makes sense only while trends are
                    // downloaded, so it is cleared when they are not.
                    if (!_isTrendsSelected && !IsAllDataTypesSelected)
                    {
                        IsDownloadTenMinuteTrendsOnly = false;
                    }

                    // CanDownloadStats is raised here because it reads IsAllDataTypesSelected,
                    // which the nested calls above may have changed.
                    NotifyOfPropertyChange(() => CanDownloadStats);
                    NotifyOfPropertyChange(() => IsTrendsSelected);
                    NotifyOfPropertyChange(() => CanSpecifyReadCount);
                }
            }
        }

        /// <summary>
        /// Same pair of rules as IsTrendsSelected. CanPerformDownload is also raised, because a
        /// ticked stats type lets a download go ahead with IsDownloadAll off.
        /// </summary>
        public bool IsStatsSelected
        {
            get { return _isStatsSelected; }
            set
            {
                if (_isStatsSelected != value)
                {
                    _isStatsSelected = value;
                    if (_isStatsSelected)
                    {
                        IsAllDataTypesSelected = false;
                    }
                    if (!_isStatsSelected && !_isTrendsSelected && !_isEventsSelected && !_isBillingSelected && !_isFrequencySelected &&
                        !_isSynchroPhasorsSelected && !_isOscillationPhasorsSelected && !_isLogsSelected && !_isContWavesSelected)
                    {
                        IsAllDataTypesSelected = true;
                    }

                    NotifyOfPropertyChange(() => CanDownloadStats);
                    NotifyOfPropertyChange(() => IsStatsSelected);
                    // CanPerformDownload depends on IsStatsSelected when the download is not
                    // targeted and neither RMS-only nor harmonics-only is set.
                    NotifyOfPropertyChange(() => CanPerformDownload);
                }
            }
        }

        /// <summary>
        /// Same pair of rules as IsTrendsSelected. Apart from itself, only CanSpecifyReadCount is
        /// raised.
        /// </summary>
        public bool IsFrequencySelected
        {
            get { return _isFrequencySelected; }
            set
            {
                if (_isFrequencySelected != value)
                {
                    _isFrequencySelected = value;
                    if (_isFrequencySelected)
                    {
                        IsAllDataTypesSelected = false;
                    }
                    if (!_isStatsSelected && !_isTrendsSelected && !_isEventsSelected && !_isBillingSelected && !_isFrequencySelected &&
                        !_isSynchroPhasorsSelected && !_isOscillationPhasorsSelected && !_isLogsSelected && !_isContWavesSelected)
                    {
                        IsAllDataTypesSelected = true;
                    }
                    NotifyOfPropertyChange(() => IsFrequencySelected);
                    NotifyOfPropertyChange(() => CanSpecifyReadCount);
                }
            }
        }

        /// <summary>
        /// Same pair of rules as IsTrendsSelected. Download copies it into GetBilling when "all
        /// types" is off.
        /// </summary>
        public bool IsBillingSelected
        {
            get { return _isBillingSelected; }
            set
            {
                if (_isBillingSelected != value)
                {
                    _isBillingSelected = value;
                    if (_isBillingSelected)
                    {
                        IsAllDataTypesSelected = false;
                    }
                    if (!_isStatsSelected && !_isTrendsSelected && !_isEventsSelected && !_isBillingSelected && !_isFrequencySelected &&
                        !_isSynchroPhasorsSelected && !_isOscillationPhasorsSelected && !_isLogsSelected && !_isContWavesSelected)
                    {
                        IsAllDataTypesSelected = true;
                    }
                    NotifyOfPropertyChange(() => IsBillingSelected);
                    NotifyOfPropertyChange(() => CanSpecifyReadCount);
                }
            }
        }

        /// <summary>
        /// Same pair of rules as IsTrendsSelected. Row counts for this type are shared with
        /// oscillation phasors.
        /// </summary>
        public bool IsSynchroPhasorsSelected
        {
            get { return _isSynchroPhasorsSelected; }
            set
            {
                if (_isSynchroPhasorsSelected != value)
                {
                    _isSynchroPhasorsSelected = value;
                    if (_isSynchroPhasorsSelected)
                    {
                        IsAllDataTypesSelected = false;
                    }
                    if (!_isStatsSelected && !_isTrendsSelected && !_isEventsSelected && !_isBillingSelected && !_isFrequencySelected &&
                        !_isSynchroPhasorsSelected && !_isOscillationPhasorsSelected && !_isLogsSelected && !_isContWavesSelected)
                    {
                        IsAllDataTypesSelected = true;
                    }
                    NotifyOfPropertyChange(() => IsSynchroPhasorsSelected);
                    NotifyOfPropertyChange(() => CanSpecifyReadCount);
                }
            }
        }

        /// <summary>
        /// Same pair of rules as IsTrendsSelected. It shares the synchro phasor size list and row
        /// count.
        /// </summary>
        public bool IsOscillationPhasorsSelected
        {
            get { return _isOscillationPhasorsSelected; }
            set
            {
                if (_isOscillationPhasorsSelected != value)
                {
                    _isOscillationPhasorsSelected = value;
                    if (_isOscillationPhasorsSelected)
                    {
                        IsAllDataTypesSelected = false;
                    }
                    if (!_isStatsSelected && !_isTrendsSelected && !_isEventsSelected && !_isBillingSelected && !_isFrequencySelected &&
                        !_isSynchroPhasorsSelected && !_isOscillationPhasorsSelected && !_isLogsSelected && !_isContWavesSelected)
                    {
                        IsAllDataTypesSelected = true;
                    }
                    NotifyOfPropertyChange(() => IsOscillationPhasorsSelected);
                    NotifyOfPropertyChange(() => CanSpecifyReadCount);
                }
            }
        }

        /// <summary>
        /// Same pair of rules as IsTrendsSelected. Download copies it into GetContWaves.
        /// </summary>
        public bool IsContWavesSelected
        {
            get { return _isContWavesSelected; }
            set
            {
                if (_isContWavesSelected != value)
                {
                    _isContWavesSelected = value;
                    if (_isContWavesSelected)
                    {
                        IsAllDataTypesSelected = false;
                    }
                    if (!_isStatsSelected && !_isTrendsSelected && !_isEventsSelected && !_isBillingSelected && !_isFrequencySelected &&
                        !_isSynchroPhasorsSelected && !_isOscillationPhasorsSelected && !_isLogsSelected && !_isContWavesSelected)
                    {
                        IsAllDataTypesSelected = true;
                    }
                    NotifyOfPropertyChange(() => IsContWavesSelected);
                    NotifyOfPropertyChange(() => CanSpecifyReadCount);
                }
            }
        }

        /// <summary>
        /// Same pair of rules as IsTrendsSelected. In Download this one flag also turns on blocks
        /// and hyper waves.
        /// </summary>
        public bool IsEventsSelected
        {
            get { return _isEventsSelected; }
            set
            {
                if (_isEventsSelected != value)
                {
                    _isEventsSelected = value;
                    if (_isEventsSelected)
                    {
                        IsAllDataTypesSelected = false;
                    }
                    if (!_isStatsSelected && !_isTrendsSelected && !_isEventsSelected && !_isBillingSelected && !_isFrequencySelected &&
                    !_isSynchroPhasorsSelected && !_isOscillationPhasorsSelected && !_isLogsSelected && !_isContWavesSelected)
                    {
                        IsAllDataTypesSelected = true;

                    }
                    NotifyOfPropertyChange(() => IsEventsSelected);
                    NotifyOfPropertyChange(() => CanSpecifyReadCount);
                }
            }
        }

        /// <summary>
        /// Same pair of rules as IsTrendsSelected. HandleBruteForceSelection sets this to false
        /// when brute force is accepted, and CanSelectLogs is false while brute force stays on.
        /// </summary>
        public bool IsLogsSelected
        {
            get { return _isLogsSelected; }
            set
            {
                if (_isLogsSelected != value)
                {
                    _isLogsSelected = value;
                    if (_isLogsSelected)
                    {
                        IsAllDataTypesSelected = false;
                    }
                    if (!_isStatsSelected && !_isTrendsSelected && !_isEventsSelected && !_isBillingSelected && !_isFrequencySelected &&
                        !_isSynchroPhasorsSelected && !_isOscillationPhasorsSelected && !_isLogsSelected && !_isContWavesSelected)
                    {
                        IsAllDataTypesSelected = true;
                    }
                    NotifyOfPropertyChange(() => IsLogsSelected);
                    NotifyOfPropertyChange(() => CanSpecifyReadCount);
                }
            }
        }

        private bool _isDownloadTenMinuteTrendsOnly;

        /// <summary>
        /// Sent as DisableHFTrends. The trend and "all types" setters clear it when trends leave
        /// the selection.
        /// </summary>
        public bool IsDownloadTenMinuteTrendsOnly
        {
            get { return _isDownloadTenMinuteTrendsOnly; }
            set
            {
                if (_isDownloadTenMinuteTrendsOnly != value)
                {
                    _isDownloadTenMinuteTrendsOnly = value;
                    NotifyOfPropertyChange(() => IsDownloadTenMinuteTrendsOnly);
                }
            }
        }

        private bool _disableBlockDelay;

        /// <summary>
        /// Passed to DataDownloadSettings unchanged.
        /// </summary>
        public bool DisableBlockDelay
        {
            get { return _disableBlockDelay; }
            set
            {
                if (_disableBlockDelay != value)
                {
                    _disableBlockDelay = value;
                    NotifyOfPropertyChange(() => DisableBlockDelay);
                }
            }
        }

        private bool _isDownloadOnlyHarmonics;

        /// <summary>
        /// Sent as GetHarmonicsOnly. Either this or RMS-only is enough for CanPerformDownload when
        /// IsDownloadAll is off.
        /// </summary>
        public bool IsDownloadOnlyHarmonics
        {
            get { return _isDownloadOnlyHarmonics; }
            set
            {
                if (_isDownloadOnlyHarmonics != value)
                {
                    _isDownloadOnlyHarmonics = value;
                    NotifyOfPropertyChange(() => IsDownloadOnlyHarmonics);
                    NotifyOfPropertyChange(() => CanPerformDownload);
                }
            }
        }

        private bool _isDownloadOnlyRMS;

        /// <summary>
        /// Sent as DisableHarmonics. In the per-type branch of Download it also stops frequency
        /// bands from being fetched along with trends.
        /// </summary>
        public bool IsDownloadOnlyRMS
        {
            get { return _isDownloadOnlyRMS; }
            set
            {
                if (_isDownloadOnlyRMS != value)
                {
                    _isDownloadOnlyRMS = value;
                    NotifyOfPropertyChange(() => IsDownloadOnlyRMS);
                    NotifyOfPropertyChange(() => CanPerformDownload);
                }
            }
        }

        /// <summary>
        /// The sub-stat options are read by Download only when stats are fetched and "all stats" is
        /// off.
        /// </summary>
        public bool IsEnableTenMinuteDailyStats
        {
            get { return _isEnableTenMinuteDailyStats; }
            set
            {
                if (_isEnableTenMinuteDailyStats != value)
                {
                    _isEnableTenMinuteDailyStats = value;
                    // When all three sub-stats are enabled again, the "all stats" flag is set
                    // directly on the field to avoid the setter's cascade. Disabling one sub-stat
                    // does not clear the "all" flag.
                    if (_isEnableTenMinuteDailyStats && _isEnableThreeSecDailyStats && _isEnableThreeSecHourlyStats)
                    {
                        _isDownloadAllStats = true;
                    }

                    // IsDownloadAllStats is raised even when it did not change, so the "all stats"
                    // checkbox re-reads the field that may have been set directly above.
                    NotifyOfPropertyChange(() => IsDownloadAllStats);
                    NotifyOfPropertyChange(() => IsEnableTenMinuteDailyStats);
                    NotifyOfPropertyChange(() => IsEnableSubSelectStats);
                    NotifyOfPropertyChange(() => CanPerformDownload);
                }
            }
        }

        /// <summary>
        /// Same rule as the ten-minute option. Enabling the last disabled sub-stat sets the "all
        /// stats" field directly.
        /// </summary>
        public bool IsEnableThreeSecDailyStats
        {
            get { return _isEnableThreeSecDailyStats; }
            set
            {
                if (_isEnableThreeSecDailyStats != value)
                {
                    _isEnableThreeSecDailyStats = value;
                    if (_isEnableTenMinuteDailyStats && _isEnableThreeSecDailyStats && _isEnableThreeSecHourlyStats)
                    {
                        _isDownloadAllStats = true;
                    }
                    NotifyOfPropertyChange(() => IsDownloadAllStats);
                    NotifyOfPropertyChange(() => IsEnableThreeSecDailyStats);
                    NotifyOfPropertyChange(() => IsEnableSubSelectStats);
                    NotifyOfPropertyChange(() => CanPerformDownload);
                }
            }
        }

        /// <summary>
        /// Example: stats ticked and downloadable with "all stats" off gives true, so the three
        /// sub-stat checkboxes can be changed. Turning "all stats" on makes this false.
        /// </summary>
        public bool IsEnableSubSelectStats
        {
            get { return CanDownloadStats && !IsDownloadAllStats; }
        }

        /// <summary>
        /// Stats count as selected either ticked on their own or through "all types".
        /// </summary>
        public bool CanDownloadStats
        {
            get { return CanDownload && (IsAllDataTypesSelected || IsStatsSelected); }
        }

        /// <summary>
        /// Same rule as the other two sub-stat options.
        /// </summary>
        public bool IsEnableThreeSecHourlyStats
        {
            get { return _isEnableThreeSecHourlyStats; }
            set
            {
                if (_isEnableThreeSecHourlyStats != value)
                {
                    _isEnableThreeSecHourlyStats = value;
                    if (_isEnableTenMinuteDailyStats && _isEnableThreeSecDailyStats && _isEnableThreeSecHourlyStats)
                    {
                        _isDownloadAllStats = true;
                    }

                    NotifyOfPropertyChange(() => IsDownloadAllStats);
                    NotifyOfPropertyChange(() => IsEnableThreeSecHourlyStats);
                    NotifyOfPropertyChange(() => IsEnableSubSelectStats);
                    NotifyOfPropertyChange(() => CanPerformDownload);
                }
            }
        }

        /// <summary>
        /// In this class, only CanPerformDownload reads this flag.
        /// </summary>
        public bool IsDownloadAll
        {
            get { return _isDownloadAll; }
            set
            {
                if (_isDownloadAll != value)
                {
                    _isDownloadAll = value;
                    NotifyOfPropertyChange(() => IsDownloadAll);
                    NotifyOfPropertyChange(() => CanPerformDownload);
                }
            }
        }

        /// <summary>
        /// When "all stats" is set, the sub-stat flags are not read by Download.
        /// </summary>
        public bool IsDownloadAllStats
        {
            get { return _isDownloadAllStats; }
            set
            {
                if (_isDownloadAllStats != value)
                {
                    _isDownloadAllStats = value;
                    // Turning "all stats" on re-enables every sub-stat through the fields. Turning
                    // it off keeps their current values.
                    if (_isDownloadAllStats)
                    {
                        _isEnableTenMinuteDailyStats = true;
                        _isEnableThreeSecDailyStats = true;
                        _isEnableThreeSecHourlyStats = true;
                    }
                    NotifyOfPropertyChange(() => IsDownloadAllStats);
                    NotifyOfPropertyChange(() => IsEnableTenMinuteDailyStats);
                    NotifyOfPropertyChange(() => IsEnableThreeSecDailyStats);
                    NotifyOfPropertyChange(() => IsEnableThreeSecHourlyStats);
                    NotifyOfPropertyChange(() => CanPerformDownload);
                    NotifyOfPropertyChange(() => IsEnableSubSelectStats);
                }
            }
        }

        /// <summary>
        /// Starts true, so CanPerformDownload allows a download by default once CanDownload holds.
        /// </summary>
        private bool _isDownloadAll = true;

        private bool _isOverrideDownloadSize;

        /// <summary>
        /// Download reads the row counts only while this is on. With it off, the service gets no
        /// manual sizes.
        /// </summary>
        public bool IsOverrideDownloadSize
        {
            get { return _isOverrideDownloadSize; }
            set
            {
                if (_isOverrideDownloadSize != value)
                {
                    _isOverrideDownloadSize = value;
                    // Without an override the row counts go to 0. With one, they start at the
                    // small presets. ContWavesSelectedRows is not reset here.
                    if (!_isOverrideDownloadSize)
                    {
                        // Through that setter, 0 events also sets blocks to 0 and hyper waves to
                        // the medium limit, because 0 matches no preset.
                        EventsSelectedRows = 0;
                        TrendsSelectedRows = 0;
                        SynchroPhasorsSelectedRows = 0;
                        OscillationPhasorsSelectedRows = 0;
                        FrequencySelectedRows = 0;
                        BillingSelectedRows = 0;
                        LogsSelectedRows = 0;
                    }
                    else
                    {
                        // Presets are applied through the row setters, so the events preset also
                        // picks the matching block and hyper wave limits.
                        SmallDefaults();
                    }
                    NotifyOfPropertyChange(() => IsOverrideDownloadSize);
                }
            }
        }

        /// <summary>
        /// Since the selection setters never leave both "all types" and every type off, this in
        /// practice follows CanDownload.
        /// </summary>
        public bool CanSpecifyReadCount
        {
            get
            {
                return CanDownload &&
                   ((IsAllDataTypesSelected || IsEventsSelected || IsTrendsSelected || IsStatsSelected || IsSynchroPhasorsSelected ||
                     IsOscillationPhasorsSelected || IsBillingSelected || IsFrequencySelected || IsLogsSelected) ||
                     IsContWavesSelected);
            }
        }

        private bool _isTargetedDownload;

        /// <summary>
        /// Switches Download to the selective path, which sends the chosen meter point and the date
        /// range.
        /// </summary>
        public bool IsTargetedDownload
        {
            get { return _isTargetedDownload; }
            set
            {
                if (_isTargetedDownload != value)
                {
                    _isTargetedDownload = value;
                    NotifyOfPropertyChange(() => IsTargetedDownload);
                    NotifyOfPropertyChange(() => CanPerformDownload);
                }
            }
        }

        /// <summary>
        /// Example: with CanDownload true, not targeted, IsDownloadAll off, neither RMS-only nor
        /// harmonics-only, and stats unticked, the result is false. Ticking stats makes it true.
        /// </summary>
        public bool CanPerformDownload
        {
            get
            {
                if (CanDownload)
                {
                    if (IsTargetedDownload)
                    {
                        // A targeted download needs a chosen meter point. Ids are treated as
                        // positive, and 0 means none.
                        return SelectedMeterPointId > 0;
                    }
                    else if (!IsDownloadAll && (!IsDownloadOnlyRMS && !IsDownloadOnlyHarmonics) && !IsStatsSelected)
                    {
                        return false;
                    }

                    return true;
                }

                return false;
            }
        }

        /// <summary>
        /// Settings are shown only for instruments that are not legacy, or when no meter is active.
        /// </summary>
        public bool IsSettingsVisible
        {
            get { return IsNextGenInstrument; }
        }

        /// <summary>
        /// IsLegacyInstrument is read from the active meter on each get. A change to it is seen
        /// only when NotifyMeterChanged raises the dependent names.
        /// </summary>
        public bool IsNextGenInstrument
        {
            get
            {
                // With no active meter, the instrument counts as next-gen.
                if (ActiveItem != null && ActiveItem.IsLegacyInstrument)
                {
                    return false;
                }
                else
                {
                    return true;
                }
            }
        }

        private BindableCollection<DownloadSizeModel> _eventsSizes;

        public BindableCollection<DownloadSizeModel> EventsSizes
        {
            get { return _eventsSizes; }
            set
            {
                // The setter stores a copy, so later changes to the passed collection are not
                // seen.
                _eventsSizes = new BindableCollection<DownloadSizeModel>(value);
                NotifyOfPropertyChange(() => EventsSizes);
            }
        }

        /// <summary>
        /// Events row count as last set. Blocks and hyper waves are derived from it in the setter.
        /// </summary>
        private int _eventsSelectedRows;

        /// <summary>
        /// Set only by the EventsSelectedRows setter and sent as MaxBlockRowsOnLoad.
        /// </summary>
        private int _blocksSelectedRows;

        /// <summary>
        /// Set only by the EventsSelectedRows setter and sent as MaxHyperWaveRowsOnLoad.
        /// </summary>
        private int _hyperWavesSelectedRows;

        public int EventsSelectedRows
        {
            get { return _eventsSelectedRows; }
            set
            {
                _eventsSelectedRows = value;

                // Blocks and hyper waves have no selectors of their own. They follow the events
                // row count, so a preset events value picks the matching preset pair. Any other
                // value, including 0 when override is turned off, copies the events count into
                // blocks and uses the medium hyper wave limit.
                if (_eventsSelectedRows == DownloadSettings.MaxPQEventsSlow)
                {
                    _blocksSelectedRows = DownloadSettings.MaxBlocksSlow;
                    _hyperWavesSelectedRows = DownloadSettings.MaxHyperWavesSlow;
                }
                else if (_eventsSelectedRows == DownloadSettings.MaxPQEventsMedium)
                {
                    _blocksSelectedRows = DownloadSettings.MaxBlocksMedium;
                    _hyperWavesSelectedRows = DownloadSettings.MaxHyperWavesMedium;
                }
                else if (_eventsSelectedRows == DownloadSettings.MaxPQEventsFast)
                {
                    _blocksSelectedRows = DownloadSettings.MaxBlocksFast;
                    _hyperWavesSelectedRows = DownloadSettings.MaxHyperWavesFast;
                }
                else if (_eventsSelectedRows == DownloadSettings.MaxPQEventsVeryFast)
                {
                    _blocksSelectedRows = DownloadSettings.MaxBlocksVeryFast;
                    _hyperWavesSelectedRows = DownloadSettings.MaxHyperWavesVeryFast;
                }
                else
                {
                    // Example: an events count that matches no preset gives blocks the same count
                    // and hyper waves the medium preset.
                    _blocksSelectedRows = _eventsSelectedRows;
                    _hyperWavesSelectedRows = DownloadSettings.MaxHyperWavesMedium;
                }

                NotifyOfPropertyChange(() => EventsSelectedRows);
            }
        }

        private BindableCollection<DownloadSizeModel> _trendsSizes;

        /// <summary>
        /// Same copy-on-set rule as EventsSizes.
        /// </summary>
        public BindableCollection<DownloadSizeModel> TrendsSizes
        {
            get { return _trendsSizes; }
            set
            {
                _trendsSizes = new BindableCollection<DownloadSizeModel>(value);
                NotifyOfPropertyChange(() => TrendsSizes);
            }
        }

        private int _trendsSelectedRows;

        /// <summary>
        /// Also fixes the frequency band row count, which Download derives as a third of this
        /// value.
        /// </summary>
        public int TrendsSelectedRows
        {
            get { return _trendsSelectedRows; }
            set
            {
                _trendsSelectedRows = value;
                NotifyOfPropertyChange(() => TrendsSelectedRows);
            }
        }

        private BindableCollection<DownloadSizeModel> _synchroPhasorsSizes;

        /// <summary>
        /// This field also backs OscillationPhasorsSizes, so both names are raised on any set.
        /// </summary>
        public BindableCollection<DownloadSizeModel> SynchroPhasorsSizes
        {
            get { return _synchroPhasorsSizes; }
            set
            {
                _synchroPhasorsSizes = new BindableCollection<DownloadSizeModel>(value);
                NotifyOfPropertyChange(() => SynchroPhasorsSizes);
                NotifyOfPropertyChange(() => OscillationPhasorsSizes);
            }
        }

        /// <summary>
        /// Oscillation phasors share the synchro phasor size list and row count. Setting either one
        /// notifies both names.
        /// </summary>
        public BindableCollection<DownloadSizeModel> OscillationPhasorsSizes
        {
            get { return _synchroPhasorsSizes; }
            set
            {
                _synchroPhasorsSizes = new BindableCollection<DownloadSizeModel>(value);
                NotifyOfPropertyChange(() => OscillationPhasorsSizes);
                NotifyOfPropertyChange(() => SynchroPhasorsSizes);
            }
        }

        private BindableCollection<DownloadSizeModel> _frequencySizes;

        /// <summary>
        /// Same copy-on-set rule as EventsSizes.
        /// </summary>
        public BindableCollection<DownloadSizeModel> FrequencySizes
        {
            get { return _frequencySizes; }
            set
            {
                _frequencySizes = new BindableCollection<DownloadSizeModel>(value);
                NotifyOfPropertyChange(() => FrequencySizes);
            }
        }

        private BindableCollection<DownloadSizeModel> _contWavesSizes;

        /// <summary>
        /// Same copy-on-set rule as EventsSizes.
        /// </summary>
        public BindableCollection<DownloadSizeModel> ContWavesSizes
        {
            get { return _contWavesSizes; }
            set
            {
                _contWavesSizes = new BindableCollection<DownloadSizeModel>(value);
                NotifyOfPropertyChange(() => ContWavesSizes);
            }
        }

        private BindableCollection<DownloadSizeModel> _billingSizes;

        /// <summary>
        /// Same copy-on-set rule as EventsSizes.
        /// </summary>
        public BindableCollection<DownloadSizeModel> BillingSizes
        {
            get { return _billingSizes; }
            set
            {
                _billingSizes = new BindableCollection<DownloadSizeModel>(value);
                NotifyOfPropertyChange(() => BillingSizes);
            }
        }

        private int _synchroPhasorsSelectedRows;

        /// <summary>
        /// This field also backs OscillationPhasorsSelectedRows. Download sends the value once, as
        /// MaxPhasorRowsOnLoad.
        /// </summary>
        public int SynchroPhasorsSelectedRows
        {
            get { return _synchroPhasorsSelectedRows; }
            set
            {
                _synchroPhasorsSelectedRows = value;
                NotifyOfPropertyChange(() => OscillationPhasorsSelectedRows);
                NotifyOfPropertyChange(() => SynchroPhasorsSelectedRows);
            }
        }

        /// <summary>
        /// Alias of SynchroPhasorsSelectedRows over the same field. Setting it also changes the
        /// synchro phasor count.
        /// </summary>
        public int OscillationPhasorsSelectedRows
        {
            get { return _synchroPhasorsSelectedRows; }
            set
            {
                _synchroPhasorsSelectedRows = value;
                NotifyOfPropertyChange(() => SynchroPhasorsSelectedRows);
                NotifyOfPropertyChange(() => OscillationPhasorsSelectedRows);
            }
        }

        private int _contWavesSelectedRows;

        private int _frequencySelectedRows;

        private int _billingSelectedRows;

        /// <summary>
        /// Set by the preset methods and sent as MaxContWaveRowsOnLoad.
        /// </summary>
        public int ContWavesSelectedRows
        {
            get { return _contWavesSelectedRows; }
            set
            {
                _contWavesSelectedRows = value;
                NotifyOfPropertyChange(() => ContWavesSelectedRows);
            }
        }

        /// <summary>
        /// Sent as MaxFrequencyRowsOnLoad while override is on.
        /// </summary>
        public int FrequencySelectedRows
        {
            get { return _frequencySelectedRows; }
            set
            {
                _frequencySelectedRows = value;
                NotifyOfPropertyChange(() => FrequencySelectedRows);
            }
        }

        /// <summary>
        /// Sent as MaxBillingRowsOnLoad while override is on.
        /// </summary>
        public int BillingSelectedRows
        {
            get { return _billingSelectedRows; }
            set
            {
                _billingSelectedRows = value;
                NotifyOfPropertyChange(() => BillingSelectedRows);
            }
        }

        private BindableCollection<DownloadSizeModel> _logsSizes;

        /// <summary>
        /// Same copy-on-set rule as EventsSizes.
        /// </summary>
        public BindableCollection<DownloadSizeModel> LogsSizes
        {
            get { return _logsSizes; }
            set
            {
                _logsSizes = new BindableCollection<DownloadSizeModel>(value);
                NotifyOfPropertyChange(() => LogsSizes);
            }
        }

        private int _logsSelectedRows;

        /// <summary>
        /// Sent as MaxSysLogEventsRowsOnLoad while override is on.
        /// </summary>
        public int LogsSelectedRows
        {
            get { return _logsSelectedRows; }
            set
            {
                _logsSelectedRows = value;
                NotifyOfPropertyChange(() => LogsSelectedRows);
            }
        }

        /// <summary>
        /// Loading needs a connected meter with no download queued and a chosen point. A positive
        /// id is taken as chosen.
        /// </summary>
        public bool CanLoadDataSegments
        {
            get { return CanDownload && SelectedMeterPointId > 0; }
        }

        /// <summary>
        /// This is computed, so code that changes Segments must raise this name itself. The refresh
        /// coroutines do so.
        /// </summary>
        public bool IsSegmentsGridVisible
        {
            get { return Segments != null && Segments.Any(); }
        }

        private string _busyMessage;

        /// <summary>
        /// Set just before each AddWatch, so the busy text names the operation being scheduled.
        /// </summary>
        public string BusyMessage
        {
            get { return _busyMessage; }
            set
            {
                _busyMessage = value;
                NotifyOfPropertyChange(() => BusyMessage);
            }
        }

        private bool _isBruteForceDownload;

        public bool IsBruteForceDownload
        {
            get { return _isBruteForceDownload; }
            set
            {
                if (_isBruteForceDownload != value)
                {
                    // Only turning brute force on asks for confirmation. Turning it off is applied
                    // at once in the else branch.
                    if (value)
                    {
                        // The flag changes only inside the confirm callbacks. Accepting sets it
                        // and clears logs and size override. Declining restores false and
                        // re-notifies so the bound checkbox unticks. The notify below runs before
                        // either callback.
                        TelerikWindowManager.Confirm(
                            ApplicationStrings.Warning,
                            ApplicationStrings.DownloadData_BruteForce_Message,
                            () => { _isBruteForceDownload = true; HandleBruteForceSelection(); },
                            () =>
                            {
                                _isBruteForceDownload = false;
                                NotifyOfPropertyChange(() => IsBruteForceDownload);
                                HandleBruteForceSelection();
                            });
                    }
                    else
                    {
                        // Turning off only refreshes CanSelectLogs and CanOverrideDownloadSize.
                        // Logs and override stay as they are.
                        _isBruteForceDownload = value;
                        HandleBruteForceSelection();
                    }

                    NotifyOfPropertyChange(() => IsBruteForceDownload);
                }
            }
        }

        /// <summary>
        /// Logs cannot be picked while brute force is on.
        /// </summary>
        public bool CanSelectLogs
        {
            get { return CanDownload && !IsBruteForceDownload; }
        }

        /// <summary>
        /// Manual sizes cannot be set while brute force is on.
        /// </summary>
        public bool CanOverrideDownloadSize
        {
            get { return CanDownload && !IsBruteForceDownload; }
        }

        /// <summary>
        /// Zero means no meter point is chosen. CanPerformDownload and CanLoadDataSegments test for
        /// a positive id.
        /// </summary>
        private int _selectedMeterPointId;

        /// <summary>
        /// Seconds left before the scheduling timeout warning. Timer_Tick decrements it.
        /// </summary>
        private int _countdownTimeout;

        /// <summary>
        /// Start value of the countdown in one-second ticks.
        /// </summary>
        private readonly int _scheduleTimeout = 10;

        #endregion properties

        #region METER A/B HARMONICS
        /// <summary>
        /// METER A/B HARMONICS
        /// </summary>
        private MeterPointSelectedHarmonicsViewModel _meterPointAHarmonics;

        /// <summary>
        /// Panel for channel A. PopulateHarmonics replaces it with a new instance each time it
        /// finds the channel A point.
        /// </summary>
        public MeterPointSelectedHarmonicsViewModel MeterPointAHarmonics
        {
            get { return _meterPointAHarmonics; }
            set
            {
                _meterPointAHarmonics = value;
                NotifyOfPropertyChange(() => MeterPointAHarmonics);
            }
        }

        private MeterPointSelectedHarmonicsViewModel _meterPointBHarmonics;

        public MeterPointSelectedHarmonicsViewModel MeterPointBHarmonics
        {
            get { return _meterPointBHarmonics; }
            set
            {
                _meterPointBHarmonics = value;
                NotifyOfPropertyChange(() => MeterPointBHarmonics);
            }
        }

        private bool _meterPointAHarmonicsInitialized;

        /// <summary>
        /// These setters do not raise ShowHarmonics. PopulateHarmonics raises it after both flags
        /// have settled.
        /// </summary>
        public bool MeterPointAHarmonicsInitialized
        {
            get { return _meterPointAHarmonicsInitialized; }
            set
            {
                _meterPointAHarmonicsInitialized = value;
                NotifyOfPropertyChange(() => MeterPointAHarmonicsInitialized);
            }
        }

        private bool _meterPointBHarmonicsInitialized;

        public bool MeterPointBHarmonicsInitialized
        {
            get { return _meterPointBHarmonicsInitialized; }
            set
            {
                _meterPointBHarmonicsInitialized = value;
                NotifyOfPropertyChange(() => MeterPointBHarmonicsInitialized);
            }
        }

        /// <summary>
        /// Harmonics are shown when either channel has a panel for an attached and connected point.
        /// </summary>
        public bool ShowHarmonics
        {
            get
            {
                return MeterPointAHarmonicsInitialized || MeterPointBHarmonicsInitialized;
            }
        }

        #endregion

        #region methods
        /// <summary>
        /// The settings object is built in stages: data types, then manual sizes, then pass-through
        /// flags, then stats. The coroutine is started last.
        /// </summary>
        public void Download()
        {
            DataDownloadSettings dataDownload;

            // With "all types" the constructor argument alone chooses the types, and no Get flag
            // is set here.
            if (IsAllDataTypesSelected)
            {
                dataDownload = new DataDownloadSettings(true);
            }
            else
            {
                dataDownload = new DataDownloadSettings(false);

                // Events also bring blocks and, below, hyper waves, so one checkbox drives three
                // data types.
                dataDownload.GetPQEvents = dataDownload.GetBlocks = IsEventsSelected;
                dataDownload.GetTrends = IsTrendsSelected;
                dataDownload.GetStats = IsStatsSelected;
                // Frequency bands follow the trends selection but are skipped when only RMS is
                // wanted.
                dataDownload.GetFreqBands = IsTrendsSelected && !IsDownloadOnlyRMS;
                dataDownload.GetSysLogEvents = IsLogsSelected;
                dataDownload.GetSynchroPhasors = IsSynchroPhasorsSelected;
                dataDownload.GetOscillationPhasors = IsOscillationPhasorsSelected;
                dataDownload.GetFrequencies = IsFrequencySelected;
                dataDownload.GetContWaves = IsContWavesSelected;
                dataDownload.GetBilling = IsBillingSelected;
                dataDownload.GetHyperWaves = IsEventsSelected;
            }
            // Without the override, the Max*RowsOnLoad values and ManualRetrievalSpeed are left at
            // whatever the settings constructor sets.
            if (IsOverrideDownloadSize)
            {
                dataDownload.ManualRetrievalSpeed = true;
                dataDownload.MaxPQEventsRowsOnLoad = EventsSelectedRows;
                dataDownload.MaxBlockRowsOnLoad = _blocksSelectedRows;
                dataDownload.MaxHyperWaveRowsOnLoad = _hyperWavesSelectedRows;
                dataDownload.MaxTrendRowsOnLoad = TrendsSelectedRows;
                dataDownload.MaxPhasorRowsOnLoad = SynchroPhasorsSelectedRows;
                dataDownload.MaxContWaveRowsOnLoad = ContWavesSelectedRows;
                dataDownload.MaxFrequencyRowsOnLoad = FrequencySelectedRows;
                // Frequency band rows are tied to the trend row count rather than having their own
                // selector. Integer division drops the remainder, so 1000 trend rows give 333 band
                // rows, and fewer than 3 give 0.
                dataDownload.MaxFreqBandRowsOnLoad = TrendsSelectedRows / 3;
                dataDownload.MaxSysLogEventsRowsOnLoad = LogsSelectedRows;
                dataDownload.MaxBillingRowsOnLoad = BillingSelectedRows;
            }

            // These flags are copied whether or not "all types" is selected.
            dataDownload.DisableHFTrends = IsDownloadTenMinuteTrendsOnly;
            dataDownload.DisableBlockDelay = DisableBlockDelay;
            dataDownload.DisableHarmonics = IsDownloadOnlyRMS;
            dataDownload.GetHarmonicsOnly = IsDownloadOnlyHarmonics;
            dataDownload.IsBruteForceDownload = IsBruteForceDownload;
            // Harmonic stat options are always sent as off from this view.
            dataDownload.DisableHarmonicStats = false;
            dataDownload.GetHarmonicStatsOnly = false;

            // With all stats wanted, all three Disable flags are set to true. This is the opposite
            // of the per-type branch below, where a checked type gives false. Keep the two
            // branches in step with whatever DataDownloadSettings reads from them before changing
            // either.
            if (IsDownloadAllStats && dataDownload.GetStats)
            {
                dataDownload.DisableTenMinuteDailyStats = true;
                dataDownload.DisableThreeSecDailyStats = true;
                dataDownload.DisableThreeSecHourlyStats = true;
            }
            else if (dataDownload.GetStats)
            {
                dataDownload.DisableTenMinuteDailyStats = !IsEnableTenMinuteDailyStats;
                dataDownload.DisableThreeSecDailyStats = !IsEnableThreeSecDailyStats;
                dataDownload.DisableThreeSecHourlyStats = !IsEnableThreeSecHourlyStats;
            }

            // Controls stay disabled until the coroutine completes. EnableControls runs on both
            // success and failure.
            DisableControls();

            if (IsTargetedDownload)
            {
                // Single throws unless exactly one loaded meter point has the selected id.
                DownloadSelectiveAsync(ActiveItem, MeterPoints.Single(m => m.Id == SelectedMeterPointId),
                    StartDate, EndDate, dataDownload).Run(coroutine_Completed: (s, e) => EnableControls());
            }
            else
            {
                // A full download sends no meter point or dates. Controls are re-enabled when the
                // coroutine completes.
                DownloadAsync(ActiveItem, dataDownload).Run(coroutine_Completed: (s, e) => EnableControls());
            }
        }

        /// <summary>
        /// Schedules a telemetry download for the active meter. CanDownloadTelemetry guards it.
        /// </summary>
        public void DownloadTelemetry()
        {
            BusyMessage = ApplicationStrings.DownloadData_Scheduling_Telemetry;
            // The watch is removed in the service callback below.
            Busy.AddWatch(false, 20000);

            DisableControls();

            // Unlike Download, controls are re-enabled inside the service callback.
            new WebServiceResult(s => s.DownloadMeterTelemetryData(ClientService.Id, ActiveItem.Id),
                            e =>
                            {
                                EnableControls();

                                Busy.RemoveWatch();
                                if (ErrorHelper.EnsureExecuteOK(e))
                                {
                                    NotifyMeterChanged();
                                }
                            }).BeginExecute();
        }

        private void RestartTimer()
        {
            // The countdown counts seconds through the one-second timer, so the warning fires
            // after about 10 ticks.
            _countdownTimeout = _scheduleTimeout;
            _timer.Start();
        }

        /// <summary>
        /// Oscillation phasors pick up the same value, because they share the synchro phasor row
        /// count.
        /// </summary>
        public void SmallDefaults()
        {
            EventsSelectedRows = DownloadSettings.MaxPQEventsSlow;
            TrendsSelectedRows = DownloadSettings.MaxTrendSlow;
            SynchroPhasorsSelectedRows = DownloadSettings.MaxPhasorsSlow;
            FrequencySelectedRows = DownloadSettings.MaxFrequencySlow;
            ContWavesSelectedRows = DownloadSettings.MaxContWavesSlow;
            LogsSelectedRows = DownloadSettings.MaxSysLogEventsSlow;
            BillingSelectedRows = DownloadSettings.MaxBillingSlow;
        }

        /// <summary>
        /// Events at the medium preset also select the medium block and hyper wave limits.
        /// </summary>
        public void MediumDefaults()
        {
            EventsSelectedRows = DownloadSettings.MaxPQEventsMedium;
            TrendsSelectedRows = DownloadSettings.MaxTrendMedium;
            SynchroPhasorsSelectedRows = DownloadSettings.MaxPhasorsMedium;
            ContWavesSelectedRows = DownloadSettings.MaxContWavesMedium;
            FrequencySelectedRows = DownloadSettings.MaxFrequencyMedium;
            LogsSelectedRows = DownloadSettings.MaxSysLogEventsMedium;
            BillingSelectedRows = DownloadSettings.MaxBillingMedium;
        }

        /// <summary>
        /// Events at the fast preset also select the fast block and hyper wave limits.
        /// </summary>
        public void LargeDefaults()
        {
            EventsSelectedRows = DownloadSettings.MaxPQEventsFast;
            TrendsSelectedRows = DownloadSettings.MaxTrendFast;
            SynchroPhasorsSelectedRows = DownloadSettings.MaxPhasorsFast;
            FrequencySelectedRows = DownloadSettings.MaxFrequencyFast;
            ContWavesSelectedRows = DownloadSettings.MaxContWavesFast;
            LogsSelectedRows = DownloadSettings.MaxSysLogEventsFast;
            BillingSelectedRows = DownloadSettings.MaxBillingFast;
        }

        /// <summary>
        /// Events at the very fast preset also select the very fast block and hyper wave limits.
        /// </summary>
        public void VeryLargeDefaults()
        {
            EventsSelectedRows = DownloadSettings.MaxPQEventsVeryFast;
            TrendsSelectedRows = DownloadSettings.MaxTrendVeryFast;
            SynchroPhasorsSelectedRows = DownloadSettings.MaxPhasorsVeryFast;
            FrequencySelectedRows = DownloadSettings.MaxFrequencyVeryFast;
            LogsSelectedRows = DownloadSettings.MaxSysLogEventsVeryFast;
            BillingSelectedRows = DownloadSettings.MaxBillingVeryFast;
            ContWavesSelectedRows = DownloadSettings.MaxContWavesVeryFast;
        }

        /// <summary>
        /// Single throws unless the selected id is in MeterPoints. CanLoadDataSegments only checks
        /// that the id is positive.
        /// </summary>
        public void LoadDataSegments()
        {
            RefreshSegmentsAsync(MeterPoints.Single(m => m.Id == SelectedMeterPointId)).Run();
        }

        /// <summary>
        /// After the user confirms, the service is asked to set the meter's data high water marks
        /// to the chosen date.
        /// </summary>
        public void ApplyOnInstrument()
        {
            // The date is shown with its default ToString format. No action is passed for
            // declining.
            TelerikWindowManager.Confirm("Confirm", string.Format("This will force downloading of any new data to commence on {0}, which may result in data being either being re-downloaded and/or missed.\r\n\r\nAre you sure want to continue?", HighwaterMarkDate.ToString()), () =>
            {
                BusyMessage = ApplicationStrings.DownloadData_ChangeHighWaterMarks_BusyMessage;
                Busy.AddWatch(false, 20000);

                // The chosen local date is converted to UTC before it is sent.
                new WebServiceResult(
                    s => s.SetMeterDataHighwaterMarks(ActiveItem.Id, HighwaterMarkDate.ToUniversalTime()),
                    e =>
                    {
                        Busy.RemoveWatch();

                        if (ErrorHelper.EnsureExecuteOK(e))
                            TelerikWindowManager.Alert(ApplicationStrings.Done,
                                string.Format(ApplicationStrings.DownloadData_ChangeHighWaterMarks_Success_Message, ActiveItem.SerialNumber),
                                ApplicationStrings.OkButton);
                    }).BeginExecute();
            }, null);
        }

        /// <summary>
        /// Forwards to the channel A panel built by PopulateHarmonics.
        /// </summary>
        public void ChangeHarmonicMaskA()
        {
            MeterPointAHarmonics.ChangeHarmonicMask();
        }

        /// <summary>
        /// Forwards to the channel B panel built by PopulateHarmonics.
        /// </summary>
        public void ChangeHarmonicMaskB()
        {
            MeterPointBHarmonics.ChangeHarmonicMask();
        }

        #endregion methods

        #region private functions
        /// <summary>
        /// Runs after every change of the brute force flag, including a declined confirmation.
        /// </summary>
        private void HandleBruteForceSelection()
        {
            // Brute force excludes log downloads and manual sizes, so both are switched off and
            // their Can flags are refreshed.
            if (IsBruteForceDownload)
            {
                IsLogsSelected = false;
                IsOverrideDownloadSize = false;
            }

            NotifyOfPropertyChange(() => CanSelectLogs);
            NotifyOfPropertyChange(() => CanOverrideDownloadSize);
        }

        /// <summary>
        /// The meter whose PropertyChanged currently has the handler attached, so it can be
        /// detached on the next activation.
        /// </summary>
        private Meter PreviousActiveItem { get; set; }

        /// <summary>
        /// The handler is moved from the previous meter to the new one, so the Connected changes of
        /// a meter that is no longer active stop refreshing this view.
        /// </summary>
        private void MeterDownloadViewModel_ActivationProcessed(object sender, ActivationProcessedEventArgs e)
        {
            if (PreviousActiveItem != null)
            {
                PreviousActiveItem.PropertyChanged -= ActiveItem_PropertyChanged;
            }

            PreviousActiveItem = ActiveItem;

            if (ActiveItem != null)
            {
                ActiveItem.PropertyChanged += ActiveItem_PropertyChanged;
            }

            // A null ActiveItem clears MeterPoints. Otherwise the points are loaded and the first
            // one is selected.
            RefreshMeterPointsAsync(ActiveItem).Run();
            NotifyMeterChanged();
        }

        /// <summary>
        /// Only Connected matters here. It changes every Can flag through CanDownload.
        /// </summary>
        private void ActiveItem_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == PropertyHelper.GetPropertyName(() => ActiveItem.Connected))
            {
                NotifyMeterChanged();
            }
        }

        /// <summary>
        /// A coroutine with a single service call. The coroutine completes after the callback has
        /// run, and Download then re-enables controls.
        /// </summary>
        private IEnumerable<IResult> DownloadAsync(Meter meter, DataDownloadSettings dataDownload)
        {
            BusyMessage = ApplicationStrings.DownloadData_Scheduling_New;
            Busy.AddWatch(false, 20000);

            // On success the Can flags are refreshed, since the service's task list may now block
            // another download for this meter.
            yield return new WebServiceResult(s => s.DownloadMeterData(ClientService.Id, meter.Id, dataDownload),
                                              e =>
                                              {
                                                  Busy.RemoveWatch();
                                                  if (ErrorHelper.EnsureExecuteOK(e))
                                                  {
                                                      NotifyMeterChanged();
                                                  }
                                              });
        }

        /// <summary>
        /// Like DownloadAsync, but it also sends the meter point name and the date range as UTC.
        /// </summary>
        private IEnumerable<IResult> DownloadSelectiveAsync(Meter meter, MeterPoint meterPoint, DateTime startDate, DateTime endDate, DataDownloadSettings dataDownload)
        {
            BusyMessage = ApplicationStrings.DownloadData_Scheduling_Selective;
            Busy.AddWatch(false, 20000);

            // The _startDate and _endDate fields are sent here, not the startDate and endDate
            // parameters. The values used are whatever the fields hold when the service call runs.
            yield return new WebServiceResult(s => s.DownloadSelectiveMeterData(ClientService.Id, meter.Id, meterPoint.Name,
                                                                                _startDate.ToUniversalTime(), _endDate.ToUniversalTime(), dataDownload),
                                              e =>
                                              {
                                                  Busy.RemoveWatch();
                                                  if (ErrorHelper.EnsureExecuteOK(e))
                                                  {
                                                      NotifyMeterChanged();
                                                  }
                                              });
        }

        /// <summary>
        /// Runs on each activation, so the meter point list and selection always belong to the
        /// current meter.
        /// </summary>
        private IEnumerable<IResult> RefreshMeterPointsAsync(Meter meter)
        {
            if (meter != null)
            {
                // The rest of this coroutine runs only after the result arrives and sets
                // MeterPoints. A failed call leaves MeterPoints null, and the selection below is
                // then skipped.
                yield return new WebServiceResult<List<MeterPoint>>(s => s.GetMeterMeterPoints(meter.Id),
                                                                    e => MeterPoints = ErrorHelper.EnsureExecuteOK(e) ? e.Result : null);

                if (MeterPoints != null && MeterPoints.Count > 0)
                {
                    // The first meter point is picked by default. Its setter clears Segments, and
                    // setting Segments to null afterwards hides the grid until segments are loaded
                    // again.
                    SelectedMeterPointId = MeterPoints[0].Id;
                    Segments = null;
                    NotifyOfPropertyChange(() => IsSegmentsGridVisible);
                }
            }
            else
            {
                // With no meter there are no points. Segments and the selected id are left as they
                // were.
                MeterPoints = null;
            }
        }

        /// <summary>
        /// The service is asked only when the meter is connected and a point is given. Otherwise
        /// the segment list is cleared.
        /// </summary>
        private IEnumerable<IResult> RefreshSegmentsAsync(MeterPoint meterPoint)
        {
            if (ActiveItem != null && ActiveItem.Connected && meterPoint != null)
            {
                BusyMessage = ApplicationStrings.DownloadData_LoadingSegments;
                Busy.AddWatch(false, 20000);

                yield return new WebServiceResult<List<DataSegment>>(s => s.ListSegmentsForMeter(ActiveItem.Id, meterPoint.Name),
                                                                     e =>
                                                                     {
                                                                         Busy.RemoveWatch();
                                                                         if (ErrorHelper.EnsureExecuteOK(e))
                                                                         {
                                                                             if (e.Result != null && e.Result.Any())
                                                                             {
                                                                                 // No end timestamps are provided in the table. This block populates them locally for display / informational purposes.
                                                                                 DataSegment lastSeenInversedSegment = null;
                                                                                 // Segments are walked newest first, so each
                                                                                 // segment's end is the start of the next newer one.
                                                                                 // Example: starts 10:00, 11:00, 12:00 give ends
                                                                                 // 11:00, 12:00 and 12:00, because the newest segment
                                                                                 // has nothing after it and ends where it starts.
                                                                                 foreach (var currentSegment in e.Result.OrderByDescending(c => c.TimestampLocal))
                                                                                 {
                                                                                     if (lastSeenInversedSegment != null)
                                                                                     {
                                                                                         currentSegment.EndTimestampLocal = lastSeenInversedSegment.TimestampLocal;
                                                                                     }
                                                                                     else
                                                                                     {
                                                                                         currentSegment.EndTimestampLocal = currentSegment.TimestampLocal;
                                                                                     }
                                                                                     lastSeenInversedSegment = currentSegment;
                                                                                 }
                                                                             }
                                                                             // The list is stored even when empty, so an empty
                                                                             // result shows the alert below instead of leaving
                                                                             // old segments.
                                                                             Segments = e.Result;
                                                                         }
                                                                         else
                                                                         {
                                                                             // A failed call clears the segments, and the alert
                                                                             // below then reports none found.
                                                                             Segments = null;
                                                                         }
                                                                     });

                // This runs after the callback above has set Segments. With no segments found, the
                // user is alerted with the name of the selected meter point.
                if (Segments != null && Segments.Count > 0)
                {
                    // Choosing the oldest-returned first segment also sets StartDate and EndDate
                    // through the SelectedSegment setter.
                    SelectedSegment = Segments[0];
                }
                else
                {
                    // The alert looks up the name by SelectedMeterPointId, not the meterPoint
                    // argument, so it needs that id in MeterPoints.
                    TelerikWindowManager.Alert(ApplicationStrings.ConfigurationWorkspaceViewModel_Alert,
                                               string.Format(ApplicationStrings.DownloadData_NoSegmentsFound,
                                                             MeterPoints.Single(m => m.Id == SelectedMeterPointId).Name),
                                               ApplicationStrings.OkButton);
                }

                // Raised after both branches because Segments has just been replaced.
                NotifyOfPropertyChange(() => IsSegmentsGridVisible);
            }
            else
            {
                Segments = null;
                NotifyOfPropertyChange(() => IsSegmentsGridVisible);
            }
        }
        #endregion private functions

        #region event handlers
        /// <summary>
        /// Example: starting from 10, ten ticks bring the count to 0 and the eleventh tick raises
        /// the warning, about eleven seconds after the timer starts.
        /// </summary>
        private void Timer_Tick(object sender, EventArgs e)
        {
            if (_countdownTimeout > 0)
            {
                _countdownTimeout--;
            }
            else
            {
                // The countdown ran out without a DownloadingMetersChanged for this meter, so the
                // user is warned and the busy watch is released. The lock pairs with the stop in
                // ClientService_DownloadingMetersChanged.
                lock (_object)
                {
                    // Stopping first means the warning and RemoveWatch run once per countdown.
                    _timer.Stop();
                    TelerikWindowManager.Alert(ApplicationStrings.Warning, ApplicationStrings.DownloadData_Scheduling_TimeoutWarning, ApplicationStrings.OkButton);
                    Busy.RemoveWatch();
                }
            }
        }

        private void ClientService_DownloadingMetersChanged(object sender, DownloadingMetersChangedEventArgs e)
        {
            if (ActiveItem != null && e.MeterSerialNumber == ActiveItem.SerialNumber)
            {
                // A change for the active meter means scheduling finished, so the countdown and
                // the busy watch are ended. The IsBusy check avoids removing a watch that is not
                // there.
                lock (_object)
                {
                    if (_timer.IsEnabled)
                    {
                        _timer.Stop();
                    }
                    if (Busy.IsBusy)
                    {
                        Busy.RemoveWatch();
                    }
                }
            }

            // Runs for any meter, not just the active one, because CanDownload reads the whole
            // task list.
            NotifyMeterChanged();
        }

        /// <summary>
        /// Keeps the downloads view's selected point in step with the registry's active point.
        /// </summary>
        private void MeterPointRegistry_ActiveMeterPointChangedEvent(object sender, MeterPointRegistry.ActiveMeterPointChangedEventArgs e)
        {
            // Meter points are matched by name, since the registry's point may be a different
            // instance from the ones in MeterPoints.
            if (MeterPoints != null && MeterPoints.Any(m => e.NewMeterPoint != null && m.Name == e.NewMeterPoint.Name))
            {
                // The id comes from the registry's point, not from the matching entry in
                // MeterPoints, so the two are assumed to share ids as well as names.
                SelectedMeterPointId = e.NewMeterPoint.Id;
            }
        }

        /// <summary>
        /// Sizes are added only when not already listed, so equal presets such as a fixed 5000 or
        /// 86400 matching a setting appear once.
        /// </summary>
        private void ConditionallyAdd(BindableCollection<DownloadSizeModel> collection, int rows)
        {
            // A null collection is ignored. Rows are compared by value only.
            if (collection != null && !collection.Any(d => d.Rows == rows))
            {
                collection.Add(new DownloadSizeModel(rows));
            }
        }

        /// <summary>
        /// Only ActiveItem changes are handled here. Every other name is ignored.
        /// </summary>
        private void MeterDownloadViewModel_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == PropertyHelper.GetPropertyName(() => ActiveItem))
            {
                NotifyMeterChanged();
            }
        }

        /// <summary>
        /// Example: with the active meter having attached, connected points on channels A and B,
        /// both panels are rebuilt and both flags end true. If only A remains, B's flag stays false
        /// after the reset.
        /// </summary>
        private void PopulateHarmonics()
        {
            if (MeterPointRegistry.ActiveMeter != null)
            {
                var meterPoints = MeterPointRegistry
                   .FindMeterPointsForMeter(MeterPointRegistry.ActiveMeter).Where(mp => mp.IsAttachedToInstrument && mp.Connected);

                // Both flags are cleared first so that a channel no longer attached or connected
                // stops showing. Index -1 means the point maps to neither channel.
                if (meterPoints != null && meterPoints.Any())
                {
                    MeterPointAHarmonicsInitialized = false;
                    MeterPointBHarmonicsInitialized = false;

                    foreach (var meterPoint in meterPoints)
                    {
                        // Points without a meter id are skipped, so they can never fill a channel.
                        if (meterPoint.MeterId != null)
                        {
                            int meterIndex = MeterPointRegistry.FindMeterIndexForConnectedMeterPoint(meterPoint);

                            switch (meterIndex)
                            {
                                case -1:
                                    // Do Nothing
                                    break;

                                case (int)MeterIndex.A:
                                    MeterPointAHarmonics = new MeterPointSelectedHarmonicsViewModel();
                                    MeterPointAHarmonics.MeterPoint = meterPoint;
                                    MeterPointAHarmonicsInitialized = true;
                                    break;

                                case (int)MeterIndex.B:
                                    MeterPointBHarmonics = new MeterPointSelectedHarmonicsViewModel();
                                    MeterPointBHarmonics.MeterPoint = meterPoint;
                                    MeterPointBHarmonicsInitialized = true;
                                    break;
                            }
                        }
                    }
                }
                else
                {
                    MeterPointAHarmonicsInitialized = false;
                    MeterPointBHarmonicsInitialized = false;
                }
            }
            else
            {
                MeterPointAHarmonicsInitialized = false;
                MeterPointBHarmonicsInitialized = false;
            }
            // Each flag setter has already raised its name. These repeat it and add ShowHarmonics,
            // which neither setter raises.
            NotifyOfPropertyChange(() => MeterPointAHarmonicsInitialized);
            NotifyOfPropertyChange(() => MeterPointBHarmonicsInitialized);
            NotifyOfPropertyChange(() => ShowHarmonics);
        }

        /// <summary>
        /// Every name raised here depends on the active meter, its connection or the task list
        /// through CanDownload.
        /// </summary>
        private void NotifyMeterChanged()
        {
            NotifyOfPropertyChange(() => CanDownload);
            NotifyOfPropertyChange(() => IsEnableSubSelectStats);
            NotifyOfPropertyChange(() => CanDownloadTelemetry);
            NotifyOfPropertyChange(() => CanDownloadStats);
            NotifyOfPropertyChange(() => CanPerformDownload);
            NotifyOfPropertyChange(() => CanLoadDataSegments);
            NotifyOfPropertyChange(() => CanSelectLogs);
            NotifyOfPropertyChange(() => CanOverrideDownloadSize);
            NotifyOfPropertyChange(() => CanSpecifyReadCount);
            NotifyOfPropertyChange(() => IsSettingsVisible);
        }

        private void EnableControls()
        {
            // Both view models may be absent if their casts failed, so they are checked before
            // use.
            if (_addressableSelectorVM != null)
                _addressableSelectorVM.IsEnabled = true;

            if (_addressableControlVM != null)
                _addressableControlVM.IsEnabled = true;
        }

        /// <summary>
        /// The fields are set in OnViewAttached. Before that they are null and nothing is disabled.
        /// </summary>
        private void DisableControls()
        {
            if (_addressableSelectorVM != null)
                _addressableSelectorVM.IsEnabled = false;

            if (_addressableControlVM != null)
                _addressableControlVM.IsEnabled = false;
        }

        #endregion event handlers

        #region Overrides

        /// <summary>
        /// A DispatcherTimer raises Tick on its dispatcher's thread, here the one that created the
        /// view model.
        /// </summary>
        private DispatcherTimer _timer = new DispatcherTimer();
        /// <summary>
        /// Lock shared by Timer_Tick and ClientService_DownloadingMetersChanged around stopping the
        /// timer and removing the busy watch.
        /// </summary>
        private object _object = new object();
        /// <summary>
        /// Workspace controls panel that is disabled while a download is scheduled.
        /// </summary>
        private AddressableControlViewModel _addressableControlVM;
        /// <summary>
        /// Workspace selector panel that is disabled while a download is scheduled.
        /// </summary>
        private AddressableSelectorViewModel _addressableSelectorVM;
        /// <summary>
        /// DateTime.Today is the current local date at midnight.
        /// </summary>
        private DateTime _highwaterMarkDate = DateTime.Today;

        /// <summary>
        /// Harmonics are rebuilt on every activation, since points may have been attached or
        /// connected while the view was inactive.
        /// </summary>
        protected override void OnActivate()
        {
            base.OnActivate();
            PopulateHarmonics();
        }

        protected override void OnViewAttached(object view, object context)
        {
            base.OnViewAttached(view, context);
            // The cast assumes the shell's active item is a WorkspaceViewModel. Either cast
            // failing yields null, and the next line then dereferences it.
            var shellVm = IoC.Get<IOspreyShell>() as ShellViewModel;
            var workspaceVm = shellVm.ActiveItem as WorkspaceViewModel;


            _addressableSelectorVM = workspaceVm.SelectorViewPart as AddressableSelectorViewModel;
            _addressableControlVM = workspaceVm.ControlsViewPart as AddressableControlViewModel;
        }

        #endregion Overrides

        /// <summary>
        /// The interface property forwards to the base class ActiveItem, so setting it through the
        /// interface has the same effects as setting it directly.
        /// </summary>
        Meter IMeterDownloadViewModel.ActiveItem { get => ActiveItem; set => ActiveItem = value; }
    }
}
