using Telerik.Reporting;

namespace Osprey.Light.Reports.Layouts.Generic
{
    /// <summary>
    /// Ten-minute readings over time (the report task adds one line per gap-free segment and the event bars),
    /// followed by the histogram of the same readings.
    /// </summary>
    public class TenMinReadingsSubReport : Telerik.Reporting.Report
    {
        public Graph TenMinuteGraph;
        public GraphAxis XAxis;
        public GraphAxis YAxis;
        public SubReport HistogramSubReport;

        public TenMinReadingsSubReport()
        {
            Name = "TenMinReadingsSubReport";
            TenMinuteGraph = LayoutParts.DateGraph("TenMinuteGraph", null, out XAxis, out YAxis);
            HistogramSubReport = LayoutParts.Sub("HistogramSubReport");
            LayoutParts.Detail(this, TenMinuteGraph, HistogramSubReport);
        }
    }
}
