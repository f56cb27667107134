/*
 * Hosts the application's workspaces as a conductor that keeps one active at a time and switches
 * between them by a feature key string. On activation it subscribes to the event aggregator, shows
 * the startup dialog to connect, opens the Home workspace and listens for logout so it can return
 * there. ShowWorkspace is the common path for every Show method: it reuses or builds a workspace,
 * re-pins docking panes around the switch, restores the new workspace's auto-hidden panes and
 * publishes the activation. Reconnect messages from the aggregator reopen the same startup dialog,
 * and docking pane events from the view are republished onto the aggregator.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using System.Net;
using System.Net.Browser;
using System.Reflection;
using System.Threading;
using System.Windows;
using Caliburn.Micro;
using ImageTools.Helpers;
using Osprey.Common.Interfaces.Framework;
using Osprey.Light.Client.Events;
using Osprey.Light.Client.Framework;
using Osprey.Light.Client.Interfaces;
using Osprey.Light.Client.Interfaces.Framework;
using Osprey.Light.Client.Services;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.Docking;

namespace Osprey.Light.Client.Features.Shell
{
    /// <summary>
    /// The shared creation policy means every import of IOspreyShell receives this one instance.
    /// </summary>
    [Export(typeof (IOspreyShell))]
    [PartCreationPolicy(CreationPolicy.Shared)]
    public class ShellViewModel : Conductor<IWorkspace>.Collection.OneActive,
                                  IOspreyShell,
                                  IHandle<OspreyClientServiceMessage>
    {
        /// <summary>
        /// Resolved once from the container and reused by both Connect and Reconnect, so the same
        /// startup dialog instance is shown each time.
        /// </summary>
        private readonly StartupViewModel _startupVM;
        private string _currentFeature;
        private IDialogManager _dialogManager;
        private bool _isElvolioExportVisible;
        private Thread _reconnectWorker;

        [ImportingConstructor]
        public ShellViewModel(IEventAggregator eventAggregator)
        {
            _startupVM = IoC.Get<StartupViewModel>();
            // If any step in this block throws, the error is shown as a dialog and the later steps
            // are skipped, leaving CloseStrategy or EventAggregator unset.
            try
            {
                // register http prefix in order to use the client's network stack
                WebRequest.RegisterPrefix("http://", WebRequestCreator.ClientHttp);
                CloseStrategy = new ApplicationCloseStrategy();
                EventAggregator = eventAggregator;
            }
            catch (Exception ex)
            {
                ErrorHelper.ShowErrorDialog(ex);
            }
        }

        [Import(typeof (OspreyAuthenticationService))]
        public OspreyAuthenticationService AuthenticationService { get; set; }

        /// <summary>
        /// Feature key of the active workspace, or "none" when no workspace is active; OnInitialize
        /// and ChangeActiveItem set it.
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
        /// Looks up the docking container on the attached ShellView and returns null while no view
        /// is attached; ShowWorkspace then fails and reports the failure through its error dialog.
        /// </summary>
        public RadSplitContainer WorkspaceSplitContainer
        {
            get
            {
                ShellView shell = (ShellView) GetView();
                return shell != null ? shell.WorkspaceSplitContainer : null;
            }
        }

        public RadSplitContainer SelectorRadSplitContainer
        {
            get
            {
                ShellView shell = (ShellView) GetView();
                return shell != null ? shell.SelectorSplitContainer : null;
            }
        }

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
        /// Swapping the dialog manager deactivates and closes the previous one first, then
        /// activates the new one; a null value only clears the field.
        /// </summary>
        [Import(typeof (IDialogManager))]
        public IDialogManager Dialogs
        {
            get { return _dialogManager; }
            set
            {
                if (_dialogManager != null)
                {
                    _dialogManager.TryDeactivate(true);
                }
                _dialogManager = value;
                if (_dialogManager != null)
                {
                    value.TryActivate();
                }
                NotifyOfPropertyChange(() => Dialogs);
            }
        }

        private IEventAggregator EventAggregator { get; set; }

        /// <summary>
        /// Recomputed from the assembly attributes on every read.
        /// </summary>
        public string AppVersion
        {
            get { return GetAppVersion(); }
        }

        /// <summary>
        /// Each Show method passes a fixed feature key, trailing dot included, to ShowWorkspace and
        /// turns any exception into an error dialog.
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
        /// Unlike the Show methods above, this method and ShowLoggedInUser call the authentication
        /// service directly and do not catch exceptions.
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

        #region IHandle<OspreyClientServiceMessage> Members

        /// <summary>
        /// Event is tested as a bit flag, so a message whose Event combines Reconnect with other
        /// kinds still triggers a reconnect; messages without that bit are ignored.
        /// </summary>
        public void Handle(OspreyClientServiceMessage msg)
        {
            if ((msg.Event & OspreyServicEventKind.Reconnect) == OspreyServicEventKind.Reconnect)
            {
                Reconnect();
            }
        }

        #endregion

        /// <summary>
        /// Starts as "none" until the first workspace is activated in OnActivate.
        /// </summary>
        protected override void OnInitialize()
        {
            base.OnInitialize();
            CurrentFeature = "none";
        }

        /// <summary>
        /// Subscribes first so that reconnect messages reach Handle, then runs the startup connect
        /// dialog and opens Home; the logout handler is attached on each activation.
        /// </summary>
        protected override void OnActivate()
        {
            base.OnActivate();
            EventAggregator.Subscribe(this);
            Connect();
            ShowHome();

            // Listen for LoggedOut  event
            AuthenticationService.LoggedOutEvent += AuthenticationService_LoggedOutEvent;
        }

        /// <summary>
        /// Unsubscribing here stops Handle from receiving reconnect messages while the shell is
        /// inactive.
        /// </summary>
        protected override void OnDeactivate(bool close)
        {
            EventAggregator.Unsubscribe(this);
            base.OnDeactivate(close);
        }

        /// <summary>
        /// Keeps CurrentFeature in step with whichever item the conductor makes active, including
        /// the fallback path in ShowWorkspace.
        /// </summary>
        protected override void ChangeActiveItem(IWorkspace newItem, bool closePrevious)
        {
            base.ChangeActiveItem(newItem, closePrevious);
            CurrentFeature = newItem != null ? newItem.FeatureName : "none";
        }

        /// <summary>
        /// After logout the user is sent back to the Home workspace.
        /// </summary>
        private void AuthenticationService_LoggedOutEvent(object sender, EventArgs e)
        {
            ShowHome();
        }

        /// <summary>
        /// Shows the startup dialog before asking it to connect; Reconnect follows the same order
        /// with the same instance.
        /// </summary>
        private void Connect()
        {
            Dialogs.ShowDialog(_startupVM);
            _startupVM.Connect();
        }

        private void Reconnect()
        {
            Dialogs.ShowDialog(_startupVM);
            _startupVM.Reconnect();
        }

        /// <summary>
        /// Makes the workspace for featureName active, creating and loading one when no open item
        /// has that FeatureName. Asking for the feature that is already active does nothing.
        /// </summary>
        private void ShowWorkspace(string featureName)
        {
            try
            {
                // The check ignores case, so "home." also matches an active "Home." workspace and
                // returns early.
                if (ActiveItem != null && string.Compare(ActiveItem.FeatureName, featureName, StringComparison.OrdinalIgnoreCase) == 0)
                {
                    return;
                }
                
                // Pin event handling on the outgoing workspace is turned off before every pane in
                // both containers is pinned below; the incoming workspace's handling is turned on
                // only after its own panes are set.
                if (ActiveItem != null)
                {
                    ActiveItem.DisablePinEventsSub();
                }
                SelectorRadSplitContainer.ChildrenOfType<RadPaneGroup>().Foreach(g => g.PinAllPanes());
                WorkspaceSplitContainer.ChildrenOfType<RadPaneGroup>().Foreach(g => g.PinAllPanes());

                // Reuses an open workspace whose FeatureName equals featureName exactly.
                IWorkspace workspace = Items.FirstOrDefault(a => a.FeatureName == featureName);

                if (workspace == null)
                {
                    workspace = new WorkspaceViewModel();
                    workspace.LoadFeature(featureName);
                }

                // If activation throws, every open workspace is deactivated and closed, then a
                // fresh workspace for the feature is loaded and activated; an exception from that
                // retry falls through to the outer catch.
                try
                {
                    ActivateItem(workspace);
                }
                catch (Exception)
                {
                    // Items is copied first because closing an item through DeactivateItem removes
                    // it from Items, which would otherwise change the collection during the loop.
                    new List<IWorkspace>(Items).Foreach(w => DeactivateItem(w, true));
                    workspace = new WorkspaceViewModel();
                    workspace.LoadFeature(featureName);
                    ActivateItem(workspace);
                }

                // Each recorded pin gets its saved auto-hide size and is then unpinned, which puts
                // the new workspace's panes back into auto-hide after the bulk pinning above.
                workspace.Pins.ForEach(t =>
                                           {
                                               t.Pane.AutoHideHeight = t.Height;
                                               t.Pane.AutoHideWidth = t.Width;
                                               t.Pane.IsPinned = false;
                                           });
                workspace.EnablePinEventsSub();
                // Listeners hear of the switch only after the workspace is active and its panes
                // are restored.
                EventAggregator.Publish(new WorkspaceFeatureActivationEvent {FeatureName = featureName});
            }
            catch (Exception ex)
            {
                ErrorHelper.ShowErrorDialog(ex);
            }
        }

        private string GetAppVersion()
        {
            string[] info = Assembly.GetExecutingAssembly().GetCustomAttributes(
                typeof (AssemblyFileVersionAttribute), true
                ).OfType<AssemblyFileVersionAttribute>()
                .Single().Version.Split(new[] {'.'});

            return string.Format("{0}.{1}.{2} Build {3}", info[0], info[1], info[2], info[3]);
        }

        /// <summary>
        /// Forwards the docking state-change args unchanged to aggregator subscribers.
        /// </summary>
        public void PaneClosedEvent(StateChangeEventArgs e)
        {
            EventAggregator.Publish(e);
        }

        /// <summary>
        /// Wraps the args in a DockingPinEvent whose Kind is the routed event's name, so
        /// subscribers can tell which routed event fired.
        /// </summary>
        public void PinEvent(StateChangeEventArgs e)
        {
            EventAggregator.Publish(new DockingPinEvent {Kind = e.RoutedEvent.Name, eventArgs = e});
        }
    }
}
