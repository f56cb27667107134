// Stand-in for Visiblox charts for WPF (not served): the chart control, axes, ranges, data series, chart series,
// behaviours and annotations the client's XAML and code use. The chart draws its series as lines over their axes'
// ranges (an axis with no Range set spans its series' data; a scatter series as dots); a BindableDataSeries reads its
// points from a bound list. Series and Title can be bound; the title is drawn.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;

namespace Visiblox.Charts
{
    public interface IRange
    {
        IComparable Minimum { get; set; }
        IComparable Maximum { get; set; }
    }

    public class DoubleRange : IRange
    {
        public DoubleRange() { }
        public DoubleRange(double minimum, double maximum) { Minimum = minimum; Maximum = maximum; }
        public IComparable Minimum { get; set; }
        public IComparable Maximum { get; set; }
    }

    public class CategoryRange : IRange
    {
        public List<object> Categories { get; } = new List<object>();
        public IComparable Minimum { get; set; }
        public IComparable Maximum { get; set; }
    }

    public interface IAxis
    {
        IRange Range { get; set; }
        IRange ActualRange { get; }
    }

    public abstract class AxisBase : Control, IAxis
    {
        public IRange Range { get; set; }
        public IRange ActualRange => Range ?? Chart?.DataRange(this);
        public object Title { get; set; }
        internal Chart Chart { get; set; }
    }

    public class LinearAxis : AxisBase { }

    public class DateTimeAxis : AxisBase { }

    public class CategoryAxis : AxisBase { }

    public interface IDataPoint
    {
        IComparable X { get; }
        IComparable Y { get; }
    }

    public class DataPoint<TX, TY> : IDataPoint where TX : IComparable where TY : IComparable
    {
        public DataPoint() { }
        public DataPoint(TX x, TY y) { X = x; Y = y; }
        public TX X { get; set; }
        public TY Y { get; set; }
        IComparable IDataPoint.X => X;
        IComparable IDataPoint.Y => Y;
    }

    public interface IDataSeries : IEnumerable
    {
        string Title { get; set; }
    }

    public class DataSeries<TX, TY> : ObservableCollection<IDataPoint>, IDataSeries where TX : IComparable where TY : IComparable
    {
        public DataSeries() { }
        public DataSeries(string title) { Title = title; }
        public string Title { get; set; }
    }

    public interface IChartSeries
    {
        IDataSeries DataSeries { get; set; }
    }

    /// <summary>A data series over a bound list: each item's X and Y are read through XValueBinding / YValueBinding.</summary>
    public class BindableDataSeries : Freezable, IDataSeries
    {
        public static readonly DependencyProperty ItemsSourceProperty = DependencyProperty.Register("ItemsSource", typeof(IEnumerable), typeof(BindableDataSeries));

        public IEnumerable ItemsSource
        {
            get => (IEnumerable)GetValue(ItemsSourceProperty);
            set => SetValue(ItemsSourceProperty, value);
        }

        public BindingBase XValueBinding { get; set; }
        public BindingBase YValueBinding { get; set; }
        public string Title { get; set; }

        public IEnumerator GetEnumerator()
        {
            FrameworkElement x = Probe(XValueBinding), y = Probe(YValueBinding);
            foreach (var item in ItemsSource ?? new object[0])
            {
                x.DataContext = y.DataContext = item;
                yield return new DataPoint<double, double>(Convert.ToDouble(x.Tag), Convert.ToDouble(y.Tag));
            }
        }

        private static FrameworkElement Probe(BindingBase binding)
        {
            var probe = new FrameworkElement();
            probe.SetBinding(FrameworkElement.TagProperty, binding);
            return probe;
        }

        protected override Freezable CreateInstanceCore() => new BindableDataSeries();
    }

    public class SeriesCollection<T> : ObservableCollection<T> { }

    public abstract class ChartSeriesBase : Control, IChartSeries
    {
        // A dependency property, so a bindable data series set in XAML binds in the series' data context and a
        // change of it redraws the chart.
        public static readonly DependencyProperty DataSeriesProperty = DependencyProperty.Register("DataSeries", typeof(IDataSeries), typeof(ChartSeriesBase),
            new PropertyMetadata(null, (d, e) => ((ChartSeriesBase)d).OnDataSeriesChanged(e)));

        public IDataSeries DataSeries
        {
            get => (IDataSeries)GetValue(DataSeriesProperty);
            set => SetValue(DataSeriesProperty, value);
        }

        public IAxis YAxis { get; set; }
        internal Chart Chart { get; set; }

        private void OnDataSeriesChanged(DependencyPropertyChangedEventArgs e)
        {
            if (e.OldValue is Freezable old)
                old.Changed -= Redraw;
            if (e.NewValue is Freezable data)
                data.Changed += Redraw;
            Redraw(this, EventArgs.Empty);
        }

        private void Redraw(object sender, EventArgs e) => Chart?.InvalidateVisual();
    }

    public class LineSeries : ChartSeriesBase
    {
        public static readonly DependencyProperty LineStrokeProperty = DependencyProperty.Register("LineStroke", typeof(Brush), typeof(LineSeries));

        public Brush LineStroke
        {
            get => (Brush)GetValue(LineStrokeProperty);
            set => SetValue(LineStrokeProperty, value);
        }
    }

    public enum NullHandlingMode { Skip, Discontinuous }

    /// <summary>
    /// The null-handling settings are ignored, so this series is drawn as an ordinary line.
    /// Visiblox breaks or skips the line at null points.
    /// </summary>
    public class DiscontinuousLineSeries : LineSeries
    {
        public NullHandlingMode NullHandlingMode { get; set; }
        public Style NullHandlingStyle { get; set; }
        public Style NormalStyle { get; set; }
    }

    public class ScatterSeries : ChartSeriesBase { }

    public interface IBehaviour { }

    public abstract class BehaviourBase : IBehaviour
    {
        public bool IsEnabled { get; set; } = true;
    }

    public class ZoomBehaviour : BehaviourBase { }

    public class CrosshairBehaviour : BehaviourBase { }

    public class BehaviourManager : BehaviourBase
    {
        public ObservableCollection<IBehaviour> Behaviours { get; } = new ObservableCollection<IBehaviour>();
        public bool AllowMultipleEnabled { get; set; }
    }

    public abstract class AnnotationBase : Control
    {
        public UIElement AnnotationElement { get; set; }
        public virtual void DoInvalidate() { }
        protected virtual void PopulateGrippers() { }
        protected void ClearGrippers() { }
        /// <summary>
        /// This always gives (0, 0). Visiblox returns where the data point is drawn on the chart.
        /// </summary>
        protected Point GetPointRenderPosition(IDataPoint point) => new Point();
    }

    public class Chart : Control
    {
        private static readonly Brush[] Palette = { Brushes.Red, Brushes.Goldenrod, Brushes.Blue, Brushes.Black };
        private IAxis _xAxis, _yAxis, _secondaryYAxis;

        public static readonly DependencyProperty SeriesProperty = DependencyProperty.Register("Series", typeof(SeriesCollection<IChartSeries>), typeof(Chart),
            new PropertyMetadata(null, (d, e) => ((Chart)d).OnSeriesChanged(e)));

        public static readonly DependencyProperty TitleProperty = DependencyProperty.Register("Title", typeof(object), typeof(Chart));

        public Chart()
        {
            Series = new SeriesCollection<IChartSeries>();
        }

        // Series take the chart's data context (their bindings) and redraw it when their data changes.
        private void OnSeriesChanged(DependencyPropertyChangedEventArgs e)
        {
            if (e.OldValue is SeriesCollection<IChartSeries> old)
                old.CollectionChanged -= OnSeriesAdded;
            if (e.NewValue is SeriesCollection<IChartSeries> added)
                added.CollectionChanged += OnSeriesAdded;
            OnSeriesAdded(this, new System.Collections.Specialized.NotifyCollectionChangedEventArgs(
                System.Collections.Specialized.NotifyCollectionChangedAction.Add, (IList)(e.NewValue as IList ?? new object[0])));
        }

        private void OnSeriesAdded(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            foreach (var series in (e.NewItems ?? new object[0]).OfType<ChartSeriesBase>())
            {
                series.Chart = this;
                series.SetBinding(DataContextProperty, new Binding(nameof(DataContext)) { Source = this });
            }
            InvalidateVisual();
        }

        public SeriesCollection<IChartSeries> Series
        {
            get => (SeriesCollection<IChartSeries>)GetValue(SeriesProperty);
            set => SetValue(SeriesProperty, value);
        }

        public IAxis XAxis { get => _xAxis; set => _xAxis = Own(value); }
        public IAxis YAxis { get => _yAxis; set => _yAxis = Own(value); }
        public IAxis SecondaryYAxis { get => _secondaryYAxis; set => _secondaryYAxis = Own(value); }
        /// <summary>
        /// The behaviour is stored but never applied, so zoom and crosshair do nothing here, unlike
        /// in Visiblox.
        /// </summary>
        public IBehaviour Behaviour { get; set; }
        public object Title
        {
            get => GetValue(TitleProperty);
            set => SetValue(TitleProperty, value);
        }

        private IAxis Own(IAxis axis)
        {
            if (axis is AxisBase owned)
                owned.Chart = this;
            InvalidateVisual();
            return axis;
        }

        private IAxis AxisOf(IChartSeries series) => (series as ChartSeriesBase)?.YAxis ?? YAxis;

        private static IEnumerable<IDataPoint> Points(IChartSeries series) => series.DataSeries?.OfType<IDataPoint>() ?? Enumerable.Empty<IDataPoint>();

        private static double ToDouble(IComparable value) => value is DateTime time ? time.Ticks : Convert.ToDouble(value);

        /// <summary>The span of the data an axis shows: X values for the X axis, else the Y values of the series on it.</summary>
        internal IRange DataRange(IAxis axis) => axis == XAxis ? Span(Series, true) : Span(Series.Where(s => AxisOf(s) == axis), false);

        private static IRange Span(IEnumerable<IChartSeries> series, bool x)
        {
            var values = series.SelectMany(Points).Select(p => ToDouble(x ? p.X : p.Y)).ToList();
            return values.Count == 0 ? new DoubleRange(0d, 0d) : new DoubleRange(values.Min(), values.Max());
        }

        protected override void OnRender(DrawingContext drawingContext)
        {
            base.OnRender(drawingContext);
            if (Title != null)
                drawingContext.DrawText(new FormattedText(Title.ToString(), System.Globalization.CultureInfo.CurrentUICulture,
                    FlowDirection.LeftToRight, new Typeface("Segoe UI"), 12, Brushes.Black, 1.0), new Point(2, 2));
            var x = XAxis?.ActualRange ?? Span(Series, true);
            for (var i = 0; i < Series.Count; i++)
            {
                var y = AxisOf(Series[i])?.ActualRange ?? Span(new[] { Series[i] }, false);
                var points = Points(Series[i]).Select(p => new Point(
                    Scale(ToDouble(p.X), x, ActualWidth), ActualHeight - Scale(ToDouble(p.Y), y, ActualHeight))).ToList();
                var pen = new Pen((Series[i] as LineSeries)?.LineStroke ?? Palette[i % Palette.Length], 1);
                for (var j = 0; j < points.Count; j++)
                    if (Series[i] is ScatterSeries)
                        drawingContext.DrawEllipse(pen.Brush, null, points[j], 2, 2);
                    else if (j > 0)
                        drawingContext.DrawLine(pen, points[j - 1], points[j]);
            }
        }

        private static double Scale(double value, IRange range, double length)
        {
            double min = ToDouble(range.Minimum), max = ToDouble(range.Maximum);
            return max > min ? (value - min) / (max - min) * length : length / 2;
        }
    }
}

namespace Visiblox.Charts.Primitives
{
    public enum AxisType { X, Y }
}
