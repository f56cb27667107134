/*
 * Holds one description and value pair for display. It derives from PropertyChangedBase, but its
 * setters raise no change notifications, so bindings only see the values given to the constructor.
 */
using Caliburn.Micro;

namespace Osprey.Light.Client.Features.Communication;

public class DiagnosticModel : PropertyChangedBase
{
    private string _description;

    private string _value;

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

    public DiagnosticModel(string description, string value)
    {
        Description = description;
        Value = value;
    }
}
