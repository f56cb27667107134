/*
 * Registers a welcome screen under the "Home.Detail" export, creating a fresh instance for each
 * import and titling it "Welcome" on first initialization.
 */
using System.ComponentModel.Composition;
using Caliburn.Micro;

namespace Osprey.Light.Client.Features.Shell
{
    [Export("Home.Detail", typeof(HomeViewModel))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public class HomeViewModel : Screen
    {
        protected override void OnInitialize()
        {
            base.OnInitialize();
            DisplayName = "Welcome";
        }
    }
}
