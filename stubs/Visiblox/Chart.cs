// Stand-in for Visiblox charts for WPF (not served): the chart control, axes, ranges, data series, chart series,
// behaviours and annotations the client's XAML and code use.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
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
        public IRange ActualRange => Range;
        public object Title { get; set; }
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

    public class SeriesCollection<T> : ObservableCollection<T> { }

    public abstract class ChartSeriesBase : Control, IChartSeries
    {
        public IDataSeries DataSeries { get; set; }
        public IAxis YAxis { get; set; }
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
        protected Point GetPointRenderPosition(IDataPoint point) => new Point();
    }

    public class Chart : Control
    {
        public Chart()
        {
            Series = new SeriesCollection<IChartSeries>();
        }

        public SeriesCollection<IChartSeries> Series { get; }
        public IAxis XAxis { get; set; }
        public IAxis YAxis { get; set; }
        public IAxis SecondaryYAxis { get; set; }
        public IBehaviour Behaviour { get; set; }
        public object Title { get; set; }
    }
}

namespace Visiblox.Charts.Primitives
{
    public enum AxisType { X, Y }
}
