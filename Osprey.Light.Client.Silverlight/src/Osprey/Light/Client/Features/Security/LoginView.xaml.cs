/*
 * Code-behind for the login view; the constructor only loads its XAML markup.
 */
using System.Windows.Controls;

namespace Osprey.Light.Client.Features.Security
{
	public partial class LoginView : UserControl
	{
		public LoginView()
		{
			InitializeComponent();
		}
	}
}
