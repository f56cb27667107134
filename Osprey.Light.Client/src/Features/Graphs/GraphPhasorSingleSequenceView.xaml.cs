/*
 * Code-behind that keeps a phasor diagram square and fits a grid inside its scroll viewer as they
 * resize. The diagram may sit directly in the panel or be the first child of a stack panel.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Osprey.Common.Controls.Silverlight;

namespace Osprey.Light.Client.Features.Graphs
{
	public partial class GraphPhasorSingleSequenceView : UserControl
	{
		public GraphPhasorSingleSequenceView()
		{
			InitializeComponent();
		}

		private void SizeNotifyPanel_SizeChanged(object sender, SizeChangedEventArgs e)
		{
			var panel = sender as SizeNotifyPanel;
			var dims = Math.Min(panel.Size.Width, panel.Size.Height);
            // Both layouts are handled, and content of any other type is left unsized.
            if (panel.Content is MultiPhasePhasorDiagram)
            {
                (panel.Content as MultiPhasePhasorDiagram).Width = dims;
                (panel.Content as MultiPhasePhasorDiagram).Height = dims;
            }
            else if (panel.Content is StackPanel)
            {
                ((panel.Content as StackPanel).Children[0] as MultiPhasePhasorDiagram).Width = dims;
                ((panel.Content as StackPanel).Children[0] as MultiPhasePhasorDiagram).Height = dims;
            }
		}

		private void ScrollViewer_SizeChanged(object sender, SizeChangedEventArgs e)
		{
            Grid.Width = e.NewSize.Width - 15;
			// A 415 by 0 viewer gives a grid 400 wide and 0 high.
			Grid.Height = (e.NewSize.Height > 0) ? e.NewSize.Height - 15 : 0;
		}
	}
}
