/*
 * Requires a settable active meter point on the detail view model.
 */
using Osprey.Common.DataContracts;

namespace Osprey.Light.Client.Features.MeterPoints.Interfaces
{
    public interface IMeterPointDetailViewModel
    {
        MeterPoint ActiveItem { get; set; }
    }
}
