using Osprey.Light.Reports.Sources.EN50160_2010;
using Telerik.Reporting;

namespace Osprey.Light.Reports.Layouts.EN50160_2010
{
    /// <summary>
    /// Appendix: the weekly voltage magnitude assessments, with the second column group's heading set for the voltage level.
    /// </summary>
    public class VoltageMagnitudeAppendixSubReport : Telerik.Reporting.Report
    {
        public TextBox VoltageMagnitudeAssessmentsTitleTextBox;
        public TextBox Group2HeaderTextBox;
        public Table VoltageMagnitudeTable;

        public VoltageMagnitudeAppendixSubReport()
        {
            Name = "VoltageMagnitudeAppendixSubReport";
            // Both text boxes start without text; the title and the second column group's heading,
            // which depends on the voltage level, are set after construction.
            VoltageMagnitudeAssessmentsTitleTextBox = LayoutParts.Text("VoltageMagnitudeAssessmentsTitleTextBox", null, 10, true);
            Group2HeaderTextBox = LayoutParts.Text("Group2HeaderTextBox", null, 10, true);
            VoltageMagnitudeTable = LayoutParts.Table("VoltageMagnitudeTable", typeof(VoltageMagnitudeAppendixSource));
            LayoutParts.Detail(this, VoltageMagnitudeAssessmentsTitleTextBox, Group2HeaderTextBox, VoltageMagnitudeTable);
        }
    }
}
