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

    public class DateTimeContinuousAxis : CartesianAxis { }

    public class CategoricalAxis : CartesianAxis { }

    public abstract class ChartSeries : Control
    {
        public IEnumerable ItemsSource { get; set; }
    }

    public abstract class CartesianSeries : ChartSeries
    {
        public CartesianAxis VerticalAxis { get; set; }
        public CartesianAxis HorizontalAxis { get; set; }
    }

    public class LineSeries : CartesianSeries
    {
        public Brush Stroke { get; set; }
        public double StrokeThickness { get; set; }
    }

    public class ScatterLineSeries : CartesianSeries
    {
        public Brush Stroke { get; set; }
        public double StrokeThickness { get; set; }
    }

    public class PresenterCollection<T> : ObservableCollection<T> { }
}
