/*
 * Pairs a deferred function that yields validation errors with the property names it concerns.
 */
namespace Osprey.Common.DataContracts.Interfaces
{
    using System;
    using System.Collections.Generic;

    public interface ICustomValidation
    {
        Func<IEnumerable<IValidationError>> ValidationFunc { get; }

        IList<string> PropertyNames { get; }
    }
}
