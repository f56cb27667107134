/*
 * Backs the progress page with a heading, a status text and a percentage, each of which raises a
 * change notification when set.
 */
using Caliburn.Micro;

namespace Osprey.Bootstrapper.UI.Wizard
{
    public class ProgressViewModel : WizardViewModelBase
    {
        private string _progressText;

        /// <summary>
        /// No range check is made, so any assigned int goes straight to the binding.
        /// </summary>
        private int _progressPercentage;

        private string _heading;

        public string Heading
        {
            get { return _heading; }

            set
            {
                _heading = value;
                NotifyOfPropertyChange(() => Heading);
            }
        }

        public string ProgressText
        {
            get { return _progressText; }

            set
            {
                _progressText = value;
                NotifyOfPropertyChange(() => ProgressText);
            }
        }

        public int ProgressPercentage
        {
            get { return _progressPercentage; }

            set
            {
                _progressPercentage = value;
                NotifyOfPropertyChange(() => ProgressPercentage);
            }
        }

        protected override void OnViewReady(object view)
        {
            // The heading follows the launch action, and other actions leave it unchanged. Each
            // case's SetWizardStep call is followed by the Progress call after the switch, which
            // is the last step set in every case.
            switch (this.Shell.WixBootstrapper.LaunchAction)
            {
                case Microsoft.Tools.WindowsInstallerXml.Bootstrapper.LaunchAction.Install:
                    this.Heading = "Installation Progress";
                    Shell.SetWizardStep(Enums.WizardStep.InstallFinished);
                    break;

                case Microsoft.Tools.WindowsInstallerXml.Bootstrapper.LaunchAction.Uninstall:
                    this.Heading = "Uninstallation Progress";
                    Shell.SetWizardStep(Enums.WizardStep.UninstallFinished);
                    break;
            }

            Shell.SetWizardStep(Enums.WizardStep.Progress);
        }
    }
}
