/*
 * Defines a non-shared screen exported under the "Home.Detail" contract, which titles itself
 * "Welcome" when it is first initialized.
 */
using System.ComponentModel.Composition;
using Caliburn.Micro;

namespace Osprey.Light.Client.Features.Shell
{
    [Export("Home.Detail", typeof (HomeViewModel)),
     PartCreationPolicy(CreationPolicy.NonShared)]
    public class HomeViewModel : Screen
    {
        protected override void OnInitialize()
        {
            base.OnInitialize();
            DisplayName = "Welcome";
        }
    }
}
