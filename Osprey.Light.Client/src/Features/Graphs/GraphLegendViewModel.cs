/*
 * Keeps the legend for one graph mode: an ordered list of chart models, each holding child series,
 * with a selected chart and a selected series that their setters keep in step. AddNewChart either
 * opens a new-chart dialog on the UI thread or builds a chart directly from a node or a pending
 * template. It then blocks the caller on an AutoResetEvent until the direct path or the dialog's
 * Deactivated handler signals it. AddChartParameter and RemoveChartParameter add or remove series
 * of the selected chart under a shared lock. Selection and chart changes are raised as events, and
 * the detail view model is told to re-check its save and remove guards.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel.Composition;
using System.Linq;
using System.Threading;
using Caliburn.Micro;
using Osprey.Light.Client.Features.MeterPoints;
using Osprey.Light.Client.Features.Meters;
using Osprey.Common.DataContracts;
using Osprey.Common.Framework;
using Osprey.Light.Client.Assets.Resources;
using Osprey.Light.Client.Features.Graphs.Enums;
using Osprey.Light.Client.Features.Graphs.Models;

namespace Osprey.Light.Client.Features.Graphs
{
    /// <summary>
    /// NonShared means each resolution through the container yields its own instance, so selection
    /// state, name counters and the dialog view model are per legend.
    /// </summary>
    [Export(typeof(GraphLegendViewModel)), PartCreationPolicy(CreationPolicy.NonShared)]
    public class GraphLegendViewModel : Screen
    {
        /// <summary>
        /// Written by NewChartVM_Deactivated on the UI thread and read by AddNewChart on the
        /// calling thread after its wait, hence volatile. Together with _userAbortDialogTime it
        /// suppresses the dialog for one second after a cancel.
        /// </summary>
        private volatile bool _userAbortedDialog;
        /// <summary>
        /// Each event starts with a no-op handler, so it can be invoked directly, as the
        /// SelectedChart setter does, even with no subscribers.
        /// </summary>
        public event EventHandler<ChartChangedEventArgs> ChartChangedEvent = (a, b) => { };
        public event EventHandler<SelectedGraphChangedEventArgs> SelectedGraphChangedEvent = (a, b) => { };
        public event EventHandler<ChartCollectionChangedEventArgs> ChartCollectionChangedEvent = (a, b) => { };
        public event EventHandler<ChartEventArgs> ChartAddedEvent = (a, b) => { };
        public event EventHandler<ChartEventArgs> ChartRemovedEvent = (a, b) => { };
        /// <summary>
        /// Fixed at construction; it decides which selector view model exists and which meter or
        /// meter point AddChart and the title helpers read.
        /// </summary>
        private readonly Enums.GraphMode _graphMode;
        private BindableCollection<ChartModel> _charts = new BindableCollection<ChartModel>();
        private ChartModel _selectedGraph;
        private TrendPeriod _selectedPeriod;
        private ChartModel _selectedChart;
        /// <summary>
        /// Serialises AddChartParameter and RemoveChartParameter on the selected chart's children;
        /// it stays held while AddNewChart waits for the chart to be created.
        /// </summary>
        private readonly object _selectedChartLock = new object();
        private GraphParameterViewModel _paramVM;
        /// <summary>
        /// Per-type counters used in chart titles; GetChartTypeCounterLabel post-increments them,
        /// so the first chart of each type is numbered 1.
        /// </summary>
        private int _newLineChartNameCounter = 1;
        private int _newSpectrumChartNameCounter = 1;
        private int _newPhasorChartNameCounter = 1;
        private int _selectedVariablePeriod;
        private QueryParamsModel _templateParams;
        private GraphDetailViewModel _detailVM;
        private GraphNewChartViewModel _newChartVM;
        /// <summary>
        /// Created fresh by each AddNewChart call and signalled either by the direct creation path
        /// or by NewChartVM_Deactivated.
        /// </summary>
        private AutoResetEvent _waitHandle;
        private DateTime _userAbortDialogTime = DateTime.Now;
        /// <summary>
        /// Period options for the dialog and for the Trends branch of AddChart, rebuilt on every
        /// AddNewChart call.
        /// </summary>
        private BindableCollection<TrendPeriodModel> _trendPeriodModels;

        public GraphLegendViewModel(
            Enums.GraphMode graphMode,
            GraphDetailViewModel detailVM)
        {
            _graphMode = graphMode;
            _detailVM = detailVM;
            DisplayName = "Legend";

            // Satisfies the imports on this already constructed instance before the mode-specific
            // selectors are fetched.
            IoC.BuildUp(this);

            // Only the selector for the current mode is created. Trends gets meter points and
            // Telemetry gets meters, so the other property stays null, and Events uses neither.
            switch (graphMode)
            {
                case Enums.GraphMode.Events:
                    
                    break;
                case Enums.GraphMode.Trends:
                    MeterPointsVM = IoC.Get<MeterPointSelectorViewModel>();
                    break;
                case Enums.GraphMode.Telemetry:
                    MetersVM = IoC.Get<MeterSelectorViewModel>();
                    break;
            }
        }

        public BindableCollection<ChartModel> Charts
        {
            get { return _charts; }
            set
            {
                _charts = value;
                NotifyOfPropertyChange(() => Charts);
            }
        }

        /// <summary>
        /// Series-level selection, kept so that its Parent is the SelectedChart.
        /// </summary>
        public ChartModel SelectedGraph
        {
            get { return _selectedGraph; }
            set
            {
                // A chart passed here is redirected to SelectedChart, and the series selection is
                // then cleared. Even if the chart setter picked the chart's first child, the net
                // result is a selected chart with no selected series.
                if (value != null && value.IsChart)
                {
                    SelectedChart = value;
                    SelectedGraph = null;
                    return;
                }

                // The old value is captured before the update; assigning the same reference
                // returns without notifying or raising the event.
                var args = new SelectedGraphChangedEventArgs {OldGraph = SelectedGraph};

                if (args.OldGraph == value)
                    return;

                _selectedGraph = value;

                NotifyOfPropertyChange(() => SelectedGraph);

                args.NewGraph = _selectedGraph;

                // && binds tighter than ||, so both tests need a non-null series. Example:
                // selecting a series of chart B while A is selected switches SelectedChart to B,
                // and that setter then keeps this series because its parent is already B.
                if (SelectedGraph != null && SelectedChart == null || SelectedGraph != null && SelectedChart != SelectedGraph.Parent)
                    SelectedChart = SelectedGraph.Parent;

                if (SelectedGraphChangedEvent != null)
                    SelectedGraphChangedEvent(this, args);
            }
        }

        public TrendPeriod SelectedPeriod
        {
            get
            {
                return _selectedPeriod;
            }
            set
            {
                _selectedPeriod = value;
                NotifyOfPropertyChange(() => SelectedPeriod);
            }
        }

        /// <summary>
        /// Chart-level selection. It moves the IsSelected flag, adopts the chart's stored period
        /// and raises ChartChangedEvent.
        /// </summary>
        public ChartModel SelectedChart
        {
            get { return _selectedChart; }
            set
            {
                var args = new ChartChangedEventArgs { OldChart = _selectedChart};

                // The old chart is unflagged before the equality check, but only when it differs,
                // so reassigning the same chart keeps its flag and returns.
                if (args.OldChart != null && args.OldChart != value)
                    args.OldChart.IsSelected = false;
                
                if (args.OldChart == value)
                    return;
                
                _selectedChart = value;

                // A chart without stored query parameters leaves SelectedPeriod unchanged.
                if (_selectedChart != null && _selectedChart.CurrQueryParms != null)
                    SelectedPeriod = _selectedChart.CurrQueryParms.SelectedPeriod;

                NotifyOfPropertyChange(() => SelectedChart);
                // CurrentParamType is derived from the selected chart's first child, so it must be
                // re-read whenever the chart changes.
                NotifyOfPropertyChange(() => CurrentParamType);

                args.NewChart = _selectedChart;

                if (args.NewChart != null )
                {
                    args.NewChart.IsSelected = true;

                    // When the current series belongs to another chart, the new chart's first
                    // child is selected instead, or null for a chart with no children.
                    if( SelectedGraph==null ||
                        SelectedGraph.Parent != args.NewChart )
                        SelectedGraph = args.NewChart.Children.FirstOrDefault();
                }

                // The OnInitialize subscriber moves the children-changed handler from the old
                // chart to this one.
                ChartChangedEvent(this, args);

                // The detail view's CanSaveTemplate and CanRemoveChart guards depend on the
                // selection and are re-evaluated here.
                DetailVM.NotifyOfPropertyChange(() => DetailVM.CanSaveTemplate);
                DetailVM.NotifyOfPropertyChange(() => DetailVM.CanRemoveChart);
            }
        }

        /// <summary>
        /// Returns -1 with no chart or no children; otherwise it returns the parameter type Id of
        /// the first child's node.
        /// </summary>
        public int CurrentParamType
        {
            get
            {
                if (SelectedChart == null || !SelectedChart.Children.Any())
                    return -1;

                var type = SelectedChart.Children.First().GraphNode.ParameterType.Id;
                return type;
            }
        }

        /// <summary>
        /// Lazily taken from Parent, which the cast requires to be a GraphDetailViewModel. Because
        /// the subscription happens only on first access, the handler is attached once.
        /// </summary>
        private GraphParameterViewModel ParamVM
        {
            get
            {
                if (_paramVM == null)
                {
                    _paramVM = ((GraphDetailViewModel)Parent).ParamVM;
                    _paramVM.SelectedParmChangedEvent += (s, e) =>
                                                             {
                                                                 // Unchanged selections are ignored. A new parameter
                                                                 // is mapped to the selected chart's child with the
                                                                 // same GraphNode reference, and if there is no match
                                                                 // the series selection becomes null.
                                                                 if (!e.HasChanges)
                                                                     return;

                                                                 if (e.NewParam == null ||
                                                                     SelectedChart == null)
                                                                     return;

                                                                 var item =
                                                                     SelectedChart.Children.FirstOrDefault(n => n.GraphNode == e.NewParam);
                                                                 SelectedGraph = item;
                                                             };

                    NotifyOfPropertyChange(() => ParamVM);
                }
                return _paramVM;
            }
        }

        public GraphDetailViewModel DetailVM
        {
            get { return _detailVM; }
        }

        public int SelectedVariablePeriod
        {
            get { return _selectedVariablePeriod; }
            set
            {
                _selectedVariablePeriod = value;
                NotifyOfPropertyChange(() => SelectedVariablePeriod);
            }
        }

        public bool TimePeriodChecked { get; set; }

        public bool BlockPeriodChecked { get; set; }

        public MeterPointSelectorViewModel MeterPointsVM { get; set; }

        public MeterSelectorViewModel MetersVM { get; set; }

        public bool IsLoadingTemplate { get; set; }

        #region ChartParamTemps

        /// <summary>
        /// A pending template makes AddNewChart skip the dialog for a node without a SQL table
        /// name. AddNewChart copies the template's period settings and then clears it, so one
        /// template applies to one chart.
        /// </summary>
        public QueryParamsModel TemplateParams
        {
            get { return _templateParams; }
            set
            {
                _templateParams = value;
            }
        }

        #endregion ChartParamTemps

        #region Events


        /// <summary>
        /// The handler is copied to a local before the check, so an unsubscribe between the test
        /// and the call cannot leave it null.
        /// </summary>
        protected virtual void OnChartCollectionChangedEvent(ChartCollectionChangedEventArgs e)
        {
            EventHandler<ChartCollectionChangedEventArgs> handler = ChartCollectionChangedEvent;
            if (handler != null) handler(this, e);
        }

        protected virtual void OnChartAddedEvent(ChartEventArgs e)
        {
            EventHandler<ChartEventArgs> handler = ChartAddedEvent;
            if (handler != null) handler(this, e);
        }

        protected virtual void OnChartRemovedEvent(ChartEventArgs e)
        {
            EventHandler<ChartEventArgs> handler = ChartRemovedEvent;
            if (handler != null) handler(this, e);
        }

        #endregion Events

        #region Methods

        /// <summary>
        /// Returns true when the user cancelled the dialog; a chart was added or the dialog was
        /// never needed otherwise. The call blocks until the UI-thread work signals _waitHandle.
        /// </summary>
        public bool AddNewChart(GraphNode graphNode = null)
        {
            // Example: a cancel at time t makes a call at t+0.4s return true at once. A call at
            // t+1.2s clears the flag and may show the dialog again.
            if (_userAbortedDialog && DateTime.Now - _userAbortDialogTime < TimeSpan.FromMilliseconds(1000))
                return true; // already aborted dialog, just return

            if (_userAbortedDialog)
                _userAbortedDialog = false;

            // A new event for every call, disposed after the wait returns.
            _waitHandle = new AutoResetEvent(false);

            Execute.OnUIThread(() =>
                                   {
                                       // Nodes flagged IsTenMinPeriodOnly get only the ten-minute
                                       // option; every other case gets ten-minute, three-second
                                       // and variable in that order. AddChart falls back to the
                                       // first entry.
                                       _trendPeriodModels = new BindableCollection<TrendPeriodModel>();
                                       if (graphNode != null)
                                       {
                                           if (graphNode.IsTenMinPeriodOnly)
                                           {
                                               _trendPeriodModels.Add(new TrendPeriodModel(TrendPeriod.Ten_Minute));
                                           }
                                           else
                                           {
                                               _trendPeriodModels.Add(new TrendPeriodModel(TrendPeriod.Ten_Minute));
                                               _trendPeriodModels.Add(new TrendPeriodModel(TrendPeriod.Three_Second));
                                               _trendPeriodModels.Add(new TrendPeriodModel(TrendPeriod.Variable));
                                           }
                                       }
                                       else
                                       {
                                           _trendPeriodModels.Add(new TrendPeriodModel(TrendPeriod.Ten_Minute));
                                           _trendPeriodModels.Add(new TrendPeriodModel(TrendPeriod.Three_Second));
                                           _trendPeriodModels.Add(new TrendPeriodModel(TrendPeriod.Variable));
                                       }

                                       // The dialog is shown when there is no node, or when the
                                       // node has no SQL table name, no template is pending and no
                                       // cancel is recorded. Otherwise the chart is built directly
                                       // from the node or template.
                                       if (graphNode == null || (String.IsNullOrEmpty(graphNode.SqlTableName) && TemplateParams == null && !_userAbortedDialog))
                                       {
                                           // The dialog view model is created once and reused, so
                                           // Deactivated is subscribed only once.
                                           if (_newChartVM == null)
                                           {
                                               _newChartVM = new GraphNewChartViewModel(_graphMode, graphNode);
                                               _newChartVM.Deactivated += NewChartVM_Deactivated;
                                           }
                                           _newChartVM.SetChartMode(_graphMode, graphNode, false);
                                           _newChartVM.TrendPeriodModels = _trendPeriodModels;

                                           var dialog = new TelerikWindowManager();
                                           // This path does not signal the wait handle;
                                           // NewChartVM_Deactivated does so when the dialog
                                           // closes.
                                           dialog.ShowDialog(_newChartVM, null, null);
                                       }
                                       else
                                       {

                                           // Template settings take the place of the choices the
                                           // dialog would have collected.
                                           if (TemplateParams != null)
                                           {
                                               SelectedPeriod = TemplateParams.SelectedPeriod;
                                               SelectedVariablePeriod = TemplateParams.SelectedVariablePeriod;
                                               TimePeriodChecked = TemplateParams.TimePeriodChecked;
                                               BlockPeriodChecked = TemplateParams.BlockPeriodChecked;

                                               TemplateParams = null;
                                           }

                                           // Node flags choose the chart type: spectrum first,
                                           // then phasor, and line otherwise, including when there
                                           // is no node.
                                           if (graphNode!=null && graphNode.IsSpectrum)
                                           {
                                               AddChart(ChartType.Spectrum);
                                           }
                                           else if (graphNode!=null && graphNode.IsPhasor)
                                           {
                                               AddChart(ChartType.Phasor);
                                           }
                                           else
                                           {
                                               AddChart(ChartType.Line);
                                           }

                                           // Releases the WaitOne below for the direct path.
                                           _waitHandle.Set();
                                       }
                                   });
            _waitHandle.WaitOne();
            _waitHandle.Dispose();

            // Read after the wait, so it reflects whether the dialog in this call closed without
            // success.
            return _userAbortedDialog;
        }

        /// <summary>
        /// Adds the node as a series of the selected chart, creating a chart first when none is
        /// selected. It returns true only when chart creation was cancelled.
        /// </summary>
        public bool AddChartParameter(GraphNode graphNode)
        {
            var userAbortedNewChart = false;
            lock (_selectedChartLock)
            {
                if (SelectedChart == null)
                {
                    userAbortedNewChart = AddNewChart(graphNode);
                }

                // With no chart or a cancelled dialog, the node is unchecked with the static
                // DisableSelectedEvent flag set around the change, and nothing is added.
                if (SelectedChart == null || userAbortedNewChart)
                {
                    GraphNode.DisableSelectedEvent = true;
                    graphNode.IsSelected = false;
                    GraphNode.DisableSelectedEvent = false;
                    return userAbortedNewChart;
                }

                // The chart's own GraphNode becomes the most recently added node.
                SelectedChart.GraphNode = graphNode;

                // The new series copies its harmonic settings from the node and its meter and
                // meter point from the chart.
                SelectedChart.Children.Add(new ChartModel(_graphMode, SelectedChart.ChartType)
                {
                    Name = graphNode.LongName,
                    GraphNode = graphNode,
                    Parent = SelectedChart,
                    CurrentHarmonicValue = graphNode.Harmonic,
                    CurrentIsHarmonic = graphNode.IsHarmonic,
                    CurrentMeterPoint = SelectedChart.CurrentMeterPoint,
                    CurrentMeter = SelectedChart.CurrentMeter
                });

                // Assigning the chart selects it and clears the series selection, as the
                // SelectedGraph setter redirects charts.
                SelectedGraph = SelectedChart;

                DetailVM.NotifyOfPropertyChange(() => DetailVM.CanSaveTemplate);
            }

            return false;
        }

        /// <summary>
        /// With a series selected, only the selection changes: that series' node is unchecked,
        /// selection moves within the chart, and no chart is removed, whatever the argument.
        /// Otherwise the given or selected chart is removed.
        /// </summary>
        public void RemoveChart(ChartModel chart = null)
        {
            if (SelectedGraph != null)
            {
                SelectedGraph.GraphNode.IsSelected = false;
                // Relies on SelectedChart being the series' parent. Example: with children [A, B]
                // and A selected, B is selected; with only [A], the chart itself is selected and
                // the series selection clears.
                var graph = SelectedChart.Children.Except(new[] { SelectedGraph }).FirstOrDefault() ?? SelectedChart;
                if (graph.IsChart)
                    SelectedGraph = graph;
                else
                    SelectedGraph = graph;
                return;
            }

            if ((chart == null && SelectedChart == null))
            {
                return;
            }

            var item = chart != null ? chart : SelectedChart;
            var args = new ChartEventArgs { Chart = item };
            // The index is taken before removal. Example: from [X, Y, Z], removing Y (1) selects
            // X; removing X (0) selects Y, now at 0; removing the only chart, or one not in the
            // list (-1), leaves no selection.
            var index = Charts.IndexOf(item);
            Charts.Remove(item);

            // Clearing the series first lets the SelectedChart setter pick the first child of the
            // newly selected chart.
            SelectedGraph = null;
            if (index > 0)
                SelectedChart = Charts[index - 1];
            else if (index == 0 && Charts.Count > 0)
                SelectedChart = Charts[index];
            else
                SelectedChart = null;;
            
            // Raised after the selection has moved, so subscribers see the new selection.
            OnChartRemovedEvent(args);
        }

        public void RemoveChartParameter(GraphNode param)
        {
            lock (_selectedChartLock)
            {
                // A child matches on node reference and on the harmonic value recorded when it was
                // added, compared with the node's current Harmonic. Removal and the detail view's
                // range recalculation run on the UI thread.
                if (SelectedChart != null)
                {
                    //remove matching param from Children
                    var item = SelectedChart.Children.FirstOrDefault(c => c.GraphNode == param && c.CurrentHarmonicValue == param.Harmonic);
                    if (item != null)
                        Execute.OnUIThread(() =>
                                               {
                                                   try
                                                   {
                                                        SelectedChart.Children.Remove(item);
                                                        DetailVM.SetMinimumMaximumRange();
                                                        DetailVM.SetMinimum2Maximum2Range();
                                                       
                                                       DetailVM.NotifyOfPropertyChange(() => DetailVM.CanSaveTemplate);
                                               }
                                                   catch (Exception)
                                                   {
                                                       
                                                   }
                                               });
                }
            }
        }

        /// <summary>
        /// Count - 2 &lt; 0 means zero or one child after the change, for example when the first
        /// series is added or the last one removed, so CurrentParamType is re-read only then.
        /// </summary>
        private void ChildrenOnCollectionChanged(object sender, NotifyCollectionChangedEventArgs args)
        {
            if (SelectedChart != null && SelectedChart.Children.Count - 2 < 0)
                NotifyOfPropertyChange(() => CurrentParamType);
        }

        /// <summary>
        /// Builds a chart for the current mode. SelectedChart is assigned inside the Add call, so
        /// the chart is selected, and ChartChangedEvent raised, before it enters Charts.
        /// </summary>
        private void AddChart(ChartType chartType)
        {
            string chartTitle = string.Empty;

            switch (_graphMode)
            {
                case Enums.GraphMode.Events:
                    chartTitle = PopulateEventsGraphTitle(chartType);
                    // Events charts take their meter point from the detail view's classified
                    // event.
                    Charts.Add(SelectedChart = new ChartModel(_graphMode, chartType)
                               {
                                   Name = chartTitle,
                                   IsChart = true,
                                   CurrentMeterPoint = DetailVM.ClassifiedEventViewModel.MeterPoint
                               });
                    break;
                case Enums.GraphMode.Trends:
                    // A node limited to ten-minute data offers only TenMinute. A period the models
                    // do not offer falls back to the first one, so Single finds exactly one.
                    if (!_trendPeriodModels.Any(p => p.TrendPeriod == SelectedPeriod))
                        SelectedPeriod = _trendPeriodModels.First().TrendPeriod;
                    // After the fallback above, exactly one model matches, so Single cannot throw
                    // for a missing period.
                    var periodType = _trendPeriodModels.Single(p => p.TrendPeriod == SelectedPeriod).TrendDisplay;

                    // For variable periods SelectedVariablePeriod is formatted into the title. If
                    // both boxes are checked the block-period text wins, because it is assigned
                    // last.
                    if (SelectedPeriod == TrendPeriod.Variable)
                    {
                        if (TimePeriodChecked)
                        {
                            periodType = string.Format(ApplicationStrings.Graphs_Trends_TimePeriod_Title, SelectedVariablePeriod);
                        }
                        if (BlockPeriodChecked)
                        {
                            periodType = string.Format(ApplicationStrings.Graphs_Trends_BlockPeriod_Title, SelectedVariablePeriod);
                        }
                    }
                    chartTitle = PopulateTrendsGraphTitle(periodType,
                        chartType);
                    Charts.Add(SelectedChart = new ChartModel(_graphMode, chartType)
                               {
                                   Name = chartTitle,
                                   IsChart = true,
                                   CurrentMeterPoint = MeterPointsVM.MeterPointRegistry.ActiveMeterPoint
                               });
                    break;
                case Enums.GraphMode.Telemetry:
                    chartTitle = PopulateTelemetryGraphTitle(chartType);
                    Charts.Add(SelectedChart = new ChartModel(_graphMode, chartType)
                               {
                                   Name = chartTitle,
                                   IsChart = true,
                                   CurrentMeter = MetersVM.MeterPointRegistry.ActiveMeter
                               });
                    break;
             }

            // Clears the series selection on the new chart before announcing it through
            // ChartAddedEvent.
            SelectedGraph = SelectedChart;
            OnChartAddedEvent(new ChartEventArgs { Chart = SelectedChart });
        }

        private string PopulateTelemetryGraphTitle(ChartType chartType)
        {
            return String.Format(ApplicationStrings.Graphs_Telemetry_Chart_Title,
                                 MetersVM.MeterPointRegistry.ActiveMeter.SerialNumber, GetChartTypeCounterLabel(chartType),
                                 GetChartTypeLabel(chartType));
        }

        /// <summary>
        /// Each call consumes a number. Example: line, line, spectrum gives 1, 2, 1; any other type
        /// returns 0 without touching a counter.
        /// </summary>
        private int GetChartTypeCounterLabel(ChartType chartType)
        {
            switch (chartType)
            {
                case ChartType.Line:
                    return _newLineChartNameCounter++;
                case ChartType.Spectrum:
                    return _newSpectrumChartNameCounter++;
                case ChartType.Phasor:
                    return _newPhasorChartNameCounter++;
                default:
                    return 0;
            }
        }

        private string PopulateTrendsGraphTitle(string period, ChartType chartType)
        {
            return String.Format(ApplicationStrings.Graphs_Trends_Chart_Title,
                MeterPointsVM.MeterPointRegistry.ActiveMeterPoint.Name, 
                period, 
                GetChartTypeCounterLabel(chartType), 
                GetChartTypeLabel(chartType));
        }

        private string PopulateEventsGraphTitle(ChartType chartType)
        {
            return String.Format(ApplicationStrings.Graphs_Events_Chart_Title,
                DetailVM.ClassifiedEventViewModel.MeterPoint.Name, GetChartTypeCounterLabel(chartType), 
                GetChartTypeLabel(chartType));
        }

        /// <summary>
        /// Returns an empty label for chart types other than line, spectrum and phasor.
        /// </summary>
        private static string GetChartTypeLabel(ChartType chartType)
        {
            string chartTypeLabel = String.Empty;

            switch (chartType)
            {
                case ChartType.Line:
                    chartTypeLabel = ApplicationStrings.Graphs_Line_Title;
                    break;

                case ChartType.Spectrum:
                    chartTypeLabel = ApplicationStrings.Graphs_Spectrum_Title;
                    break;

                case ChartType.Phasor:
                    chartTypeLabel = ApplicationStrings.Graphs_Phasor_Title;
                    break;
            }

            return chartTypeLabel;
        }

        #endregion Methods

        /// <summary>
        /// Runs when the dialog closes. On success it copies the dialog's period settings and adds
        /// a chart of the chosen type; otherwise it records the cancel and its time. In both cases
        /// it releases the AddNewChart waiting on _waitHandle.
        /// </summary>
        private void NewChartVM_Deactivated(object sender, DeactivationEventArgs e)
        {
            if (_newChartVM.IsSuccess)
            {
                SelectedPeriod = _newChartVM.SelectedPeriod;
                SelectedVariablePeriod = _newChartVM.SelectedVariablePeriod;
                TimePeriodChecked = _newChartVM.TimePeriodChecked;
                BlockPeriodChecked = _newChartVM.BlockPeriodChecked;

                var chartType = _newChartVM.GetSelectedChartType();
                AddChart(chartType);
            }
            else
            {
                _userAbortedDialog = true;
                _userAbortDialogTime = DateTime.Now;
            }
            _waitHandle.Set();
        }
        
        #region Events management...

        public class ChartChangedEventArgs : EventArgs
        {
            public ChartModel NewChart;
            public ChartModel OldChart;

            /// <summary>
            /// Compares references, so replacing a chart with an equal but distinct instance counts
            /// as a change.
            /// </summary>
            public bool HasChanges
            {
                get { return NewChart != OldChart; }
            }
        }

        public class SelectedGraphChangedEventArgs : EventArgs
        {
            public ChartModel NewGraph;
            public ChartModel OldGraph;

            public bool HasChanges
            {
                get { return OldGraph != NewGraph; }
            }
        }

        public class ChartCollectionChangedEventArgs : EventArgs
        {
            /// <summary>
            /// Carries the underlying collection notification unchanged.
            /// </summary>
            public NotifyCollectionChangedEventArgs InnerArgs;
        }

        public class ChartEventArgs : EventArgs
        {
            public ChartModel Chart { get; set; }
        }

        #endregion Events management...
        #region Class setup
        /// <summary>
        /// Sets the default period to ten-minute and subscribes to chart changes. The subscriber
        /// re-reads CurrentParamType and moves the CollectionChanged handler from the old chart to
        /// the new one, so only the selected chart's children trigger ChildrenOnCollectionChanged.
        /// </summary>
        protected override void OnInitialize()
        {
            base.OnInitialize();

            SelectedPeriod = TrendPeriod.Ten_Minute;

            ChartChangedEvent += (s, e) =>
                                     {
                                         NotifyOfPropertyChange(() => CurrentParamType);

                                         if (e.NewChart != null)
                                             e.NewChart.Children.CollectionChanged += ChildrenOnCollectionChanged;
                                         if (e.OldChart != null)
                                             e.OldChart.Children.CollectionChanged -= ChildrenOnCollectionChanged;
                                     };
        }

        protected override void OnActivate()
        {
            base.OnActivate();
        }

        protected override void OnViewAttached(object view, object context)
        {
            base.OnViewAttached(view, context);
        }

        protected override void OnViewLoaded(object view)
        {
            base.OnViewLoaded(view);
        }
        #endregion Class setup
    }
}
