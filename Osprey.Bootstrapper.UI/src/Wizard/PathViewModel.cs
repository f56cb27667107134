/*
 * Lets the user choose the install folder, either by typing it or through a folder browser, and
 * keeps it matched with the engine's InstallFolder variable. The getter seeds the path from the
 * engine on first read. The setter checks each new path, stores and pushes only valid ones, and
 * uses the result to enable or disable the shell's install action.
 */
using System;
using System.IO;
using Caliburn.Micro;
using System.Windows;
using System.Windows.Forms;
using System.Linq;
using System.Text.RegularExpressions;

namespace Osprey.Bootstrapper.UI.Wizard
{
    public class PathViewModel : WizardViewModelBase
    {
        private string _installPath;

        public void Browse()
        {
            using (FolderBrowserDialog dialog = new FolderBrowserDialog())
            {
                // The result of ShowDialog isn't checked; a new dialog starts with an empty
                // SelectedPath, so the path changes only when a folder was chosen.
                dialog.ShowDialog();

                if (!string.IsNullOrEmpty(dialog.SelectedPath))
                {
                    this.InstallPath = dialog.SelectedPath;
                }
            }
        }

        public string InstallPath
        {
            get
            {
                // Filled in lazily from the engine's InstallFolder, with each bracketed token
                // replaced by the 64-bit Program Files folder and its trailing backslash, as Burn
                // resolves it, e.g. "[ProgramFiles64Folder]Osprey" becomes "C:\Program Files\Osprey".
                if (string.IsNullOrEmpty(this._installPath))
                {
                    var origPathValue = this.WixBootstrapper.Engine.StringVariables["InstallFolder"];
                    // ProgramW6432 gives the 64-bit Program Files folder even to a 32-bit process;
                    // if it is missing, the process's own Program Files folder is used.
                    var programPath = System.Environment.GetEnvironmentVariable("ProgramW6432");

                    if (string.IsNullOrEmpty(programPath))
                    {
                        programPath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.ProgramFiles);
                    }

                    this._installPath = Regex.Replace(origPathValue, @"\[.*?\]", programPath.TrimEnd('\\') + @"\");
                }

                return this._installPath;
            }

            set
            {
                bool isValid = true;

                // The path must begin with a logical drive root, compared without regard to case:
                // "d:\Apps" matches "D:\", while a UNC path such as "\\server\share" matches no
                // drive and is rejected.
                if (!Directory.GetLogicalDrives().Any(d => value.ToLower().StartsWith(d.ToLower())))
                {
                    isValid = false;
                }

                foreach (var character in value.ToArray())
                {
                    if (Path.GetInvalidPathChars().Contains(character))
                    {
                        isValid = false;
                        break;
                    }
                }

                // An invalid value isn't stored, so after the change notification the binding
                // reads back the last valid path while AllowInstall is false; the log line also
                // records that stored path.
                if (isValid)
                {
                    this._installPath = value;
                    this.WixBootstrapper.Engine.StringVariables["InstallFolder"] = this._installPath;
                }

                Shell.AllowInstall = isValid;
                NotifyOfPropertyChange(() => InstallPath);
                Shell.Log(Microsoft.Tools.WindowsInstallerXml.Bootstrapper.LogLevel.Standard, "InstallPath set = " + this._installPath);
            }
        }

        protected override void OnViewReady(object view)
        {
            this.Shell.SetWizardStep(Enums.WizardStep.Path);
            Execute.OnUIThread(() =>
            {
                (System.Windows.Application.Current.MainWindow.Content as ShellView).Install.Focus();
            });
        }
    }
}
