/*
 * Base for the wizard pages: it fetches the WiX bootstrapper from the IoC container on each
 * access, and returns the page's parent as ShellViewModel, or null when the parent is of another
 * type.
 */
using Caliburn.Micro;

namespace Osprey.Bootstrapper.UI.Wizard
{
    public class WizardViewModelBase : Screen
    {
        public WixBootstrapper WixBootstrapper
        {
            get { return IoC.Get<WixBootstrapper>(); }
        }

        public ShellViewModel Shell
        {
            get { return this.Parent as ShellViewModel; }
        }
    }
}
