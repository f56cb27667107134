/*
 * Code-behind that keeps the view's phasor diagram square and fits a grid inside its scroll viewer
 * whenever either one resizes.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Osprey.Common.Controls.Silverlight;

namespace Osprey.Light.Client.Features.Graphs
{
	public partial class GraphPhasorDualSequenceView : UserControl
	{
		public GraphPhasorDualSequenceView()
		{
			InitializeComponent();
		}

		private void SizeNotifyPanel_SizeChanged(object sender, SizeChangedEventArgs e)
		{
			var panel = sender as SizeNotifyPanel;
			// Using the smaller side keeps the diagram square: a 300 by 200 panel gives a 200 by
			// 200 diagram.
			var dims = Math.Min(panel.Size.Width, panel.Size.Height);
			(panel.Content as MultiPhasePhasorDiagram).Width = dims;
			(panel.Content as MultiPhasePhasorDiagram).Height = dims;
		}

		private void ScrollViewer_SizeChanged(object sender, SizeChangedEventArgs e)
		{
            Grid.Width = e.NewSize.Width - 15;
			// A zero height yields 0 rather than -15.
			Grid.Height = (e.NewSize.Height > 0) ? e.NewSize.Height - 15 : 0;
		}
	}
}
