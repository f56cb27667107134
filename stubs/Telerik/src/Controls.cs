// Stand-in for Telerik UI for WPF (not served): the Rad* controls the client's XAML and code use, each over the
// plain WPF control it extends, with only the members the code calls.
using System;
using System.Collections;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace Telerik.Windows.Controls
{
    public class RadButton : Button { }

    public class RadToggleButton : ToggleButton { }

    public class RadComboBox : ComboBox { }

    public class RadNumericUpDown : RangeBase
    {
        public System.Globalization.NumberFormatInfo NumberFormatInfo { get; set; }
    }

    public class RadListBox : ListBox
    {
        public ListBoxSelectionHelper SelectionHelper => new ListBoxSelectionHelper(this);
    }

    public class ListBoxSelectionHelper
    {
        private readonly ListBox _listBox;
        public ListBoxSelectionHelper(ListBox listBox) { _listBox = listBox; }
        public void SelectItems(IEnumerable items)
        {
            foreach (var item in items)
                _listBox.SelectedItems.Add(item);
        }
    }

    public class RadToolBar : ToolBar { }

    public class RadTabControl : TabControl { }

    public class RadTabItem : TabItem { }

    public class RadTreeViewItem : TreeViewItem
    {
        public object Item { get; set; }
        public bool IsRootItem => RootItem == this;
        public RadTreeViewItem RootItem
        {
            get
            {
                var item = this;
                while (ItemsControl.ItemsControlFromItemContainer(item) is RadTreeViewItem parent)
                    item = parent;
                return item;
            }
        }
    }

    public class RadTreeViewItemPreparedEventArgs : Telerik.Windows.RadRoutedEventArgs
    {
        public RadTreeViewItem PreparedItem { get; set; }
    }

    // SelectedItem is settable, as Telerik's is (WPF's TreeView's is read-only): it follows the item the user selects,
    // and an item set to it is selected where its container is made (null clears the selection).
    public class RadTreeView : System.Windows.Controls.TreeView
    {
        public static readonly new DependencyProperty SelectedItemProperty = DependencyProperty.Register("SelectedItem", typeof(object), typeof(RadTreeView),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, (d, e) => ((RadTreeView)d).Select(e.NewValue)));

        public new object SelectedItem
        {
            get => GetValue(SelectedItemProperty);
            set => SetValue(SelectedItemProperty, value);
        }

        protected override void OnSelectedItemChanged(RoutedPropertyChangedEventArgs<object> e)
        {
            base.OnSelectedItemChanged(e);
            SetCurrentValue(SelectedItemProperty, e.NewValue);
        }

        private void Select(object item)
        {
            var container = Container(this, item ?? base.SelectedItem);
            if (container != null)
                container.IsSelected = item != null;
        }

        private static TreeViewItem Container(ItemsControl parent, object item)
        {
            if (item == null)
                return null;
            if (parent.ItemContainerGenerator.ContainerFromItem(item) is TreeViewItem container)
                return container;
            foreach (var child in parent.Items)
                if (parent.ItemContainerGenerator.ContainerFromItem(child) is TreeViewItem childContainer && Container(childContainer, item) is TreeViewItem found)
                    return found;
            return null;
        }

        /// <summary>
        /// Only the top-level containers that already exist are collapsed. Telerik's CollapseAll
        /// collapses every item down the tree.
        /// </summary>
        public void CollapseAll()
        {
            foreach (var item in Items)
                if (ItemContainerGenerator.ContainerFromItem(item) is TreeViewItem container)
                    container.IsExpanded = false;
        }

        /// <summary>
        /// This is only stored and has no effect here. In Telerik it turns UI virtualization on or
        /// off.
        /// </summary>
        public bool IsVirtualizing { get; set; }
    }

    public class RadBusyIndicator : ContentControl
    {
        public static readonly DependencyProperty IsBusyProperty = DependencyProperty.Register("IsBusy", typeof(bool), typeof(RadBusyIndicator));

        /// <summary>
        /// This is only stored, and the content shows unchanged. Telerik's control overlays a busy
        /// indicator while it is true.
        /// </summary>
        public bool IsBusy
        {
            get => (bool)GetValue(IsBusyProperty);
            set => SetValue(IsBusyProperty, value);
        }
    }

    // Value is the number the box reads (null when it reads none) and shows what is set; Mask is not applied.
    public class RadMaskedNumericInput : TextBox
    {
        public static readonly DependencyProperty ValueProperty = DependencyProperty.Register("Value", typeof(double?), typeof(RadMaskedNumericInput),
            new PropertyMetadata(null, (d, e) =>
            {
                if (!Equals(((RadMaskedNumericInput)d).Read(), e.NewValue))
                    d.SetCurrentValue(TextProperty, Convert.ToString(e.NewValue));
            }));

        public double? Value
        {
            get => (double?)GetValue(ValueProperty);
            set => SetValue(ValueProperty, value);
        }

        public string Mask { get; set; }

        private double? Read() => double.TryParse(Text, out var value) ? value : (double?)null;

        protected override void OnTextChanged(TextChangedEventArgs e)
        {
            base.OnTextChanged(e);
            SetCurrentValue(ValueProperty, Read());
        }
    }

    public class RadDatePicker : DatePicker { }

    /// <summary>
    /// This offers no time input and does not apply Culture. Telerik's control picks a time as well
    /// as a date.
    /// </summary>
    public class RadDateTimePicker : Control
    {
        // Shows its value in a date picker (a template-less control draws nothing).
        static RadDateTimePicker()
        {
            var picker = new FrameworkElementFactory(typeof(DatePicker));
            picker.SetBinding(DatePicker.SelectedDateProperty, new System.Windows.Data.Binding("SelectedValue") { RelativeSource = System.Windows.Data.RelativeSource.TemplatedParent, Mode = System.Windows.Data.BindingMode.TwoWay });
            TemplateProperty.OverrideMetadata(typeof(RadDateTimePicker), new FrameworkPropertyMetadata(new ControlTemplate(typeof(RadDateTimePicker)) { VisualTree = picker }));
        }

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

    // Draws each item as a bar from its StartPath value for its DurationPath span, placed between PeriodStart and
    // PeriodEnd, a row per GroupPath value; a left click on a bar picks its item.
    public class RadTimeline : Control
    {
        public static readonly DependencyProperty ItemsSourceProperty = DependencyProperty.Register("ItemsSource", typeof(IEnumerable), typeof(RadTimeline),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.AffectsRender, (d, e) =>
            {
                var timeline = (RadTimeline)d;
                if (e.OldValue is System.Collections.Specialized.INotifyCollectionChanged old) old.CollectionChanged -= timeline.Redraw;
                if (e.NewValue is System.Collections.Specialized.INotifyCollectionChanged added) added.CollectionChanged += timeline.Redraw;
            }));

        public static readonly DependencyProperty PeriodStartProperty = DependencyProperty.Register("PeriodStart", typeof(DateTime), typeof(RadTimeline),
            new FrameworkPropertyMetadata(DateTime.MinValue, FrameworkPropertyMetadataOptions.AffectsRender));

        public static readonly DependencyProperty PeriodEndProperty = DependencyProperty.Register("PeriodEnd", typeof(DateTime), typeof(RadTimeline),
            new FrameworkPropertyMetadata(DateTime.MinValue, FrameworkPropertyMetadataOptions.AffectsRender));

        public DataTemplate TimelineItemTemplate { get; set; }
        public IEnumerable ItemsSource { get => (IEnumerable)GetValue(ItemsSourceProperty); set => SetValue(ItemsSourceProperty, value); }
        public DateTime PeriodStart { get => (DateTime)GetValue(PeriodStartProperty); set => SetValue(PeriodStartProperty, value); }
        public DateTime PeriodEnd { get => (DateTime)GetValue(PeriodEndProperty); set => SetValue(PeriodEndProperty, value); }
        public string StartPath { get; set; }
        public string DurationPath { get; set; }
        public string GroupPath { get; set; }

        /// <summary>The picked item: a TimelineDataItem over the clicked item, with its start (Date) and Duration.</summary>
        public object SelectedItem { get; private set; }

        /// <summary>Raised when a click picks another item; AddedItems holds the new SelectedItem, RemovedItems the one before.</summary>
        public event EventHandler<SelectionChangeEventArgs> SelectionChanged;

        private void Redraw(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e) => InvalidateVisual();

        private static object Read(object item, string path) => path?.Split('.').Aggregate(item, (o, name) => o?.GetType().GetProperty(name)?.GetValue(o));

        // Each shown item with its start, its duration and its bar, as OnRender draws them and a click finds them.
        private System.Collections.Generic.IEnumerable<(object Item, DateTime Start, TimeSpan Duration, Rect Bar)> Bars()
        {
            var span = (PeriodEnd - PeriodStart).Ticks;
            if (ItemsSource == null || span <= 0)
                yield break;
            var groups = new System.Collections.Generic.List<object>();
            foreach (var item in ItemsSource)
            {
                var group = Read(item, GroupPath);
                if (!groups.Contains(group))
                    groups.Add(group);
                // Without a DurationPath an item is an instant one (as Telerik shows it), marked 2 px wide; one
                // without a start is left out.
                var start = Read(item, StartPath) as DateTime?;
                var duration = DurationPath == null ? TimeSpan.Zero : (TimeSpan)Read(item, DurationPath);
                if (start == null || start > PeriodEnd || start + duration < PeriodStart)
                    continue;
                var left = Math.Max(0, (start.Value - PeriodStart).Ticks * ActualWidth / span);
                var right = Math.Min(ActualWidth, Math.Max(left + 2, (start.Value + duration - PeriodStart).Ticks * ActualWidth / span));
                yield return (item, start.Value, duration, new Rect(left, groups.IndexOf(group) * 16 + 2, right - left, 12));
            }
        }

        protected override void OnRender(System.Windows.Media.DrawingContext dc)
        {
            foreach (var bar in Bars())
                dc.DrawRectangle(System.Windows.Media.Brushes.SteelBlue, null, bar.Bar);
        }

        // The bar under the mouse (the last drawn, on top, where bars overlap) picks its item; a click off the bars
        // or on the picked item changes nothing.
        protected override void OnMouseLeftButtonDown(System.Windows.Input.MouseButtonEventArgs e)
        {
            base.OnMouseLeftButtonDown(e);
            var point = e.GetPosition(this);
            var bar = Bars().LastOrDefault(b => b.Bar.Contains(point));
            if (bar.Item == null || bar.Item == (SelectedItem as Timeline.TimelineDataItem)?.DataItem)
                return;
            var args = new SelectionChangeEventArgs();
            if (SelectedItem != null)
                args.RemovedItems.Add(SelectedItem);
            SelectedItem = new Timeline.TimelineDataItem { DataItem = bar.Item, Date = bar.Start, Duration = bar.Duration };
            args.AddedItems.Add(SelectedItem);
            SelectionChanged?.Invoke(this, args);
        }
    }

    public class RadLegend : Control
    {
        public static readonly DependencyProperty ItemsProperty = DependencyProperty.Register("Items", typeof(Telerik.Windows.Controls.Legend.LegendItemCollection), typeof(RadLegend));

        public Telerik.Windows.Controls.Legend.LegendItemCollection Items
        {
            get => (Telerik.Windows.Controls.Legend.LegendItemCollection)GetValue(ItemsProperty);
            set => SetValue(ItemsProperty, value);
        }
    }

    public class RadChart : Control
    {
        public Style LegendStyle { get; set; }
    }

    public class ChartLegend : ItemsControl { }

    // Shows how many bytes its document holds (it renders no PDF).
    public class RadPdfViewer : Control
    {
        public static readonly DependencyProperty DocumentSourceProperty = DependencyProperty.Register("DocumentSource", typeof(Telerik.Windows.Documents.Fixed.PdfDocumentSource), typeof(RadPdfViewer),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.AffectsRender));

        public Telerik.Windows.Documents.Fixed.PdfDocumentSource DocumentSource
        {
            get => (Telerik.Windows.Documents.Fixed.PdfDocumentSource)GetValue(DocumentSourceProperty);
            set => SetValue(DocumentSourceProperty, value);
        }

        protected override void OnRender(System.Windows.Media.DrawingContext dc)
        {
            if (DocumentSource?.Stream != null)
                dc.DrawText(new System.Windows.Media.FormattedText("PDF, " + DocumentSource.Stream.Length + " bytes", System.Globalization.CultureInfo.CurrentUICulture,
                    FlowDirection.LeftToRight, new System.Windows.Media.Typeface("Segoe UI"), 12, System.Windows.Media.Brushes.Black, 1.0), new Point(4, 4));
        }
    }

    // The split containers dock left in turn; the document host, shown after them, fills the rest of the window and
    // takes the docking's data context.
    public class RadDocking : ItemsControl
    {
        private object _documentHost;

        public RadDocking() => ItemsPanel = new ItemsPanelTemplate(new FrameworkElementFactory(typeof(DockPanel)));

        public object DocumentHost
        {
            get => _documentHost;
            set => Items.Add(_documentHost = value);
        }
    }

    public enum DockState { DockedLeft, DockedRight, DockedTop, DockedBottom, FloatingDockable, FloatingOnly }

    public interface ISplitItem { }

    public class RadSplitContainer : ItemsControl, ISplitItem
    {
        /// <summary>
        /// dockPosition and relativeTo are ignored here, and the item is just appended. Telerik
        /// places it at that position beside relativeTo.
        /// </summary>
        public void AddItem(ISplitItem item, Telerik.Windows.Controls.Docking.DockPosition dockPosition, ISplitItem relativeTo = null) => Items.Add(item);

        public DockState InitialPosition { get; set; }
    }

    public class RadPaneGroup : TabControl, ISplitItem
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
        public bool IsHidden { get; set; }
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

namespace Telerik.Windows.Controls
{
    public enum PlacementMode { Bottom, Right, Left, Top, Mouse, MousePoint }

    public class RadContextMenu : ItemsControl
    {
        public PlacementMode Placement { get; set; }
        public UIElement PlacementTarget { get; set; }
        /// <summary>
        /// Setting this only stores the value and opens nothing. In Telerik, setting it to true
        /// shows the menu.
        /// </summary>
        public bool IsOpen { get; set; }
        public static void SetContextMenu(DependencyObject element, RadContextMenu menu) => element.SetValue(ContextMenuProperty, menu);
        public static readonly DependencyProperty ContextMenuProperty = DependencyProperty.RegisterAttached("ContextMenu", typeof(RadContextMenu), typeof(RadContextMenu));
    }

    public class RadMenuItem : MenuItem
    {
        public new event Telerik.Windows.RadRoutedEventHandler Click;

        protected override void OnClick()
        {
            base.OnClick();
            Click?.Invoke(this, new Telerik.Windows.RadRoutedEventArgs(MenuItem.ClickEvent, this));
        }
    }

    public class DelegateCommand : System.Windows.Input.ICommand
    {
        private readonly Action<object> _execute;
        private readonly Predicate<object> _canExecute;

        public DelegateCommand(Action<object> execute, Predicate<object> canExecute = null)
        {
            _execute = execute;
            _canExecute = canExecute;
        }

        public event EventHandler CanExecuteChanged;

        public bool CanExecute(object parameter) => _canExecute?.Invoke(parameter) ?? true;

        public void Execute(object parameter) => _execute(parameter);

        public void InvalidateCanExecute() => CanExecuteChanged?.Invoke(this, EventArgs.Empty);
    }

    public class Theme { }

    public class Office_BlackTheme : Theme { }

    public static class StyleManager
    {
        public static readonly DependencyProperty ThemeProperty = DependencyProperty.RegisterAttached("Theme", typeof(Theme), typeof(StyleManager));
        public static Theme ApplicationTheme { get; set; }
        /// <summary>
        /// This only stores the value, as ApplicationTheme does, and no theme styles are applied.
        /// Telerik's StyleManager restyles the element with the theme.
        /// </summary>
        public static void SetTheme(DependencyObject element, Theme theme) => element.SetValue(ThemeProperty, theme);
    }
}
