// Stand-in for Caliburn.Micro 2.x's PropertyChangedBase and BindableCollection (not served as that API): property
// change notification, raised on the UI thread.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;

namespace Caliburn.Micro
{
    public interface INotifyPropertyChangedEx : INotifyPropertyChanged
    {
        bool IsNotifying { get; set; }
        void NotifyOfPropertyChange(string propertyName);
        void Refresh();
    }

    public class PropertyChangedBase : INotifyPropertyChangedEx
    {
        public PropertyChangedBase()
        {
            IsNotifying = true;
        }

        public virtual event PropertyChangedEventHandler PropertyChanged;

        public bool IsNotifying { get; set; }

        public virtual void Refresh()
        {
            NotifyOfPropertyChange(string.Empty);
        }

        public virtual void NotifyOfPropertyChange([CallerMemberName] string propertyName = null)
        {
            if (IsNotifying && PropertyChanged != null)
                Execute.OnUIThread(() => OnPropertyChanged(new PropertyChangedEventArgs(propertyName)));
        }

        public void NotifyOfPropertyChange<TProperty>(Expression<Func<TProperty>> property)
        {
            NotifyOfPropertyChange(property.GetMemberInfo().Name);
        }

        protected void OnPropertyChanged(PropertyChangedEventArgs e)
        {
            PropertyChanged?.Invoke(this, e);
        }

        public virtual bool Set<T>(ref T oldValue, T newValue, [CallerMemberName] string propertyName = null)
        {
            if (EqualityComparer<T>.Default.Equals(oldValue, newValue))
                return false;
            oldValue = newValue;
            NotifyOfPropertyChange(propertyName);
            return true;
        }
    }

    public static class ExpressionExtensions
    {
        public static System.Reflection.MemberInfo GetMemberInfo(this Expression expression)
        {
            var lambda = (LambdaExpression)expression;
            var body = lambda.Body is UnaryExpression unary ? unary.Operand : lambda.Body;
            return ((MemberExpression)body).Member;
        }
    }

    public static class EnumerableExtensions
    {
        public static void Apply<T>(this IEnumerable<T> enumerable, Action<T> action)
        {
            foreach (var item in enumerable)
                action(item);
        }
    }

    public interface IObservableCollection<T> : IList<T>, INotifyPropertyChangedEx, INotifyCollectionChanged
    {
        void AddRange(IEnumerable<T> items);
        void RemoveRange(IEnumerable<T> items);
    }

    public class BindableCollection<T> : ObservableCollection<T>, IObservableCollection<T>
    {
        public BindableCollection()
        {
            IsNotifying = true;
        }

        public BindableCollection(IEnumerable<T> collection) : base(collection)
        {
            IsNotifying = true;
        }

        public bool IsNotifying { get; set; }

        protected virtual void OnUIThread(System.Action action) => action.OnUIThread();

        public void NotifyOfPropertyChange(string propertyName)
        {
            if (IsNotifying)
                Execute.OnUIThread(() => OnPropertyChanged(new PropertyChangedEventArgs(propertyName)));
        }

        public void Refresh()
        {
            Execute.OnUIThread(() =>
            {
                OnPropertyChanged(new PropertyChangedEventArgs("Count"));
                OnPropertyChanged(new PropertyChangedEventArgs("Item[]"));
                OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
            });
        }

        protected override void InsertItem(int index, T item) => OnUIThread(() => InsertItemBase(index, item));
        protected override void SetItem(int index, T item) => OnUIThread(() => SetItemBase(index, item));
        protected override void RemoveItem(int index) => OnUIThread(() => RemoveItemBase(index));
        protected override void ClearItems() => OnUIThread(ClearItemsBase);

        protected virtual void InsertItemBase(int index, T item) => base.InsertItem(index, item);
        protected virtual void SetItemBase(int index, T item) => base.SetItem(index, item);
        protected virtual void RemoveItemBase(int index) => base.RemoveItem(index);
        protected virtual void ClearItemsBase() => base.ClearItems();

        protected override void OnCollectionChanged(NotifyCollectionChangedEventArgs e)
        {
            if (IsNotifying)
                base.OnCollectionChanged(e);
        }

        protected override void OnPropertyChanged(PropertyChangedEventArgs e)
        {
            if (IsNotifying)
                base.OnPropertyChanged(e);
        }

        public virtual void AddRange(IEnumerable<T> items)
        {
            Execute.OnUIThread(() =>
            {
                var previous = IsNotifying;
                IsNotifying = false;
                foreach (var item in items)
                    Add(item);
                IsNotifying = previous;
                Refresh();
            });
        }

        public virtual void RemoveRange(IEnumerable<T> items)
        {
            Execute.OnUIThread(() =>
            {
                var previous = IsNotifying;
                IsNotifying = false;
                foreach (var item in new List<T>(items))
                    Remove(item);
                IsNotifying = previous;
                Refresh();
            });
        }
    }
}
