using Telerik.Reporting;

namespace Osprey.Light.Reports.Layouts.Generic
{
    /// <summary>
    /// One assessment section as its own report: the shared header, the section title (parameter Title), the
    /// assessment for the selected standard, and a footer with who created it and when.
    /// </summary>
    public class VoltageHarmonicsReport : Telerik.Reporting.Report
    {
        public SubReport HeaderSubReport;
        public SubReport VoltageHarmonicsAssessmentSubReport;
        public TextBox CreatedByTextBox;
        public TextBox CreatedDateTextBox;

        public VoltageHarmonicsReport()
        {
            Name = "VoltageHarmonicsReport";
            LayoutParts.Parameters(this, "Title");
            HeaderSubReport = LayoutParts.Sub("HeaderSubReport");
            VoltageHarmonicsAssessmentSubReport = LayoutParts.Sub("VoltageHarmonicsAssessmentSubReport");
            LayoutParts.Detail(this, HeaderSubReport, LayoutParts.Text("TitleTextBox", "= Parameters.Title.Value", 14, true), VoltageHarmonicsAssessmentSubReport);
            LayoutParts.Footer(this, out CreatedByTextBox, out CreatedDateTextBox);
        }
    }
}
