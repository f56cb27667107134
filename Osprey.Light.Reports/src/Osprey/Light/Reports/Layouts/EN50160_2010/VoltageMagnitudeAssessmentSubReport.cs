using Osprey.Common.DataContracts.Reporting;
using Telerik.Reporting;

namespace Osprey.Light.Reports.Layouts.EN50160_2010
{
    /// <summary>
    /// Voltage magnitude: the test results against the EN 50160 criteria, then the ten-minute and profile graphs.
    /// </summary>
    public class VoltageMagnitudeAssessmentSubReport : Telerik.Reporting.Report
    {
        public Table TestResultsTable;
        public SubReport TenMinRMSVoltageReadingsSubReport;
        public SubReport TenMinRMSSTotalSubReport;
        public SubReport VoltageProfileSubReport;

        public VoltageMagnitudeAssessmentSubReport()
        {
            Name = "VoltageMagnitudeAssessmentSubReport";
            // AssessmentResult is the row type the table is laid out for; the data bound later has
            // to match it.
            TestResultsTable = LayoutParts.Table("TestResultsTable", typeof(AssessmentResult));
            // Only the name is set on these sub reports; nothing in this class gives them content.
            TenMinRMSVoltageReadingsSubReport = LayoutParts.Sub("TenMinRMSVoltageReadingsSubReport");
            TenMinRMSSTotalSubReport = LayoutParts.Sub("TenMinRMSSTotalSubReport");
            VoltageProfileSubReport = LayoutParts.Sub("VoltageProfileSubReport");
            LayoutParts.Detail(this, LayoutParts.Text("TitleTextBox", "Voltage Magnitude Assessment", 12, true), TestResultsTable, TenMinRMSVoltageReadingsSubReport, TenMinRMSSTotalSubReport, VoltageProfileSubReport);
        }
    }
}
