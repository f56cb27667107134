/*
 * Exposes a settable meter as the download view model's current item.
 */
using Osprey.Common.DataContracts;

namespace Osprey.Light.Client.Features.Meters.Interfaces
{
    public interface IMeterDownloadViewModel
    {
        Meter ActiveItem { get; set; }
    }
}
