// Stand-in for Telerik UI for WPF's ChartView (not served): the chart, axes and series types the client uses.
using System.Collections;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Telerik.Windows.Controls.ChartView
{
    // An axis is a logical child of its chart (so its bindings read the chart's data context); a change to what it
    // shows redraws the chart.
    public abstract class Axis : Control
    {
        internal static DependencyProperty Register<T>(string name, System.Type owner, T defaultValue) => DependencyProperty.Register(name, typeof(T), owner,
            new PropertyMetadata(defaultValue, (d, e) => (((FrameworkElement)d).Parent as UIElement)?.InvalidateVisual()));

        public static readonly DependencyProperty TitleProperty = Register<object>("Title", typeof(Axis), null);
        public static readonly DependencyProperty LabelFormatProperty = Register<string>("LabelFormat", typeof(Axis), null);
        public static readonly DependencyProperty LabelIntervalProperty = Register("LabelInterval", typeof(Axis), 1);

        public object Title { get => GetValue(TitleProperty); set => SetValue(TitleProperty, value); }
        public string LabelFormat { get => (string)GetValue(LabelFormatProperty); set => SetValue(LabelFormatProperty, value); }
        public int LabelInterval { get => (int)GetValue(LabelIntervalProperty); set => SetValue(LabelIntervalProperty, value); }
    }

    public abstract class CartesianAxis : Axis
    {
        /// <summary>
        /// This is never read when drawing, so the vertical axis and its labels always stand on the
        /// left. In Telerik, a vertical axis set to Right is drawn on the right side.
        /// </summary>
        public AxisHorizontalLocation HorizontalLocation { get; set; }
    }

    public enum AxisHorizontalLocation { Left, Right }

    // Infinite Minimum / Maximum and a MajorStep of 0 leave the range and step to the data (as Telerik's defaults).
    public class LinearAxis : CartesianAxis
    {
        public static readonly DependencyProperty MinimumProperty = Register("Minimum", typeof(LinearAxis), double.NegativeInfinity);
        public static readonly DependencyProperty MaximumProperty = Register("Maximum", typeof(LinearAxis), double.PositiveInfinity);
        public static readonly DependencyProperty MajorStepProperty = Register("MajorStep", typeof(LinearAxis), 0.0);

        public double Minimum { get => (double)GetValue(MinimumProperty); set => SetValue(MinimumProperty, value); }
        public double Maximum { get => (double)GetValue(MaximumProperty); set => SetValue(MaximumProperty, value); }
        public double MajorStep { get => (double)GetValue(MajorStepProperty); set => SetValue(MajorStepProperty, value); }
    }

    // DateTime.MinValue as Minimum and DateTime.MaxValue as Maximum leave that end to the data (as Telerik's); the
    // chart sets ActualVisibleRange to the span shown.
    public class DateTimeContinuousAxis : CartesianAxis
    {
        public static readonly DependencyProperty MinimumProperty = Register("Minimum", typeof(DateTimeContinuousAxis), System.DateTime.MinValue);
        public static readonly DependencyProperty MaximumProperty = Register("Maximum", typeof(DateTimeContinuousAxis), System.DateTime.MaxValue);
        public static readonly DependencyProperty MajorStepProperty = Register("MajorStep", typeof(DateTimeContinuousAxis), 0.0);
        public static readonly DependencyProperty MajorStepUnitProperty = Register("MajorStepUnit", typeof(DateTimeContinuousAxis), Telerik.Charting.TimeInterval.Day);

        public System.DateTime Minimum { get => (System.DateTime)GetValue(MinimumProperty); set => SetValue(MinimumProperty, value); }
        public System.DateTime Maximum { get => (System.DateTime)GetValue(MaximumProperty); set => SetValue(MaximumProperty, value); }
        public double MajorStep { get => (double)GetValue(MajorStepProperty); set => SetValue(MajorStepProperty, value); }
        public Telerik.Charting.TimeInterval MajorStepUnit { get => (Telerik.Charting.TimeInterval)GetValue(MajorStepUnitProperty); set => SetValue(MajorStepUnitProperty, value); }
        public Telerik.Charting.ValueRange<System.DateTime> ActualVisibleRange { get; set; }
    }

    // A slot per category, in the order the series first give them.
    public class CategoricalAxis : CartesianAxis { }

    public abstract class ChartSeries : Control
    {
        public static readonly DependencyProperty ItemsSourceProperty = DependencyProperty.Register("ItemsSource", typeof(IEnumerable), typeof(ChartSeries));

        public IEnumerable ItemsSource
        {
            get => (IEnumerable)GetValue(ItemsSourceProperty);
            set => SetValue(ItemsSourceProperty, value);
        }
    }

    public abstract class ChartBehavior : DependencyObject { }

    public class ChartCrosshairBehavior : ChartBehavior
    {
        /// <summary>
        /// Nothing reads these, and no crosshair is drawn. Telerik's behaviour shows lines and
        /// labels that follow the pointer.
        /// </summary>
        public ChartAnnotationLabelDefinition HorizontalLineLabelDefinition { get; set; }
        public ChartAnnotationLabelDefinition VerticalLineLabelDefinition { get; set; }
    }

    // The chart zooms on the mouse wheel along ZoomMode.
    public class ChartPanAndZoomBehavior : ChartBehavior
    {
        public ChartPanZoomMode ZoomMode { get; set; } = ChartPanZoomMode.Both;
        /// <summary>
        /// PanMode is never read, so dragging does not pan here and only the wheel zoom works.
        /// Telerik's behaviour pans the chart on a mouse drag.
        /// </summary>
        public ChartPanZoomMode PanMode { get; set; } = ChartPanZoomMode.Both;
    }

    public enum ChartPanZoomMode { None, Horizontal, Vertical, Both }

    /// <summary>
    /// No tooltip is ever shown here, and the chart's TooltipTemplate goes unused. In Telerik, this
    /// behaviour shows the template for the point under the pointer.
    /// </summary>
    public class ChartTooltipBehavior : ChartBehavior { }

    public class ChartAnnotationLabelDefinition
    {
        public string Format { get; set; }
        public ChartAnnotationLabelLocation Location { get; set; }
        public HorizontalAlignment HorizontalAlignment { get; set; }
        public VerticalAlignment VerticalAlignment { get; set; }
        public double HorizontalOffset { get; set; }
        public double VerticalOffset { get; set; }
    }

    public enum ChartAnnotationLabelLocation { Left, Right, Top, Bottom, Inside }

    public abstract class CartesianChartAnnotation : Control { }

    /// <summary>
    /// The chart never draws its Annotations, so this shows nothing here. Telerik draws a line at
    /// Value across the plot, with its label.
    /// </summary>
    public class CartesianGridLineAnnotation : CartesianChartAnnotation
    {
        public object Value { get; set; }
        public CartesianAxis Axis { get; set; }
        public Brush Stroke { get; set; }
        public double StrokeThickness { get; set; }
        public ChartAnnotationLabelDefinition LabelDefinition { get; set; }
        public object Label { get; set; }
    }

    public abstract class CartesianSeries : ChartSeries
    {
        /// <summary>
        /// Neither PointTemplate nor the series' own axes are read. Every series is drawn against
        /// the chart's HorizontalAxis and VerticalAxis. Telerik draws a visual per point from the
        /// template and lets a series use its own axes.
        /// </summary>
        public DataTemplate PointTemplate { get; set; }
        public CartesianAxis VerticalAxis { get; set; }
        public CartesianAxis HorizontalAxis { get; set; }
    }

    public class LineSeries : CartesianSeries
    {
        /// <summary>
        /// StrokeThickness, DashArray and StrokeShapeStyle are never read, so lines are always
        /// solid and 1 pixel wide. Changing Stroke after the chart has drawn does not redraw it
        /// here, unlike Telerik.
        /// </summary>
        public Brush Stroke { get; set; }
        public double StrokeThickness { get; set; }
        public DoubleCollection DashArray { get; set; }
        public Style StrokeShapeStyle { get; set; }
        public DataPointBinding CategoryBinding { get; set; }
        public DataPointBinding ValueBinding { get; set; }
    }

    public class BarSeries : CartesianSeries
    {
        public DataPointBinding CategoryBinding { get; set; }
        public DataPointBinding ValueBinding { get; set; }
        public Style DefaultVisualStyle { get; set; }
    }

    public class ScatterLineSeries : CartesianSeries
    {
        /// <summary>
        /// StrokeThickness and StrokeShapeStyle are not read here either, so the line is always 1
        /// pixel wide.
        /// </summary>
        public Brush Stroke { get; set; }
        public double StrokeThickness { get; set; }
        public Style StrokeShapeStyle { get; set; }
        public DataPointBinding XValueBinding { get; set; }
        public DataPointBinding YValueBinding { get; set; }
    }

    public class PresenterCollection<T> : ObservableCollection<T> { }
}

namespace Telerik.Windows.Controls.ChartView
{
    public class ChartPanOffsetChangedEventArgs : RoutedEventArgs
    {
        public Point NewPanOffset { get; set; }
        public Point PreviousPanOffset { get; set; }
    }

    public class ChartZoomChangedEventArgs : RoutedEventArgs
    {
        public Size NewZoom { get; set; }
        public Size PreviousZoom { get; set; }
    }

    public abstract class DataPointBinding { }

    public class PropertyNameDataPointBinding : DataPointBinding
    {
        public string PropertyName { get; set; }
    }
}

namespace Telerik.Windows.Controls
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;
    using System.Windows.Input;
    using Telerik.Charting;
    using Telerik.Windows.Controls.ChartView;

    // Draws its series (their binding properties read from ItemsSource; a null item breaks a line) against its axes: a
    // date-time or linear horizontal axis spans its Minimum / Maximum where set, else the data's; a categorical one
    // gives each category a slot (bars side by side in it); the vertical axis spans its range or the data's. Zoom (at
    // least 1 by 1) widens the plot and PanOffset (pixels, from 0 down to the zoomed excess) shifts it, each raising
    // its changed event after setting the date-time axis's ActualVisibleRange to the span shown. The horizontal labels
    // stand every MajorStep (in MajorStepUnit), every LabelInterval-th one shown in LabelFormat, over the axis's Title.
    // An axis not declared shows no labels. A pan-and-zoom behaviour zooms on the mouse wheel about the pointer.
    public class RadCartesianChart : Control
    {
        private static readonly Brush[] Palette = { Brushes.Red, Brushes.Goldenrod, Brushes.Blue, Brushes.Black };
        private const double LeftRoom = 56, BottomRoom = 36, EdgeRoom = 6;

        public static readonly DependencyProperty ZoomProperty = DependencyProperty.Register("Zoom", typeof(Size), typeof(RadCartesianChart),
            new FrameworkPropertyMetadata(new Size(1, 1), FrameworkPropertyMetadataOptions.AffectsRender,
                (d, e) => ((RadCartesianChart)d).OnZoomChanged((Size)e.OldValue, (Size)e.NewValue),
                (d, value) => new Size(Math.Max(1, ((Size)value).Width), Math.Max(1, ((Size)value).Height))));

        public static readonly DependencyProperty PanOffsetProperty = DependencyProperty.Register("PanOffset", typeof(Point), typeof(RadCartesianChart),
            new FrameworkPropertyMetadata(new Point(), FrameworkPropertyMetadataOptions.AffectsRender,
                (d, e) => ((RadCartesianChart)d).OnPanOffsetChanged((Point)e.OldValue, (Point)e.NewValue),
                (d, value) => ((RadCartesianChart)d).CoercePanOffset((Point)value)));

        private CartesianAxis _horizontalAxis, _verticalAxis;
        private Rect _plot;
        private double _x0, _x1, _y0, _y1;
        private bool _hasRange;
        private List<object> _categories = new List<object>();

        public RadCartesianChart()
        {
            var itemsSource = System.ComponentModel.DependencyPropertyDescriptor.FromProperty(ChartSeries.ItemsSourceProperty, typeof(ChartSeries));
            Series.CollectionChanged += (s, e) =>
            {
                foreach (ChartSeries series in e.NewItems ?? new object[0])
                    itemsSource.AddValueChanged(series, (o, a) => InvalidateVisual());
                InvalidateVisual();
            };
        }

        public event EventHandler<ChartZoomChangedEventArgs> ZoomChanged;

        public event EventHandler<ChartPanOffsetChangedEventArgs> PanOffsetChanged;

        public System.Collections.ObjectModel.ObservableCollection<CartesianChartAnnotation> Annotations { get; } = new System.Collections.ObjectModel.ObservableCollection<CartesianChartAnnotation>();
        public System.Collections.ObjectModel.ObservableCollection<CartesianSeries> Series { get; } = new System.Collections.ObjectModel.ObservableCollection<CartesianSeries>();
        public System.Collections.ObjectModel.ObservableCollection<ChartBehavior> Behaviors { get; } = new System.Collections.ObjectModel.ObservableCollection<ChartBehavior>();
        public CartesianAxis HorizontalAxis { get => _horizontalAxis; set => SetAxis(ref _horizontalAxis, value); }
        public CartesianAxis VerticalAxis { get => _verticalAxis; set => SetAxis(ref _verticalAxis, value); }
        public Point PanOffset { get => (Point)GetValue(PanOffsetProperty); set => SetValue(PanOffsetProperty, value); }
        public Size Zoom { get => (Size)GetValue(ZoomProperty); set => SetValue(ZoomProperty, value); }
        public RadRect PlotAreaClip { get; set; }
        public Telerik.Windows.Controls.Legend.LegendItemCollection LegendItems { get; } = new Telerik.Windows.Controls.Legend.LegendItemCollection();
        public DataTemplate TooltipTemplate { get; set; }

        protected override System.Collections.IEnumerator LogicalChildren => new object[] { _horizontalAxis, _verticalAxis }.Where(a => a != null).GetEnumerator();

        // The data at a point of the chart: the horizontal axis's value (a category, a time or a number) and the vertical one's.
        public DataTuple ConvertPointToData(Point coordinates)
        {
            if (!_hasRange)
                return new DataTuple(null, null);
            var x = ValueAt(coordinates.X);
            var first = HorizontalAxis is CategoricalAxis ? _categories[Math.Max(0, Math.Min(_categories.Count - 1, (int)Math.Floor(x)))]
                : HorizontalAxis is DateTimeContinuousAxis ? ToTime(x) : (object)x;
            return new DataTuple(first, _y0 + (1 - (coordinates.Y - _plot.Y - PanOffset.Y) / (_plot.Height * Zoom.Height)) * (_y1 - _y0));
        }

        /// <summary>
        /// The axes passed in are ignored, and the point is always read against the chart's own
        /// axes. Telerik converts it with the given pair.
        /// </summary>
        public DataTuple ConvertPointToData(Point coordinates, CartesianAxis horizontalAxis, CartesianAxis verticalAxis) => ConvertPointToData(coordinates);

        private void SetAxis(ref CartesianAxis axis, CartesianAxis value)
        {
            if (axis != null)
                RemoveLogicalChild(axis);
            axis = value;
            if (value != null)
                AddLogicalChild(value);
            InvalidateVisual();
        }

        private Point CoercePanOffset(Point offset) => _plot.Width <= 0 ? offset
            : new Point(Math.Min(0, Math.Max(offset.X, _plot.Width * (1 - Zoom.Width))), Math.Min(0, Math.Max(offset.Y, _plot.Height * (1 - Zoom.Height))));

        private void OnZoomChanged(Size previous, Size zoom)
        {
            CoerceValue(PanOffsetProperty);
            UpdateVisibleRange();
            ZoomChanged?.Invoke(this, new ChartZoomChangedEventArgs { PreviousZoom = previous, NewZoom = zoom });
        }

        private void OnPanOffsetChanged(Point previous, Point offset)
        {
            UpdateVisibleRange();
            PanOffsetChanged?.Invoke(this, new ChartPanOffsetChangedEventArgs { PreviousPanOffset = previous, NewPanOffset = offset });
        }

        protected override void OnMouseWheel(MouseWheelEventArgs e)
        {
            base.OnMouseWheel(e);
            var behavior = Behaviors.OfType<ChartPanAndZoomBehavior>().FirstOrDefault();
            if (behavior == null || behavior.ZoomMode == ChartPanZoomMode.None)
                return;
            var factor = e.Delta > 0 ? 1.25 : 0.8;
            Size previous = Zoom;
            Point pan = PanOffset, at = e.GetPosition(this);
            SetCurrentValue(ZoomProperty, new Size(behavior.ZoomMode != ChartPanZoomMode.Vertical ? previous.Width * factor : previous.Width,
                behavior.ZoomMode != ChartPanZoomMode.Horizontal ? previous.Height * factor : previous.Height));
            // The point under the pointer stays there.
            SetCurrentValue(PanOffsetProperty, new Point(at.X - _plot.X - (at.X - _plot.X - pan.X) * Zoom.Width / previous.Width,
                at.Y - _plot.Y - (at.Y - _plot.Y - pan.Y) * Zoom.Height / previous.Height));
            e.Handled = true;
        }

        protected override void OnRenderSizeChanged(SizeChangedInfo sizeInfo)
        {
            // The plot area and the visible range follow the size before SizeChanged is raised (its handlers read them).
            UpdateScales(sizeInfo.NewSize);
            CoerceValue(PanOffsetProperty);
            base.OnRenderSizeChanged(sizeInfo);
        }

        private static string[] Paths(CartesianSeries series)
        {
            var line = series as LineSeries;
            var bar = series as BarSeries;
            var scatter = series as ScatterLineSeries;
            return new[] { line?.CategoryBinding ?? bar?.CategoryBinding ?? scatter?.XValueBinding, line?.ValueBinding ?? bar?.ValueBinding ?? scatter?.YValueBinding }
                .Select(b => (b as PropertyNameDataPointBinding)?.PropertyName).ToArray();
        }

        private static object Read(object item, string path) => path == null ? null : item?.GetType().GetProperty(path)?.GetValue(item);

        private static double? ToDouble(object value) => value is DateTime time ? time.Ticks : value is IConvertible ? Convert.ToDouble(value) : (double?)null;

        private static DateTime ToTime(double ticks) => new DateTime((long)Math.Max(DateTime.MinValue.Ticks, Math.Min(DateTime.MaxValue.Ticks, ticks)));

        // Each series' points as (horizontal value, vertical value), a null item as (null, null).
        private List<(CartesianSeries series, List<(object x, double? y)> points)> Points() => Series.Select(series =>
        {
            var paths = Paths(series);
            return (series, (series.ItemsSource ?? new object[0]).Cast<object>().Select(item => (Read(item, paths[0]), ToDouble(Read(item, paths[1])))).ToList());
        }).ToList();

        // The span an axis shows: its own ends where set, else the data's (also when its ends are set upside down, as a
        // screen with no chart sets its time axis); a single value is widened.
        private static (double, double) Span(CartesianAxis axis, List<double> values)
        {
            double? min = null, max = null;
            if (axis is DateTimeContinuousAxis time)
            {
                min = time.Minimum == DateTime.MinValue ? (double?)null : time.Minimum.Ticks;
                max = time.Maximum == DateTime.MaxValue ? (double?)null : time.Maximum.Ticks;
            }
            else if (axis is LinearAxis linear)
            {
                min = double.IsInfinity(linear.Minimum) || double.IsNaN(linear.Minimum) ? (double?)null : linear.Minimum;
                max = double.IsInfinity(linear.Maximum) || double.IsNaN(linear.Maximum) ? (double?)null : linear.Maximum;
            }
            double lo = min ?? (values.Count > 0 ? values.Min() : double.NaN), hi = max ?? (values.Count > 0 ? values.Max() : double.NaN);
            if (!(hi > lo) && values.Count > 0)
            {
                lo = values.Min();
                hi = values.Max();
            }
            var pad = axis is DateTimeContinuousAxis ? TimeSpan.TicksPerMinute : 1;
            return hi == lo ? (lo - pad, hi + pad) : (lo, hi);
        }

        // Sets the plot area and the axes' spans from the series' points, which it returns.
        private List<(CartesianSeries series, List<(object x, double? y)> points)> UpdateScales(Size size)
        {
            _plot = new Rect(LeftRoom, EdgeRoom, Math.Max(0, size.Width - LeftRoom - EdgeRoom), Math.Max(0, size.Height - EdgeRoom - BottomRoom));
            PlotAreaClip = new RadRect(_plot.X, _plot.Y, _plot.Width, _plot.Height);
            var lines = Points();
            var points = lines.SelectMany(l => l.points).Where(p => p.x != null && p.y.HasValue).ToList();
            _categories = HorizontalAxis is CategoricalAxis ? points.Select(p => p.x).Distinct().ToList() : new List<object>();
            var ys = points.Select(p => p.y.Value).ToList();
            if (Series.OfType<BarSeries>().Any())
                ys.Add(0);
            (_x0, _x1) = HorizontalAxis is CategoricalAxis ? (0, _categories.Count) : Span(HorizontalAxis, points.Select(p => ToDouble(p.x)).Where(x => x.HasValue).Select(x => x.Value).ToList());
            (_y0, _y1) = Span(VerticalAxis, ys);
            _hasRange = _x1 > _x0 && _y1 > _y0 && _plot.Width > 0 && _plot.Height > 0;
            UpdateVisibleRange();
            return lines;
        }

        private void UpdateVisibleRange()
        {
            if (HorizontalAxis is DateTimeContinuousAxis time)
                time.ActualVisibleRange = _hasRange ? new ValueRange<DateTime>(ToTime(ValueAt(_plot.Left)), ToTime(ValueAt(_plot.Right))) : default(ValueRange<DateTime>);
        }

        private double ValueAt(double x) => _x0 + (x - _plot.X - PanOffset.X) / (_plot.Width * Zoom.Width) * (_x1 - _x0);

        private double XAt(double value) => _plot.X + PanOffset.X + (value - _x0) / (_x1 - _x0) * _plot.Width * Zoom.Width;

        private double YAt(double value) => _plot.Y + PanOffset.Y + (1 - (value - _y0) / (_y1 - _y0)) * _plot.Height * Zoom.Height;

        // Where a horizontal value stands: a category in the middle of its slot.
        private double? X(object value) => HorizontalAxis is CategoricalAxis ? _categories.IndexOf(value) + 0.5 : ToDouble(value);

        protected override void OnRender(DrawingContext dc)
        {
            var lines = UpdateScales(RenderSize);
            // A transparent ground takes the mouse over the whole chart.
            dc.DrawRectangle(Brushes.Transparent, null, new Rect(RenderSize));
            if (!_hasRange)
                return;
            DrawAxes(dc);
            dc.PushClip(new RectangleGeometry(_plot));
            var bars = lines.Where(l => l.series is BarSeries).Select(l => l.series).ToList();
            for (var i = 0; i < lines.Count; i++)
            {
                var (series, points) = lines[i];
                var brush = (series as LineSeries)?.Stroke ?? (series as ScatterLineSeries)?.Stroke
                    ?? (series as BarSeries)?.DefaultVisualStyle?.Setters.OfType<Setter>().FirstOrDefault(s => s.Property == Border.BackgroundProperty)?.Value as Brush
                    ?? Palette[i % Palette.Length];
                if (series is BarSeries)
                {
                    var width = _plot.Width * Zoom.Width / (_x1 - _x0) * 0.8 / bars.Count;
                    var bottom = YAt(Math.Max(_y0, Math.Min(_y1, 0)));
                    foreach (var (x, y) in points.Where(p => p.x != null && p.y.HasValue))
                    {
                        var left = XAt(X(x).Value) - width * bars.Count / 2 + width * bars.IndexOf(series);
                        dc.DrawRectangle(brush, null, new Rect(new Point(left, YAt(y.Value)), new Point(left + width, bottom)));
                    }
                    continue;
                }
                var pen = new Pen(brush, 1);
                Point? previous = null;
                foreach (var (x, y) in points)
                {
                    var at = x != null && y.HasValue && X(x) is double value ? new Point(XAt(value), YAt(y.Value)) : (Point?)null;
                    if (previous.HasValue && at.HasValue)
                        dc.DrawLine(pen, previous.Value, at.Value);
                    previous = at;
                }
            }
            dc.Pop();
        }

        private FormattedText Text(object text) => new FormattedText(Convert.ToString(text, CultureInfo.CurrentCulture) ?? string.Empty, CultureInfo.CurrentUICulture,
            FlowDirection.LeftToRight, new Typeface("Segoe UI"), 11, Brushes.Black, VisualTreeHelper.GetDpi(this).PixelsPerDip);

        private static string Label(object value, string format) => !string.IsNullOrEmpty(format) && value is IFormattable formattable ? formattable.ToString(format, CultureInfo.CurrentCulture)
            : value is double number ? number.ToString("G6", CultureInfo.CurrentCulture) : Convert.ToString(value, CultureInfo.CurrentCulture);

        private static double NiceStep(double range, double count)
        {
            var raw = range / Math.Max(1, count);
            var magnitude = Math.Pow(10, Math.Floor(Math.Log10(raw)));
            var normal = raw / magnitude;
            return (normal <= 1 ? 1 : normal <= 2 ? 2 : normal <= 5 ? 5 : 10) * magnitude;
        }

        private static long UnitTicks(TimeInterval unit) => unit == TimeInterval.Week ? TimeSpan.TicksPerDay * 7 : unit == TimeInterval.Day ? TimeSpan.TicksPerDay
            : unit == TimeInterval.Hour ? TimeSpan.TicksPerHour : unit == TimeInterval.Minute ? TimeSpan.TicksPerMinute
            : unit == TimeInterval.Second ? TimeSpan.TicksPerSecond : TimeSpan.TicksPerMillisecond;

        // The horizontal ticks in the span shown: (count from the axis's start, position, value labelled), at most 1000.
        private IEnumerable<(long index, double position, object value)> HorizontalTicks()
        {
            double from = ValueAt(_plot.Left), to = ValueAt(_plot.Right);
            var time = HorizontalAxis as DateTimeContinuousAxis;
            if (HorizontalAxis is CategoricalAxis)
            {
                for (var i = Math.Max(0, (int)Math.Floor(from)); i < Math.Min(_categories.Count, Math.Ceiling(to)); i++)
                    yield return (i, i + 0.5, _categories[i]);
            }
            else if (time != null && time.MajorStep > 0 && time.MajorStepUnit <= TimeInterval.Month)
            {
                var months = Math.Max(1, (int)Math.Round(time.MajorStep)) * (time.MajorStepUnit == TimeInterval.Year ? 12 : time.MajorStepUnit == TimeInterval.Quarter ? 3 : 1);
                var start = ToTime(_x0);
                for (var k = 0; k < 1000 && start.Year + (long)k * months / 12 < 9998 && start.AddMonths(k * months).Ticks <= to; k++)
                    if (start.AddMonths(k * months).Ticks >= from)
                        yield return (k, start.AddMonths(k * months).Ticks, start.AddMonths(k * months));
            }
            else
            {
                var step = time != null && time.MajorStep > 0 ? time.MajorStep * UnitTicks(time.MajorStepUnit)
                    : HorizontalAxis is LinearAxis linear && linear.MajorStep > 0 ? linear.MajorStep : NiceStep(to - from, _plot.Width / 100);
                var first = (long)Math.Ceiling((from - _x0) / step);
                for (var k = first; k < first + 1000 && _x0 + k * step <= to; k++)
                    yield return (k, _x0 + k * step, time != null ? ToTime(_x0 + k * step) : (object)(_x0 + k * step));
            }
        }

        private void DrawAxes(DrawingContext dc)
        {
            var pen = new Pen(Brushes.Gray, 1);
            dc.DrawLine(pen, _plot.BottomLeft, _plot.BottomRight);
            dc.DrawLine(pen, _plot.TopLeft, _plot.BottomLeft);
            var interval = Math.Max(1, HorizontalAxis?.LabelInterval ?? 1);
            foreach (var (index, position, value) in HorizontalAxis == null ? Enumerable.Empty<(long, double, object)>() : HorizontalTicks())
            {
                var x = XAt(position);
                dc.DrawLine(pen, new Point(x, _plot.Bottom), new Point(x, _plot.Bottom + 3));
                if (index % interval == 0)
                {
                    var label = Text(Label(value, HorizontalAxis?.LabelFormat));
                    dc.DrawText(label, new Point(x - label.Width / 2, _plot.Bottom + 3));
                }
            }
            if (HorizontalAxis?.Title != null)
            {
                var title = Text(HorizontalAxis.Title);
                dc.DrawText(title, new Point(_plot.X + (_plot.Width - title.Width) / 2, _plot.Bottom + 19));
            }
            var vertical = VerticalAxis as LinearAxis;
            var step = vertical != null && vertical.MajorStep > 0 ? vertical.MajorStep : NiceStep((_y1 - _y0) / Zoom.Height, _plot.Height / 40);
            for (var k = Math.Ceiling(_y0 / step); VerticalAxis != null && k * step <= _y1 && k < Math.Ceiling(_y0 / step) + 1000; k++)
            {
                var y = YAt(k * step);
                if (y < _plot.Top || y > _plot.Bottom)
                    continue;
                var label = Text(Label(k * step, VerticalAxis?.LabelFormat));
                dc.DrawLine(pen, new Point(_plot.X - 3, y), new Point(_plot.X, y));
                dc.DrawText(label, new Point(_plot.X - 4 - label.Width, y - label.Height / 2));
            }
            if (VerticalAxis?.Title != null)
            {
                var title = Text(VerticalAxis.Title);
                dc.PushTransform(new RotateTransform(-90, 0, 0));
                dc.DrawText(title, new Point(-_plot.Y - (_plot.Height + title.Width) / 2, 0));
                dc.Pop();
            }
        }
    }
}
