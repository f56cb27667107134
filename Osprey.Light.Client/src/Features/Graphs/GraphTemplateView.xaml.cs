/*
 * Code-behind for a user control that does nothing beyond loading its XAML layout.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;

namespace Osprey.Light.Client.Features.Graphs
{
	public partial class GraphTemplateView : UserControl
	{
		public GraphTemplateView()
		{
			InitializeComponent();
		}
	}
}
