using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Composition;
using System.Linq;
using System.Linq.Expressions;
using Caliburn.Micro;
using Osprey.Common.DataContracts.Framework;
using Osprey.Common.Interfaces.Framework;
using System.ComponentModel.DataAnnotations;
using System.Reflection;

namespace Osprey.Common.Framework
{
    /// <summary>
    /// Base model that provides INotifyDataErrorInfo functionality.
    /// </summary>
    public abstract class NotifyDataErrorInfoModel : Screen, INotifyDataErrorInfo
    {
        /// <summary>
        /// Holds the result of the last property checked by ValidateAttributes, or of all checked
        /// properties after ValidateAll.
        /// </summary>
        public bool IsValid { get; set; }

        readonly IDictionary<string, IList<string>> errors = new Dictionary<string, IList<string>>();

        public IDictionary<string, IList<string>> Errors
        {
            get { return errors; }
        }

        /// <summary>
        /// Imported when the model is composed; until then a validator of its own serves, so a
        /// derived constructor can validate before composition.
        /// </summary>
        [Import]
        public ByAttributeValidator AttributeValidator { get; set; } = new ByAttributeValidator();

        public event EventHandler<DataErrorsChangedEventArgs> ErrorsChanged;

        public System.Collections.IEnumerable GetErrors(string propertyName)
        {
            // A null or empty name, which means errors for the whole object, returns null instead
            // of every error.
            if (string.IsNullOrEmpty(propertyName) || !Errors.ContainsKey(propertyName))
            {
                return null;
            }

            return Errors[propertyName];
        }

        public bool HasErrors
        {
            // True when any property has a list; removal keeps only non-empty lists, though
            // AddError can leave an empty list behind for a duplicate error.
            get { return Errors.Any(); }
        }

        /// <summary>
        /// Adds the specified error to the error collection for the specified property.
        /// </summary>
        /// <typeparam name="TProperty">The type of the property.</typeparam>
        /// <param name="property">Property expression.</param>
        /// <param name="error">The error.</param>
        public void AddError<TProperty>(Expression<Func<TProperty>> property, string error)
        {
            AddError(property.GetMemberInfo().Name, error);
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
                // Creates the list lazily; it may stay empty when the error is a duplicate.
                errors[propertyName] = new List<string>();
            }

            if (!errors[propertyName].Contains(error))
            {
                errors[propertyName].Add(error);
                RaiseErrorsChanged(propertyName);
            }
        }

        /// <summary>
        /// Removes the specified error from the error collection for the specified property.
        /// </summary>
        /// <typeparam name="TProperty">The type of the property.</typeparam>
        /// <param name="property">Property expression.</param>
        /// <param name="error">The error.</param>
        public void RemoveError<TProperty>(Expression<Func<TProperty>> property, string error)
        {
            RemoveError(property.GetMemberInfo().Name, error);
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
            if (ErrorsChanged != null)
            {
                ErrorsChanged(this, new DataErrorsChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Notifies of property changes and revalidates changed property
        /// </summary>
        /// <typeparam name="TProperty"></typeparam>
        /// <param name="property"></param>
        public void ValidateNotifyOfPropertyChange<TProperty>(Expression<Func<TProperty>> property)
        {
            // The changed property is validated and its errors refreshed before the UI is told it
            // changed.
            ValidateAttributes(property.GetMemberInfo().Name, true);
            NotifyOfPropertyChange(property);
            // Checks the other properties only to update IsValid; their stored errors are left as
            // they are.
            ValidateAll(false);
        }

        /// <summary>
        /// Validates all attributes for all properties
        /// </summary>
        /// <param name="raiseError"></param>
        public void ValidateAll(bool raiseError = true)
        {
            var propInfo = GetType().GetProperties()
                .Where(p => p.GetCustomAttributes(typeof(ValidationAttribute), true).Any());

            // When only checking and the changed property already failed, the other properties are not checked.
            if (IsValid || raiseError)
            {
                var allValid = true;
                foreach (var p in propInfo)
                {
                    ValidateAttributes(p.Name, raiseError);
                    allValid &= IsValid;
                    // When only checking, stops at the first failing property, so IsValid is false for it and the rest
                    // are not checked.
                    if (!IsValid && !raiseError)
                    {
                        return;
                    }
                }
                IsValid = allValid;
            }
        }

        /// <summary>
        /// Semi-const property validator meant to be called in inherited ctor and after edit form entry
        /// </summary>
        /// <typeparam name="TProperty"></typeparam>
        /// <param name="property"></param>
        protected void ValidateAttributes<TProperty>(Expression<Func<TProperty>> property)
        {
            ValidateAttributes(property.GetMemberInfo().Name);
        }

        /// <summary>
        /// Semi-const property validator meant to be called in inherited ctor and after edit form entry
        /// </summary>
        /// <param name="propertyName"></param>
        /// <param name="raiseError"></param>
        protected void ValidateAttributes(string propertyName, bool raiseError = true)
        {
            if (raiseError)
            {
                // Old errors are cleared only when the new ones will be raised; with false the
                // stored errors stay as they were.
                RemoveErrors(propertyName);
            }

            var errorList = AttributeValidator.Validate(this, propertyName).Select(a => a.Message).ToList();

            // Overwrites IsValid from this one property alone, so a later valid property hides an
            // earlier invalid one.
            IsValid = !errorList.Any();

            if (!IsValid && raiseError)
            {
                foreach (var err in errorList)
                {
                    AddError(propertyName, err);
                }
            }
        }
    }
}
