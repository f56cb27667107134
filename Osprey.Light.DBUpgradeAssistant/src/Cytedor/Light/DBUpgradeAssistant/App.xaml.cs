/*
 * Prepares the upgrade assistant before its window opens. It reads an optional -autoUpgrade flag,
 * makes sure Firebird is running and initializes the database connection. In auto mode it also
 * checks whether the database is already at the upgrade target version. Process-control log output
 * is redirected into an in-memory string rather than the console, and that string is appended to
 * the error message if startup fails. The resulting flags and message are passed to MainWindow in
 * OnStartup.
 */
using System;
using System.Windows;
using Osprey.Common.Control;

namespace Osprey.Light.DBUpgradeAssistant {

    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : Application {

        private bool _autoUpgrade = false;
        private bool _dbError = false;
        private string _errorMessage = null;
        private string _log = "";

        /// <summary>
        /// Installed as the shared log sink, so WindowsExe and WindowsService output collects here
        /// too.
        /// </summary>
        private void Write(string s)
        {
            _log += s;
        }

        private void WriteLine(string s)
        {
            _log += s + Environment.NewLine;
        }

        public App() {
            String[] args = Environment.GetCommandLineArgs();
            if (args.Length > 1) {
                // args[0] is the program path, so the flag must be exactly the first argument,
                // with matching case.
                _autoUpgrade = args[1].Equals("-autoUpgrade");
            }
            try
            {
                OspreyApplications.LogWrite = Write;
                OspreyApplications.LogWriteLine = WriteLine;
                bool fbSuccess = OspreyApplications.StartFirebird();
                if (!fbSuccess) {
                    throw new Exception("Unable to start Firebird.");
                }
                // Wait for connectons to be available
                System.Threading.Thread.Sleep(1000);
                DbConnection.Init();
            }
            catch (Exception ex) {
                _dbError = true;
                // Only this first failure gets the captured log attached. Errors from the
                // auto-upgrade check carry just their message.
                _errorMessage = ex.Message + Environment.NewLine
                    + "Additional Log output:" + Environment.NewLine + Environment.NewLine + _log;
            }
            // The version check runs only in auto mode and only if the database started without
            // error.
            if (!_dbError && _autoUpgrade)
            {
                try
                {
                    DbConnection.TestConnection();
                    string version = DbConnection.GetDbVersion();
                    // A database already at the target needs no upgrade, so shutdown is requested.
                    // A null version throws here and is recorded as a database error.
                    if (version.Equals(Upgrade.TargetVersion))
                    {
                        Shutdown ();
                    }
                }
                catch (Exception ex)
                {
                    _dbError = true;
                    _errorMessage = ex.Message;
                }
            }
        }

        protected override void OnStartup(StartupEventArgs e) {
            base.OnStartup(e);
            // MainWindow receives the outcome of the constructor's checks rather than repeating
            // them.
            MainWindow window = new MainWindow(this, _autoUpgrade, _dbError, _errorMessage);
            if (_autoUpgrade)
            {
                // Keeps the window in front during an unattended auto-upgrade run.
                window.Topmost = true;
            }
            Current.MainWindow = window;
            Current.MainWindow.Show();
        }

    }

}
