/*
 * A Telerik window that lists a meter point's data segments in a grid and shows the meter point's
 * name as its header.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls;
using Osprey.Common.DataContracts;
using Osprey.Light.Client.Assets;


namespace Osprey.Light.Client.Features.MeterPoints
{
    public partial class SelectSegmentView : RadWindow
    {
        public SelectSegmentView()
            : base()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The segments list is bound directly as the grid's item source, and InitializeComponent
        /// has already run through this().
        /// </summary>
        public SelectSegmentView(IList<DataSegment> segments, string meterPointName)
            : this()
        {
            grdSegments.ItemsSource = segments;
            this.Header = meterPointName;
        }
    }
}
