/*
 * Models a tree of charts in which a parent chart owns the shared state and each child holds one
 * parameter's data series. The shared state covers the colour palettes, the used-colour
 * dictionaries, the unit scaler, the title and a lock object. Children call back into Parent to
 * get or release line colours and to rescale every sibling's Y values to a common unit prefix.
 * Setting RadDataSeries or RadDataSeries2 on a child, or adding a child to a parent, recomputes
 * the largest value across all siblings. That value picks a scaling factor and suffix, which then
 * drive the parent's Title. The palettes exist only on a chart whose IsChart was set to true, so
 * children must have such a Parent before asking for colours.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Windows.Controls;
using Caliburn.Micro;
using Osprey.Common.DataContracts;
using Osprey.Light.Client.Features.Graphs.Enums;
using Telerik.Windows.Controls.ColorEditor;
using System.Windows.Media;
using System.Collections.Specialized;
using Osprey.Light.Client.Features.Graphs.Converters;
using Osprey.Common.Log;
using System.Threading;

namespace Osprey.Light.Client.Features.Graphs.Models
{
    public class ChartModel : Caliburn.Micro.PropertyChangedBase
    {
        #region Classes
        public class ChannelColorGroup
        {
            public bool Used;
            public int Number;
        }

        public class SelectionEventArgs : EventArgs
        {
            /// <summary>
            /// Carries the new IsSelected value when the IsSelected setter raises SelectedEvent.
            /// </summary>
            public bool IsSelected;
        }

		/// <summary>
		/// Picks a unit prefix for a value so charted numbers stay readable. FormattedValue stores
		/// the chosen divisor in ScalingFactor and the matching prefix in Suffix; the scale methods
		/// read both afterwards.
		/// </summary>
		public class GraphUnitScaler
		{
            #region Fields
            /// <summary>
            /// Position 3 is the unprefixed entry, so a power-of-1000 exponent n maps to index n +
            /// 3, from -3 up to 8.
            /// </summary>
            private readonly string[] _suffixList = new string[] { "n", "u", "m", "", "k", "M", "G", "T", "P", "E", "Z", "Y" }; //Base 10 numbers: 1000^(-3), 1000^(-2), 1000^(-1), 1000^0 ... 1000^1, 1000^2 ...
            private string _suffix;
            private double _scalingFactor = 1.0;
            #endregion Fields

            #region properties
            public MonitorParameterTypes Unit { get; set; }

			public List<string> SuffixList
			{
				// ToList builds a new list on each call, so callers cannot change the prefixes
				// used by FormattedValue.
				get { return _suffixList.ToList(); }
			}

			public string Suffix
			{
				get { return _suffix; }
				set { _suffix = value; }
			}

			public double ScalingFactor
			{
				get { return _scalingFactor; }
				set { _scalingFactor = value; }
			}

			#endregion properties

			/// <summary>
			/// Sets ScalingFactor and Suffix as side effects; the callers in this class read those
			/// and ignore the return value. Those callers pass only a positive maximum.
			/// </summary>
			public double FormattedValue(double value)
			{
				var formattedValue = 0.0;

				// Bytes are grouped in powers of 1024 but reuse the same prefix letters. For
				// example, 3,000,000 gives floor(log1024) = 2, a factor of 1,048,576, a result of
				// about 2.86 and suffix index 5, which is "M".
				if (Unit == MonitorParameterTypes.Bytes) //Special case, bytes is in base 2
				{
					// The bytes branch works on the absolute value, so it returns a non-negative
					// result even for a negative input.
					var value2 = Math.Abs(Convert.ToDouble(value));
					var index = Convert.ToInt32(Math.Floor(Math.Log(value2, 1024)));
					ScalingFactor = Math.Pow(1024, index);
					formattedValue = value2 / ScalingFactor;
					Suffix = _suffixList[index + 3];
				}
				else
				{
					var value2 = Convert.ToDouble(value);
					// Rounds the decimal exponent down to a multiple of 3. For example, 0.0025 has
					// a log10 of about -2.6, which gives -0.87 after dividing by 3, a floor of -1
					// and a power of -3. That makes a factor of 0.001, a result of 2.5 and suffix
					// "m". An input of 45,000 gives a power of 3 and 45 "k". Zero is special-cased
					// because Log10(0) is negative infinity.
					var power = (value2 == 0) ? 0 : (int)(Math.Floor(Math.Log10(Math.Abs(value2)) / 3.0) * 3);
					ScalingFactor = Math.Pow(10, power);
					formattedValue = value2 / ScalingFactor;
					// The power is always a multiple of 3, so this integer division is exact; for
					// example, power 6 gives index 5, which is "M".
					var index = ((power / 3) + 3);
					Suffix = _suffixList[index];
				}
				return formattedValue;
			}
		}

		/// <summary>
		/// Holds one timestamp's harmonic spectrum; the key is the channel number and the value is
		/// that channel's points, with X as the harmonic order.
		/// </summary>
		public class HarmonicSpectrumData
		{
			private Dictionary<int, List<DataPointModel<double, double>>> _channelData = new Dictionary<int, List<DataPointModel<double, double>>>();

			public Dictionary<int, List<DataPointModel<double, double>>> ChannelData
			{
				get { return _channelData; }
				set { _channelData = value; }
			}
		}
        #endregion Classes

        #region Private Fields
        /// <summary>
        /// Child charts whose series share this chart's scaler, palettes and title; an Add to this
        /// collection triggers rescaling in Children_CollectionChanged.
        /// </summary>
        private BindableCollection<ChartModel> _children = new BindableCollection<ChartModel>();
        private bool _isExpanded = true;
        private string _name;
        private string _templateName;
        private GraphNode _paramDesc;
        private bool _isSelected;
        private GraphMode _graphMode;
        /// <summary>
        /// The primary series; its setter rescales it together with the same series on every
        /// sibling.
        /// </summary>
        private List<DataPointModel<IComparable, double>> _radDataSeries;
        private List<DataPointModel<IComparable, double>> _radDataSeries2;
        /// <summary>
        /// Each entry pairs a channel number (1 to 4) with a brush; it is filled by
        /// CreateChannelColorPallete when IsChart becomes true.
        /// </summary>
        private List<Tuple<int, SolidColorBrush>> _channelColorPallete = new List<Tuple<int, SolidColorBrush>>();
        private List<SolidColorBrush> _randomColorPallete = new List<SolidColorBrush>();
        /// <summary>
        /// The key is the chart Name, or "Name-harmonic" for harmonic charts. The value records the
        /// channel number, the assigned brush and the GraphNode, so siblings can share or avoid
        /// colours.
        /// </summary>
        private Dictionary<string, Tuple<int, SolidColorBrush, GraphNode>> _usedChannelColors = new Dictionary<string, Tuple<int, SolidColorBrush, GraphNode>>();
		/// <summary>
		/// Maps a telemetry chart's Name to its brush; it is used only through the parent by
		/// GetNextTelemetryChannelColor and RemoveTelemetryColor.
		/// </summary>
		private Dictionary<string, SolidColorBrush> _telemetryColors = new Dictionary<string, SolidColorBrush>();
        /// <summary>
        /// Maps each timestamp to a spectrum; ScaleHarmonicDataSeries rescales every entry of every
        /// child in place.
        /// </summary>
        private Dictionary<DateTime, HarmonicSpectrumData> _harmonicDataSeries = new Dictionary<DateTime, HarmonicSpectrumData>();
        /// <summary>
        /// On a parent chart this one instance serves all children; the scale methods always read
        /// the scaler of Parent, or of this chart when it has no Parent.
        /// </summary>
        private GraphUnitScaler _unitsScaler;
        private string _title;
        private ChartType _chartType;
        private bool _isChart;
        private HarmonicToStringConverter _harmonicToStringConverter = new HarmonicToStringConverter();
        private double _harmonicSpectrumVerticalMaximum;
        private bool _isTruncated;
		private PhasorModel _currentPhasorModel;
        /// <summary>
        /// Holds text such as "[kV]" that the Title getter appends; it is set by the scale methods
        /// before they set Title.
        /// </summary>
        private string _titleUnitSuffix;
        #endregion Private Fields

        #region Public Members
        /// <summary>
        /// Starts with an empty delegate so IsSelected can raise the event without a null check
        /// when nobody has subscribed.
        /// </summary>
        public EventHandler<SelectionEventArgs> SelectedEvent = delegate {};
        /// <summary>
        /// The parent's instance guards UsedChannelColors in GetNextChannelColor and
        /// RemoveChannelColor, and guards the Y rewrite in ScaleRadDataSeries.
        /// </summary>
        public readonly object Object = new object();
        public volatile Thread WorkerThread;
        /// <summary>
        /// Holds the last accepted query; SaveNewParameters replaces it only when the requested
        /// range or harmonic differs.
        /// </summary>
        public QueryParamsModel CurrQueryParms;
        #endregion Public Members

        #region ctor
        public ChartModel(GraphMode graphMode, ChartType chartType)
        {
            _graphMode = graphMode;
            _unitsScaler = new GraphUnitScaler();
            // Subscribes before any child can be added, so every Add triggers a rescale of both
            // series.
            Children.CollectionChanged += Children_CollectionChanged;
            ChartType = chartType;
        }
        #endregion ctor

		#region Private Methods
        /// <summary>
        /// Fills the fallback palette used when a channel has no free dedicated colour, and also
        /// for telemetry charts. It appends rather than replaces, so each true assignment to
        /// IsChart adds another 16 brushes.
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
        /// Gives channels 1 to 4 five shades each; any other channel number, including the -1 used
        /// for a node without a channel, has no entries here and falls back to the random palette.
        /// </summary>
        private void CreateChannelColorPallete()
        {
            ChannelColorPallete.Add(new Tuple<int, SolidColorBrush>(1, new SolidColorBrush(ColorConverter.ColorFromString("#FFFF0000"))));
            ChannelColorPallete.Add(new Tuple<int, SolidColorBrush>(1, new SolidColorBrush(ColorConverter.ColorFromString("#FFFFA4A4"))));
            ChannelColorPallete.Add(new Tuple<int, SolidColorBrush>(1, new SolidColorBrush(ColorConverter.ColorFromString("#FFFF7070"))));
            ChannelColorPallete.Add(new Tuple<int, SolidColorBrush>(1, new SolidColorBrush(ColorConverter.ColorFromString("#FFD90000"))));
            ChannelColorPallete.Add(new Tuple<int, SolidColorBrush>(1, new SolidColorBrush(ColorConverter.ColorFromString("#FFA70000"))));
            ChannelColorPallete.Add(new Tuple<int, SolidColorBrush>(2, new SolidColorBrush(ColorConverter.ColorFromString("#FF00FF00"))));
            ChannelColorPallete.Add(new Tuple<int, SolidColorBrush>(2, new SolidColorBrush(ColorConverter.ColorFromString("#FFA4FFA4"))));
            ChannelColorPallete.Add(new Tuple<int, SolidColorBrush>(2, new SolidColorBrush(ColorConverter.ColorFromString("#FF70FF70"))));
            ChannelColorPallete.Add(new Tuple<int, SolidColorBrush>(2, new SolidColorBrush(ColorConverter.ColorFromString("#FF00AD00"))));
            ChannelColorPallete.Add(new Tuple<int, SolidColorBrush>(2, new SolidColorBrush(ColorConverter.ColorFromString("#FF008500"))));
            ChannelColorPallete.Add(new Tuple<int, SolidColorBrush>(3, new SolidColorBrush(ColorConverter.ColorFromString("#FF0000FF"))));
            ChannelColorPallete.Add(new Tuple<int, SolidColorBrush>(3, new SolidColorBrush(ColorConverter.ColorFromString("#FF7F7FFF"))));
            ChannelColorPallete.Add(new Tuple<int, SolidColorBrush>(3, new SolidColorBrush(ColorConverter.ColorFromString("#FF5757FF"))));
            ChannelColorPallete.Add(new Tuple<int, SolidColorBrush>(3, new SolidColorBrush(ColorConverter.ColorFromString("#FF000071"))));
            ChannelColorPallete.Add(new Tuple<int, SolidColorBrush>(3, new SolidColorBrush(ColorConverter.ColorFromString("#FF00004D"))));
            ChannelColorPallete.Add(new Tuple<int, SolidColorBrush>(4, new SolidColorBrush(ColorConverter.ColorFromString("#FF767676"))));
            ChannelColorPallete.Add(new Tuple<int, SolidColorBrush>(4, new SolidColorBrush(ColorConverter.ColorFromString("#FFd2d2d2"))));
            ChannelColorPallete.Add(new Tuple<int, SolidColorBrush>(4, new SolidColorBrush(ColorConverter.ColorFromString("#FFa2a2a2"))));
            ChannelColorPallete.Add(new Tuple<int, SolidColorBrush>(4, new SolidColorBrush(ColorConverter.ColorFromString("#FF424242"))));
            ChannelColorPallete.Add(new Tuple<int, SolidColorBrush>(4, new SolidColorBrush(ColorConverter.ColorFromString("#FF040404"))));
        }
		#endregion

		#region public properties
		public string Name
        {
            get { return _name; }
            set {
                _name = value;
                NotifyOfPropertyChange(() => Name);
                // TemplateName falls back to Name for a chart that is not a template, so views
                // bound to it must refresh as well.
                NotifyOfPropertyChange(() => TemplateName);
            }
        }

        public string TemplateName {
            get
            {
                if(IsTemplate)
                {
                    return _templateName;
                }
                else
                {
                    return _name;
                }
            }
            set
            {
                _templateName = value;
                NotifyOfPropertyChange(() => TemplateName);
                // Setting a template name flips IsTemplate, so from then on the getter returns
                // _templateName instead of Name; IsTemplate itself raises no change notification.
                IsTemplate = true;
            }
        }

        public BindableCollection<ChartModel> Children
        {
            get { return _children; }
            set
            {
                _children = value;
                NotifyOfPropertyChange(() => Children);
            }
        }

        public bool IsExpanded
        {
            get { return _isExpanded; }
            set
            {
                _isExpanded = value;
                NotifyOfPropertyChange(() => IsExpanded);
            }
        }

        public GraphNode GraphNode
        {
            get { return _paramDesc; }
            set
            {
                _paramDesc = value;
                NotifyOfPropertyChange(() => GraphNode);
            }
        }

        public bool IsChart
        {
            get { return _isChart; }
            set
            {
                _isChart = value;
                // Only charts that act as parents need palettes; children always read the palettes
                // of their Parent.
                if(_isChart)
                {
                    CreateChannelColorPallete();
                    CreateRandomColorPallete();
                }
            }
        }

        public ChartModel Parent { get; set; }
        public bool IsEditable { get; set; }
        public bool IsTemplate { get; set; }

        public bool IsSelected
        {
            get { return _isSelected; }
            set
            {
                _isSelected = value;
                NotifyOfPropertyChange(() => IsSelected);
                // The event fires after the property notification, and it fires on every
                // assignment, even if the value is unchanged.
                SelectedEvent(this, new SelectionEventArgs {IsSelected = IsSelected});
            }
        }

        public decimal CurrentHarmonicValue { get; set; }
		public string CurrentHarmonicValueFormatted
		{
			// Formats with the harmonic converter, passing null for the target type, parameter and
			// culture.
			get { return _harmonicToStringConverter.Convert(CurrentHarmonicValue, null, null, null).ToString(); }
		}
        public bool CurrentIsHarmonic { get; set; }
		public MeterPoint CurrentMeterPoint { get; set; }
        public Meter CurrentMeter { get; set; }

        public List<DataPointModel<IComparable, double>> RadDataSeries
        {
            get { return _radDataSeries; }
            set
            {
                _radDataSeries = value;
                // Rescales before notifying, so a bound view sees Y values already divided by the
                // shared factor. GraphNode must be set first, because scaling reads its parameter
                // type.
                ScaleRadDataSeries();
                NotifyOfPropertyChange(() => RadDataSeries);
            }
        }

        public List<DataPointModel<IComparable, double>> RadDataSeries2
        {
            get { return _radDataSeries2; }
            set
            {
                _radDataSeries2 = value;
                // Follows the same order as RadDataSeries: rescale the siblings' second series
                // first, then notify.
                ScaleRadDataSeries2();
                NotifyOfPropertyChange(() => RadDataSeries2);
            }
        }

        public Dictionary<DateTime, HarmonicSpectrumData> HarmonicDataSeries
        {
            get { return _harmonicDataSeries; }
            set
            {
                _harmonicDataSeries = value;
                NotifyOfPropertyChange(() => HarmonicDataSeries);
            }
        }

		public PhasorModel CurrentPhasor
		{
			get { return _currentPhasorModel; }

			set
			{
				_currentPhasorModel = value;
				NotifyOfPropertyChange(() => CurrentPhasor);
			}
		}

		public GraphUnitScaler UnitsScaler
		{
			get { return _unitsScaler; }
			set { _unitsScaler = value; }
		}

		public string Title
		{
			get
			{
				// With no explicit title, the parameter type name is shown without any unit
				// suffix; with no GraphNode either, the title is empty.
				if (string.IsNullOrEmpty(_title))
				{
					if (GraphNode != null)
					{
						return GraphNode.ParameterType.Name;
					}
					else
					{
						return string.Empty;
					}
				}
				else
				{
					// For example, "Voltage" with a suffix of "[kV]" gives "Voltage [kV]". A null
					// suffix leaves a trailing space.
					return string.Format("{0} {1}", _title, TitleUnitSuffix);
				}
			}
            set
            {
                _title = value;
                NotifyOfPropertyChange(() => Title);
            }
		}

        public string TitleUnitSuffix
        {
            get { return _titleUnitSuffix; }
            // This setter raises no notification; callers set it before Title so Title's
            // notification carries the new suffix.
            set { _titleUnitSuffix = value; }
        }

		public ChartType ChartType
		{
			get { return _chartType; }
			set { _chartType = value; }
		}

        public double HarmonicSpectrumVerticalMaximum
        {
            get { return _harmonicSpectrumVerticalMaximum; }
            set { _harmonicSpectrumVerticalMaximum = value;
            NotifyOfPropertyChange(()=>HarmonicSpectrumVerticalMaximum);
            
            }
        }

        public bool IsTruncated
        {
            get { return _isTruncated; }
            set { _isTruncated = value;
            NotifyOfPropertyChange(()=>IsTruncated);
            }
        }

        #endregion properties

        #region public methods

        /// <summary>
        /// Checks the Provided parameters with the current query params
        /// and returns whether the parameters have changed
        /// </summary>
        /// <param name="fromGraph"></param>
        /// <param name="toGraph"></param>
        /// <param name="harmonic"></param>
        public bool SaveNewParameters(DateTime fromGraph, DateTime toGraph, decimal harmonic)
        {
            // The first call always accepts the values and returns true, because there is nothing
            // to compare against.
            if (CurrQueryParms == null)
            {
                CurrQueryParms = new QueryParamsModel { FromGraph = fromGraph, ToGraph = toGraph, Harmonic = harmonic };
                return true;
            }
            // Copies the remaining fields from the current query, so only the range and harmonic
            // can make the two differ. The result depends on QueryParamsModel.Equals.
            var checkParms = new QueryParamsModel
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
            if (checkParms.Equals(CurrQueryParms)) //Graph parameters have not changed, dont save
            {
                return false;
            }
            CurrQueryParms = checkParms;
            return true;
        }


        public ChartModel Copy()
		{
			// MemberwiseClone is shallow, so the copy shares the lock object, the scaler, the
			// palettes, the colour dictionaries, the data series and the SelectedEvent subscribers
			// with the original. The copy also keeps the original's Parent.
			var newChart = (ChartModel)MemberwiseClone();
		    // Children are copied recursively instead, and each child copy's Parent is pointed at
		    // the new chart so colour and scaling calls reach the copy. The lazy Select runs when
		    // the new BindableCollection enumerates it.
		    var newChildren = newChart.Children.Select(c =>
			{
				var childCopy = c.Copy();
				childCopy.Parent = newChart;
				return childCopy;
			});
			newChart.Children = new BindableCollection<ChartModel>(newChildren);
		    return newChart;
		}

        /// <summary>
        /// Returns a brush and a dash length for this child's line, and records the brush in the
        /// parent's UsedChannelColors. Parent and GraphNode must be set, and the parent's palettes
        /// must have been filled through IsChart.
        /// </summary>
        public Tuple<Brush, int> GetNextChannelColor()
        {
            SolidColorBrush color = null;
            var channelNumber = GraphNode.ChannelNumber.HasValue ? GraphNode.ChannelNumber.Value : -1;
            // Harmonic charts of the same name get one entry per harmonic, for example
            // "Voltage-5".
            var dictKeyHarmonicName = (CurrentIsHarmonic) ? string.Format("{0}-{1}", Name, CurrentHarmonicValue) : Name;
            // All siblings share the parent's dictionary, so the check and the later Add run under
            // the parent's lock.
            lock (Parent.Object)
            {
                // A chart that already has a colour keeps it, so repeated calls for the same key
                // return the same brush.
                if (Parent.UsedChannelColors.ContainsKey(dictKeyHarmonicName))
                {
                    color = Parent.UsedChannelColors[dictKeyHarmonicName].Item2;
                }
                else
                {
                    //Find if there is any child with the same MeterPoint as this one and the same channel number (and if none of the byTenMinPeriod is set to 1)
                    if (Parent.UsedChannelColors.Any(c => c.Value.Item3.Parent == GraphNode.Parent && c.Value.Item1 == channelNumber && ( GraphNode.IsTenMinPeriodOnly || c.Value.Item3.IsTenMinPeriodOnly )))
                    {
                        // Reuses the colour of a series from the same meter point and channel when
                        // either one is a ten-minute-period-only node, so related series show in
                        // one colour.
                        color = Parent.UsedChannelColors.First(c => c.Value.Item3.Parent == GraphNode.Parent && c.Value.Item1 == channelNumber).Value.Item2;
                    }
                    else
                    {
                        //Find other colors in this chart that belong to the same Channel
                        var unusedColorsWithSameChannelNumber = Parent.ChannelColorPallete.Where(c => c.Item1 == channelNumber).ToList();
                        // Removes from the channel's candidates any brush already assigned;
                        // palette brushes are single shared instances, so comparing references
                        // identifies them. For example, with two channel-2 shades in use, the
                        // third shade is chosen.
                        foreach (var usedColor in Parent.UsedChannelColors)
                        {
                            //Check if any defined color has same channel number as this parameters color
                            var firstOrDefault = unusedColorsWithSameChannelNumber.FirstOrDefault(p => p.Item2 == usedColor.Value.Item2);
                            if (firstOrDefault != null)
                            {
                                //Remove it from the unused list
                                unusedColorsWithSameChannelNumber.Remove(firstOrDefault);
                            }
                        }
                        if (unusedColorsWithSameChannelNumber.Count > 0)
                        {
                            color = unusedColorsWithSameChannelNumber.First().Item2;
                        }
                        else //Get random color
                        {
                            // Used when every shade of the channel is taken or the channel has no
                            // shades; the pick can repeat a colour already in use.
                            var rand = new Random();
                            var index = rand.Next(0, Parent.RandomColorPallete.Count);
                            color = Parent.RandomColorPallete[index];
                        }
                    }
                    // Recording the key lets later calls for this chart reuse the colour, and lets
                    // RemoveChannelColor release it.
                    Parent.UsedChannelColors.Add(dictKeyHarmonicName, new Tuple<int, SolidColorBrush, GraphNode>(channelNumber, color, GraphNode));
                }
            }

            var dashLength = 0; //No dash by default, dash == min or max
            // This is a substring test in any letter case, so any name containing "min" or "max",
            // such as "Voltage Max", gets a dashed line.
            if (Name.ToLower().Contains("min") || Name.ToLower().Contains("max"))
            {
                dashLength = 3;
            }

            return new Tuple<Brush, int>(color, dashLength);
        }

        public void RemoveChannelColor()
        {
            //Remove the channel color when the chart is unselected
            lock (Parent.Object)
            {
                // The key must be built exactly as in GetNextChannelColor. If CurrentIsHarmonic or
                // CurrentHarmonicValue changed in between, a different key is looked up and
                // nothing is removed.
                var keyName = (CurrentIsHarmonic) ? string.Format("{0}-{1}", Name, CurrentHarmonicValue) : Name;
                // FirstOrDefault returns a default pair with a null Key when no entry matches, so
                // this test means the key is present.
                if (!string.IsNullOrEmpty(Parent.UsedChannelColors.FirstOrDefault(c => c.Key == keyName).Key))
                {
                    Parent.UsedChannelColors.Remove(keyName);
                }
            }
        }

		public Dictionary<string, SolidColorBrush> TelemetryColors
		{
			get { return _telemetryColors; }
		}

		public List<Tuple<int, SolidColorBrush>> ChannelColorPallete
		{
			get { return _channelColorPallete; }
		}

		public Dictionary<string, Tuple<int, SolidColorBrush, GraphNode>> UsedChannelColors
		{
			get { return _usedChannelColors; }
		}

		public List<SolidColorBrush> RandomColorPallete
		{
			get { return _randomColorPallete; }
		}
		
		public Tuple<Brush, int> GetNextTelemetryChannelColor()
		{
		    SolidColorBrush color = null;
		    // Works on a copy so that removing taken colours leaves the parent's palette
		    // untouched.
		    List<SolidColorBrush> randomColorPallete = new List<SolidColorBrush>(Parent.RandomColorPallete);
            if (!Parent.TelemetryColors.ContainsKey(Name))
            {
                var random = new Random();
                // Taken colours are excluded only while the palette still has free ones. Once
                // every brush is in use, the pick is made from the full palette and colours
                // repeat.
                if (Parent.TelemetryColors.Count < Parent.RandomColorPallete.Count)
                {
                    foreach (var color1 in Parent.TelemetryColors)
                    {
                        // Compares Color values rather than brush instances, so an equal colour
                        // held in a different brush still counts as taken.
                        var firstOrDefault = randomColorPallete.FirstOrDefault(p => p.Color == color1.Value.Color);
                        if (firstOrDefault != null)
                        {
                            randomColorPallete.Remove(firstOrDefault);
                        }
                    }
                }
                var index = random.Next(0, randomColorPallete.Count);
                color = randomColorPallete[index];
                Parent.TelemetryColors.Add(Name, color);
            }
            else {
                color = Parent.TelemetryColors[Name];
            }
			// Telemetry lines are always solid, with a dash length of 0.
			return new Tuple<Brush, int>(color, 0);
		}
		
        public void RemoveTelemetryColor()
		{
			if (Parent.TelemetryColors.ContainsKey(Name))
			{
				Parent.TelemetryColors.Remove(Name);
			}
        }    
		

		public void ScaleHarmonicDataSeries(bool isHarmonic)
		{
			var parent = Parent ?? this;
			// Sets the unit on the shared scaler before FormattedValue runs, so bytes use the
			// base-1024 branch.
			parent.UnitsScaler.Unit = (MonitorParameterTypes)GraphNode.ParameterType.Id;

            if (CanScaleParameterType((MonitorParameterTypes)GraphNode.ParameterType.Id))
            {
                var maxValue = 0.0;
                // Chooses the X positions examined: 0, 1, … 63 for harmonic data, or 0.5, 1.5, …
                // 63.5 otherwise. That makes 64 positions either way.
                double end = isHarmonic ? 0 : 0.5;
                var sublist = new List<DataPointModel<double, double>>();
                var omittedEven = new List<double>();
                for (var i = end; i < 64; i++)
                {
                    omittedEven.Add(i);
                }
                //Find the max value on all of the series in all the charts
                foreach (var chart in parent.Children.Where(p => p.HarmonicDataSeries != null && p.HarmonicDataSeries.Count > 0))
                {
                    // Each series must contain a point at every chosen X, because First throws
                    // when one is missing. The maximum uses YOriginal, so earlier scaling does not
                    // affect it.
                    foreach (var entry in chart.HarmonicDataSeries)
                    {
                        foreach (var series in entry.Value.ChannelData)
                        {
                            sublist = new List<DataPointModel<double, double>>();
                            foreach (var number in omittedEven)
                            {
                                sublist.Add(series.Value.First(p => p.X == number));
                            }
                            var currentMax = sublist.Max(c => c.YOriginal);
                            if (currentMax > maxValue)
                            {
                                maxValue = currentMax;
                            }
                        }
                    }
                }
                //Set the title unit accordingly
                if (maxValue > 0.0)
                {
                    // Only the side effects matter here: ScalingFactor and Suffix now fit the
                    // largest value. When the maximum is not positive, both keep the values from
                    // the previous call.
                    parent.UnitsScaler.FormattedValue(maxValue);
                    parent.TitleUnitSuffix = string.Format("[{0}{1}]", parent.UnitsScaler.Suffix, GraphNode.ParameterType.SI);
                    parent.Title = GraphNode.ParameterType.Name;
                }
                //Scale series Y values
                foreach (var chart in parent.Children.Where(p => p.HarmonicDataSeries != null && p.HarmonicDataSeries.Count > 0))
                {
                    // Rewrites Y from YOriginal on every non-null point, so repeated calls do not
                    // compound the scaling.
                    foreach (var entry in chart.HarmonicDataSeries)
                    {
                        foreach (var series in entry.Value.ChannelData)
                        {
                            series.Value.Where(p => p != null).ToList().ForEach(p => p.Y = p.YOriginal / parent.UnitsScaler.ScalingFactor);
                        }
                    }
                }
            }
            else
            {
                //Parameter type does not need scaled, Set the title unit suffix because it was possibly scaled for a previous parameter type
                parent.TitleUnitSuffix = string.Format("[{0}]", GraphNode.ParameterType.SI);
                // Resets the suffix to the bare SI unit so a prefix from an earlier scalable type
                // does not remain in the title.
                parent.Title = GraphNode.ParameterType.Name;
            }

			// Runs after the Y values are rescaled, so the vertical maximum is in the scaled
			// units.
			SetHarmonicSpectrumVerticalMaximum(isHarmonic);
		}

		/// <summary>
		/// Finds the largest scaled Y at the same X positions as ScaleHarmonicDataSeries, across
		/// all children and timestamps, and stores it on the parent. The search starts at 0, so
		/// series that are entirely negative give 0.
		/// </summary>
		private void SetHarmonicSpectrumVerticalMaximum(bool isHarmonic)
		{
			var parent = Parent ?? this;
            double verticalMax = 0.0;
            double end = isHarmonic ? 0 : 0.5;
			List<double> omittedEven = new List<double>();
			for (var i = end; i < 64; i++)
			{
				omittedEven.Add(i);
			}

			foreach (var chart in parent.Children.Where(p => p.HarmonicDataSeries != null && p.HarmonicDataSeries.Count > 0))
			{
				foreach (var entry in chart.HarmonicDataSeries)
				{
					foreach (var series in entry.Value.ChannelData)
					{
						series.Value.Where(p => p != null && omittedEven.Contains(p.X)).ToList().ForEach(p =>
						                                                                                {
																											if (p.Y > verticalMax)
																												verticalMax = p.Y;
											});
					}
				}
			}
			parent.HarmonicSpectrumVerticalMaximum = verticalMax;
		}

        /// <summary>
        /// Brings every sibling's primary series to one unit prefix. It finds the largest absolute
        /// YOriginal, lets the shared scaler choose a factor, and divides each point by it. For
        /// example, a maximum of 230,000 with SI "V" gives a factor of 1000, a suffix of "[kV]" and
        /// a plotted value of 230.
        /// </summary>
        private void ScaleRadDataSeries()
        {
            var parent = Parent ?? this;
            parent.UnitsScaler.Unit = (MonitorParameterTypes)GraphNode.ParameterType.Id;

            if (CanScaleParameterType((MonitorParameterTypes)GraphNode.ParameterType.Id))
            {
                var maxValue = 0.0;
                foreach (var chart in parent.Children.Where(c => c.RadDataSeries != null && c.RadDataSeries.Count > 0))
                {
                    // Uses absolute values, so a large negative reading decides the prefix as much
                    // as a positive one.
                    var currentMax = chart.RadDataSeries.Where(g => g != null).Max(g => Math.Abs(g.YOriginal));
                    if (currentMax > maxValue)
                    {
                        maxValue = currentMax;
                    }
                }
                if (maxValue > 0.0)
                {
                    parent.UnitsScaler.FormattedValue(maxValue);
                    parent.TitleUnitSuffix = string.Format("[{0}{1}]", parent.UnitsScaler.Suffix, GraphNode.ParameterType.SI);
                    parent.Title = GraphNode.ParameterType.Name;
                }
                // Rewrites Y under the parent's lock, the same lock that guards the colour
                // dictionary.
                lock (parent.Object)
                {
                    foreach (var chart in parent.Children.Where(c => c.RadDataSeries != null && c.RadDataSeries.Count > 0))
                    {
                        chart.RadDataSeries.Where(p => p != null).ToList().ForEach(p => p.Y = p.YOriginal / parent.UnitsScaler.ScalingFactor);
                        chart.RadDataSeries.Where(p => p != null).ToList().Max(m => m.YOriginal);
                    }
                }
            }
            else
            {
                parent.TitleUnitSuffix = string.Format("[{0}]", GraphNode.ParameterType.SI);
                parent.Title = GraphNode.ParameterType.Name;
            }
        }

		/// <summary>
		/// Does the same as ScaleRadDataSeries for the second series, using the same shared scaler.
		/// Unlike that method, it does not take the parent's lock while rewriting Y.
		/// </summary>
		private void ScaleRadDataSeries2()
		{
			var parent = Parent ?? this;
			parent.UnitsScaler.Unit = (MonitorParameterTypes)GraphNode.ParameterType.Id;

			if (CanScaleParameterType((MonitorParameterTypes)GraphNode.ParameterType.Id))
			{
				var maxValue = 0.0;
				foreach (var chart in parent.Children.Where(c => c.RadDataSeries2 != null && c.RadDataSeries2.Count > 0))
				{
					var currentMax = chart.RadDataSeries2.Where(g => g != null).Max(g => Math.Abs(g.YOriginal));
					if (currentMax > maxValue)
					{
						maxValue = currentMax;
					}
				}
				if (maxValue > 0.0)
				{
					parent.UnitsScaler.FormattedValue(maxValue);
					parent.TitleUnitSuffix = string.Format("[{0}{1}]", parent.UnitsScaler.Suffix, GraphNode.ParameterType.SI);
					parent.Title = GraphNode.ParameterType.Name;
				}
				foreach (var chart in parent.Children.Where(c => c.RadDataSeries2 != null && c.RadDataSeries2.Count > 0))
				{
					chart.RadDataSeries2.Where(p => p != null).ToList().ForEach(p => p.Y = p.YOriginal / parent.UnitsScaler.ScalingFactor);
					chart.RadDataSeries2.Where(p => p != null).ToList().Max(m => m.YOriginal);
				}
			}
			else
			{
				parent.TitleUnitSuffix = string.Format("[{0}]", GraphNode.ParameterType.SI);
				parent.Title = GraphNode.ParameterType.Name;
			}
		}

        /// <summary>
        /// Chart types that can be scaled to other Units (KB to MB, Ah...)
        /// </summary>
        /// <param name="parameterType"></param>
        /// <returns></returns>
        private bool CanScaleParameterType(MonitorParameterTypes parameterType)
        {
            // Returns true for physical units that take a prefix, including bytes, and false for
            // plain numbers, strings, status values and seconds. Any type not listed also gets
            // false.
            switch(parameterType)
            {
                case MonitorParameterTypes.Unknown:
                    return false;
                case MonitorParameterTypes.Seconds:
                    return false;
                case MonitorParameterTypes.DigitalStatus:
                    return false;
                case MonitorParameterTypes.Integer:
                    return false;
                case MonitorParameterTypes.Real:
                    return false;
                case MonitorParameterTypes.Bool:
                    return false;
                case MonitorParameterTypes.SString:
                    return false;

                case MonitorParameterTypes.AmpereHours:
                    return true;
                case MonitorParameterTypes.VoltsDC:
                    return true;
                case MonitorParameterTypes.VoltsAC:
                    return true;
                case MonitorParameterTypes.Frequency:
                    return true;
                case MonitorParameterTypes.Percentage:
                    return true;
                case MonitorParameterTypes.Watts:
                    return true;
                case MonitorParameterTypes.VA:
                    return true;
                case MonitorParameterTypes.Var:
                    return true;
                case MonitorParameterTypes.Bytes:
                    return true;
                case MonitorParameterTypes.Amps:
                    return true;
                case MonitorParameterTypes.AngleInDegrees:
                    return true;
            }
            return false;
        }

        #endregion methods

        #region private methods
        /// <summary>
        /// Handles the real time chart children collection change to update the series when a child is added
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void Children_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Runs on the chart that owns Children and uses that chart's own GraphNode, so
            // GraphNode must be set before children are added. Removals and resets do not trigger
            // rescaling.
            if(e.Action == NotifyCollectionChangedAction.Add && Children.Any())
            {
                ScaleRadDataSeries();
                ScaleRadDataSeries2();
            }
        }
        #endregion private methods
    }
}
