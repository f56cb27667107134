/*
 * Code-behind for a segment picker window that lists the given data segments in its grid and shows
 * the meter point name as the window header.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using Osprey.Common.DataContracts;
using Telerik.Windows.Controls;

namespace Osprey.Light.Client.Features.MeterPoints
{
    public partial class SelectSegmentView
    {
        public SelectSegmentView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Chains to this() so InitializeComponent creates grdSegments before it is filled.
        /// </summary>
        public SelectSegmentView(IList<DataSegment> segments, string meterPointName ): this()
        {
            grdSegments.ItemsSource = segments;
            this.Header = meterPointName;
        }
    }
}
