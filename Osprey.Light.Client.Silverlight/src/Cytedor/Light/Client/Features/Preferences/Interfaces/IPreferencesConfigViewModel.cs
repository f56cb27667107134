/*
 * View-model contract that exposes one editable OspreyConfig as its active item.
 */
using Osprey.Common.DataContracts;

namespace Osprey.Light.Client.Features.Preferences.Interfaces
{
    public interface IPreferencesConfigViewModel
    {

        OspreyConfig ActiveItem { get; set; }

    }
}
