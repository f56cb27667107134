/*
 * The window keeps a single piece of state, _isUpgrading, and every refresh goes through
 * UpdateControls, which reads the database path and version afresh and derives the labels and
 * button states from them and the flag. The constructor points the static Upgrade.Output at this
 * window, so log text from the worker thread reaches the log box. Control flows from StartUpgrade
 * to Task.Run(Upgrade.Run), then through the continuation to UpgradeFinished on the dispatcher,
 * which clears the flag and refreshes. Closing is cancelled while the flag is set.
 */
using System;
using System.ComponentModel;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Media;
using Osprey.Light.DBUpgradeAssistant.Resources;

namespace Osprey.Light.DBUpgradeAssistant
{
    /// <summary>
    /// Shows the database and its version and runs <see cref="Upgrade"/> on a worker thread; its log box
    /// takes the upgrade's output (<see cref="Write"/>, also reached through <see cref="AppMainWindow"/>).
    /// With autoUpgrade the upgrade starts at once and a successful one closes the program.
    /// </summary>
    public partial class MainWindow : Window
    {
        /// <summary>
        /// Set by each constructor call, so it refers to the most recently created window.
        /// </summary>
        public static MainWindow AppMainWindow { get; private set; }

        private readonly Application _application;
        private readonly bool _autoUpgrade;
        private bool _isUpgrading;

        public MainWindow(Application application, bool autoUpgrade, bool dbError, string errorMessage)
        {
            InitializeComponent();
            // Assigned before the dbError check, so even a window that shuts the application down
            // becomes AppMainWindow.
            AppMainWindow = this;
            _application = application;
            _autoUpgrade = autoUpgrade;
            // Upgrade.Run calls Output on a pool thread; BeginInvoke queues Write on the UI thread
            // without blocking the worker.
            Upgrade.Output = text => Dispatcher.BeginInvoke(new Action(() => Write(text)));
            Closing += MainWindow_Closing;
            // On a database error UpdateControls never runs, so the controls keep their XAML state
            // until shutdown.
            if (dbError)
            {
                MessageBox.Show(errorMessage, autoUpgrade ? ApplicationStrings.MainWindow_Popup_AutoStartError_Header : ApplicationStrings.MainWindow_Popup_DBError_Header);
                application.Shutdown();
                return;
            }
            UpdateControls();
            // upgradeButton.IsEnabled, just set by UpdateControls, gates auto-start, so nothing
            // runs when the version is unreadable or already the target; the start is deferred to
            // Loaded.
            if (autoUpgrade && upgradeButton.IsEnabled)
                Loaded += (s, e) => StartUpgrade();
        }

        public void Write(string text)
        {
            logTextBox.AppendText(text);
            logTextBox.ScrollToEnd();
        }

        private void UpdateControls()
        {
            databaseTextBox.Text = DbConnection.GetDatabase();
            // If reading the version throws, the message goes to the log and version stays null.
            string version = null;
            try
            {
                version = DbConnection.GetDbVersion();
            }
            catch (Exception ex)
            {
                Write(ex.Message + Environment.NewLine);
            }
            versionLabel.Content = version;
            // A null version differs from TargetVersion, so it shows red as required, yet the next
            // lines keep the button disabled; "005.012.001" shows green with the button disabled.
            var required = version != Upgrade.TargetVersion;
            actionLabel.Content = required ? ApplicationStrings.MainWindow_DBAction_Required : ApplicationStrings.MainWindow_DBAction_NotRequired;
            actionLabel.Foreground = required ? Brushes.Red : Brushes.Green;
            upgradeButton.IsEnabled = required && version != null && !_isUpgrading;
            browseButton.IsEnabled = !_isUpgrading;
        }

        private void BrowseButton_Click(object sender, RoutedEventArgs e)
        {
            var dialog = new Microsoft.Win32.OpenFileDialog
            {
                Filter = ApplicationStrings.MainWindow_OpenFileDialog_Mask_DBFiles + "|" + ApplicationStrings.MainWindow_OpenFileDialog_Mask_AllFiles,
                FilterIndex = 1,
                Multiselect = false
            };
            if (dialog.ShowDialog() == true)
            {
                // The version is then read from the newly chosen file by UpdateControls.
                DbConnection.SetDatabase(dialog.FileName);
                logTextBox.Clear();
                UpdateControls();
            }
        }

        private void UpgradeButton_Click(object sender, RoutedEventArgs e)
        {
            StartUpgrade();
        }

        private void StartUpgrade()
        {
            // The flag is set before UpdateControls so the refresh disables both buttons.
            _isUpgrading = true;
            logTextBox.Clear();
            UpdateControls();
            // Run catches its own exceptions and returns false, so t.Result carries the outcome
            // back to the UI thread.
            Task.Run(() => Upgrade.Run()).ContinueWith(t => Dispatcher.BeginInvoke(new Action(() => UpgradeFinished(t.Result))));
        }

        private void UpgradeFinished(bool succeeded)
        {
            // The flag is cleared first so the refresh re-enables the buttons from the newly read
            // version.
            _isUpgrading = false;
            UpdateControls();
            if (succeeded)
            {
                MessageBox.Show(ApplicationStrings.MainWindow_Popup_UpgradeSuccessful_Message, ApplicationStrings.MainWindow_Popup_UpgradeSuccessful_Header);
                // MessageBox.Show blocks, so shutdown waits until the user dismisses the message.
                if (_autoUpgrade)
                    _application.Shutdown();
            }
            else
            {
                MessageBox.Show(ApplicationStrings.MainWindow_Popup_UpgradeNotSuccessful_Message, ApplicationStrings.MainWindow_Popup_UpgradeNotSuccessful_Header);
            }
        }

        private void MainWindow_Closing(object sender, CancelEventArgs e)
        {
            // An upgrade in progress is not cut off.
            e.Cancel = _isUpgrading;
        }
    }
}
