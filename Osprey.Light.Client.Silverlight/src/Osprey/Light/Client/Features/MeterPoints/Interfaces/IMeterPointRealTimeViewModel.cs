/*
 * Requires a settable active meter point on the real-time view model.
 */
using Osprey.Common.DataContracts;

namespace Osprey.Light.Client.Features.MeterPoints.Interfaces
{
    public interface IMeterPointRealTimeViewModel
    {
        MeterPoint ActiveItem { get; set; }
    }
}
