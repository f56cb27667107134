using System.Windows.Controls;

namespace Osprey.Light.Client.Features.Reports;

/// <summary>
/// Interaction logic for ReportView.xaml
/// </summary>
public partial class ReportView : UserControl
{
    public ReportView()
    {
        // Creates the named controls Caliburn.Micro matches to view-model members by name.
        InitializeComponent();
    }
}
