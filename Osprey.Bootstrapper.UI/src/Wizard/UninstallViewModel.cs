/*
 * Shows the uninstall page: when its view is ready, it sets the shell's step to Uninstall and
 * focuses the shell's Uninstall button on the UI thread.
 */
using Caliburn.Micro;
using System.Windows;

namespace Osprey.Bootstrapper.UI.Wizard
{
    public class UninstallViewModel : WizardViewModelBase
    {
        protected override void OnViewReady(object view)
        {
            Shell.SetWizardStep(Enums.WizardStep.Uninstall);
            Execute.OnUIThread(() =>
            {
                (System.Windows.Application.Current.MainWindow.Content as ShellView).Uninstall.Focus();
            });
        }
    }
}
