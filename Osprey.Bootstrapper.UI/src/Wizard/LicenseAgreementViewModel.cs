/*
 * Shows the license agreement page: once its view is ready, it sets the shell's step to
 * LicenseAgreement and moves focus to the shell's Install button on the UI thread.
 */
using Caliburn.Micro;
using System.Windows;

namespace Osprey.Bootstrapper.UI.Wizard
{
    public class LicenseAgreementViewModel : WizardViewModelBase
    {
        protected override void OnViewReady(object view)
        {
            Shell.SetWizardStep(Enums.WizardStep.LicenseAgreement);
            Execute.OnUIThread(() =>
            {
                (System.Windows.Application.Current.MainWindow.Content as ShellView).Install.Focus();
            });
        }
    }
}
