using Cytedor.Common.DataContracts;

namespace Cytedor.Light.Client.Features.Preferences.Interfaces
{
    public interface IPreferencesConfigViewModel
    {

        /// <summary>
        /// The configuration currently being edited; setting it swaps the object the view binds to.
        /// </summary>
        CytedorConfig ActiveItem { get; set; }

    }
}
