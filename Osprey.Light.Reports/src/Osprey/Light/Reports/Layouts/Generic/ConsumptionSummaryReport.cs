using Telerik.Reporting;

namespace Osprey.Light.Reports.Layouts.Generic
{
    /// <summary>
    /// The consumption summary as its own report: meter point, period and time zone from its parameters (it has
    /// no shared header), the consumption sub-report, and the footer.
    /// </summary>
    public class ConsumptionSummaryReport : Telerik.Reporting.Report
    {
        public SubReport ConsumptionSummarySubReport;
        public TextBox CreatedByTextBox;
        public TextBox CreatedDateTextBox;

        public ConsumptionSummaryReport()
        {
            Name = "ConsumptionSummaryReport";
            LayoutParts.Parameters(this, "Title", "MeterPointName", "FromDate", "ToDate", "TimeZone");
            ConsumptionSummarySubReport = LayoutParts.Sub("ConsumptionSummarySubReport");
            LayoutParts.Detail(this,
                LayoutParts.Text("TitleTextBox", "= Parameters.Title.Value", 14, true),
                LayoutParts.Text("MeterPointNameTextBox", "= Parameters.MeterPointName.Value", 10, true),
                LayoutParts.Text("FromDateTextBox", "= Parameters.FromDate.Value"),
                LayoutParts.Text("ToDateTextBox", "= Parameters.ToDate.Value"),
                LayoutParts.Text("TimeZoneTextBox", "= Parameters.TimeZone.Value", 8),
                ConsumptionSummarySubReport);
            LayoutParts.Footer(this, out CreatedByTextBox, out CreatedDateTextBox);
        }
    }
}
