/*
 * Extends IValidator with registering and unregistering custom validations and with looking up the
 * names of properties that depend on a given property.
 */
namespace Osprey.Common.DataContracts.Interfaces
{
    using System.Collections.Generic;

    public interface ICustomValidator : IValidator
    {
        bool HasDependents(string propertyName);

        IEnumerable<string> GetDependents(string propertyName);

        void RegisterValidation(ICustomValidation validation);

        void UnregisterValidation(ICustomValidation validation);
    }
}
