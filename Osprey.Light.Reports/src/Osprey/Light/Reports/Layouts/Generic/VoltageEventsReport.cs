using Telerik.Reporting;

namespace Osprey.Light.Reports.Layouts.Generic
{
    /// <summary>
    /// One assessment section as its own report: the shared header, the section title (parameter Title), the
    /// assessment for the selected standard, and a footer with who created it and when.
    /// </summary>
    public class VoltageEventsReport : Telerik.Reporting.Report
    {
        public SubReport HeaderSubReport;
        public SubReport EventsAssessmentSubReport;
        public TextBox CreatedByTextBox;
        public TextBox CreatedDateTextBox;

        public VoltageEventsReport()
        {
            Name = "VoltageEventsReport";
            LayoutParts.Parameters(this, "Title");
            HeaderSubReport = LayoutParts.Sub("HeaderSubReport");
            EventsAssessmentSubReport = LayoutParts.Sub("EventsAssessmentSubReport");
            LayoutParts.Detail(this, HeaderSubReport, LayoutParts.Text("TitleTextBox", "= Parameters.Title.Value", 14, true), EventsAssessmentSubReport);
            LayoutParts.Footer(this, out CreatedByTextBox, out CreatedDateTextBox);
        }
    }
}
