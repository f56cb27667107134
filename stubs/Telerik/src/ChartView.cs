// Stand-in for Telerik UI for WPF's ChartView (not served): the chart, axes and series types the client uses.
using System.Collections;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Telerik.Windows.Controls.ChartView
{
    public abstract class Axis : Control
    {
        public object Title { get; set; }
    }

    public abstract class CartesianAxis : Axis
    {
        public AxisHorizontalLocation HorizontalLocation { get; set; }
    }

    public enum AxisHorizontalLocation { Left, Right }

    public class LinearAxis : CartesianAxis
    {
        public double Minimum { get; set; }
        public double Maximum { get; set; }
        public double MajorStep { get; set; }
    }

    public class DateTimeContinuousAxis : CartesianAxis
    {
        public Telerik.Charting.ValueRange<System.DateTime> ActualVisibleRange { get; set; }
    }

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
        public ChartAnnotationLabelDefinition HorizontalLineLabelDefinition { get; set; }
        public ChartAnnotationLabelDefinition VerticalLineLabelDefinition { get; set; }
    }

    public class ChartPanAndZoomBehavior : ChartBehavior { }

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
        public DataTemplate PointTemplate { get; set; }
        public CartesianAxis VerticalAxis { get; set; }
        public CartesianAxis HorizontalAxis { get; set; }
    }

    public class LineSeries : CartesianSeries
    {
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
