/*
 * Code-behind for a user control whose constructor only loads its XAML layout and holds no other
 * logic.
 */
using Caliburn.Micro;
using System.Windows;
using System.Windows.Controls;
using Osprey.Light.Client.Assets.Resources;
using Osprey.Common;

namespace Osprey.Light.Client.Features.Graphs
{
	public partial class GraphResultsTruncatedView : UserControl
	{
		public GraphResultsTruncatedView()
		{
			InitializeComponent();
        }
    }
}
