using System;
using System.Collections.Generic;

namespace Osprey.Common.DataContracts.Interfaces
{
    /// <summary>
    /// Pairs a validation function with the property names it depends on, so a validator can rerun
    /// it when any of them changes.
    /// </summary>
    public interface ICustomValidation
    {
        /// <summary>
        /// This should expose the property names to all that this validation depends on
        /// along with the func that will be used to do the validation.
        /// </summary>
        Func<IEnumerable<IValidationError>> ValidationFunc { get; }

        /// <summary>
        /// Names here decide which property changes trigger ValidationFunc.
        /// </summary>
        IList<string> PropertyNames { get; }
    }
}
