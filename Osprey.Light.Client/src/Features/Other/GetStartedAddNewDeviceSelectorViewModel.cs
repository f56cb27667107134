/*
 * Runs a Get Started wizard for adding a device as a chain of steps held by name in
 * viewCurrentState. Next and Back move one step forward or back. Each move switches off the old
 * step's button and switches on the new one, sets the Next and Back button flags, and at some
 * steps drives the shell by showing the realtime or configuration detail, choosing a configuration
 * tab or closing the active item. The instance is shared, so its step survives between
 * activations; OnActivate resets it only after Finished has marked the flow as exited.
 */
using Caliburn.Micro;
using Osprey.Light.Client.Interfaces;
using Osprey.Light.Client.Features.Shell;
using System.ComponentModel.Composition;
using Osprey.Light.Client.Features.Configuration;
using Osprey.Light.Client.Common.Framework;

namespace Osprey.Light.Client.Features.Other
{
    /// <summary>
    /// Shared creation means every one of these exports yields the same instance, so all three
    /// hosts see one wizard state.
    /// </summary>
    [Export("GetStartedAddNewDevice.Selector,RealtimeViewDetail.Selector,ConfigurationDetail.Selector", typeof(GetStartedAddNewDeviceSelectorViewModel))]
    [Export(typeof(GetStartedAddNewDeviceSelectorViewModel))]
    [PartCreationPolicy(CreationPolicy.Shared)]
    public class GetStartedAddNewDeviceSelectorViewModel : Screen
    {
        private bool buttonIsEnabledRegisterIntrument = false;
        private bool buttonIsEnabledSetupDeviceIPAddress = false;
        private bool buttonIsEnabledSetupDeviceConfiguration = false;
        private bool buttonIsEnabledVerifySetupWithRealtimeView = false;
        private bool buttonIsEnabledEditConfiguration = false;
        private bool buttonIsEnabledAddTrends = false;
        private bool buttonIsEnabledFinished = false;
        private bool buttonIsEnabledNextButton = false;
        private GetStartedAddNewDeviceViewModel _getStartedAddNewDeviceViewModel;

        /// <summary>
        /// Next reads SetupDeviceIPAddressSuccess and SetupDeviceConfigurationSuccess to decide
        /// whether the Next button may stay enabled when those steps are entered.
        /// </summary>
        public bool RegisterSuccess { get; set; }
        public bool SetupDeviceIPAddressSuccess { get; set; }
        public bool SetupDeviceConfigurationSuccess { get; set; }
        public bool VerifySetupWithRealtimeViewSuccess { get; set; }
        public bool EditConfigurationViewSuccess { get; set; }

        /// <summary>
        /// Forward order is RegisterIntrument, SetupDeviceIPAddress, SetupDeviceConfiguration,
        /// VerifySetupWithRealtimeView, EditConfiguration, AddTrends, Finished, GetStartedExited.
        /// Matching is by exact string, so any other value falls into the default branches.
        /// </summary>
        public string viewCurrentState = "RegisterIntrument";
        private bool buttonIsEnabledBackButton = true;

        /// <summary>
        /// The wizard starts on the first step with Next disabled and Back enabled.
        /// </summary>
        public GetStartedAddNewDeviceSelectorViewModel()
        {
            ButtonIsEnabledRegisterIntrument = true;
            DisplayName = "Get Started";
        }

        public bool ButtonIsEnabledRegisterIntrument
        {
            get { return buttonIsEnabledRegisterIntrument; }
            set
            {
                buttonIsEnabledRegisterIntrument = value;
                NotifyOfPropertyChange(() => ButtonIsEnabledRegisterIntrument);
            }
        }
        public bool ButtonIsEnabledSetupDeviceIPAddress
        {
            get { return buttonIsEnabledSetupDeviceIPAddress; }
            set
            {
                buttonIsEnabledSetupDeviceIPAddress = value;
                NotifyOfPropertyChange(() => ButtonIsEnabledSetupDeviceIPAddress);
            }
        }
        public bool ButtonIsEnabledSetupDeviceConfiguration
        {
            get { return buttonIsEnabledSetupDeviceConfiguration; }
            set
            {
                buttonIsEnabledSetupDeviceConfiguration = value;
                NotifyOfPropertyChange(() => ButtonIsEnabledSetupDeviceConfiguration);
            }
        }
        public bool ButtonIsEnabledVerifySetupWithRealtimeView
        {
            get { return buttonIsEnabledVerifySetupWithRealtimeView; }
            set
            {
                buttonIsEnabledVerifySetupWithRealtimeView = value;
                NotifyOfPropertyChange(() => ButtonIsEnabledVerifySetupWithRealtimeView);
            }
        }
        public bool ButtonIsEnabledEditConfiguration
        {
            get { return buttonIsEnabledEditConfiguration; }
            set
            {
                buttonIsEnabledEditConfiguration = value;
                NotifyOfPropertyChange(() => ButtonIsEnabledEditConfiguration);
            }
        }
        public bool ButtonIsEnabledAddTrends
        {
            get { return buttonIsEnabledAddTrends; }
            set
            {
                buttonIsEnabledAddTrends = value;
                NotifyOfPropertyChange(() => ButtonIsEnabledAddTrends);
            }
        }
        public bool ButtonIsEnabledFinished
        {
            get { return buttonIsEnabledFinished; }
            set
            {
                buttonIsEnabledFinished = value;
                NotifyOfPropertyChange(() => ButtonIsEnabledFinished);
            }
        }
        public bool ButtonIsEnabledNextButton
        {
            get { return buttonIsEnabledNextButton; }
            set
            {
                buttonIsEnabledNextButton = value;
                NotifyOfPropertyChange(() => ButtonIsEnabledNextButton);
            }
        }

        public bool ButtonIsEnabledBackButton
        {
            get { return buttonIsEnabledBackButton; }
            set
            {
                buttonIsEnabledBackButton = value;
                NotifyOfPropertyChange(() => ButtonIsEnabledBackButton);
            }
        }
        public GetStartedAddNewDeviceViewModel GetStartedAddNewDeviceViewModel
        {
            get
            {
                return _getStartedAddNewDeviceViewModel;
            }
            set
            {
                if (_getStartedAddNewDeviceViewModel != value)
                {
                    _getStartedAddNewDeviceViewModel = value;
                    NotifyOfPropertyChange(() => GetStartedAddNewDeviceViewModel);
                }
            }
        }
        /// <summary>
        /// Any state other than GetStartedExited is kept, so reopening resumes at the step where
        /// the user left.
        /// </summary>
        protected override void OnActivate()
        {
            base.OnActivate();

            if (viewCurrentState == "GetStartedExited")
            {
                Initialize();
            }
        }
        /// <summary>
        /// Switches off only the Finished button. When the flow reaches GetStartedExited through
        /// Next, every other step's button has already been switched off along the way.
        /// </summary>
        private void Initialize()
        {
            viewCurrentState = "RegisterIntrument";
            ButtonIsEnabledFinished = false;
            ButtonIsEnabledNextButton = false;
            ButtonIsEnabledRegisterIntrument = true;
        }
        public void Next()
        {
            // The shell is looked up from the container on every call and used as ShellViewModel
            // by several steps.
            ShellViewModel shellViewModel = IoC.Get<IOspreyShell>() as ShellViewModel;
            switch (viewCurrentState)
            {
                case "RegisterIntrument":

                    viewCurrentState = "SetupDeviceIPAddress";
                    ButtonIsEnabledRegisterIntrument = false;
                    ButtonIsEnabledSetupDeviceIPAddress = true;
                    ButtonIsEnabledBackButton = true;

                    // Next stays enabled only if the step has already succeeded. Otherwise it is
                    // disabled, for example on the first visit to the IP address step.
                    if (!SetupDeviceIPAddressSuccess)
                        ButtonIsEnabledNextButton = false;

                    break;
                case "SetupDeviceIPAddress":

                    viewCurrentState = "SetupDeviceConfiguration";
                    ButtonIsEnabledSetupDeviceIPAddress = false;
                    ButtonIsEnabledSetupDeviceConfiguration = true;
                    ButtonIsEnabledBackButton = true;

                    if (!SetupDeviceConfigurationSuccess)
                        ButtonIsEnabledNextButton = false;

                    break;
                case "SetupDeviceConfiguration":

                    viewCurrentState = "VerifySetupWithRealtimeView";
                    ButtonIsEnabledSetupDeviceConfiguration = false;
                    ButtonIsEnabledVerifySetupWithRealtimeView = true;
                    ButtonIsEnabledNextButton = true;
                    // Back is disabled on the realtime verification step, so from there the wizard
                    // can only move forward.
                    ButtonIsEnabledBackButton = false;

                    shellViewModel.ShowRealtimeViewDetail();
                    
                    break;
                case "VerifySetupWithRealtimeView":

                    viewCurrentState = "EditConfiguration";
                    ButtonIsEnabledVerifySetupWithRealtimeView = false;
                    ButtonIsEnabledEditConfiguration = true;
                    shellViewModel.ShowConfigurationDetail();

                    // The container supplies the add-new-device view model. Its registry's
                    // ProcessMeterPointActivation is queued through BeginInvoke rather than called
                    // directly, so it runs on the UI thread after this call returns and after the
                    // configuration detail has been shown.
                    this.GetStartedAddNewDeviceViewModel = IoC.Get<GetStartedAddNewDeviceViewModel>();

                    UIThreadMarshal.BeginInvoke(
                        this.GetStartedAddNewDeviceViewModel.MeterPointRegistry.ProcessMeterPointActivation);
                    
                    ButtonIsEnabledNextButton = true;
                    ButtonIsEnabledBackButton = true;


                    break;
                case "EditConfiguration":

                    viewCurrentState = "AddTrends";
                    ButtonIsEnabledEditConfiguration = false;
                    ButtonIsEnabledAddTrends = true;
                    ButtonIsEnabledBackButton = true;
                    // Assumes the shell's active item is a WorkspaceViewModel whose detail part is
                    // a ConfigurationWrapperViewModel; the as-casts give null otherwise. The tab
                    // is only set when the wrapper currently shows the configuration workspace.
                    WorkspaceViewModel WorkspaceViewModel = shellViewModel.ActiveItem as WorkspaceViewModel;

                    ConfigurationWrapperViewModel ConfigurationWrapperViewModel = WorkspaceViewModel.DetailViewPart as ConfigurationWrapperViewModel;
                    if (ConfigurationWrapperViewModel.ActiveItem is ConfigurationWorkspaceViewModel)
                    {
                        ConfigurationWorkspaceViewModel ConfigurationWorkspaceViewModel = ConfigurationWrapperViewModel.ActiveItem as ConfigurationWorkspaceViewModel;
                        ConfigurationWorkspaceViewModel.SelectedTabIndex = 2;
                    }

                    break;
                case "AddTrends":
                    viewCurrentState = "Finished";
                    ButtonIsEnabledAddTrends = false;
                    ButtonIsEnabledFinished = true;
                    // Leaving AddTrends closes the shell's active item once.
                    shellViewModel.ActiveItem.Close();
                    break;

                case "Finished":
                    // ActiveItem is read again for the second Close, so each call closes whatever
                    // is active at that moment. Then the menu is shown and GetStartedExited makes
                    // the next activation start from the first step.
                    shellViewModel.ActiveItem.Close();
                    shellViewModel.ActiveItem.Close();
                    shellViewModel.DisplayMenu = true;
                    viewCurrentState = "GetStartedExited";
                    break;

                default:
                    // Reached from GetStartedExited or an unknown state. The wizard returns to the
                    // first step but leaves that step's button off.
                    viewCurrentState = "RegisterIntrument";
                    ButtonIsEnabledRegisterIntrument = false;
                    break;
            }
        }
        public void Back()
        {
            ShellViewModel shellViewModel = IoC.Get<IOspreyShell>() as ShellViewModel;

            switch (viewCurrentState)
            {
                // On the first step, Back leaves the wizard without changing state, so reopening
                // returns to this same step.
                case "RegisterIntrument":
                    shellViewModel.DisplayMenu = true;

                    shellViewModel.ActiveItem.Close();
                    break;
                case "SetupDeviceIPAddress":
                    viewCurrentState = "RegisterIntrument";
                    ButtonIsEnabledSetupDeviceIPAddress = false;
                    ButtonIsEnabledRegisterIntrument = true;
                    // Going back always re-enables Next, since the step being returned to was
                    // already passed.
                    ButtonIsEnabledNextButton = true;
                    break;
                case "SetupDeviceConfiguration":
                    viewCurrentState = "SetupDeviceIPAddress";
                    ButtonIsEnabledSetupDeviceConfiguration = false;
                    ButtonIsEnabledSetupDeviceIPAddress = true;
                    ButtonIsEnabledNextButton = true;
                    break;
                case "VerifySetupWithRealtimeView":
                    viewCurrentState = "SetupDeviceConfiguration";
                    ButtonIsEnabledVerifySetupWithRealtimeView = false;
                    ButtonIsEnabledSetupDeviceConfiguration = true;
                    ButtonIsEnabledNextButton = true;
                    break;
                case "EditConfiguration":
                    viewCurrentState = "VerifySetupWithRealtimeView";
                    ButtonIsEnabledEditConfiguration = false;
                    ButtonIsEnabledVerifySetupWithRealtimeView = true;
                    // Returning to the realtime step shows the realtime view again and disables
                    // Back, the same as when the step is entered forward.
                    shellViewModel.ShowRealtimeViewDetail();
                    ButtonIsEnabledNextButton = true;
                    ButtonIsEnabledBackButton = false;
                    break;
                case "AddTrends":
                    viewCurrentState = "EditConfiguration";
                    ButtonIsEnabledAddTrends = false;
                    ButtonIsEnabledEditConfiguration = true;
                    // Repeats the configuration setup that Next performs on entering
                    // EditConfiguration, including the queued meter point activation.
                    shellViewModel.ShowConfigurationDetail();

                    this.GetStartedAddNewDeviceViewModel = IoC.Get<GetStartedAddNewDeviceViewModel>();

                    UIThreadMarshal.BeginInvoke(
                        this.GetStartedAddNewDeviceViewModel.MeterPointRegistry.ProcessMeterPointActivation);
                    
                    ButtonIsEnabledNextButton = true;
                    ButtonIsEnabledBackButton = true;
                    break;
                default:
                    // Back from Finished, GetStartedExited or an unknown state restarts at the
                    // first step and clears the Finished and AddTrends buttons.
                    viewCurrentState = "RegisterIntrument";
                    ButtonIsEnabledFinished = false;
                    ButtonIsEnabledAddTrends = false;
                    ButtonIsEnabledRegisterIntrument = true;
                    ButtonIsEnabledBackButton = true;
                    break;
            }
        }
    }
}
