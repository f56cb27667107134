/*
 * Code-behind for the remote Ethernet settings view; besides loading the XAML, it resets emptied
 * masked numeric inputs when they lose focus.
 */
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls;

namespace Osprey.Light.Client.Features.Communication;

/// <summary>
/// Interaction logic for ManageRemoteEthernetSettingsView.xaml
/// </summary>
public partial class ManageRemoteEthernetSettingsView : UserControl
{
    public ManageRemoteEthernetSettingsView()
    {
        InitializeComponent();
    }

    /// <summary>
    /// Expects sender to be a RadMaskedNumericInput. When its text is empty and its value is 0 or
    /// null, the value is set to null and then 0.0. The control therefore gets a real change and
    /// ends up holding zero.
    /// </summary>
    private void Input_LostFocus(object sender, RoutedEventArgs e)
    {
        RadMaskedNumericInput radMaskedNumericInput = sender as RadMaskedNumericInput;
        if (radMaskedNumericInput.Text == string.Empty && (radMaskedNumericInput.Value == 0.0 || radMaskedNumericInput.Value == null))
        {
            radMaskedNumericInput.Value = null;
            radMaskedNumericInput.Value = 0.0;
        }
    }
}
