/*
 * Code-behind for a user control whose only logic is loading its XAML.
 */
namespace Osprey.Light.Client.Features.Configuration
{
    using System.Windows.Controls;

    public partial class CreateMeterPointView  : UserControl
    {
        public CreateMeterPointView()
        {
            // Builds the markup's elements; named fields stay null until this runs.
            InitializeComponent();
        }
      
    }
}
