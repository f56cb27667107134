/*
 * Code-behind for the firmware update view; it only loads its XAML.
 */
using System.Windows.Controls;
using System.Windows;

namespace Osprey.Light.Client.Features.Meters
{
	public partial class MeterUpdateFirmwareView : UserControl
	{
		public MeterUpdateFirmwareView()
		{
			// Required to initialize variables
			InitializeComponent();
		}
	}
}
