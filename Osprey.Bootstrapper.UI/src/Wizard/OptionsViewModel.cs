/*
 * Holds the two installer options, copies each change into Burn engine string variables and logs
 * it through the shell. Setting whether to install as a service also sets auto-start to the
 * opposite value, so the two properties always change together.
 */
using Caliburn.Micro;

namespace Osprey.Bootstrapper.UI.Wizard
{
    public class OptionsViewModel : WizardViewModelBase
    {
        /// <summary>
        /// Defaults to true, but the engine variables are written only from the setters, so they
        /// keep the bundle's own values until a value is assigned.
        /// </summary>
        private bool _installAsService = true;

        private bool _autoStartApplication;

        public bool InstallAsService
        {
            get { return _installAsService; }

            set
            {
                _installAsService = value;
                this.WixBootstrapper.Engine.StringVariables["InstallOspreyService"] = _installAsService ? "yes" : "no";
                // Without the service, the setup arguments add a task list that picks the
                // application and guardian tasks and excludes the service task with
                // "!UseServiceTask".
                this.WixBootstrapper.Engine.StringVariables["FirebirdArgs"] = _installAsService ? "/silent /nocancel /force" : "/silent /nocancel /force /tasks=\"UseGuardianTask,UseApplicationTask,!UseServiceTask,AutoStartTask,InstallCPLAppletTask,MenuGroupTask,CopyFbClientAsGds32Task\"";
                AutoStartApplication = !_installAsService;
                Shell.Log(Microsoft.Tools.WindowsInstallerXml.Bootstrapper.LogLevel.Standard, string.Format("InstallAsService set = {0}", _installAsService));

                NotifyOfPropertyChange(() => InstallAsService);
            }
        }

        public bool AutoStartApplication
        {
            get { return _autoStartApplication; }

            set
            {
                _autoStartApplication = value;
                this.WixBootstrapper.Engine.StringVariables["AutoStartOspreyService"] = _autoStartApplication ? "yes" : "no";

                NotifyOfPropertyChange(() => AutoStartApplication);
                Shell.Log(Microsoft.Tools.WindowsInstallerXml.Bootstrapper.LogLevel.Standard, string.Format("AutoStartApplication set = {0}", _autoStartApplication));
            }
        }

        protected override void OnViewReady(object view)
        {
            Shell.SetWizardStep(Enums.WizardStep.Options);
            Execute.OnUIThread(() =>
            {
                (System.Windows.Application.Current.MainWindow.Content as ShellView).Next.Focus();
            });
        }
    }
}
