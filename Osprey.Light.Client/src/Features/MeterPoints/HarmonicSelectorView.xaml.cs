/*
 * WPF user control whose code-behind only builds the content defined in its XAML.
 */
using System.Windows;
using System.Windows.Controls;

namespace Osprey.Light.Client.Features.MeterPoints
{
    /// <summary>
    /// Interaction logic for HarmonicSelectorView.xaml
    /// </summary>
    public partial class HarmonicSelectorView : UserControl
    {
        public HarmonicSelectorView()
        {
            // Loads the controls declared in the XAML; without this call the control stays empty.
            InitializeComponent();
        }
    }
}
