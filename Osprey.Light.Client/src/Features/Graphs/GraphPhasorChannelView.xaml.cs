/*
 * Code-behind for a view that keeps a phasor diagram square and sizes a grid to its scroll viewer.
 * Two size-change handlers do this: one sets the diagram's width and height to the panel's smaller
 * side, and the other sets the grid 15 units smaller than the scroll viewer in each direction.
 */
using System.Windows;
using System.Windows.Controls;
using Osprey.Common.Controls.Silverlight;

namespace Osprey.Light.Client.Features.Graphs
{
    public partial class GraphPhasorChannelView : UserControl
    {
        #region Constructor

        public GraphPhasorChannelView()
        {
            InitializeComponent();
        }

        #endregion

        #region Event Handlers

        private void SizeNotifyPanel_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            var snp = sender as SizeNotifyPanel;
            // The smaller side keeps the diagram square inside the panel, so a 300 by 200 panel
            // gives a 200 by 200 diagram.
            var Size = System.Math.Min(snp.Size.Width, snp.Size.Height);
            (snp.Content as MultiPhasePhasorDiagram).Width = Size;
            (snp.Content as MultiPhasePhasorDiagram).Height = Size;
        }

        private void ScrollViewer_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // A 400 by 300 viewer gives a 385 by 285 grid.
            Grid.Width = System.Math.Max(0, e.NewSize.Width - 15);
            // A size under 15, such as before the first layout, leaves the grid at zero size.
            Grid.Height = System.Math.Max(0, e.NewSize.Height - 15);
        }

        #endregion
    }
}
