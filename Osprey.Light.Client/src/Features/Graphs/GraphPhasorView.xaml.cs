/*
 * Code-behind for a user control whose only logic is loading its XAML layout.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;

namespace Osprey.Light.Client.Features.Graphs
{
	public partial class GraphPhasorView : UserControl
	{
		public GraphPhasorView()
		{
			InitializeComponent();
		}
	}
}
