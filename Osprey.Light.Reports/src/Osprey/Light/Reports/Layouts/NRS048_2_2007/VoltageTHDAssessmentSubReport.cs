using Osprey.Common.DataContracts.Reporting;
using Telerik.Reporting;

namespace Osprey.Light.Reports.Layouts.NRS048_2_2007
{
    /// <summary>
    /// Voltage THD: the compatibility results against the NRS 048-2 levels, then the seven-day, ten-minute and profile graphs.
    /// </summary>
    public class VoltageTHDAssessmentSubReport : Telerik.Reporting.Report
    {
        /// <summary>
        /// Every item's name string matches its field name, so keep the two in step when renaming
        /// either.
        /// </summary>
        public Table VTHDCompatibilityTable;
        public SubReport VoltageTHDSevenDayAssessmentSubReport;
        public SubReport TenMinTHDVoltageReadingsSubReport;
        public SubReport TenMinTHDCurrentReadingsSubReport;
        public SubReport TenMinRMSSTotalSubReport;
        public SubReport TenMinRMSVoltageReadingsSubReport;
        public SubReport VoltageTHDProfileSubReport;

        public VoltageTHDAssessmentSubReport()
        {
            Name = "VoltageTHDAssessmentSubReport";
            // Rows are AssessmentResult, as in the other compatibility tables.
            VTHDCompatibilityTable = LayoutParts.Table("VTHDCompatibilityTable", typeof(AssessmentResult));
            VoltageTHDSevenDayAssessmentSubReport = LayoutParts.Sub("VoltageTHDSevenDayAssessmentSubReport");
            TenMinTHDVoltageReadingsSubReport = LayoutParts.Sub("TenMinTHDVoltageReadingsSubReport");
            TenMinTHDCurrentReadingsSubReport = LayoutParts.Sub("TenMinTHDCurrentReadingsSubReport");
            TenMinRMSSTotalSubReport = LayoutParts.Sub("TenMinRMSSTotalSubReport");
            TenMinRMSVoltageReadingsSubReport = LayoutParts.Sub("TenMinRMSVoltageReadingsSubReport");
            VoltageTHDProfileSubReport = LayoutParts.Sub("VoltageTHDProfileSubReport");
            // The title box is built inline and kept in no field. The current THD and RMS graphs
            // sit beside the voltage THD ones, in the same order the harmonics report uses.
            LayoutParts.Detail(this, LayoutParts.Text("TitleTextBox", "Voltage THD Assessment", 12, true), VTHDCompatibilityTable, VoltageTHDSevenDayAssessmentSubReport, TenMinTHDVoltageReadingsSubReport, TenMinTHDCurrentReadingsSubReport, TenMinRMSSTotalSubReport, TenMinRMSVoltageReadingsSubReport, VoltageTHDProfileSubReport);
        }
    }
}
