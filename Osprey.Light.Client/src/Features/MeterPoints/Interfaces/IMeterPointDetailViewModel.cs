/*
 * Exposes a settable meter point as the detail view model's current item.
 */
using Osprey.Common.DataContracts;

namespace Osprey.Light.Client.Features.MeterPoints.Interfaces
{
    public interface IMeterPointDetailViewModel
    {
        MeterPoint ActiveItem { get; set; }
    }
}
