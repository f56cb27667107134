/*
 * Requires a settable active meter point on the delete-data view model.
 */
using Osprey.Common.DataContracts;

namespace Osprey.Light.Client.Features.MeterPoints.Interfaces
{
    public interface IMeterPointDeleteDataViewModel
    {
        MeterPoint ActiveItem { get; set; }
    }
}
