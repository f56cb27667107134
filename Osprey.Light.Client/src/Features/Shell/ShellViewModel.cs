/*
 * Conducts a collection of workspaces with one active at a time, and exposes menu actions that
 * each open a named feature. Every action funnels into ShowWorkspace. ShowWorkspace publishes a
 * feature activation event, returns early if that feature is already active, pins every pane in
 * the view's two split containers, reuses or creates the workspace and activates it, then restores
 * its saved pin states. On activation the shell subscribes to the event aggregator, shows the
 * startup dialog while connecting, opens Home, and returns to Home on logout. A monitor-timeout
 * service message reconnects through the same startup dialog. ChangeActiveItem raises the
 * notifications that drive the view's selector pane.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using System.Reflection;
using Caliburn.Micro;
using Osprey.Common.Interfaces.Framework;
using Osprey.Light.Client.Events;
using Osprey.Light.Client.Features.Shell;
using Osprey.Light.Client.Framework;
using Osprey.Light.Client.Interfaces;
using Osprey.Light.Client.Interfaces.Framework;
using Osprey.Light.Client.Properties;
using Osprey.Light.Client.Services;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.Docking;

namespace Osprey.Light.Client.Features.Shell
{
    [Export(typeof (IOspreyShell))]
    [PartCreationPolicy(CreationPolicy.Shared)]
    public class ShellViewModel : Conductor<IWorkspace>.Collection.OneActive,
        IOspreyShell,
        IHandle<OspreyClientServiceMessage>
    {
        /// <summary>
        /// Holds "none" whenever no workspace is active, both after initialisation and when the
        /// active item becomes null.
        /// </summary>
        private string _currentFeature;
        private bool _isElvolioExportVisible;
        private IDialogManager _dialogManager;
        private bool _displayGetStarted;
        private bool _displayMenu;

        /// <summary>
        /// Filled by MEF property injection after the constructor runs, so it is first used in
        /// OnActivate rather than in the constructor.
        /// </summary>
        [Import(typeof (OspreyAuthenticationService))]
        public OspreyAuthenticationService AuthenticationService { get; set; }

        /// <summary>
        /// Raises a change notification on every set, even when the value is unchanged.
        /// </summary>
        public string CurrentFeature
        {
            get { return _currentFeature; }
            set
            {
                _currentFeature = value;
                NotifyOfPropertyChange(() => CurrentFeature);
            }
        }

        /// <summary>
        /// Both split containers are read from the attached ShellView; each is null until a view
        /// has been attached to this view model.
        /// </summary>
        public RadSplitContainer WorkspaceSplitContainer => ((ShellView) GetView(null))?.WorkspaceSplitContainer;

        public RadSplitContainer SelectorRadSplitContainer => ((ShellView) GetView(null))?.SelectorSplitContainer;

        /// <summary>
        /// The active workspace's selector and controls parts, shown in the view's selector pane (SelectorPane,
        /// SelectorPaneControls); the selector pane is hidden while SelectorViewPart is null.
        /// </summary>
        public Screen SelectorViewPart => (ActiveItem as WorkspaceViewModel)?.SelectorViewPart;

        /// <summary>
        /// Aliases SelectorViewPart under a second name. ChangeActiveItem notifies each name
        /// separately so that bindings on either one refresh.
        /// </summary>
        public Screen SelectorPane => SelectorViewPart;

        /// <summary>
        /// Read from any IWorkspace, unlike SelectorViewPart, which needs the active item to be a
        /// WorkspaceViewModel.
        /// </summary>
        public Screen SelectorPaneControls => ActiveItem?.ControlsViewPart;


        public bool IsElvolioExportVisible
        {
            get { return _isElvolioExportVisible; }
            set
            {
                _isElvolioExportVisible = value;
                NotifyOfPropertyChange(() => IsElvolioExportVisible);
            }
        }

        /// <summary>
        /// DisplayGetStarted and DisplayMenu are flipped as a pair. The constructor shows the menu,
        /// while GetStarted and ShowGetStartedAddNewDevice show the get-started content instead.
        /// </summary>
        public bool DisplayGetStarted
        {
            get { return _displayGetStarted; }
            set
            {
                _displayGetStarted = value;
                NotifyOfPropertyChange(() => DisplayGetStarted);
            }
        }

        public bool DisplayMenu
        {
            get { return _displayMenu; }
            set
            {
                _displayMenu = value;
                NotifyOfPropertyChange(() => DisplayMenu);
            }
        }

        /// <summary>
        /// Replacing the manager first deactivates the old one with close set to true, then
        /// activates the new one, so only the current manager stays active. Both calls do nothing
        /// when the value is null.
        /// </summary>
        [Import(typeof (IDialogManager))]
        public IDialogManager Dialogs
        {
            get => _dialogManager;
            set
            {
                _dialogManager?.TryDeactivate(true);
                _dialogManager = value;
                _dialogManager?.TryActivate();
                NotifyOfPropertyChange(() => Dialogs);
            }
        }

        private IEventAggregator EventAggregator { get; set; }

        /// <summary>
        /// Recomputed from assembly metadata on every read.
        /// </summary>
        public string AppVersion
        {
            get { return GetAppVersion(); }
        }

        /// <summary>
        /// The startup view model is resolved before the try block, so a failure to resolve it is
        /// not shown in the error dialog and escapes the constructor.
        /// </summary>
        [ImportingConstructor]
        public ShellViewModel(IEventAggregator eventAggregator)
        {
            _startupVM = IoC.Get<StartupViewModel>();
            try
            {
                CloseStrategy = new ApplicationCloseStrategy();
                EventAggregator = eventAggregator;
            }
            catch (Exception ex)
            {
                ErrorHelper.ShowErrorDialog(ex);
            }
            DisplayMenu = true;
            DisplayGetStarted = false;
        }
        #region Menu / Shell view actions

        /// <summary>
        /// One startup view model instance serves as the dialog for both the initial connect and
        /// every reconnect.
        /// </summary>
        private readonly StartupViewModel _startupVM;

        /// <summary>
        /// Each Show action passes a fixed feature name, ending in a period, to ShowWorkspace. That
        /// name is compared case-insensitively with the active workspace but matched exactly
        /// against cached workspaces.
        /// </summary>
        public void ShowHome()
        {
            try
            {
                ShowWorkspace("Home.");
            }
            catch (Exception ex)
            {
                ErrorHelper.ShowErrorDialog(ex);
            }
        }

        /// <summary>
        /// Only swaps which shell content is displayed; the active workspace is left unchanged.
        /// </summary>
        public void GetStarted()
        {
            DisplayMenu = false;
            DisplayGetStarted = true;
        }

        public void ShowConfiguration()
        {
            try
            {
                ShowWorkspace("Config.");
            }
            catch (Exception ex)
            {
                ErrorHelper.ShowErrorDialog(ex);
            }
        }

        public void ShowConfigurationDetail()
        {
            try
            {
                ShowWorkspace("ConfigurationDetail.");
            }
            catch (Exception ex)
            {
                ErrorHelper.ShowErrorDialog(ex);
            }
        }

        public void ShowTemplates()
        {
            try
            {
                ShowWorkspace("Templates.");
            }
            catch (Exception ex)
            {
                ErrorHelper.ShowErrorDialog(ex);
            }
        }

        public void ShowTimedRecording()
        {
            try
            {
                ShowWorkspace("TimedRecording.");
            }
            catch (Exception ex)
            {
                ErrorHelper.ShowErrorDialog(ex);
            }
        }

        public void ShowDownloadData()
        {
            try
            {
                ShowWorkspace("Download.");
            }
            catch (Exception ex)
            {
                ErrorHelper.ShowErrorDialog(ex);
            }
        }

        public void ShowUpdateFirmware()
        {
            try
            {
                ShowWorkspace("UpdateFirmware.");
            }
            catch (Exception ex)
            {
                ErrorHelper.ShowErrorDialog(ex);
            }
        }
        public void ShowManageInstrument()
        {
            try
            {
                ShowWorkspace("ManageInstrument.");
            }
            catch (Exception ex)
            {
                ErrorHelper.ShowErrorDialog(ex);
            }
        }
        public void ShowChangeHarmonicsMask()
        {
            try
            {
                ShowWorkspace("ChangeHarmonicDownloadMask.");
            }
            catch (Exception ex)
            {
                ErrorHelper.ShowErrorDialog(ex);
            }
        }

        public void ShowImportData()
        {
            try
            {
                ShowWorkspace("ImportData.");
            }
            catch (Exception ex)
            {
                ErrorHelper.ShowErrorDialog(ex);
            }
        }

        public void ShowDeleteOspreyData()
        {
            try
            {
                ShowWorkspace("DeleteOspreyData.");
            }
            catch (Exception ex)
            {
                ErrorHelper.ShowErrorDialog(ex);
            }
        }

        public void ShowDeleteMeterData()
        {
            try
            {
                ShowWorkspace("DeleteInstrumentData.");
            }
            catch (Exception ex)
            {
                ErrorHelper.ShowErrorDialog(ex);
            }
        }

        public void ShowMerge()
        {
            try
            {
                ShowWorkspace("MergeData.");
            }
            catch (Exception ex)
            {
                ErrorHelper.ShowErrorDialog(ex);
            }
        }

        public void ShowRealtimeView()
        {
            try
            {
                ShowWorkspace("RealTimeView.");
            }
            catch (Exception ex)
            {
                ErrorHelper.ShowErrorDialog(ex);
            }
        }

        public void ShowRealtimeViewDetail()
        {
            try
            {
                ShowWorkspace("RealtimeViewDetail.");

            }
            catch (Exception ex)
            {
                ErrorHelper.ShowErrorDialog(ex);
            }
        }

        public void ShowPreferences()
        {
            try
            {
                ShowWorkspace("Preferences.");
            }
            catch (Exception ex)
            {
                ErrorHelper.ShowErrorDialog(ex);
            }
        }

        public void ShowTrends()
        {
            try
            {
                ShowWorkspace("TrendViewer.");
            }
            catch (Exception ex)
            {
                ErrorHelper.ShowErrorDialog(ex);
            }
        }

        public void ShowEvents()
        {
            try
            {
                ShowWorkspace("EventViewer.");
            }
            catch (Exception ex)
            {
                ErrorHelper.ShowErrorDialog(ex);
            }
        }

        public void ShowEventDetails()
        {
            try
            {
                ShowWorkspace("EventDetailViewerViewModel.");
            }
            catch (Exception ex)
            {
                ErrorHelper.ShowErrorDialog(ex);
            }
        }

        public void ShowTelemetry()
        {
            try
            {
                ShowWorkspace("TelemetryViewer.");
            }
            catch (Exception ex)
            {
                ErrorHelper.ShowErrorDialog(ex);
            }
        }

        public void ShowImportMeters()
        {
            try
            {
                ShowWorkspace("ImportMeters.");
            }
            catch (Exception ex)
            {
                ErrorHelper.ShowErrorDialog(ex);
            }
        }

        public void ShowSystemLog()
        {
            try
            {
                ShowWorkspace("SystemLog.");
            }
            catch (Exception ex)
            {
                ErrorHelper.ShowErrorDialog(ex);
            }
        }

        public void ShowAddressBook()
        {
            try
            {
                ShowWorkspace("AddressBook.");
            }
            catch (Exception ex)
            {
                ErrorHelper.ShowErrorDialog(ex);
            }
        }

        public void ShowTasks()
        {
            try
            {
                ShowWorkspace("Tasks.");
            }
            catch (Exception ex)
            {
                ErrorHelper.ShowErrorDialog(ex);
            }
        }

        public void ShowReport()
        {
            try
            {
                ShowWorkspace("Report.");
            }
            catch (Exception ex)
            {
                ErrorHelper.ShowErrorDialog(ex);
            }
        }

        public void LinkVisiblox()
        {
            try
            {
                ShowWorkspace("TestChart.");
            }
            catch (Exception ex)
            {
                ErrorHelper.ShowErrorDialog(ex);
            }
        }

        public void ShowExport()
        {
            try
            {
                ShowWorkspace("Export.");
            }
            catch (Exception ex)
            {
                ErrorHelper.ShowErrorDialog(ex);
            }
        }

        public void ShowElvolioExport()
        {
            try
            {
                ShowWorkspace("ElvolioExport.");
            }
            catch (Exception ex)
            {
                ErrorHelper.ShowErrorDialog(ex);
            }
        }

        public void ShowHelp()
        {
            try
            {
                ShowWorkspace("Help.");
            }
            catch (Exception ex)
            {
                ErrorHelper.ShowErrorDialog(ex);
            }
        }

        /// <summary>
        /// Delegates to the authentication service without a try/catch, so any exception from the
        /// service reaches the caller of this action.
        /// </summary>
        public void ShowWritePassword()
        {
            AuthenticationService.PeformWritePasswordCheck();
        }

        public void ShowLoggedInUser()
        {
            AuthenticationService.ShowLoggedInUser();
        }
        public void ShowDataAvailable()
        {
            try
            {
                ShowWorkspace("DataAvailable.");
            }
            catch (Exception ex)
            {
                ErrorHelper.ShowErrorDialog(ex);
            }
        }

        /// <summary>
        /// The flags are set before the workspace switch, so the get-started content stays
        /// displayed even if loading the feature fails.
        /// </summary>
        public void ShowGetStartedAddNewDevice()
        {
            try
            {
                DisplayGetStarted = true;
                DisplayMenu = false;
                ShowWorkspace("GetStartedAddNewDevice.");
            }
            catch (Exception ex)
            {
                ErrorHelper.ShowErrorDialog(ex);
            }
        }
        #endregion

        #region Event Handlers

        /// <summary>
        /// Event is tested as a bit flag. A message that combines monitortimeout with other flags
        /// still triggers a reconnect, while messages without that bit are ignored.
        /// </summary>
        public void Handle(OspreyClientServiceMessage msg)
        {
            if ((msg.Event & OspreyClientServiceEvent.monitortimeout) == OspreyClientServiceEvent.monitortimeout)
            {
                Reconnect();
            } 
        }

        #endregion
        #region Screen Lifecycle Members

        /// <summary>
        /// Runs once, before the first activation.
        /// </summary>
        protected override void OnInitialize()
        {
            base.OnInitialize();
            CurrentFeature = "none";
        }

        /// <summary>
        /// The order matters. The subscription comes first so that service messages raised while
        /// connecting are handled, and the startup dialog is shown before Home is opened. The
        /// logout handler is attached here because AuthenticationService is injected only after
        /// construction.
        /// </summary>
        protected override void OnActivate()
        {
            base.OnActivate();
            EventAggregator.Subscribe(this);
            Connect();
            ShowHome();
            AuthenticationService.LoggedOutEvent += this.AuthenticationService_LoggedOutEvent;
        }

        /// <summary>
        /// Unsubscribes before the base deactivation, so no aggregator messages are handled while
        /// the shell is deactivated.
        /// </summary>
        protected override void OnDeactivate(bool close)
        {
            EventAggregator.Unsubscribe(this);
            base.OnDeactivate(close);
        }

        #endregion

        #region Screen Activation

        /// <summary>
        /// SelectorViewPart, SelectorPane and SelectorPaneControls are computed from ActiveItem and
        /// raise no notifications of their own. Notifying them here is what lets the view
        /// re-evaluate IsHidden and show or collapse the selector container for the new workspace.
        /// A null new item sets CurrentFeature to "none".
        /// </summary>
        protected override void ChangeActiveItem(IWorkspace newItem, bool closePrevious)
        {
            base.ChangeActiveItem(newItem, closePrevious);
            CurrentFeature = newItem?.FeatureName ?? "none";
            NotifyOfPropertyChange(() => SelectorViewPart);
            NotifyOfPropertyChange(() => SelectorPane);
            NotifyOfPropertyChange(() => SelectorPaneControls);
        }
        /// <summary>
        /// A logout always returns the shell to the Home workspace.
        /// </summary>
        private void AuthenticationService_LoggedOutEvent(object sender, System.EventArgs e)
        {
            ShowHome();
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// The startup dialog is shown before Connect is called, so it is on screen while the
        /// connection is made.
        /// </summary>
        private void Connect()
        {
            Dialogs.ShowDialog(_startupVM);
            _startupVM.Connect();
        }

        private void Reconnect()
        {
            // show the startup dialog while we reconnect
            Dialogs.ShowDialog(_startupVM);
            // reconnect
            _startupVM.Reconnect();
        }

        /// <summary>
        /// Every exception is caught here and shown in the error dialog, so the Show actions' own
        /// catch blocks receive nothing from this method. The activation event is published at the
        /// start even when the method returns early because the feature is already active.
        /// </summary>
        private void ShowWorkspace(string featureName)
        {
            try
            {
                // notify workspace changed
                EventAggregator.Publish(new WorkspaceFeatureActivationEvent {FeatureName = featureName});
                // If we're showing the correct workspace - simply exit
                if (ActiveItem != null &&
                    string.Compare(ActiveItem.FeatureName, featureName, StringComparison.CurrentCultureIgnoreCase) == 0)
                    return;

                // Before we deactivate the current workspace - all controls that could generate pin events must
                // be unsubscribed.
                if (ActiveItem != null)
                    ActiveItem.DisablePinEventsSub();

                // Pin events of the outgoing workspace are already unsubscribed at this point, so
                // pinning every pane in both containers is not recorded as a user pin change. Both
                // containers come from the attached view, so this step needs the view to be
                // attached.
                foreach (var pg in SelectorRadSplitContainer.ChildrenOfType<RadPaneGroup>()) 
                    pg.PinAllPanes();
                foreach (var pg in WorkspaceSplitContainer.ChildrenOfType<RadPaneGroup>()) 
                    pg.PinAllPanes();

                // attempt to find the feature in the cached workspaces.
                var fw = Items.FirstOrDefault(a => a.FeatureName == featureName);
            
                // On a cache miss, a new WorkspaceViewModel loads the feature by name.
                // ActivateItem then adds it to Items, so the next request for the same name reuses
                // it.
                if (fw == null)
                {
                    fw = new WorkspaceViewModel();
                    fw.LoadFeature(featureName);
                }
                // If activation fails, every cached workspace is closed and a fresh workspace for
                // the feature is loaded and activated. A second failure falls through to the outer
                // catch.
                try
                {
                    // activate feature
                    ActivateItem(fw);
                }
                catch (Exception) // if we fail to active the feature - then there is a missing docking control. We need to remove all controls and load again.
                {
                    // remove all cached workspaces
                    foreach (var item in new List<IWorkspace>(Items))
                    {
                        // The loop runs over a copy because closing an item removes it from Items,
                        // and changing the live collection while enumerating it would throw.
                        DeactivateItem(item, true);
                    }
                    // load the workspace.
                    fw = new WorkspaceViewModel();
                    fw.LoadFeature(featureName);
                    // open the workspace
                    ActivateItem(fw);

                }
                // restore the previously save pin state.
                fw.Pins.ForEach(t =>
                                    {
                                        // The auto-hide sizes are set before IsPinned is cleared,
                                        // so each restored pane auto-hides at its saved height and
                                        // width.
                                        t.Pane.AutoHideHeight = t.Height;
                                        t.Pane.AutoHideWidth = t.Width;
                                        t.Pane.IsPinned = false;
                                    });
                // now Pins are restored enable pin event recording.
                fw.EnablePinEventsSub();
                // notify that workspace has changed
                EventAggregator.Publish(new WorkspaceFeatureActivationEvent {FeatureName = featureName});
            }
            catch (Exception ex)
            {
                ErrorHelper.ShowErrorDialog(ex);
            }
        }

        private string GetAppVersion()
        {
            var version = Assembly.GetExecutingAssembly();
            var attribute = (AssemblyFileVersionAttribute)version.GetCustomAttributes(typeof(AssemblyFileVersionAttribute), true).Single();
            var assemblyVersion = attribute.Version.Split('.');
            var appVersion = string.Empty;
            appVersion = $@"{assemblyVersion[0]}.{assemblyVersion[1]}.{assemblyVersion[2]} Build {assemblyVersion[3]}";
            return appVersion;
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Forwards the Telerik event args unchanged, so subscribers must handle
        /// StateChangeEventArgs directly to receive pane-closed notifications.
        /// </summary>
        public void PaneClosedEvent(StateChangeEventArgs e)
        {
            EventAggregator.Publish(e);
        }

        /// <summary>
        /// Wraps the args in a DockingPinEvent whose Kind is the routed event's name, which lets
        /// subscribers tell apart the different pin-related routed events that share this handler.
        /// </summary>
        public void PinEvent(StateChangeEventArgs e)
        {
            EventAggregator.Publish(new DockingPinEvent
                                        {
                                            Kind = e.RoutedEvent.Name,
                                            eventArgs = e
                                        });
        }

        #endregion
    }
}
