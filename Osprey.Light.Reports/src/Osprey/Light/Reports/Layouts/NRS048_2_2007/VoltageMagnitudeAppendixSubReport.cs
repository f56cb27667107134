using Osprey.Light.Reports.Sources;
using Telerik.Reporting;

namespace Osprey.Light.Reports.Layouts.NRS048_2_2007
{
    /// <summary>
    /// Appendix: the seven-day voltage magnitude assessments per day.
    /// </summary>
    public class VoltageMagnitudeAppendixSubReport : Telerik.Reporting.Report
    {
        public TextBox VoltageMagnitudeAssessmentsTitleTextBox;
        public Table VoltageMagnitudeTable;

        public VoltageMagnitudeAppendixSubReport()
        {
            Name = "VoltageMagnitudeAppendixSubReport";
            // No title text is given here, so the heading stays blank until it is set at run time.
            VoltageMagnitudeAssessmentsTitleTextBox = LayoutParts.Text("VoltageMagnitudeAssessmentsTitleTextBox", null, 10, true);
            // Rows are AppendixTableSource, unlike the AssessmentResult rows of the assessment
            // tables.
            VoltageMagnitudeTable = LayoutParts.Table("VoltageMagnitudeTable", typeof(AppendixTableSource));
            LayoutParts.Detail(this, VoltageMagnitudeAssessmentsTitleTextBox, VoltageMagnitudeTable);
        }
    }
}
