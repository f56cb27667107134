using Osprey.Common.DataContracts.Reporting;
using Telerik.Reporting;

namespace Osprey.Light.Reports.Layouts.EN50160_2010
{
    /// <summary>
    /// Voltage flicker: the assessment results against the EN 50160 criteria, then the seven-day, ten-minute and profile graphs.
    /// </summary>
    public class VoltageFlickerAssessmentSubReport : Telerik.Reporting.Report
    {
        public Table AssessmentResultsTable;
        public SubReport VoltageFlickerSevenDayAssessmentSubReport;
        public SubReport TenMinVoltageFlickerPLTReadingsSubReport;
        public SubReport TenMinVoltageFlickerPSTReadingsSubReport;
        public SubReport VoltageFlickerPLTProfileSubReport;
        public SubReport VoltageFlickerPSTProfileSubReport;

        public VoltageFlickerAssessmentSubReport()
        {
            Name = "VoltageFlickerAssessmentSubReport";
            // AssessmentResult is the row type the table is laid out for, so the data bound at run
            // time has to carry its fields.
            AssessmentResultsTable = LayoutParts.Table("AssessmentResultsTable", typeof(AssessmentResult));
            // Only the name is set on each of these sub reports; nothing in this class gives them
            // content.
            VoltageFlickerSevenDayAssessmentSubReport = LayoutParts.Sub("VoltageFlickerSevenDayAssessmentSubReport");
            TenMinVoltageFlickerPLTReadingsSubReport = LayoutParts.Sub("TenMinVoltageFlickerPLTReadingsSubReport");
            TenMinVoltageFlickerPSTReadingsSubReport = LayoutParts.Sub("TenMinVoltageFlickerPSTReadingsSubReport");
            VoltageFlickerPLTProfileSubReport = LayoutParts.Sub("VoltageFlickerPLTProfileSubReport");
            VoltageFlickerPSTProfileSubReport = LayoutParts.Sub("VoltageFlickerPSTProfileSubReport");
            // Items are passed in the order the summary lists them, after a fixed title.
            LayoutParts.Detail(this, LayoutParts.Text("TitleTextBox", "Voltage Flicker Assessment", 12, true), AssessmentResultsTable, VoltageFlickerSevenDayAssessmentSubReport, TenMinVoltageFlickerPLTReadingsSubReport, TenMinVoltageFlickerPSTReadingsSubReport, VoltageFlickerPLTProfileSubReport, VoltageFlickerPSTProfileSubReport);
        }
    }
}
