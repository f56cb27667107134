/*
 * Exposes a settable meter point as the real-time view model's current item.
 */
using Osprey.Common.DataContracts;

namespace Osprey.Light.Client.Features.MeterPoints.Interfaces
{
    public interface IMeterPointRealTimeViewModel
    {
        MeterPoint ActiveItem { get; set; }
    }
}
