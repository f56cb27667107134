/*
 * Validates a reference-type instance as a whole, by property name, or by a property chosen
 * through an expression; each form returns a list of errors.
 */
namespace Osprey.Common.DataContracts.Interfaces
{
    using System;
    using System.Linq.Expressions;
    using System.Collections.Generic;

    public interface IValidator
    {
        IList<IValidationError> Validate<TInstance>(TInstance instance) where TInstance : class;

        IList<IValidationError> Validate<TInstance>(TInstance instance, string propertyName) where
            TInstance : class;

        IList<IValidationError> Validate<TInstance, TProperty>(TInstance instance,
            Expression<Func<TProperty>> property) where TInstance : class;
    }
}
