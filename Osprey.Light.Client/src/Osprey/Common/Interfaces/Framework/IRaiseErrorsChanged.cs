/*
 * Lets callers trigger an errors-changed notification for a named property.
 */
namespace Osprey.Common.Interfaces.Framework
{
    public interface IRaiseErrorsChanged
    {
        void RaiseErrorsChanged(string propertyName);
    }
}
