/*
 * Keeps the latest list of classified events and, when the selected event changes, builds a
 * scatter-plot view model for that event's type, filled with every listed event of the same type,
 * and exposes it through ScatterPlot for the view to bind. The plot class is picked by event type
 * and, for voltage dip or swell types, by the classification standard read from the shared summary
 * view model. OnClassifiedEventsChanged has to run before a selection arrives, because the
 * selection handler filters the stored list. Exceptions in either handler are logged and shown in
 * an error window, not rethrown.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Composition;
using System.Linq;
using System.Windows.Controls;
using Caliburn.Micro;
using Osprey.Common.DataContracts;
using Osprey.Common.Log.Silverlight;
using Osprey.Light.Client.Features.EventViewer;
using Osprey.Light.Client.Views;

namespace Osprey.Light.Client.Features.EventViewer
{
	/// <summary>
	/// NonShared gives every importer its own instance, so each holder of this part keeps its own
	/// event list and plot.
	/// </summary>
	[Export(typeof(EventClassificationViewModel))]
	[PartCreationPolicy(CreationPolicy.NonShared)]
	public class EventClassificationViewModel : EventSummaryViewPart
	{
		#region Private Members

		/// <summary>
		/// Holds the list last passed to OnClassifiedEventsChanged. If a selection arrives while it
		/// is still null, the filter throws inside the try and the error window opens.
		/// </summary>
		private IList<ClassifiedEventViewModel> _items;
		private INotifyPropertyChanged _scatterPlot;

		#endregion

		#region Constructors/Destructor

		[ImportingConstructor]
		public EventClassificationViewModel(IEventAggregator events)
			: base(events)
		{ }

		#endregion

		#region Event Handlers

		/// <summary>
		/// Only the reference is stored, so a new list does not rebuild a plot that is already
		/// shown; that waits for the next selection change.
		/// </summary>
		protected override void OnClassifiedEventsChanged(IList<ClassifiedEventViewModel> events)
		{
			try
			{
				_items = events;
			}

			catch (Exception ex)
			{
				ShowErrorWindow(ex);
			}
		}
		protected override void OnSelectedEventChanged(ClassifiedEventViewModel selectedEvent)
		{
			try
			{
				// Takes the search criteria from the summary view model, because the standard
				// decides which plot variant to show.
				EventSummaryViewModel summaryVM = IoC.Get<EventSummaryViewModel>();

				//There is no event selected.
				if (selectedEvent == null)
				{
					// A null selection clears the plot whatever the standard is.
					ScatterPlot = null;
				}
				else 
				{
					// DayNight leaves the existing plot unchanged rather than clearing it.
					if (summaryVM.SearchCriteria.ClassificationStandard.Type != ClassificationStandardType.Unclassified)
					{
						// Reached only when the standard is not Unclassified. With Unclassified
						// and an event selected, neither branch assigns, so the earlier plot
						// stays.
						PQEventTypes categoryEventType = selectedEvent.Value.EventType;
						// The plot shows only events of the selected event's type.
						List<ClassifiedEventViewModel> listCategoryEvent = _items.Where(e => e.Value.EventType == categoryEventType).ToList();
						// For example, selecting a CurrentExceedance event when the list holds ten
						// CurrentExceedance events among others gives a current exceedance plot
						// built from those ten.
						switch (categoryEventType)
						{
							case PQEventTypes.ThreePhaseVoltageDipOrSwell:
							case PQEventTypes.ThreePhaseVoltageInterruption:
							case PQEventTypes.TwoOutOfThreePhaseVoltageInterruption:
								// The ThreePhase standard uses the plain dip/swell plot. Any other
								// non-DayNight standard gets the EN 50160 variant with the class
								// grid.
								if (summaryVM.SearchCriteria.ClassificationStandard.Type == ClassificationStandardType.NRS048_2007)
								{
									ScatterPlot = new EventScatterPlotThreePhaseVoltageDipOrSwellViewModel(listCategoryEvent);
								}
								else
								{
									ScatterPlot = new EventScatterPlotThreePhaseVoltageDipOrSwellEN501602010ViewModel(listCategoryEvent);
								}
								break;
							case PQEventTypes.SinglePhaseVoltageDipOrSwell:
								// Same standard test as the three-phase types: NRS048_2007 takes
								// the plain plot, and every other standard takes the EN 50160
								// variant.
								if (summaryVM.SearchCriteria.ClassificationStandard.Type == ClassificationStandardType.NRS048_2007)
								{
									ScatterPlot = new EventScatterPlotSinglePhaseVoltageDipOrSwellViewModel(listCategoryEvent);
								}
								else
								{
									ScatterPlot = new EventScatterPlotSinglePhaseVoltageDipOrSwellEN501602010ViewModel(listCategoryEvent);
								}
								break;
							case PQEventTypes.CurrentExceedance:
								ScatterPlot = new EventScatterPlotCurrentExceedanceViewModel(listCategoryEvent);
								break;
							case PQEventTypes.SignificantVoltageChange:
							case PQEventTypes.OscillationPhasorVoltage:
							case PQEventTypes.RapidVoltageChange:
							case PQEventTypes.RapidVoltagePhaseChange:
								ScatterPlot = new EventScatterPlotSignificantVoltageChangeViewModel(listCategoryEvent);
								break;
							case PQEventTypes.SignificantCurrentChange:
								ScatterPlot = new EventScatterPlotSignificantCurrentChangeViewModel(listCategoryEvent);
								break;
							case PQEventTypes.VoltageDistortion:
								ScatterPlot = new EventScatterPlotVthdExceedanceViewModel(listCategoryEvent);
								break;
							case PQEventTypes.VoltageUnbalance:
								ScatterPlot = new EventScatterPlotVunbalanceExceedanceViewModel(listCategoryEvent);
								break;
							case PQEventTypes.VoltageSpike:
								ScatterPlot = new EventScatterPlotVoltageSpikeViewModel(listCategoryEvent);
								break;
							case PQEventTypes.VoltageFastTransient:
								ScatterPlot = new EventScatterPlotVoltageFastTransientViewModel(listCategoryEvent);
								var tempView = (ScatterPlot as Screen).GetView() as UserControl;
								break;
							case PQEventTypes.OverUnderFreqOnBlock:
								ScatterPlot = new EventScatterPlotOverUnderFrequencyViewModel(listCategoryEvent);
								break;
							case PQEventTypes.VoltageRegulation:
								ScatterPlot = new EventScatterPlotVoltageRegulationExceedanceViewModel(listCategoryEvent);
								break;
							// This type reuses the over/under frequency plot.
							case PQEventTypes.OverUnderFreqOnPhasor:
								ScatterPlot = new EventScatterPlotOverUnderFrequencyViewModel(listCategoryEvent);
								break;
							// Types without a plot clear it.
							default:
								ScatterPlot = null;
								break;
						}
					}
				}
			}
			catch (Exception ex)
			{
				ShowErrorWindow(ex);
			}
		}

		#endregion

		#region Public Properties

		/// <summary>
		/// Typed as INotifyPropertyChanged, so it can hold any of the plot view models, or null,
		/// for the view to bind.
		/// </summary>
		public INotifyPropertyChanged ScatterPlot
		{
			get
			{
				return _scatterPlot;
			}
			// Setting this always raises the change notification, even when the value is unchanged
			// or null, so the view is rebuilt.
			private set
			{
				_scatterPlot = value;
				NotifyOfPropertyChange(() => ScatterPlot);
			}
		}

		#endregion

		#region Public Methods

		public void ShowMessage(string message) { }

		/// <summary>
		/// Reads e.Error, so it expects an error to be set. Only the message is logged, while the
		/// Exception overload below also passes the exception itself to the logger.
		/// </summary>
		public void ShowErrorWindow(AsyncCompletedEventArgs e)
		{
			Logger.Log(LogLevel.Error, e.Error.Message);
			new ErrorWindow(e.Error).ShowDialog();
		}

		public void ShowErrorWindow(Exception e)
		{
			Logger.Log(e, LogLevel.Error, e.Message);
			new ErrorWindow(e).ShowDialog();
		}

		#endregion
	}
}
