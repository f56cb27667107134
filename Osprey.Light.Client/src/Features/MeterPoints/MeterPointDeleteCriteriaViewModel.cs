/*
 * Lets the user choose what to delete, either data on a connected instrument or data in the other
 * data source, and works out which delete choices are enabled. A single DeleteCriteria value holds
 * the chosen mode. Each boolean Delete... property reads that value or sets it, and the Criteria
 * setter raises change notifications so the radio-style bindings refresh together. Activating an
 * item, changing the registry's active meter, a change to the Connected flag of the active item or
 * meter, and an AddressableChangedEvent all re-check the Can... properties, and some of them start
 * a web-service query for the stored date range. LoadMeterPoints fills DeviceMeterPoints, and the
 * Delete ticks on its rows feed back into Criteria and CanDelete.
 */
namespace Osprey.Light.Client.Features.MeterPoints
{
  using System;
  using System.Collections.Generic;
  using System.ComponentModel;
  using System.ComponentModel.Composition;
  using System.Linq;
  using System.Reactive.Linq;
  using Caliburn.Micro;
  using Osprey.Common.DataContracts;
  using Osprey.Common.Framework;
  using Osprey.Common.Interfaces.Services;
  using Osprey.Light.Client.Assets.Resources;
  using Osprey.Light.Client.Events;
  using Osprey.Light.Client.Features.Other;
  using Osprey.Light.Client.Framework;
  using static Osprey.Light.Client.Framework.PropertyHelper;

  public class MeterPointDeleteCriteriaViewModel : DetailViewPart<MeterPoint>, IHandle<AddressableChangedEvent>
  {
    /// <summary>
    /// One row in the meter point list fetched from the active meter. Name and IsAttached come from
    /// the key and value of the service's dictionary, and the user sets Delete. Each setter raises
    /// PropertyChanged only when the value differs, so setting Delete to its current value never
    /// reaches DeviceMeterPoint_PropertyChanged.
    /// </summary>
    public class DeviceMeterPoint : PropertyChangedBase
    {
      private string _name;

      private bool _isAttached;

      private bool _delete;

      public string Name
      {
        get => _name;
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
        get => _isAttached;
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
        get => _delete;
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

    private bool _deleteAllMeterPointsVisible;

    /// <summary>
    /// Starts as the first enum member, AllInstrumentData, until something assigns Criteria.
    /// </summary>
    private DeleteCriteria _criteria;

    private string _dataPointCount;

    private DateTime _periodStart;

    private DateTime _periodEnd;

    private string _earliestData;

    private string _latestData;

    private IBusyWatcher _busyWatcher;

    private string _busyMessage;

    private DataSource _dataSource;

    private BindableCollection<DeviceMeterPoint> _deviceMeterPoints;

    private MeterPointRegistry _registry;

    private AddressableType _addressableType;

    private string _name;

    private string _serialNumber;

    private const string DateFormat = "yyyy-MM-dd";

    public MeterPointDeleteCriteriaViewModel(IEventAggregator eventAggregator, IBusyWatcher busyWatcher, DataSource source, MeterPointRegistry registry)
      : base(eventAggregator)
    {
      this._deleteAllMeterPointsVisible = true;
      this._periodStart = DateTime.Today;
      // The default period covers all of today, from 00:00:00 to the last tick before tomorrow's
      // midnight (23:59:59.9999999).
      this._periodEnd = DateTime.Today.AddDays(1d).AddTicks(-1L);
      this._addressableType = AddressableType.MeterPoint;
      // The subscription lets Handle receive AddressableChangedEvent messages.
      eventAggregator.Subscribe(this);
      this.ActivationProcessed += this.OnItemActivationProcessed;
      // DataSource is assigned while Criteria still holds AllInstrumentData. For the
      // non-Instrument source, its setter therefore switches the mode to MeterPoint straight away.
      this.DataSource = source;
      this.BusyWatcher = busyWatcher;
      this.Registry = registry;
      this.Registry.ActiveMeterChangedEvent += this.Registry_ActiveMeterChangedEvent;
      // The subscription is made once, to the meter that is active at this point, and only for the
      // Instrument source.
      if (this.Registry.ActiveMeter != null && DataSource.Instrument == this.DataSource)
      {
        this.Registry.ActiveMeter.PropertyChanged += this.ActiveMeter_PropertyChanged;
      }
    }

    /// <summary>
    /// The enablement properties depend on the meter's Connected flag, so they are raised again
    /// whenever that flag changes.
    /// </summary>
    private void ActiveMeter_PropertyChanged(object sender, PropertyChangedEventArgs e)
    {
      if (e.PropertyName == GetPropertyName(() => Registry.ActiveMeter.Connected))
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
    /// Reads Registry.ActiveMeter's Id and SerialNumber, so an active meter must be set when this
    /// runs. The service returns meter point names mapped to an attached flag.
    /// </summary>
    public void LoadMeterPoints()
    {
      this.BusyMessage = ApplicationStrings.DeleteData_LoadingMeterPoints;
      this.BusyWatcher.AddWatch(reset: false, 20000);
      new WebServiceResult<Dictionary<string, bool>>((IElveTecService s) => s.GetConnectedMeterMeterPoints(Registry.ActiveMeter.Id), delegate (AsyncCompletedEventArgs<Dictionary<string, bool>> e)
      {
        // The watch is removed before the result is checked, so the busy indicator clears on
        // failure as well as on success.
        this.BusyWatcher.RemoveWatch();
        if (e.EnsureExecuteOK())
        {
          BindableCollection<DeviceMeterPoint> bindableCollection = new BindableCollection<DeviceMeterPoint>();
          // If the result is empty, DeviceMeterPoints is left as it was and an alert names the
          // meter's serial number.
          if (e.Result.Count > 0)
          {
            foreach (KeyValuePair<string, bool> item in e.Result)
            {
              DeviceMeterPoint deviceMeterPoint = new DeviceMeterPoint();
              deviceMeterPoint.Name = item.Key;
              deviceMeterPoint.IsAttached = item.Value;
              // Hooking each row means that ticking its Delete box updates Criteria and CanDelete.
              deviceMeterPoint.PropertyChanged += this.DeviceMeterPoint_PropertyChanged;
              bindableCollection.Add(deviceMeterPoint);
            }
            // The rows are built first and assigned in one go, so bound views get a single
            // collection change.
            this.DeviceMeterPoints = new BindableCollection<DeviceMeterPoint>(bindableCollection);
          }
          else
          {
            TelerikWindowManager.Alert(ApplicationStrings.ConfigurationWorkspaceViewModel_Alert, string.Format(ApplicationStrings.DeleteData_NoDeviceMeterPointsFound, this.Registry.ActiveMeter.SerialNumber), ApplicationStrings.OkButton);
          }
        }
        // This runs whether the call failed, returned nothing or filled the list, so the mode
        // always ends on SelectedMeterPoints. The Criteria setter does not raise
        // DeleteAllInstrumentData or CanDelete, so they are raised here.
        this.Criteria = DeleteCriteria.SelectedMeterPoints;
        NotifyOfPropertyChange(() => this.DeleteAllInstrumentData);
        NotifyOfPropertyChange(() => this.DeleteDataForAllMeterPoints);
        NotifyOfPropertyChange(() => this.CanDelete);
      }).BeginExecute();
    }

    protected override void OnActivate()
    {
      base.OnActivate();
    }

    /// <summary>
    /// Detaches from the last tracked item, so a deactivated view model stops reacting to its
    /// Connected changes. PrevActiveItem is cleared so the next activation does not unsubscribe a
    /// second time.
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
    /// The item whose PropertyChanged this view model is currently subscribed to. It is kept so the
    /// subscription can be removed when the active item changes.
    /// </summary>
    private MeterPoint PrevActiveItem { get; set; }

    private void OnItemActivationProcessed(object sender, ActivationProcessedEventArgs e)
    {
      // On a failed activation the subscription swap and the date and name refresh are skipped,
      // but the list is still cleared and the notifications below still run.
      if (e.Success)
      {
        if (this.PrevActiveItem != null)
        {
          this.PrevActiveItem.PropertyChanged -= this.ActiveItem_PropertyChanged;
        }
        if (this.ActiveItem != null)
        {
          this.ActiveItem.PropertyChanged += this.ActiveItem_PropertyChanged;
        }
        // The stored date range is fetched only when criteria can be selected, the addressable
        // type is MeterPoint and an item is active. Run drives the coroutine.
        if (this.CanSelectDeleteCriteria && this.IsDeleteMeterPoint && this.ActiveItem != null)
        {
          this.GetAvailableDateRangeAsync().Run();
          // Name is filled only when the active item is among the registry's connected meter
          // points. Otherwise Name keeps its previous value.
          if (this.Registry.MeterPoints.Where((MeterPoint mp) => mp.Connected).Contains(this.ActiveItem))
          {
            this.Name = this.ActiveItem.Name;
          }
        }
        else
        {
          this.Name = string.Empty;
          this.PeriodStart = DateTime.Today;
          // The reset end here is today at 23:59:00, not the last tick of the day as in the
          // constructor.
          this.PeriodEnd = DateTime.Today.AddDays(1d).AddMinutes(-1.0);
        }
        if (this.Registry.ActiveMeter != null)
        {
          this.SerialNumber = this.Registry.ActiveMeter.SerialNumber;
        }
        this.PrevActiveItem = this.ActiveItem;
      }
      // Rows loaded for the previous item are dropped, so LoadMeterPoints must be called again for
      // the new one.
      this.DeviceMeterPoints = null;
      this.NotifyOfPropertyChange(() => this.IsDeleteMeterData);
      this.NotifyOfPropertyChange(() => this.IsDeleteOspreyData);
      this.NotifyOfPropertyChange(() => this.CanSelectDeleteCriteria);
      this.NotifyOfPropertyChange(() => this.CanDelete);
      this.NotifyOfPropertyChange(() => this.CanSelectDateRange);
      this.NotifyOfPropertyChange(() => this.CanLoadMeterPoints);
      this.NotifyOfPropertyChange(() => this.HasDeviceMeterPoints);
      this.NotifyOfPropertyChange(() => this.CanResetInstrument);
    }

    /// <summary>
    /// Only a change of the item's Connected flag matters. For the Instrument source the date range
    /// is fetched again when CanSelectDeleteCriteria is true, which depends on the registry's
    /// active meter point being connected.
    /// </summary>
    private void ActiveItem_PropertyChanged(object sender, PropertyChangedEventArgs e)
    {
      if (e.PropertyName == GetPropertyName(() => ActiveItem.Connected))
      {
        if (this.DataSource == DataSource.Instrument && this.CanSelectDeleteCriteria)
        {
          this.GetAvailableDateRangeAsync().Run();
        }
        this.NotifyOfPropertyChange(() => this.CanSelectDeleteCriteria);
        this.NotifyOfPropertyChange(() => this.CanDelete);
        this.NotifyOfPropertyChange(() => this.IsDeleteMeterData);
        this.NotifyOfPropertyChange(() => this.CanSelectDateRange);
        this.NotifyOfPropertyChange(() => this.CanSelectDateRange);
        this.NotifyOfPropertyChange(() => this.IsDeleteMeterData);
        this.NotifyOfPropertyChange(() => this.IsDeleteOspreyData);
        this.NotifyOfPropertyChange(() => this.CanLoadMeterPoints);
        this.NotifyOfPropertyChange(() => this.CanResetInstrument);
      }
    }

    /// <summary>
    /// A change of active meter is handled like a successful activation. The subscription, date
    /// range, name and serial number are refreshed and the loaded rows are cleared.
    /// </summary>
    private void Registry_ActiveMeterChangedEvent(object sender, MeterPointRegistry.ActiveMeterChangedEventArgs e)
    {
      this.OnItemActivationProcessed(sender, new ActivationProcessedEventArgs
      {
        Success = true
      });
    }

    /// <summary>
    /// Ticking any row switches Criteria to SelectedMeterPoints and raises every mode flag so the
    /// other options uncheck. Unticking every row leaves Criteria unchanged, but CanDelete is
    /// re-checked and, for the Instrument source, becomes false.
    /// </summary>
    private void DeviceMeterPoint_PropertyChanged(object sender, PropertyChangedEventArgs e)
    {
      if (e.PropertyName == "Delete")
      {
        if (this.DeviceMeterPoints.Any((DeviceMeterPoint d) => d.Delete))
        {
          this.Criteria = DeleteCriteria.SelectedMeterPoints;
          this.NotifyOfPropertyChange(() => this.DeleteAllInstrumentData);
          this.NotifyOfPropertyChange(() => this.DeleteDataForAllMeterPoints);
          this.NotifyOfPropertyChange(() => this.DeleteMeterPointData);
          this.NotifyOfPropertyChange(() => this.DeleteMeterPoint);
          this.NotifyOfPropertyChange(() => this.DeleteForDateRange);
        }
        this.NotifyOfPropertyChange(() => this.CanDelete);
      }
    }

    /// <summary>
    /// Each value is backed by one boolean Delete... property. DataForAllMeterPointsForRange is
    /// exposed as DeleteRangeForAllMeterpoints and SelectedMeterPoints as
    /// DeleteDataForSelectedMeterPoints.
    /// </summary>
    public enum DeleteCriteria
    {
      AllInstrumentData,
      DataForAllMeterPoints,
      MeterPoint,
      MeterPointData,
      DateRange,
      SelectedMeterPoints,
      DataForAllMeterPointsForRange
    }

    /// <summary>
    /// Yields one web-service call, which the caller's Run executes. ActiveItem.Id is read when the
    /// call is made, so an item must be active. If the call fails, nothing changes. DataPointCount
    /// is written only in the no-data branch.
    /// </summary>
    private IEnumerable<IResult> GetAvailableDateRangeAsync()
    {
      yield return new WebServiceResult<DateRange>((IElveTecService s) => s.GetDataDateRange(DataSource, base.ActiveItem.Id), delegate (AsyncCompletedEventArgs<DateRange> e)
      {
        if (e.EnsureExecuteOK())
        {
          DateTime dateTime;
          // With no stored data, the period collapses to today's midnight with start equal to end,
          // and the earliest and latest labels fall back to 2000-01-01 and the current date.
          if (e.Result == null)
          {
            this.DataPointCount = "No data available";
            dateTime = DateTime.Now;
            this.PeriodStart = new DateTime(dateTime.Year, dateTime.Month, dateTime.Day, 0, 0, 0, DateTimeKind.Local);
            this.PeriodEnd = this.PeriodStart;
            this.EarliestData = new DateTime(2000, 1, 1, 0, 0, 0, DateTimeKind.Local).ToString("yyyy-MM-dd");
            this.LatestData = new DateTime(DateTime.UtcNow.Ticks, DateTimeKind.Local).ToString("yyyy-MM-dd");
          }
          else
          {
            dateTime = e.Result.StartLocal;
            this.EarliestData = dateTime.ToString("yyyy-MM-dd");
            dateTime = e.Result.EndLocal;
            this.LatestData = dateTime.ToString("yyyy-MM-dd");
            dateTime = e.Result.StartLocal;
            // The start is truncated to the minute, so a first sample at 08:15:42 gives a start of
            // 08:15:00.
            this.PeriodStart = new DateTime(dateTime.Year, dateTime.Month, dateTime.Day, dateTime.Hour, dateTime.Minute, 0, DateTimeKind.Local);
            dateTime = e.Result.EndLocal;
            // Seconds are dropped and then one minute is added, so the end bound is later than the
            // last sample. For example, 14:37:52 becomes 14:38:00.
            this.PeriodEnd = new DateTime(dateTime.Year, dateTime.Month, dateTime.Day, dateTime.Hour, dateTime.Minute, 0, DateTimeKind.Local).AddMinutes(1.0);
          }
        }
      });
    }

    /// <summary>
    /// Leaving the selected-meter-points mode raises its flag and drops the loaded rows.
    /// HasDeviceMeterPoints is raised explicitly because the DeviceMeterPoints setter raises it
    /// only when the collection actually changes.
    /// </summary>
    private void ClearInstrumentMeterPointDeleteSelection()
    {
      NotifyOfPropertyChange(() => IsDeleteDataForSelectedMeterPoints);
      this.DeviceMeterPoints = null;
      NotifyOfPropertyChange(() => HasDeviceMeterPoints);
    }

    /// <summary>
    /// Only the two range modes enable the date pickers. For example, Criteria DateRange with
    /// criteria selectable gives true, while MeterPoint gives false.
    /// </summary>
    public bool CanSelectDateRange
    {
      get
      {
        return this.CanSelectDeleteCriteria && (this.Criteria == DeleteCriteria.DateRange || this.Criteria == DeleteCriteria.DataForAllMeterPointsForRange);
      }
    }

    /// <summary>
    /// For the non-Instrument source, deleting needs an active meter point and one of four modes:
    /// MeterPoint, MeterPointData, DateRange or the all-meter-points range. For the Instrument
    /// source, it needs a connected active meter and any mode except the all-meter-points range.
    /// SelectedMeterPoints also needs at least one ticked row. Any other source gives false.
    /// </summary>
    public bool CanDelete
    {
      get
      {
        switch (this.DataSource)
        {
          case DataSource.Osprey:
            if (this.Registry.ActiveMeterPoint != null && (this.DeleteMeterPoint || this.DeleteMeterPointData || this.DeleteForDateRange || this.DeleteRangeForAllMeterpoints))
            {
              return true;
            }
            break;
          case DataSource.Instrument:
            if (this.Registry.ActiveMeter != null && (this.Registry.ActiveMeter == null || this.Registry.ActiveMeter.Connected) && (this.DeleteAllInstrumentData || this.DeleteDataForAllMeterPoints || (this.DeleteDataForSelectedMeterPoints && this.DeviceMeterPoints != null && this.DeviceMeterPoints.Any((DeviceMeterPoint mp) => mp.Delete)) || this.DeleteMeterPoint || this.DeleteMeterPointData || this.DeleteForDateRange))
            {
              return true;
            }
            break;
        }
        return false;
      }
    }

    public bool CanDeleteAllData => this.DataSource == DataSource.Instrument;

    /// <summary>
    /// Setting true switches Criteria to this mode and clears the loaded rows. Setting false does
    /// not change Criteria, so unchecking leaves the current mode in place. The other mode
    /// properties below follow the same pattern.
    /// </summary>
    public bool DeleteMeterPointData
    {
      get
      {
        return this.Criteria == DeleteCriteria.MeterPointData;
      }
      set
      {
        if (value)
        {
          this.Criteria = DeleteCriteria.MeterPointData;
          ClearInstrumentMeterPointDeleteSelection();
        }
        NotifyOfPropertyChange(() => CanDelete);
      }
    }

    public bool DeleteAllMeterPointsVisible
    {
      get
      {
        return this._deleteAllMeterPointsVisible;
      }
      set
      {
        this._deleteAllMeterPointsVisible = value;
        NotifyOfPropertyChange(() => this.DeleteAllMeterPointsVisible);
      }
    }

    public bool DeleteRangeForAllMeterpoints
    {
      get
      {
        return this.Criteria == DeleteCriteria.DataForAllMeterPointsForRange;
      }
      set
      {
        if (value)
        {
          this.Criteria = DeleteCriteria.DataForAllMeterPointsForRange;
          ClearInstrumentMeterPointDeleteSelection();
        }
        // This setter raises its own property rather than CanDelete.
        NotifyOfPropertyChange(() => DeleteRangeForAllMeterpoints);
      }
    }

    public bool DeleteAllInstrumentData
    {
      get
      {
        return this.Criteria == DeleteCriteria.AllInstrumentData;
      }
      set
      {
        if (value)
        {
          this.Criteria = DeleteCriteria.AllInstrumentData;
          ClearInstrumentMeterPointDeleteSelection();
        }
        NotifyOfPropertyChange(() => CanDelete);
      }
    }

    public bool DeleteDataForAllMeterPoints
    {
      get
      {
        return this.Criteria == DeleteCriteria.DataForAllMeterPoints;
      }
      set
      {
        if (value)
        {
          this.Criteria = DeleteCriteria.DataForAllMeterPoints;
          ClearInstrumentMeterPointDeleteSelection();
        }
        NotifyOfPropertyChange(() => CanDelete);
      }
    }

    public bool DeleteMeterPoint
    {
      get
      {
        return this.Criteria == DeleteCriteria.MeterPoint;
      }
      set
      {
        if (value)
        {
          this.Criteria = DeleteCriteria.MeterPoint;
          ClearInstrumentMeterPointDeleteSelection();
        }
        NotifyOfPropertyChange(() => CanDelete);
      }
    }

    public bool DeleteForDateRange
    {
      get
      {
        return this.Criteria == DeleteCriteria.DateRange;
      }
      set
      {
        if (value)
        {
          this.Criteria = DeleteCriteria.DateRange;
          ClearInstrumentMeterPointDeleteSelection();
        }
        NotifyOfPropertyChange(() => CanDelete);
      }
    }

    /// <summary>
    /// Unlike the other modes, choosing this one keeps the loaded rows and their ticks.
    /// </summary>
    public bool DeleteDataForSelectedMeterPoints
    {
      get
      {
        return this.Criteria == DeleteCriteria.SelectedMeterPoints;
      }
      set
      {
        if (value)
        {
          this.Criteria = DeleteCriteria.SelectedMeterPoints;
          NotifyOfPropertyChange(() => IsDeleteDataForSelectedMeterPoints);
        }
        NotifyOfPropertyChange(() => CanDelete);
      }
    }

    public DateTime PeriodStart
    {
      get
      {
        return this._periodStart;
      }
      set
      {
        this._periodStart = value;
        NotifyOfPropertyChange(() => PeriodStart);
      }
    }

    public DateTime PeriodEnd
    {
      get
      {
        return this._periodEnd;
      }
      set
      {
        this._periodEnd = value;
        NotifyOfPropertyChange(() => PeriodEnd);
      }
    }

    public string EarliestData
    {
      get
      {
        // Until a value is set, the fallback text is "2000-01-01".
        return this._earliestData ?? new DateTime(2000, 1, 1, 0, 0, 0, DateTimeKind.Local).ToString("yyyy-MM-dd");
      }
      set
      {
        this._earliestData = value;
        NotifyOfPropertyChange(() => this.EarliestData);
      }
    }

    public string LatestData
    {
      get
      {
        // The fallback takes UtcNow's ticks and labels them Local, so it shows the UTC calendar
        // date. For example, at 00:30 local time in UTC+2 it shows the previous day.
        return this._latestData ?? new DateTime(DateTime.UtcNow.Ticks, DateTimeKind.Local).ToString("yyyy-MM-dd");
      }
      set
      {
        this._latestData = value;
        NotifyOfPropertyChange(() => this.LatestData);
      }
    }

    public string DataPointCount
    {
      get
      {
        return this._dataPointCount;
      }
      set
      {
        this._dataPointCount = value;
        NotifyOfPropertyChange(() => this.DataPointCount);
      }
    }

    /// <summary>
    /// The setter is private, so the mode changes only through the Delete... setters and the
    /// handlers in this class. It raises only these four properties, and callers raise the rest.
    /// </summary>
    public DeleteCriteria Criteria
    {
      get
      {
        return this._criteria;
      }
      private set
      {
        this._criteria = value;
        NotifyOfPropertyChange(() => DeleteMeterPoint);
        NotifyOfPropertyChange(() => DeleteForDateRange);
        NotifyOfPropertyChange(() => CanSelectDateRange);
        NotifyOfPropertyChange(() => DeleteDataForAllMeterPoints);
      }
    }

    public bool IsDeleteMeterData => this.DataSource == DataSource.Instrument;

    public bool IsDeleteOspreyData => this.DataSource == DataSource.Osprey;

    /// <summary>
    /// Gives the same answer as IsDeleteMeterData.
    /// </summary>
    public bool IsDeleteMeterDataMeter
    {
      get
      {
        if (this.DataSource == DataSource.Instrument)
        {
          return true;
        }
        return false;
      }
    }

    public bool IsDeleteMeterDataMeterPoint
    {
      get
      {
        return this.DataSource == DataSource.Instrument && this.AddressableType == AddressableType.MeterPoint;
      }
    }

    public bool IsDeleteMeterPoint => this.AddressableType == AddressableType.MeterPoint;

    public IBusyWatcher BusyWatcher
    {
      get
      {
        return this._busyWatcher;
      }
      set
      {
        if (this._busyWatcher != value)
        {
          this._busyWatcher = value;
          NotifyOfPropertyChange(() => this.BusyWatcher);
        }
      }
    }

    public string BusyMessage
    {
      get
      {
        return this._busyMessage;
      }
      set
      {
        if (this._busyMessage != value)
        {
          this._busyMessage = value;
          NotifyOfPropertyChange(() => this.BusyMessage);
        }
      }
    }

    public BindableCollection<DeviceMeterPoint> DeviceMeterPoints
    {
      get
      {
        return this._deviceMeterPoints;
      }
      set
      {
        if (this._deviceMeterPoints != value)
        {
          this._deviceMeterPoints = value;
          NotifyOfPropertyChange(() => this.DeviceMeterPoints);
          NotifyOfPropertyChange(() => HasDeviceMeterPoints);
        }
      }
    }

    /// <summary>
    /// False when no list has been loaded and when the loaded list is empty.
    /// </summary>
    public bool HasDeviceMeterPoints
    {
      get
      {
        if (this.DeviceMeterPoints != null)
        {
          return this.DeviceMeterPoints.Any();
        }
        return false;
      }
    }

    public bool CanLoadMeterPoints => this.CanSelectDeleteCriteria;

    public bool CanResetInstrument
    {
      get
      {
        if (this.Registry.ActiveMeter != null)
        {
          return this.Registry.ActiveMeter.Connected;
        }
        return false;
      }
    }

    public bool IsDeleteDataForSelectedMeterPoints => this.DeleteDataForSelectedMeterPoints;

    /// <summary>
    /// For a Meter, a connected active meter is needed whatever the source. For a MeterPoint, the
    /// non-Instrument source needs only an active meter point, while the Instrument source also
    /// needs it to be connected. Any other addressable type gives false.
    /// </summary>
    public bool CanSelectDeleteCriteria
    {
      get
      {
        bool result = false;
        switch (this.AddressableType)
        {
          case AddressableType.Meter:
            result = (this.Registry.ActiveMeter != null && this.Registry.ActiveMeter.Connected);
            break;
          case AddressableType.MeterPoint:
            switch (this.DataSource)
            {
              case DataSource.Osprey:
                result = (this.Registry.ActiveMeterPoint != null);
                break;
              case DataSource.Instrument:
                result = (this.Registry.ActiveMeterPoint != null && this.Registry.ActiveMeterPoint.Connected);
                break;
            }
            break;
        }
        return result;
      }
    }

    public AddressableType AddressableType
    {
      get
      {
        return this._addressableType;
      }
      set
      {
        this._addressableType = value;
        NotifyOfPropertyChange(() => this.AddressableType);
      }
    }

    /// <summary>
    /// Assigned once in the constructor and raises no notification.
    /// </summary>
    public MeterPointRegistry Registry
    {
      get
      {
        return this._registry;
      }
      private set
      {
        this._registry = value;
      }
    }

    public string Name
    {
      get
      {
        return this._name;
      }
      set
      {
        if (this._name != value)
        {
          this._name = value;
          NotifyOfPropertyChange(() => this.Name);
        }
      }
    }

    public string SerialNumber
    {
      get
      {
        return this._serialNumber;
      }
      set
      {
        if (this._serialNumber != value)
        {
          this._serialNumber = value;
          NotifyOfPropertyChange(() => this.SerialNumber);
        }
      }
    }

    /// <summary>
    /// If the source switches to the non-Instrument one while AllInstrumentData is chosen, the mode
    /// moves to MeterPoint, because that source cannot delete all instrument data.
    /// </summary>
    private DataSource DataSource
    {
      get
      {
        return this._dataSource;
      }
      set
      {
        this._dataSource = value;
        if (this._dataSource == DataSource.Osprey && this.DeleteAllInstrumentData)
        {
          this.DeleteAllInstrumentData = false;
          this.DeleteMeterPoint = true;
        }
        NotifyOfPropertyChange(() => IsDeleteMeterData);
        NotifyOfPropertyChange(() => IsDeleteOspreyData);
      }
    }

    /// <summary>
    /// Re-checks enablement for the new addressable type. It does not fetch the date range again.
    /// </summary>
    public void Handle(AddressableChangedEvent message)
    {
      this.AddressableType = message.Addressable;
      this.NotifyOfPropertyChange(() => this.IsDeleteMeterDataMeter);
      this.NotifyOfPropertyChange(() => this.IsDeleteMeterDataMeterPoint);
      this.NotifyOfPropertyChange(() => this.IsDeleteMeterPoint);
      this.NotifyOfPropertyChange(() => this.CanSelectDeleteCriteria);
      this.NotifyOfPropertyChange(() => this.CanDelete);
      // When the active item is not a connected meter point, the name is cleared and the period
      // resets to today from 00:00 to 23:59.
      if (this.Registry.MeterPoints.Where((MeterPoint mp) => mp.Connected).Contains(this.ActiveItem))
      {
        this.Name = this.ActiveItem.Name;
      }
      else
      {
        this.Name = string.Empty;
        this.PeriodStart = DateTime.Today;
        this.PeriodEnd = DateTime.Today.AddDays(1d).AddMinutes(-1.0);
      }
      // In Meter mode with no connected active meter the serial number is cleared. Otherwise it is
      // copied from the active meter, if there is one.
      if (this.AddressableType == AddressableType.Meter && !this.CanSelectDeleteCriteria)
      {
        this.SerialNumber = string.Empty;
      }
      else if (this.Registry.ActiveMeter != null)
      {
        this.SerialNumber = this.Registry.ActiveMeter.SerialNumber;
      }
    }
  }
}
