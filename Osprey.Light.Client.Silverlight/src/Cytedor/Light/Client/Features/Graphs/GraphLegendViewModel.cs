/*
 * Keeps a graph screen's legend: a list of charts, each holding child graphs, with one selected
 * chart and at most one selected graph. The SelectedChart and SelectedGraph setters call each
 * other to keep these in step. AddNewChart and AddChartParameter create charts and graphs, either
 * through a new-chart dialog or straight from a graph node and template parameters. They block the
 * caller on an AutoResetEvent until the UI-thread work, or the dialog's Deactivated handler,
 * signals it. Selection changes, additions and removals are raised as events, and the
 * constructor's graph mode decides which selector view model supplies the meter point or meter
 * used in chart titles.
 */
using System;
using System.ComponentModel.Composition;
using System.Linq;
using System.Windows;
using Caliburn.Micro;
using Osprey.Common.DataContracts;
using Osprey.Common.Enums;
using Osprey.Common.Framework;
using Osprey.Common.Services.DataContracts;
using Osprey.Common.Services.Silverlight.OspreyLightServiceReference;
using Osprey.Light.Client.Assets.Resources;
using Osprey.Light.Client.Features.Graphs.Enums;
using Osprey.Light.Client.Features.Graphs.Models;
using Osprey.Light.Client.Features.MeterPoints;
using Osprey.Light.Client.Features.Meters;
using System.Collections.Generic;
using System.Threading;
using Osprey.Common.Silverlight;
using Osprey.Common.Silverlight.Interfaces;
using Osprey.Common.Silverlight.Factories;
using System.Collections.Specialized;
using Telerik.Windows.Controls;

namespace Osprey.Light.Client.Features.Graphs
{
    /// <summary>
    /// NonShared creation gives each importer its own legend, so chart lists, selection and name
    /// counters are never shared between graph screens.
    /// </summary>
    [Export(typeof (GraphLegendViewModel))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public class GraphLegendViewModel : Screen
    {
        /// <summary>
        /// Each event starts with an empty handler, so it is never null and can be raised directly,
        /// as SelectedChart does with ChartChangedEvent.
        /// </summary>
        public event EventHandler<ChartChangedEventArgs> ChartChangedEvent = (a, b) => { };
        public event EventHandler<SelectedGraphChangedEventArgs> SelectedGraphChangedEvent = (a, b) => { };
        public event EventHandler<ChartCollectionChangedEventArgs> ChartCollectionChangedEvent = (a, b) => { };
        public event EventHandler<ChartEventArgs> ChartAddedEvent = (a, b) => { };
        public event EventHandler<ChartEventArgs> ChartRemovedEvent = (a, b) => { };

        /// <summary>
        /// Written on the UI thread by NewChartVM_Deactivated and read by the thread blocked in
        /// AddNewChart, which is why it is volatile.
        /// </summary>
        private volatile bool _userAbortedDialog = false;
        /// <summary>
        /// Paired with _userAbortedDialog to ignore repeat AddNewChart calls that arrive within one
        /// second of a cancelled dialog.
        /// </summary>
        private DateTime _userAbortDialogTime = DateTime.Now;
        private GraphMode _graphMode;
        private ChartModel _selectedGraph;
        private TrendPeriod _selectedPeriod;
        private BindableCollection<ChartModel> _charts = new BindableCollection<ChartModel>();
        /// <summary>
        /// Serializes AddChartParameter and RemoveChartParameter, so a parameter add that first has
        /// to create a chart cannot interleave with a removal.
        /// </summary>
        private readonly object _selectedChartLock = new object();
        private ChartModel _selectedChart;
        private GraphParameterViewModel _paramVM;
        private int _selectedVariablePeriod;
        private QueryParamsModel _templateParams;
        private GraphDetailViewModel _detailVM;
        private GraphNewChartViewModel _newChartVM;
        /// <summary>
        /// Created fresh by each AddNewChart call and disposed once it has been signalled.
        /// </summary>
        private AutoResetEvent _waitHandle;
        private BindableCollection<TrendPeriodModel> _trendPeriodModels;
        /// <summary>
        /// Per-type counters numbering new chart titles; each starts at 1 and rises by one every
        /// time a title of that type is built.
        /// </summary>
        private int _newLineChartNameCounter = 1;
        private int _newSpectrumChartNameCounter = 1;
        private int _newPhasorChartNameCounter = 1;

        public GraphLegendViewModel(GraphMode graphMode, GraphDetailViewModel detailVM)
        {
            _graphMode = graphMode;
            _detailVM = detailVM;

            DisplayName = "Legend";

            // Satisfies this instance's imports through the IoC container, because the object is
            // built with a constructor rather than handed out by the container.
            IoC.BuildUp(this);

            // Initialize specific VMs
            switch (graphMode)
            {
                case GraphMode.Trends:
                    MeterPointsVM = IoC.Get<MeterPointSelectorViewModel>();
                    break;
                case GraphMode.Telemetry:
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

        public ChartModel SelectedGraph
        {
            get { return _selectedGraph; }
            set
            {
                // A chart handed to SelectedGraph is routed to SelectedChart and the graph
                // selection is cleared, so SelectedGraph only ever holds a child graph or null.
                // AddChart and AddChartParameter use this by assigning SelectedChart to
                // SelectedGraph.
                if (value != null && value.IsChart)
                {
                    SelectedChart = value;
                    SelectedGraph = null;
                    return;
                }

                SelectedGraphChangedEventArgs args = new SelectedGraphChangedEventArgs {OldGraph = SelectedGraph};

                // When parent switch is triggered, the new graph should be the same
                if (args.OldGraph == value)
                    return;

                // The field is set before SelectedChart is changed, so when the chart setter
                // checks SelectedGraph.Parent it finds the new graph already belongs to the new
                // chart and does not replace it with the first child.
                _selectedGraph = value;
                NotifyOfPropertyChange(() => SelectedGraph);

                args.NewGraph = _selectedGraph;

                // Selecting a graph in another chart, or with no chart selected, moves chart
                // selection to that graph's parent. Setting null leaves the selected chart as it
                // is.
                if (SelectedGraph != null && SelectedChart == null ||
                    (SelectedGraph != null && SelectedChart != SelectedGraph.Parent))
                {
                    SelectedChart = SelectedGraph.Parent;
                }

                if (SelectedGraphChangedEvent == null) return;
                SelectedGraphChangedEvent(this, args);
            }
        }

        public TrendPeriod SelectedPeriod
        {
            get { return _selectedPeriod; }
            set
            {
                _selectedPeriod = value;
                NotifyOfPropertyChange(() => SelectedPeriod);
            }
        }

        public ChartModel SelectedChart
        {
            get { return _selectedChart; }
            set
            {
                var args = new ChartChangedEventArgs {OldChart = _selectedChart};

                // The old chart is unmarked before the equality check; reassigning the same chart
                // skips this and the rest of the setter.
                if (args.OldChart != null && args.OldChart != value)
                {
                    args.OldChart.IsSelected = false;
                }

                if (args.OldChart == value) return;

                _selectedChart = value;

                // A chart that carries query parameters brings its own period back into
                // SelectedPeriod when it is selected again.
                if (_selectedChart != null && _selectedChart.CurrQueryParms != null)
                {
                    SelectedPeriod = _selectedChart.CurrQueryParms.SelectedPeriod;
                }

                NotifyOfPropertyChange(() => SelectedChart);
                NotifyOfPropertyChange(() => CurrentParamType);

                args.NewChart = _selectedChart;

                if (args.NewChart != null)
                {
                    args.NewChart.IsSelected = true;

                    // When the current graph is not one of the new chart's children, selection
                    // moves to its first child, or to null if it has none.
                    if (SelectedGraph == null || SelectedGraph.Parent != args.NewChart)
                    {
                        SelectedGraph = args.NewChart.Children.FirstOrDefault();
                    }
                }

                // The handler added in OnInitialize uses this to move the Children
                // collection-changed subscription from the old chart to the new one.
                ChartChangedEvent(this, args);

                DetailVM.NotifyOfPropertyChange(()=>DetailVM.CanSaveTemplate);
                DetailVM.NotifyOfPropertyChange(() => DetailVM.CanRemoveChart);
            }
        }

        public int CurrentParamType
        {
            get
            {
                // Reads the parameter type of the first child only, on the basis that every graph
                // in a chart shares it; -1 means no chart or an empty chart.
                if (SelectedChart != null && SelectedChart.Children.Any())
                {
                    var item = SelectedChart.Children.First();
                    return item.GraphNode.ParameterType.Id;
                }
                else
                    return -1;
            }
        }

        private GraphParameterViewModel ParamVM
        {
            get
            {
                // Taken lazily from the parent GraphDetailViewModel so the subscription below is
                // made once. A cast failure here means the Caliburn parent is some other screen
                // type.
                if (_paramVM == null)
                {
                    _paramVM = ((GraphDetailViewModel)Parent).ParamVM;
                    _paramVM.SelectedParmChangedEvent += (s, e) =>
                                                             {
                                                                 if (!e.HasChanges)
                                                                     return;

                                                                 if (e.NewParam == null || SelectedChart == null)
                                                                     return;

                                                                 // A parameter that is not among the selected chart's
                                                                 // children gives null, which clears the graph
                                                                 // selection.
                                                                 var c = SelectedChart.Children.FirstOrDefault(n => n.GraphNode == e.NewParam);
                                                                 SelectedGraph = c;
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
                NotifyOfPropertyChange(()=>SelectedVariablePeriod);
            }
        }

        public bool TimePeriodChecked { get; set; }

        public bool BlockPeriodChecked { get; set; }

        public MeterPointSelectorViewModel MeterPointsVM { get; set; }

        public MeterSelectorViewModel MetersVM { get; set; }

        public bool IsLoadingTemplate { get; set; }

        public QueryParamsModel TemplateParams
        {
            get { return _templateParams; }
            set { _templateParams = value; }
        }

        /// <summary>
        /// Like the two helpers below, copies the delegate to a local before invoking it, the usual
        /// pattern for raising an event.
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

        #region Chart Toolbar Methods

        /// <summary>
        /// Creates a new chart child ui element from the dialog
        /// </summary>
        public bool AddNewChart(GraphNode graphNode = null)
        {
            // First check to see if the user had aborted a dialog
            // this prevents multiple dialog popups. We have to check
            // against the interval time to make sure we are not calling
            // this method through drag and drop.
            if (_userAbortedDialog && DateTime.Now - _userAbortDialogTime < TimeSpan.FromMilliseconds(1000))
                return _userAbortedDialog;

            // Past the one-second window the old abort is forgotten, so the dialog branch below
            // always sees the flag as false.
            if (_userAbortedDialog)
                _userAbortedDialog = false;

            // The calling thread waits on this until either the direct-add branch or
            // NewChartVM_Deactivated sets it.
            _waitHandle = new AutoResetEvent(false);

            Execute.OnUIThread(() =>
                                   {
                                       _trendPeriodModels = new BindableCollection<TrendPeriodModel>();

                                       if (graphNode != null)
                                       {
                                           // A ten-minute-only node offers just TenMinute. Any
                                           // other node, or no node, offers TenMinute, Daily and
                                           // Variable.
                                           if (graphNode.IsTenMinPeriodOnly)
                                           {
                                               _trendPeriodModels.Add(new TrendPeriodModel(TrendPeriod.TenMinute));
                                           }
                                           else
                                           {
                                               _trendPeriodModels.Add(new TrendPeriodModel(TrendPeriod.TenMinute));
                                               _trendPeriodModels.Add(new TrendPeriodModel(TrendPeriod.Daily));
                                               _trendPeriodModels.Add(new TrendPeriodModel(TrendPeriod.Variable));
                                           }
                                       }
                                       else
                                       {
                                           _trendPeriodModels.Add(new TrendPeriodModel(TrendPeriod.TenMinute));
                                           _trendPeriodModels.Add(new TrendPeriodModel(TrendPeriod.Daily));
                                           _trendPeriodModels.Add(new TrendPeriodModel(TrendPeriod.Variable));
                                       }

                                       // && binds tighter than ||, so the dialog opens when there
                                       // is no node, or when the node has no SQL table name and
                                       // there are no template parameters. Example: a node with a
                                       // table name, or with TemplateParams set, skips the dialog
                                       // and adds a chart directly.
                                       if (graphNode == null ||
                                           string.IsNullOrEmpty(graphNode.SqlTableName) && TemplateParams == null &&
                                           !_userAbortedDialog)
                                       {
                                           // The dialog view model and its Deactivated
                                           // subscription are made once and reused. SetChartMode
                                           // reconfigures it for each call.
                                           if (_newChartVM == null)
                                           {
                                               _newChartVM = new GraphNewChartViewModel(_graphMode,
                                                                                        graphNode);
                                               _newChartVM.Deactivated += NewChartVM_Deactivated;
                                           }

                                           _newChartVM.SetChartMode(_graphMode, graphNode, false);

                                           _newChartVM.TrendPeriodModels = _trendPeriodModels;

                                           // This branch leaves the wait handle unset;
                                           // NewChartVM_Deactivated sets it when the dialog
                                           // closes, after adding the chart or recording the
                                           // abort.
                                           new TelerikWindowManager().ShowDialog(_newChartVM);
                                       }
                                       else
                                       {
                                           // Template parameters are applied once and then
                                           // cleared, so the next chart does not reuse them.
                                           if (TemplateParams != null)
                                           {
                                               SelectedPeriod = TemplateParams.SelectedPeriod;
                                               SelectedVariablePeriod = TemplateParams.SelectedVariablePeriod;
                                               TimePeriodChecked = TemplateParams.TimePeriodChecked;
                                               BlockPeriodChecked = TemplateParams.BlockPeriodChecked;
                                               TemplateParams = null;
                                           }

                                           // graphNode is non-null here, because a null node
                                           // always takes the dialog branch.
                                           if (graphNode.IsSpectrum)
                                           {
                                               AddChart(ChartType.Spectrum);
                                           }
                                           else if (graphNode.IsPhasor)
                                           {
                                               AddChart(ChartType.Phasor);
                                           }
                                           else
                                           {
                                               AddChart(ChartType.Line);
                                           }

                                           _waitHandle.Set();
                                       }
                                   });

            // Returns true only when the dialog was cancelled, either now or within the last
            // second.
            _waitHandle.WaitOne();
            _waitHandle.Dispose();

            return _userAbortedDialog;
        }

        /// <summary>
        /// Adds the graphnode parameter to the chart legend ui element
        /// </summary>
        public bool AddChartParameter(GraphNode graphNode)
        {
            bool abortAdd = false;

            lock (_selectedChartLock)
            {
                // With no chart selected, a chart is created first. This blocks under the lock
                // until the chart exists or the user cancels.
                if (SelectedChart == null)
                {
                    abortAdd = AddNewChart(graphNode);
                }

                if (SelectedChart == null || abortAdd)
                {
                    // The static flag is raised only around unchecking this node and lowered
                    // straight after. The node ends up unchecked whenever it could not be added.
                    GraphNode.DisableSelectedEvent = true;
                    graphNode.IsSelected = false;
                    GraphNode.DisableSelectedEvent = false;

                    return abortAdd;
                }

                // The chart remembers the most recently added node.
                SelectedChart.GraphNode = graphNode;

                // The child copies the node's name and harmonic settings and inherits the chart's
                // meter point and meter, with the chart as its parent.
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

                // Assigning a chart to SelectedGraph selects that chart and clears the graph
                // selection.
                SelectedGraph = SelectedChart;
                DetailVM.NotifyOfPropertyChange(()=>DetailVM.CanSaveTemplate);
            }

            return false;
        }

        public void RemoveChart(ChartModel chart = null)
        {
            // Determine if we are delete a child graph
            // or a legend item
            if (SelectedGraph != null)
            {
                SelectedGraph.GraphNode.IsSelected = false;

                var remainingSibling = SelectedChart.Children.Except(new[] {SelectedGraph}).FirstOrDefault() ??
                                       SelectedChart;

                if (remainingSibling.IsChart)
                {
                    SelectedGraph = remainingSibling;
                }
                else
                {
                    SelectedGraph = remainingSibling;
                }

                return;
            }

            // Only charts are removed past this point, either the one passed in or the selected
            // one.
            if (chart == null && SelectedChart == null) return;

            var item = chart ?? SelectedChart;

            var args = new ChartEventArgs {Chart = item};

            // Example: with charts [A, B, C], removing B (index 1) selects A, and removing A
            // (index 0) selects B, now first. Removing the last chart, or a chart not in the list
            // (index -1), selects nothing.
            var oldIndex = Charts.IndexOf(item);

            Charts.Remove(item);

            // Clearing the graph first lets the SelectedChart setter pick the new chart's first
            // child.
            SelectedGraph = null;

            if (oldIndex > 0)
            {
                SelectedChart = Charts[oldIndex - 1];
            }
            else if (oldIndex == 0 && Charts.Count > 0)
            {
                SelectedChart = Charts[oldIndex];
            }
            else
            {
                SelectedChart = null;
            }

            OnChartRemovedEvent(args);
        }

        public void RemoveChartParameter(GraphNode param)
        {
            lock (_selectedChartLock)
            {
                if (SelectedChart != null)
                {
                    // Matching on the harmonic as well as the node lets the same node sit in one
                    // chart at several harmonics and removes only the matching one.
                    var item =
                        SelectedChart.Children.FirstOrDefault(
                            c => c.GraphNode == param && c.CurrentHarmonicValue == param.Harmonic);

                    if (item != null)
                    {
                        // The removal runs on the UI thread under the chart's own lock object,
                        // then DetailVM recomputes both axis ranges and whether the template can
                        // be saved.
                        Execute.OnUIThread(() =>
                                               {
                                                   lock (SelectedChart.Object)
                                                   {
                                                       SelectedChart.Children.Remove(item);
                                                   }

                                                   DetailVM.SetMinimumMaximumRange();
                                                   DetailVM.SetMinimum2Maximum2Range();
                                                   DetailVM.NotifyOfPropertyChange(()=>DetailVM.CanSaveTemplate);
                                               });
                    }
                }
            }
        }

        #endregion

        #region Events

        private void ChildrenOnCollectionChanged(Object sender, NotifyCollectionChangedEventArgs args)
        {
            // Fires only while the chart has zero or one children, the only counts where the first
            // child, and so CurrentParamType, can change. Example: adding the first child
            // refreshes it; adding a second does not.
            if (SelectedChart != null && SelectedChart.Children.Count - 2 < 0)
            {
                NotifyOfPropertyChange(()=>CurrentParamType);
            }
        }
        #endregion

        #region Private Utilities

        #region Chart Toolbar Methods

        private void AddChart(ChartType chartType)
        {
            string title = string.Empty;

            // Each branch selects the new chart before adding it to Charts. When the mode is none
            // of the three, no chart is made and ChartAddedEvent carries whichever chart was
            // already selected.
            switch (_graphMode)
            {
                case GraphMode.Events:
                    title = PopulateEventsGraphTitle(chartType);

                    ChartModel newChartModel = new ChartModel(_graphMode, chartType) { Name = title, IsChart = true, CurrentMeterPoint = DetailVM.ClassifiedEventViewModel.MeterPoint };
                    SelectedChart = newChartModel;
                    Charts.Add(newChartModel);

                    break;
                case GraphMode.Trends:
                    // Determine which title to use for the graph. A period the models do not
                    // offer (a ten-minute-only node offers only TenMinute) falls back to the first.
                    if (!_trendPeriodModels.Any(p => p.TrendPeriod == SelectedPeriod))
                    {
                        // A period the models do not offer, such as Daily for a ten-minute-only
                        // node, falls back to the first offered period, so the Single lookup below
                        // finds exactly one match.
                        SelectedPeriod = _trendPeriodModels.First().TrendPeriod;
                    }
                    var trendPeriod =
                        _trendPeriodModels.Single(p => p.TrendPeriod == SelectedPeriod).TrendDisplay;

                    if (SelectedPeriod == TrendPeriod.Variable)
                    {
                        if (TimePeriodChecked)
                        {
                            trendPeriod = string.Format(ApplicationStrings.Graphs_Trends_TimePeriod_Title,
                                                        SelectedVariablePeriod);
                        }
                        // Checked after the time-period case, so when both boxes are set the
                        // block-period title wins.
                        if (BlockPeriodChecked)
                        {
                            trendPeriod = string.Format(ApplicationStrings.Graphs_Trends_BlockPeriod_Title,
                                                        SelectedVariablePeriod);
                        }
                    }

                    title = PopulateTrendsGraphTitle(trendPeriod, chartType);

                    newChartModel = new ChartModel(_graphMode, chartType) { Name = title, IsChart = true, CurrentMeterPoint = MeterPointsVM.MeterPointRegistry.ActiveMeterPoint };
                    SelectedChart = newChartModel;
                    Charts.Add(newChartModel);

                    break;
                case GraphMode.Telemetry:
                    title = PopulateTelemetryGraphTitle(chartType);

                    newChartModel = new ChartModel(_graphMode, chartType) { Name = title, IsChart = true, CurrentMeter = MetersVM.MeterPointRegistry.ActiveMeter };
                    SelectedChart = newChartModel;
                    Charts.Add(newChartModel);

                    break;
            }

            // Assigning the chart selects it (already selected) and clears the graph selection, as
            // the SelectedGraph setter routes charts to SelectedChart.
            SelectedGraph = SelectedChart;

            OnChartAddedEvent(new ChartEventArgs{Chart = SelectedChart});
        }

        private string PopulateTelemetryGraphTitle(ChartType chartType)
        {
            return string.Format(ApplicationStrings.Graphs_Telemetry_Chart_Title,
                                 MetersVM.MeterPointRegistry.ActiveMeter.SerialNumber,
                                 GetChartTypeCounterLabel(chartType),
                                 GetChartTypeLabel(chartType));
        }

        /// <summary>
        /// Post-increment returns the current number and then counts on. Example: the first Line
        /// title gets 1, the next gets 2, while Spectrum keeps its own count. Unknown types get 0
        /// and count nothing.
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

        /// <summary>
        /// Arguments fill the resource format in order: meter point name, period text, chart
        /// number, chart type label.
        /// </summary>
        private string PopulateTrendsGraphTitle(string period, ChartType chartType)
        {
            return string.Format(ApplicationStrings.Graphs_Trends_Chart_Title,
                                 MeterPointsVM.MeterPointRegistry.ActiveMeterPoint.Name,
                                 period,
                                 GetChartTypeCounterLabel(chartType),
                                 GetChartTypeLabel(chartType));
        }

        private string PopulateEventsGraphTitle(ChartType chartType)
        {
            return string.Format(ApplicationStrings.Graphs_Events_Chart_Title,
                                 DetailVM.ClassifiedEventViewModel.MeterPoint.Name,
                                 GetChartTypeCounterLabel(chartType),
                                 GetChartTypeLabel(chartType));
        }

        /// <summary>
        /// Returns an empty string for a chart type other than Line, Spectrum or Phasor.
        /// </summary>
        private static string GetChartTypeLabel(ChartType chartType)
        {
            string dialogTitle = string.Empty;

            switch (chartType)
                {
                    case ChartType.Line:
                        dialogTitle = ApplicationStrings.Graphs_Line_Title;
                        break;
                    case ChartType.Spectrum:
                        dialogTitle = ApplicationStrings.Graphs_Spectrum_Title;
                        break;
                    case ChartType.Phasor:
                        dialogTitle = ApplicationStrings.Graphs_Phasor_Title;
                        break;
                }

            return dialogTitle;
        }

        /// <summary>
        /// Event triggered when the new chart dialog closes
        /// </summary>
        private void NewChartVM_Deactivated(object sender, DeactivationEventArgs e)
        {
            // On success the dialog's period choices are copied into this view model before
            // AddChart, which reads them for the trends title.
            if (_newChartVM.IsSuccess)
            {
                SelectedPeriod = _newChartVM.SelectedPeriod;
                SelectedVariablePeriod = _newChartVM.SelectedVariablePeriod;
                TimePeriodChecked = _newChartVM.TimePeriodChecked;
                BlockPeriodChecked = _newChartVM.BlockPeriodChecked;

                ChartType chartType = _newChartVM.GetSelectedChartType();

                AddChart(chartType);
            }
            else
            {
                // Records the cancel and its time, so AddNewChart returns true and skips further
                // dialogs for the next second.
                _userAbortedDialog = true;
                _userAbortDialogTime = DateTime.Now;
            }

            // Always signalled, success or cancel, so the thread blocked in AddNewChart is
            // released.
            _waitHandle.Set();
        }

        #endregion

        #endregion

        #region Screen overrides

        protected override void OnInitialize()
        {
            base.OnInitialize();

            // Default period until a dialog, template or selected chart supplies another.
            SelectedPeriod = TrendPeriod.TenMinute;

            // Only chart changes after initialization rewire the Children subscription. Charts
            // selected before this point get no collection-changed handler.
            ChartChangedEvent += (s, e) =>
                                     { 
                                         NotifyOfPropertyChange(() => CurrentParamType);

                                         if (e.NewChart != null)
                                         { 
                                             e.NewChart.Children.CollectionChanged += ChildrenOnCollectionChanged;
                                         }

                                         if (e.OldChart != null)
                                         {
                                             e.OldChart.Children.CollectionChanged -= ChildrenOnCollectionChanged;
                                         }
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

        #endregion

        #region EventArg Classes

        /// <summary>
        /// HasChanges compares the two charts with !=.
        /// </summary>
        public class ChartChangedEventArgs : EventArgs
        {
            public ChartModel NewChart;
            public ChartModel OldChart;

            public bool HasChanges
            {
                get { return NewChart != OldChart; }
            }
        }

        /// <summary>
        /// HasChanges is what the ParamVM subscriber checks for on SelectedParmChangedEvent, so the
        /// same pattern on this class tells listeners whether the graph really changed.
        /// </summary>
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
            /// Carries the underlying collection-change arguments on to listeners of
            /// ChartCollectionChangedEvent.
            /// </summary>
            public NotifyCollectionChangedEventArgs InnerArgs;
        }

        public class ChartEventArgs : EventArgs
        {
            public ChartModel Chart { get; set; }
        }

        #endregion
    }
}
