using Telerik.Reporting;

namespace Osprey.Light.Reports.Layouts.Generic
{
    /// <summary>
    /// One assessment section as its own report: the shared header, the section title (parameter Title), the
    /// assessment for the selected standard, and a footer with who created it and when.
    /// </summary>
    public class VoltageTHDReport : Telerik.Reporting.Report
    {
        public SubReport HeaderSubReport;
        public SubReport VoltageTHDAssessmentSubReport;
        public TextBox CreatedByTextBox;
        public TextBox CreatedDateTextBox;

        public VoltageTHDReport()
        {
            Name = "VoltageTHDReport";
            LayoutParts.Parameters(this, "Title");
            HeaderSubReport = LayoutParts.Sub("HeaderSubReport");
            VoltageTHDAssessmentSubReport = LayoutParts.Sub("VoltageTHDAssessmentSubReport");
            LayoutParts.Detail(this, HeaderSubReport, LayoutParts.Text("TitleTextBox", "= Parameters.Title.Value", 14, true), VoltageTHDAssessmentSubReport);
            LayoutParts.Footer(this, out CreatedByTextBox, out CreatedDateTextBox);
        }
    }
}
