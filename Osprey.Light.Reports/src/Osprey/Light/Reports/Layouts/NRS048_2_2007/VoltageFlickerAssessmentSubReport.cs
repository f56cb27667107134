using Osprey.Common.DataContracts.Reporting;
using Telerik.Reporting;

namespace Osprey.Light.Reports.Layouts.NRS048_2_2007
{
    /// <summary>
    /// Voltage flicker: the compatibility results against the NRS 048-2 levels, then the seven-day, ten-minute and profile graphs.
    /// </summary>
    public class VoltageFlickerAssessmentSubReport : Telerik.Reporting.Report
    {
        /// <summary>
        /// Every item's name string matches its field name, so keep the two in step when renaming
        /// either.
        /// </summary>
        public Table VoltageFlickerCompatibilityTable;
        public SubReport VoltageFlickerSevenDayAssessmentSubReport;
        public SubReport TenMinVoltageFlickerPLTReadingsSubReport;
        public SubReport TenMinVoltageFlickerPSTReadingsSubReport;
        public SubReport VoltageFlickerPLTProfileSubReport;
        public SubReport VoltageFlickerPSTProfileSubReport;

        public VoltageFlickerAssessmentSubReport()
        {
            Name = "VoltageFlickerAssessmentSubReport";
            // Rows are AssessmentResult, the same row type the other assessment tables use.
            VoltageFlickerCompatibilityTable = LayoutParts.Table("VoltageFlickerCompatibilityTable", typeof(AssessmentResult));
            VoltageFlickerSevenDayAssessmentSubReport = LayoutParts.Sub("VoltageFlickerSevenDayAssessmentSubReport");
            TenMinVoltageFlickerPLTReadingsSubReport = LayoutParts.Sub("TenMinVoltageFlickerPLTReadingsSubReport");
            TenMinVoltageFlickerPSTReadingsSubReport = LayoutParts.Sub("TenMinVoltageFlickerPSTReadingsSubReport");
            VoltageFlickerPLTProfileSubReport = LayoutParts.Sub("VoltageFlickerPLTProfileSubReport");
            VoltageFlickerPSTProfileSubReport = LayoutParts.Sub("VoltageFlickerPSTProfileSubReport");
            // The title box is built inline and kept in no field. Sections are passed in the order
            // the summary lists them, so keep the two in step when reordering.
            LayoutParts.Detail(this, LayoutParts.Text("TitleTextBox", "Voltage Flicker Assessment", 12, true), VoltageFlickerCompatibilityTable, VoltageFlickerSevenDayAssessmentSubReport, TenMinVoltageFlickerPLTReadingsSubReport, TenMinVoltageFlickerPSTReadingsSubReport, VoltageFlickerPLTProfileSubReport, VoltageFlickerPSTProfileSubReport);
        }
    }
}
