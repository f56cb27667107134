/*
 * Backs a meter data-download screen. It collects the data types, row counts, time range and flags
 * the user picks, builds a DataDownloadSettings from them, and asks the meter web service to
 * schedule a full, selective or telemetry download. Availability flags such as CanDownload are
 * computed from the active meter and the client service's task list, and NotifyMeterChanged
 * re-raises them whenever the meter, its connection or the download list changes. Web calls run as
 * Caliburn.Micro IResult coroutines, bracketed by Busy.AddWatch/RemoveWatch and by disabling the
 * workspace's selector and control parts. Meter points and their data segments load after
 * activation and on request, and the harmonics panels are rebuilt from the meter point registry
 * when its selection or connection state changes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Composition;
using System.Linq;
using System.ServiceModel;
using System.Windows.Controls;
using System.Windows.Threading;
using Osprey.Common;
using Osprey.Common.Constants;
using Osprey.Common.DataContracts;
using Osprey.Common.Framework;
using Osprey.Common.Security;
using Osprey.Common.Services.Silverlight;
using Osprey.Common.Services.Silverlight.OspreyLightServiceReference;
using Osprey.Light.Client.Assets.Resources;
using Osprey.Light.Client.Features.MeterPoints;
using Osprey.Light.Client.Features.Meters.Interfaces;
using Osprey.Light.Client.Framework;
using Osprey.Light.Client.Services;
using Caliburn.Micro;

namespace Osprey.Light.Client.Features.Meters
{
    /// <summary>
    /// Exported to MEF under the contract name "Download.Detail". The NonShared policy makes the
    /// container build a new instance for each import, so each screen holds its own selections,
    /// timer and event subscriptions.
    /// </summary>
    [Export("Download.Detail", typeof(MeterDownloadViewModel))]
    [PartCreationPolicy(System.ComponentModel.Composition.CreationPolicy.NonShared)]
    public class MeterDownloadViewModel : DetailViewPart<Meter>, IMeterDownloadViewModel
    {
        /// <summary>
        /// Segment picked in the grid. Its setter also moves StartDate and EndDate.
        /// </summary>
        private DataSegment _selectedSegment;
        private DateTime _startDate;
        private DateTime _endDate;
        /// <summary>
        /// Meter points of the active meter, filled by RefreshMeterPointsAsync. It is null before
        /// loading, when no meter is active, or when the service call fails.
        /// </summary>
        private IList<MeterPoint> _meterPoints;
        /// <summary>
        /// Segments for the selected meter point. RefreshSegmentsAsync replaces the list, while the
        /// SelectedMeterPointId setter empties it in place.
        /// </summary>
        private IList<DataSegment> _segments;
        /// <summary>
        /// Per-type selection flags. Each type setter and IsAllDataTypesSelected keep them in step,
        /// so all-types is on when none of these is set.
        /// </summary>
        private bool _isTrendsSelected;
        private bool _isEventsSelected;
        private bool _isLogsSelected;
        private OspreyClientService _clientService;
        private bool _isFrequencySelected;
        private bool _isBillingSelected;
        private bool _isSynchroPhasorsSelected;
        private bool _isContWavesSelected;
        /// <summary>
        /// When off, Download sends no row limits at all, and turning it off zeroes most of the row
        /// counts.
        /// </summary>
        private bool _isOverrideDownloadSize;
        private bool _isDownloadTenMinuteTrendsOnly;
        
        private bool _isDownloadOnlyHarmonics;
        private bool _isDownloadOnlyRMS;
        private bool _isTargetedDownload;

        /// <summary>
        /// Choices offered for each data type's row count. They are built once in the constructor,
        /// and duplicate row values are dropped.
        /// </summary>
        private BindableCollection<DownloadSizeModel> _eventsSizes;
        private BindableCollection<DownloadSizeModel> _trendsSizes;
        private BindableCollection<DownloadSizeModel> _synchroPhasorsSizes;
        private BindableCollection<DownloadSizeModel> _contWavesSizes;
        private BindableCollection<DownloadSizeModel> _frequencySizes;
        private BindableCollection<DownloadSizeModel> _billingSizes;
        private BindableCollection<DownloadSizeModel> _logsSizes;
        /// <summary>
        /// Row counts chosen per type. Download copies them into the settings only while
        /// IsOverrideDownloadSize is on.
        /// </summary>
        private int _eventsSelectedRows;
        private int _trendsSelectedRows;
        private int _synchroPhasorsSelectedRows;
        private int _frequencySelectedRows;
        private int _contWavesSelectedRows;
        private int _logsSelectedRows;
        private int _billingSelectedRows;
        /// <summary>
        /// Block row count derived from EventsSelectedRows by its setter. It has no property of its
        /// own and is read in Download.
        /// </summary>
        private int _blocksSelectedRows;
        private string _busyMessage;
        private bool _isBruteForceDownload;
        /// <summary>
        /// Id of the meter point used for a targeted download or a segment listing. The Can* checks
        /// treat only a positive id as a selection.
        /// </summary>
        private int _selectedMeterPointId;
        /// <summary>
        /// Number of one-second ticks counted down before the scheduling timeout warning.
        /// RestartTimer copies it into _countdownTimeout.
        /// </summary>
        private readonly int _scheduleTimeout = 10;
        private int _countdownTimeout;

        /// <summary>
        /// Ticks every second once started; the interval is set in the constructor. Timer_Tick and
        /// ClientService_DownloadingMetersChanged both stop it while holding the _object lock.
        /// </summary>
        private DispatcherTimer _timer = new DispatcherTimer();
        /// <summary>
        /// Lock shared by Timer_Tick and ClientService_DownloadingMetersChanged, so stopping the
        /// timer and removing the busy watch never interleave between the two paths.
        /// </summary>
        private object _object = new Object();
        /// <summary>
        /// Harmonics view models for meter index A and B. PopulateHarmonics replaces them with new
        /// instances.
        /// </summary>
        private MeterPointSelectedHarmonicsViewModel _meterPointAHarmonics;
        private MeterPointSelectedHarmonicsViewModel _meterPointBHarmonics;
        private bool _meterPointAHarmonicsInitialized;
        private bool _meterPointBHarmonicsInitialized;
        private bool _showHarmonics;
        /// <summary>
        /// Workspace parts captured in OnViewAttached and toggled by EnableControls/DisableControls
        /// around downloads. They stay null if the workspace holds parts of other types, and the
        /// toggles then do nothing.
        /// </summary>
        private Features.Other.AddressableControlViewModel _addressableControlVM;
        private Features.Other.AddressableSelectorViewModel _addressableSelectorVM;
        private bool _disableBlockDelay;
        /// <summary>
        /// _allDataTypes is a bindable copy of the all-types state. Both flags start true, so a
        /// fresh screen requests every data type.
        /// </summary>
        private bool _allDataTypes = true;
        private bool _isAllDataTypesSelected = true;
        /// <summary>
        /// Starts true, so a fresh screen already passes CanPerformDownload's non-targeted check.
        /// </summary>
        private bool _isDownloadAll = true;

        /// <summary>
        /// Date offered to ApplyOnInstrument. It defaults to midnight today in local time.
        /// </summary>
        private DateTime _highwaterMarkDate = DateTime.Today;

        [ImportingConstructor]
        public MeterDownloadViewModel(IEventAggregator events, MeterPointRegistry meterPointRegistry,
                                      OspreyClientService ospreyClientService)
            : base(events)
        {
            // The registry is stored before subscribing, so the handlers can read
            // MeterPointRegistry. The two subscriptions keep ActiveItem and the harmonics panels
            // following the registry's selection and connection changes.
            MeterPointRegistry = meterPointRegistry;
            MeterPointRegistry.ActiveMeterPointChangedEvent += MeterPointRegistry_ActiveMeterPointChangedEvent;
            MeterPointRegistry.PropertyChanged += MeterPointRegistry_PropertyChanged;
            // The default range runs from now to the same time tomorrow. Choosing a segment in
            // SelectedSegment replaces it.
            StartDate = DateTime.Now;
            EndDate = DateTime.Now.AddDays(1);

            // ActivationProcessed drives meter-point loading and moves the Connected subscription
            // to the new active meter.
            this.ActivationProcessed += MeterDownloadViewModel_ActivationProcessed;
            DisplayName = ApplicationStrings.DownloadData_DisplayName;

            // Each size list starts empty and gains the slow, medium, fast and very fast limits in
            // that order. ConditionallyAdd skips a value already present, so equal limits show
            // once. For example, if the medium and fast events limits were both 500, EventsSizes
            // would hold three entries.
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
            // A fixed extra choice goes at the end of the trend list, unless one of the configured
            // limits already equals it.
            ConditionallyAdd(TrendsSizes, 5000);
            
            SynchroPhasorsSizes = new BindableCollection<DownloadSizeModel>();
            ConditionallyAdd(SynchroPhasorsSizes, DownloadSettings.MaxPhasorsSlow);
            ConditionallyAdd(SynchroPhasorsSizes, DownloadSettings.MaxPhasorsMedium);
            ConditionallyAdd(SynchroPhasorsSizes, DownloadSettings.MaxPhasorsFast);
            ConditionallyAdd(SynchroPhasorsSizes, DownloadSettings.MaxPhasorsVeryFast);
            // The same rule applies here: the fixed extra phasor choice is added only if no
            // configured limit matches it.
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

            // DownloadingMetersChanged ends the scheduling wait for the active meter and refreshes
            // the Can* flags; see ClientService_DownloadingMetersChanged.
            _clientService = ospreyClientService;
            _clientService.DownloadingMetersChanged += ClientService_DownloadingMetersChanged;
            // Watching this view model's own PropertyChanged catches ActiveItem being replaced,
            // whether by the base class or by the registry handler.
            this.PropertyChanged += MeterDownloadViewModel_PropertyChanged;
            // With a one-second interval and _scheduleTimeout at 10, the warning fires on the
            // eleventh tick after RestartTimer, because the first ten ticks only count 10 down to
            // 0.
            _timer.Interval = new TimeSpan(0, 0, 0, 1);
            _timer.Tick += Timer_Tick;

        }

        private void MeterPointRegistry_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // When the registry switches meter point, this screen shows the meter that owns it. A
            // null active point leaves ActiveItem unchanged.
            if (e.PropertyName == PropertyHelper.GetPropertyName<MeterPoint>(() => MeterPointRegistry.ActiveMeterPoint))
            {
                if (MeterPointRegistry.ActiveMeterPoint != null)
                {
                    ActiveItem = MeterPointRegistry.FindMeterForMeterPoint(MeterPointRegistry.ActiveMeterPoint);
                }
            }

            // Any change that can alter which of the active meter's points are attached and
            // connected rebuilds the harmonics panels. An ActiveMeterPoint change therefore both
            // sets ActiveItem above and rebuilds the panels here.
            if (e.PropertyName == "Connected" || e.PropertyName == PropertyHelper.GetPropertyName<Meter>(() => MeterPointRegistry.ActiveMeter) ||
                e.PropertyName == PropertyHelper.GetPropertyName<MeterPoint>(() => MeterPointRegistry.ActiveMeterPoint) || e.PropertyName == PropertyHelper.GetPropertyName<bool>(() => MeterPointRegistry.HasOnlineMeterPoints))
            {
                PopulateHarmonics();
            }

        }

        /// <summary>
        /// Setting an id empties the current segment list in place (the list stays non-null), so
        /// the grid never shows another meter point's segments. There is no equality guard, so
        /// reassigning the same id also clears it. CanLoadDataSegments and CanPerformDownload
        /// depend on the id, so they are re-raised.
        /// </summary>
        public int SelectedMeterPointId
        {
            get { return _selectedMeterPointId; }
            set
            {
                _selectedMeterPointId = value;
                if (Segments != null) Segments.Clear();
                NotifyOfPropertyChange(() => Segments);
                NotifyOfPropertyChange(() => SelectedMeterPointId);
                NotifyOfPropertyChange(() => CanLoadDataSegments);
                NotifyOfPropertyChange(() => CanPerformDownload);
            }
        }

        /// <summary>
        /// Choosing a segment sets StartDate to its local timestamp. EndDate becomes the local
        /// timestamp of the first later segment, by UTC, in list order, or now if there is none.
        /// Example with segments listed 08:00, 10:00, 12:00: picking 10:00 gives 10:00 to 12:00,
        /// and picking 12:00 gives 12:00 to now. A null selection sets StartDate to now, and with
        /// segments loaded EndDate becomes now too.
        /// </summary>
        public DataSegment SelectedSegment
        {
            get { return _selectedSegment; }
            set
            {
                _selectedSegment = value;
                NotifyOfPropertyChange(() => SelectedSegment);
                StartDate = _selectedSegment != null ? _selectedSegment.TimestampLocal : DateTime.Now;
                if (Segments != null)
                {
                    IEnumerable<DataSegment> greaterSegments =
                        Segments.Where(s => _selectedSegment != null && s.TimestampUtc > _selectedSegment.TimestampUtc);
                    if (greaterSegments.Any())
                    {
                        EndDate = greaterSegments.First().TimestampLocal;
                    }
                    else
                    {
                        EndDate = DateTime.Now;
                    }
                }
            }

        }

        /// <summary>
        /// Only RefreshSegmentsAsync and RefreshMeterPointsAsync replace the list. This setter does
        /// not raise IsSegmentsGridVisible, so those callers raise it themselves.
        /// </summary>
        public IList<DataSegment> Segments
        {
            get { return _segments; }
            private set
            {
                _segments = value;
                NotifyOfPropertyChange(() => Segments);
            }
        }

        /// <summary>
        /// RefreshMeterPointsAsync replaces this list as a whole. Download, LoadDataSegments and
        /// RefreshSegmentsAsync look up SelectedMeterPointId in it with Single, which throws unless
        /// exactly one point has that id.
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
        /// Local date that ApplyOnInstrument converts to UTC and sends to
        /// SetMeterDataHighwaterMarksAsync.
        /// </summary>
        public DateTime HighwaterMarkDate
        {
            get { return _highwaterMarkDate; }
            set
            {
                _highwaterMarkDate = value;
                NotifyOfPropertyChange(() => HighwaterMarkDate);
            }
        }

        /// <summary>
        /// Local time. DownloadSelectiveAsync converts it to UTC. Neither date setter checks that
        /// StartDate precedes EndDate.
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

        // MeterPoint registry.
        public MeterPointRegistry MeterPointRegistry
        {
            get;
            private set;
        }

        /// <summary>
        /// Imported NonShared, so this screen's busy watch count is separate from other screens'.
        /// Each AddWatch here is paired with a RemoveWatch in the web call's callback. The timeout
        /// and download-change handlers can also remove a watch.
        /// </summary>
        [Import(RequiredCreationPolicy = CreationPolicy.NonShared)]
        public IBusyWatcher Busy { get; set; }

        /// <summary>
        /// Bindable copy of the all-types state. Only the IsAllDataTypesSelected setter writes it.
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
        /// True only while the active meter is connected and the client service lists no meter or
        /// telemetry download task for the same serial number, so a second download of that meter
        /// cannot start while one is queued. The task list is read on each get, and
        /// NotifyMeterChanged is what makes bindings read it again.
        /// </summary>
        public bool CanDownload
        {
            get
            {
                return ActiveItem != null && ActiveItem.Connected && !_clientService.Tasks.Any(t =>
                    (t.TaskType == TaskType.MeterDownload || t.TaskType == TaskType.TelemetryDownload) &&
                     t.MeterSerialNumber == ActiveItem.SerialNumber);
            }
        }

        /// <summary>
        /// Same test as CanDownload, with the extra condition that the instrument is not flagged
        /// legacy.
        /// </summary>
        public bool CanDownloadTelemetry
        {
            get
            {
                return ActiveItem != null && ActiveItem.Connected && IsNextGenInstrument && !_clientService.Tasks.Any(t =>
                    (t.TaskType == TaskType.MeterDownload || t.TaskType == TaskType.TelemetryDownload) &&
                     t.MeterSerialNumber == ActiveItem.SerialNumber);
            }
        }

        /// <summary>
        /// Master switch for the data-type check boxes. Turning it on clears every type flag.
        /// Turning it off with no type chosen selects all seven types, so a download is never left
        /// with nothing to fetch. The backing field is written before the cascade: each type setter
        /// calls back into this property, and the equality guard stops that recursion because the
        /// field already holds the new value.
        /// </summary>
        public bool IsAllDataTypesSelected
        {
            get { return _isAllDataTypesSelected; }
            set
            {
                if (_isAllDataTypesSelected != value)
                {
                    _isAllDataTypesSelected = value;

                    if (!_isAllDataTypesSelected)
                    {
                        // This is reached with every type clear when the user unticks all-types
                        // directly. When a type setter turned all-types off, that type is already
                        // set, so this block is skipped.
                        if (!IsTrendsSelected && !IsEventsSelected && !IsSynchroPhasorsSelected  && !IsBillingSelected && !IsFrequencySelected && !IsLogsSelected && !_isContWavesSelected)
                        {
                            IsTrendsSelected = true;
                            IsEventsSelected = true;
                            IsLogsSelected = true;
                            IsSynchroPhasorsSelected = true;
                            IsFrequencySelected = true;
                            IsBillingSelected = true;
                            IsContWavesSelected = true;
                        }

                        AllDataTypes = false;
                    }
                    else
                    {
                        // Clearing the types one by one. When each type setter calls back here,
                        // this property is already true, so the call does nothing.
                        IsTrendsSelected = false;
                        IsEventsSelected = false;
                        IsLogsSelected = false;
                        IsSynchroPhasorsSelected = false;
                        IsFrequencySelected = false;
                        IsBillingSelected = false;
                        IsContWavesSelected = false;
                        AllDataTypes = true;
                    }

                    // Ten-minute-only trends applies only to trend data, so it is cleared when
                    // trends are neither ticked nor covered by all-types.
                    if (!IsTrendsSelected && !IsAllDataTypesSelected)
                    {
                        IsDownloadTenMinuteTrendsOnly = false;
                    }

                    NotifyOfPropertyChange(() => IsAllDataTypesSelected);
                    // CanSpecifyReadCount depends on the selection flags, so it is re-raised with
                    // each change.
                    NotifyOfPropertyChange(() => CanSpecifyReadCount);
                }
            }
        }

        /// <summary>
        /// Ticking a type switches all-types off, and unticking the last remaining type switches
        /// all-types back on, so one of the two states is always active. Example: with only trends
        /// ticked, unticking it sets IsAllDataTypesSelected to true, which then clears the already
        /// clear types without further effect.
        /// </summary>
        public bool IsTrendsSelected
        {
            get { return _isTrendsSelected; }
            set
            {
                if (_isTrendsSelected != value)
                {
                    _isTrendsSelected = value;

                    if (_isTrendsSelected)
                    {
                        IsAllDataTypesSelected = false;
                    }

                    if (!_isTrendsSelected && !_isEventsSelected && !_isBillingSelected && !_isFrequencySelected &&
                        !_isSynchroPhasorsSelected && !_isLogsSelected && !_isContWavesSelected)
                    {
                        IsAllDataTypesSelected = true;
                    }

                    // Dropping trends also clears ten-minute-only trends, unless the previous step
                    // just turned all-types back on.
                    if (!_isTrendsSelected && !IsAllDataTypesSelected)
                    {
                        IsDownloadTenMinuteTrendsOnly = false;
                    }


                    NotifyOfPropertyChange(() => IsTrendsSelected);
                    NotifyOfPropertyChange(() => CanSpecifyReadCount);
                }
            }
        }

        /// <summary>
        /// Follows the same rules as IsTrendsSelected, without the ten-minute trend rule. The
        /// seven-flag check is repeated in each type setter and has to name every type, or
        /// unticking the last type would leave nothing selected. Download maps this flag to
        /// GetFrequencies.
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

                    if (!_isTrendsSelected && !_isEventsSelected && !_isBillingSelected && !_isFrequencySelected &&
                        !_isSynchroPhasorsSelected && !_isLogsSelected && !_isContWavesSelected)
                    {
                        IsAllDataTypesSelected = true;
                    }

                    NotifyOfPropertyChange(() => IsFrequencySelected);
                    NotifyOfPropertyChange(() => CanSpecifyReadCount);
                }
            }
        }

        /// <summary>
        /// Download maps this flag to GetBilling when all-types is off.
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

                    if (!_isTrendsSelected && !_isEventsSelected && !_isBillingSelected && !_isFrequencySelected &&
                        !_isSynchroPhasorsSelected && !_isLogsSelected && !_isContWavesSelected)
                    {
                        IsAllDataTypesSelected = true;
                    }

                    NotifyOfPropertyChange(() => IsBillingSelected);
                    NotifyOfPropertyChange(() => CanSpecifyReadCount);
                }
            }
        }

        /// <summary>
        /// Download maps this flag to GetSynchroPhasors when all-types is off.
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

                    if (!_isTrendsSelected && !_isEventsSelected && !_isBillingSelected && !_isFrequencySelected &&
                        !_isSynchroPhasorsSelected && !_isLogsSelected && !_isContWavesSelected)
                    {
                        IsAllDataTypesSelected = true;
                    }
                    

                    NotifyOfPropertyChange(() => IsSynchroPhasorsSelected);
                    NotifyOfPropertyChange(() => CanSpecifyReadCount);
                }
            }
        }

        /// <summary>
        /// Download maps this flag to GetContWaves when all-types is off.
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

                    if (!_isTrendsSelected && !_isEventsSelected && !_isBillingSelected && !_isFrequencySelected &&
                        !_isSynchroPhasorsSelected && !_isLogsSelected && !_isContWavesSelected)
                    {
                        IsAllDataTypesSelected = true;
                    }

                    NotifyOfPropertyChange(() => IsContWavesSelected);
                    NotifyOfPropertyChange(() => CanSpecifyReadCount);
                }
            }
        }

        /// <summary>
        /// Download maps this flag to both GetPQEvents and GetBlocks when all-types is off.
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


                    if (!_isTrendsSelected && !_isEventsSelected && !_isBillingSelected && !_isFrequencySelected &&
                        !_isSynchroPhasorsSelected && !_isLogsSelected && !_isContWavesSelected)
                    {
                        IsAllDataTypesSelected = true;
                    }

                    NotifyOfPropertyChange(() => IsEventsSelected);
                    NotifyOfPropertyChange(() => CanSpecifyReadCount);
                }
            }
        }

        /// <summary>
        /// Download maps this flag to GetSysLogEvents. HandleBruteForceSelection clears it when
        /// brute-force mode is turned on.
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

                    if (!_isTrendsSelected && !_isEventsSelected && !_isBillingSelected && !_isFrequencySelected &&
                        !_isSynchroPhasorsSelected && !_isLogsSelected && !_isContWavesSelected)
                    {
                        IsAllDataTypesSelected = true;
                    }

                    NotifyOfPropertyChange(() => IsLogsSelected);
                    NotifyOfPropertyChange(() => CanSpecifyReadCount);
                }
            }
        }

        /// <summary>
        /// Sent as DisableHFTrends in every mode. The selection setters force it off when trends
        /// cannot be downloaded.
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

        /// <summary>
        /// Copied unchanged into the settings' DisableBlockDelay.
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

        /// <summary>
        /// Sent as GetHarmonicsOnly. Together with IsDownloadOnlyRMS and IsDownloadAll it decides
        /// CanPerformDownload for a non-targeted download, so each of the three re-raises that
        /// flag.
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

        /// <summary>
        /// Sent as DisableHarmonics. It also stops frequency bands being requested along with
        /// trends, because GetFreqBands needs trends and not RMS-only.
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
        /// Turning the override on loads the slow presets, so the counts start at the smallest
        /// limits. Turning it off zeroes the events, trends, phasors, frequency, billing and logs
        /// counts. Zeroing events also resets the derived block count through the
        /// EventsSelectedRows setter.
        /// </summary>
        public bool IsOverrideDownloadSize
        {
            get { return _isOverrideDownloadSize; }
            set
            {
                if (_isOverrideDownloadSize != value)
                {
                    _isOverrideDownloadSize = value;
                    if (!_isOverrideDownloadSize)
                    {
                        EventsSelectedRows = 0;
                        TrendsSelectedRows = 0;
                        SynchroPhasorsSelectedRows = 0;
                        FrequencySelectedRows = 0;
                        BillingSelectedRows = 0;
                        LogsSelectedRows = 0;
                    }
                    else
                    {
                        SmallDefaults();
                    }
                    NotifyOfPropertyChange(() => IsOverrideDownloadSize);
                }
            }
        }

        /// <summary>
        /// True when a download is possible and some data source is chosen. Because the setters
        /// keep all-types on whenever no type is ticked, the second part normally holds, and this
        /// follows CanDownload.
        /// </summary>
        public bool CanSpecifyReadCount
        {
            get
            {
                return CanDownload && (IsAllDataTypesSelected || IsEventsSelected || IsTrendsSelected || IsSynchroPhasorsSelected || IsBillingSelected || IsFrequencySelected || IsLogsSelected || IsContWavesSelected);
            }
        }

        /// <summary>
        /// Switches Download to the selective call for one meter point and date range.
        /// CanPerformDownload then needs only a positive SelectedMeterPointId.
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
        /// Example: a connected meter with no queued download, not targeted, with IsDownloadAll,
        /// IsDownloadOnlyRMS and IsDownloadOnlyHarmonics all off, gives false. Ticking any one of
        /// the three gives true. Targeted mode ignores those three flags.
        /// </summary>
        public bool CanPerformDownload
        {
            get
            {
                if (CanDownload)
                {
                    if (IsTargetedDownload)
                    {
                        return (SelectedMeterPointId > 0);
                    }
                    else
                    {
                        if (!IsDownloadAll && !IsDownloadOnlyRMS && !IsDownloadOnlyHarmonics)
                        {
                            return false;
                        }

                        return true;
                    }
                }
                else
                {
                    return false;
                }
            }
        }

        public bool IsSettingsVisible
        {
            get
            {
                return IsNextGenInstrument;
            }
        }

        /// <summary>
        /// Counts as next-generation unless an active meter is flagged legacy, so it is true when
        /// there is no active meter. CanDownloadTelemetry still fails in that case, because it also
        /// needs an active item.
        /// </summary>
        public bool IsNextGenInstrument
        {
            get
            {
                if (this.ActiveItem != null && this.ActiveItem.IsLegacyInstrument)
                   return false;
                return true;
            }
        }

        /// <summary>
        /// The setter copies the given items into a new collection instead of keeping the caller's
        /// list, so later edits to the passed list do not show here. Every size list setter works
        /// the same way.
        /// </summary>
        public BindableCollection<DownloadSizeModel> EventsSizes
        {
            get { return _eventsSizes; }
            set
            {
                _eventsSizes = new BindableCollection<DownloadSizeModel>(value);
                NotifyOfPropertyChange(() => EventsSizes);
            }
        }

        /// <summary>
        /// Also sets the block row count. A count equal to one of the four events limits selects
        /// the block limit of the same speed, and any other count is used as the block count
        /// itself. Checks run from slow to very fast, so if two limits are equal the slower one's
        /// block limit wins. Example: a custom 250 gives 250 blocks.
        /// </summary>
        public int EventsSelectedRows
        {
            get { return _eventsSelectedRows; }
            set
            {
                _eventsSelectedRows = value;
                if (_eventsSelectedRows == DownloadSettings.MaxPQEventsSlow)
                {
                    _blocksSelectedRows = DownloadSettings.MaxBlocksSlow;
                }
                else if (_eventsSelectedRows == DownloadSettings.MaxPQEventsMedium)
                {
                    _blocksSelectedRows = DownloadSettings.MaxBlocksMedium;
                }
                else if (_eventsSelectedRows == DownloadSettings.MaxPQEventsFast)
                {
                    _blocksSelectedRows = DownloadSettings.MaxBlocksFast;
                }
                else if (_eventsSelectedRows == DownloadSettings.MaxPQEventsVeryFast)
                {
                    _blocksSelectedRows = DownloadSettings.MaxBlocksVeryFast;
                }
                else
                {
                    _blocksSelectedRows = _eventsSelectedRows;
                }
                NotifyOfPropertyChange(() => EventsSelectedRows);
            }
        }
        private void SetBlocksSelected()
        {
            
        }

        public BindableCollection<DownloadSizeModel> TrendsSizes
        {
            get { return _trendsSizes; }
            set
            {
                _trendsSizes = new BindableCollection<DownloadSizeModel>(value);
                NotifyOfPropertyChange(() => TrendsSizes);
            }
        }

        /// <summary>
        /// Besides the trend limit, Download derives the frequency-band limit as a third of this
        /// value, rounded down: 1000 trend rows give 333 band rows.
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

        public BindableCollection<DownloadSizeModel> SynchroPhasorsSizes
        {
            get { return _synchroPhasorsSizes; }
            set
            {
                _synchroPhasorsSizes = new BindableCollection<DownloadSizeModel>(value);
                NotifyOfPropertyChange(() => SynchroPhasorsSizes);
            }
        }

        public int SynchroPhasorsSelectedRows
        {
            get { return _synchroPhasorsSelectedRows; }
            set
            {
                _synchroPhasorsSelectedRows = value;
                NotifyOfPropertyChange(() => SynchroPhasorsSelectedRows);
            }
        }

        public BindableCollection<DownloadSizeModel> FrequencySizes
        {
            get { return _frequencySizes; }
            set
            {
                _frequencySizes = new BindableCollection<DownloadSizeModel>(value);
                NotifyOfPropertyChange(() => FrequencySizes);
            }
        }

        public BindableCollection<DownloadSizeModel> ContWavesSizes
        {
            get { return _contWavesSizes; }
            set
            {
                _contWavesSizes = new BindableCollection<DownloadSizeModel>(value);
                NotifyOfPropertyChange(() => ContWavesSizes);
            }
        }

        public BindableCollection<DownloadSizeModel> BillingSizes
        {
            get { return _billingSizes; }
            set
            {
                _billingSizes = new BindableCollection<DownloadSizeModel>(value);
                NotifyOfPropertyChange(() => BillingSizes);
            }
        }

        public int ContWavesSelectedRows
        {
            get { return _contWavesSelectedRows; }
            set
            {
                _contWavesSelectedRows = value;
                NotifyOfPropertyChange(() => ContWavesSelectedRows);
            }
        }

        public int FrequencySelectedRows
        {
            get { return _frequencySelectedRows; }
            set
            {
                _frequencySelectedRows = value;
                NotifyOfPropertyChange(() => FrequencySelectedRows);
            }
        }

        public int BillingSelectedRows
        {
            get { return _billingSelectedRows; }
            set
            {
                _billingSelectedRows = value;
                NotifyOfPropertyChange(() => BillingSelectedRows);
            }
        }

        public BindableCollection<DownloadSizeModel> LogsSizes
        {
            get { return _logsSizes; }
            set
            {
                _logsSizes = new BindableCollection<DownloadSizeModel>(value);
                NotifyOfPropertyChange(() => LogsSizes);
            }
        }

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
        /// Segments can be listed only when a download is possible and a meter point id is
        /// selected.
        /// </summary>
        public bool CanLoadDataSegments
        {
            get { return CanDownload && SelectedMeterPointId > 0; }
        }

        /// <summary>
        /// Computed from Segments. The Segments setter does not raise it, so code that changes
        /// Segments notifies it explicitly.
        /// </summary>
        public bool IsSegmentsGridVisible
        {
            get
            {
                return Segments != null && Segments.Any();
            }
        }

        /// <summary>
        /// Text shown with the busy indicator. Each web call sets it just before AddWatch.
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

        /// <summary>
        /// Turning brute force on asks for confirmation first, and the field stays unchanged until
        /// the dialog's callbacks run. Confirming sets it and applies HandleBruteForceSelection,
        /// while declining sets it false and re-raises the property. Turning it off needs no
        /// confirmation.
        /// </summary>
        public bool IsBruteForceDownload
        {
            get { return _isBruteForceDownload; }
            set
            {
                if (_isBruteForceDownload != value)
                {
                    if (value)
                    {
                        TelerikWindowManager.Confirm(ApplicationStrings.Warning, ApplicationStrings.DownloadData_BruteForce_Message, () =>
                                                                                                                                {
                                                                                                                                    _isBruteForceDownload = true;
                                                                                                                                    HandleBruteForceSelection();
                                                                                                                                }, () =>
                                                                                                                                    {
                                                                                                                                            _isBruteForceDownload
                                                                                                                                                =
                                                                                                                                                false;
                                                                                                                                            NotifyOfPropertyChange
                                                                                                                                                (
                                                                                                                                                    () =>
                                                                                                                                                    IsBruteForceDownload);
                                                                                                                                            HandleBruteForceSelection
                                                                                                                                                ();
                                                                                                                                    });
                    }
                    else
                    {
                        _isBruteForceDownload = value;
                        HandleBruteForceSelection();
                    }
                    // Raised with the field's value at this moment. If the dialog has not been
                    // answered yet, the bound box shows the old value until a callback sets the
                    // field and raises the property again.
                    NotifyOfPropertyChange(() => IsBruteForceDownload);
                }
            }
        }

        /// <summary>
        /// Logs and the size override are locked out while brute force is on.
        /// HandleBruteForceSelection also clears both when brute force is turned on.
        /// </summary>
        public bool CanSelectLogs
        {
            get
            {
                return CanDownload && !IsBruteForceDownload;
            }
        }

        public bool CanOverrideDownloadSize
        {
            get
            {
                return CanDownload && !IsBruteForceDownload;
            }
        }

        /// <summary>
        /// PopulateHarmonics replaces this with a new instance. ChangeHarmonicMaskA calls into it,
        /// so it must be non-null by then.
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

        public MeterPointSelectedHarmonicsViewModel MeterPointBHarmonics
        {
            get { return _meterPointBHarmonics; }
            set
            {
                _meterPointBHarmonics = value;
                NotifyOfPropertyChange(() => MeterPointBHarmonics);
            }
        }

        /// <summary>
        /// Tells whether slot A currently has a connected meter point. The view model itself is
        /// kept when this flag goes false.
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
        /// Derived from the two flags, so PopulateHarmonics raises it after changing either one.
        /// </summary>
        public bool ShowHarmonics
        {
            get { return MeterPointAHarmonicsInitialized || MeterPointBHarmonicsInitialized; }
        }

        /// <summary>
        /// Builds DataDownloadSettings from the screen's choices, disables the workspace parts, and
        /// starts either the selective coroutine for one meter point and date range or the full
        /// download coroutine for the active meter.
        /// </summary>
        public void Download()
        {
            DataDownloadSettings dataDownload;

           

            // All-types uses the parameterless settings. Otherwise the settings are built with
            // false and only the ticked types are switched on. Events also fetch blocks, and
            // frequency bands come with trends unless RMS-only is set.
            if (IsAllDataTypesSelected)
            {
                dataDownload = new DataDownloadSettings();
            }
            else
            {
                dataDownload = new DataDownloadSettings(false);
                dataDownload.GetPQEvents =  dataDownload.GetBlocks = IsEventsSelected;
                dataDownload.GetTrends = IsTrendsSelected;
                dataDownload.GetFreqBands = IsTrendsSelected && !IsDownloadOnlyRMS;
                dataDownload.GetSysLogEvents = IsLogsSelected;
                dataDownload.GetSynchroPhasors = IsSynchroPhasorsSelected;
                dataDownload.GetFrequencies = IsFrequencySelected;
                dataDownload.GetContWaves = IsContWavesSelected;
                dataDownload.GetBilling = IsBillingSelected;
            }

            // Row limits are sent only while the override is on, marked by ManualRetrievalSpeed.
            // Blocks use the count derived in EventsSelectedRows, and frequency bands get a third
            // of the trend count; for example, 3000 trend rows give 1000.
            if (IsOverrideDownloadSize)
            {
                dataDownload.ManualRetrievalSpeed = true;
                dataDownload.MaxPQEventsRowsOnLoad = EventsSelectedRows;
                dataDownload.MaxBlockRowsOnLoad = _blocksSelectedRows;
                dataDownload.MaxTrendRowsOnLoad = TrendsSelectedRows;
                dataDownload.MaxPhasorRowsOnLoad = SynchroPhasorsSelectedRows;
                dataDownload.MaxContWaveRowsOnLoad = ContWavesSelectedRows;
                dataDownload.MaxFrequencyRowsOnLoad = FrequencySelectedRows;
                dataDownload.MaxFreqBandRowsOnLoad = TrendsSelectedRows / 3;
                dataDownload.MaxSysLogEventsRowsOnLoad = LogsSelectedRows;
                dataDownload.MaxBillingRowsOnLoad = BillingSelectedRows;
            }

            // These flags are applied in every mode, including all-types and override off.
            dataDownload.DisableHFTrends = IsDownloadTenMinuteTrendsOnly;
            dataDownload.DisableBlockDelay = DisableBlockDelay;
            dataDownload.DisableHarmonics = IsDownloadOnlyRMS;
            dataDownload.GetHarmonicsOnly = IsDownloadOnlyHarmonics;
            dataDownload.IsBruteForceDownload = IsBruteForceDownload;

            // The selector and control parts stay disabled until the coroutine reaches the
            // completion callback passed to CoroutineExtensions.Run, which re-enables them.
            DisableControls();
            if (IsTargetedDownload)
            {
                // Single picks the loaded meter point whose id equals SelectedMeterPointId.
                CoroutineExtensions.Run(DownloadSelectiveAsync(ActiveItem, MeterPoints.Single(m => m.Id == SelectedMeterPointId), StartDate, EndDate, dataDownload), null, (s, e) =>
                                                                                                                                                                    {
                                                                                                                                                                        EnableControls();
                                                                                                                                                                        
                                                                                                                                                                    });
            }
            else
            {
                CoroutineExtensions.Run(DownloadAsync(ActiveItem, dataDownload), null, (s, e) =>
                                                                                { EnableControls(); });
            }

        }

        /// <summary>
        /// Runs one web call directly with BeginExecute instead of as a coroutine. The controls and
        /// the busy watch are restored in its callback before the result is checked, so a failed
        /// call still releases them. On success the Can* flags are re-raised.
        /// </summary>
        public void DownloadTelemetry()
        {
            BusyMessage = ApplicationStrings.DownloadData_Scheduling_Telemetry;
            Busy.AddWatch();
            DisableControls();

            new WebServiceResult<MeterServiceClient, AsyncCompletedEventArgs>(s => s.DownloadMeterTelemetryDataAsync(ClientService.Id, ActiveItem.Id), (e) =>
            {
                EnableControls();
                Busy.RemoveWatch();
                if (ErrorHelper.EnsureExecuteOK(e))
                {
                    NotifyMeterChanged();
                }
            })
            .BeginExecute();
        }

        /// <summary>
        /// Single-step coroutine that schedules a download for the meter with the given settings.
        /// The busy watch added here is removed in the call's callback, and Can* flags are
        /// re-raised only when the call succeeds.
        /// </summary>
        private IEnumerable<IResult> DownloadAsync(Meter meter, DataDownloadSettings dataDownload)
        {
            BusyMessage = ApplicationStrings.DownloadData_Scheduling_New;
            Busy.AddWatch();

            yield return new WebServiceResult<MeterServiceClient, AsyncCompletedEventArgs>(
                s =>
                s.DownloadMeterDataAsync(ClientService.Id, meter.Id, dataDownload), (e) =>
                {
                    Busy.RemoveWatch();
                    if (ErrorHelper.EnsureExecuteOK(e))
                    {
                        NotifyMeterChanged();
                    }
                });


        }

        /// <summary>
        /// Sends the meter point by name and the range in UTC, read from the StartDate and EndDate
        /// backing fields when the call is built. For example, a 14:00 local start in a UTC+2 zone
        /// goes out as 12:00 UTC.
        /// </summary>
        private IEnumerable<IResult> DownloadSelectiveAsync(Meter meter, MeterPoint meterPoint, DateTime startDate, DateTime endDate, DataDownloadSettings dataDownload)
        {
            BusyMessage = ApplicationStrings.DownloadData_Scheduling_Selective;
            Busy.AddWatch();
            yield return new WebServiceResult<MeterServiceClient, AsyncCompletedEventArgs>(
                s => s.DownloadSelectiveMeterDataAsync(ClientService.Id, meter.Id, meterPoint.Name, _startDate.ToUniversalTime(), _endDate.ToUniversalTime(), dataDownload), (e) =>
                                                                          {
                                                                              Busy.RemoveWatch();
                                                                              if (ErrorHelper.EnsureExecuteOK(e))
                                                                              {
                                                                                  NotifyMeterChanged();
                                                                              }
                                                                          });

            
        }

        /// <summary>
        /// Arms the scheduling timeout. The countdown is reset before Start, so a restarted timer
        /// waits the full ten ticks again.
        /// </summary>
        private void RestartTimer()
        {
            _countdownTimeout = _scheduleTimeout;
            _timer.Start();
        }

        /// <summary>
        /// Presets that set every type's row count to one speed's limits, and the
        /// EventsSelectedRows setter picks the matching block limit. Turning the override on
        /// applies this smallest preset.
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
        /// Medium-speed preset for all seven row counts.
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
        /// Fast preset for all seven row counts.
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
        /// Very-fast preset for all seven row counts.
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
        /// Needs a meter point loaded under SelectedMeterPointId; CanLoadDataSegments gates this
        /// action. The segment list arrives through the coroutine's callback.
        /// </summary>
        public void LoadDataSegments()
        {
            CoroutineExtensions.Run(RefreshSegmentsAsync(MeterPoints.Single(m => m.Id == SelectedMeterPointId)), null, null); 
        }

        /// <summary>
        /// Asks for confirmation first. Only the confirm callback calls the service, and declining
        /// does nothing because the cancel action is null. The date is sent as UTC, and the success
        /// alert names the meter by serial number.
        /// </summary>
        public void ApplyOnInstrument()
        {
            TelerikWindowManager.Confirm("Confirm", String.Format("This will force downloading of any new data to commence on {0}, which may result in data being either being re-downloaded and/or missed.\r\n\r\nAre you sure want to continue?", HighwaterMarkDate.ToString()),
                  () =>
                           {
                               BusyMessage = ApplicationStrings.DownloadData_ChangeHighWaterMarks_BusyMessage;
                               Busy.AddWatch();

                               new WebServiceResult<MeterServiceClient, AsyncCompletedEventArgs>(s => s.SetMeterDataHighwaterMarksAsync(ActiveItem.Id, HighwaterMarkDate.ToUniversalTime()), (a) =>
                               {
                                   Busy.RemoveWatch();
                                   if (ErrorHelper.EnsureExecuteOK(a))
                                   {
                                       TelerikWindowManager.Alert(ApplicationStrings.Done, String.Format(ApplicationStrings.DownloadData_ChangeHighWaterMarks_Success_Message, ActiveItem.SerialNumber), ApplicationStrings.OkButton);
                                   }
                               })
                               .BeginExecute();
                           }, null);


        }

        /// <summary>
        /// Forwards to slot A's view model, which exists once PopulateHarmonics has found a point
        /// for that slot.
        /// </summary>
        public void ChangeHarmonicMaskA()
        {
           MeterPointAHarmonics.ChangeHarmonicMask();
        }

        /// <summary>
        /// Forwards to slot B's view model, which exists once PopulateHarmonics has found a point
        /// for that slot.
        /// </summary>
        public void ChangeHarmonicMaskB()
        {
            MeterPointBHarmonics.ChangeHarmonicMask();
        }

        
        /// <summary>
        /// Runs after each change of brute-force mode. Turning it on unticks logs and switches the
        /// override off, which zeroes the row counts. Turning it off leaves both as they are and
        /// only re-enables their controls.
        /// </summary>
        private void HandleBruteForceSelection()
        {
            if (IsBruteForceDownload)
            {
                IsLogsSelected = false;
                IsOverrideDownloadSize = false;
            }

            NotifyOfPropertyChange(() => CanSelectLogs);
            NotifyOfPropertyChange(() => CanOverrideDownloadSize);
        }

        /// <summary>
        /// Meter whose PropertyChanged this screen is subscribed to. It is kept so the handler can
        /// be detached when the active item changes.
        /// </summary>
        private Meter PreviousActiveItem { get; set; }

        /// <summary>
        /// On each activation, the Connected watch moves from the previous meter to the current
        /// one, so at most the current meter stays subscribed. Meter points then reload and the
        /// Can* flags refresh.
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


            CoroutineExtensions.Run(RefreshMeterPointsAsync(ActiveItem), null, null);
            NotifyMeterChanged();
        }

        /// <summary>
        /// A meter connecting or disconnecting changes CanDownload and the flags built on it, so
        /// they are re-raised.
        /// </summary>
        void ActiveItem_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == PropertyHelper.GetPropertyName<bool>(() => ActiveItem.Connected))
            {
                NotifyMeterChanged();
            }

        }

        /// <summary>
        /// Follows the registry's selection only when a point with the same name is among this
        /// meter's loaded points. It then selects the registry point's id, which clears the segment
        /// list.
        /// </summary>
        private void MeterPointRegistry_ActiveMeterPointChangedEvent(object sender, Osprey.Light.Client.Features.MeterPoints.MeterPointRegistry.ActiveMeterPointChangedEventArgs e)
        {
            if (this.MeterPoints != null && this.MeterPoints.Any(m => e.NewMeterPoint != null && m.Name == e.NewMeterPoint.Name))
            {
                SelectedMeterPointId = e.NewMeterPoint.Id;
            }
        }

        /// <summary>
        /// After the yield, the coroutine resumes once the callback has stored the result, so the
        /// check below sees the new list. On success with points, the first point is selected and
        /// Segments is reset to null, hiding the grid. On failure MeterPoints becomes null and the
        /// previous selection id stays.
        /// </summary>
        private IEnumerable<IResult> RefreshMeterPointsAsync(Meter meter)
        {

            //
            //  Generate meter-point selector options.

            if (meter != null)
            {
                  yield return new WebServiceResult<MeterPointServiceClient, GetMeterMeterPointsCompletedEventArgs>(
                        s => s.GetMeterMeterPointsAsync(meter.Id), (e) =>
                                                                   {
                                                                       MeterPoints = ErrorHelper.EnsureExecuteOK(e) ? e.Result : null;
                                                                   });

                if (MeterPoints != null && MeterPoints.Count > 0)
                {
                    SelectedMeterPointId = MeterPoints[0].Id;
                    Segments = null;
                    NotifyOfPropertyChange(() => IsSegmentsGridVisible);
                }
            }
            else
            {
                MeterPoints = null;
            }
        }

        private IEnumerable<IResult> RefreshSegmentsAsync(MeterPoint meterPoint)
        {
           
            // Needs a connected active meter and a meter point. Otherwise the segment list is
            // dropped and the grid hidden.
            if (ActiveItem != null && ActiveItem.Connected && meterPoint != null)
            {
                 BusyMessage = ApplicationStrings.DownloadData_LoadingSegments;
                Busy.AddWatch();
                yield return new WebServiceResult<MeterServiceClient, ListSegmentsForMeterCompletedEventArgs>(
                        s => s.ListSegmentsForMeterAsync(ActiveItem.Id, meterPoint.Name), (e) =>
                                                                                            {
                                                                                                Busy.RemoveWatch();
                                                                                                if (ErrorHelper.EnsureExecuteOK(e))
                                                                                                {
                                                                                                    if (e.Result != null && e.Result.Any())
                                                                                                    {
                                                                                                        // Walks the segments from newest to oldest, giving
                                                                                                        // each one the start of the next newer segment as
                                                                                                        // its end; the newest gets its own start. Example
                                                                                                        // with starts 08:00, 10:00 and 12:00: 12:00 ends at
                                                                                                        // 12:00, 10:00 ends at 12:00, and 08:00 ends at
                                                                                                        // 10:00. The sort orders only this loop; Segments
                                                                                                        // keeps the service's order.
                                                                                                        DataSegment previous = null;
                                                                                                        foreach (
                                                                                                            DataSegment current in
                                                                                                                e.Result.OrderByDescending(
                                                                                                                    c => c.TimestampLocal))
                                                                                                        {
                                                                                                            if (previous != null)
                                                                                                            {
                                                                                                                current.EndTimestampLocal =
                                                                                                                    previous.
                                                                                                                        TimestampLocal;
                                                                                                            }
                                                                                                            else
                                                                                                            {
                                                                                                                current.EndTimestampLocal =
                                                                                                                    current.
                                                                                                                        TimestampLocal;
                                                                                                            }

                                                                                                            previous = current;
                                                                                                        }
                                                                                                    }
                                                                                                    Segments = e.Result;
                                                                                                }
                                                                                                else
                                                                                                {
                                                                                                    Segments = null;
                                                                                                }
                                                                                            });

                // Selecting the first segment fills the date range through SelectedSegment. An
                // empty or failed result shows an alert naming the selected meter point.
                if (Segments != null && Segments.Count > 0)
                {
                    SelectedSegment = Segments[0];
                }
                else
                {
                    TelerikWindowManager.Alert(ApplicationStrings.ConfigurationWorkspaceViewModel_Alert, String.Format(ApplicationStrings.DownloadData_NoSegmentsFound, MeterPoints.Single(m => m.Id == SelectedMeterPointId).Name), ApplicationStrings.OkButton);
                }
                NotifyOfPropertyChange(() => IsSegmentsGridVisible);
            }
            else
            {
                Segments = null;
                NotifyOfPropertyChange(() => IsSegmentsGridVisible);
            }
        }

        /// <summary>
        /// Counts down on each tick and returns. Only a tick that finds the count at zero stops the
        /// timer, warns that scheduling timed out, and releases one busy watch.
        /// </summary>
        private void Timer_Tick(object sender, EventArgs e)
        {
            if (_countdownTimeout > 0)
            {
                _countdownTimeout--;
                return;
            }

            lock (_object)
            {
                _timer.Stop();
                TelerikWindowManager.Alert(ApplicationStrings.Warning, ApplicationStrings.DownloadData_Scheduling_TimeoutWarning, ApplicationStrings.OkButton);
                Busy.RemoveWatch();
            }
        }

        /// <summary>
        /// For the active meter, a change in the download list ends the scheduling wait: the
        /// countdown stops and a pending busy watch is removed, both under the same lock as
        /// Timer_Tick. Changes for other meters only refresh the Can* flags.
        /// </summary>
        private void ClientService_DownloadingMetersChanged(object sender, DownloadingMetersChangedEventArgs e)
        {
            if (ActiveItem != null && e.MeterSerialNumber == ActiveItem.SerialNumber)
            {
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
            NotifyMeterChanged();
        }



        /// <summary>
        /// Adds a size entry unless one with the same row count exists, so the first position of a
        /// value is kept. A null collection is ignored.
        /// </summary>
        private void ConditionallyAdd(BindableCollection<DownloadSizeModel> collection, int rows)
        {
            if (collection != null)
            {
                if (!collection.Any(d => d.Rows == rows))
                {
                    collection.Add(new DownloadSizeModel(rows));
                }
            }
        }



        /// <summary>
        /// ActiveItem is replaced without raising the meter-specific flags, so a change to it is
        /// turned into NotifyMeterChanged here.
        /// </summary>
        private void MeterDownloadViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == PropertyHelper.GetPropertyName<Meter>(() => ActiveItem))
            {
                NotifyMeterChanged();
            }
        }

        /// <summary>
        /// Looks only at the active meter's points that are attached to the instrument and
        /// connected. Each point with a meter id goes into slot A or B by its meter index, with a
        /// new view model. Both flags are cleared first, so a slot with no matching point ends up
        /// hidden. Points with another index or no meter id are skipped, and if two points map to
        /// one slot the later one wins.
        /// </summary>
        private void PopulateHarmonics()
        {
            if (MeterPointRegistry.ActiveMeter != null)
            {
                IEnumerable<MeterPoint> meterPoints = MeterPointRegistry.FindMeterPointsForMeter(MeterPointRegistry.ActiveMeter).Where(mp => mp.IsAttachedToInstrument && mp.Connected);
                if (meterPoints != null && meterPoints.Any())
                {
                    MeterPointAHarmonicsInitialized = false;
                    MeterPointBHarmonicsInitialized = false;

                    foreach (MeterPoint meterPoint in meterPoints)
                    {
                        if (meterPoint.MeterId.HasValue)
                        {
                            switch (MeterPointRegistry.FindMeterIndexForConnectedMeterPoint(meterPoint))
                            {
                                case MeterIndex.A:
                                    MeterPointAHarmonics = new MeterPointSelectedHarmonicsViewModel();
                                    MeterPointAHarmonics.MeterPoint = meterPoint;
                                    MeterPointAHarmonicsInitialized = true;
                                    break;

                                case MeterIndex.B:
                                    MeterPointBHarmonics = new MeterPointSelectedHarmonicsViewModel();
                                    MeterPointBHarmonics.MeterPoint = meterPoint;
                                    MeterPointBHarmonicsInitialized = true;
                                    break;

                                default:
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

            // The setters already raise the two flags, but ShowHarmonics is derived and has to be
            // raised here.
            NotifyOfPropertyChange(() => MeterPointAHarmonicsInitialized);
            NotifyOfPropertyChange(() => MeterPointBHarmonicsInitialized);
            NotifyOfPropertyChange(() => ShowHarmonics);
        }

        /// <summary>
        /// Rebuilds the harmonics panels on each activation, so they reflect the registry as it is
        /// when the screen is shown.
        /// </summary>
        protected override void OnActivate()
        {
            base.OnActivate();
            PopulateHarmonics();
        }

        /// <summary>
        /// Re-raises each flag that depends on the active meter, its connection or the task list.
        /// These are computed, so nothing else updates their bindings.
        /// </summary>
        private void NotifyMeterChanged()
        {
            NotifyOfPropertyChange(() => CanDownload);
            NotifyOfPropertyChange(() => CanDownloadTelemetry);
            NotifyOfPropertyChange(() => CanPerformDownload);
            NotifyOfPropertyChange(() => CanLoadDataSegments);
            NotifyOfPropertyChange(() => CanSelectLogs);
            NotifyOfPropertyChange(() => CanOverrideDownloadSize);
            NotifyOfPropertyChange(() => IsSettingsVisible);
        }
        /// <summary>
        /// Finds the shell's active workspace through IoC and keeps its selector and controls parts
        /// for EnableControls and DisableControls.
        /// </summary>
        protected override void OnViewAttached(object view, object context)
        {
            base.OnViewAttached(view, context);

            Light.Client.Features.Shell.WorkspaceViewModel workspaceVM = ((IoC.Get<Osprey.Light.Client.Interfaces.IOspreyShell>() as Shell.ShellViewModel).ActiveItem as Shell.WorkspaceViewModel);
            _addressableSelectorVM = workspaceVM.SelectorViewPart as Other.AddressableSelectorViewModel;
            _addressableControlVM = workspaceVM.ControlsViewPart as Other.AddressableControlViewModel;
        }
        /// <summary>
        /// Re-enables the captured workspace parts after a download call completes. A part that was
        /// not captured is skipped.
        /// </summary>
        private void EnableControls()
        {
            if (_addressableSelectorVM != null)
            {
                _addressableSelectorVM.IsEnabled = true;
            }

            if (_addressableControlVM != null)
            {
                _addressableControlVM.IsEnabled = true;
            }
        }

        /// <summary>
        /// Disables the captured workspace parts while a download is being scheduled, so the user
        /// cannot switch selection meanwhile. A part that was not captured is skipped.
        /// </summary>
        private void DisableControls()
        {
            if (_addressableSelectorVM != null)
            {
                _addressableSelectorVM.IsEnabled = false;
            }

            if (_addressableControlVM != null)
            {
                _addressableControlVM.IsEnabled = false;
            }
        }

        /// <summary>
        /// Explicit interface member that forwards both get and set to the inherited ActiveItem.
        /// </summary>
        Meter IMeterDownloadViewModel.ActiveItem
        {
            get { return ActiveItem; }
            set { ActiveItem = value; }
        }
    }
}
