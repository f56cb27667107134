namespace Osprey.Common.DataContracts.Framework;

using System.Collections.Generic;
using System.Linq;
using Osprey.Common.DataContracts.Interfaces;

/// <summary>
/// Details a validation error
/// </summary>
public class ValidationError : IValidationError
{
    /// <summary>
    /// The object instance the error belongs to
    /// </summary>
    public object Instance { get; private set; }

    /// <summary>
    /// Gets a list of field names that this error relates to
    /// </summary>
    public IList<string> PropertyNames { get; private set; }

    /// <summary>
    /// Gets the message for the validation error
    /// </summary>
    public string Message { get; private set; }

    /// <summary>
    /// Initializes an instance of <see cref="ValidationError"/>.
    /// </summary>
    /// <param name="instance">The validation error instance</param>
    /// <param name="message">The message for the validation error</param>
    /// <param name="propertyNames">Optional list of field names that this error relates to</param>
    public ValidationError(object instance, string message, params string[] propertyNames)
    {
        this.Message = message;
        this.Instance = instance;
        // Duplicate property names are removed and the first order kept.
        this.PropertyNames = new List<string>(propertyNames.Distinct());
    }

    /// <summary>
    /// Overridden <see cref="ToString"/> for useful output.
    /// </summary>
    /// <returns>Returns the message</returns>
    public override string ToString()
    {
        return this.Message;
    }
}
