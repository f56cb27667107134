/*
 * Holds one diagnostic entry as a description and value pair, both set through the constructor.
 * Although it derives from PropertyChangedBase, its setters only store the field and raise no
 * change notification, so later assignments are not pushed to bindings.
 */
using Caliburn.Micro;

namespace Osprey.Light.Client.Features.Communication
{
    public class DiagnosticModel : PropertyChangedBase
    {
        private string _description;
        private string _value;

        public DiagnosticModel(string description, string value)
        {
            Description = description;
            Value = value;
        }

        public string Description
        {
            get
            {
                return _description;
            }
            set
            {
                _description = value;
            }
        }

        public string Value
        {
            get
            {
                return _value;
            }
            set
            {
                _value = value;
            }
        }
    }
}
