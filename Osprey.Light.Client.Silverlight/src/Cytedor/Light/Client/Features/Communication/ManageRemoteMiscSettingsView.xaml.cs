/*
 * Code-behind for the misc settings view; its only logic puts a zero back into an emptied numeric
 * input when it loses focus.
 */
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls;

namespace Osprey.Light.Client.Features.Communication
{
    public partial class ManageRemoteMiscSettingsView
    {
        public ManageRemoteMiscSettingsView()
        {
            this.InitializeComponent();
        }

        private void Input_LostFocus(object sender, RoutedEventArgs e)
        {
            var inp = sender as RadMaskedNumericInput;
            if (inp.Text == string.Empty)
            {
                // Setting null first turns the assignment of 0 into a real change even when Value
                // was already 0.
                if (inp.Value == 0 || inp.Value == null)
                {
                    inp.Value = null;
                    inp.Value = 0;
                }
            }
        }
    }
}
