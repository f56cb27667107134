/*
 * Chooses and builds the scatter plot model for the selected classified event. It keeps the latest
 * event list it is handed. On a selection change it picks a plot type from the event's PQ event
 * type and from the classification standard in the shared EventSummaryViewModel's search criteria.
 * The chosen plot is fed every stored event of that same type. A null selection or an unmapped
 * event type clears the plot, while under the Cemc standard the plot is left as it was. Failures
 * are logged and reported in a modal error window.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.ComponentModel.Composition;

using Caliburn.Micro;
using Osprey.Light.Client.Framework;

using Osprey.Light.Client.Features.EventViewer.ScatterPlot;

using Osprey.Common.DataContracts;
using Osprey.Light.Client.Views;
using Osprey.Common.Log.Silverlight;

namespace Osprey.Light.Client.Features.EventViewer
{
    /// <summary>
    /// ViewModel to support the EventClassificationView control
    /// </summary>
    [Export(typeof(EventClassificationViewModel))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public class EventClassificationViewModel : EventSummaryViewPart
    {
        /// <summary>
        /// Last list received from OnClassifiedEventsChanged, kept by reference; it is null until
        /// the first list arrives, and filtering it in that state throws into the error window.
        /// </summary>
        private IList<ClassifiedEventViewModel> _items;

        /// <summary>
        /// Constructor that registers this view model with the EventSummaryView parent
        /// </summary>
        [ImportingConstructor]
        public EventClassificationViewModel(IEventAggregator events)
            : base(events)
        {
        }

        #region PropertyNotify Subscriptions
        protected override void OnClassifiedEventsChanged(IList<ClassifiedEventViewModel> events)
        {
            try
            {
                // Only stores the list; no plot is rebuilt here, so a new list takes effect at the
                // next selection change.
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
                // The summary view model is resolved from the container on every selection so that
                // the current classification standard is read.
                EventSummaryViewModel viewModel = IoC.Get<EventSummaryViewModel>();

                //determine which timespan and which type
                if (selectedEvent == null)
                {
                    // No selection means no plot, whatever the standard.
                    ScatterPlot = null;
                }
                else if (viewModel.SearchCriteria.ClassificationStandard.Type != ClassificationStandardType.Cemc)
                {
                    //convert the classified event to the strongly-typed respresentation
                    PQEventTypes eventType = selectedEvent.Value.EventType;
                    // ToList snapshots the matching events, so later changes to the stored list
                    // don't reach the plot; 10 stored events of which 3 are ThreePhaseDip give the
                    // dip plot those 3.
                    var copy = _items.Where(e => e.Value.EventType == eventType).ToList();

                    switch (eventType)
                    {
                        case PQEventTypes.ThreePhaseDip:
                        case PQEventTypes.ThreePhaseSwell:  
                        case PQEventTypes.ThreePhaseInterruption:
                            {
                                // Ieee gets its own plot model; any other non-Cemc standard falls
                                // to the EN501602010 variant.
                                if (viewModel.SearchCriteria.ClassificationStandard.Type == ClassificationStandardType.Ieee)
                                {
                                    ScatterPlot = new EventScatterPlotThreePhaseVoltageDipOrSwellViewModel(copy);
                                }
                                else
                                {
                                    ScatterPlot = new EventScatterPlotThreePhaseVoltageDipOrSwellEN501602010ViewModel(copy);
                                }
                                break;
                            }
                        case PQEventTypes.ThreePhaseUnconventionalDip:
                            {
                                // This three-phase type is drawn with the single-phase dip/swell
                                // models, split by standard in the same way as the case above.
                                if (viewModel.SearchCriteria.ClassificationStandard.Type == ClassificationStandardType.Ieee)
                                {
                                    ScatterPlot = new EventScatterPlotSinglePhaseVoltageDipOrSwellViewModel(copy);
                                }
                                else
                                {
                                    ScatterPlot = new EventScatterPlotSinglePhaseVoltageDipOrSwellEN501602010ViewModel(copy);
                                }
                                break;
                            }

                        case PQEventTypes.CurrentExceedance:
                            {
                                ScatterPlot = new EventScatterPlotCurrentExceedanceViewModel(copy);
                                break;
                            }
                        // Both event types share the significant-voltage-change plot.
                        case PQEventTypes.SignificantVoltageChange:
                        case PQEventTypes.VoltageFactOrOverVoltage:
                            {
                                ScatterPlot = new EventScatterPlotSignificantVoltageChangeViewModel(copy);
                                break;
                            }
                        case PQEventTypes.SignificantCurrentChange:
                            {
                                ScatterPlot = new EventScatterPlotSignificantCurrentChangeViewModel(copy);
                                break;
                            }
                        case PQEventTypes.VtHDExceedance:
                            {
                                ScatterPlot = new EventScatterPlotVthdExceedanceViewModel(copy);
                                break;
                            }
                        case PQEventTypes.VoltageUnbalance:
                            {
                                ScatterPlot = new EventScatterPlotVunbalanceExceedanceViewModel(copy);
                                break;
                            }
                        case PQEventTypes.Spike:
                            {
                                ScatterPlot = new EventScatterPlotVoltageSpikeViewModel(copy);
                                break;
                            }
                        case PQEventTypes.FastTransient:
                            {
                                // Unlike the other plot types, this model is cast to a Caliburn
                                // Screen right after creation and its view is requested.
                                ScatterPlot = new EventScatterPlotVoltageFastTransientViewModel(copy);
                                (ScatterPlot as Screen).GetView();
                                break;
                            }
                        case PQEventTypes.OverUnderFrequency:
                            {
                                ScatterPlot = new EventScatterPlotOverUnderFrequencyViewModel(copy);
                                break;
                            }
                        case PQEventTypes.VoltageRegulationExceedance:
                            {
                                ScatterPlot = new EventScatterPlotVoltageRegulationExceedanceViewModel(copy);
                                break;
                            }
                        // Event types without a scatter plot clear any previous one.
                        default:
                            {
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

        #region PropertyNotify Publications

        /// <summary>
        /// Typed as INotifyPropertyChanged so that any of the plot view models can be held.
        /// </summary>
        private INotifyPropertyChanged _scatterPlot;


        /// <summary>
        /// Gets the ScatterPlot property
        /// </summary>
        public INotifyPropertyChanged ScatterPlot
        {
            get
            {
                return _scatterPlot;
            }
            // Set only from OnSelectedEventChanged; every set raises a notification, even with the
            // same value.
            private set
            {
                _scatterPlot = value;
                NotifyOfPropertyChange(() => ScatterPlot);
            }
        }

        #endregion

        public void ShowMessage(string message)
        {

        }

        /// <summary>
        /// Shows the error window
        /// </summary>
        public void ShowErrorWindow(AsyncCompletedEventArgs e)
        {
            // Logs only the error message, unlike the Exception overload, which also passes the
            // exception object.
            Logger.Log(LogLevel.Error, e.Error.Message);
            new ErrorWindow(e.Error).ShowDialog();
        }

        /// <summary>
        /// Used by both handlers above: logs together with the exception, then shows a modal
        /// ErrorWindow.
        /// </summary>
        public void ShowErrorWindow(Exception e)
        {
            Logger.Log(e, LogLevel.Error, e.Message);
            new ErrorWindow(e).ShowDialog();
        }
    }
}
