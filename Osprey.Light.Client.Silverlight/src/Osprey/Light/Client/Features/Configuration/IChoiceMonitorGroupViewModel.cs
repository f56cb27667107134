/*
 * Extends the monitor group contract with a settable sliding-reference flag.
 */
namespace Osprey.Light.Client.Features.Configuration
{
    public interface IChoiceMonitorGroupViewModel : IMonitorGroupViewModel
    {
        bool UseSlidingReference { get; set; }
    }
}
