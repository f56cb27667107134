using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Composition;
using System.Linq;
using System.Linq.Expressions;
using Caliburn.Micro;
using Osprey.Common.Interfaces.Framework;

namespace Osprey.Common.Framework
{
    /// <summary>
    /// Exposes INotifyDataErrorInfo helper methods.
    /// </summary>
    [Export(typeof(NotifyDataErrorInfoHelper))]
    public class NotifyDataErrorInfoHelper : IRaiseErrorsChanged
    {
        /// <summary>
        /// Errors are stored here, but the event is raised by the owning object.
        /// </summary>
        private readonly IRaiseErrorsChanged dataObject;
        readonly IDictionary<string, IList<string>> errors = new Dictionary<string, IList<string>>();

        /// <summary>
        /// Initialize a new instance of the <see cref="NotifyDataErrorInfoHelper"/> object.
        /// </summary>
        private NotifyDataErrorInfoHelper() { }

        /// <summary>
        /// Initializes a new instance of the <see cref="NotifyDataErrorInfoHelper"/> class.
        /// </summary>
        /// <param name="dataObject">The object managing changes.</param>
        public NotifyDataErrorInfoHelper(IRaiseErrorsChanged dataObject)
        {
            this.dataObject = dataObject;
        }

        /// <summary>
        /// Gets the error collection.
        /// </summary>
        public IDictionary<string, IList<string>> Errors
        {
            get { return errors; }
        }

        /// <summary>
        /// Adds the specified error to the error collection for the specified property.
        /// </summary>
        /// <param name="propertyName">The name of the property.</param>
        /// <param name="error">The error.</param>
        public void AddError(string propertyName, string error)
        {
            if (!errors.ContainsKey(propertyName))
            {
                // Creates the property's list lazily; once created it stays even when the error
                // turns out to be a duplicate.
                errors[propertyName] = new List<string>();
            }

            // A duplicate error message is ignored and raises no ErrorsChanged.
            if (!errors[propertyName].Contains(error))
            {
                errors[propertyName].Add(error);
                RaiseErrorsChanged(propertyName);
            }
        }

        /// <summary>
        /// Removes the specified error from the error collection for the specified property.
        /// </summary>
        /// <param name="propertyName">The name of the property.</param>
        /// <param name="error">The error.</param>
        public void RemoveError(string propertyName, string error)
        {
            if (errors.ContainsKey(propertyName) && errors[propertyName].Contains(error))
            {
                errors[propertyName].Remove(error);
                // An empty list is removed so that having a key always means the property has
                // errors.
                if (errors[propertyName].Count == 0)
                {
                    errors.Remove(propertyName);
                }

                RaiseErrorsChanged(propertyName);
            }
        }

        /// <summary>
        /// Removes errors from the error collection for the specified property.
        /// </summary>
        /// <param name="propertyName">The name of the property.</param>
        public void RemoveErrors(string propertyName)
        {
            // Nothing is raised when the property has no errors.
            if (errors.ContainsKey(propertyName))
            {
                errors.Remove(propertyName);
                RaiseErrorsChanged(propertyName);
            }
        }

        /// <summary>
        /// Raises the <see cref="E:ErrorsChanged"/> event.
        /// </summary>
        /// <param name="propertyName">Name of the property.</param>
        public void RaiseErrorsChanged(string propertyName)
        {
            // Forwards to the owner, which raises ErrorsChanged for the property.
            dataObject.RaiseErrorsChanged(propertyName);  
        }
    }
}
