/*
 * A validation failure: the object checked, the properties involved and a message.
 */
namespace Osprey.Common.DataContracts.Interfaces
{
    using System.Collections.Generic;

    public interface IValidationError
    {
        object Instance { get; }

        IList<string> PropertyNames { get; }

        string Message { get; }
    }
}
