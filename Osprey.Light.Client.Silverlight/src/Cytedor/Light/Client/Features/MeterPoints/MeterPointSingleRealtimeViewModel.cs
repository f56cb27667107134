/*
 * Shows realtime data for one connected meter point, chosen from a name-sorted list, through three
 * child parts: a fundamentals grid, voltage and current phasors, and power phasors.
 * ReadCurrentBlock asks the meter point service for the current block. On success,
 * ReadCurrentBlockCompleted updates the title and the events text, then publishes the block and
 * its harmonics and angles for the active parts to pick up. In continuous mode each successful
 * read schedules the next one, and a failure clears the parts and stops the loop.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using System.Linq.Expressions;
using System.Windows;
#region Usings

using Caliburn.Micro;
using Osprey.Common.DataContracts;
using Osprey.Common.DataContracts.DataTables;
using Osprey.Common.DataContracts.Framework;
using Osprey.Common.Framework;
using Osprey.Common.Framework.Events;
using Osprey.Common.Framework.Helpers;
using Osprey.Common.Services.Silverlight.OspreyLightServiceReference;
using Osprey.Light.Client.Assets.Resources;
using Osprey.Light.Client.Framework;
using Osprey.Light.Client.Framework.Helpers;
using Osprey.Light.Client.Interfaces;

#endregion

namespace Osprey.Light.Client.Features.MeterPoints
{
  /// <summary>
  /// Exported under a contract name and another type, so it is resolved through MEF as the detail
  /// view; each resolution creates a new instance.
  /// </summary>
  [Export("RealTimeView.Detail", typeof(MeterPointRealTimeViewModel))]
  [PartCreationPolicy(CreationPolicy.NonShared)]
  public class MeterPointSingleRealtimeViewModel : Conductor<Screen>.Collection.AllActive 
  {
    #region Fields

    private Screen _fundamentalsGridPart;
    private Screen _voltageCurrentPhasorsAndWavesPart;
    private Screen _powerPhasorsAndWavesPart;
    MeterPoint _activeMeterPoint;
    private string _eventsInProgress = "test";
    /// <summary>
    /// Null until ListMonitors completes successfully; used to build the events-in-progress text.
    /// </summary>
    private List<MonitorDefinition> _monitorDefinitions;
    private bool _isContinuousReadBlock;
    /// <summary>
    /// True while a ReadCurrentBlock call is outstanding; this stops continuous mode, when it is
    /// turned on, from starting a second read loop.
    /// </summary>
    private bool _isReadingBlock;

    #endregion

    #region Constructors

    [ImportingConstructor]
    public MeterPointSingleRealtimeViewModel(IEventAggregator eventAggregator, MeterPointRegistry meterPointRegistry, IBusyWatcher busyWatcher)
    {
      try
      {
        BusyWatcher = busyWatcher;
        EventAggregator = eventAggregator;
        MeterPointRegistry = meterPointRegistry;
        MeterPoints = new BindableCollection<MeterPoint>();
        SetDisplayName();

        InitializeViewParts();
        ListMonitors();
      }
      catch (Exception e)
      {
        ErrorHelper.ShowErrorDialog(e);
      }
    }

    private void ListMonitors()
    {
      // The busy watch is removed in the callback whatever the outcome, before the result is
      // checked.
      BusyWatcher.AddWatch(false, 20000);
      new WebServiceResult<MonitorsServiceClient, ListMonitorsCompletedEventArgs>(p => p.ListMonitorsAsync())
        .BeginExecute(
          e =>
            {
              BusyWatcher.RemoveWatch();
              if (ErrorHelper.EnsureExecuteOK(e))
                _monitorDefinitions = new List<MonitorDefinition>(e.Result);
            });
    }

    #endregion

    #region Public Methods

    public void ReadCurrentBlock()
    {
      // A disconnected meter point only produces an alert; no read is started and _isReadingBlock
      // is left unchanged.
      if (ActiveMeterPoint.NotConnected)
      {
        TelerikWindowManager.Alert(ApplicationStrings.Information, String.Format(ApplicationStrings.MeterPoint_SingleRealtimeView_MeterPointNotConnected, ActiveMeterPoint.Name), ApplicationStrings.OkButton);
        return;
      }
      // Set before the asynchronous call and cleared first thing in ReadCurrentBlockCompleted.
      _isReadingBlock = true;
      new WebServiceResult<MeterPointServiceClient, ReadCurrentBlockCompletedEventArgs>(
        a => a.ReadCurrentBlockAsync(ActiveMeterPoint.Id))
        .BeginExecute(ReadCurrentBlockCompleted);
    }

    #endregion

    #region Properties


    /// <summary>
    /// Continuous mode rereads the next block as each read completes; turning it on starts the
    /// first read unless one is already pending.
    /// </summary>
    public bool IsContinousReadBlock
    {
      get { return _isContinuousReadBlock; }
      set
      {
        _isContinuousReadBlock = value;
        ((MeterPointVoltageCurrentPhasorsAndWavesViewModel)VoltageCurrentPhasorsAndWavesPart).ContinuousMode = value;
        NotifyOfPropertyChange(() => IsContinousReadBlock);
        // Manual reading is disabled while continuous mode is on, so the guard must refresh.
        NotifyOfPropertyChange(() => CanReadCurrentBlock);
        var shellView = ((Shell.ShellViewModel)IoC.Get<IOspreyShell>()).GetView() as Shell.ShellView;

        // While continuous mode is on, the shell's menu pane is hidden and unpinned; turning it
        // off shows and pins the pane again.
        if (_isContinuousReadBlock)
        {
          shellView.MenuPane.Visibility = Visibility.Collapsed;
          shellView.MenuPane.IsPinned = false;
          
          if (!_isReadingBlock)
          {
            ReadCurrentBlock();
          }
        }
        else
        {
          shellView.MenuPane.Visibility = Visibility.Visible;
          shellView.MenuPane.IsPinned = true;
        }
      }
    }

    public Screen FundamentalsGridPart
    {
      get { return _fundamentalsGridPart; }
      private set
      {
        _fundamentalsGridPart = value;
        NotifyOfPropertyChange(() => FundamentalsGridPart);
        // Items of this AllActive conductor are activated when this screen activates, and that
        // subscribes each part to block events.
        Items.Add(_fundamentalsGridPart);
      }
    }

    public Screen VoltageCurrentPhasorsAndWavesPart
    {
      get { return _voltageCurrentPhasorsAndWavesPart; }
      private set
      {
        _voltageCurrentPhasorsAndWavesPart = value;
        NotifyOfPropertyChange(() => VoltageCurrentPhasorsAndWavesPart);
        Items.Add(_voltageCurrentPhasorsAndWavesPart);
      }
    }

    public Screen PowerPhasorsAndWavesPart
    {
      get { return _powerPhasorsAndWavesPart; }
      private set
      {
        _powerPhasorsAndWavesPart = value;
        NotifyOfPropertyChange(() => PowerPhasorsAndWavesPart);
        Items.Add(_powerPhasorsAndWavesPart);
      }
    }

    protected override void OnActivate()
    {
      base.OnActivate();

      RefreshMeterPoints();
    }


    public MeterPointRegistry MeterPointRegistry { get; private set; }

    public IBusyWatcher BusyWatcher { get; set; }

    private IEventAggregator EventAggregator { get; set; }

    public bool CanReadCurrentBlock
    {
      // By Caliburn.Micro's Can- naming convention this guards the ReadCurrentBlock action; a read
      // needs a meter point and no continuous loop.
      get { return ActiveMeterPoint != null && !IsContinousReadBlock; }
    }

    public bool IsContinousReadBlockEnabled
    {
      get { return ActiveMeterPoint != null; }
    }
    
    public BindableCollection<MeterPoint> MeterPoints { get; set; }

    public void RefreshMeterPoints()
    {
      MeterPoints.Clear();
      // Example: connected points named B, A, C are listed A, B, C, and A becomes active.
      MeterPoints.AddRange(MeterPointRegistry.FindConnectedMeterPoints().OrderBy(m => m.Name));
      ActiveMeterPoint = MeterPoints.FirstOrDefault();
      // Called even when ActiveMeterPoint did not change, so a refresh always resets the parts.
      ClearBoundData();

      if (MeterPoints.Count == 0)
      {
        // Queued through the dispatcher, so the alert is shown after the current work instead of
        // inside it.
        Deployment.Current.Dispatcher.BeginInvoke(() =>
                                                    {
                                                      TelerikWindowManager.Alert(ApplicationStrings.Information,
                                                                                 ApplicationStrings.
                                                                                   MeterPoint_SingleRealtimeView_NoConnectedMeterPoints,
                                                                                 ApplicationStrings.OkButton);
                                                    });
      }
    }

    public MeterPoint ActiveMeterPoint
    {
      get { return _activeMeterPoint; }
      set
      {
        if (_activeMeterPoint != value)
        {
          _activeMeterPoint = value;
          NotifyOfPropertyChange(() => ActiveMeterPoint);
          NotifyOfPropertyChange(() => CanReadCurrentBlock);
          NotifyOfPropertyChange(() => IsContinousReadBlockEnabled);
          SetDisplayName();

          // Only a new non-null point clears the parts; going to null stops continuous mode
          // instead, which also restores the menu pane.
          if (value != null)
          {
            ClearBoundData();
          }
          if (_activeMeterPoint == null)
          {
            IsContinousReadBlock = false;
          }
        }
      }
    }

    public string EventsInProgress
    {
      get { return _eventsInProgress; }
      set
      {
        _eventsInProgress = value;
        NotifyOfPropertyChange(() => EventsInProgress);
        NotifyOfPropertyChange(() => IsEventsInProgress);
      }
    }

    public bool IsEventsInProgress
    {
      // True for any non-empty text; ClearBoundData and a block without events set it to empty.
      get { return !(String.IsNullOrEmpty(EventsInProgress)); }
    }

   

    public void AutoScale()
    {
      ((MeterPointVoltageCurrentPhasorsAndWavesViewModel) VoltageCurrentPhasorsAndWavesPart).AutoScale();
    }

    #endregion

    #region Private methods

    private void ClearBoundData()
    {
      ((MeterPointFundamentalsGridViewModel)FundamentalsGridPart).ClearBindings();
      ((MeterPointVoltageCurrentPhasorsAndWavesViewModel)VoltageCurrentPhasorsAndWavesPart).ClearBindings();
      ((MeterPointPowerPhasorsAndWavesViewModel)PowerPhasorsAndWavesPart).ClearBindings();
      // Besides the three parts, subscribers to harmonics activations receive a null item.
      EventAggregator.Publish(new ItemActivationEvent<HarmonicsDataTransfer>(this, new ItemActivationEventArgs<HarmonicsDataTransfer>(this, null, true)));
      EventsInProgress = string.Empty;
    }

    private void InitializeViewParts()
    {
      try
      {

        FundamentalsGridPart = IoC.GetInstance(typeof(MeterPointFundamentalsGridViewModel), null) as Screen;
        VoltageCurrentPhasorsAndWavesPart = IoC.GetInstance(typeof(MeterPointVoltageCurrentPhasorsAndWavesViewModel), null) as Screen;
        PowerPhasorsAndWavesPart = IoC.GetInstance(typeof(MeterPointPowerPhasorsAndWavesViewModel), null) as Screen;
      }
      catch (Exception ex)
      {
        ErrorHelper.ShowErrorDialog(ex);
      }
    }


    private void ReadCurrentBlockCompleted(ReadCurrentBlockCompletedEventArgs e)
    {
      // Cleared before anything else, so a failed read or a continuous-mode restart can begin a
      // new read.
      _isReadingBlock = false;
      if (ErrorHelper.EnsureExecuteOK(e, ApplicationStrings.MeterPoint_SingleRealtimeView_ReadBlockError_Message))
      {
        if (IsContinousReadBlock)
        {
          // The next read is queued on the UI thread before this block is published, so the loop
          // keeps going for as long as reads succeed.
          Caliburn.Micro.Execute.BeginOnUIThread(() => ReadCurrentBlock());
        }
        // Timestamp 0 of the block's Rms data, in local time, is appended to the title.
        SetDisplayName(e.Result.Rms.Timestamp(0).ToLocalTime());
       
        // Parts derived from MeterPointRealtimeViewPart handle this event and rebuild their values
        // from the block.
        EventAggregator.Publish(new ItemActivationEvent<BlockInfo>(this, new ItemActivationEventArgs<BlockInfo>(this, e.Result, true)));
        // A null result becomes a null HarmonicsAndAngles item.
        EventAggregator.Publish(new ItemActivationEvent<HarmonicsAndAngles>(this, new ItemActivationEventArgs<HarmonicsAndAngles>(this, e.Result != null ? new HarmonicsAndAngles{Harmonics = e.Result.Harmonics, Angles = e.Result.Angles} : null, true)));
        if (e.Result.EventsInProgress != null && e.Result.EventsInProgress.Length > 0)
        {
          // Built from the same timestamp, the events list and the monitor definitions loaded at
          // construction.
          EventsInProgress = DataContractHelper.GenerateEventsInProgressText(e.Result.Rms.Timestamp(0), e.Result.EventsInProgress.ToList(), _monitorDefinitions);
        }
        else
        {
          EventsInProgress = string.Empty;
        }
      }
      else
      {
        // A failed read resets every part and ends continuous mode, which also restores the menu
        // pane.
        ClearBoundData();
        IsContinousReadBlock = false;
      }
    }

    private void SetDisplayName(DateTime? currentBlockDateTime = null)
    {                           
      // Without a meter point the plain title is used, and any block time is dropped.
      if (ActiveMeterPoint == null)
      {
        DisplayName = ApplicationStrings.MeterPoint_SingleRealtimeView_Title;
      }
      else
      {
        // Uses the point's name and the serial number of the meter found for it; a block time is
        // then appended as "title - time".
        DisplayName = String.Format(ApplicationStrings.MeterPoint_SingleRealtimeView_TitleWithMeterPoint,
                                        ActiveMeterPoint.Name, MeterPointRegistry.FindMeterForMeterPoint(ActiveMeterPoint).SerialNumber);
        if (currentBlockDateTime != null)
        {
          DisplayName = string.Format("{0} - {1}", DisplayName, currentBlockDateTime);
        }


      }
    }

    #endregion
  }
}
