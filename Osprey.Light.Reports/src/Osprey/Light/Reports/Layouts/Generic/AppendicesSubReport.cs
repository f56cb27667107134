using Osprey.Light.Reports.Sources;
using Telerik.Reporting;

namespace Osprey.Light.Reports.Layouts.Generic
{
    /// <summary>The appendices: the seven-day assessments per day for magnitude, THD, unbalance and flicker.</summary>
    public class AppendicesSubReport : Telerik.Reporting.Report
    {
        public SubReport VoltageMagnitudeAppendixSubReport;
        public TextBox VoltageTHDAssessmentTextBox;
        public Table VoltageTHDTable;
        public TextBox VoltageUnbalanceAssessmentTextBox;
        public Table VoltageUnbalanceTable;
        public TextBox VoltageFlickerAssessmentTextBox;
        public Table VoltageFlickerTable;

        public AppendicesSubReport()
        {
            Name = "AppendicesSubReport";
            // Magnitude has its own sub report, while the other three appendices are plain tables.
            VoltageMagnitudeAppendixSubReport = LayoutParts.Sub("VoltageMagnitudeAppendixSubReport");
            // The three headings start without text and are set after construction; each precedes
            // its table in the detail order below.
            VoltageTHDAssessmentTextBox = LayoutParts.Text("VoltageTHDAssessmentTextBox", null, 11, true);
            // All three tables share AppendixTableSource as row type, so one source shape serves
            // THD, unbalance and flicker.
            VoltageTHDTable = LayoutParts.Table("VoltageTHDTable", typeof(AppendixTableSource));
            VoltageUnbalanceAssessmentTextBox = LayoutParts.Text("VoltageUnbalanceAssessmentTextBox", null, 11, true);
            VoltageUnbalanceTable = LayoutParts.Table("VoltageUnbalanceTable", typeof(AppendixTableSource));
            VoltageFlickerAssessmentTextBox = LayoutParts.Text("VoltageFlickerAssessmentTextBox", null, 11, true);
            VoltageFlickerTable = LayoutParts.Table("VoltageFlickerTable", typeof(AppendixTableSource));
            LayoutParts.Detail(this, VoltageMagnitudeAppendixSubReport, VoltageTHDAssessmentTextBox, VoltageTHDTable,
                VoltageUnbalanceAssessmentTextBox, VoltageUnbalanceTable, VoltageFlickerAssessmentTextBox, VoltageFlickerTable);
        }
    }
}
