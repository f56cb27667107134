// Stand-in for Telerik UI for WPF's RadGridView (not served): a selector with Telerik's column collection.
using System;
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

    public class GridViewCheckBoxColumn : GridViewBoundColumnBase { }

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

    public class RadGridView : MultiSelector, System.ComponentModel.INotifyPropertyChanged
    {
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        public RadGridView()
        {
            Columns = new GridViewColumnCollection();
        }

        public GridViewColumnCollection Columns { get; }

        public bool AutoGenerateColumns { get; set; }

        public bool IsReadOnly { get; set; }

        public bool ShowGroupPanel { get; set; }

        public SelectionMode SelectionMode { get; set; }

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
