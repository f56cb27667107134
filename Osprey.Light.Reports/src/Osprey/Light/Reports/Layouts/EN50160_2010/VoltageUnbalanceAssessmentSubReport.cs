/*
 * Builds the voltage unbalance section as a Telerik report in code. The constructor creates a
 * results table typed to AssessmentResult and six named sub-report slots, then passes them with a
 * title to LayoutParts.Detail. Public fields let callers reach each part after construction.
 */
using Osprey.Common.DataContracts.Reporting;
using Telerik.Reporting;

namespace Osprey.Light.Reports.Layouts.EN50160_2010
{
    /// <summary>
    /// Voltage unbalance: the assessment results against the EN 50160 criteria, then the seven-day, ten-minute and profile graphs.
    /// </summary>
    public class VoltageUnbalanceAssessmentSubReport : Telerik.Reporting.Report
    {
        public Table AssessmentResultsTable;
        public SubReport VoltageUnbalanceSevenDayAssessmentSubReport;
        public SubReport TenMinVoltageUnbalanceReadingsSubReport;
        public SubReport TenMinRMSVoltageReadingsSubReport;
        public SubReport TenMinCurrentUnbalanceReadingsSubReport;
        public SubReport TenMinRMSSTotalSubReport;
        public SubReport VoltageUnbalanceProfileSubReport;

        public VoltageUnbalanceAssessmentSubReport()
        {
            Name = "VoltageUnbalanceAssessmentSubReport";
            // Each part is created before the Detail call below, which receives the field values;
            // a field created later would still be null when passed.
            AssessmentResultsTable = LayoutParts.Table("AssessmentResultsTable", typeof(AssessmentResult));
            VoltageUnbalanceSevenDayAssessmentSubReport = LayoutParts.Sub("VoltageUnbalanceSevenDayAssessmentSubReport");
            TenMinVoltageUnbalanceReadingsSubReport = LayoutParts.Sub("TenMinVoltageUnbalanceReadingsSubReport");
            TenMinRMSVoltageReadingsSubReport = LayoutParts.Sub("TenMinRMSVoltageReadingsSubReport");
            TenMinCurrentUnbalanceReadingsSubReport = LayoutParts.Sub("TenMinCurrentUnbalanceReadingsSubReport");
            TenMinRMSSTotalSubReport = LayoutParts.Sub("TenMinRMSSTotalSubReport");
            VoltageUnbalanceProfileSubReport = LayoutParts.Sub("VoltageUnbalanceProfileSubReport");
            // The title is a fixed English literal, not a ReportStrings resource. The parts are
            // passed in the same order as their fields are declared.
            LayoutParts.Detail(this, LayoutParts.Text("TitleTextBox", "Voltage Unbalance Assessment", 12, true), AssessmentResultsTable, VoltageUnbalanceSevenDayAssessmentSubReport, TenMinVoltageUnbalanceReadingsSubReport, TenMinRMSVoltageReadingsSubReport, TenMinCurrentUnbalanceReadingsSubReport, TenMinRMSSTotalSubReport, VoltageUnbalanceProfileSubReport);
        }
    }
}
