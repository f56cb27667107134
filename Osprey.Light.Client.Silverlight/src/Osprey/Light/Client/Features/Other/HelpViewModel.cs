/*
 * Backs the help screen. Each time it is activated it fetches version and release-note details
 * from the web service, and it exposes actions that open guides, open the issue page and run an
 * update check. On activation a busy message is set and a watch is added to the shared busy
 * watcher, then GetHelpDetails runs asynchronously. Its callback removes that watch and, on
 * success, formats the version labels and release notes into bindable properties. CheckForUpdates
 * follows the same pattern: add a watch, run, then remove the watch in the callback, here through
 * the update service's coroutine.
 */
namespace Osprey.Light.Client.Features.Other
{
    using System;
    using System.ComponentModel.Composition;
    using System.IO;
    using Assets.Resources;
    using Caliburn.Micro;
    using Common.Framework;
    using Osprey.Common.DataContracts;
    using Osprey.Common.Framework;
    using Framework;
    using Services;

    /// <summary>
    /// Help screen: shows version details and release notes and hosts actions for manuals, issue
    /// reports and update checks. Shared, so one instance is reused; details reload on every
    /// activation.
    /// </summary>
    [Export("Help.Detail", typeof(HelpViewModel))]
    [PartCreationPolicy(CreationPolicy.Shared)]
    public class HelpViewModel : Screen
    {
        string _releaseNotes;
        string _ospreyVersion;
        string _databaseVersion;
        IBusyWatcher _busyWatcher;
        string _busyMessage;
        string[] _currentVersion;

        [ImportingConstructor]
        public HelpViewModel(IEventAggregator events, IBusyWatcher busyWatcher)
        {
            DisplayName = ApplicationStrings.Help_Title;
            // Assigned through the property so the change notification lets a view bound to the
            // watcher see it.
            BusyWatcher = busyWatcher;
        }

        #region Properties
        /// <summary>
        /// Each property below raises change notification only when the new value differs; strings
        /// compare by value, the busy watcher by reference.
        /// </summary>
        public string ReleaseNotes
        {
            get { return _releaseNotes; }
            set
            {
                if (_releaseNotes != value)
                {
                    _releaseNotes = value;
                    NotifyOfPropertyChange(() => ReleaseNotes);
                }
            }
        }

        public string OspreyVersion
        {
            get { return _ospreyVersion; }
            set
            {
                if (_ospreyVersion != value)
                {
                    _ospreyVersion = value;
                    NotifyOfPropertyChange(() => OspreyVersion);
                }
            }
        }

        public string DatabaseVersion
        {
            get { return _databaseVersion; }
            set
            {
                if (_databaseVersion != value)
                {
                    _databaseVersion = value;
                    NotifyOfPropertyChange(() => DatabaseVersion);
                }
            }
        }

        public IBusyWatcher BusyWatcher
        {
            get { return _busyWatcher; }
            set
            {
                if (_busyWatcher != value)
                {
                    _busyWatcher = value;
                    NotifyOfPropertyChange(() => BusyWatcher);
                }
            }
        }

        public string BusyMessage
        {
            get { return _busyMessage; }
            set
            {
                if (_busyMessage != value)
                {
                    _busyMessage = value;
                    NotifyOfPropertyChange(() => BusyMessage);
                }
            }
        }
        #endregion Properties

        #region Buttons
        /// <summary>
        /// The user guide ships in the docs folder beside the program's folder, where the UI helper's
        /// document command and the release notes look; the code names no guide file, so the folder is opened.
        /// </summary>
        public void ElveTecGuide()
        {
            HyperlinkHelper.Show(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, @"..\docs"));
        }

        public void DUOGuide()
        {
            HyperlinkHelper.Show("http://www.vendor.example/downloads/Impedo DUO User Manual.pdf");
        }

        public void VectoIIGuide()
        {
            HyperlinkHelper.Show("http://www.vendor.example/downloads/VectoII User Manual.pdf");
        }

        public void ReportIssue()
        {
            HyperlinkHelper.Show("http://qa.vendor.example/bug_report_page.php");
        }

        public void CheckForUpdates()
        {
            BusyMessage = ApplicationStrings.Help_CheckForUpdates_RadButton_BusyMessage;
            // The watch is added before the coroutine starts so the busy indicator covers the
            // whole check.
            BusyWatcher.AddWatch(false, 20000);

            // The busy watch added above is removed from the update check's completion callback.
            CoroutineExtensions.Run(IoC.Get<OspreyUpdateService>().CheckForUpdates(true, result => BusyWatcher.RemoveWatch()), null, null);
        }
        #endregion Buttons

        protected override void OnActivate()
        {
            base.OnActivate();

            BusyMessage = ApplicationStrings.Help_BusyMessage;
            // Each busy watch added here is paired with the RemoveWatch in
            // OnGetHelpDetailsCompleted.
            BusyWatcher.AddWatch(false, 20000);

            // The call runs asynchronously, so OnActivate returns at once and the properties keep
            // their earlier values until the callback runs.
            new WebServiceResult<HelpDetails>(
                s => s.GetHelpDetails(),
                OnGetHelpDetailsCompleted
                ).BeginExecute(null);
        }

        #region Callbacks
        private void OnGetHelpDetailsCompleted(AsyncCompletedEventArgs<HelpDetails> e)
        {
            // Removed first, before any error check, so the watch added in OnActivate is released
            // on failure as well as on success.
            BusyWatcher.RemoveWatch();
            
            // On an error or a null result nothing is updated, so the shared screen keeps showing
            // whatever an earlier activation loaded.
            if (ErrorHelper.EnsureExecuteOK(e) && e.Result != null)
            {
                _currentVersion = e.Result.OspreyVersion.Split('.');

                // The database version and the program version below are each inserted into a
                // localized label template rather than shown raw.
                DatabaseVersion = string.Format(ApplicationStrings.Help_DataBase_Label_Content, e.Result.DatabaseVersion);
                ReleaseNotes = e.Result.ReleaseNotes;
                OspreyVersion = string.Format(ApplicationStrings.Help_ElveTec_Label_Content,
                _currentVersion[0], _currentVersion[1], _currentVersion[2], _currentVersion[3]);
            }
        }

        #endregion Callbacks
    }
}
