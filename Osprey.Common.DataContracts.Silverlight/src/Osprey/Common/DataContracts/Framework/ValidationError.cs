/*
 * Describes one validation failure: the object, a message and the property names involved, with
 * duplicate names dropped. ToString returns only the message.
 */
using System.Collections.Generic;
using System.Linq;
using Osprey.Common.DataContracts.Interfaces;

namespace Osprey.Common.DataContracts.Framework
{
    public class ValidationError : IValidationError
    {
        public object Instance { get; private set; }
        public IList<string> PropertyNames { get; private set; }
        public string Message { get; private set; }

        public ValidationError(object instance, string message, params string[] propertyNames)
        {
            Message = message;
            Instance = instance;
            PropertyNames = new List<string>(propertyNames.Distinct());
        }

        public override string ToString()
        {
            return Message;
        }
    }
}
