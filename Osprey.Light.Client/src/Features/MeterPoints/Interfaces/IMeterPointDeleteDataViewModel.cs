/*
 * Exposes a settable meter point as the delete-data view model's current item.
 */
using Osprey.Common.DataContracts;

namespace Osprey.Light.Client.Features.MeterPoints.Interfaces
{
    public interface IMeterPointDeleteDataViewModel
    {
        MeterPoint ActiveItem { get; set; }
    }
}
