// Stand-in for Telerik UI for WPF (not served): the Rad* controls the client's XAML and code use, each over the
// plain WPF control it extends, with only the members the code calls.
using System;
using System.Collections;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace Telerik.Windows.Controls
{
    public class RadButton : Button { }

    public class RadToggleButton : ToggleButton { }

    public class RadComboBox : ComboBox { }

    public class RadListBox : ListBox { }

    public class RadToolBar : ToolBar { }

    public class RadTabControl : TabControl { }

    public class RadTabItem : TabItem { }

    public class RadTreeViewItem : TreeViewItem
    {
        public object Item { get; set; }
    }

    public class RadTreeViewItemPreparedEventArgs : Telerik.Windows.RadRoutedEventArgs
    {
        public RadTreeViewItem PreparedItem { get; set; }
    }

    public class RadTreeView : System.Windows.Controls.TreeView
    {
        public void CollapseAll()
        {
            foreach (var item in Items)
                if (ItemContainerGenerator.ContainerFromItem(item) is TreeViewItem container)
                    container.IsExpanded = false;
        }

        public bool IsVirtualizing { get; set; }
    }

    public class RadBusyIndicator : ContentControl
    {
        public static readonly DependencyProperty IsBusyProperty = DependencyProperty.Register("IsBusy", typeof(bool), typeof(RadBusyIndicator));

        public bool IsBusy
        {
            get => (bool)GetValue(IsBusyProperty);
            set => SetValue(IsBusyProperty, value);
        }
    }

    public class RadMaskedNumericInput : TextBox
    {
        public static readonly DependencyProperty ValueProperty = DependencyProperty.Register("Value", typeof(double?), typeof(RadMaskedNumericInput));

        public double? Value
        {
            get => (double?)GetValue(ValueProperty);
            set => SetValue(ValueProperty, value);
        }
    }

    public class RadDatePicker : DatePicker { }

    public class RadDateTimePicker : Control
    {
        public System.Globalization.CultureInfo Culture { get; set; }

        public static readonly DependencyProperty SelectedValueProperty = DependencyProperty.Register("SelectedValue", typeof(DateTime?), typeof(RadDateTimePicker));

        public DateTime? SelectedValue
        {
            get => (DateTime?)GetValue(SelectedValueProperty);
            set => SetValue(SelectedValueProperty, value);
        }
    }

    public partial class RadWindow : HeaderedContentControl
    {
        private Window _window;

        public bool? DialogResult { get; set; }

        public WindowStartupLocation WindowStartupLocation { get; set; }

        public event EventHandler<WindowClosedEventArgs> Closed;

        public void Show() => CreateWindow().Show();

        public void ShowDialog() => CreateWindow().ShowDialog();

        public void Close() => _window?.Close();

        private Window CreateWindow()
        {
            _window = new Window { Title = Convert.ToString(Header), Content = this, SizeToContent = SizeToContent.WidthAndHeight, WindowStartupLocation = WindowStartupLocation };
            _window.Closed += (s, e) => Closed?.Invoke(this, new WindowClosedEventArgs { DialogResult = DialogResult });
            return _window;
        }
    }

    public class RadPrompt : RadWindow { }

    public class RadTimeline : Control
    {
        public DataTemplate TimelineItemTemplate { get; set; }
    }

    public class RadLegend : ItemsControl { }

    public class RadChart : Control
    {
        public Style LegendStyle { get; set; }
    }

    public class ChartLegend : ItemsControl { }

    public class RadCartesianChart : Control
    {
        public System.Collections.ObjectModel.ObservableCollection<object> Annotations { get; } = new System.Collections.ObjectModel.ObservableCollection<object>();
    }

    public class RadPdfViewer : Control { }

    public class RadDocking : ItemsControl
    {
        public object DocumentHost { get; set; }
    }

    public enum DockState { DockedLeft, DockedRight, DockedTop, DockedBottom, FloatingDockable, FloatingOnly }

    public class RadSplitContainer : ItemsControl
    {
        public void AddItem(RadPaneGroup paneGroup, Telerik.Windows.Controls.Docking.DockPosition dockPosition) => Items.Add(paneGroup);

        public DockState InitialPosition { get; set; }
    }

    public class RadPaneGroup : TabControl
    {
        public void PinAllPanes()
        {
            foreach (var pane in Items)
                if (pane is RadPane radPane)
                    radPane.IsPinned = true;
        }
    }

    public class RadPane : TabItem
    {
        public bool IsPinned { get; set; } = true;
        public double AutoHideWidth { get; set; }
        public double AutoHideHeight { get; set; }

        public bool CanUserClose { get; set; }
    }
}

namespace Telerik.Windows.Controls
{
    public static class ParentOfTypeExtensions
    {
        public static T GetVisualParent<T>(this DependencyObject element) where T : DependencyObject
        {
            var parent = System.Windows.Media.VisualTreeHelper.GetParent(element);
            while (parent != null && !(parent is T))
                parent = System.Windows.Media.VisualTreeHelper.GetParent(parent);
            return parent as T;
        }
    }
}

namespace Telerik.Windows.Controls.Docking
{
    public enum DockPosition { Left, Right, Top, Bottom, Center }
}
