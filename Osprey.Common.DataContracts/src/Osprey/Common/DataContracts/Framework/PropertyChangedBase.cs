namespace Osprey.Common.DataContracts.Framework;

using Extensions;
using Interfaces;
using System;
using System.ComponentModel;
using System.Linq.Expressions;
using System.Runtime.Serialization;

/// <summary>
///     A base class that performs the magic necessary to all change property update notifications to properly function
/// </summary>
[Serializable]
[DataContract]
public class PropertyChangedBase : INotifyPropertyChangedEx
{
    /// <summary>
    /// When false, RaisePropertyChanged drops every notification, including Refresh; dropped
    /// changes are not queued or replayed when it is set back to true.
    /// </summary>
    public bool IsNotifying { get; set; }

    public PropertyChangedBase()
    {
        IsNotifying = true;
    }
    /// <summary>
    ///     Notifies subscribers of the property change.
    /// </summary>
    /// <param name="propertyName">Name of the property.</param>
    public void NotifyOfPropertyChange(string propertyName)
    {
        RaisePropertyChanged(propertyName);
    }

    /// <summary>
    ///     Raises a change notification which indicates that all bindings should be refreshed.
    /// </summary>
    public void Refresh()
    {
        // An empty property name is the PropertyChangedEventArgs convention for "all properties
        // changed", so listeners reload every value.
        NotifyOfPropertyChange(string.Empty);
    }

    /// <summary>
    /// Notifies subscribers of the property change.
    /// </summary>
    [field: NonSerialized]
    public event PropertyChangedEventHandler? PropertyChanged;

    /// <summary>
    /// Notifies subscribers of the property change.
    /// </summary>
    /// <param name="property">The property expression.</param>
    public void NotifyOfPropertyChange<TProperty>(Expression<Func<TProperty>> property)
    {
        RaisePropertyChanged(property);
    }

    /// <summary>
    /// Raises the property changed event.
    /// </summary>
    /// <param name="property">The property expression.</param>
    protected void RaisePropertyChanged<TProperty>(Expression<Func<TProperty>> property)
    {
        // Only the member name from GetMemberInfo is used, so a property renamed through
        // refactoring keeps notifying under its new name.
        RaisePropertyChanged(property.GetMemberInfo().Name);
    }

    /// <summary>
    /// Raises the property changed event.
    /// </summary>
    /// <param name="propertyName">Name of the property.</param>
    protected void RaisePropertyChanged(string propertyName)
    {
        // The null-conditional invoke means raising with no subscribers is a no-op rather than an
        // error.
        if (IsNotifying)
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
    }
}
