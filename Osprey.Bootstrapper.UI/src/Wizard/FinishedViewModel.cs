/*
 * Drives the last wizard page, which shows either a completion message or, when a message was
 * already set, an error outcome with a link to the log file. The success text and the end step
 * reported to the shell come from the launch action of the shell's WiX bootstrapper.
 */
using Caliburn.Micro;
using System.Windows;

namespace Osprey.Bootstrapper.UI.Wizard
{
    public class FinishedViewModel : WizardViewModelBase
    {
        private string _finishText;
        private bool _showLogfileLink = false;

        public string FinishText
        {
            get { return _finishText; }

            set
            {
                _finishText = value;
                NotifyOfPropertyChange(() => FinishText);
            }
        }

        public bool ShowLogfileLink
        {
            get { return _showLogfileLink; }

            set
            {
                _showLogfileLink = value;
                NotifyOfPropertyChange(() => ShowLogfileLink);
            }
        }

        protected override void OnViewReady(object view)
        {
            // An empty FinishText is treated as success, and a message set earlier is kept and
            // treated as the error case. Launch actions other than Install and Uninstall leave
            // both the text and the wizard step unchanged.
            if (string.IsNullOrEmpty(this.FinishText))
            {
                switch (this.Shell.WixBootstrapper.LaunchAction)
                {
                    case Microsoft.Tools.WindowsInstallerXml.Bootstrapper.LaunchAction.Install:
                        this.FinishText = "Installation Complete";
                        Shell.SetWizardStep(Enums.WizardStep.InstallFinished);
                        break;

                    case Microsoft.Tools.WindowsInstallerXml.Bootstrapper.LaunchAction.Uninstall:
                        this.FinishText = "Uninstallation Complete";
                        Shell.SetWizardStep(Enums.WizardStep.UninstallFinished);
                        break;
                }
            }
            else
            {
                ShowLogfileLink = true;
                Shell.SetWizardStep(Enums.WizardStep.ErrorFinished);
            }

            // Focus is queued on the UI thread and goes to the Finish button, which is reached by
            // casting the main window's content to ShellView.
            Execute.OnUIThread(() =>
            {
                (System.Windows.Application.Current.MainWindow.Content as ShellView).Finish.Focus();
            });
        }
    }
}
