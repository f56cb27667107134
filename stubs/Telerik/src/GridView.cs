// Stand-in for Telerik UI for WPF's RadGridView (not served): a list view drawing Telerik's column collection as a
// WPF grid view (or, with none declared and AutoGenerateColumns, a column per property of the items).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;

namespace Telerik.Windows.Controls
{
    public abstract class GridViewColumn : FrameworkContentElement
    {
        public object Header { get; set; }
        public string UniqueName { get; set; }
        public double ActualWidth { get; set; }
        public double MaxWidth { get; set; }
        public bool IsVisible { get; set; } = true;
        public bool IsReadOnly { get; set; }
        public Telerik.Windows.Data.IColumnFilterDescriptor ColumnFilterDescriptor { get; } = new Telerik.Windows.Data.ColumnFilterDescriptor();
    }

    public abstract class GridViewBoundColumnBase : GridViewColumn
    {
        public BindingBase DataMemberBinding { get; set; }
    }

    public class GridViewDataColumn : GridViewBoundColumnBase
    {
        public DataTemplate CellTemplate { get; set; }
    }

    public class GridViewCheckBoxColumn : GridViewBoundColumnBase
    {
        internal DataTemplate CheckBoxTemplate()
        {
            var box = new FrameworkElementFactory(typeof(CheckBox));
            box.SetBinding(ToggleButton.IsCheckedProperty, DataMemberBinding);
            return new DataTemplate { VisualTree = box };
        }
    }

    public class GridViewColumnCollection : ObservableCollection<GridViewColumn>
    {
        public GridViewColumn this[string uniqueName] => this.FirstOrDefault(c => c.UniqueName == uniqueName);
    }

    public class ColumnWidthChangedEventArgs : RoutedEventArgs
    {
        public GridViewColumn Column { get; set; }
    }

    public class SelectionChangeEventArgs : RoutedEventArgs
    {
        public System.Collections.Generic.IList<object> AddedItems { get; set; } = new System.Collections.Generic.List<object>();
        public System.Collections.Generic.IList<object> RemovedItems { get; set; } = new System.Collections.Generic.List<object>();
    }

    public class RadGridView : ListView, System.ComponentModel.INotifyPropertyChanged
    {
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        public RadGridView()
        {
            Columns = new GridViewColumnCollection();
        }

        public GridViewColumnCollection Columns { get; }

        public bool AutoGenerateColumns { get; set; } = true;

        public bool IsReadOnly { get; set; }

        public bool ShowGroupPanel { get; set; }

        // A data column shows its member (a check box column as a check box), a column with a cell template the
        // template over the row's item; a header left out is the member's name.
        protected override void OnInitialized(EventArgs e)
        {
            base.OnInitialized(e);
            // Columns are read once here, so later changes to Columns or IsVisible never reach the
            // view, unlike Telerik.
            if (Columns.Count > 0)
                View = NewView(Columns.Where(c => c.IsVisible).Select(column => new System.Windows.Controls.GridViewColumn
                {
                    Header = column.Header ?? ((column as GridViewBoundColumnBase)?.DataMemberBinding as Binding)?.Path?.Path,
                    DisplayMemberBinding = column is GridViewDataColumn data && data.CellTemplate == null ? data.DataMemberBinding : null,
                    CellTemplate = (column as GridViewDataColumn)?.CellTemplate ?? (column as GridViewCheckBoxColumn)?.CheckBoxTemplate()
                }));
        }

        protected override void OnItemsSourceChanged(IEnumerable oldValue, IEnumerable newValue)
        {
            base.OnItemsSourceChanged(oldValue, newValue);
            var itemType = newValue?.GetType().GetInterfaces().FirstOrDefault(i => i.IsGenericType && i.GetGenericTypeDefinition() == typeof(IEnumerable<>))?.GetGenericArguments()[0];
            if (Columns.Count == 0 && AutoGenerateColumns && itemType != null && itemType != typeof(object))
                View = NewView(itemType.GetProperties().Where(p => p.GetIndexParameters().Length == 0)
                    .Select(p => new System.Windows.Controls.GridViewColumn { Header = p.Name, DisplayMemberBinding = new Binding(p.Name) }));
        }

        private static System.Windows.Controls.GridView NewView(IEnumerable<System.Windows.Controls.GridViewColumn> columns)
        {
            var view = new System.Windows.Controls.GridView();
            foreach (var column in columns)
                view.Columns.Add(column);
            return view;
        }

        /// <summary>
        /// Never raised in this stub, nor is ColumnWidthChanged; Telerik raises both.
        /// </summary>
        public event EventHandler<EventArgs> DataLoaded;

        public void Rebind() => Items.Refresh();

        public event EventHandler<ColumnWidthChangedEventArgs> ColumnWidthChanged;
    }
}

namespace Telerik.Windows.Controls.GridView
{
    public class GridViewRow : Control
    {
        public object Item { get; set; }
        public bool IsSelected { get; set; }
    }

    public class GridViewCell : ContentControl
    {
        public GridViewColumn Column { get; set; }
    }
}
