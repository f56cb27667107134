/*
 * Code-behind for the Ethernet settings dialog that puts a zero back into numeric inputs left
 * blank.
 */
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls;

namespace Osprey.Light.Client.Features.Communication
{
    public partial class ManageRemoteEthernetSettingsView : UserControl
    {
        public ManageRemoteEthernetSettingsView()
        {
            InitializeComponent();
        }

        private void Input_LostFocus(object sender, RoutedEventArgs e)
        {
            RadMaskedNumericInput input = sender as RadMaskedNumericInput;

            // A cleared field, or one holding 0 with empty text, is set to null and then 0, so the
            // control sees a change and shows 0.
            if (input.Text == string.Empty && (input.Value == 0 || input.Value == null))
            {
                input.Value = null;
                input.Value = 0;
            }
        }
    }
}
