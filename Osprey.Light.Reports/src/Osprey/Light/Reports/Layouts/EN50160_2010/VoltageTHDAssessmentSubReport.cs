using Osprey.Common.DataContracts.Reporting;
using Telerik.Reporting;

namespace Osprey.Light.Reports.Layouts.EN50160_2010
{
    /// <summary>
    /// Voltage THD: the assessment results against the EN 50160 criteria, then the seven-day, ten-minute and profile graphs.
    /// </summary>
    public class VoltageTHDAssessmentSubReport : Telerik.Reporting.Report
    {
        public Table AssessmentResultsTable;
        public SubReport VoltageTHDSevenDayAssessmentSubReport;
        public SubReport TenMinTHDVoltageReadingsSubReport;
        public SubReport TenMinTHDCurrentReadingsSubReport;
        public SubReport TenMinRMSSTotalSubReport;
        public SubReport TenMinRMSVoltageReadingsSubReport;
        public SubReport VoltageTHDProfileSubReport;

        public VoltageTHDAssessmentSubReport()
        {
            Name = "VoltageTHDAssessmentSubReport";
            // AssessmentResult is the row type the table is laid out for; the data bound later has
            // to match it.
            AssessmentResultsTable = LayoutParts.Table("AssessmentResultsTable", typeof(AssessmentResult));
            VoltageTHDSevenDayAssessmentSubReport = LayoutParts.Sub("VoltageTHDSevenDayAssessmentSubReport");
            // These ten-minute sub reports carry the same names as in the harmonics report; each
            // instance here is separate and is only named.
            TenMinTHDVoltageReadingsSubReport = LayoutParts.Sub("TenMinTHDVoltageReadingsSubReport");
            TenMinTHDCurrentReadingsSubReport = LayoutParts.Sub("TenMinTHDCurrentReadingsSubReport");
            TenMinRMSSTotalSubReport = LayoutParts.Sub("TenMinRMSSTotalSubReport");
            TenMinRMSVoltageReadingsSubReport = LayoutParts.Sub("TenMinRMSVoltageReadingsSubReport");
            VoltageTHDProfileSubReport = LayoutParts.Sub("VoltageTHDProfileSubReport");
            // Items are passed in the order the summary lists them, after a fixed title.
            LayoutParts.Detail(this, LayoutParts.Text("TitleTextBox", "Voltage THD Assessment", 12, true), AssessmentResultsTable, VoltageTHDSevenDayAssessmentSubReport, TenMinTHDVoltageReadingsSubReport, TenMinTHDCurrentReadingsSubReport, TenMinRMSSTotalSubReport, TenMinRMSVoltageReadingsSubReport, VoltageTHDProfileSubReport);
        }
    }
}
