// Stand-in for Telerik UI for WPF's Telerik.Windows.Data (not served): filter descriptors the client's grids use.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Telerik.Windows.Data
{
    public enum FilterOperator { IsEqualTo, IsNotEqualTo, IsLessThan, IsLessThanOrEqualTo, IsGreaterThan, IsGreaterThanOrEqualTo, Contains, DoesNotContain, StartsWith, EndsWith, IsContainedIn, IsNotContainedIn, IsNull, IsNotNull, IsEmpty, IsNotEmpty }

    public enum FilterCompositionLogicalOperator { And, Or }

    public interface IFilterDescriptor { }

    public class FilterDescriptor : IFilterDescriptor
    {
        public FilterDescriptor() { }

        public FilterDescriptor(string member, FilterOperator filterOperator, object value)
        {
            Member = member;
            Operator = filterOperator;
            Value = value;
        }

        public string Member { get; set; }
        public FilterOperator Operator { get; set; }
        public object Value { get; set; }
        public bool IsCaseSensitive { get; set; }
    }

    public class FilterDescriptorCollection : ObservableCollection<IFilterDescriptor> { }

    public class CompositeFilterDescriptor : IFilterDescriptor
    {
        public FilterCompositionLogicalOperator LogicalOperator { get; set; }
        public FilterDescriptorCollection FilterDescriptors { get; } = new FilterDescriptorCollection();
    }
}

namespace Telerik.Windows.Data
{
    public interface IColumnFilterDescriptor : IFilterDescriptor
    {
        DistinctValuesFilterDescriptor DistinctFilter { get; }
        void SuspendNotifications();
        void ResumeNotifications();
        void Clear();
    }

    public class DistinctValuesFilterDescriptor
    {
        public System.Collections.Generic.List<object> DistinctValues { get; } = new System.Collections.Generic.List<object>();
        public void AddDistinctValue(object value) => DistinctValues.Add(value);
        public void Clear() => DistinctValues.Clear();
    }

    public class ColumnFilterDescriptor : IColumnFilterDescriptor
    {
        public DistinctValuesFilterDescriptor DistinctFilter { get; } = new DistinctValuesFilterDescriptor();
        public bool IsActive => DistinctFilter.DistinctValues.Count > 0;
        /// <summary>
        /// Empty in this stub, so nothing is held back; Telerik's descriptor suspends its change
        /// notifications until ResumeNotifications.
        /// </summary>
        public void SuspendNotifications() { }
        public void ResumeNotifications() { }
        public void Clear() => DistinctFilter.Clear();
    }
}

namespace Telerik.Windows.Data
{
    public class DependencyObjectCollection<T> : ObservableCollection<T> where T : System.Windows.DependencyObject { }
}
