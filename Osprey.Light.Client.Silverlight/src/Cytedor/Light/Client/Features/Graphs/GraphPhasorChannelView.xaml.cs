/*
 * Code-behind for a phasor channel view. When the SizeNotifyPanel resizes, its phasor diagram is
 * made square using the smaller panel side. When the scroll viewer resizes, the inner Grid is kept
 * 15 pixels smaller in each direction.
 */
using Osprey.Common.Controls.Silverlight;
using System;
using System.Windows;
using System.Windows.Controls;

namespace Osprey.Light.Client.Features.Graphs
{
    public partial class GraphPhasorChannelView : UserControl
    {
        public GraphPhasorChannelView()
        {
            InitializeComponent();
        }

        private void SizeNotifyPanel_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            SizeNotifyPanel senderSnp = sender as SizeNotifyPanel;

            // Example: a 300 by 200 panel gives a 200 by 200 diagram.
            double WidthHeightMin = Math.Min(senderSnp.Size.Width, senderSnp.Size.Height);

            (senderSnp.Content as MultiPhasePhasorDiagram).Width = WidthHeightMin;
            (senderSnp.Content as MultiPhasePhasorDiagram).Height = WidthHeightMin;
        }

        private void ScrollViewer_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // Clamped at 0, so a viewer 10 wide gives a width of 0 rather than -5.
            Grid.Width = Math.Max(0, e.NewSize.Width - 15);
            Grid.Height = Math.Max(0, e.NewSize.Height - 15);
        }
    }
}
