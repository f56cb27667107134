/*
 * Shows live readings for one connected meter point. It hosts three child screens, all active
 * together, and fetches monitor definitions once at construction. On request it reads the current
 * block from the web service and publishes the block and a harmonics/angles pair through the event
 * aggregator. Continuous mode chains reads: each successful completion queues the next one, and a
 * failed read clears the data and turns the mode off. Activation reloads the connected meter
 * points and selects the first by name.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Composition;
using System.Linq;
using System.Windows;
using Caliburn.Micro;
using Osprey.Common.DataContracts;
using Osprey.Common.DataContracts.DataTables;
using Osprey.Common.DataContracts.Framework;
using Osprey.Common.Framework;
using Osprey.Common.Framework.Events;
using Osprey.Common.Interfaces.Services;
using Osprey.Light.Client.Assets.Resources;
using Osprey.Light.Client.Features.Shell;
using Osprey.Light.Client.Framework;
using Osprey.Light.Client.Common.Framework;
using Osprey.Light.Client.Interfaces;

namespace Osprey.Light.Client.Features.MeterPoints
{
	/// <summary>
	/// NonShared creation gives each import its own instance, so each view keeps its own child
	/// parts and read state.
	/// </summary>
	[Export("RealTimeView.Detail,RealtimeViewDetail.Detail", typeof(MeterPointRealTimeViewModel))]
	[PartCreationPolicy(CreationPolicy.NonShared)]
	public class MeterPointSingleRealtimeViewModel : Conductor<Screen>.Collection.AllActive
	{
		#region Constructors

		[ImportingConstructor]
		public MeterPointSingleRealtimeViewModel(IEventAggregator eventAggregator, MeterPointRegistry meterPointRegistry, IBusyWatcher busyWatcher)
		{
			// Exceptions during construction go to an error dialog instead of propagating, so an
			// instance is still created.
			try
			{
				BusyWatcher = busyWatcher;
				EventAggregator = eventAggregator;
				MeterPointRegistry = meterPointRegistry;

				MeterPoints = new BindableCollection<MeterPoint>();
				// No meter point is active yet, so this sets the plain title.
				SetDisplayName();

				// Parts must exist before ClearBoundData or AutoScale cast them; each part setter
				// also adds the part to Items.
				InitializeViewParts();
				ListMonitors();
			}
			catch (Exception exception)
			{
				ErrorHelper.ShowErrorDialog(exception);
			}
		}

		#endregion

		#region Methods

		private void ListMonitors()
		{
			BusyWatcher.AddWatch(false, 20000);
			var result = new WebServiceResult<List<MonitorDefinition>>(
				service =>
				service.ListMonitors(),
				e =>
					{
						// The busy watch is removed whether or not the call succeeded.
						BusyWatcher.RemoveWatch();
						if (e.EnsureExecuteOK())
						{
							// If the call fails, _monitorDefinitions stays null and that value is
							// what later reaches GenerateEventsInProgressText.
							_monitorDefinitions = new List<MonitorDefinition>(e.Result);
						}
					});
			result.BeginExecute();
		}

		public void ReadCurrentBlock()
		{
			// Expects an active meter point; CanReadCurrentBlock and IsContinousReadBlockEnabled
			// are false when none is selected.
			if (ActiveMeterPoint.NotConnected)
			{
				TelerikWindowManager.Alert(ApplicationStrings.Information, string.Format(ApplicationStrings.MeterPoint_SingleRealtimeView_MeterPointNotConnected, ActiveMeterPoint.Name), ApplicationStrings.OkButton);
			}
			else
			{
				var result = new WebServiceResult<BlockInfo>(a => a.ReadCurrentBlock(ActiveMeterPoint.Id), ReadCurrentBlockCompleted);
				// Set before starting so the IsContinousReadBlock setter does not start a second
				// read while this one is pending.
				_isReadingBlock = true;
				result.BeginExecute();
			}
		}

		private bool _isContinuousReadBlock = false;
		private bool _isReadingBlock = false;
		/// <summary>
		/// Besides storing the flag, the setter mirrors it to the voltage/current part, refreshes
		/// CanReadCurrentBlock to disable manual reads, and collapses and unpins the shell menu
		/// pane while on, restoring it when off.
		/// </summary>
		public bool IsContinousReadBlock
		{
			get { return _isContinuousReadBlock; }
			set
			{
				_isContinuousReadBlock = value;
				((MeterPointVoltageCurrentPhasorsAndWavesViewModel)VoltageCurrentPhasorsAndWavesPart).ContinuousMode = value;
				NotifyOfPropertyChange(() => IsContinousReadBlock);
				NotifyOfPropertyChange(() => CanReadCurrentBlock);

				var shell = IoC.Get<IOspreyShell>() as ShellViewModel;
				var view = shell.GetView() as ShellView;

				if (_isContinuousReadBlock)
				{
					view.MenuPane.Visibility = Visibility.Collapsed;
					view.MenuPane.IsPinned = false;

					// Turning continuous mode on starts the first read here unless one is already
					// pending; each later read is started from ReadCurrentBlockCompleted.
					if (!_isReadingBlock)
					{
						ReadCurrentBlock();
					}
				}
				else
				{
					view.MenuPane.Visibility = Visibility.Visible;
					view.MenuPane.IsPinned = true;
				}
			}
		}

		protected override void OnActivate()
		{
			base.OnActivate();

			// Runs on every activation, so the list reflects the registry each time the screen is
			// shown.
			RefreshMeterPoints();
		}

		public void RefreshMeterPoints()
		{
			MeterPoints.Clear();
			MeterPoints.AddRange(MeterPointRegistry.FindConnectedMeterPoints().OrderBy(m => m.Name));
			// The ActiveMeterPoint setter clears data only when the value changes to non-null, so
			// the explicit ClearBoundData below covers an unchanged or empty selection.
			ActiveMeterPoint = MeterPoints.FirstOrDefault();

			ClearBoundData();

			if (MeterPoints.Count == 0)
			{
				// The alert is posted through UIThreadMarshal rather than shown inline.
				UIThreadMarshal.BeginInvoke(() =>
					TelerikWindowManager.Alert(ApplicationStrings.Information, ApplicationStrings.MeterPoint_SingleRealtimeView_NoConnectedMeterPoints, ApplicationStrings.OkButton));
			}
		}

		public void AutoScale()
		{
			((MeterPointVoltageCurrentPhasorsAndWavesViewModel)VoltageCurrentPhasorsAndWavesPart).AutoScale();
		}

		#endregion

		#region Private Methods

		private void ClearBoundData()
		{
			((MeterPointFundamentalsGridViewModel)FundamentalsGridPart).ClearBindings();
			((MeterPointVoltageCurrentPhasorsAndWavesViewModel)VoltageCurrentPhasorsAndWavesPart).ClearBindings();
			((MeterPointPowerPhasorsAndWavesViewModel)PowerPhasorsAndWavesPart).ClearBindings();

			// Publishes a HarmonicsDataTransfer activation with a null item, so subscribers
			// receive an empty value.
			EventAggregator.Publish(new ItemActivationEvent<HarmonicsDataTransfer>(
				this,
				new ItemActivationEventArgs<HarmonicsDataTransfer>(
					this,
					null,
					true)));

			EventsInProgress = string.Empty;
		}

		private void InitializeViewParts()
		{
			try
			{
				// A resolution failure is shown in a dialog and leaves the remaining parts
				// unassigned.
				FundamentalsGridPart = (Screen)IoC.GetInstance(typeof(MeterPointFundamentalsGridViewModel), null);
				VoltageCurrentPhasorsAndWavesPart = (Screen)IoC.GetInstance(typeof(MeterPointVoltageCurrentPhasorsAndWavesViewModel), null);
				PowerPhasorsAndWavesPart = (Screen)IoC.GetInstance(typeof(MeterPointPowerPhasorsAndWavesViewModel), null);
			}
			catch (Exception exception)
			{
				ErrorHelper.ShowErrorDialog(exception);
			}
		}

		private void ReadCurrentBlockCompleted(AsyncCompletedEventArgs<BlockInfo> e)
		{
			// Cleared first so that, whatever the outcome, a later switch into continuous mode can
			// start a new read.
			_isReadingBlock = false;
			if (e.EnsureExecuteOK(ApplicationStrings.MeterPoint_SingleRealtimeView_ReadBlockError_Message))
			{
				if (IsContinousReadBlock)
				{
					// The next read is queued before this result is processed; reads never overlap
					// because each starts only after the previous one completes.
					Execute.BeginOnUIThread(() => ReadCurrentBlock());
				}

				// The title gets the local time of the first RMS timestamp in the block.
				SetDisplayName(e.Result.Rms.Timestamp(0).ToLocalTime());
				EventAggregator.Publish(new ItemActivationEvent<BlockInfo>(
					this,
					new ItemActivationEventArgs<BlockInfo>(
						this,
						e.Result,
						true)));
				EventAggregator.Publish(new ItemActivationEvent<HarmonicsAndAngles>(
					this,
					new ItemActivationEventArgs<HarmonicsAndAngles>(
						this,
						e.Result != null
							? new HarmonicsAndAngles
							{
								Harmonics = e.Result.Harmonics,
								Angles = e.Result.Angles
							}
							: null,
						true)));

				// Text is built only for a non-empty array; the empty string otherwise makes
				// IsEventsInProgress false.
				if (e.Result.EventsInProgress != null &&
				    e.Result.EventsInProgress.Length > 0)
				{
					EventsInProgress = DataContractHelper.GenerateEventsInProgressText(
						e.Result.Rms.Timestamp(0),
						e.Result.EventsInProgress.ToList(),
						_monitorDefinitions);
				}
				else
				{
					EventsInProgress = string.Empty;
				}
			}
			else
			{
				// Turning continuous mode off here also stops the chain and restores the menu
				// pane.
				ClearBoundData();
				IsContinousReadBlock = false;
			}
		}

		/// <summary>
		/// Without a timestamp the title is the TitleWithMeterPoint format with name and meter
		/// serial; with one it becomes "{title} - {time}", for example "X (123) - 10:15:00" for a
		/// title "X (123)".
		/// </summary>
		private void SetDisplayName(DateTime? currentBlockDateTime = null)
		{
			if (ActiveMeterPoint == null)
			{
				DisplayName = ApplicationStrings.MeterPoint_SingleRealtimeView_Title;
			}
			else
			{
				DisplayName = string.Format(ApplicationStrings.MeterPoint_SingleRealtimeView_TitleWithMeterPoint, ActiveMeterPoint.Name, MeterPointRegistry.FindMeterForMeterPoint(ActiveMeterPoint).SerialNumber);
				if (currentBlockDateTime.HasValue)
				{
					DisplayName = string.Format("{0} - {1}", DisplayName, currentBlockDateTime);
				}
			}
		}

		#endregion

		#region View Parts

		private Screen _fundamentalsGridPart;
		/// <summary>
		/// Every assignment appends to Items, so each part is set only once, in
		/// InitializeViewParts.
		/// </summary>
		public Screen FundamentalsGridPart
		{
			get
			{
				return _fundamentalsGridPart;
			}
			private set
			{
				_fundamentalsGridPart = value;
				NotifyOfPropertyChange(() => FundamentalsGridPart);
				Items.Add(_fundamentalsGridPart);
			}
		}

		private Screen _voltageCurrentPhasorsAndWavesPart;
		public Screen VoltageCurrentPhasorsAndWavesPart
		{
			get
			{
				return _voltageCurrentPhasorsAndWavesPart;
			}
			private set
			{
				_voltageCurrentPhasorsAndWavesPart = value;
				NotifyOfPropertyChange(() => VoltageCurrentPhasorsAndWavesPart);
				Items.Add(_voltageCurrentPhasorsAndWavesPart);
			}
		}

		private Screen _powerPhasorsAndWavesPart;
		public Screen PowerPhasorsAndWavesPart
		{
			get
			{
				return _powerPhasorsAndWavesPart;
			}
			private set
			{
				_powerPhasorsAndWavesPart = value;
				NotifyOfPropertyChange(() => PowerPhasorsAndWavesPart);
				Items.Add(_powerPhasorsAndWavesPart);
			}
		}

		#endregion View Parts

		#region Properties

		public MeterPointRegistry MeterPointRegistry { get; private set; }
		/// <summary>
		/// False during continuous mode, because reads are then started automatically.
		/// </summary>
		public bool CanReadCurrentBlock
		{
			get { return ActiveMeterPoint != null && !IsContinousReadBlock; }
		}

		public bool IsContinousReadBlockEnabled
		{
			get { return ActiveMeterPoint != null; }
		}

		public BindableCollection<MeterPoint> MeterPoints { get; set; }

		private MeterPoint _activeMeterPoint;
		/// <summary>
		/// Assigning the current value does nothing. A new non-null point clears the shown data,
		/// and null switches continuous mode off.
		/// </summary>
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

		private string _eventsInProgress = "test";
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

		/// <summary>
		/// True for any non-empty text.
		/// </summary>
		public bool IsEventsInProgress
		{
			get { return !String.IsNullOrEmpty(EventsInProgress); }
		}

		public IBusyWatcher BusyWatcher { get; set; }
		private IEventAggregator EventAggregator { get; set; }

		private List<MonitorDefinition> _monitorDefinitions;

		#endregion Properties
	}

	/// <summary>
	/// Pairs the harmonics and angle data from a BlockInfo so they are published as one event item.
	/// </summary>
	public class HarmonicsAndAngles
	{
		public HarmonicsAngles Angles { get; set; }
		public HarmonicsDataTransfer Harmonics { get; set; }
	}
}
