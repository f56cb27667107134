/*
 * Extends IValidator with registering and unregistering custom validations and with finding the
 * properties that depend on a given property name.
 */
using System.Collections.Generic;

namespace Osprey.Common.DataContracts.Interfaces
{
    public interface ICustomValidator : IValidator
    {
        bool HasDependents(string propertyName);

        IEnumerable<string> GetDependents(string propertyName);

        void RegisterValidation(ICustomValidation validation);

        void UnregisterValidation(ICustomValidation validation);
    }
}
