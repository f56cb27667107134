/*
 * Opens the bundle's setup log from the finish page: both hyperlink handlers read its path from
 * the engine's WixBundleLog variable, so DataContext must be a FinishedViewModel.
 */
using System.Diagnostics;
using System.Windows.Navigation;

namespace Osprey.Bootstrapper.UI.Wizard
{

    /// <summary>
    /// Interaction logic for FinishedView.xaml
    /// </summary>
    public partial class FinishedView
    {
        public FinishedView()
        {
            InitializeComponent();
        }

        private void Hyperlink_RequestNavigate(object sender, RequestNavigateEventArgs e)
        {
            var process = new Process();
            // The hyperlink's own URI is ignored; shell execution with the open verb launches the
            // program associated with the log's file type.
            process.StartInfo.FileName = (DataContext as FinishedViewModel).WixBootstrapper.Engine.StringVariables["WixBundleLog"];
            process.StartInfo.UseShellExecute = true;
            process.StartInfo.Verb = "open";
            process.Start();
        }
        private void Hyperlink_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // Same launch as the navigate handler.
            var process = new Process();
            process.StartInfo.FileName = (DataContext as FinishedViewModel).WixBootstrapper.Engine.StringVariables["WixBundleLog"];
            process.StartInfo.UseShellExecute = true;
            process.StartInfo.Verb = "open";
            process.Start();
        }
    }
}
