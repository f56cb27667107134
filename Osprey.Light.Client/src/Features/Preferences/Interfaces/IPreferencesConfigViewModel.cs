/*
 * Exposes a settable Osprey configuration as the preferences view model's current item.
 */
using Osprey.Common.DataContracts;

namespace Osprey.Light.Client.Features.Preferences.Interfaces
{
    public interface IPreferencesConfigViewModel
    {
        OspreyConfig ActiveItem { get; set; }
    }
}
