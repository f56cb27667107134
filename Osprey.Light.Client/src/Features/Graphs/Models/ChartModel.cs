/*
 * Models a chart and the series plotted on it as a tree: the chart-level instance owns the color
 * tables, axis titles, axes and four unit scalers, and each series in Children reaches that shared
 * state through Parent. When a series gets data, or the child list changes, the scale methods find
 * the peak magnitude among the children on the same axis and let a GraphUnitScaler choose a
 * power-of-1000 divisor and prefix (powers of 1024 for information rate). They then divide every
 * child's raw values by that divisor and write the prefixed unit into the chart's titles and axes.
 * Colors come from the chart's shared tables, so a series keeps its color until it releases it. A
 * series needs GraphNode set before data is assigned, and the chart must have IsChart set to true
 * before its children ask for colors.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using Caliburn.Micro;
using Osprey.Common.DataContracts;
using Osprey.Light.Client.Features.Graphs.Enums;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.ChartView;
using Osprey.Light.Client.Features.Graphs.Converters;
using ColorConverter = Telerik.Windows.Controls.ColorEditor.ColorConverter;

namespace Osprey.Light.Client.Features.Graphs.Models
{
    /// <summary>
    /// An instance whose Parent is null serves as the chart: the scale methods fall back to it when
    /// Parent is null, while color lookups on a series always go through Parent and need it to be
    /// set.
    /// </summary>
    public class ChartModel : PropertyChangedBase
    {
        /// <summary>
        /// Raised by the IsSelected setter after the property change notification, carrying the new
        /// value.
        /// </summary>
        public class SelectionEventArgs : EventArgs { public bool IsSelected; }
        /// <summary>
        /// Starts as an empty handler so the IsSelected setter can invoke it without a null check.
        /// </summary>
        public EventHandler<SelectionEventArgs> SelectedEvent = (a,b) => { };

        /// <summary>
        /// Chooses a unit prefix and divisor for one axis from a peak value. The scale methods
        /// ignore the returned number and use only the ScalingFactor and Suffix it leaves behind;
        /// the reset paths restore the initial state of factor 1 and a null suffix.
        /// </summary>
        public class GraphUnitScaler
        {
            public MonitorParameterTypes Unit { get; set; }
            public List<string> SuffixList => _suffixList.ToList();
            private string _suffix;
            public string Suffix { get => _suffix; set => _suffix = value; }
            private double _scalingFactor = 1;
            public double ScalingFactor { get => _scalingFactor; set => _scalingFactor = value; }
            /// <summary>
            /// Index 3 is the unprefixed entry, so a decimal power p maps to index p/3 + 3; the
            /// twelve entries cover powers from -9 (n) up to 24 (Y).
            /// </summary>
            private readonly string[] _suffixList = { "n", "u", "m", "", "k", "M", "G", "T", "P", "E", "Z", "Y" };
            /// <summary>
            /// Sets ScalingFactor and Suffix as side effects and returns the value divided by that
            /// factor.
            /// </summary>
            public double FormattedValue(double value)
            {
                var formattedValue = 0.0;
                // Information rate uses binary steps of 1024 rather than 1000, with the same
                // prefix letters.
                if (Unit == MonitorParameterTypes.InformationRate)
                {
                    var valueToDouble = Convert.ToDouble(value);
                    var absValue = Math.Abs(valueToDouble);
                    // Floor of the base-1024 logarithm gives the binary magnitude: 3,000,000 has a
                    // logarithm of about 2.15, so magnitude 2, factor 1,048,576 and suffix M at
                    // index 5.
                    var magnitude = Convert.ToInt32(Math.Floor(Math.Log(absValue, 1024.0)));
                    ScalingFactor = Math.Pow(1024, magnitude);
                    // Divides the absolute value, so this branch never returns a negative result,
                    // unlike the decimal branch below; 3,000,000 gives about 2.86.
                    formattedValue = absValue / ScalingFactor;
                    Suffix = _suffixList[(magnitude) + 3];
                    return formattedValue;
                }
                else
                {
                    var valueToDouble = Convert.ToDouble(value);
                    // Rounds the decimal exponent down to a multiple of three; zero stays at power
                    // 0 because Log10(0) is negative infinity. For 12,345: Log10 is 4.09, 4.09/3
                    // floors to 1, power 3. For 0.0042: Log10 is -2.38, -0.79 floors to -1, power
                    // -3.
                    var pow = valueToDouble == 0 ? 0 : (int)(Math.Floor(Math.Log10(Math.Abs(valueToDouble)) / 3) * 3);
                    ScalingFactor = Math.Pow(10, pow);
                    // Keeps the sign of the input: 12,345 becomes 12.345 and 0.0042 becomes 4.2.
                    formattedValue = valueToDouble / ScalingFactor;
                    // Power 3 gives index 4 (k) and power -3 gives index 2 (m); a power outside -9
                    // to 24 would give an index outside the twelve-entry list.
                    var index = pow / 3 + 3;
                    Suffix = _suffixList[index];
                    return formattedValue;
                }
            }
        }

        /// <summary>
        /// One spectrum snapshot: for each channel number, the list of points whose X is the
        /// harmonic or band position and whose YOriginal is the raw value that the scale methods
        /// divide into Y.
        /// </summary>
        public class HarmonicSpectrumData
        {
            Dictionary<int, List<DataPointModel<double, double>>> _channelData = new Dictionary<int, List<DataPointModel<double, double>>>();
            public Dictionary<int, List<DataPointModel<double, double>>> ChannelData { get => _channelData; set=> _channelData = value;}
        }

        public class ChannelColorGroup
        {
            public bool Used;
            public int Number;
        }


        #region Variables

        public readonly object Object = new object();
        public volatile System.Threading.Thread WorkerThread;
        public QueryParamsModel CurrQueryParms; //holds currently graphed settings

        /// <summary>
        /// The series plotted on this chart; changes to this collection drive rescaling and axis
        /// reassignment through Children_CollectionChanged.
        /// </summary>
        private BindableCollection<ChartModel> _children = new BindableCollection<ChartModel>();
        private bool _isExpanded = true;
        private string _name;
        private string _templateName;
        private GraphNode _paramDesc;
        private bool _isSelected;
        private GraphMode _graphMode;
        /// <summary>
        /// Points of the first series; Y is rewritten from YOriginal each time the series is
        /// scaled, so YOriginal must keep the raw value.
        /// </summary>
        private List<DataPointModel<IComparable, double>> _radDataSeries;
        /// <summary>
        /// Points of the second series, scaled with their own pair of scalers and drawn against
        /// PrimaryAxis2 or SecondaryAxis2.
        /// </summary>
        private List<DataPointModel<IComparable, double>> _radDataSeries2;

        /// <summary>
        /// Pairs of channel number (1 to 4) and brush, filled when IsChart is set to true and read
        /// by the children through Parent.
        /// </summary>
        private readonly List<Tuple<int, SolidColorBrush>> _channelColorPallete = new List<Tuple<int, SolidColorBrush>>();
        /// <summary>
        /// Colors handed out to series, keyed by series name or by name plus harmonic value,
        /// holding the channel number, the brush and the series' GraphNode so later series on the
        /// same parameter and channel can reuse the brush.
        /// </summary>
        private Dictionary<string, Tuple<int, SolidColorBrush, Osprey.Common.DataContracts.GraphNode>> _usedChannelColors = new Dictionary<string, Tuple<int, SolidColorBrush, Osprey.Common.DataContracts.GraphNode>>();
        /// <summary>
        /// Sixteen fallback brushes, used when no channel brush is free and as the whole pool for
        /// telemetry series.
        /// </summary>
        private readonly List<SolidColorBrush> _randomColorPallete = new List<SolidColorBrush>();
        /// <summary>
        /// Telemetry series name to brush; an entry lives until RemoveTelemetryColor drops it.
        /// </summary>
        private Dictionary<string, SolidColorBrush> _telemetryColors = new Dictionary<string, SolidColorBrush>();

        /// <summary>
        /// Harmonic or spectrum snapshots keyed by timestamp, each holding per-channel point lists.
        /// </summary>
        private Dictionary<DateTime, HarmonicSpectrumData> _harmonicDataSeries = new Dictionary<DateTime, HarmonicSpectrumData>();
        private HarmonicToStringConverter _harmonicToStringConverter = new HarmonicToStringConverter();

        /// <summary>
        /// The four scalers serve: first series on the primary axis, first series on the secondary
        /// axis, second series on the primary axis, second series on the secondary axis. Only the
        /// chart-level instance's scalers are used for axis units.
        /// </summary>
        private GraphUnitScaler _unitsScaler;
        private GraphUnitScaler _unitsScalerSecondary;
        private GraphUnitScaler _unitsScalerSeries2;
        private GraphUnitScaler _unitsScalerSecondarySeries2;

        /// <summary>
        /// Base titles for the four axis slots; the Title getters append the matching unit suffix
        /// only when these are non-empty.
        /// </summary>
        private string _title;
        private string _titleSecondary;
        private string _titleSeries2;
        private string _titleSecondarySeries2;
        
        /// <summary>
        /// ShouldBePrimary and ShouldBePrimaryRef mark a series for the primary axis,
        /// ShouldBeSecondary and ShouldBeSecondaryRef for the secondary one. The scale methods
        /// treat a series as secondary when either secondary flag is set and as primary in every
        /// other case, including when no flag is set.
        /// </summary>
        private bool _shouldBePrimary = false;
        private bool _shouldBeSecondary = false;
        private bool _shouldBePrimaryRef = false;
        private bool _shouldBeSecondaryRef = false;

        private ChartType _chartType;
        private bool _isChart = false;
        /// <summary>
        /// Largest scaled value across all harmonic points, recomputed by
        /// SetHarmonicSpectrumVerticalMaximum after each harmonic rescale.
        /// </summary>
        private double _harmonicSpectrumVerticalMaximum = 0;
        private bool _isTruncated;

        private PhasorModel _currentPhasorModel;
        private string _titleUnitSuffix;
        private string _titleUnitSuffixSecondary;
        private string _titleUnitSuffixSeries2;
        private string _titleUnitSuffixSecondarySeries2;

        /// <summary>
        /// Axis objects belonging to the view; the scale methods set their Title through the UI
        /// dispatcher and skip them while they are null.
        /// </summary>
        private LinearAxis _secondaryAxis;
        private LinearAxis _secondaryAxis2;
        private LinearAxis _primaryAxis;
        private LinearAxis _primaryAxis2;


        #endregion Variables

        #region Constructers

        /// <summary>
        /// Each scaler starts with factor 1 and no suffix. The handler is attached to the
        /// collection instance created by the field initializer; a collection assigned later
        /// through the Children setter gets no handler from the code shown here.
        /// </summary>
        public ChartModel(GraphMode graphMode, ChartType chartType)
        {
            _graphMode = graphMode;
            _unitsScaler = new GraphUnitScaler();
            _unitsScalerSecondary = new GraphUnitScaler();
            _unitsScalerSeries2 = new GraphUnitScaler();
            _unitsScalerSecondarySeries2 = new GraphUnitScaler();
            Children.CollectionChanged += Children_CollectionChanged;
            // ChartType is only stored here; IsChart, which builds the palettes, is a separate
            // property the caller must set.
            ChartType = chartType;
        }

        /// <summary>
        /// Appends sixteen brushes each time it runs; GetNextChannelColor and
        /// GetNextTelemetryChannelColor index into this list by position.
        /// </summary>
        private void CreateRandomColorPallete()
        {
            RandomColorPallete.Add(new SolidColorBrush(ColorConverter.ColorFromString("#FF590C00")));
            RandomColorPallete.Add(new SolidColorBrush(ColorConverter.ColorFromString("#FFFFD0BF")));
            RandomColorPallete.Add(new SolidColorBrush(ColorConverter.ColorFromString("#FFAAB32D")));
            RandomColorPallete.Add(new SolidColorBrush(ColorConverter.ColorFromString("#FF004D1F")));
            RandomColorPallete.Add(new SolidColorBrush(ColorConverter.ColorFromString("#FF698C8A")));
            RandomColorPallete.Add(new SolidColorBrush(ColorConverter.ColorFromString("#FF00144D")));
            RandomColorPallete.Add(new SolidColorBrush(ColorConverter.ColorFromString("#FFFF00EE")));
            RandomColorPallete.Add(new SolidColorBrush(ColorConverter.ColorFromString("#FF330D21")));
            RandomColorPallete.Add(new SolidColorBrush(ColorConverter.ColorFromString("#FFD93A00")));
            RandomColorPallete.Add(new SolidColorBrush(ColorConverter.ColorFromString("#FF333000")));
            RandomColorPallete.Add(new SolidColorBrush(ColorConverter.ColorFromString("#FF3DF26D")));
            RandomColorPallete.Add(new SolidColorBrush(ColorConverter.ColorFromString("#FF39E6C3")));
            RandomColorPallete.Add(new SolidColorBrush(ColorConverter.ColorFromString("#FF6CA6D9")));
            RandomColorPallete.Add(new SolidColorBrush(ColorConverter.ColorFromString("#FF4059FF")));
            RandomColorPallete.Add(new SolidColorBrush(ColorConverter.ColorFromString("#FFD9A3D5")));
            RandomColorPallete.Add(new SolidColorBrush(ColorConverter.ColorFromString("#FFFF4059")));
        }

        /// <summary>
        /// Five brushes for each channel number from 1 to 4, tagged with the channel in Item1.
        /// GetNextChannelColor takes the first unused entry of a channel in this order, so the
        /// first brush listed for each channel is handed out first.
        /// </summary>
        private void CreateChannelColorPallete()
        {
            //R1 - red
            ChannelColorPallete.Add(new Tuple<int, SolidColorBrush>(1, new SolidColorBrush(ColorConverter.ColorFromString("#FFFF0000")))); // bright red
            ChannelColorPallete.Add(new Tuple<int, SolidColorBrush>(1, new SolidColorBrush(ColorConverter.ColorFromString("#FFFFA4A4")))); // bright light red
            ChannelColorPallete.Add(new Tuple<int, SolidColorBrush>(1, new SolidColorBrush(ColorConverter.ColorFromString("#FFFF7070")))); // bright mid red
            ChannelColorPallete.Add(new Tuple<int, SolidColorBrush>(1, new SolidColorBrush(ColorConverter.ColorFromString("#FFD90000")))); // dark mid red
            ChannelColorPallete.Add(new Tuple<int, SolidColorBrush>(1, new SolidColorBrush(ColorConverter.ColorFromString("#FFA70000")))); // dark red

            //R2 - green
            ChannelColorPallete.Add(new Tuple<int, SolidColorBrush>(2, new SolidColorBrush(ColorConverter.ColorFromString("#FF00FF00")))); // bright green
            ChannelColorPallete.Add(new Tuple<int, SolidColorBrush>(2, new SolidColorBrush(ColorConverter.ColorFromString("#FFA4FFA4")))); // bright light green
            ChannelColorPallete.Add(new Tuple<int, SolidColorBrush>(2, new SolidColorBrush(ColorConverter.ColorFromString("#FF70FF70")))); // bright mid green
            ChannelColorPallete.Add(new Tuple<int, SolidColorBrush>(2, new SolidColorBrush(ColorConverter.ColorFromString("#FF00AD00")))); // dark mid green
            ChannelColorPallete.Add(new Tuple<int, SolidColorBrush>(2, new SolidColorBrush(ColorConverter.ColorFromString("#FF008500")))); // dark green

            //R3 - blue
            ChannelColorPallete.Add(new Tuple<int, SolidColorBrush>(3, new SolidColorBrush(ColorConverter.ColorFromString("#FF0000FF")))); // bright blue
            ChannelColorPallete.Add(new Tuple<int, SolidColorBrush>(3, new SolidColorBrush(ColorConverter.ColorFromString("#FF7F7FFF")))); // bright light blue
            ChannelColorPallete.Add(new Tuple<int, SolidColorBrush>(3, new SolidColorBrush(ColorConverter.ColorFromString("#FF5757FF")))); // bright mid blue
            ChannelColorPallete.Add(new Tuple<int, SolidColorBrush>(3, new SolidColorBrush(ColorConverter.ColorFromString("#FF000071")))); // dark mid blue
            ChannelColorPallete.Add(new Tuple<int, SolidColorBrush>(3, new SolidColorBrush(ColorConverter.ColorFromString("#FF00004D")))); // dark blue

            //R4 - black
            ChannelColorPallete.Add(new Tuple<int, SolidColorBrush>(4, new SolidColorBrush(ColorConverter.ColorFromString("#FF767676"))));
            ChannelColorPallete.Add(new Tuple<int, SolidColorBrush>(4, new SolidColorBrush(ColorConverter.ColorFromString("#FFd2d2d2"))));
            ChannelColorPallete.Add(new Tuple<int, SolidColorBrush>(4, new SolidColorBrush(ColorConverter.ColorFromString("#FFa2a2a2")))); // gray
            ChannelColorPallete.Add(new Tuple<int, SolidColorBrush>(4, new SolidColorBrush(ColorConverter.ColorFromString("#FF424242")))); // dark mid gray
            ChannelColorPallete.Add(new Tuple<int, SolidColorBrush>(4, new SolidColorBrush(ColorConverter.ColorFromString("#FF040404")))); // dark gray
        }

        #endregion Constructors

        #region Properties

        /// <summary>
        /// Setting Name also notifies TemplateName, because TemplateName falls back to Name when
        /// the model is not a template.
        /// </summary>
        public string Name
        {
            get => _name;
            set
            {
                _name = value;
                NotifyOfPropertyChange(() => Name);
                NotifyOfPropertyChange(() => TemplateName);
            }
        }

        public string TemplateName
        {
            // Returns _templateName only once IsTemplate is true; otherwise the template name is
            // the plain Name.
            get => IsTemplate ? _templateName : _name;
            set
            {
                _templateName = value;
                NotifyOfPropertyChange(() => TemplateName);
                // Assigning a template name marks the model as a template, so from then on the
                // getter returns this value instead of Name.
                IsTemplate = true;
            }
        }

        /// <summary>
        /// Replacing the collection raises a change notification but does not move the
        /// CollectionChanged subscription made in the constructor.
        /// </summary>
        public BindableCollection<ChartModel> Children
        {
            get => _children;
            set
            {
                _children = value;
                NotifyOfPropertyChange(() => Children);
            }
        }

        public bool IsExpanded
        {
            get => _isExpanded;
            set
            {
                _isExpanded = value;
                NotifyOfPropertyChange(() => IsExpanded);
            }
        }

        public GraphNode GraphNode
        {
            get => _paramDesc;
            set
            {
                _paramDesc = value;
                NotifyOfPropertyChange(() => GraphNode);
            }
        }

        /// <summary>
        /// Only the chart-level instance needs this set; its children read the palettes it fills
        /// through Parent.
        /// </summary>
        public bool IsChart
        {
            get => _isChart;
            set
            {
                _isChart = value;
                // Each true assignment appends to both palettes; the setter raises no change
                // notification.
                if (_isChart)
                {
                    CreateChannelColorPallete();
                    CreateRandomColorPallete();
                }
            }
        }

        /// <summary>
        /// Set by whoever adds this series to a chart; Copy repoints it on copied children.
        /// </summary>
        public ChartModel Parent { get; set; }
        public bool IsEditable { get; set; }
        public bool IsTemplate { get; set; }

        public bool IsSelected
        {
            get => _isSelected;
            set
            {
                _isSelected = value;
                NotifyOfPropertyChange(() => IsSelected);
                // Fires after the notification so handlers see the updated IsSelected value.
                SelectedEvent.Invoke(this, new SelectionEventArgs() {IsSelected = IsSelected});
            }
        }

        public decimal CurrentHarmonicValue { get; set; }
        /// <summary>
        /// Formats through HarmonicToStringConverter with no target type, parameter or culture,
        /// reading CurrentHarmonicValue at each read; no change notification is raised for it.
        /// </summary>
        public string CurrentHarmonicValueFormatted => _harmonicToStringConverter.Convert(CurrentHarmonicValue, null,null,null).ToString();
        public bool CurrentIsHarmonic { get; set; }
        public MeterPoint CurrentMeterPoint { get; set; }
        public Meter CurrentMeter { get; set; }
        /// <summary>
        /// Assigning data triggers scaling immediately, so GraphNode and the axis flags must be set
        /// before this setter runs.
        /// </summary>
        public List<DataPointModel<IComparable, double>> RadDataSeries
        {
            get => _radDataSeries;
            set
            {
                _radDataSeries = value;
                // The list is stored first because ScaleRadDataSeries reads it back through the
                // parent's Children when finding the peak and rewriting Y.
                ScaleRadDataSeries();
                NotifyOfPropertyChange(() => RadDataSeries);
            }
        }

        /// <summary>
        /// Same order as RadDataSeries: store, scale all second series of the chart, then notify.
        /// </summary>
        public List<DataPointModel<IComparable, double>> RadDataSeries2
        {
            get => _radDataSeries2;
            set
            {
                _radDataSeries2 = value;
                ScaleRadDataSeries2();
                NotifyOfPropertyChange(() => RadDataSeries2);
            }
        }

        /// <summary>
        /// Assigning harmonic data raises only a notification; callers must call
        /// ScaleHarmonicDataSeries themselves.
        /// </summary>
        public Dictionary<DateTime, HarmonicSpectrumData> HarmonicDataSeries
        {
            get => _harmonicDataSeries;
            set
            {
                _harmonicDataSeries = value;
                NotifyOfPropertyChange(() => HarmonicDataSeries);
            }
        }

        public PhasorModel CurrentPhasor
        {
            get => _currentPhasorModel;
            set
            {
                _currentPhasorModel = value;
                NotifyOfPropertyChange(() => CurrentPhasor);
            }
        }

        /// <summary>
        /// Set by the view; null until then, in which case the scale methods update only the title
        /// strings.
        /// </summary>
        public LinearAxis SecondaryAxis
        {
            get => _secondaryAxis;
            set
            {
                _secondaryAxis = value;
                NotifyOfPropertyChange(() => SecondaryAxis);
            }
        }

        public LinearAxis SecondaryAxis2
        {
            get => _secondaryAxis2;
            set
            {
                _secondaryAxis2 = value;
                NotifyOfPropertyChange(() => SecondaryAxis2);
            }
        }

        public LinearAxis PrimaryAxis
        {
            get => _primaryAxis;
            set
            {
                _primaryAxis = value;
                NotifyOfPropertyChange(() => PrimaryAxis);
            }
        }

        public LinearAxis PrimaryAxis2
        {
            get => _primaryAxis2;
            set
            {
                _primaryAxis2 = value;
                NotifyOfPropertyChange(() => PrimaryAxis2);
            }
        }

        /// <summary>
        /// The axis flags only notify; moving a series between axes needs a later rescale or
        /// collection change to update units.
        /// </summary>
        public bool ShouldBeSecondary
        {
            get => _shouldBeSecondary;
            set
            {
                _shouldBeSecondary = value;
                NotifyOfPropertyChange(() => ShouldBeSecondary);
            }
        }

        public bool ShouldBePrimary
        {
            get => _shouldBePrimary;
            set
            {
                _shouldBePrimary = value;
                NotifyOfPropertyChange(() => ShouldBePrimary);
            }
        }

        public bool ShouldBeSecondaryRef
        {
            get => _shouldBeSecondaryRef;
            set
            {
                _shouldBeSecondaryRef = value;
                NotifyOfPropertyChange(() => ShouldBeSecondaryRef);
            }
        }

        public bool ShouldBePrimaryRef
        {
            get => _shouldBePrimaryRef;
            set
            {
                _shouldBePrimaryRef = value;
                NotifyOfPropertyChange(() => ShouldBePrimaryRef);
            }
        }

        /// <summary>
        /// Exposed so the view can read the factor and suffix per axis; the scale methods replace
        /// only their members, never the objects.
        /// </summary>
        public GraphUnitScaler UnitsScaler { get => _unitsScaler; set=> _unitsScaler = value;}
        public GraphUnitScaler UnitsScalerSecondary { get => _unitsScalerSecondary; set=> _unitsScalerSecondary = value;}
        public GraphUnitScaler UnitsScalerSeries2 { get => _unitsScalerSeries2; set=> _unitsScalerSeries2 = value;}
        public GraphUnitScaler UnitsScalerSecondarySeries2 { get => _unitsScalerSecondarySeries2; set=> _unitsScalerSecondarySeries2 = value;}

        /// <summary>
        /// Falls back to the parameter type name when no title is set; with a title "Voltage" and
        /// suffix "[kV]" the getter returns "Voltage [kV]". The scale methods set the suffix before
        /// the title so this getter sees the new suffix when the Title notification fires.
        /// </summary>
        public string Title
        {
            get
            {
                return string.IsNullOrEmpty(_title)
                    ? GraphNode != null ? GraphNode.ParameterType.Name : string.Empty
                    : $"{_title} {TitleUnitSuffix}";
            }
            set
            {
                _title = value;
                NotifyOfPropertyChange(() => Title);
            }
        }

        public string TitleSecondary
        {
            get
            {
                return string.IsNullOrEmpty(_titleSecondary)
                    ? GraphNode != null ? GraphNode.ParameterType.Name : string.Empty
                    : $"{_titleSecondary} {TitleUnitSuffixSecondary}";
            }
            set
            {
                _titleSecondary = value;
                NotifyOfPropertyChange(() => TitleSecondary);
            }
        }

        /// <summary>
        /// Raises no notification; bindings see a new suffix only when the matching Title setter
        /// runs afterwards.
        /// </summary>
        public string TitleUnitSuffix { get => _titleUnitSuffix; set => _titleUnitSuffix = value; }
        public string TitleUnitSuffixSecondary { get => _titleUnitSuffixSecondary; set => _titleUnitSuffixSecondary = value; }

        public string TitleSeries2
        {
            get
            {
                return string.IsNullOrEmpty(_titleSeries2)
                    ? GraphNode != null ? GraphNode.ParameterType.Name : string.Empty
                    : $"{_titleSeries2} {TitleUnitSuffixSeries2}";
            }
            set
            {
                _titleSeries2 = value;
                NotifyOfPropertyChange(() => TitleSeries2);
            }
        }
        public string TitleSecondarySeries2
        {
            get
            {
                return string.IsNullOrEmpty(_titleSecondarySeries2)
                    ? GraphNode != null ? GraphNode.ParameterType.Name : string.Empty
                    : $"{_titleSecondarySeries2} {TitleUnitSuffixSecondarySeries2}";
            }
            set
            {
                _titleSecondarySeries2 = value;
                NotifyOfPropertyChange(() => TitleSecondarySeries2);
            }
        }
        public string TitleUnitSuffixSeries2 { get => _titleUnitSuffixSeries2; set => _titleUnitSuffixSeries2 = value; }
        public string TitleUnitSuffixSecondarySeries2 { get => _titleUnitSuffixSecondarySeries2; set => _titleUnitSuffixSecondarySeries2 = value; }

        /// <summary>
        /// Stored without a change notification.
        /// </summary>
        public ChartType ChartType
        {
            get => _chartType;
            set => _chartType = value;
        }
        /// <summary>
        /// Written on the chart-level instance by SetHarmonicSpectrumVerticalMaximum.
        /// </summary>
        public double HarmonicSpectrumVerticalMaximum
        {
            get => _harmonicSpectrumVerticalMaximum;
            set
            {
                _harmonicSpectrumVerticalMaximum = value;
                NotifyOfPropertyChange(() => HarmonicSpectrumVerticalMaximum);
            }
        }

        public bool IsTruncated
        {
            get => _isTruncated;
            set
            {
                _isTruncated = value;
                NotifyOfPropertyChange(() => IsTruncated);
            }
        }

        #endregion Properties

        #region Methods

        /// <summary>
        /// Builds query parameters from the new range and harmonic, copying every other field from
        /// CurrQueryParms.
        /// </summary>
        public bool SaveNewParameters(DateTime fromGraph, DateTime toGraph, decimal harmonic)
        {
            var newParms = new QueryParamsModel
            {
                FromGraph = fromGraph,
                ToGraph = toGraph,
                Harmonic = harmonic,
                BlockPeriodChecked = CurrQueryParms.BlockPeriodChecked,
                MeterPointId = CurrQueryParms.MeterPointId,
                SelectedPeriod = CurrQueryParms.SelectedPeriod,
                SelectedVariablePeriod = CurrQueryParms.SelectedVariablePeriod,
                TimePeriodChecked = CurrQueryParms.TimePeriodChecked
            };

            // Equality is decided by QueryParamsModel.Equals; an unchanged query returns false so
            // the caller can skip reloading.
            if (newParms.Equals(CurrQueryParms)) 
                return false;
            if (CurrQueryParms == null) 
                CurrQueryParms = newParms;
            return true;
        }


        /// <summary>
        /// MemberwiseClone copies references, so the clone shares every reference field with the
        /// original (color tables, data series, scalers, axes, the SelectedEvent delegate); only
        /// Children is rebuilt.
        /// </summary>
        public ChartModel Copy()
        {
            var newChart = (ChartModel)this.MemberwiseClone();
            // Copies each child recursively and points its Parent at the clone; the
            // BindableCollection constructor enumerates the lazy Select, so each copy is made
            // once.
            var children = newChart.Children.Select(
                c =>
                {
                    var model = c.Copy();
                    model.Parent = newChart;
                    return model;
                });
            newChart.Children = new BindableCollection<ChartModel>(children);
            return newChart;
        }

        /// <summary>
        /// Returns this series' brush and stroke thickness, reusing an assigned color when one
        /// exists. Parent and GraphNode must be non-null, and Parent's palettes must already be
        /// filled.
        /// </summary>
        public Tuple<Brush, int> GetNextChannelColor()
        {
            SolidColorBrush solidBrush = null;
            // Series without a channel number get -1, which matches no palette entry and so ends
            // up with a random color.
            var channelNumber = GraphNode.ChannelNumber.HasValue ? GraphNode.ChannelNumber.Value : -1;
            // With harmonic 5 a series named V1 uses the key "V1-5", so each harmonic of one
            // parameter gets its own color entry.
            var harmonic = CurrentIsHarmonic ?$"{Name}-{CurrentHarmonicValue}": Name;

            // A key already present means this series was colored before, so it keeps the same
            // brush.
            if (Parent.UsedChannelColors.ContainsKey(harmonic))
            {
                solidBrush = Parent.UsedChannelColors[harmonic].Item2;
            }
            else
            {
                //make sure same parameter AND same channel also use the same color 
                if (Parent.UsedChannelColors.Any(c => c.Value.Item3.Parent == GraphNode.Parent && c.Value.Item1 == channelNumber && (GraphNode.IsTenMinPeriodOnly || c.Value.Item3.IsTenMinPeriodOnly)))
                {
                    // Reuses the brush of the first entry with the same parent node and channel;
                    // no new key is recorded, so RemoveChannelColor for this series finds nothing
                    // to remove.
                    solidBrush = Parent.UsedChannelColors
                        .First(c => c.Value.Item3.Parent == GraphNode.Parent && c.Value.Item1 == channelNumber)
                        .Value.Item2;
                }
                else
                {

                    // Copies the channel's palette entries so used ones can be dropped without
                    // touching the shared palette.
                    var colors = Parent.ChannelColorPallete.Where(c => c.Item1 == channelNumber).ToList();
                    // Drops each palette entry whose brush instance is already in use; brushes are
                    // compared by reference, which works because used entries hold the same
                    // objects taken from the palette.
                    foreach (var usedColor in Parent.UsedChannelColors)
                    {
                        var color = colors.FirstOrDefault(p => p.Item2 == usedColor.Value.Item2);
                        if (color != null)
                        {
                            colors.Remove(color);
                        }
                    }
                    // Example: on channel 2 with the first two channel-2 brushes used, the third
                    // channel-2 entry is taken.
                    if (colors.Count > 0)
                    {
                        solidBrush = colors.First().Item2;
                    }
                    else
                    {
                        // When all five channel brushes are taken, or the channel has none, a
                        // brush is picked at random from the sixteen fallback brushes, so two
                        // series may share one.
                        var rand = new Random();
                        var nextNumber = rand.Next(0, Parent.RandomColorPallete.Count);
                        solidBrush = Parent.RandomColorPallete[nextNumber];
                    }

                    // Recording the key makes later calls for the same series return this brush
                    // and keeps it out of the free list for other series.
                    Parent.UsedChannelColors.Add(harmonic, new Tuple<int, SolidColorBrush, Osprey.Common.DataContracts.GraphNode>(channelNumber, solidBrush, GraphNode));
                }
            }

            int stroke = 0;

            // Names containing "min" or "max" in any case, anywhere in the name, get stroke 3; all
            // other series get 0.
            if (Name.ToLower().Contains("min") || Name.ToLower().Contains("max"))
            {
                stroke = 3;
            }

            var results = new Tuple<Brush, int>(solidBrush, stroke);

            return results;
        }

        /// <summary>
        /// Frees this series' color so another series on the same channel can receive it; the key
        /// is built exactly as in GetNextChannelColor.
        /// </summary>
        public void RemoveChannelColor()
        {
            var searchKey = CurrentIsHarmonic ? $"{Name}-{CurrentHarmonicValue}" : Name;
            // FirstOrDefault on a dictionary yields a pair with a null key when nothing matches,
            // so this works as a presence check.
            if (!string.IsNullOrEmpty(Parent.UsedChannelColors.FirstOrDefault(c => c.Key == searchKey).Key))
            {
                Parent.UsedChannelColors.Remove(searchKey);
            }
        }

        public Dictionary<string, SolidColorBrush> TelemetryColors => _telemetryColors;
        public List<Tuple<int, SolidColorBrush>> ChannelColorPallete => _channelColorPallete;
        public Dictionary<string, Tuple<int, SolidColorBrush, Osprey.Common.DataContracts.GraphNode>> UsedChannelColors => _usedChannelColors;
        public List<SolidColorBrush> RandomColorPallete => _randomColorPallete;

        /// <summary>
        /// Gives each telemetry series, by Name, one brush from the random palette, with stroke 0.
        /// </summary>
        public Tuple<Brush, int> GetNextTelemetryChannelColor()
        {
            SolidColorBrush solidBrush = null;
            // Works on a copy so removing used colors does not alter the shared palette.
            var colors = new List<SolidColorBrush>(Parent.RandomColorPallete);

            if (!Parent.TelemetryColors.ContainsKey(Name))
            {
                var rand = new Random();
                var nextNumber = 0;

                //filter used colors
                if (Parent.TelemetryColors.Count < Parent.RandomColorPallete.Count)
                {
                    // Used colors are filtered only while some palette color is still unused. Once
                    // every palette color is taken, the full palette is used and a repeat color is
                    // possible. Colors are compared by Color value here, not by brush instance.
                    foreach (var color in Parent.TelemetryColors)
                    {
                        var c = colors.FirstOrDefault(p => p.Color == color.Value.Color);
                        if (c != null)
                        {
                            colors.Remove(c);
                        }
                    }
                }

                // Example: with 16 palette colors and 3 already used, one of the remaining 13 is
                // picked at random.
                nextNumber = rand.Next(0, colors.Count);
                solidBrush = colors[nextNumber];

                // Stored under Name, so a later call for the same name returns this brush until
                // RemoveTelemetryColor drops it.
                Parent.TelemetryColors.Add(Name, solidBrush);
            }
            else
            {
                solidBrush = Parent.TelemetryColors[Name];
            }

            var results = new Tuple<Brush, int>(solidBrush, 0);

            return results;
        }

        public void RemoveTelemetryColor()
        {
            if (Parent.TelemetryColors.ContainsKey(Name))
            {
                Parent.TelemetryColors.Remove(Name);
            }
        }



        /// <summary>
        /// Rescales the harmonic or spectrum snapshots of every child on the chart to one prefix
        /// per axis, updates titles, then recomputes the vertical maximum. GraphNode must be set on
        /// the series this is called on.
        /// </summary>
        public void ScaleHarmonicDataSeries(bool isHarmonic, bool isSpectrumBand)
        {
            // Works on the chart-level instance whether called on a series or on the chart itself.
            var parent = Parent == null ? this : Parent;

            // The calling series' axis flags decide which scaler receives this parameter type.
            if (!ShouldBeSecondary && !ShouldBeSecondaryRef)
            {
                parent.UnitsScaler.Unit = (MonitorParameterTypes)GraphNode.ParameterType.Id;
            }
            else
            {
                parent.UnitsScalerSecondary.Unit = (MonitorParameterTypes)GraphNode.ParameterType.Id;
            }

            // Types without unit prefixes skip the peak search and are shown unscaled.
            if (CanScaleParameterType((MonitorParameterTypes) GraphNode.ParameterType.Id))
            {
                var max = 0.0;
                // Harmonic and spectrum band points sit at whole positions starting at 0, other
                // spectra at half positions starting at 0.5.
                var first = isHarmonic || isSpectrumBand ? 0.0 : 0.5;
                var series = new List<DataPointModel<double, double>>();
                var numbers = new List<double>();
                // Spectrum bands use positions 0 to 124 (125 values); otherwise 64 positions are
                // used, 0 to 63 or 0.5 to 63.5.
                if (isSpectrumBand)
                {
                    for (double i = first; i < 125; i++)
                    {
                        numbers.Add(i);
                    }
                }
                else
                {
                    for (double i = first; i < 64; i++)
                    {
                        numbers.Add(i);
                    }
                }
                // The peak is taken over every child with harmonic data, whichever axis it is on.
                foreach (var child in parent.Children.Where(p => p.HarmonicDataSeries!=null && p.HarmonicDataSeries.Count > 0))
                {
                    foreach (var times in child.HarmonicDataSeries)
                    {
                        foreach (var spectrumData in times.Value.ChannelData)
                        {
                            series = new List<DataPointModel<double, double>>();
                            foreach (var number in numbers)
                            {
                                // First throws unless each channel list has a point at every
                                // expected position, so snapshots must be complete.
                                series.Add(spectrumData.Value.First(p => p.X == number));
                            }
                             
                            // Uses the signed raw maximum; with only zero or negative values the
                            // peak stays 0 and the scaler keeps its previous factor.
                            var channelMax = series.Max(c => c.YOriginal);
                            if (channelMax > max)
                            {
                                max = channelMax;
                            }
                        }
                    }
                }

                if (max > 0)
                {
                    if (!ShouldBeSecondary && !ShouldBeSecondaryRef)
                    {
                        // Only the factor and suffix are used; for a peak of 12,345 the factor
                        // becomes 1000 and the suffix "k".
                        var formattedValue = parent.UnitsScaler.FormattedValue(max);
                        // The suffix is set before the title so the Title notification already
                        // shows the new unit.
                        parent.TitleUnitSuffix =
                            $"[{parent.UnitsScaler.Suffix}{GraphNode.ParameterType.SI}]";
                        parent.Title = GraphNode.ParameterType.Name;
                        if (parent.PrimaryAxis != null)
                        {
                            // Dispatcher.Invoke runs the title update on the UI thread and waits
                            // for it, since the axis is a UI object and this method may run on
                            // another thread.
                            Application.Current.Dispatcher.Invoke(() => { parent.PrimaryAxis.Title = parent.Title; });
                        }
                    }
                    else
                    {
                        var formattedValue = parent.UnitsScalerSecondary.FormattedValue(max);
                        parent.TitleUnitSuffixSecondary =
                            $"[{parent.UnitsScalerSecondary.Suffix}{GraphNode.ParameterType.SI}]";
                        parent.TitleSecondary = GraphNode.ParameterType.Name;
                        if (parent.SecondaryAxis != null)
                        {
                            Application.Current.Dispatcher.Invoke(() =>
                            {
                                parent.SecondaryAxis.Title = parent.TitleSecondary;
                            });
                        }
                    }
                }

                // Divides every point by the scaler of its own child's axis, so primary and
                // secondary children can end up with different prefixes.
                for (int c = 0; c < parent.Children?.Count(); c++)
                {
                    var child = parent.Children[c];
                    if (child.HarmonicDataSeries == null || child.HarmonicDataSeries.Count==0)
                        continue;
                    for (int i = 0; i < child.HarmonicDataSeries?.Keys.Count; i++)
                    {
                        var time = child.HarmonicDataSeries[child.HarmonicDataSeries.Keys.ElementAt(i)];
                        for (int s = 0; s < time?.ChannelData?.Keys.Count; s++)
                        {
                            var spectrum = time.ChannelData[time.ChannelData.Keys.ElementAt(s)];
                            if (!child.ShouldBeSecondary && !child.ShouldBeSecondaryRef)
                            {
                                // Null points are skipped; ToList copies the filtered points so
                                // ForEach can update each one in place.
                                spectrum?.Where(p => p != null).ToList()
                                    .ForEach(p => { p.Y = p.YOriginal / parent.UnitsScaler.ScalingFactor; });
                            }
                            else
                            {
                                spectrum?.Where(p => p != null).ToList()
                                    .ForEach(p => { p.Y = p.YOriginal / parent.UnitsScalerSecondary.ScalingFactor; });
                            }
                        }
                    }
                }
            }
            else
            {
                // For types without prefixes, the first data series of children on the same axis
                // as the calling series is restored to raw values, and the titles get the bare SI
                // unit.
                for (int c = 0; c < parent.Children?.Count(); c++)
                {
                    var child = parent.Children[c];
                    if (child.RadDataSeries == null || child.RadDataSeries.Count==0)
                        continue;
                    // Children on the other axis are left unchanged.
                    if (!child.ShouldBeSecondary && !child.ShouldBeSecondaryRef && (!ShouldBeSecondary && !ShouldBeSecondaryRef))
                    {
                        child.RadDataSeries.Where(p => p != null).ToList()
                            .ForEach(p => p.Y = p.YOriginal);
                        parent.TitleUnitSuffix =
                            $"[{GraphNode.ParameterType.SI}]";
                        parent.Title = GraphNode.ParameterType.Name;
                        if (parent.PrimaryAxis != null)
                        {
                            Application.Current.Dispatcher.Invoke(() => { parent.PrimaryAxis.Title = parent.Title; });
                        }
                    }
                    else if ((child.ShouldBeSecondary || child.ShouldBeSecondaryRef) && (ShouldBeSecondary || ShouldBeSecondaryRef))
                    {
                        child.RadDataSeries.Where(p => p != null).ToList()
                            .ForEach(p => p.Y = p.YOriginal);
                        parent.TitleUnitSuffixSecondary =
                            $"[{GraphNode.ParameterType.SI}]";
                        parent.TitleSecondary = GraphNode.ParameterType.Name;
                        if (parent.SecondaryAxis != null)
                        {
                            Application.Current.Dispatcher.Invoke(() =>
                            {
                                parent.SecondaryAxis.Title = parent.TitleSecondary;
                            });
                        }
                    }
                }
            }

            // Runs after scaling because the maximum is taken from the scaled Y values.
            SetHarmonicSpectrumVerticalMaximum(isHarmonic, isSpectrumBand);
        }

        /// <summary>
        /// Stores on the chart-level instance the largest scaled Y at the expected positions, for
        /// use as the harmonic chart's vertical range.
        /// </summary>
        private void SetHarmonicSpectrumVerticalMaximum(bool isHarmonic, bool isSpectrumBand)
        {
            var parent = Parent == null ? this : Parent;
            double verticalMax = 0;
            // Uses the same position set as ScaleHarmonicDataSeries so points outside the plotted
            // range are ignored.
            var first = isHarmonic || isSpectrumBand ? 0.0 : 0.5;
            var numbers = new List<double>();
            if (isSpectrumBand)
            {
                for (double i = first; i < 125; i++)
                {
                    numbers.Add(i);
                }
            }
            else
            {
                for (double i = first; i < 64; i++)
                {
                    numbers.Add(i);
                }
            }

            foreach (var child in parent.Children.Where(p => p.HarmonicDataSeries != null && p.HarmonicDataSeries.Count > 0))
            {
                foreach (var times in child.HarmonicDataSeries)   
                {
                    foreach (var spectrumData in times.Value.ChannelData)
                    {
                        // Contains only filters points here, so a missing position is skipped
                        // rather than raising an error.
                        spectrumData.Value.Where(p => p != null && numbers.Contains(p.X)).ToList().ForEach(p =>
                        {
                            if (p.Y > verticalMax)
                            {
                                verticalMax = p.Y;
                            }
                        });
                    }
                }
            }
            // Starts at 0, so a chart whose values are all zero or negative gets a maximum of 0.
            parent.HarmonicSpectrumVerticalMaximum = verticalMax;
        }

        /// <summary>
        /// Rescales the first data series of every child on the chart so each axis shows one unit
        /// prefix chosen from the peak absolute value on that axis.
        /// </summary>
        public void ScaleRadDataSeries()
        {
            var parent = Parent == null ? this : Parent;
            // The calling series' axis flags select which scaler receives this parameter type.
            if (!ShouldBeSecondary && !ShouldBeSecondaryRef)
            {
                parent.UnitsScaler.Unit = (MonitorParameterTypes)GraphNode.ParameterType.Id;
            }
            else if (ShouldBeSecondary || ShouldBeSecondaryRef)
            {
                parent.UnitsScalerSecondary.Unit = (MonitorParameterTypes)GraphNode.ParameterType.Id;
            }

            // A prefixed type on a chart with no children falls to the else branch, where the full
            // reset below runs.
            if (CanScaleParameterType((MonitorParameterTypes) GraphNode.ParameterType.Id)
                && parent.Children != null && parent.Children?.Count > 0)
            {
                var max = (double)0;
                // Only children that have data take part in the peak search.
                var careAbouts = parent.Children?.Where(c => c.RadDataSeries != null && c.RadDataSeries?.Count > 0)?.ToList() ?? new List< ChartModel>();
                for (int j = 0; j < careAbouts.Count(); j++)
                {
                    var child = careAbouts[j];
                    if (child != null)
                    {

                        // Uses absolute values, so a peak of -410,000 counts as 410,000.
                        var childMax = child.RadDataSeries?.Where(g => g != null)
                            .Max(g => Math.Abs(g.YOriginal));
                        // Only children on the same axis as the calling series count. Example:
                        // primary children peaking at 230,000 and -410,000 give 410,000, factor
                        // 1000 and suffix "k".
                        if (childMax > max && (((ShouldBeSecondary || ShouldBeSecondaryRef) &&
                                                (child.ShouldBeSecondary || child.ShouldBeSecondaryRef))
                                               || (!ShouldBeSecondary && !ShouldBeSecondaryRef &&
                                                   (!child.ShouldBeSecondary && !child.ShouldBeSecondaryRef))))
                        {
                            max = (double)childMax;
                        }
                    }
                }

                // A peak of 0 leaves the scaler's previous factor and suffix in place.
                if (max > 0)
                {
                    if (!ShouldBeSecondary && !ShouldBeSecondaryRef)
                    {
                        // Only the factor and suffix left on the scaler are used.
                        var formattedValue = parent.UnitsScaler.FormattedValue(max);
                        parent.TitleUnitSuffix =
                            $"[{parent.UnitsScaler.Suffix}{GraphNode.ParameterType.SI}]";
                        parent.Title = GraphNode.ParameterType.Name;
                        if (parent.PrimaryAxis != null)
                        {
                            Application.Current.Dispatcher.Invoke(() => { parent.PrimaryAxis.Title = parent.Title; });
                        }
                    }
                    else if (ShouldBeSecondary || ShouldBeSecondaryRef)
                    {
                        var formattedValue = parent.UnitsScalerSecondary.FormattedValue(max);
                        parent.TitleUnitSuffixSecondary =
                            $"[{parent.UnitsScalerSecondary.Suffix}{GraphNode.ParameterType.SI}]";
                        parent.TitleSecondary = GraphNode.ParameterType.Name;
                        if (parent.SecondaryAxis != null)
                        {
                            Application.Current.Dispatcher.Invoke(() =>
                            {
                                parent.SecondaryAxis.Title = parent.TitleSecondary;
                            });
                        }
                    }
                }

                // Every child is rescaled with its own axis's scaler, so the other axis keeps
                // whatever factor it last had.
                for (int c = 0; c < parent.Children?.Count(); c++)
                {
                    var child = parent.Children[c];
                    if (child.RadDataSeries == null || child.RadDataSeries.Count==0)
                        continue;
                    if (!child.ShouldBeSecondary && !child.ShouldBeSecondaryRef)
                    {
                        child.RadDataSeries?.Where(p => p != null).ToList()
                            .ForEach(p => p.Y = p.YOriginal / parent.UnitsScaler.ScalingFactor);
                    }
                    else if (child.ShouldBeSecondary || child.ShouldBeSecondaryRef)
                    {
                        child.RadDataSeries?.Where(p => p != null).ToList()
                            .ForEach(p => p.Y = p.YOriginal / parent.UnitsScalerSecondary.ScalingFactor);
                    }
                }
            }
            else
            {
                // Types without prefixes are shown raw: children on the calling series' axis get Y
                // restored and that axis's scaler goes back to factor 1 with no suffix.
                for (int c = 0; c < parent.Children?.Count(); c++)
                {
                    var child = parent.Children[c];
                    if (child.RadDataSeries == null || child.RadDataSeries.Count==0)
                        continue;
                    if (!child.ShouldBeSecondary && !child.ShouldBeSecondaryRef && (!ShouldBeSecondary && !ShouldBeSecondaryRef))
                    {
                        child.RadDataSeries?.Where(p => p != null).ToList()
                            .ForEach(p => p.Y = p.YOriginal);
                        // Resetting the scaler keeps a later view of its factor and suffix
                        // consistent with the unscaled values.
                        parent.UnitsScaler.Suffix = null;
                        parent.UnitsScaler.ScalingFactor = 1;
                        parent.TitleUnitSuffix = $"[{GraphNode.ParameterType.SI}]";
                        parent.Title = GraphNode.ParameterType.Name;
                        if (parent.PrimaryAxis != null)
                        {
                            Application.Current.Dispatcher.Invoke(() => { parent.PrimaryAxis.Title = parent.Title; });
                        }
                    }
                    else if ((child.ShouldBeSecondary || child.ShouldBeSecondaryRef) && (ShouldBeSecondary || ShouldBeSecondaryRef))
                    {
                        child.RadDataSeries?.Where(p => p != null).ToList()
                            .ForEach(p => p.Y = p.YOriginal);
                        parent.UnitsScalerSecondary.Suffix = null;
                        parent.UnitsScalerSecondary.ScalingFactor = 1;
                        parent.TitleUnitSuffixSecondary =
                            $"[{GraphNode.ParameterType.SI}]";
                        parent.TitleSecondary = GraphNode.ParameterType.Name;
                        if (parent.SecondaryAxis != null)
                        {
                            Application.Current.Dispatcher.Invoke(() =>
                            {
                                parent.SecondaryAxis.Title = parent.TitleSecondary;
                            });
                        }
                    }
                }

                // Clears every scaler and title once the chart has no series. A null Children
                // yields a null count, which compares false, so no reset runs then.
                if (parent.Children?.Count <= 0)
                {
                    parent.UnitsScaler.Suffix = null;
                    parent.UnitsScaler.ScalingFactor = 1;
                    parent.TitleUnitSuffix = null;
                    parent.Title = null;
                    parent.UnitsScalerSecondary.Suffix = null;
                    parent.UnitsScalerSecondary.ScalingFactor = 1;
                    parent.TitleUnitSuffixSecondary = null;
                    parent.TitleSecondary = null;
                    parent.UnitsScalerSeries2.Suffix = null;
                    parent.UnitsScalerSeries2.ScalingFactor = 1;
                    parent.TitleUnitSuffixSeries2 = null;
                    parent.TitleSeries2 = null;
                    parent.UnitsScalerSecondarySeries2.Suffix = null;
                    parent.UnitsScalerSecondarySeries2.ScalingFactor = 1;
                    parent.TitleUnitSuffixSecondarySeries2 = null;
                    parent.TitleSecondarySeries2 = null;
                }
            }

        }

        /// <summary>
        /// Same procedure as ScaleRadDataSeries for the second data series, using the two Series2
        /// scalers and PrimaryAxis2 or SecondaryAxis2.
        /// </summary>
        public void ScaleRadDataSeries2()
        {
            var parent = Parent == null ? this : Parent;
            if (!ShouldBeSecondary && !ShouldBeSecondaryRef)
            {
                parent.UnitsScalerSeries2.Unit = (MonitorParameterTypes)GraphNode.ParameterType.Id;
            }
            else
            {
                parent.UnitsScalerSecondarySeries2.Unit = (MonitorParameterTypes)GraphNode.ParameterType.Id;
            }

            if (CanScaleParameterType((MonitorParameterTypes) GraphNode.ParameterType.Id))
            {
                var max = (double) 0;
                // Lists children whose second series has points; the list is null when Children is
                // null.
                var careAbouts = parent.Children?.Where(c => c.RadDataSeries2?.Count > 0)?.ToList();
                // A null list makes the comparison false, so the loop body does not run.
                for (int j = 0; j < careAbouts?.Count(); j++)
                {
                    var child = careAbouts[j];
                    if (child != null)
                    {

                        var childMax = child.RadDataSeries2?.Where(g => g != null)
                            .Max(g => Math.Abs(g.YOriginal));
                        // As for the first series, only children on the calling series' axis
                        // contribute to the peak.
                        if (childMax > max && (((ShouldBeSecondary || ShouldBeSecondaryRef) &&
                                                (child.ShouldBeSecondary || child.ShouldBeSecondaryRef))
                                               || (!ShouldBeSecondary && !ShouldBeSecondaryRef &&
                                                   (!child.ShouldBeSecondary && !child.ShouldBeSecondaryRef))))
                        {
                            max = (double)childMax;
                        }
                    }
                }

                if (max > 0)
                {
                    if (!ShouldBeSecondary && !ShouldBeSecondaryRef)
                    {
                        var formattedValue = parent.UnitsScalerSeries2.FormattedValue(max);
                        parent.TitleUnitSuffixSeries2 =
                            $"[{parent.UnitsScalerSeries2.Suffix}{GraphNode.ParameterType.SI}]";
                        parent.TitleSeries2 = GraphNode.ParameterType.Name;
                        if (parent.PrimaryAxis2 != null)
                        {
                            Application.Current.Dispatcher.Invoke(() =>
                            {
                                parent.PrimaryAxis2.Title = parent.TitleSeries2;
                            });
                        }
                    }
                    else
                    {
                        var formattedValue = parent.UnitsScalerSecondarySeries2.FormattedValue(max);
                        parent.TitleUnitSuffixSecondarySeries2 =
                            $"[{parent.UnitsScalerSecondarySeries2.Suffix}{GraphNode.ParameterType.SI}]";
                        parent.TitleSecondarySeries2 = GraphNode.ParameterType.Name;
                        if (parent.SecondaryAxis2 != null)
                        {
                            Application.Current.Dispatcher.Invoke(() =>
                            {
                                parent.SecondaryAxis2.Title = parent.TitleSecondarySeries2;
                            });
                        }
                    }
                }

                // Divides each child's second series by the Series2 scaler of its own axis.
                for (int c = 0; c < parent.Children?.Count(); c++)
                {
                    var child = parent.Children[c];
                    if (child.RadDataSeries2 == null || child.RadDataSeries2.Count==0)
                        continue;
                    if (!child.ShouldBeSecondary && !child.ShouldBeSecondaryRef)
                    {
                        child.RadDataSeries2?.Where(p => p != null).ToList()
                            .ForEach(p => p.Y = p.YOriginal / parent.UnitsScalerSeries2.ScalingFactor);
                    }
                    else
                    {
                        child.RadDataSeries2?.Where(p => p != null).ToList()
                            .ForEach(p => p.Y = p.YOriginal / parent.UnitsScalerSecondarySeries2.ScalingFactor);
                    }
                }
            }
            else
            {
                // For types without prefixes, restores raw values and bare SI titles for children
                // on the same axis as the calling series.
                for (int c = 0; c < parent.Children?.Count(); c++)
                {
                    var child = parent.Children[c];
                    if (child.RadDataSeries2 == null || child.RadDataSeries2.Count==0)
                        continue;
                    if (!child.ShouldBeSecondary && !child.ShouldBeSecondaryRef && (!ShouldBeSecondary && !ShouldBeSecondaryRef))
                    {
                        child.RadDataSeries2?.Where(p => p != null).ToList()
                            .ForEach(p => p.Y = p.YOriginal);
                        parent.TitleUnitSuffixSeries2 =
                            $"[{GraphNode.ParameterType.SI}]";
                        parent.TitleSeries2 = GraphNode.ParameterType.Name;
                        if (parent.PrimaryAxis2 != null)
                        {
                            Application.Current.Dispatcher.Invoke(() =>
                            {
                                parent.PrimaryAxis2.Title = parent.TitleSeries2;
                            });
                        }
                    }
                    else if ((child.ShouldBeSecondary || child.ShouldBeSecondaryRef) && (ShouldBeSecondary || ShouldBeSecondaryRef))
                    {
                        child.RadDataSeries2?.Where(p => p != null).ToList()
                            .ForEach(p => p.Y = p.YOriginal);
                        parent.TitleUnitSuffixSecondarySeries2 =
                            $"[{GraphNode.ParameterType.SI}]";
                        parent.TitleSecondarySeries2 = GraphNode.ParameterType.Name;
                        if (parent.SecondaryAxis2 != null)
                        {
                            Application.Current.Dispatcher.Invoke(() =>
                            {
                                parent.SecondaryAxis2.Title = parent.TitleSecondarySeries2;
                            });
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Decides which parameter types get unit prefixes; types such as frequency, percentage,
        /// angle and power factor are always shown raw.
        /// </summary>
        private bool CanScaleParameterType(MonitorParameterTypes parameterType)
        {
            switch (parameterType)
            {
                case MonitorParameterTypes.Frequency:
                case MonitorParameterTypes.Percentage:
                case MonitorParameterTypes.Unitless:
                case MonitorParameterTypes.Temperature:
                case MonitorParameterTypes.Unknown:
                case MonitorParameterTypes.Angle:
                case MonitorParameterTypes.PowerFactor:
                    return false;
                case MonitorParameterTypes.ApparentPower:
                case MonitorParameterTypes.ChargeCapacity:
                case MonitorParameterTypes.ReactivePower:
                case MonitorParameterTypes.Voltage:
                case MonitorParameterTypes.Current:
                case MonitorParameterTypes.Flicker:
                case MonitorParameterTypes.RealPower:
                case MonitorParameterTypes.InformationRate:
                case MonitorParameterTypes.Energy:
                case MonitorParameterTypes.VoltAmpereHour:
                case MonitorParameterTypes.VAReactiveHour:
                    return true;
                // Any type not listed above is also shown raw.
                default:
                    return false;
            }
        }

        /// <summary>
        /// Keeps axis assignment and units consistent after series are added, removed, moved or
        /// replaced.
        /// </summary>
        private void Children_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Runs only while at least one series remains; Reset actions match neither branch.
            if ((e.Action == NotifyCollectionChangedAction.Move ||
                 e.Action == NotifyCollectionChangedAction.Replace ||
                 e.Action == NotifyCollectionChangedAction.Add ||
                 e.Action == NotifyCollectionChangedAction.Remove) &&
                Children.Any())
            {
                // Rescales both data series from the first primary series, which rescales all
                // children on every axis with the primary axis's peak.
                var primary = Children.FirstOrDefault(c => c.ShouldBePrimary || c.ShouldBePrimaryRef);
                primary?.ScaleRadDataSeries();
                primary?.ScaleRadDataSeries2();

                if (primary == null)
                {
                    // With no primary series left, the first secondary series is promoted to
                    // primary so the primary axis is never empty while a secondary exists.
                    var secondary = Children.FirstOrDefault(c => c.ShouldBeSecondary || c.ShouldBeSecondaryRef);
                    if (secondary != null)
                    {
                        // All four flags are set so the promoted series matches no secondary test.
                        secondary.ShouldBePrimary = true;
                        secondary.ShouldBePrimaryRef = false;
                        secondary.ShouldBeSecondary = false;
                        secondary.ShouldBeSecondaryRef = false;

                        var oldSecondary = Children.FirstOrDefault(c => c.ShouldBeSecondary || c.ShouldBeSecondaryRef);
                        // Each pass clears the secondary flags of one series, so the search ends
                        // once no secondary remains; these series move to the primary axis as
                        // reference series.
                        while (oldSecondary != null)
                        {
                            oldSecondary.ShouldBePrimary = false;
                            oldSecondary.ShouldBePrimaryRef = true;
                            oldSecondary.ShouldBeSecondary = false;
                            oldSecondary.ShouldBeSecondaryRef = false;
                            oldSecondary =Children.FirstOrDefault(c => c.ShouldBeSecondary || c.ShouldBeSecondaryRef);
                        }

                        // Rescaling runs from the promoted series, now primary, so units are
                        // computed for the primary scalers.
                        secondary?.ScaleRadDataSeries();
                        secondary?.ScaleRadDataSeries2();
                    }
                }
                else
                {
                    // When a primary series exists, the secondary axis is rescaled too, so both
                    // axes pick up the change.
                    var secondary = Children.FirstOrDefault(c => c.ShouldBeSecondary || c.ShouldBeSecondaryRef);
                    secondary?.ScaleRadDataSeries();
                    secondary?.ScaleRadDataSeries2();
                }
            }
            else if (e.Action == NotifyCollectionChangedAction.Remove)
            {
                // Reached only for a Remove that left the collection empty; all scalers and titles
                // return to their initial state.
                if (!Children.Any())
                {
                    UnitsScaler.Suffix = null;
                    UnitsScaler.ScalingFactor = 1;
                    TitleUnitSuffix = null;
                    Title = null;
                    UnitsScalerSecondary.Suffix = null;
                    UnitsScalerSecondary.ScalingFactor = 1;
                    TitleUnitSuffixSecondary = null;
                    TitleSecondary = null;
                    UnitsScalerSeries2.Suffix = null;
                    UnitsScalerSeries2.ScalingFactor = 1;
                    TitleUnitSuffixSeries2 = null;
                    TitleSeries2 = null;
                    UnitsScalerSecondarySeries2.Suffix = null;
                    UnitsScalerSecondarySeries2.ScalingFactor = 1;
                    TitleUnitSuffixSecondarySeries2 = null;
                    TitleSecondarySeries2 = null;
                }
            }
        }
        #endregion Methods
    }
}
