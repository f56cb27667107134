/*
 * Backs a panel for choosing what stored data to delete: one DeleteCriteria value holds the chosen
 * option, and the Delete* booleans are views of it, so at most one of them is true at a time. Its
 * inputs are item activation through ActivationProcessed, the registry's active meter and its
 * Connected changes, and AddressableChangedEvent messages from the event aggregator. When a meter
 * point is active and criteria can be chosen, it asks the meter point service for the available
 * data range to fill the earliest and latest labels and the default period. For a meter source,
 * LoadMeterPoints fetches the device's meter points into a tick list, and ticking any row switches
 * the criterion to SelectedMeterPoints. Most Can* and Is* flags are computed, so each state change
 * raises notifications for the flags that depend on it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Caliburn.Micro;
using Osprey.Common.DataContracts;
using Osprey.Common.Framework;
using Osprey.Common.Services.Silverlight.OspreyLightServiceReference;
using Osprey.Light.Client.Assets.Resources;
using Osprey.Light.Client.Events;
using Osprey.Light.Client.Features.Other;
using Osprey.Light.Client.Framework;

namespace Osprey.Light.Client.Features.MeterPoints
{
    public class MeterPointDeleteCriteriaViewModel : DetailViewPart<MeterPoint>, IHandle<AddressableChangedEvent>
    {
        /// <summary>
        /// Year-month-day with no time part, so the labels show only the day while PeriodStart and
        /// PeriodEnd keep the full time.
        /// </summary>
        private const string DateFormat = "yyyy-MM-dd";

        private bool _deleteAllMeterPointsVisible = true;
        private DeleteCriteria _criteria;
        private string _dataPointCount;
        private DateTime _periodStart = DateTime.Today;
        /// <summary>
        /// Today's whole day: midnight tomorrow minus one tick, so the end falls on the last tick
        /// of today. The same default is restored in OnItemActivationProcessed and Handle.
        /// </summary>
        private DateTime _periodEnd = DateTime.Today.AddDays(1).AddTicks(-1);
        private string _earliestData;
        private string _latestData;
        /// <summary>
        /// LoadMeterPoints adds a watch here, and OnGetMeterPointsForDeleteCompleted removes it
        /// when the reply arrives.
        /// </summary>
        private IBusyWatcher _busyWatcher;
        private string _busyMessage;
        private DataSource _dataSource;

        /// <summary>
        /// Null until LoadMeterPoints returns at least one row. It is set back to null on every
        /// activation and whenever a criterion other than SelectedMeterPoints is chosen.
        /// </summary>
        private BindableCollection<DeviceMeterPoint> _deviceMeterPoints;

        private MeterPointRegistry _registry;
        private AddressableType _addressableType;
        private string _name;
        private string _serialNumber;

        /// <summary>
        /// _criteria starts as AllInstrumentData, the enum's first member. For a Driver source, the
        /// DataSource assignment below therefore moves it to MeterPoint. The event aggregator
        /// subscription lets Handle receive AddressableChangedEvent.
        /// </summary>
        public MeterPointDeleteCriteriaViewModel(IEventAggregator eventAggregator, IBusyWatcher busyWatcher,
            DataSource source, MeterPointRegistry registry)
            : base(eventAggregator)
        {
            eventAggregator.Subscribe(this);
            ActivationProcessed += OnItemActivationProcessed;
            DataSource = source;
            BusyWatcher = busyWatcher;
            Registry = registry;
            Registry.ActiveMeterChangedEvent += Registry_ActiveMeterChangedEvent;
            // Connection changes are watched only for the meter that is active when the
            // constructor runs, and only for a Meter data source.
            if (Registry.ActiveMeter != null && DataSource == DataSource.Meter)
            {
                Registry.ActiveMeter.PropertyChanged += ActiveMeter_PropertyChanged;
            }
        }

        /// <summary>
        /// When the active meter connects or disconnects, every flag that reads a Connected state
        /// is re-announced so bound controls re-query it.
        /// </summary>
        private void ActiveMeter_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == PropertyHelper.GetPropertyName(() => Registry.ActiveMeter.Connected))
            {
                NotifyOfPropertyChange(() => CanSelectDeleteCriteria);
                NotifyOfPropertyChange(() => CanDelete);
                NotifyOfPropertyChange(() => CanSelectDateRange);
                NotifyOfPropertyChange(() => CanSelectDateRange);
                NotifyOfPropertyChange(() => IsDeleteMeterData);
                NotifyOfPropertyChange(() => IsDeleteOspreyData);
                NotifyOfPropertyChange(() => CanLoadMeterPoints);
            }
        }

        /// <summary>
        /// Precondition: Registry.ActiveMeter must be set, because its Id is read when the request
        /// is built. The busy watch added here stays until OnGetMeterPointsForDeleteCompleted
        /// removes it.
        /// </summary>
        public void LoadMeterPoints()
        {
            BusyMessage = ApplicationStrings.DeleteData_LoadingMeterPoints;
            BusyWatcher.AddWatch(false, 20000);
            new WebServiceResult<MeterServiceClient, GetConnectedMeterMeterPointsCompletedEventArgs>(s =>
                s.GetConnectedMeterMeterPointsAsync(Registry.ActiveMeter.Id), OnGetMeterPointsForDeleteCompleted).
                BeginExecute();
        }

        protected override void OnActivate()
        {
            base.OnActivate();
        }

        /// <summary>
        /// Detaches from the last item and forgets it, so no Connected handler stays attached while
        /// this part is inactive.
        /// </summary>
        protected override void OnDeactivate(bool close)
        {
            if (PrevActiveItem != null)
            {
                PrevActiveItem.PropertyChanged -= ActiveItem_PropertyChanged;
                PrevActiveItem = null;
            }
            base.OnDeactivate(close);
        }

        /// <summary>
        /// Runs after each activation and, through Registry_ActiveMeterChangedEvent, after each
        /// active meter change. On success it moves the Connected subscription from the previous
        /// item to the new one. It then either requests the data range or resets Name and the
        /// period to today's default.
        /// </summary>
        private void OnItemActivationProcessed(object sender, ActivationProcessedEventArgs e)
        {
            if (e.Success)
            {
                if (PrevActiveItem != null)
                {
                    PrevActiveItem.PropertyChanged -= ActiveItem_PropertyChanged;
                }
                if (ActiveItem != null)
                {
                    ActiveItem.PropertyChanged += ActiveItem_PropertyChanged;
                }

                // Also takes the else path when a meter, rather than a meter point, is addressed,
                // or when criteria can't be chosen.
                if (CanSelectDeleteCriteria && IsDeleteMeterPoint && ActiveItem != null)
                {
                    GetAvailableDateRangeAsync().Run();
                    // Name is copied only when the active item is among the registry's connected
                    // meter points. Otherwise Name keeps its previous value on this path.
                    if (Registry.MeterPoints.Where(mp => mp.Connected).Contains(ActiveItem))
                    {
                        Name = ActiveItem.Name;
                    }
                }
                else
                {
                    Name = string.Empty;
                    PeriodStart = DateTime.Today;
                    PeriodEnd = DateTime.Today.AddDays(1).AddTicks(-1);
                }

                if (Registry.ActiveMeter != null)
                {
                    SerialNumber = Registry.ActiveMeter.SerialNumber;
                }

                // Remembered so the next activation or OnDeactivate can unsubscribe from this
                // item.
                PrevActiveItem = ActiveItem;
            }

            // Runs whether or not activation succeeded, so a list loaded earlier has to be fetched
            // again with LoadMeterPoints after any activation.
            DeviceMeterPoints = null;

            NotifyOfPropertyChange(() => IsDeleteMeterData);
            NotifyOfPropertyChange(() => IsDeleteOspreyData);
            NotifyOfPropertyChange(() => CanSelectDeleteCriteria);
            NotifyOfPropertyChange(() => CanDelete);
            NotifyOfPropertyChange(() => CanSelectDateRange);
            NotifyOfPropertyChange(() => CanLoadMeterPoints);
            NotifyOfPropertyChange(() => HasDeviceMeterPoints);
            NotifyOfPropertyChange(() => CanResetInstrument);

            return;
        }

        private MeterPoint PrevActiveItem { get; set; }

        /// <summary>
        /// A one-step Caliburn.Micro coroutine that callers start with Run(). It requests the data
        /// range of ActiveItem for the current DataSource, reading ActiveItem when the request is
        /// made. Only the reply's success path changes any state.
        /// </summary>
        private IEnumerable<IResult> GetAvailableDateRangeAsync()
        {
            yield return new WebServiceResult<MeterPointServiceClient, GetDataDateRangeCompletedEventArgs>(
                s => s.GetDataDateRangeAsync(DataSource, ActiveItem.Id), e =>
                {
                    if (ErrorHelper.EnsureExecuteOK(e))
                    {
                        if (e.Result == null)
                        {
                            // DataPointCount is set only here. A successful reply with a range
                            // leaves its previous text in place.
                            EarliestData = "No data available";
                            LatestData = "No data available";
                            DataPointCount = "No data available";
                            var now = DateTime.Now;
                            // Start and end become the same instant, midnight today, which gives a
                            // range of zero length.
                            PeriodStart = new DateTime(now.Year, now.Month, now.Day, 0, 0, 0, DateTimeKind.Local);
                            PeriodEnd = PeriodStart;
                            return;
                        }

                        EarliestData = e.Result.StartLocal.ToString(DateFormat);
                        LatestData = e.Result.EndLocal.ToString(DateFormat);

                        var start = e.Result.StartLocal;

                        // Rebuilding from the date parts drops the fractional seconds and marks
                        // the value as local. For example, 08:00:05.700 becomes 08:00:05.
                        PeriodStart = new DateTime(start.Year, start.Month, start.Day, start.Hour, start.Minute,
                            start.Second, DateTimeKind.Local);
                        var end = e.Result.EndLocal;
                        // The end is truncated the same way and then moved forward one second, so
                        // the last sample's whole second is included. For example, 10:15:30.250
                        // becomes 10:15:31.000.
                        PeriodEnd = new DateTime(end.Year, end.Month, end.Day, end.Hour, end.Minute, end.Second,
                            DateTimeKind.Local).
                            AddSeconds(1);
                    }
                });
        }

        #region Event Handlers

        /// <summary>
        /// Reacts only to Connected changes on the active item. The data range is fetched again
        /// only for a Meter source when criteria can be chosen.
        /// </summary>
        private void ActiveItem_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == PropertyHelper.GetPropertyName(() => ActiveItem.Connected))
            {
                if (DataSource == DataSource.Meter)
                {
                    if (CanSelectDeleteCriteria)
                    {
                        GetAvailableDateRangeAsync().Run();
                    }
                }

                NotifyOfPropertyChange(() => CanSelectDeleteCriteria);
                NotifyOfPropertyChange(() => CanDelete);
                NotifyOfPropertyChange(() => IsDeleteMeterData);
                NotifyOfPropertyChange(() => CanSelectDateRange);
                NotifyOfPropertyChange(() => CanSelectDateRange);
                NotifyOfPropertyChange(() => IsDeleteMeterData);
                NotifyOfPropertyChange(() => IsDeleteOspreyData);
                NotifyOfPropertyChange(() => CanLoadMeterPoints);
                NotifyOfPropertyChange(() => CanResetInstrument);
            }
        }

        /// <summary>
        /// Treats a change of active meter as a successful activation, so the full refresh runs
        /// again against the current ActiveItem.
        /// </summary>
        private void Registry_ActiveMeterChangedEvent(object sender, MeterPointRegistry.ActiveMeterChangedEventArgs e)
        {
            OnItemActivationProcessed(sender, new ActivationProcessedEventArgs {Success = true});
        }

        /// <summary>
        /// Ticking any row selects SelectedMeterPoints and re-announces the option booleans.
        /// Clearing every tick leaves the criterion unchanged, and CanDelete then evaluates to
        /// false for a meter source.
        /// </summary>
        private void DeviceMeterPoint_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "Delete")
            {
                if (DeviceMeterPoints.Any(d => d.Delete))
                {
                    Criteria = DeleteCriteria.SelectedMeterPoints;
                    NotifyOfPropertyChange(() => DeleteAllInstrumentData);
                    NotifyOfPropertyChange(() => DeleteDataForAllMeterPoints);
                    NotifyOfPropertyChange(() => DeleteMeterPointData);
                    NotifyOfPropertyChange(() => DeleteMeterPoint);
                    NotifyOfPropertyChange(() => DeleteForDateRange);
                }
                NotifyOfPropertyChange(() => CanDelete);
            }
        }

        /// <summary>
        /// Called by every criterion setter except DeleteDataForSelectedMeterPoints, so ticks made
        /// in the list don't carry over to another option.
        /// </summary>
        private void ClearInstrumentMeterPointDeleteSelection()
        {
            NotifyOfPropertyChange(() => IsDeleteDataForSelectedMeterPoints);
            DeviceMeterPoints = null;
            NotifyOfPropertyChange(() => HasDeviceMeterPoints);
        }

        #endregion
        #region Delete Options

        /// <summary>
        /// AllInstrumentData comes first, so it is the default value of an unset _criteria.
        /// </summary>
        public enum DeleteCriteria
        {
            AllInstrumentData,
            DataForAllMeterPoints,
            MeterPoint,
            MeterPointData,
            DateRange,
            SelectedMeterPoints,
            DataForAllMeterPointsForRange,
        };

        #endregion

        #region Properties

        /// <summary>
        /// True only for the two range-based criteria, and only while criteria can be chosen.
        /// </summary>
        public bool CanSelectDateRange
        {
            get
            {
                return CanSelectDeleteCriteria &&
                       (Criteria == DeleteCriteria.DateRange || Criteria == DeleteCriteria.DataForAllMeterPointsForRange);
            }
        }

        /// <summary>
        /// For Driver, an active meter point is required, and only MeterPoint, MeterPointData,
        /// DateRange or DataForAllMeterPointsForRange is accepted. For Meter, a connected active
        /// meter is required; AllInstrumentData and DataForAllMeterPoints pass at once, and
        /// SelectedMeterPoints needs at least one ticked row. Any other source yields false.
        /// </summary>
        public bool CanDelete
        {
            get
            {
                switch (DataSource)
                {
                    case DataSource.Driver:

                        if (Registry.ActiveMeterPoint != null)
                        {
                            if (DeleteMeterPoint || DeleteMeterPointData || DeleteForDateRange ||
                                DeleteRangeForAllMeterpoints)
                            {
                                return true;
                            }
                        }
                        else
                        {
                            return false;
                        }
                        // Reaches the final return false, which covers AllInstrumentData,
                        // DataForAllMeterPoints and SelectedMeterPoints for a Driver source.
                        break;

                    case DataSource.Meter:

                        if (Registry.ActiveMeter == null || (Registry.ActiveMeter != null && !Registry.ActiveMeter.Connected))
                        {
                            return false;
                        }

                        if (!DeleteAllInstrumentData && !DeleteDataForAllMeterPoints)
                        {
                            if (DeleteDataForSelectedMeterPoints && DeviceMeterPoints != null &&
                                DeviceMeterPoints.Any(mp => mp.Delete))
                            {
                                return true;
                            }
                            else if (DeleteMeterPoint || DeleteMeterPointData || DeleteForDateRange)
                            {
                                return true;
                            }
                            else
                            {
                                return false;
                            }
                        }
                        else
                        {
                            return true;
                        }
                }
                return false;
            }
        }

        public bool CanDeleteAllData
        {
            get { return DataSource == DataSource.Meter; }
        }

        /// <summary>
        /// Bound like a radio button: setting true selects this criterion, and setting false leaves
        /// Criteria as it is. The criterion changes only when another option is set true. The
        /// sibling setters below follow the same rule.
        /// </summary>
        public bool DeleteMeterPointData
        {
            get { return Criteria == DeleteCriteria.MeterPointData; }
            set
            {
                if (value)
                {
                    Criteria = DeleteCriteria.MeterPointData;
                    ClearInstrumentMeterPointDeleteSelection();
                }
                NotifyOfPropertyChange(() => CanDelete);
            }
        }

        public bool DeleteAllMeterPointsVisible
        {
            get { return _deleteAllMeterPointsVisible; }
            set
            {
                _deleteAllMeterPointsVisible = value;
                NotifyOfPropertyChange(() => DeleteAllMeterPointsVisible);
            }
        }

        public bool DeleteRangeForAllMeterpoints
        {
            get { return Criteria == DeleteCriteria.DataForAllMeterPointsForRange; }
            set
            {
                if (value)
                {
                    Criteria = DeleteCriteria.DataForAllMeterPointsForRange;
                    ClearInstrumentMeterPointDeleteSelection();
                }
                NotifyOfPropertyChange(() => DeleteRangeForAllMeterpoints);
            }
        }


        public bool DeleteAllInstrumentData
        {
            get { return Criteria == DeleteCriteria.AllInstrumentData; }
            set
            {
                if (value)
                {
                    Criteria = DeleteCriteria.AllInstrumentData;
                    ClearInstrumentMeterPointDeleteSelection();
                }
                NotifyOfPropertyChange(() => CanDelete);
            }
        }

        public bool DeleteDataForAllMeterPoints
        {
            get { return Criteria == DeleteCriteria.DataForAllMeterPoints; }
            set
            {
                if (value)
                {
                    Criteria = DeleteCriteria.DataForAllMeterPoints;
                    ClearInstrumentMeterPointDeleteSelection();
                }
                NotifyOfPropertyChange(() => CanDelete);
            }
        }

        public bool DeleteMeterPoint
        {
            get { return Criteria == DeleteCriteria.MeterPoint; }
            set
            {
                if (value)
                {
                    Criteria = DeleteCriteria.MeterPoint;
                    ClearInstrumentMeterPointDeleteSelection();
                }
                NotifyOfPropertyChange(() => CanDelete);
            }
        }

        public bool DeleteForDateRange
        {
            get { return Criteria == DeleteCriteria.DateRange; }
            set
            {
                if (value)
                {
                    Criteria = DeleteCriteria.DateRange;
                    ClearInstrumentMeterPointDeleteSelection();
                }
                NotifyOfPropertyChange(() => CanDelete);
            }
        }

        /// <summary>
        /// Unlike the other options, this one keeps DeviceMeterPoints, because the ticked rows are
        /// the selection.
        /// </summary>
        public bool DeleteDataForSelectedMeterPoints
        {
            get { return Criteria == DeleteCriteria.SelectedMeterPoints; }
            set
            {
                if (value)
                {
                    Criteria = DeleteCriteria.SelectedMeterPoints;
                    NotifyOfPropertyChange(() => IsDeleteDataForSelectedMeterPoints);
                }
                NotifyOfPropertyChange(() => CanDelete);
            }
        }

        public DateTime PeriodStart
        {
            get { return _periodStart; }
            set
            {
                _periodStart = value;
                NotifyOfPropertyChange(() => PeriodStart);
            }
        }

        public DateTime PeriodEnd
        {
            get { return _periodEnd; }
            set
            {
                _periodEnd = value;
                NotifyOfPropertyChange(() => PeriodEnd);
            }
        }

        public string EarliestData
        {
            get { return _earliestData; }
            set
            {
                _earliestData = value;
                NotifyOfPropertyChange(() => EarliestData);
            }
        }

        public string LatestData
        {
            get { return _latestData; }
            set
            {
                _latestData = value;
                NotifyOfPropertyChange(() => LatestData);
            }
        }

        public string DataPointCount
        {
            get { return _dataPointCount; }
            set
            {
                _dataPointCount = value;
                NotifyOfPropertyChange(() => DataPointCount);
            }
        }

        /// <summary>
        /// The setter announces only some of the option booleans. Code that changes Criteria
        /// elsewhere raises the rest itself, as DeviceMeterPoint_PropertyChanged and
        /// OnGetMeterPointsForDeleteCompleted do.
        /// </summary>
        public DeleteCriteria Criteria
        {
            get { return _criteria; }
            private set
            {
                _criteria = value;
                NotifyOfPropertyChange(() => DeleteMeterPoint);
                NotifyOfPropertyChange(() => DeleteForDateRange);
                NotifyOfPropertyChange(() => CanSelectDateRange);
                NotifyOfPropertyChange(() => DeleteDataForAllMeterPoints);
            }
        }

        /// <summary>
        /// DataSource is assigned only in the constructor, so this flag and the next three are
        /// fixed for the instance's lifetime. Only the AddressableType part of
        /// IsDeleteMeterDataMeterPoint can change, through Handle.
        /// </summary>
        public bool IsDeleteMeterData
        {
            get { return DataSource == DataSource.Meter; }
        }

        public bool IsDeleteOspreyData
        {
            get { return DataSource == DataSource.Driver; }
        }

        public bool IsDeleteMeterDataMeter
        {
            get { return DataSource == DataSource.Meter ; }
        }

        public bool IsDeleteMeterDataMeterPoint
        {
            get { return DataSource == DataSource.Meter && AddressableType == AddressableType.MeterPoint; }
        }


        public bool IsDeleteMeterPoint
        {
            get { return AddressableType == AddressableType.MeterPoint; }
        }

        public IBusyWatcher BusyWatcher
        {
            get { return _busyWatcher; }
            set
            {
                if (_busyWatcher != value)
                {
                    _busyWatcher = value;
                    NotifyOfPropertyChange(() => BusyWatcher);
                }
            }
        }

        public string BusyMessage
        {
            get { return _busyMessage; }
            set
            {
                if (_busyMessage != value)
                {
                    _busyMessage = value;
                    NotifyOfPropertyChange(() => BusyMessage);
                }
            }
        }

        public BindableCollection<DeviceMeterPoint> DeviceMeterPoints
        {
            get { return _deviceMeterPoints; }
            set
            {
                // Notifies only when a different collection instance is assigned. Changes inside
                // the same collection raise nothing here.
                if (_deviceMeterPoints != value)
                {
                    _deviceMeterPoints = value;
                    NotifyOfPropertyChange(() => DeviceMeterPoints);
                    NotifyOfPropertyChange(() => HasDeviceMeterPoints);
                }
            }
        }

        /// <summary>
        /// False both when no list is loaded and when the loaded list is empty.
        /// </summary>
        public bool HasDeviceMeterPoints
        {
            get { return DeviceMeterPoints != null && DeviceMeterPoints.Any(); }
        }

        public bool CanLoadMeterPoints
        {
            get { return CanSelectDeleteCriteria; }
        }

        /// <summary>
        /// Depends only on the active meter's connection, whatever the DataSource or
        /// AddressableType.
        /// </summary>
        public bool CanResetInstrument
        {
            get { return Registry.ActiveMeter != null && Registry.ActiveMeter.Connected; }
        }

        public bool IsDeleteDataForSelectedMeterPoints
        {
            get { return DeleteDataForSelectedMeterPoints; }
        }

        /// <summary>
        /// For a meter, requires a connected active meter. For a meter point, requires
        /// Registry.ActiveMeterPoint, which must also be connected when the source is Meter. Any
        /// other AddressableType gives false.
        /// </summary>
        public bool CanSelectDeleteCriteria
        {
            get
            {
                var canSelectCriteria = false;
                switch (AddressableType)
                {
                    case AddressableType.Meter:
                        canSelectCriteria = Registry.ActiveMeter != null &&
                                            Registry.ActiveMeter.Connected;
                        break;
                    case AddressableType.MeterPoint:
                        switch (DataSource)
                        {
                            case DataSource.Driver:
                                canSelectCriteria = Registry.ActiveMeterPoint != null;
                                break;
                            case DataSource.Meter:
                                canSelectCriteria = Registry.ActiveMeterPoint != null &&
                                                    Registry.ActiveMeterPoint.Connected;
                                break;
                        }
                        break;
                }
                return canSelectCriteria;
            }
        }

        public AddressableType AddressableType
        {
            get { return _addressableType; }
            set
            {
                _addressableType = value;
                NotifyOfPropertyChange(() => AddressableType);
            }
        }

        /// <summary>
        /// Assigned once in the constructor, and the constructor subscribes to its events right
        /// after.
        /// </summary>
        public MeterPointRegistry Registry
        {
            get { return _registry; }
            private set { _registry = value; }
        }

        public string Name
        {
            get { return _name; }
            set
            {
                if (_name != value)
                {
                    _name = value;
                    NotifyOfPropertyChange(() => Name);
                }
            }
        }

        public string SerialNumber
        {
            get { return _serialNumber; }
            set
            {
                if (_serialNumber != value)
                {
                    _serialNumber = value;
                    NotifyOfPropertyChange(() => SerialNumber);
                }
            }
        }

        private DataSource DataSource
        {
            get { return _dataSource; }
            // Switching to Driver while AllInstrumentData is selected, which is also the starting
            // criterion, moves the choice to MeterPoint, because CanDelete's Driver branch never
            // accepts AllInstrumentData.
            set
            {
                _dataSource = value;

                if (_dataSource == DataSource.Driver && DeleteAllInstrumentData)
                {
                    DeleteAllInstrumentData = false;
                    DeleteMeterPoint = true;
                }

                NotifyOfPropertyChange(() => IsDeleteMeterData);
                NotifyOfPropertyChange(() => IsDeleteOspreyData);
            }
        }

        #endregion

        #region Web Service Handlers

        /// <summary>
        /// The busy watch is removed first, whatever the outcome. On success, each returned pair
        /// becomes a row named by its key, with its value as IsAttached, and each row is subscribed
        /// so ticks reach DeviceMeterPoint_PropertyChanged. An empty result shows an alert naming
        /// the meter's serial number and leaves DeviceMeterPoints unchanged.
        /// </summary>
        private void OnGetMeterPointsForDeleteCompleted(GetConnectedMeterMeterPointsCompletedEventArgs e)
        {
            BusyWatcher.RemoveWatch();
            if (ErrorHelper.EnsureExecuteOK(e))
            {
                var list = new BindableCollection<DeviceMeterPoint>();

                if (e.Result.Count > 0)
                {
                    foreach (var pair in e.Result)
                    {
                        var dmp = new DeviceMeterPoint {Name = pair.Key, IsAttached = pair.Value};
                        dmp.PropertyChanged += DeviceMeterPoint_PropertyChanged;
                        list.Add(dmp);
                    }

                    DeviceMeterPoints = new BindableCollection<DeviceMeterPoint>(list);
                }
                else
                {
                    TelerikWindowManager.Alert(ApplicationStrings.ConfigurationWorkspaceViewModel_Alert,
                        string.Format(ApplicationStrings.DeleteData_NoDeviceMeterPointsFound, Registry.ActiveMeter.SerialNumber),
                        ApplicationStrings.OkButton);
                }
            }

            // The criterion switches to SelectedMeterPoints even when the call failed or returned
            // no rows.
            Criteria = DeleteCriteria.SelectedMeterPoints;
            NotifyOfPropertyChange(() => DeleteAllInstrumentData);
            NotifyOfPropertyChange(() => DeleteDataForAllMeterPoints);
            return;
        }

        #endregion

        #region Nested Types
        /// <summary>
        /// One row of the tick list: Name and IsAttached come from the service, and the user sets
        /// Delete. Each setter raises only on a real change, so the parent's "Delete" handler runs
        /// only when a tick actually flips.
        /// </summary>
        public class DeviceMeterPoint : PropertyChangedBase
        {
            private string _name;
            private bool _isAttached;
            private bool _delete;

            public string Name
            {
                get { return _name; }
                set
                {
                    if (_name != value)
                    {
                        _name = value;
                        NotifyOfPropertyChange(() => Name);
                    }
                }
            }

            public bool IsAttached
            {
                get { return _isAttached; }
                set
                {
                    if (_isAttached != value)
                    {
                        _isAttached = value;
                        NotifyOfPropertyChange(() => IsAttached);
                    }
                }
            }

            public bool Delete
            {
                get { return _delete; }
                set
                {
                    if (_delete != value)
                    {
                        _delete = value;
                        NotifyOfPropertyChange(() => Delete);
                    }
                }
            }
        }
        #endregion

        #region IHandle<AddressableChangedEvent> Members

        /// <summary>
        /// Records which kind of addressable is selected and re-announces the flags that depend on
        /// it. Name and the period follow the same connected meter point test used on activation,
        /// though no data range is requested here.
        /// </summary>
        public void Handle(AddressableChangedEvent message)
        {
            AddressableType = message.Addressable;
            NotifyOfPropertyChange(() => IsDeleteMeterDataMeter);
            NotifyOfPropertyChange(() => IsDeleteMeterDataMeterPoint);
            NotifyOfPropertyChange(() => IsDeleteMeterPoint);
            NotifyOfPropertyChange(() => CanSelectDeleteCriteria);
            NotifyOfPropertyChange(() => CanDelete);
            if (Registry.MeterPoints.Where(mp => mp.Connected).Contains(ActiveItem))
            {
                Name = ActiveItem.Name;
            }
            else
            {
                Name = string.Empty;
                PeriodStart = DateTime.Today;
                PeriodEnd = DateTime.Today.AddDays(1).AddTicks(-1);
            }
            // When a meter point is addressed but criteria can't be chosen, the serial number is
            // blanked and the active meter's serial is not copied.
            if (AddressableType == AddressableType.MeterPoint && !CanSelectDeleteCriteria)
            {
                SerialNumber = string.Empty;
                return;
            }
            if (Registry.ActiveMeter != null)
            {
                SerialNumber = Registry.ActiveMeter.SerialNumber;
            }
        }

        #endregion
    }
}
