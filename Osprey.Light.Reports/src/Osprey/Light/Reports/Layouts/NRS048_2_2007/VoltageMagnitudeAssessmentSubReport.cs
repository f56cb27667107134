using Osprey.Common.DataContracts.Reporting;
using Osprey.Light.Reports.Sources;
using System.Drawing;
using Telerik.Reporting;

namespace Osprey.Light.Reports.Layouts.NRS048_2_2007
{
    /// <summary>
    /// Voltage magnitude: the limit and compatibility results against the NRS 048-2 levels, the seven-day sliding assessment graph, the consecutive ten-minute exceedances, then the ten-minute and profile graphs.
    /// </summary>
    public class VoltageMagnitudeAssessmentSubReport : Telerik.Reporting.Report
    {
        public Table VMagLimitTable;
        public Table VMagCompatibilityTable;
        public Graph VrmsSevenDayGraph;
        public GraphAxis XAxis;
        public GraphAxis YAxis;
        public LineSeries MaxLimitLabelSeries;
        public Table ConsecutiveTenMinEventsTable;
        public SubReport TenMinRMSVoltageReadingsSubReport;
        public SubReport TenMinRMSSTotalSubReport;
        public SubReport VoltageProfileSubReport;

        public VoltageMagnitudeAssessmentSubReport()
        {
            Name = "VoltageMagnitudeAssessmentSubReport";
            VMagLimitTable = LayoutParts.Table("VMagLimitTable", typeof(AssessmentResult));
            VMagCompatibilityTable = LayoutParts.Table("VMagCompatibilityTable", typeof(AssessmentResult));
            // The axes come back through out parameters and are kept public alongside the graph.
            VrmsSevenDayGraph = LayoutParts.DateGraph("VrmsSevenDayGraph", "Seven-day sliding assessments", out XAxis, out YAxis);
            // Colour goes by suffix. VRMS_95_COMP and VRMS_05_COMP end in _COMP and go gray,
            // VRMS_95 and VRMS_05 go blue, and VRMS_MAX, VRMS_AVG and VRMS_MIN go red.
            foreach (var column in new[] { "VRMS_MAX", "VRMS_95", "VRMS_AVG", "VRMS_05", "VRMS_MIN", "VRMS_95_COMP", "VRMS_05_COMP" })
                LayoutParts.Line(VrmsSevenDayGraph, "AssessmentDateLocal", column, column.EndsWith("_COMP") ? Color.Gray : column.EndsWith("95") || column.EndsWith("05") ? Color.Blue : Color.Red);
            // The limit line is drawn black against the same AssessmentDateLocal axis, and it is
            // the only series kept in a field.
            MaxLimitLabelSeries = LayoutParts.Line(VrmsSevenDayGraph, "AssessmentDateLocal", "VRMS_V_MAX_LIMIT", Color.Black);
            // Rows are VmagComplianceEventSource, not AssessmentResult like the two tables above.
            ConsecutiveTenMinEventsTable = LayoutParts.Table("ConsecutiveTenMinEventsTable", typeof(VmagComplianceEventSource));
            TenMinRMSVoltageReadingsSubReport = LayoutParts.Sub("TenMinRMSVoltageReadingsSubReport");
            TenMinRMSSTotalSubReport = LayoutParts.Sub("TenMinRMSSTotalSubReport");
            VoltageProfileSubReport = LayoutParts.Sub("VoltageProfileSubReport");
            LayoutParts.Detail(this, LayoutParts.Text("TitleTextBox", "Voltage Magnitude Assessment", 12, true), VMagLimitTable, VMagCompatibilityTable, VrmsSevenDayGraph, ConsecutiveTenMinEventsTable, TenMinRMSVoltageReadingsSubReport, TenMinRMSSTotalSubReport, VoltageProfileSubReport);
        }
    }
}
