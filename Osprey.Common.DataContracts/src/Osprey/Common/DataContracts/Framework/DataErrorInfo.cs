/*
 * Keeps validation messages for each property of an object and reports them through
 * IDataErrorInfo. Reading the indexer for a property while IsNotifying is true reruns the
 * attribute validator for that property. That run clears the property's old messages, passes each
 * new error through AddError, and returns the messages joined by newlines. Messages sit in a
 * dictionary keyed by property name, with errors placed ahead of warnings and case-insensitive
 * duplicates dropped.
 */
namespace Osprey.Common.DataContracts.Framework;

using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Linq.Expressions;
using System.ComponentModel.Composition;
using System.Runtime.Serialization;
using Osprey.Common.DataContracts.Interfaces;

[Serializable]
[DataContract]
public abstract class DataErrorInfo : PropertyChangedBase, IDataErrorInfo
{
    private IDictionary<string, IList<IValidationError>> errors;

    private IDictionary<string, IList<IValidationError>> customErrors;

    [Import(typeof(ByAttributeValidator))]
    public IValidator AttributeValidator { get; set; }

    public ICustomValidator CustomValidator { get; set; }

    public string this[string columnName]
    {
        get
        {
            if (IsNotifying)
            {
                Validate(columnName);
                return GetPropertyErrorString(columnName);
            }

            // With notification off, no validation runs and the binding sees no error.
            return null;
        }
    }

    public string Error => GetErrorString();

    public bool HasErrors => customErrors.Any();

    [OnDeserialized]
    public void OnDeserialized(StreamingContext context)
    {
    }

    public IEnumerable GetErrors(string propertyName)
    {
        return !string.IsNullOrEmpty(propertyName) && this.customErrors.ContainsKey(propertyName) ? this.customErrors[propertyName] : null;
    }

    public void Validate(string propertyName)
    {
        // Clearing first removes messages from an earlier run that no longer apply;
        // AttributeValidator must be set before this is called.
        this.ClearErrors(propertyName);
        foreach (var validationError in this.AttributeValidator.Validate(this, propertyName).ToList())
        {
            this.AddError(propertyName, validationError);
        }
    }

    public void AddError(string propertyName, IValidationError error, bool isWarning = false)
    {
        if (!this.errors.ContainsKey(propertyName))
        {
            this.errors[propertyName] = new List<IValidationError>();
        }

        // Messages are compared with current-culture case folding, so "Required" and "required"
        // count once, and the one added first is kept.
        if (!this.errors[propertyName].Any(a => string.Compare(a.Message, error.Message, StringComparison.CurrentCultureIgnoreCase) == 0))
        {
            if (isWarning)
            {
                this.errors[propertyName].Add(error);
            }
            else
            {
                // Inserting errors at the front keeps them ahead of warnings, so several errors
                // end up newest first.
                this.errors[propertyName].Insert(0, error);
            }
        }
    }

    public void AddErrors(DataErrorInfo source)
    {
        // Every copied message is added as an error, so a source list [A, B] ends up here as [B,
        // A] when neither is already present.
        var dic = source.errors;
        foreach (var propertyName in dic.Keys)
        {
            foreach (var validationError in dic[propertyName])
            {
                this.AddError(propertyName, validationError);
            }
        }
    }

    public void ClearErrors()
    {
        if (this.errors.Any())
        {
            this.errors.Clear();
        }
    }

    public void ClearErrors(string propertyName)
    {
        if (this.errors.ContainsKey(propertyName))
        {
            this.errors.Remove(propertyName);
        }
    }

    protected DataErrorInfo()
    {
        errors = new Dictionary<string, IList<IValidationError>>();
        customErrors = new Dictionary<string, IList<IValidationError>>();
    }

    protected virtual void RemoveError(string propertyName, IValidationError error)
    {
        if (this.errors.ContainsKey(propertyName) && this.errors[propertyName].Contains(error))
        {
            this.errors[propertyName].Remove(error);
            // Dropping the emptied key makes GetPropertyErrorString return null rather than an
            // empty string.
            if (!this.errors[propertyName].Any())
            {
                this.errors.Remove(propertyName);
            }
        }
    }

    private string GetErrorString() =>
        string.Join(Environment.NewLine, from keyValue in this.errors from error in keyValue.Value select error.Message);

    private string GetPropertyErrorString(string propertyName)
    {
        return this.errors.ContainsKey(propertyName)
                   ? string.Join(Environment.NewLine, from error in this.errors[propertyName] select error.Message)
                   : null;
    }
}
