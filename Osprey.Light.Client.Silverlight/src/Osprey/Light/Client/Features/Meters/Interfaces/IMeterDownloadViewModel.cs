/*
 * Requires a settable active meter on the meter download view model.
 */
using Osprey.Common.DataContracts;

namespace Osprey.Light.Client.Features.Meters.Interfaces
{
    public interface IMeterDownloadViewModel
    {
        Meter ActiveItem { get; set; }
    }
}
