/*
 * Backs a graph detail screen that hosts several charts in one of three modes: Events, Trends or
 * Telemetry. It is a Caliburn.Micro conductor whose items are one GraphViewModel per chart plus
 * the parameter, legend and template screens. Chart models come from the legend view model through
 * its added and removed events and are mirrored into Charts; the Charts collection-changed handler
 * then renumbers rows, sets borders and adjusts animation. Data is loaded in two stages: a
 * coroutine of web service calls fills per-table availability collections for the active meter
 * point or meter, and on success every chart's series is fetched again. A playback timer steps
 * AnimateDataValue through a merged, sorted timestamp list to move a time line and rebind spectrum
 * and phasor charts, while a realtime timer slides the time window forward in Trends mode.
 */
namespace Osprey.Light.Client.Features.Graphs
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.ComponentModel.Composition;
    using System.Diagnostics;
    using System.IO;
    using System.Linq;
    using System.Reactive.Disposables;
    using System.Reactive.Linq;
    using System.Runtime.CompilerServices;
    using System.Text;
    using System.Threading;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Media;
    using System.Windows.Media.Imaging;
    using Microsoft.Win32;
    using Stopwatch = Osprey.Light.Client.Features.Shell.Stopwatch;
    using System.Windows.Markup;
    using System.Windows.Threading;
    using Caliburn.Micro;
    using Osprey.Common.DataContracts;
    using Osprey.Common.DataContracts.Controls;
    using Osprey.Common.Framework;
    using Osprey.Common.Interfaces.Services;
    using Osprey.Light.Client.Assets.Resources;
    using Osprey.Light.Client.Features.EventViewer;
    using Osprey.Light.Client.Features.Graphs.Converters;
    using Osprey.Light.Client.Features.Graphs.Enums;
    using Osprey.Light.Client.Features.Graphs.Models;
    using Osprey.Light.Client.Features.MeterPoints;
    using Osprey.Light.Client.Features.Meters;
    using Osprey.Light.Client.Features.Shell;
    using Osprey.Light.Client.Framework;
    using Osprey.Light.Client.Framework.UI;
    using Osprey.Light.Client.Interfaces;
    using Osprey.Light.Client.Services;
    using Telerik.Windows;
    using Telerik.Windows.Controls;
    using Telerik.Windows.Controls.ChartView;
    using Telerik.Windows.Controls.Docking;
    using Telerik.Windows.Data;
    using Telerik.Windows.Media.Imaging;

    /// <summary>
    /// The Graph Detail View Model class.
    /// </summary>
    [Export(typeof(GraphDetailViewModel))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public partial class GraphDetailViewModel : Conductor<IScreen>.Collection.AllActive, IHandle<StateChangeEventArgs>
    {
        /// <summary>
        /// The _event bus.
        /// </summary>
        [Import]
        private IEventAggregator _eventBus;

        /// <summary>
        /// The OSPREY web service.
        /// </summary>
        [Import]
        private OspreyClientService _ospreyClientService;

        #region Data Availability

        /// <summary>
        /// The _data availability revision ID.
        /// </summary>
        private volatile int _dataAvailabilityRev;
        #endregion Data Availability

        #region Fields
        /// <summary>
        /// The _param vm.
        /// </summary>
        private GraphParameterViewModel _paramVM;

        /// <summary>
        /// The _legend vm.
        /// </summary>
        private GraphLegendViewModel _legendVM;

        /// <summary>
        /// The _templates view model.
        /// </summary>
        private GraphTemplateViewModel _templatesVM;

        /// <summary>
        /// The _external split container.
        /// </summary>
        private RadSplitContainer _externalSplitContainer;

        /// <summary>
        /// The _internal split container.
        /// </summary>
        private RadSplitContainer _internalSplitContainer;

        /// <summary>
        /// The _graph mode.
        /// </summary>
        private GraphMode _graphMode;

        /// <summary>
        /// The _classified event view model.
        /// </summary>
        private ClassifiedEventViewModel _classifiedEventViewModel;

        /// <summary>
        /// The _charts.
        /// </summary>
        private BindableCollection<GraphViewModel> _charts = new BindableCollection<GraphViewModel>();

        /// <summary>
        /// The _ten minute data.
        /// </summary>
        private BindableCollection<IDataAvailability> _tenMinuteData;

        /// <summary>
        /// The _three second data.
        /// </summary>
        private BindableCollection<IDataAvailability> _threeSecondData;

        /// <summary>
        /// The _ten second data.
        /// </summary>
        private BindableCollection<IDataAvailability> _tenSecondData;

        /// <summary>
        /// The _one hour data.
        /// </summary>
        private BindableCollection<IDataAvailability> _oneHourData;

        /// <summary>
        /// The _one day data.
        /// </summary>
        private BindableCollection<IDataAvailability> _oneDayData;

        /// <summary>
        /// The _max window date.
        /// </summary>
        private DateTime _maxWindowDate;

        /// <summary>
        /// The _min window date.
        /// </summary>
        private DateTime _minWindowDate;

        /// <summary>
        /// The _from.
        /// </summary>
        private DateTime _from = DateTime.Today;

        /// <summary>
        /// The _to.
        /// </summary>
        private DateTime _to = DateTime.Today.AddDays(1).AddSeconds(-1);

        /// <summary>
        /// The _from graph.
        /// </summary>
        private DateTime _fromGraph = DateTime.Today;

        /// <summary>
        /// The _to graph.
        /// </summary>
        private DateTime _toGraph = DateTime.Today.AddDays(1).AddSeconds(-1);

        /// <summary>
        /// The _is loading.
        /// </summary>
        private int _isLoading;

        /// <summary>
        /// The _show busy indicator.
        /// </summary>
        private bool _showBusyIndicator = true;

        /// <summary>
        /// The _show graph points.
        /// </summary>
        private bool _showGraphPoints;

        /// <summary>
        /// The _event title.
        /// </summary>
        private string _eventTitle;

        /// <summary>
        /// The _show graph crosshair.
        /// </summary>
        private bool _showGraphCrosshair;

        /// <summary>
        /// The _show graph legend.
        /// </summary>
        private bool _showGraphLegend;

        /// <summary>
        /// The _minimum.
        /// </summary>
        private IComparable _minimum;

        /// <summary>
        /// The _maximum.
        /// </summary>
        private IComparable _maximum;

        /// <summary>
        /// The _minimum 2.
        /// </summary>
        private IComparable _minimum2;

        /// <summary>
        /// The _maximum 2.
        /// </summary>
        private IComparable _maximum2;

        /// <summary>
        /// The _major step unit.
        /// </summary>
        private Telerik.Charting.TimeInterval _majorStepUnit = Telerik.Charting.TimeInterval.Day;

        /// <summary>
        /// The _label interval.
        /// </summary>
        private int _labelInterval = 1;

        /// <summary>
        /// The _label format.
        /// </summary>
        private string _labelFormat;

        /// <summary>
        /// The _title.
        /// </summary>
        private string _title = "Time";

        /// <summary>
        /// The _is legend visible.
        /// </summary>
        private bool _isLegendVisible;

        /// <summary>
        /// The _is legend 2 visible.
        /// </summary>
        private bool _isLegend2Visible;

        /// <summary>
        /// The _rows.
        /// </summary>
        private int _rows;

        /// <summary>
        /// The _columns.
        /// </summary>
        private int _columns;

        /// <summary>
        /// The _major step.
        /// </summary>
        private double _majorStep;

        /// <summary>
        /// The _show graph title.
        /// </summary>
        private bool _showGraphTitle;

        /// <summary>
        /// The _animate data.
        /// </summary>
        private bool _animateData;

        /// <summary>
        /// The _distinct time stamps.
        /// </summary>
        private Dictionary<long, List<DateTime>> _distinctTimeStamps = new Dictionary<long, List<DateTime>>();

        /// <summary>
        /// The _playback timer.
        /// </summary>
        private DispatcherTimer _playbackTimer = new DispatcherTimer();

        /// <summary>
        /// The _animate speed value.
        /// </summary>
        private double _animateSpeedValue = 1;

        /// <summary>
        /// The _smallest period.
        /// </summary>
        private long _smallestPeriod;

        /// <summary>
        /// The _animation data count.
        /// </summary>
        private double _animationDataCount;

        /// <summary>
        /// The _animation data value.
        /// </summary>
        private double _animationDataValue;

        /// <summary>
        /// The _combined timestamps.
        /// </summary>
        private List<DateTime> _combinedTimestamps = new List<DateTime>();

        /// <summary>
        /// The _is initial data availability check.
        /// </summary>
        private bool _isInitialDataAvailabilityCheck = true;

        /// <summary>
        /// The _harmonic to string converter.
        /// </summary>
        private HarmonicToStringConverter _harmonicToStringConverter = new HarmonicToStringConverter();

        /// <summary>
        /// Lock to prevent concurrent annotation manipulation.
        /// </summary>
        public static readonly object Object = new object();

        /// <summary>
        /// The _current from.
        /// </summary>
        private DateTime _currentFrom;

        /// <summary>
        /// The _current to.
        /// </summary>
        private DateTime _currentTo;

        /// <summary>
        /// Number of days to fetch graph data.
        /// </summary>
        private int _graphDataWindow = 14;

        /// <summary>
        /// The _show trend line.
        /// </summary>
        private bool _showTrendLine;

        /// <summary>
        /// The _is diagnostic mode.
        /// </summary>
        private bool _isDiagnosticMode;

        /// <summary>
        /// The _is trend line enabled.
        /// </summary>
        private bool _isTrendLineEnabled = true;

        /// <summary>
        /// The _diagnostic message builder.
        /// </summary>
        private StringBuilder _diagnosticMessageBuilder = new StringBuilder();

        /// <summary>
        /// The _is realtime trends.
        /// </summary>
        private bool _isRealtimeTrends;

        /// <summary>
        /// The _realtime trends timer.
        /// </summary>
        private DispatcherTimer _realtimeTrendsTimer = new DispatcherTimer();

        /// <summary>
        /// The _realtime interval seconds.
        /// </summary>
        private double _realtimeIntervalSeconds = 600;

        /// <summary>
        /// The _tools pane.
        /// </summary>
        private RadPane _toolsPane;

        /// <summary>
        /// The _visible toolbar buttons.
        /// </summary>
        private List<RadButton> _visibleToolbarButtons;

        /// <summary>
        /// The _visible toolbar seperators.
        /// </summary>
        private List<RadToolBarSeparator> _visibleToolbarSeperators;

        /// <summary>
        /// The _visible toolbar toggle buttons.
        /// </summary>
        private List<RadToggleButton> _visibleToolbarToggleButtons;

        /// <summary>
        /// The _radPaneregistry.
        /// </summary>
        private static readonly Dictionary<object, RadPane> _radPaneregistry = new Dictionary<object, RadPane>();

        /// <summary>
        /// The _was data warning showed.
        /// </summary>
        private bool _wasDataWarningShowed;
        #endregion Fields

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="GraphDetailViewModel"/> class.
        /// </summary>
        /// <param name="graphMode">
        /// The graph mode.
        /// </param>
        public GraphDetailViewModel(GraphMode graphMode)
        {
            // The mode is stored first because the parameter and legend view models created on the
            // next lines read _graphMode while they are built. Changing this order would hand them
            // the default enum value.
            this.GraphMode = graphMode;
            this._paramVM = new GraphParameterViewModel(this._graphMode);
            this._legendVM = new GraphLegendViewModel(this._graphMode, this);
            // The legend owns the chart models. These two handlers mirror every model it adds or
            // removes into Charts as a GraphViewModel, so Charts stays in step with
            // LegendVM.Charts.
            this._legendVM.ChartAddedEvent += (s, e) => this.AddChart(e.Chart);
            this._legendVM.ChartRemovedEvent += (s, e) => this.RemoveChart(e.Chart);

            // Fills the [Import] fields (_eventBus, _ospreyClientService) on an instance that was
            // created with new rather than through composition. Until this call both fields are
            // null, so nothing before it may use them.
            IoC.BuildUp(this);

            // Only Trends and Telemetry get a selector. In Events mode both MeterPointsVM and
            // MetersVM stay null, so any code that reaches them must be limited to the other two
            // modes.
            switch (graphMode)
            {
                case GraphMode.Trends:
                    this.MeterPointsVM = IoC.Get<MeterPointSelectorViewModel>();
                    this.MeterPointsVM.MeterPointRegistry.ActiveMeterPointChangedEvent += this.MeterPointRegistry_ActiveMeterPointChangedEvent;
                    // The realtime timer is only set up here, not started. ToggleRealtimeTrends
                    // starts and stops it. Its interval is 600 seconds (ten minutes) until a
                    // configured value replaces it.
                    this._realtimeTrendsTimer.Interval = TimeSpan.FromSeconds(this._realtimeIntervalSeconds);
                    this._realtimeTrendsTimer.Tick += this.RealtimeTrendsTimer_Tick;
                    break;
                case GraphMode.Telemetry:
                    this.MetersVM = IoC.Get<MeterSelectorViewModel>();
                    this.MetersVM.MeterPointRegistry.ActiveMeterChangedEvent += this.MeterPointRegistry_ActiveMeterChangedEvent;
                    break;
            }

            // Charts_CollectionChanged keeps Rows, row indices, row borders and the animation
            // state in step with every add to and remove from this collection instance.
            this.Charts.CollectionChanged += this.Charts_CollectionChanged;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="GraphDetailViewModel"/> class.
        /// </summary>
        /// <param name="graphMode">
        /// The graph mode.
        /// </param>
        /// <param name="classifiedEventVM">
        /// The classified event vm.
        /// </param>
        public GraphDetailViewModel(GraphMode graphMode, ClassifiedEventViewModel classifiedEventVM)
            : this(graphMode)
        {
            // Assigning the property also builds EventTitle from the event, so the title is ready
            // once construction ends.
            this.ClassifiedEventViewModel = classifiedEventVM;
        }
        #endregion Constructors

        #region Properties

        /// <summary>
        /// Gets a value indicating whether has charts.
        /// </summary>
        public bool HasCharts
        {
            get
            {
                // HasCharts is computed from Charts and has no backing field. Code that changes
                // Charts must announce it, as Charts_CollectionChanged and RemoveChart() do.
                return this.Charts.Count > 0;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether show trend line.
        /// </summary>
        public bool ShowTrendLine
        {
            get
            {
                return this._showTrendLine;
            }

            set
            {
                this._showTrendLine = value;
                this.NotifyOfPropertyChange(() => this.ShowTrendLine);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether is trend line enabled.
        /// </summary>
        public bool IsTrendLineEnabled
        {
            get
            {
                return this._isTrendLineEnabled;
            }

            set
            {
                this._isTrendLineEnabled = value;
                this.NotifyOfPropertyChange(() => this.IsTrendLineEnabled);
            }
        }

        /// <summary>
        /// Gets a value indicating whether is trends graph mode.
        /// </summary>
        public bool IsTrendsGraphMode
        {
            get
            {
                // Events and Telemetry, and any other value, give false. Only Trends counts as
                // trends mode.
                switch (this._graphMode)
                {
                    case GraphMode.Trends:
                        return true;
                    case GraphMode.Events:
                    case GraphMode.Telemetry:
                        return false;
                    default:
                        return false;
                }
            }
        }

        /// <summary>
        /// Gets a value indicating whether show event title.
        /// </summary>
        public bool ShowEventTitle
        {
            get
            {
                switch (this._graphMode)
                {
                    case GraphMode.Events:
                        return true;
                    case GraphMode.Trends:
                    case GraphMode.Telemetry:
                        return false;
                    default:
                        return false;
                }
            }
        }

        /// <summary>
        /// Gets or sets the event title.
        /// </summary>
        public string EventTitle
        {
            get
            {
                return this._eventTitle;
            }

            set
            {
                this._eventTitle = value;
                this.NotifyOfPropertyChange(() => this.EventTitle);
            }
        }

        /// <summary>
        /// Gets or sets the graph mode.
        /// </summary>
        public GraphMode GraphMode
        {
            get
            {
                return this._graphMode;
            }

            private set
            {
                this._graphMode = value;
            }
        }

        /// <summary>
        /// Gets or sets the classified event view model.
        /// </summary>
        public ClassifiedEventViewModel ClassifiedEventViewModel
        {
            get
            {
                return this._classifiedEventViewModel;
            }

            set
            {
                this._classifiedEventViewModel = value;
                // EventTitle is recomputed on every assignment. Assigning null falls back to the
                // resource text for no selected event.
                this.EventTitle = this.GetEventDescription();
            }
        }

        /// <summary>
        /// Gets or sets the param vm.
        /// </summary>
        public GraphParameterViewModel ParamVM
        {
            get
            {
                return this._paramVM;
            }

            set
            {
                this._paramVM = value;
                this.NotifyOfPropertyChange(() => this.ParamVM);
            }
        }

        /// <summary>
        /// Gets or sets the legend vm.
        /// </summary>
        public GraphLegendViewModel LegendVM
        {
            get
            {
                return this._legendVM;
            }

            set
            {
                this._legendVM = value;
                this.NotifyOfPropertyChange(() => this.LegendVM);
            }
        }

        /// <summary>
        /// Gets or sets the templates view model.
        /// </summary>
        public GraphTemplateViewModel TemplatesVM
        {
            get
            {
                // Created lazily on first read. HasTemplates, ParamVM_Dataloaded and OnDeactivate
                // therefore all share one instance even if nothing ever set the property.
                if (this._templatesVM == null)
                {
                    this._templatesVM = new GraphTemplateViewModel(this);
                }

                return this._templatesVM;
            }

            set
            {
                this._templatesVM = value;
                this.NotifyOfPropertyChange(() => this.TemplatesVM);
            }
        }

        /// <summary>
        /// Gets or sets the meter point selector.
        /// </summary>
        public MeterPointSelectorViewModel MeterPointsVM { get; set; }

        /// <summary>
        /// Gets or sets the meter point selector.
        /// </summary>
        public MeterSelectorViewModel MetersVM { get; set; }

        /// <summary>
        /// Gets or sets the charts.
        /// </summary>
        public BindableCollection<GraphViewModel> Charts
        {
            get
            {
                return this._charts;
            }

            set
            {
                this._charts = value;
                this.NotifyOfPropertyChange(() => this.Charts);
            }
        }

        /// <summary>
        /// Gets or sets the ten minute data.
        /// </summary>
        public BindableCollection<IDataAvailability> TenMinuteData
        {
            get
            {
                return this._tenMinuteData;
            }

            set
            {
                this._tenMinuteData = value;
                this.NotifyOfPropertyChange(() => this.TenMinuteData);
            }
        }

        /// <summary>
        /// Gets or sets the three second data.
        /// </summary>
        public BindableCollection<IDataAvailability> ThreeSecondData
        {
            get
            {
                return this._threeSecondData;
            }

            set
            {
                this._threeSecondData = value;
                this.NotifyOfPropertyChange(() => this.ThreeSecondData);
            }
        }

        /// <summary>
        /// Gets or sets the ten second data.
        /// </summary>
        public BindableCollection<IDataAvailability> TenSecondData
        {
            get
            {
                return this._tenSecondData;
            }

            set
            {
                this._tenSecondData = value;
                this.NotifyOfPropertyChange(() => this.TenSecondData);
            }
        }

        /// <summary>
        /// Gets or sets the one hour data.
        /// </summary>
        public BindableCollection<IDataAvailability> OneHourData
        {
            get
            {
                return this._oneHourData;
            }

            set
            {
                this._oneHourData = value;
                this.NotifyOfPropertyChange(() => this.OneHourData);
            }
        }

        /// <summary>
        /// Gets or sets the one day data.
        /// </summary>
        public BindableCollection<IDataAvailability> OneDayData
        {
            get
            {
                return this._oneDayData;
            }

            set
            {
                this._oneDayData = value;
                this.NotifyOfPropertyChange(() => this.OneDayData);
            }
        }

        /// <summary>
        /// Gets a value indicating whether can save template.
        /// </summary>
        public bool CanSaveTemplate
        {
            get
            {
                // Saving needs a selected chart that holds at least one series child. An empty
                // chart or no selection disables it.
                return this.LegendVM.SelectedChart != null && this.LegendVM.SelectedChart.Children.Any();
            }
        }

        /// <summary>
        /// Gets a value indicating whether has templates.
        /// </summary>
        public bool HasTemplates
        {
            get
            {
                // Templates count as present only while one is selected in the templates view
                // model.
                if (this.TemplatesVM.SelectedTemplate == null)
                {
                    return false;
                }

                return true;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether is initial data availability check.
        /// </summary>
        public bool IsInitialDataAvailabilityCheck
        {
            get
            {
                return this._isInitialDataAvailabilityCheck;
            }

            set
            {
                this._isInitialDataAvailabilityCheck = value;
                this.NotifyOfPropertyChange(() => this.IsInitialDataAvailabilityCheck);
            }
        }

        /// <summary>
        /// Gets a value indicating whether can update trendline control window.
        /// </summary>
        public bool CanUpdateTrendlineControlWindow
        {
            get
            {
                // The availability window may only be changed while no chart holds any series.
                // Once data is plotted in Trends or Telemetry this turns false, and Events never
                // allows it.
                switch (this.GraphMode)
                {
                    case GraphMode.Events:
                        return false;
                    case GraphMode.Trends:
                    case GraphMode.Telemetry:
                        return !this.Charts.Any(c => c.ChartModel.Children.Any());
                    default:
                        return false;
                }
            }
        }

        /// <summary>
        /// Gets a value indicating whether can update update graph data.
        /// </summary>
        public bool CanUpdateUpdateGraphData
        {
            get
            {
                // A requery is allowed as soon as any chart holds a series. In the time modes this
                // is the exact opposite of CanUpdateTrendlineControlWindow.
                return this.Charts.Any(c => c.ChartModel.Children.Any());
            }
        }

        /// <summary>
        /// Gets a value indicating whether can update trendline control data.
        /// </summary>
        public bool CanUpdateTrendlineControlData
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Gets a value indicating whether allow update trendline control window.
        /// </summary>
        public bool AllowUpdateTrendlineControlWindow
        {
            get
            {
                // Describes whether the window controls are shown at all: true only in Trends and
                // Telemetry. The Can... guard then decides whether they are enabled.
                switch (this.GraphMode)
                {
                    case GraphMode.Events:
                        return false;
                    case GraphMode.Trends:
                    case GraphMode.Telemetry:
                        return true;
                    default:
                        return false;
                }
            }
        }

        /// <summary>
        /// Gets a value indicating whether allow update trendline control data.
        /// </summary>
        public bool AllowUpdateTrendlineControlData
        {
            get
            {
                return this.AllowUpdateTrendlineControlWindow;
            }
        }

        /// <summary>
        /// Gets a value indicating whether can toggle graph markers.
        /// </summary>
        public bool CanToggleGraphMarkers
        {
            get
            {
                if (this.Charts.Count > 0)
                {
                    // This getter has a side effect. When every chart is a spectrum or phasor
                    // chart it switches ShowGraphPoints off, which also runs
                    // HandleGraphMarkToggle, before it reports false.
                    if (this.Charts.All(c => c.ChartModel.ChartType == ChartType.Spectrum || c.ChartModel.ChartType == ChartType.Phasor))
                    {
                        this.ShowGraphPoints = false;
                        return false;
                    }

                    foreach (var g in this.Charts)
                    {
                        foreach (var y in g.ChartModel.Children)
                        {
                            // Any series with more than 8000 points disables the marker toggle,
                            // because a point template draws one element per data point. Example:
                            // 8001 points in any child of any chart blocks it; 8000 does not.
                            if (y.RadDataSeries != null && y.RadDataSeries.Count > 8000)
                            {
                                return false;
                            }
                        }
                    }

                    return true;
                }

                return false;
            }
        }

        /// <summary>
        /// Gets a value indicating whether can toggle graph crosshair.
        /// </summary>
        public bool CanToggleGraphCrosshair
        {
            get
            {
                if (this.Charts.Count > 0)
                {
                    // Phasor-only layouts switch ShowGraphPoints off here as well, not the
                    // crosshair. For other layouts the answer comes from CanUtiliseTools.
                    if (this.Charts.All(c => c.ChartModel.ChartType == ChartType.Phasor))
                    {
                        this.ShowGraphPoints = false;
                        return false;
                    }

                    return this.CanUtiliseTools;
                }

                return false;
            }
        }

        /// <summary>
        /// Gets a value indicating whether can toggle graph legend.
        /// </summary>
        public bool CanToggleGraphLegend
        {
            get
            {
                if (this.Charts.Count > 0)
                {
                    // Same rule as the crosshair guard. A phasor-only layout clears
                    // ShowGraphPoints, and otherwise CanUtiliseTools decides.
                    if (this.Charts.All(c => c.ChartModel.ChartType == ChartType.Phasor))
                    {
                        this.ShowGraphPoints = false;
                        return false;
                    }

                    return this.CanUtiliseTools;
                }

                return false;
            }
        }

        /// <summary>
        /// Gets a value indicating whether can utilise tools.
        /// </summary>
        public bool CanUtiliseTools
        {
            get
            {
                // No tools without a selected chart, whatever data the charts hold.
                if (this.LegendVM.SelectedChart == null)
                {
                    return false;
                }

                // The loop returns on its first pass, so only the first chart in Charts decides.
                // It gives true when that chart has a non-empty line series, any harmonic data or
                // non-empty phasor data, and false otherwise.
                foreach (var g in this.Charts)
                {
                    if (g.ChartModel.Children.Any(i => i.RadDataSeries != null && i.RadDataSeries.Any()) ||
                        g.ChartModel.Children.Any(i => i.HarmonicDataSeries.Any()) ||
                        g.ChartModel.Children.Any(i => i.CurrentPhasor != null && i.CurrentPhasor.GraphPhasor.Data != null && i.CurrentPhasor.GraphPhasor.Data.Any()))
                    {
                        return true;
                    }

                    return false;
                }

                return false;
            }
        }

        /// <summary>
        /// Gets a value indicating whether can remove chart.
        /// </summary>
        public bool CanRemoveChart
        {
            get
            {
                // Removal needs at least one chart and a selection in the legend.
                return this.HasCharts && this.LegendVM.SelectedChart != null;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether show graph crosshair.
        /// </summary>
        public bool ShowGraphCrosshair
        {
            get
            {
                return this._showGraphCrosshair;
            }

            set
            {
                this._showGraphCrosshair = value;
                // Items also holds the parameter, legend and template screens, so only exact
                // GraphViewModel items are taken. The primary chart and the optional second chart
                // are handled the same way.
                foreach (var item in this.Items.Where(i => i.GetType() == typeof(GraphViewModel)).Cast<GraphViewModel>())
                {
                    if (item.Chart != null)
                    {
                        var currentCrosshair = item.Chart.Behaviors.FirstOrDefault(b => b.GetType() == typeof(ChartCrosshairBehavior)) as ChartCrosshairBehavior;
                        if (this._showGraphCrosshair)
                        {
                            // A new ChartCrosshairBehavior is built each time the flag is set to
                            // true. Turning it off removes only the first crosshair behaviour
                            // found on each chart.
                            this.AddChartCrosshair(item);
                        }
                        else if (currentCrosshair != null)
                        {
                            item.Chart.Behaviors.Remove(currentCrosshair);
                        }
                    }

                    if (item.Chart2 != null)
                    {
                        var currentCrosshair = item.Chart2.Behaviors.FirstOrDefault(b => b.GetType() == typeof(ChartCrosshairBehavior)) as ChartCrosshairBehavior;
                        if (this._showGraphCrosshair)
                        {
                            this.AddChart2Crosshair(item);
                        }
                        else if (currentCrosshair != null)
                        {
                            item.Chart2.Behaviors.Remove(currentCrosshair);
                        }
                    }
                }

                this.NotifyOfPropertyChange(() => this.ShowGraphCrosshair);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether show graph legend.
        /// </summary>
        public bool ShowGraphLegend
        {
            get
            {
                return this._showGraphLegend;
            }

            set
            {
                this._showGraphLegend = value;
                // ToggleGraphLegend inverts IsLegendVisible on every assignment, whatever the
                // assigned value. It also inverts IsLegend2Visible when an event's windows do not
                // overlap.
                this.ToggleGraphLegend();
                this.NotifyOfPropertyChange(() => this.ShowGraphLegend);
            }
        }

        /// <summary>
        /// Gets or sets the max window date.
        /// </summary>
        public DateTime MaxWindowDate
        {
            get
            {
                return this._maxWindowDate;
            }

            set
            {
                this._maxWindowDate = value;
                this.NotifyOfPropertyChange(() => this.MaxWindowDate);
            }
        }

        /// <summary>
        /// Gets or sets the min window date.
        /// </summary>
        public DateTime MinWindowDate
        {
            get
            {
                return this._minWindowDate;
            }

            set
            {
                this._minWindowDate = value;
                this.NotifyOfPropertyChange(() => this.MinWindowDate);
            }
        }

        /// <summary>
        /// Gets or sets the from.
        /// </summary>
        public DateTime From
        {
            get
            {
                return this._from;
            }

            set
            {
                var oldValue = this._from;
                this._from = value;
                // A change notice is raised only when the date actually differs. Realtime slides
                // and bindings that assign the same value stay silent.
                if (oldValue.CompareTo(this._from) != 0)
                {
                    this.NotifyOfPropertyChange(() => this.From);
                }
            }
        }

        /// <summary>
        /// Gets or sets the to.
        /// </summary>
        public DateTime To
        {
            get
            {
                return this._to;
            }

            set
            {
                var oldValue = this._to;
                this._to = value;
                if (oldValue.CompareTo(this._to) != 0)
                {
                    this.NotifyOfPropertyChange(() => this.To);
                }
            }
        }

        /// <summary>
        /// Gets or sets the from graph.
        /// </summary>
        public DateTime FromGraph
        {
            get
            {
                return this._fromGraph;
            }

            set
            {
                this._fromGraph = value;
                this.NotifyOfPropertyChange(() => this.FromGraph);
            }
        }

        /// <summary>
        /// Gets or sets the to graph.
        /// </summary>
        public DateTime ToGraph
        {
            get
            {
                return this._toGraph;
            }

            set
            {
                this._toGraph = value;
                this.NotifyOfPropertyChange(() => this.ToGraph);
            }
        }

        /// <summary>
        /// Gets or sets is loading.
        /// </summary>
        public bool IsLoading
        {
            get
            {
                // IsLoading works as a counter, not a flag. Each true adds one and each false
                // removes one, so the busy indicator stays up until every started load has ended.
                // It also reads false while _showBusyIndicator is off, which realtime mode does.
                return this._isLoading > 0 && this._showBusyIndicator;
            }

            set
            {
                if (value)
                {
                    // Interlocked keeps the count right when loads start or finish on different
                    // threads.
                    Interlocked.Increment(ref this._isLoading);
                }
                else
                {
                    // The counter is decremented and then clamped. An extra false turns 0 into -1
                    // and is stored back as 0, so one true followed by two falses leaves 0.
                    this._isLoading = Math.Max(Interlocked.Decrement(ref this._isLoading), 0);
                }
                this.NotifyOfPropertyChange(() => this.IsLoading);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether show graph points.
        /// </summary>
        public bool ShowGraphPoints
        {
            get
            {
                return this._showGraphPoints;
            }

            set
            {
                this._showGraphPoints = value;
                // Markers are applied to every line chart through HandleGraphMarkToggle before
                // listeners are told of the change.
                this.HandleGraphMarkToggle();
                this.NotifyOfPropertyChange(() => this.ShowGraphPoints);
            }
        }

        /// <summary>
        /// Gets or sets the minimum.
        /// </summary>
        public IComparable Minimum
        {
            get
            {
                return this._minimum;
            }

            set
            {
                // The != here compares IComparable references. Two equal DateTime or double values
                // boxed separately still count as different and raise a notice.
                if (this._minimum != value)
                {
                    this._minimum = value;
                    this.NotifyOfPropertyChange(() => this.Minimum);
                }
            }
        }

        /// <summary>
        /// Gets or sets the maximum.
        /// </summary>
        public IComparable Maximum
        {
            get
            {
                return this._maximum;
            }

            set
            {
                if (this._maximum != value)
                {
                    this._maximum = value;
                    this.NotifyOfPropertyChange(() => this.Maximum);
                }
            }
        }

        /// <summary>
        /// Gets or sets the minimum 2.
        /// </summary>
        public IComparable Minimum2
        {
            get
            {
                return this._minimum2;
            }

            set
            {
                if (this._minimum2 != value)
                {
                    this._minimum2 = value;
                    this.NotifyOfPropertyChange(() => this.Minimum2);
                }
            }
        }

        /// <summary>
        /// Gets or sets the maximum 2.
        /// </summary>
        public IComparable Maximum2
        {
            get
            {
                return this._maximum2;
            }

            set
            {
                if (this._maximum2 != value)
                {
                    this._maximum2 = value;
                    this.NotifyOfPropertyChange(() => this.Maximum2);
                }
            }
        }

        /// <summary>
        /// Gets or sets the major step unit.
        /// </summary>
        public Telerik.Charting.TimeInterval MajorStepUnit
        {
            get
            {
                return this._majorStepUnit;
            }

            set
            {
                this._majorStepUnit = value;
                this.NotifyOfPropertyChange(() => this.MajorStepUnit);
            }
        }

        /// <summary>
        /// Gets or sets the label interval.
        /// </summary>
        public int LabelInterval
        {
            get
            {
                return this._labelInterval;
            }

            set
            {
                this._labelInterval = value;
                this.NotifyOfPropertyChange(() => this.LabelInterval);
            }
        }

        /// <summary>
        /// Gets or sets the label format.
        /// </summary>
        public string LabelFormat
        {
            get
            {
                return this._labelFormat;
            }

            set
            {
                this._labelFormat = value;
                this.NotifyOfPropertyChange(() => this.LabelFormat);
            }
        }

        /// <summary>
        /// Gets or sets the x axis title.
        /// </summary>
        public string Title
        {
            get
            {
                return this._title;
            }

            set
            {
                this._title = value;
                this.NotifyOfPropertyChange(() => this.Title);
            }
        }

        /// <summary>
        /// Gets or sets the rows.
        /// </summary>
        public int Rows
        {
            get
            {
                return this._rows;
            }

            set
            {
                this._rows = value;
                this.NotifyOfPropertyChange(() => this.Rows);
            }
        }

        /// <summary>
        /// Gets or sets the columns.
        /// </summary>
        public int Columns
        {
            get
            {
                return this._columns;
            }

            set
            {
                this._columns = value;
                this.NotifyOfPropertyChange(() => this.Columns);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether is first chart legend visible.
        /// </summary>
        public bool IsLegendVisible
        {
            get
            {
                return this._isLegendVisible;
            }

            set
            {
                this._isLegendVisible = value;
                this.NotifyOfPropertyChange(() => this.IsLegendVisible);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether is second chart legend visible.
        /// </summary>
        public bool IsLegend2Visible
        {
            get
            {
                return this._isLegend2Visible;
            }

            set
            {
                this._isLegend2Visible = value;
                this.NotifyOfPropertyChange(() => this.IsLegend2Visible);
            }
        }

        /// <summary>
        /// Gets or sets the major step.
        /// </summary>
        public double MajorStep
        {
            get
            {
                return this._majorStep;
            }

            set
            {
                // Exact double comparison: only a real change of step raises the notice.
                if (this._majorStep != value)
                {
                    this._majorStep = value;
                    this.NotifyOfPropertyChange(() => this.MajorStep);
                }
            }
        }

        /// <summary>
        /// Gets or sets the return to events.
        /// </summary>
        public bool ReturnToEvents { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether show graph title.
        /// </summary>
        public bool ShowGraphTitle
        {
            get
            {
                return this._showGraphTitle;
            }

            set
            {
                this._showGraphTitle = value;
                this.NotifyOfPropertyChange(() => this.ShowGraphTitle);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether is animate.
        /// </summary>
        public bool AnimateData
        {
            get
            {
                return this._animateData;
            }

            set
            {
                this._animateData = value;

                // Turning animation off stops the playback timer and removes the "Harmonic" time
                // line from both charts of every graph. The work runs on the UI thread, where the
                // DispatcherTimer and the chart annotations live.
                if (!this._animateData)
                {
                    Execute.OnUIThread(() =>
                    {
                        this._playbackTimer.Stop();

                        foreach (var chartVM in this.Charts)
                        {
                            this.RemoveChartAnnotation(chartVM.Chart);
                            this.RemoveChartAnnotation(chartVM.Chart2);
                        }
                    });
                }

                // CanPlay and CanPause depend on this flag and on the timer state, so both are
                // announced again.
                this.NotifyOfPropertyChange(() => this.AnimateData);
                this.NotifyOfPropertyChange(() => this.CanPlay);
                this.NotifyOfPropertyChange(() => this.CanPause);
            }
        }

        /// <summary>
        /// Gets a value indicating whether can play.
        /// </summary>
        public bool CanPlay
        {
            get
            {
                // Play is possible only while animation is on and the timer is stopped; CanPause
                // is its mirror.
                return !this._playbackTimer.IsEnabled && this.AnimateData;
            }
        }

        /// <summary>
        /// Gets a value indicating whether can pause.
        /// </summary>
        public bool CanPause
        {
            get
            {
                return this._playbackTimer.IsEnabled && this.AnimateData;
            }
        }

        /// <summary>
        /// Gets the combined timestamps.
        /// </summary>
        public List<DateTime> CombinedTimestamps
        {
            get { return this._combinedTimestamps; }
        }

        /// <summary>
        /// Gets or sets the animation data count.
        /// </summary>
        public double AnimationDataCount
        {
            get
            {
                return this._animationDataCount;
            }

            set
            {
                this._animationDataCount = value;
                this.NotifyOfPropertyChange(() => this.AnimationDataCount);
            }
        }

        /// <summary>
        /// Gets or sets the animate data value.
        /// </summary>
        public double AnimateDataValue
        {
            get
            {
                return this._animationDataValue;
            }

            set
            {
                // The value is the index into _combinedTimestamps of the frame shown. Each
                // assignment redraws that frame, even when the value is unchanged.
                this._animationDataValue = value;

                // One frame update: spectrum charts rebind to the current timestamp, phasor charts
                // update through RebindPhasorDataCombined, and line charts move their time line
                // through RepositionChartAnnotation.
                Execute.OnUIThread(() =>
                {
                    // rebind spectrum chart data
                    this.Charts.Where(c => c.ChartModel.GraphNode != null && c.ChartModel.ChartType == ChartType.Spectrum).Foreach(c => c.RebindHarmonicsDataCombined(false));

                    // update phasor data for animation
                    this.RebindPhasorDataCombined();

                    // update time line annotations
                    this.Charts.Where(c => c.ChartModel.ChartType == ChartType.Line).Foreach(c => this.RepositionChartAnnotation(c));
                });

                this.NotifyOfPropertyChange(() => this.AnimateDataValue);
            }
        }

        /// <summary>
        /// Gets or sets the animate speed value.
        /// </summary>
        public double AnimateSpeedValue
        {
            get
            {
                return this._animateSpeedValue;
            }

            set
            {
                this._animateSpeedValue = value;
                // Speed is counted in frames per second, so the timer interval is its reciprocal.
                // A speed of 20 gives 0.05 seconds per tick, and a speed of 1 gives one second.
                Execute.OnUIThread(() => this._playbackTimer.Interval = TimeSpan.FromSeconds(1 / this._animateSpeedValue));
                this.NotifyOfPropertyChange(() => this.AnimateSpeedValue);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether is diagnostic mode.
        /// </summary>
        public bool IsDiagnosticMode
        {
            get
            {
                return this._isDiagnosticMode;
            }

            set
            {
                this._isDiagnosticMode = value;
                this.NotifyOfPropertyChange(() => this.IsDiagnosticMode);
            }
        }

        /// <summary>
        /// Gets or sets the diagnostic message.
        /// </summary>
        public string DiagnosticMessage
        {
            get
            {
                return this._diagnosticMessageBuilder.ToString();
            }

            set
            {
                // Assigning a value appends a line instead of replacing the text. Outside
                // diagnostic mode the text is dropped, but the change is still announced, and the
                // getter returns everything collected so far.
                if (this.IsDiagnosticMode)
                {
                    this._diagnosticMessageBuilder.AppendLine(value);
                }

                this.NotifyOfPropertyChange(() => this.DiagnosticMessage);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether is ResultsTruncateDialogSurpressed.
        /// </summary>
        public bool IsResultsTruncateDialogSurpressed
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets a value indicating whether is realtime trends.
        /// </summary>
        public bool IsRealtimeTrends
        {
            get
            {
                return this._isRealtimeTrends;
            }

            set
            {
                this._isRealtimeTrends = value;
                // ToggleRealtimeTrends is a coroutine that Run starts. It enters or leaves
                // realtime mode depending on the flag just stored. CanCloseTab is the inverse, so
                // the tab cannot be closed while realtime is on.
                this.ToggleRealtimeTrends().Run();
                this.NotifyOfPropertyChange(() => this.CanCloseTab);
            }
        }

        /// <summary>
        /// Gets a value indicating whether is CanCloseTab.
        /// </summary>
        public bool CanCloseTab
        {
            get
            {
                return !this.IsRealtimeTrends;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether is data availability warning shown. This warning is only shown once.
        /// </summary>
        public bool WasDataWarningShowed
        {
            get
            {
                return this._wasDataWarningShowed;
            }

            set
            {
                // No notice is raised, so a binding to this flag does not refresh.
                this._wasDataWarningShowed = value;
            }
        }
        #endregion Properties

        #region User Events
        /// <summary>
        /// The add template.
        /// </summary>
        public void AddTemplate()
        {
            // The template is saved from every chart in the legend, not only the selected one.
            this.TemplatesVM.SaveTemplate(this.LegendVM.Charts.ToList());
            this.NotifyOfPropertyChange(() => this.HasTemplates);
        }

        /// <summary>
        /// The remove template.
        /// </summary>
        public void RemoveTemplate()
        {
            this.TemplatesVM.RemoveTemplate();
            this.NotifyOfPropertyChange(() => this.HasTemplates);
        }

        /// <summary>
        /// The load template.
        /// </summary>
        public void LoadTemplate()
        {
            this.TemplatesVM.LoadTemplate();
            this.NotifyOfPropertyChange(() => this.HasTemplates);
        }

        /// <summary>
        /// The add parameter.
        /// </summary>
        public void AddParameter()
        {
            // No series is added here; only the selected parameter node's IsSelected flag is set.
            this.ParamVM.SelectedNode.IsSelected = true;
        }

        /// <summary>
        /// The remove parameter.
        /// </summary>
        public void RemoveParameter()
        {
            if (this.LegendVM.SelectedGraph != null)
            {
                // Clearing IsSelected on the selected series' node is the only removal step taken
                // here. Nothing happens when no series is selected.
                this.LegendVM.SelectedGraph.GraphNode.IsSelected = false;
            }
        }

        /// <summary>
        /// The add chart.
        /// </summary>
        public void AddChart()
        {
            // AddNewChart runs on a separate thread, so the caller returns at once. Whatever the
            // legend raises from there, such as ChartAddedEvent, starts on that thread.
            var thread = new Thread(() =>
            {
                this._legendVM.AddNewChart();
#pragma warning disable 618
                // Warning 618, use of an obsolete member, is silenced only around this
                // notification.
                this.NotifyOfPropertyChange(() => this.HasCharts);
#pragma warning restore 618
            });

            thread.Start();
        }

        /// <summary>
        /// The remove chart.
        /// </summary>
        public void RemoveChart()
        {
            // Removal is left to the legend. The notices that follow refresh every toolbar guard
            // that depends on Charts and on the legend's selection, plus HasCharts.
            this._legendVM.RemoveChart();

            this.NotifyOfPropertyChange(() => this.CanSaveTemplate);
            this.NotifyOfPropertyChange(() => this.CanUpdateUpdateGraphData);
            this.NotifyOfPropertyChange(() => this.CanToggleGraphMarkers);
            this.NotifyOfPropertyChange(() => this.CanToggleGraphCrosshair);
            this.NotifyOfPropertyChange(() => this.CanToggleGraphLegend);
            this.NotifyOfPropertyChange(() => this.CanUtiliseTools);
            this.NotifyOfPropertyChange(() => this.HasTemplates);
            this.NotifyOfPropertyChange(() => this.HasCharts);
        }

        /// <summary>
        /// The back to events summary.
        /// </summary>
        public void BackToEventsSummary()
        {
            // Only Events mode goes on. Trends, Telemetry and any other mode return without
            // closing anything.
            switch (this.GraphMode)
            {
                case GraphMode.Events:
                    break;
                case GraphMode.Trends:
                    return;
                case GraphMode.Telemetry:
                    return;
                default:
                    return;
            }

            // ReturnToEvents is set before the parent closes, so whoever handles the close can
            // read it. The parent must implement IClose.
            this.ReturnToEvents = true;
            var parent = this.Parent as IClose;
            parent.TryClose();
        }

        /// <summary>
        /// The copy data to clipboard.
        /// </summary>
        public void CopyDataToClipboard()
        {
            // The CSV layout depends on the selected chart's type, as chosen in
            // GenerateSelectedChartCSV.
            Clipboard.SetText(this.GenerateSelectedChartCSV());
        }

        /// <summary>
        /// The save data to file.
        /// </summary>
        public void SaveDataToFile()
        {
            // A selected chart is required. The CSV is built before the dialog opens, so
            // cancelling the dialog discards it.
            string exportResult = this.GenerateSelectedChartCSV();

            // Santise the current graph name
            var graphName = FilenameHelper.SanitiseFilename(this.LegendVM.SelectedChart.Name);

            // The sanitised chart name becomes the suggested file name. For example, a chart named
            // Voltage suggests "Voltage.csv".
            var dlg = new SaveFileDialog
                        {
                            FileName = string.Format("{0}.csv", graphName),
                            DefaultExt = ".csv",
                            Filter = "CSV|*.csv"
                        };

            // ShowDialog returns a nullable bool, and only a confirmed dialog gives true and leads
            // to writing.
            if (dlg.ShowDialog(Application.Current.MainWindow).Value)
            {
                // Closing the writer also closes the underlying file stream. The using block then
                // disposes it again, which a FileStream allows.
                using (var created = (FileStream)dlg.OpenFile())
                {
                    var writer = new StreamWriter(created);
                    writer.Write(exportResult);
                    writer.Flush();
                    writer.Close();
                }

                TelerikWindowManager.Alert(
                    ApplicationStrings.Information, 
                    string.Format("CSV file successfuly saved for: \r\n '{0}'", this.LegendVM.SelectedChart.Name), 
                    ApplicationStrings.OkButton);
            }
        }

        /// <summary>
        /// The save image to file.
        /// </summary>
        public void SaveImageToFile()
        {
            var dlg = new SaveFileDialog
            {
                FileName = string.Format("{0}.png", FilenameHelper.SanitiseFilename(this.LegendVM.SelectedChart.Name)),
                DefaultExt = ".png",
                Filter = "Png (*.png)|*.png"
            };
            if (dlg.ShowDialog(Application.Current.MainWindow).Value)
            {
                using (var created = dlg.OpenFile())
                {
                    // The view of the GraphViewModel whose model is the selected chart is rendered
                    // to PNG. FirstOrDefault gives null when no chart matches, so the selected
                    // chart must be present in Charts.
                    var graph = (GraphView)this.Charts.FirstOrDefault(g => g.ChartModel == this.LegendVM.SelectedChart).GetView();
                    graph.GraphContent.ExportToImage(created, new PngBitmapEncoder());
                }

                TelerikWindowManager.Alert(
                    ApplicationStrings.Information, 
                    string.Format("PNG file successfuly saved for: \r\n '{0}'", this.LegendVM.SelectedChart.Name), 
                    ApplicationStrings.OkButton);
            }
        }

        /// <summary>
        /// The copy image to clipboard.
        /// </summary>
        public void CopyImageToClipboard()
        {
            var stream = new MemoryStream();
            try
            {
                // The view lookup matches the one in SaveImageToFile, so the same selected-chart
                // requirement holds.
                var graph = (GraphView)this.Charts.FirstOrDefault(g => g.ChartModel == this.LegendVM.SelectedChart).GetView();
                // The PNG is decoded from the stream and put on the clipboard before the finally
                // disposes the stream.
                graph.GraphContent.ExportToImage(stream, new PngBitmapEncoder());

                // The export leaves the stream positioned at its end. It must be rewound so the
                // frame decoder reads from the first byte.
                stream.Position = 0;
                Clipboard.SetImage(System.Windows.Media.Imaging.BitmapFrame.Create(stream, System.Windows.Media.Imaging.BitmapCreateOptions.None, System.Windows.Media.Imaging.BitmapCacheOption.OnLoad));
            }
            finally
            {
                if (stream != null)
                {
                    stream.Dispose();
                }
            }
        }

        /// <summary>
        /// Update the graph marks for appearance settings.
        /// </summary>
        public void HandleGraphMarkToggle()
        {
            // Only exact GraphViewModel items that are neither spectrum nor phasor charts are
            // handled. Every series of the primary chart, and of Chart2 when present, gets a
            // marker template coloured from its own stroke, or none.
            foreach (var item in this.Items.Where(i => i.GetType() == typeof(GraphViewModel) && ((GraphViewModel)i).ChartModel.ChartType != ChartType.Spectrum && ((GraphViewModel)i).ChartModel.ChartType != ChartType.Phasor).Cast<GraphViewModel>())
            {
                foreach (var series in item.Chart.Series)
                {
                    if (this.ShowGraphPoints)
                    {
                        // Stroke is read through dynamic binding on the series' run-time type. The
                        // as-cast gives a SolidColorBrush whose colour becomes the marker fill.
                        series.PointTemplate = this.GetPointTemplate(((dynamic)series).Stroke as SolidColorBrush);
                    }
                    else
                    {
                        series.PointTemplate = null;
                    }
                }

                // Chart2 may be missing, so its series are changed only when the chart exists.
                if (item.Chart2 != null)
                {
                    foreach (var series in item.Chart2.Series)
                    {
                        if (this.ShowGraphPoints)
                        {
                            series.PointTemplate = this.GetPointTemplate(((dynamic)series).Stroke as SolidColorBrush);
                        }
                        else
                        {
                            series.PointTemplate = null;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The close tab.
        /// </summary>
        /// <param name="displayName">
        /// The display name.
        /// </param>
        public void CloseTab(string displayName)
        {
            // Tabs are matched by DisplayName, and only the first GraphViewModel with that name is
            // taken. A name that matches nothing leaves graph null.
            var graph = this.Items.Where(i => i.GetType() == typeof(GraphViewModel)).Cast<GraphViewModel>().FirstOrDefault(x => x.DisplayName == displayName);
            // The selected series is cleared before the chart model is handed to the legend for
            // removal.
            this.LegendVM.SelectedGraph = null;
            this.LegendVM.RemoveChart(graph.ChartModel);
        }

        /// <summary>
        /// The select new.
        /// </summary>
        /// <param name="displayName">
        /// The display name.
        /// </param>
        public void Select(string displayName)
        {
            var graph = this.Items.Where(i => i.GetType() == typeof(GraphViewModel)).Cast<GraphViewModel>().FirstOrDefault(x => x.DisplayName == displayName);
            // Selecting a tab selects its chart model in the legend, keeping both views on the
            // same chart.
            this.LegendVM.SelectedChart = graph.ChartModel;
        }

        /// <summary>
        /// The set minimum maximum range.
        /// </summary>
        public void SetMinimumMaximumRange()
        {
            try
            {
                if (this.Charts.Count > 0)
                {
                    // xPoints collects the first X of each non-empty primary series and yPoints
                    // the last X. The axis then spans from the smallest first point to the largest
                    // last point, so each series must be ordered by X.
                    var xPoints = new List<IComparable>();
                    var yPoints = new List<IComparable>();

                    var maxReached = false;

                    // ToArray takes snapshots, so charts or series added while this runs do not
                    // break the loops.
                    foreach (var item in this.Charts.ToArray())
                    {
                        foreach (var chart in item.ChartModel.Children.ToArray())
                        {
                            if (chart.RadDataSeries != null && chart.RadDataSeries.Count > 0)
                            {
                                xPoints.Add(chart.RadDataSeries.First().X);
                                yPoints.Add(chart.RadDataSeries.Last().X);
                            }
                        }
                    }

                    if (!maxReached && xPoints.Count > 0 && yPoints.Count > 0)
                    {
                        // Example: series starting at 10:00 and 10:05 and ending at 11:00 and
                        // 10:30 give Minimum 10:00 and Maximum 11:00. The setters still compare
                        // references, so equal values boxed again are reassigned.
                        var min = xPoints.OrderBy(x => x).First();
                        if (this.Minimum != min)
                        {
                            this.Minimum = min;
                        }

                        var max = yPoints.OrderByDescending(x => x).First();
                        if (this.Maximum != max)
                        {
                            this.Maximum = max;
                        }
                    }

                    switch (this.GraphMode)
                    {
                        case GraphMode.Trends:
                        case GraphMode.Telemetry:
                            break;
                        case GraphMode.Events:
                            // In Events mode the values are seconds held as doubles. Both ends are
                            // rounded to three decimals, so 0.12345 becomes 0.123. The cast throws
                            // when the values are not boxed doubles, and the catch below absorbs
                            // it.
                            if (this.Minimum != null && this.Maximum != null)
                            {
                                this.Minimum = Math.Round((double)this.Minimum, 3);
                                this.Maximum = Math.Round((double)this.Maximum, 3);
                            }

                            break;
                    }
                }
                else
                {
                    // With no charts, Events clears the range. The time modes instead set an
                    // inverted range, with Minimum at DateTime.MaxValue and Maximum at
                    // DateTime.MinValue, which the next computation over real data replaces.
                    switch (this.GraphMode)
                    {
                        case GraphMode.Events:
                            this.Minimum = null;
                            this.Maximum = null;
                            break;
                        case GraphMode.Trends:
                        case GraphMode.Telemetry:
                            this.Minimum = DateTime.MaxValue;
                            this.Maximum = DateTime.MinValue;
                            break;
                    }
                }
            }
            catch (InvalidOperationException)
            {
                // squash
            }
            catch (Exception)
            {
                // squash
            }
        }

        /// <summary>
        /// The set minimum 2 maximum 2 range.
        /// </summary>
        public void SetMinimum2Maximum2Range()
        {
            try
            {
                // Same computation as SetMinimumMaximumRange, but over RadDataSeries2, the second
                // chart's series. Unlike that method it catches only InvalidOperationException, so
                // other errors reach the caller.
                if (this.Charts.Count > 0)
                {
                    var xPoints = new List<IComparable>();
                    var yPoints = new List<IComparable>();

                    var maxReached = false;

                    foreach (var item in this.Charts.ToArray())
                    {
                        foreach (var chart in item.ChartModel.Children.ToArray())
                        {
                            if (chart.RadDataSeries2 != null && chart.RadDataSeries2.Count > 0)
                            {
                                xPoints.Add(chart.RadDataSeries2.First().X);
                                yPoints.Add(chart.RadDataSeries2.Last().X);
                            }
                        }
                    }

                    if (!maxReached && xPoints.Count > 0 && yPoints.Count > 0)
                    {
                        var min = xPoints.OrderBy(x => x).First();
                        if (this.Minimum2 != min)
                        {
                            this.Minimum2 = min;
                        }

                        var max = yPoints.OrderByDescending(x => x).First();
                        if (this.Maximum2 != max)
                        {
                            this.Maximum2 = max;
                        }
                    }

                    switch (this.GraphMode)
                    {
                        case GraphMode.Trends:
                        case GraphMode.Telemetry:
                            break;
                        case GraphMode.Events:
                            // As for the first axes, Events values are rounded to three decimals;
                            // a non-double value throws an InvalidCastException, which is not
                            // caught here.
                            if (this.Minimum2 != null && this.Maximum2 != null)
                            {
                                this.Minimum2 = Math.Round((double)this.Minimum2, 3);
                                this.Maximum2 = Math.Round((double)this.Maximum2, 3);
                            }

                            break;
                    }
                }
                else
                {
                    switch (this.GraphMode)
                    {
                        case GraphMode.Events:
                            this.Minimum2 = null;
                            this.Maximum2 = null;
                            break;
                        case GraphMode.Trends:
                        case GraphMode.Telemetry:
                            this.Minimum2 = DateTime.MaxValue;
                            this.Maximum2 = DateTime.MinValue;
                            break;
                    }
                }
            }
            catch (InvalidOperationException)
            {
                // squash
            }
        }
        #endregion User Events

        #region Public Methods
        /// <summary>
        /// The add animation data.
        /// </summary>
        /// <param name="distinctTimeStamps">
        /// The distinct time stamps.
        /// </param>
        /// <param name="actualPeriod">
        /// The actual period.
        /// </param>
        public void AddAnimationData(List<DateTime> distinctTimeStamps, long actualPeriod)
        {
            // Timestamp lists are keyed by sampling period. A second call with the same period
            // replaces the earlier list, and the merged frame list is rebuilt at once, which
            // pauses playback and rewinds it.
            this._distinctTimeStamps[actualPeriod] = distinctTimeStamps;
            this.SetAnimationData();
        }

        /// <summary>
        /// The play.
        /// </summary>
        public void Play()
        {
            // The interval is recomputed from the current speed before the timer starts. Tick is
            // attached here and detached in Pause, so each Play must be paired with a Pause to
            // keep a single handler.
            this._playbackTimer.Interval = TimeSpan.FromSeconds(1 / this.AnimateSpeedValue);
            this._playbackTimer.Tick += this.PlaybackTimer_Tick;
            this._playbackTimer.Start();
            this.NotifyOfPropertyChange(() => this.CanPlay);
            this.NotifyOfPropertyChange(() => this.CanPause);
        }

        /// <summary>
        /// The pause.
        /// </summary>
        public void Pause()
        {
            // Stopping the timer and detaching the handler together make CanPlay true and CanPause
            // false again.
            this._playbackTimer.Stop();
            this._playbackTimer.Tick -= this.PlaybackTimer_Tick;
            this.NotifyOfPropertyChange(() => this.CanPlay);
            this.NotifyOfPropertyChange(() => this.CanPause);
        }

        /// <summary>
        /// The set animation state.
        /// </summary>
        public void SetAnimationState()
        {
            if (this.Charts.Count > 0)
            {
                // Animation only applies while a spectrum chart is present. With none, or with no
                // charts at all, AnimateData is switched off, which also stops the timer and
                // removes time lines.
                if (this.Charts.Any(c => c.ChartModel.ChartType == ChartType.Spectrum))
                {
                    foreach (var item in this.Charts.Where(c => c.ChartModel.ChartType == ChartType.Spectrum))
                    {
                        // For a spectrum chart whose period has no timestamp list, the missing key
                        // is removed, which does nothing, and the frame list is rebuilt from the
                        // remaining periods.
                        if (!this._distinctTimeStamps.ContainsKey(item.ChartModel.CurrQueryParms.ActualPeriod))
                        {
                            this._distinctTimeStamps.Remove(item.ChartModel.CurrQueryParms.ActualPeriod);
                            this.SetAnimationData();
                        }
                    }
                }
                else
                {
                    this.AnimateData = false;
                }
            }
            else
            {
                this.AnimateData = false;
            }
        }

        /// <summary>
        /// Pause on spectrum drag - this pause is NB since the user must manually resume.
        /// </summary>
        public void SpectrumDrag()
        {
            // Only pauses. Resuming is left to an explicit Play.
            this.Pause();
        }
        #endregion Public Methods

        #region Territory Methods
        /// <summary>
        /// The update trendline control.
        /// </summary>
        public void UpdateTrendlineControlWindow()
        {
            // Refreshes availability for the current window; on success RunGetDataAvailability's
            // callback then requeries every chart.
            this.RunGetDataAvailability();
        }

        /// <summary>
        /// The update graph data.
        /// </summary>
        public void UpdateGraphData()
        {
            // Fetches series data again without touching the availability collections.
            this.RequeryAllChartData();
        }

        /// <summary>
        /// The update trendline control data.
        /// </summary>
        public void UpdateTrendlineControlData()
        {
            // Same path as UpdateTrendlineControlWindow: availability first, then a requery of all
            // charts.
            this.RunGetDataAvailability();
        }

        /// <summary>
        /// The add chart crosshair.
        /// </summary>
        /// <param name="item">
        /// The item.
        /// </param>
        public void AddChartCrosshair(GraphViewModel item)
        {
            if (item.Chart != null)
            {
                // The horizontal label always comes from the "HorizontalLineLabelDefinition"
                // application resource. The vertical label resource depends on the mode and on the
                // chart's view.
                var crosshairBehaviour = new ChartCrosshairBehavior { HorizontalLineLabelDefinition = (ChartAnnotationLabelDefinition)Application.Current.Resources["HorizontalLineLabelDefinition"] };

                var chartXAxisType = string.Empty;

                // Spectrum views use the spectrum label in Events and Trends. Other Events views
                // use plain numeric line labels. Trends line charts and all Telemetry views use
                // date-time labels.
                switch (this.GraphMode)
                {
                    case GraphMode.Events:
                        if (item.GraphViewContent is GraphHarmonicSpectrumView)
                        {
                            chartXAxisType = "VerticalSpectrumLabelDefinition";
                        }
                        else
                        {
                            chartXAxisType = "VerticalLineLabelDefinition";
                        }

                        break;
                    case GraphMode.Trends:
                        if (item.GraphViewContent is GraphHarmonicSpectrumView)
                        {
                            chartXAxisType = "VerticalSpectrumLabelDefinition";
                        }
                        else
                        {
                            chartXAxisType = "VerticalDateTimeLineLabelDefinition";
                        }

                        break;
                    case GraphMode.Telemetry:
                        chartXAxisType = "VerticalDateTimeLineLabelDefinition";
                        break;
                }

                var labelDefinition = (ChartAnnotationLabelDefinition)Application.Current.Resources[chartXAxisType];
                // The shared date-time label resource is changed in place to the current culture's
                // short date plus long time. For en-US that gives "{0:M/d/yyyy h:mm:ss tt}".
                // Because it is an application-wide resource, every chart using it sees the new
                // format.
                if (chartXAxisType == "VerticalDateTimeLineLabelDefinition")
                {
                    labelDefinition.Format = "{0:" + string.Format("{0} {1}", Thread.CurrentThread.CurrentCulture.DateTimeFormat.ShortDatePattern, Thread.CurrentThread.CurrentCulture.DateTimeFormat.LongTimePattern) + "}";
                }

                crosshairBehaviour.VerticalLineLabelDefinition = labelDefinition;

                // The behaviour is added without checking for an existing crosshair; the
                // ShowGraphCrosshair setter decides when this runs.
                item.Chart.Behaviors.Add(crosshairBehaviour);
            }
        }

        /// <summary>
        /// The add chart 2 crosshair.
        /// </summary>
        /// <param name="item">
        /// The item.
        /// </param>
        public void AddChart2Crosshair(GraphViewModel item)
        {
            if (item.Chart2 != null)
            {
                var crosshairBehaviour = new ChartCrosshairBehavior { HorizontalLineLabelDefinition = (ChartAnnotationLabelDefinition)Application.Current.Resources["HorizontalLineLabelDefinition"] };
                // Chart2 never uses the spectrum label, and its date-time label format is not
                // rewritten here. It shows whatever format the shared resource holds at that
                // moment.
                var chartXAxisType = this.GraphMode == GraphMode.Events ? "VerticalLineLabelDefinition" : "VerticalDateTimeLineLabelDefinition";
                crosshairBehaviour.VerticalLineLabelDefinition = (ChartAnnotationLabelDefinition)Application.Current.Resources[chartXAxisType];
                item.Chart2.Behaviors.Add(crosshairBehaviour);
            }
        }

        /// <summary>
        /// The remove chart.
        /// </summary>
        /// <param name="chart">
        /// The chart.
        /// </param>
        private void RemoveChart(ChartModel chart)
        {
            // Reached through the legend's ChartRemovedEvent. A model with no matching
            // GraphViewModel is ignored.
            var item = this.Charts.FirstOrDefault(g => g.ChartModel == chart);

            if (item == null)
            {
                return;
            }

            // Removing the item from Charts first fires Charts_CollectionChanged, which fixes
            // rows, borders and animation, before the screen is closed and disposed.
            this.Charts.Remove(item);
            item.TryClose();
            item.Dispose();

            // Both axis ranges are recomputed from the remaining charts, so the shared axes shrink
            // to the data that is left.
            this.SetMinimumMaximumRange();
            this.SetMinimum2Maximum2Range();

            this.NotifyOfPropertyChange(() => this.CanSaveTemplate);
            this.NotifyOfPropertyChange(() => this.CanUpdateUpdateGraphData);
            this.NotifyOfPropertyChange(() => this.CanToggleGraphMarkers);
            this.NotifyOfPropertyChange(() => this.CanToggleGraphCrosshair);
            this.NotifyOfPropertyChange(() => this.CanToggleGraphLegend);
            this.NotifyOfPropertyChange(() => this.CanUtiliseTools);
            this.NotifyOfPropertyChange(() => this.HasTemplates);
        }

        /// <summary>
        /// The add chart.
        /// </summary>
        /// <param name="chartModel">
        /// The chart model.
        /// </param>
        private void AddChart(ChartModel chartModel)
        {
            // The current count becomes the new chart's index. With two charts the new one gets 2,
            // which matches its position after Add.
            var graph = new GraphViewModel(chartModel, this, this.Charts.Count);

            // The screen is activated before it joins Charts, so it is already active when the
            // collection-changed handler renumbers rows and borders.
            this.ActivateItem(graph);
            this.Charts.Add(graph);

            this.NotifyOfPropertyChange(() => this.CanSaveTemplate);
            this.NotifyOfPropertyChange(() => this.CanUpdateUpdateGraphData);
            this.NotifyOfPropertyChange(() => this.HasTemplates);
        }

        /// <summary>
        /// The get data availability.
        /// </summary>
        /// <returns>
        /// The <see cref="IEnumerable"/>.
        /// </returns>
        private IEnumerable<IResult> GetDataAvailability()
        {
            // Only builds the list of web calls for Coroutine.BeginExecute; nothing is executed
            // here. An empty list means nothing runs, and the completion callback then requeries
            // the charts.
            var calls = new List<IResult>();

            // On the first check, two calls come before the per-table ones: the window-size fetch
            // and the newest-data probe. Calls run in list order, and the table calls read From
            // and To only when they execute, so a window moved by the probe is the one queried.
            if (this.IsInitialDataAvailabilityCheck)
            {
                switch (this.GraphMode)
                {
                    case GraphMode.Trends:
                        // Without an active selection the first check returns no calls at all, not
                        // even the window-size fetch.
                        if (this.MeterPointsVM != null && this.MeterPointsVM.MeterPointRegistry.ActiveMeterPoint == null)
                        {
                            return calls;
                        }

                        break;
                    case GraphMode.Telemetry:
                        if (this.MeterPointsVM != null && this.MeterPointsVM.MeterPointRegistry.ActiveMeter == null)
                        {
                            return calls;
                        }

                        break;
                }
            
                calls.Add(this.FetchAutoSeachDateWindowSize());
                calls.Add(this.InitialDataAvailabilityCheck());
            }

            // This guard applies on every run. Events mode passes it and produces no table calls,
            // because CreateTableModels returns no tables for Events.
            switch (this.GraphMode)
            {
                case GraphMode.Trends:
                    if (this.MeterPointsVM.MeterPointRegistry.ActiveMeterPoint == null)
                    {
                        return calls;
                    }

                    break;
                case GraphMode.Telemetry:
                    if (this.MetersVM.MeterPointRegistry.ActiveMeter == null)
                    {
                        return calls;
                    }

                    break;
            }

            this._dataAvailabilityRev++;

            this.IsLoading = true;
            // CreateTableModels replaces the availability collections with new empty ones, and
            // Clear then runs on those new collections. Bindings therefore switch to empty
            // collections before any result arrives.
            this.CreateTableModels().Foreach(
                table =>
                {
                    table.Container.Clear();

                    MonitorDataStructureType dataStructureType = default(MonitorDataStructureType);
                    int meterId = 0;
                    int meterPointId = 0;
                    int id = 0;
                    var name = string.Empty;

                    // Trends asks for wideband data by meter point, leaving meterId at 0.
                    // Telemetry asks by meter, leaving meterPointId at 0. id and name label the
                    // resulting availability entries.
                    switch (this.GraphMode)
                    {
                        case GraphMode.Trends:
                            dataStructureType = MonitorDataStructureType.Wideband;
                            meterPointId = this.MeterPointsVM.MeterPointRegistry.ActiveMeterPoint.Id;
                            id = meterPointId;
                            name = this.MeterPointsVM.MeterPointRegistry.ActiveMeterPoint.Name;
                            break;
                        case GraphMode.Telemetry:
                            dataStructureType = MonitorDataStructureType.Telemetry;
                            meterId = this.MetersVM.MeterPointRegistry.ActiveMeter.Id;
                            id = meterId;
                            name = this.MetersVM.MeterPointRegistry.ActiveMeter.SerialNumber;
                            break;
                    }

                    // add a new stopwatch
                    var watch = Stopwatch.StartNew();
                    // The request sends the window in UTC together with the table name and period.
                    // The result callback fills this table's own collection, so the tables do not
                    // interfere.
                    var call = new WebServiceResult<List<DataRangeDesc>>(
                        s => s.GetDataRangeDesc(dataStructureType, meterId, meterPointId, this.From.ToUniversalTime(), this.To.ToUniversalTime(), table.Name, table.Period),
                        e =>
                            {
                                watch.Stop();
                                // When EnsureExecuteOK rejects the result, nothing is added and
                                // the table's collection stays empty.
                                if (!ErrorHelper.EnsureExecuteOK(e))
                                {
                                    return;
                                }

                                // get endTimestamWindowpDates from the call
                                var endTimestampPointCount = e.Result.ToList();

                                // filter buckets by period to avoid exponential data transfer
                                switch (table.Period)
                                {
                                    // Returned buckets are thinned by period. Periods 600000 and
                                    // 200 are kept whole, 60000 keeps every 10th, 10000 every 6th,
                                    // and 3000 and any other value every 20th. With the periods
                                    // CreateTableModels passes, 0 and 3600, the default branch
                                    // applies: 100 buckets keep indices 0, 20, 40, 60 and 80.
                                    case 600000:
                                        break;
                                    case 60000:
                                        endTimestampPointCount = endTimestampPointCount.Where((x, i) => i % 10 == 0).ToList();
                                        break;
                                    case 10000:
                                        endTimestampPointCount = endTimestampPointCount.Where((x, i) => i % 6 == 0).ToList();
                                        break;
                                    case 3000:
                                        endTimestampPointCount = endTimestampPointCount.Where((x, i) => i % 20 == 0).ToList();
                                        break;
                                    case 200:
                                        break;
                                    default:
                                        endTimestampPointCount = endTimestampPointCount.Where((x, i) => i % 20 == 0).ToList();
                                        break;
                                }

                                if (endTimestampPointCount.Any())
                                {
                                    foreach (var item in endTimestampPointCount)
                                    {
                                        // Each kept bucket becomes one availability entry. Its end
                                        // time fills the first two date arguments and its start
                                        // time the last, with a count of 1, the table's period and
                                        // the current mode.
                                        table.Container.Add(
                                            new DataAvailabilityModel(
                                                id,
                                                name,
                                                item.EndDateUtc,
                                                item.EndDateUtc,
                                                1,
                                                table.Period,
                                                this.GraphMode,
                                                item.StartDateUtc));
                                    }
                                }
                            });

                    calls.Add(call);
                });

            return calls;
        }

        /// <summary>
        /// The create table models.
        /// </summary>
        /// <returns>
        /// The <see cref="List"/>.
        /// </returns>
        private List<TrendTabelModel> CreateTableModels()
        {
            var models = new List<TrendTabelModel>();
            switch (this.GraphMode)
            {
                case GraphMode.Trends:
                    // Each table is paired with a fresh collection that is assigned to the
                    // matching property in the same expression. The setter announces the new
                    // collection and the table's call later fills it. The period is 0 for the
                    // three Trends tables and 3600 for the telemetry table, and Events gets no
                    // tables.
                    models.Add(new TrendTabelModel("MDATA_10M", this.TenMinuteData = new BindableCollection<IDataAvailability>(), 0));
                    models.Add(new TrendTabelModel("MDATA_3S", this.ThreeSecondData = new BindableCollection<IDataAvailability>(), 0));
                    models.Add(new TrendTabelModel("MDATA_10SF", this.TenSecondData = new BindableCollection<IDataAvailability>(), 0));
                    break;
                case GraphMode.Telemetry:
                    models.Add(new TrendTabelModel("TELEMETRY_DATA", this.OneHourData = new BindableCollection<IDataAvailability>(), 3600));
                    break;
                case GraphMode.Events:
                    break;
            }

            return models;
        }
        #endregion Territory Methods
        
        #region Helper Methods
        /// <summary>
        /// The get event description.
        /// </summary>
        /// <returns>
        /// The <see cref="string"/>.
        /// </returns>
        private string GetEventDescription()
        {
            if (this._classifiedEventViewModel != null)
            {
                // Fills the resource format with the meter point name, the local start time and
                // the event class name, in that order.
                return string.Format(
                    ApplicationStrings.EventDetailView_EventDescriptionFormat, 
                    this._classifiedEventViewModel.MeterPoint.Name, 
                    this._classifiedEventViewModel.Value.StartTimestampLocal, 
                    this._classifiedEventViewModel.Value.EventClassName);
            }

            return ApplicationStrings.EventDetailView_NoEventSelectedDescription;
        }

        /// <summary>
        /// The generate selected chart csv.
        /// </summary>
        /// <returns>
        /// The <see cref="string"/>.
        /// </returns>
        private string GenerateSelectedChartCSV()
        {
            // Picks the export by the selected chart's type. Any other type exports an empty
            // string, and a selected chart is required.
            switch (this.LegendVM.SelectedChart.ChartType)
            {
                case ChartType.Line:
                    return this.GenerateLineChartCSV();
                case ChartType.Spectrum:
                    return this.GenerateSpectrumChartCSV();
                case ChartType.Phasor:
                    return this.GeneratePhasorChartCSV();
            }

            return string.Empty;
        }

        /// <summary>
        /// The generate phasor chart csv.
        /// </summary>
        /// <returns>
        /// The <see cref="string"/>.
        /// </returns>
        private string GeneratePhasorChartCSV()
        {
            var stringBuilder = new StringBuilder();
            var phasorBuilder = new StringBuilder();
            // Only the first child's current phasor is exported. The header is TIMESTAMP_UTC
            // followed by "column unit" for each phasor column.
            var phasor = this.LegendVM.SelectedChart.Children.First().CurrentPhasor;

            phasorBuilder.Append("TIMESTAMP_UTC,");

            foreach (var channel in phasor.GraphPhasor.PhasorColumns)
            {
                // Comparing with Last() decides whether a comma follows. Example: columns A and B
                // with unit V give "TIMESTAMP_UTC,A V,B V".
                var last = channel == phasor.GraphPhasor.PhasorColumns.Last() ? string.Empty : ",";
                phasorBuilder.Append(string.Format("{0} {2}{1}", channel, last, phasor.ChannelTitleUnit));
            }

            stringBuilder.AppendLine(phasorBuilder.ToString());

            // One row per UTC timestamp. Data[column][i] must exist for every column at every
            // timestamp index, or the indexer throws.
            for (int i = 0; i < phasor.GraphPhasor.TimestampsUTC.Count; i++)
            {
                StringBuilder pb = new StringBuilder();
                pb.Append(string.Format("{0},", phasor.GraphPhasor.TimestampsUTC[i].ToString()));

                foreach (var channel in phasor.GraphPhasor.PhasorColumns)
                {
                    var last = channel == phasor.GraphPhasor.PhasorColumns.Last() ? string.Empty : ",";
                    var value = phasor.GraphPhasor.Data[channel][i].ToString();

                    pb.Append(string.Format("{0}{1}", value, last));
                }

                stringBuilder.AppendLine(pb.ToString());
            }

            return stringBuilder.ToString();
        }

        /// <summary>
        /// The generate spectrum chart csv.
        /// </summary>
        /// <returns>
        /// The <see cref="string"/>.
        /// </returns>
        private string GenerateSpectrumChartCSV()
        {
            var stringBuilder = new StringBuilder();
            var harmonicBuilder = new StringBuilder();
            // The header names three channels of the selected chart's SQL column with suffixes _1
            // to _3. Column V with suffix V gives "TIMESTAMP_UTC,HARM_NUMBER,V_1 V,V_2 V,V_3 V".
            harmonicBuilder.Append("TIMESTAMP_UTC,HARM_NUMBER,");
            harmonicBuilder.Append(string.Format("{0}_1 {1},", this.LegendVM.SelectedChart.GraphNode.SqlColumnName, this.LegendVM.SelectedChart.TitleUnitSuffix));
            harmonicBuilder.Append(string.Format("{0}_2 {1},", this.LegendVM.SelectedChart.GraphNode.SqlColumnName, this.LegendVM.SelectedChart.TitleUnitSuffix));
            harmonicBuilder.Append(string.Format("{0}_3 {1}", this.LegendVM.SelectedChart.GraphNode.SqlColumnName, this.LegendVM.SelectedChart.TitleUnitSuffix));

            stringBuilder.AppendLine(harmonicBuilder.ToString());

            // Harmonic data is read as key and value pairs from the first child only. The key
            // starts each row, and ChannelData keys 1, 2 and 3 supply the three value columns.
            foreach (var item in this.LegendVM.SelectedChart.Children.First().HarmonicDataSeries)
            {
                // prepare rows
                List<string[]> items = new List<string[]>();
                // The row count comes from the first channel's point count. Channels 1, 2 and 3
                // must each hold at least that many points.
                for (int i = 0; i < item.Value.ChannelData.First().Value.Count; i++)
                {
                    items.Add(new string[5]);
                }

                foreach (var x in items)
                {
                    for (int i = 0; i < items.Count; i++)
                    {
                        items[i][0] = item.Key.ToString();
                        // The X of channel 1 is written as the harmonic number, and the Y values
                        // of channels 1 to 3 fill the last three columns.
                        items[i][1] = item.Value.ChannelData[1][i].X.ToString();
                        items[i][2] = item.Value.ChannelData[1][i].Y.ToString();
                        items[i][3] = item.Value.ChannelData[2][i].Y.ToString();
                        items[i][4] = item.Value.ChannelData[3][i].Y.ToString();
                    }
                }

                foreach (var row in items)
                {
                    stringBuilder.AppendLine(string.Format("{0},{1},{2},{3},{4}", row[0], row[1], row[2], row[3], row[4]));
                }
            }

            return stringBuilder.ToString();
        }

        /// <summary>
        /// The generate line chart csv.
        /// </summary>
        /// <returns>
        /// The <see cref="string"/>.
        /// </returns>
        private string GenerateLineChartCSV()
        {
            var stringBuilder = new StringBuilder();
            var headerBuilder = new StringBuilder();

            // The first header cell is the mode's x-axis title. Each series then adds a column
            // named from its node's long name and its chart's unit suffix, prefixed by the
            // harmonic text when it plots a harmonic.
            switch (this._graphMode)
            {
                case GraphMode.Events:
                    headerBuilder.Append(ApplicationStrings.Graphs_Events_XAxis_Title);
                    break;
                case GraphMode.Trends:
                case GraphMode.Telemetry:
                    headerBuilder.Append(ApplicationStrings.Graphs_Trends_XAxis_Title);
                    break;
            }

            foreach (var chart in this.LegendVM.SelectedChart.Children)
            {
                var titleMeasurement = string.Format("{0} {1}", chart.GraphNode.LongName, chart.Parent.TitleUnitSuffix);
                var holdsHarmonicData = chart.CurrentIsHarmonic;

                if (holdsHarmonicData)
                {
                    // The harmonic converter turns the series' current harmonic value into the
                    // text that prefixes its column name.
                    var harmonic = this._harmonicToStringConverter.Convert(chart.CurrentHarmonicValue, null, null, null).ToString();
                    headerBuilder.Append(string.Format(",{0} {1}", harmonic, titleMeasurement));
                }
                else
                {
                    headerBuilder.Append(string.Format(",{0}", titleMeasurement));
                }
            }
            
            stringBuilder.AppendLine(headerBuilder.ToString());

            // Rows are keyed by X value, so series sampled at different points share one table.
            // Each row holds one nullable slot per series, and a slot stays null where that series
            // has no point at that X.
            var idKeyValues = new Dictionary<IComparable, List<double?>>();

            for (int i = 0; i < this.LegendVM.SelectedChart.Children.Count; i++)
            {
                var chart = this.LegendVM.SelectedChart.Children[i];

                foreach (var itemX in chart.RadDataSeries)
                {
                    if (itemX == null)
                    {
                        continue;
                    }

                    if (!idKeyValues.Keys.Contains(itemX.X))
                    {
                        var entry = new List<double?>();

                        for (int j = 0; j < this.LegendVM.SelectedChart.Children.Count; j++)
                        {
                            entry.Add(null);
                        }

                        // Example: series 0 has point (1, 5) and series 1 has points (1, 7) and
                        // (2, 8). The rows become "1,5,7" and "2,,8", because a null value formats
                        // as an empty cell.
                        entry[i] = itemX.Y;

                        idKeyValues.Add(itemX.X, entry);
                    }
                    else
                    {
                        idKeyValues[itemX.X][i] = itemX.Y;
                    }
                }

                // Second-chart points go into the same slot as the series' first-chart points. An
                // X present in both keeps the value written last, the second-chart value.
                foreach (var itemX in chart.RadDataSeries2)
                {
                    if (itemX == null)
                    {
                        continue;
                    }

                    if (!idKeyValues.Keys.Contains(itemX.X))
                    {
                        var entry = new List<double?>();

                        for (int j = 0; j < this.LegendVM.SelectedChart.Children.Count; j++)
                        {
                            entry.Add(null);
                        }

                        entry[i] = itemX.Y;

                        idKeyValues.Add(itemX.X, entry);
                    }
                    else
                    {
                        idKeyValues[itemX.X][i] = itemX.Y;
                    }
                }
            }
            
            // Rows are sorted by X through IComparable, so every key must be of one comparable
            // type, such as all DateTime or all double.
            foreach (var item in idKeyValues.OrderBy(d => d.Key))
            {
                var nullableRow = new StringBuilder();

                foreach (var value in item.Value)
                {
                    nullableRow.Append(string.Format(",{0}", value));
                }

                stringBuilder.AppendLine(string.Format("{0}{1}", item.Key, nullableRow.ToString()));
            }

            return stringBuilder.ToString();
        }
        #endregion Helper Methods

        #region Event Receivers

        /// <summary>
        /// Occurs when active meter changed.
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="e">
        /// The e.
        /// </param>
        private void MeterPointRegistry_ActiveMeterChangedEvent(object sender, MeterPointRegistry.ActiveMeterChangedEventArgs e)
        {
            // Only a Telemetry screen reacts, and only when the registry reports a change.
            if (e.HasChanges && this._graphMode == GraphMode.Telemetry)
            {
                // The availability refresh, and on success the requery, starts before the legend
                // selection is moved.
                this.RunGetDataAvailability();

                // The legend selection follows the new meter: the first chart whose CurrentMeter
                // is that meter, or null when no chart uses it.
                if (this._legendVM.SelectedChart == null || this._legendVM.SelectedChart.CurrentMeter != e.NewMeter)
                {
                    this._legendVM.SelectedChart = this._legendVM.Charts.FirstOrDefault(c => c.CurrentMeter == e.NewMeter);
                }
            }
        }

        /// <summary>
        /// Occurs when active meter point changed.
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="e">
        /// The e.
        /// </param>
        private void MeterPointRegistry_ActiveMeterPointChangedEvent(object sender, MeterPointRegistry.ActiveMeterPointChangedEventArgs e)
        {
            // Only a Trends screen reacts, and only when the registry reports a change.
            if (e.HasChanges && this._graphMode == GraphMode.Trends)
            {
                this.RunGetDataAvailability();

                // While animation is off, the playback timer is also stopped on the UI thread.
                if (!this.AnimateData)
                {
                    Execute.OnUIThread(() => this._playbackTimer.Stop());
                }

                // The legend selection follows the new meter point: the first chart bound to it,
                // or null when none is.
                if (this._legendVM.SelectedChart == null || this._legendVM.SelectedChart.CurrentMeterPoint != e.NewMeterPoint)
                {
                    this._legendVM.SelectedChart = this._legendVM.Charts.FirstOrDefault(c => c.CurrentMeterPoint == e.NewMeterPoint);
                }
            }
        }
        #endregion Event Receivers

        #region NeedsRework?
        /// <summary>
        /// The run get data availability.
        /// </summary>
        private void RunGetDataAvailability()
        {
            // Nothing happens until the screen is active and its view is attached. Meter changes
            // while the tab is in the background are therefore ignored.
            if (this.IsActive && this.GetView() != null)
            {
                // Recomputed on every run: true only while no chart holds any series. Only then
                // are the window-size fetch and the newest-data probe added.
                this.IsInitialDataAvailabilityCheck = !this.Charts.Any(c => c.ChartModel.Children.Any()); // allows loading animation only the first time
                Coroutine.BeginExecute(
                    this.GetDataAvailability().GetEnumerator(),
                    null,
                    (_s, _e) =>
                        {
                            // If any call in the coroutine fails, the chart requery is skipped.
                            // Otherwise every chart is fetched again with the window, which may
                            // have moved.
                            if (_e.Error != null)
                            {
                                return;
                            }

                            this.RequeryAllChartData();
                        });
            }
        }

        /// <summary>
        /// The requery all chart data.
        /// </summary>
        private void RequeryAllChartData()
        {
            // Every series of every chart is fetched again through its GraphViewModel, with an
            // empty completion callback. All three modes take the same path.
            foreach (var graphVM in this.Charts)
            {
                switch (this.GraphMode)
                {
                    case GraphMode.Events:
                        graphVM.ChartModel.Children.Foreach(c => graphVM.FetchGraphData(c, () => { }));
                        break;
                    case GraphMode.Trends:
                        graphVM.ChartModel.Children.Foreach(c => graphVM.FetchGraphData(c, () => { }));
                        break;
                    case GraphMode.Telemetry:
                        graphVM.ChartModel.Children.Foreach(c => graphVM.FetchGraphData(c, () => { }));
                        break;
                }
            }
        }

        /// <summary>
        /// The get point template.
        /// </summary>
        /// <param name="lineColor">
        /// The line color.
        /// </param>
        /// <returns>
        /// The <see cref="DataTemplate"/>.
        /// </returns>
        private DataTemplate GetPointTemplate(SolidColorBrush lineColor)
        {
            // Builds a "#RRGGBB" string from the brush colour and drops the alpha. Red 255, green
            // 128 and blue 0 give "#FF8000".
            string brushStr = "#" + lineColor.Color.R.ToString("X2") + lineColor.Color.G.ToString("X2") + lineColor.Color.B.ToString("X2");

            // A new template is parsed on each call. It draws a 6 by 6 ellipse filled with that
            // colour.
            var dataTemplate = (DataTemplate)XamlReader.Parse(@"<DataTemplate xmlns='http://schemas.microsoft.com/winfx/2006/xaml/presentation'>
                                                                <Ellipse Height='6' Width='6' Fill='" + brushStr + @"' /></DataTemplate>");

            return dataTemplate;
        }

        /// <summary>
        /// The toggle graph legend.
        /// </summary>
        private void ToggleGraphLegend()
        {
            // Flips the first legend regardless of ShowGraphLegend's value.
            this.IsLegendVisible = !this.IsLegendVisible;

            if (this.ClassifiedEventViewModel != null)
            {
                // The second legend flips only for an event whose start and stop windows are
                // separate, which is the case where RepositionChartAnnotation also uses Chart2.
                // .Value requires the overlap flag to be set.
                if (!this.ClassifiedEventViewModel.Value.StartStopWindowOverlap.Value)
                {
                    this.IsLegend2Visible = !this.IsLegend2Visible;
                }
            }
        }

        /// <summary>
        /// The charts_ collection changed.
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="e">
        /// The e.
        /// </param>
        private void Charts_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            if (this.Charts.Count > 0)
            {
                // if the chart vm is not the last child in the charts collection, set border thickness to give a row divider
                foreach (var chart in this.Charts)
                {
                    // Every chart except the last gets a one-pixel bottom border as a divider.
                    // With three charts, the first two get a border of 1 and the last gets none.
                    if (this.Charts.IndexOf(chart) != this.Charts.Count - 1)
                    {
                        chart.BorderThickness = new Thickness(0, 0, 0, 1);
                    }
                    else
                    {
                        chart.BorderThickness = new Thickness(0);
                    }
                }

                // update the FontWeight binding
                this.Charts.Foreach(c => c.NotifyOfPropertyChange(() => c.FontWeight));

                if (e.Action == System.Collections.Specialized.NotifyCollectionChangedAction.Remove)
                {
                    // Only the first removed item is examined, and its period decides whether that
                    // period's timestamps leave the animation.
                    var selectedChartVM = e.OldItems[0] as GraphViewModel;
                    var actualPeriod = selectedChartVM.ChartModel.CurrQueryParms.ActualPeriod;

                    // is there a vm with a harmonics dataset
                    if (this.Charts.Any(c => c.ChartModel.ChartType == ChartType.Spectrum || c.ChartModel.ChartType == ChartType.Phasor))
                    {
                        // The period's timestamps are dropped only when no remaining chart uses
                        // the same period, and then the frames are rebuilt.
                        if (!this.Charts.Any(c => c.ChartModel.CurrQueryParms.ActualPeriod == actualPeriod))
                        {
                            this._distinctTimeStamps.Remove(actualPeriod);
                            this.SetAnimationData();
                        }
                    }
                    else
                    {
                        // Without any spectrum or phasor chart left, animation is switched off.
                        this.AnimateData = false;
                    }
                }
            }
            else
            {
                // With no charts at all, animation is off whatever the action was.
                this.AnimateData = false;
            }

            if (e.Action == System.Collections.Specialized.NotifyCollectionChangedAction.Add)
            {
                // Rows counts charts by following add and remove actions. Reset, Replace and Move
                // actions leave it unchanged.
                this.Rows++;
            }

            if (e.Action == System.Collections.Specialized.NotifyCollectionChangedAction.Remove)
            {
                this.Rows--;
            }

            // Row indices are reassigned from zero so removals close gaps. Removing row 1 of rows
            // 0, 1 and 2 renumbers the last chart to 1.
            for (int i = 0; i < this.Charts.Count; i++)
            {
                this.Charts[i].Row = i;
            }

            this.NotifyOfPropertyChange(() => this.HasCharts);
            this.NotifyOfPropertyChange(() => this.CanUpdateTrendlineControlWindow);
            this.NotifyOfPropertyChange(() => this.CanUpdateUpdateGraphData);
            this.NotifyOfPropertyChange(() => this.CanRemoveChart);
        }

        /// <summary>
        /// The playback timer_ tick.
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="e">
        /// The e.
        /// </param>
        private void PlaybackTimer_Tick(object sender, EventArgs e)
        {
            // Playback wraps to the start. With AnimationDataCount 4, meaning five timestamps, the
            // values run 1, 2, 3, 4, then 0 and at once 1. Frame 0 is drawn only briefly on each
            // wrap because both assignments redraw.
            if (this.AnimateDataValue == this.AnimationDataCount)
            {
                this.AnimateDataValue = 0;
            }

            this.AnimateDataValue++;
        }

        /// <summary>
        /// The set animation data.
        /// </summary>
        private void SetAnimationData()
        {
            // The timestamps of all periods are merged, de-duplicated and sorted. This gives the
            // frame list that AnimateDataValue indexes.
            this._combinedTimestamps.Clear();
            foreach (var list in this._distinctTimeStamps)
            {
                this._combinedTimestamps.AddRange(list.Value);
            }

            this._combinedTimestamps = this._combinedTimestamps.Distinct().OrderBy(d => d).ToList();

            if (this._combinedTimestamps.Any())
            {
                // Speed follows the finest period present. A period up to 200 gives 20 frames per
                // second, up to 3000 gives 15, up to 60000 gives 10 and up to 600000 gives 1.
                // Larger periods keep the current speed.
                this._smallestPeriod = this._distinctTimeStamps.Keys.Min();

                if (this._smallestPeriod <= 200)
                {
                    this.AnimateSpeedValue = 20;
                }
                else if (this._smallestPeriod <= 3000)
                {
                    this.AnimateSpeedValue = 15;
                }
                else if (this._smallestPeriod <= 60000)
                {
                    this.AnimateSpeedValue = 10;
                }
                else if (this._smallestPeriod <= 600000)
                {
                    this.AnimateSpeedValue = 1;
                }

                // The count is the last valid index, so 50 timestamps give 49.
                this.AnimationDataCount = this._combinedTimestamps.Count - 1;
                this.AnimateData = true;
            }
            else
            {
                this.AnimationDataCount = 0;
                this.AnimateData = false;
            }

            // Every rebuild pauses playback and rewinds to frame 0. Play must be pressed again
            // afterwards.
            Execute.OnUIThread(() =>
            {
                this.Pause();
            });
            this.AnimateDataValue = 0;
        }

        /// <summary>
        /// The rebind phasor data combined.
        /// </summary>
        private void RebindPhasorDataCombined()
        {
            // Runs only when a phasor chart exists and there are at least two frames, since
            // AnimationDataCount is then above 0.
            if (this.Charts.Any(c => c.ChartModel.GraphNode != null && c.ChartModel.ChartType == ChartType.Phasor) &&
                this.AnimationDataCount > 0 &&
                this._combinedTimestamps.Count > 0)
            {
                // The frame index is truncated to int and must stay within the frame list, which
                // PlaybackTimer_Tick ensures by wrapping.
                var timeStamp = this._combinedTimestamps[(int)this.AnimateDataValue];
                foreach (var chartVM in this.Charts.Where(c => c.ChartModel.Children.Any()))
                {
                    if (chartVM.ChartModel.ChartType == ChartType.Phasor)
                    {
                        // Only the first child of each phasor chart is animated.
                        var childChart = chartVM.ChartModel.Children[0];

                        // check the exact date/time exists in the data set
                        if (childChart.CurrentPhasor.GraphPhasor.TimestampsLocal.FirstOrDefault(s => s.Equals(timeStamp)) == DateTime.MinValue)
                        {
                            // Reached when the frame's timestamp is missing from this phasor's
                            // local timestamps, where FirstOrDefault gives DateTime.MinValue. The
                            // chart keeps its last state and records the frame time only if it had
                            // none yet.
                            if (!chartVM.PlayBackTimestamp.HasValue)
                            {
                                chartVM.PlayBackTimestamp = timeStamp;
                            }

                            continue;
                        }
                        else
                        {
                            // An exact match moves the phasor to that sample and records the frame
                            // time on the chart.
                            childChart.CurrentPhasor.Update(timeStamp);
                            chartVM.PlayBackTimestamp = timeStamp;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The reposition chart annotation.
        /// </summary>
        /// <param name="graphVM">
        /// The graph vm.
        /// </param>
        private void RepositionChartAnnotation(GraphViewModel graphVM)
        {
            if (this._combinedTimestamps.Any())
            {
                // The x position of the time line depends on the mode. Telemetry sets no position,
                // so its charts get no time line.
                var value = this._combinedTimestamps[(int)this.AnimateDataValue];

                object time = null;
                if (this.GraphMode == GraphMode.Trends)
                {
                    time = value;
                }
                else if (this.GraphMode == GraphMode.Events)
                {
                    // Events charts measure seconds from the event start, as the tick difference
                    // divided by 10^7. A frame 2.5 seconds after the start gives 2.5.
                    time = (value.ToUniversalTime() - this.ClassifiedEventViewModel.Value.StartTimestampUtc.Value).Ticks / 1e+7;
                }

                if (this.GraphMode == GraphMode.Trends)
                {
                    this.UpdateChartAnnotation(graphVM.Chart, time);
                }
                else if (this.GraphMode == GraphMode.Events)
                {
                    // When the start and stop windows are separate, the line appears on Chart only
                    // for frames inside the start window and on Chart2 only inside the stop
                    // window. Frames outside both windows show no line.
                    if (!this.ClassifiedEventViewModel.Value.StartStopWindowOverlap.Value)
                    {
                        var selectedTime = value.ToUniversalTime();
                        if (selectedTime >= this.ClassifiedEventViewModel.Value.PreStartTimestampUtc && selectedTime <= this.ClassifiedEventViewModel.Value.PostStartTimestampUtc)
                        {
                            this.RemoveChartAnnotation(graphVM.Chart2);
                            this.UpdateChartAnnotation(graphVM.Chart, time);
                        }
                        else if (selectedTime >= this.ClassifiedEventViewModel.Value.PreStopTimestampUtc && selectedTime <= this.ClassifiedEventViewModel.Value.PostStopTimestampUtc)
                        {
                            this.RemoveChartAnnotation(graphVM.Chart);
                            this.UpdateChartAnnotation(graphVM.Chart2, time);
                        }
                        else
                        {
                            this.RemoveChartAnnotation(graphVM.Chart);
                            this.RemoveChartAnnotation(graphVM.Chart2);
                        }
                    }
                    else
                    {
                        this.UpdateChartAnnotation(graphVM.Chart, time);
                    }
                }
            }
        }

        /// <summary>
        /// The remove chart annotation.
        /// </summary>
        /// <param name="chart">
        /// The chart.
        /// </param>
        private void RemoveChartAnnotation(RadCartesianChart chart)
        {
            // Every annotation change takes the static lock Object, which is shared by all
            // instances. The name "Harmonic" identifies the animated time line.
            lock (Object)
            {
                if (chart == null)
                {
                    return;
                }

                var existingHarmonicAnnotation = chart.Annotations.FirstOrDefault(a => a.Name == "Harmonic");
                if (existingHarmonicAnnotation != null)
                {
                    chart.Annotations.Remove(existingHarmonicAnnotation);
                }
            }
        }

        /// <summary>
        /// The update chart annotation.
        /// </summary>
        /// <param name="chart">
        /// The chart.
        /// </param>
        /// <param name="value">
        /// The value.
        /// </param>
        private void UpdateChartAnnotation(RadCartesianChart chart, object value)
        {
            lock (Object)
            {
                if (chart == null)
                {
                    return;
                }

                // move time line piece
                var existingHarmonicAnnotation =
                    chart.Annotations.FirstOrDefault(a => a.Name == "Harmonic");
                // On first use this creates a black one-pixel grid line on the horizontal axis.
                // Later calls only move it by setting Value.
                if (existingHarmonicAnnotation == null)
                {
                    var annotation = new CartesianGridLineAnnotation { Name = "Harmonic", Value = value, Axis = chart.HorizontalAxis, Stroke = new SolidColorBrush(Colors.Black), StrokeThickness = 1 };
                    chart.Annotations.Add(annotation);
                }
                else
                {
                    var annotation = existingHarmonicAnnotation as CartesianGridLineAnnotation;
                    annotation.Value = value;
                }
            }
        }

        /// <summary>
        /// The fetch auto search date window size.
        /// </summary>
        /// <returns>
        /// The <see cref="IResult"/>.
        /// </returns>
        private IResult FetchAutoSeachDateWindowSize()
        {
            return new WebServiceResult<int>(
                s => s.GetGraphDataWindow(),
                e =>
                    {
                        // Stores the server's window size in days for
                        // InitialDataAvailabilityCheck, which runs after this call in the same
                        // coroutine. Before any fetch the window is 14 days.
                        this._graphDataWindow = e.Result;
                        this.DiagnosticMessage = string.Format("Auto search window size: {0} days", this._graphDataWindow);
                    });
        }

        /// <summary>
        /// On the first availability check: when the newest stored data of the active meter point (or meter, in
        /// Telemetry mode) is older than the search window, the window is moved to the auto-search window
        /// (_graphDataWindow days) ending at that data, so the first look finds data. Without stored data, or
        /// without an active item, the window stays.
        /// </summary>
        private IResult InitialDataAvailabilityCheck()
        {
            var telemetry = this.GraphMode == GraphMode.Telemetry;
            // These table names must match the ones CreateTableModels uses for the same mode.
            var tables = telemetry ? new[] { "TELEMETRY_DATA" } : new[] { "MDATA_10M", "MDATA_3S", "MDATA_10SF" };
            return new WebServiceResult<DateTime?>(
                s => s.GetMaxAvailableGraphDate(tables, telemetry ? this.MetersVM.MeterPointRegistry.ActiveMeter.Id : this.MeterPointsVM.MeterPointRegistry.ActiveMeterPoint.Id),
                e =>
                    {
                        // Example: newest data 20 days before From, with a 14-day window, sets To
                        // to that data and From 14 days earlier. A failed call, no data, or newest
                        // data on or after From keeps the window.
                        if (e.Error == null && e.Result.HasValue && e.Result.Value < this.From)
                        {
                            this.To = e.Result.Value;
                            this.From = e.Result.Value.AddDays(-this._graphDataWindow);
                        }
                    });
        }

        /// <summary>
        /// Parameters view model dataloaded.
        /// </summary>
        private void ParamVM_Dataloaded()
        {
            // The templates screen is activated only after the parameters have loaded. OnActivate
            // attaches this handler.
            this.ActivateItem(this.TemplatesVM);
        }

        /// <summary>
        /// The realtime trends timer_ tick.
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="e">
        /// The e.
        /// </param>
        private void RealtimeTrendsTimer_Tick(object sender, EventArgs e)
        {
            // Each tick slides the window by one interval and requeries.
            this.PerformRealtimeTrendUpdate();
        }

        /// <summary>
        /// The perform realtime trend update.
        /// </summary>
        private void PerformRealtimeTrendUpdate()
        {
            (this.Parent as Screen).DisplayName = string.Format(ApplicationStrings.TrendViewerRealtime_Title, TimeSpan.FromSeconds(this._realtimeIntervalSeconds).TotalMinutes, DateTime.Now);

            // The query window and the displayed window both slide forward by the interval. With
            // 600 seconds, a window ending at 23:59:59 moves to end at 00:09:59 the next day. Then
            // every chart requeries.
            this.From = this.From.AddSeconds(this._realtimeIntervalSeconds);
            this.To = this.To.AddSeconds(this._realtimeIntervalSeconds);
            this.FromGraph = this.FromGraph.AddSeconds(this._realtimeIntervalSeconds);
            this.ToGraph = this.ToGraph.AddSeconds(this._realtimeIntervalSeconds);

            this.UpdateGraphData();
        }

        /// <summary>
        /// The toggle realtime trends.
        /// </summary>
        private IEnumerable<IResult> ToggleRealtimeTrends()
        {
            // Works directly on the shell's view, so it needs the shell to be a ShellViewModel
            // with a ShellView, and this screen's view must be attached.
            var shellVM = IoC.Get<IOspreyShell>() as ShellViewModel;
            var shellView = shellVM.GetView() as ShellView;

            // remember which toolbar items are visible
            if (this._visibleToolbarButtons == null)
            {
                // Visible toolbar items are recorded once, on the first toggle. Switching off
                // later makes exactly those items visible again.
                this._visibleToolbarButtons = (this.GetView() as GraphDetailView).GraphToolbar.ChildrenOfType<RadButton>().Where(b => b.Visibility == Visibility.Visible).ToList();
            }

            if (this._visibleToolbarSeperators == null)
            {
                this._visibleToolbarSeperators = (this.GetView() as GraphDetailView).GraphToolbar.ChildrenOfType<RadToolBarSeparator>().Where(s => s.Visibility == Visibility.Visible).ToList();
            }

            if (this._visibleToolbarToggleButtons == null)
            {
                // The realtime toggle button is left out, so it stays visible to switch realtime
                // off.
                this._visibleToolbarToggleButtons = (this.GetView() as GraphDetailView).GraphToolbar.ChildrenOfType<RadToggleButton>().Where(s => s.Visibility == Visibility.Visible && s.Name != "RealtimeTrendsButton").ToList();
            }

            if (this._isRealtimeTrends)
            {
                // The first slide and requery happen at once, before the configured interval is
                // read.
                this.PerformRealtimeTrendUpdate();

                // The interval is read as a coroutine step from "Osprey.AutoRetrievalPeriod", with
                // the current seconds as the default. The value replaces both the field and the
                // timer interval before the timer starts.
                yield return SilverLightConfig.GetEnvironmentVariable<int>(
                    "Osprey.AutoRetrievalPeriod",
                    (int)this._realtimeIntervalSeconds,
                    interval =>
                    {
                        this._realtimeIntervalSeconds = interval;
                        this._realtimeTrendsTimer.Interval = TimeSpan.FromSeconds(interval);
                    },
                    e => Osprey.Light.Client.Framework.ErrorHelper.EnsureExecuteOK(e));

                this._realtimeTrendsTimer.Start();

                // fill window
                shellView.MenuPane.Visibility = Visibility.Collapsed;
                // Visibility and pinning are both changed. The off branch restores both to visible
                // and pinned, not to whatever state they had before.
                shellView.MenuPane.IsPinned = false;
                shellView.SelectorRadPane.Visibility = Visibility.Collapsed;
                shellView.SelectorRadPane.IsPinned = false;
                this._toolsPane.Visibility = Visibility.Collapsed;
                this._toolsPane.IsPinned = false;

                // hide toolbar buttons
                this._visibleToolbarButtons.ForEach(button => button.Visibility = Visibility.Collapsed);
                this._visibleToolbarSeperators.ForEach(seperator => seperator.Visibility = Visibility.Collapsed);
                this._visibleToolbarToggleButtons.ForEach(toggleButton => toggleButton.Visibility = Visibility.Collapsed);

                // disable graph views interactivity
                (this.GetView() as GraphDetailView).Charts.ChildrenOfType<GraphView>().ToList().ForEach(tab => tab.IsEnabled = false);
                // The trend line is hidden and disabled, and the busy indicator is suppressed.
                // IsLoading reads false during periodic reloads while _showBusyIndicator is off.
                this.IsTrendLineEnabled = false;
                this.ShowTrendLine = false;
                this._showBusyIndicator = false;
            }
            else
            {
                // The off branch reverses each step and then restores the normal tab title.
                this._realtimeTrendsTimer.Stop();

                shellView.MenuPane.Visibility = Visibility.Visible;
                shellView.MenuPane.IsPinned = true;
                shellView.SelectorRadPane.Visibility = Visibility.Visible;
                shellView.SelectorRadPane.IsPinned = true;
                this._toolsPane.Visibility = Visibility.Visible;
                this._toolsPane.IsPinned = true;

                // show toolbar buttons
                this._visibleToolbarButtons.ForEach(button => button.Visibility = Visibility.Visible);
                this._visibleToolbarSeperators.ForEach(seperator => seperator.Visibility = Visibility.Visible);
                this._visibleToolbarToggleButtons.ForEach(toggleButton => toggleButton.Visibility = Visibility.Visible);

                // enable graph views interactivity
                (this.GetView() as GraphDetailView).Charts.ChildrenOfType<GraphView>().ToList().ForEach(tab => tab.IsEnabled = true);
                this.IsTrendLineEnabled = true;
                this.ShowTrendLine = true;
                this._showBusyIndicator = true;

                (this.Parent as Screen).DisplayName = ApplicationStrings.TrendViewer_Title;
            }
        }
        #endregion Event Receivers

        #region Framework Methods
        /// <summary>
        /// The on view attached.
        /// </summary>
        /// <param name="view">
        /// The view.
        /// </param>
        /// <param name="context">
        /// The context.
        /// </param>
        protected override void OnViewAttached(object view, object context)
        {
            base.OnViewAttached(view, context);

            // The tools split container is built from the view's "Tools" template and docked at
            // the bottom of the shell workspace, next to its first item. Its DataContext is this
            // view model, so the tool panes bind here.
            this._externalSplitContainer = IoC.Get<IOspreyShell>().WorkspaceSplitContainer;
            this._internalSplitContainer = (RadSplitContainer)((DataTemplate)(((GraphDetailView)view).Resources["Tools"] as DataTemplate)).LoadContent();
            this._internalSplitContainer.DataContext = this;
            this._externalSplitContainer.AddItem(this._internalSplitContainer, DockPosition.Bottom, this._externalSplitContainer.Items.Cast<object>().First() as ISplitItem);

            // _toolsPane is the pane that realtime mode hides and restores.
            this._toolsPane = this._internalSplitContainer.FindName("GraphSelectionPane") as RadPane;

            // The trend line starts shown only in Trends and Telemetry.
            switch (this._graphMode)
            {
                case GraphMode.Events:
                    this.ShowTrendLine = false;
                    break;
                case GraphMode.Trends:
                case GraphMode.Telemetry:
                    this.ShowTrendLine = true;
                    break;
                default:
                    this.ShowTrendLine = false;
                    break;
            }
        }

        /// <summary>
        /// The on activate.
        /// </summary>
        protected override void OnActivate()
        {
            base.OnActivate();

            // Subscribing on activate and unsubscribing on deactivate means pane state messages
            // reach this screen only while it is active.
            this._eventBus.Subscribe(this);

            // Detaching and then attaching keeps exactly one handler across repeated activations.
            this.ParamVM.Dataloaded -= this.ParamVM_Dataloaded;
            this.ParamVM.Dataloaded += this.ParamVM_Dataloaded;

            this.ActivateItem(this.ParamVM);
            this.ActivateItem(this.LegendVM);

            // The tools container is docked again on each activation once the view has attached,
            // because OnDeactivate removes it.
            if (this._externalSplitContainer != null)
            {
                this._externalSplitContainer.AddItem(this._internalSplitContainer, DockPosition.Bottom, this._externalSplitContainer.Items.Cast<object>().First() as ISplitItem);
            }

            // Panes in the static registry, which all instances share, are shown on activate and
            // hidden on deactivate.
            GraphDetailViewModel._radPaneregistry.Values.Foreach(pane => pane.IsHidden = false);
        }

        /// <summary>
        /// The on deactivate.
        /// </summary>
        /// <param name="close">
        /// The close.
        /// </param>
        protected override void OnDeactivate(bool close)
        {
            // Unsubscribing first stops pane messages before the base class and the child screens
            // deactivate.
            this._eventBus.Unsubscribe(this);
            base.OnDeactivate(close);

            if (this._externalSplitContainer != null && this._internalSplitContainer != null)
            {
                // The tools container leaves the shell workspace while this screen is inactive.
                this._externalSplitContainer.Items.Remove(this._internalSplitContainer);
            }

            GraphDetailViewModel._radPaneregistry.Values.Foreach(pane => pane.IsHidden = true);

            {
                // Child screens are deactivated explicitly, each told whether this is a close.
                this.ParamVM.TryDeactivate(close);
                this.LegendVM.TryDeactivate(close);
                this.TemplatesVM.TryDeactivate(close);
            }
        }
        #endregion Framework Methods

        #region Pane Drag And Drop
        /// <summary>
        /// The handle.
        /// </summary>
        /// <param name="message">
        /// The message.
        /// </param>
        public void Handle(StateChangeEventArgs message)
        {
            // when a pane is undocked and moved out of the scope of the graph view priorly asociated to it
            message.Panes.ToList().ForEach(pane =>
                            {
                                // Panes whose content is not bound to a GraphViewModel are
                                // ignored.
                                if (!((pane.Content as FrameworkElement)?.DataContext is GraphViewModel))
                                {
                                    return;
                                }

                                // The pane's chart is selected in the legend and the series
                                // selection is cleared. The legend then removes its selected
                                // chart, which takes the graph out of this screen.
                                var graphModel = (((FrameworkElement)pane.Content).DataContext as GraphViewModel).ChartModel;
                                this.LegendVM.SelectedChart = graphModel;
                                this.LegendVM.SelectedGraph = null;
                                this.LegendVM.RemoveChart();
                            });
        }
        #endregion Pane Drag And Drop
    }
}
