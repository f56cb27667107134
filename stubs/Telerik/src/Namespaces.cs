// Stand-in for Telerik UI for WPF (not served): the types of Telerik's other namespaces that the client uses.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Telerik.Windows
{
    public delegate void RadRoutedEventHandler(object sender, RadRoutedEventArgs e);

    public class RadRoutedEventArgs : RoutedEventArgs
    {
        public RadRoutedEventArgs() { }
        public RadRoutedEventArgs(RoutedEvent routedEvent, object source) : base(routedEvent, source) { }
    }
}

namespace Telerik.Windows.Controls.Docking
{
    public class StateChangeEventArgs : Telerik.Windows.RadRoutedEventArgs
    {
        public IEnumerable<RadPane> Panes { get; set; }
    }
}

namespace Telerik.Windows.Controls.Timeline
{
    public class TimelineDataItem
    {
        public object DataItem { get; set; }
        public DateTime Date { get; set; }
        public TimeSpan Duration { get; set; }
    }
}

namespace Telerik.Windows.Controls.TreeView
{
    public enum DropPosition { Before, Inside, After }

    /// <summary>How a tree view's items panel virtualizes: Hierarchical also virtualizes nested items.</summary>
    public enum VirtualizationMode { Standard, Recycling, Hierarchical }

    public class TreeViewPanel : VirtualizingStackPanel
    {
        /// <summary>
        /// Registered only; in this stub the mode never changes how the panel virtualizes, unlike
        /// Telerik.
        /// </summary>
        public static readonly DependencyProperty VirtualizationModeProperty =
            DependencyProperty.RegisterAttached("VirtualizationMode", typeof(VirtualizationMode), typeof(TreeViewPanel), new PropertyMetadata(VirtualizationMode.Standard));
    }
}

namespace Telerik.Windows.Controls.Legend
{
    public class LegendItem : DependencyObject
    {
        public string Title { get; set; }
        public Brush MarkerFill { get; set; }
        public Brush MarkerStroke { get; set; }
        public object Presenter { get; set; }
    }

    public class LegendItemCollection : ObservableCollection<LegendItem> { }
}

namespace Telerik.Windows.Controls.Navigation
{
    public static class RadWindowInteropHelper
    {
        /// <summary>
        /// Always false here, whatever is set on obj; Telerik returns the value set on the window.
        /// </summary>
        public static bool GetShowInTaskbar(DependencyObject obj) => false;
    }
}

namespace Telerik.Windows.Controls.ColorEditor
{
    public static class ColorConverter
    {
        public static Color ColorFromString(string value) => (Color)System.Windows.Media.ColorConverter.ConvertFromString(value);
    }
}

namespace Telerik.Windows.Documents.Fixed
{
    public class PdfDocumentSource
    {
        public PdfDocumentSource(Stream stream)
        {
            // Only keeps the stream; Telerik's source reads the PDF from it.
            Stream = stream;
        }

        public Stream Stream { get; }
    }
}

namespace Telerik.Charting
{
    public enum ChartAxisLabelFitMode { None, MultiLine, Rotate }

    public struct ValueRange<T> where T : System.IComparable
    {
        public ValueRange(T minimum, T maximum) { Minimum = minimum; Maximum = maximum; }
        public T Minimum { get; set; }
        public T Maximum { get; set; }
    }

    public struct RadRect
    {
        public RadRect(double x, double y, double width, double height) { X = x; Y = y; Width = width; Height = height; }
        public double X { get; set; }
        public double Y { get; set; }
        public double Width { get; set; }
        public double Height { get; set; }
        public RadPoint Location => new RadPoint(X, Y);
        public double Right => X + Width;
        public double Bottom => Y + Height;
    }

    public struct RadPoint
    {
        public RadPoint(double x, double y) { X = x; Y = y; }
        public double X { get; set; }
        public double Y { get; set; }
    }

    public struct DataTuple
    {
        public DataTuple(object firstValue, object secondValue) { FirstValue = firstValue; SecondValue = secondValue; }
        public object FirstValue { get; }
        public object SecondValue { get; }
    }
}

namespace Telerik.Windows.Controls.Charting
{
    public class ChartArea : Control { }
}

namespace Telerik.Charting
{
    public enum TimeInterval { Year, Quarter, Month, Week, Day, Hour, Minute, Second, Millisecond }
}

namespace Telerik.Windows.Media.Imaging
{
    public static class ExportExtensions
    {
        public static void ExportToImage(this FrameworkElement element, Stream stream, System.Windows.Media.Imaging.BitmapEncoder encoder)
        {
            var bitmap = new System.Windows.Media.Imaging.RenderTargetBitmap((int)System.Math.Max(1, element.ActualWidth), (int)System.Math.Max(1, element.ActualHeight), 96, 96, PixelFormats.Pbgra32);
            bitmap.Render(element);
            encoder.Frames.Add(System.Windows.Media.Imaging.BitmapFrame.Create(bitmap));
            encoder.Save(stream);
        }
    }
}

namespace Telerik.Windows.Controls
{
    public class RadToolBarSeparator : Separator { }

    public static class ChildrenOfTypeExtensions
    {
        public static IEnumerable<T> ChildrenOfType<T>(this DependencyObject element) where T : DependencyObject
        {
            for (var i = 0; i < VisualTreeHelper.GetChildrenCount(element); i++)
            {
                var child = VisualTreeHelper.GetChild(element, i);
                if (child is T match)
                    yield return match;
                foreach (var descendant in ChildrenOfType<T>(child))
                    yield return descendant;
            }
        }
    }
}
