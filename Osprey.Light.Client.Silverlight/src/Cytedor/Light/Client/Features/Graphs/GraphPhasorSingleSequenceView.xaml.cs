/*
 * Code-behind for a single-sequence phasor view. It keeps the phasor diagram square at the smaller
 * side of its SizeNotifyPanel and sizes the inner Grid 15 pixels inside the scroll viewer.
 */
using Osprey.Common.Controls.Silverlight;
using System;
using System.Windows;
using System.Windows.Controls;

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
            SizeNotifyPanel senderSnp = sender as SizeNotifyPanel;

            // Example: a 500 by 320 panel gives a 320 by 320 diagram.
            double WidthHeightMin = Math.Min(senderSnp.Size.Width, senderSnp.Size.Height);

            // The panel content is either the diagram itself or a StackPanel whose first child is
            // the diagram. Any other content is left unsized.
            if (senderSnp.Content is MultiPhasePhasorDiagram)
            {
                (senderSnp.Content as MultiPhasePhasorDiagram).Width = WidthHeightMin;
                (senderSnp.Content as MultiPhasePhasorDiagram).Height = WidthHeightMin;
            }
            else if (senderSnp.Content is StackPanel)
            {
                ((senderSnp.Content as StackPanel).Children[0] as MultiPhasePhasorDiagram).Width = WidthHeightMin;
                ((senderSnp.Content as StackPanel).Children[0] as MultiPhasePhasorDiagram).Height = WidthHeightMin;
            }
        }

        private void ScrollViewer_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            Grid.Width = e.NewSize.Width - 15;
            // Height is 15 less than the viewer's, or 0 when the viewer height is not positive.
            Grid.Height = (e.NewSize.Height > 0) ? e.NewSize.Height - 15 : 0;
        }
    }
}
