/*
 * Code-behind for the registration settings view; its constructor only builds the XAML-defined
 * layout through InitializeComponent.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;

namespace Osprey.Light.Client.Features.Communication
{
	public partial class ManageRemoteRegistrationSettingsView : UserControl
	{
		public ManageRemoteRegistrationSettingsView()
		{
			// Required to initialize variables
			InitializeComponent();
		}
	}
}
