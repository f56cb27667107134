/*
 * Opens the license text from the wizard's license page, letting the shell's associated program
 * show it.
 */
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Windows.Navigation;

namespace Osprey.Bootstrapper.UI.Wizard
{

    /// <summary>
    /// Interaction logic for LicenseAgreementView.xaml
    /// </summary>
    public partial class LicenseAgreementView
    {
        public LicenseAgreementView()
        {
            InitializeComponent();
        }

        private void Hyperlink_RequestNavigate(object sender, RequestNavigateEventArgs e)
        {
            // EULA.rtf is looked up beside the loaded UI assembly, not the working directory, and
            // the link's own URI is ignored.
            var assemblyPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            var p = new Process();
            p.StartInfo.FileName = Path.Combine(assemblyPath, "EULA.rtf");
            p.StartInfo.UseShellExecute = true;
            p.StartInfo.Verb = "open";
            p.Start();
        }
    }
}
