/*
 * Hosts the managed WiX bootstrapper UI. Run reads the engine's Platform variable into
 * Constants.InstallerBitness and compares it with the operating system's bitness. On a mismatch it
 * shows a download prompt; otherwise it starts a WPF Application with a CaliburnBootstrapper and
 * blocks in its message loop. The installer name and version come from
 * BootstrapperApplicationData.xml beside the assembly, which is re-read on every access.
 * FinalState carries the outcome, and Run always hands it to Engine.Quit from its finally block.
 */
using Microsoft.Deployment.WindowsInstaller;
using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Security.Principal;
using System.Windows;

namespace Osprey.Bootstrapper.UI
{
    public class WixBootstrapper : BootstrapperApplication
    {
        /// <summary>
        /// Captured in Run on the UI thread just before the message loop starts, so it stays null
        /// when the bitness check fails.
        /// </summary>
        public System.Windows.Threading.Dispatcher BootstrapperDispatcher { get; private set; }

        public LaunchAction LaunchAction { get; set; }

        public System.Xml.Linq.XElement ApplicationData
        {
            get
            {
                // The file is read and parsed again on each access, and this throws if it is
                // missing or malformed.
                var fileName = Path.Combine(Path.GetDirectoryName(GetType().Assembly.Location), "BootstrapperApplicationData.xml");

                // Load the associated data
                var managedDocument = System.Xml.Linq.XDocument.Parse(File.ReadAllText(fileName));
                // Element returns null when the root is not BootstrapperApplicationData in the WiX
                // 2010 namespace.
                var result = managedDocument.Element(System.Xml.Linq.XNamespace.Get("http://schemas.microsoft.com/wix/2010/BootstrapperApplicationData") + "BootstrapperApplicationData");

                return result;
            }
        }

        public string InstallerName
        {
            get
            {
                // Takes the value of the element's first attribute, so the result depends on
                // attribute order in the XML; First throws if no WixBundleProperties element
                // exists.
                return ApplicationData.Elements().First(e => e.Name.LocalName == "WixBundleProperties").FirstAttribute.Value + " Setup";
            }
        }

        public bool UserIsRunningAsAdmin
        {
            get
            {
                var principal = new WindowsPrincipal(WindowsIdentity.GetCurrent());
                return principal.IsInRole(WindowsBuiltInRole.Administrator);
            }
        }

        public ActionResult FinalState { get; set; } = ActionResult.Success;

        public bool OperatingSystemSupportsUAC
        {
            get
            {
                // Major version 6 corresponds to Windows Vista, the first Windows release with
                // UAC.
                return Environment.OSVersion.Version.Major >= 6;
            }
        }

        private string GetInstallerVersion()
        {
            // Throws at the next line if no package matches ElveTecInstallationPackage or it
            // has no Version attribute.
            var package = ApplicationData.Elements().FirstOrDefault(e => e.Name.LocalName == "WixPackageProperties" && e.FirstAttribute.Value == Constants.ElveTecInstallationPackage);
            return package.Attribute("Version").Value;
        }

        public string InstallerVersion
        {
            get
            {
                var version = GetInstallerVersion();
                // Version.Parse normalizes the text, so "01.2.3" becomes "v1.2.3"; non-numeric
                // text throws FormatException.
                return string.Format("v{0}", Version.Parse(version));            
            }
        }

        private void DisplayIncorrectBitness()
        {
            var os = Environment.Is64BitOperatingSystem ? "64-bit" : "32-bit";
            // Any bitness other than "x86" is labeled 64-bit. correctBitness is the opposite
            // platform, so "x86" produces setup "32-bit" and a download for "x64".
            var setup = Constants.InstallerBitness == "x86" ? "32-bit" : "64-bit";
            var correctBitness = Constants.InstallerBitness == "x86" ? "x64" : "x86";
            var messageResult = MessageBox.Show($"This {setup} setup cannot be installed on a {os} operating system. Would you like to download the {os} version now?", $"{InstallerName} {InstallerVersion}", MessageBoxButton.YesNo, MessageBoxImage.Hand);

            if (messageResult == System.Windows.MessageBoxResult.Yes)
            {
                var downloadUri = $"http://www.downloads.example/downloads/Osprey%20Lite-{GetInstallerVersion()}-{correctBitness}.exe";
                System.Diagnostics.Process.Start(new Uri(downloadUri).ToString());
            }
        }

        private void DisplaySilverlightNotInstalled()
        {
            var messageResult = MessageBox.Show($"This setup requires Microsoft Silverlight 5 or higher to be installed. Would you like to download it now?", $"{InstallerName} {InstallerVersion}", MessageBoxButton.YesNo, MessageBoxImage.Hand);

            if (messageResult == System.Windows.MessageBoxResult.Yes)
            {
                System.Diagnostics.Process.Start("http://www.microsoft.com/getsilverlight");
            }
        }

        // this is needed for detection of Silverlight 5
        // and you can't use WiX conditionals in managed bootstrappers
        public bool IsSilverlightInstalled()
        {
            var installed = false;
            try
            {
                // Find Silverlight Installation
                var silverlightLocalKey = Microsoft.Win32.Registry.LocalMachine;
                // OpenSubKey returns null when the key is absent, which leaves installed false.
                silverlightLocalKey = silverlightLocalKey.OpenSubKey(@"Software\Microsoft\Silverlight");

                if (silverlightLocalKey != null)
                {
                    var silverlightVersion = silverlightLocalKey.GetValue("Version");
                    if(silverlightVersion != null && (silverlightVersion is string))
                    {
                        // Only a 5.1 prefix counts: "5.1.50918.0" passes, while "5.0.61118.0" or a
                        // non-string value does not.
                        if (silverlightVersion.ToString().StartsWith("5.1"))
                        {
                            installed = true;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // Registry failures are logged here and reported as not installed rather than
                // thrown.
                Engine.Log(LogLevel.Error, $"Unable to determine if Silverlight is installed:");
                Engine.Log(LogLevel.Error, e.ToString());                
            }

            return installed;
        }

        protected override void Run()
        {
            try
            {
                // This must be set before the checks below, because DisplayIncorrectBitness reads
                // it.
                Constants.InstallerBitness = Engine.StringVariables["Platform"];

                // On a 64-bit OS anything but "x64" is a mismatch, so "x86" shows the dialog. On a
                // 32-bit OS only "x64" is rejected. After a mismatch no UI starts, and FinalState
                // stays Success unless the dialog throws.
                if (Environment.Is64BitOperatingSystem && Constants.InstallerBitness != "x64")
                {
                    DisplayIncorrectBitness();
                }
                else if (!Environment.Is64BitOperatingSystem && Constants.InstallerBitness == "x64")
                {
                    DisplayIncorrectBitness();
                }
                else
                {
                    var application = new Application();

                    Engine.Log(LogLevel.Standard, "Starting Osprey Bootstrapper UI...");
                    BootstrapperDispatcher = System.Windows.Threading.Dispatcher.CurrentDispatcher;
                    var bootstrapper = new CaliburnBootstrapper(this, application);
                    // Blocks until the WPF application shuts down; only then does the finally
                    // block quit the engine.
                    application.Run();
                }
            }
            catch (Exception exception)
            {
                Engine.Log(LogLevel.Error, "Encountered error: " + Environment.NewLine + exception.ToString());
                // Any exception from the checks, the dialogs or the UI ends up here and turns the
                // exit code into failure.
                FinalState = ActionResult.Failure;
            }
            finally
            {
                Engine.Log(LogLevel.Standard, "Stopping Osprey Bootstrapper UI...");
                Engine.Log(LogLevel.Standard, Command.Restart.ToString());
                // Runs on every path, so the engine always receives FinalState, which stays
                // Success unless an exception was caught above or it is changed elsewhere.
                Engine.Quit((int)FinalState);
                Engine.Log(LogLevel.Standard, "Stopped Osprey Bootstrapper UI.");
            }
        }
    }
}
