using Osprey.Common.DataContracts.Reporting;
using Telerik.Reporting;

namespace Osprey.Light.Reports.Layouts.NRS048_2_2007
{
    /// <summary>
    /// Voltage harmonics: the harmonic assessment graph and the odd (not multiples of 3), odd (multiples of 3) and even harmonic tables in one panel, a message when harmonics are not measured, then the time distributions and ten-minute graphs.
    /// </summary>
    public class VoltageHarmonicsAssessmentSubReport : Telerik.Reporting.Report
    {
        /// <summary>
        /// Every item's name string matches its field name, so keep the two in step when renaming
        /// either.
        /// </summary>
        public TextBox NoDataTextBox;
        public Panel ContentPanel;
        public SubReport HarmonicsAssessmentSubReport;
        public Table OddHarmonicsNotMultiplesTable;
        public Table OddHarmonicsMultiplesTable;
        public Table EvenHarmonicsTable;
        public SubReport IndividualHarmonicTimeDistributionsSubReport;
        public SubReport TenMinTHDVoltageReadingsSubReport;
        public SubReport TenMinTHDCurrentReadingsSubReport;
        public SubReport TenMinRMSSTotalSubReport;
        public SubReport TenMinRMSVoltageReadingsSubReport;

        public VoltageHarmonicsAssessmentSubReport()
        {
            Name = "VoltageHarmonicsAssessmentSubReport";
            // Built hidden and with no text, so it shows nothing until something sets both at run
            // time.
            NoDataTextBox = LayoutParts.Text("NoDataTextBox", null, 10, true);
            NoDataTextBox.Visible = false;
            HarmonicsAssessmentSubReport = LayoutParts.Sub("HarmonicsAssessmentSubReport");
            OddHarmonicsNotMultiplesTable = LayoutParts.Table("OddHarmonicsNotMultiplesTable", typeof(AssessmentResult));
            OddHarmonicsMultiplesTable = LayoutParts.Table("OddHarmonicsMultiplesTable", typeof(AssessmentResult));
            EvenHarmonicsTable = LayoutParts.Table("EvenHarmonicsTable", typeof(AssessmentResult));
            // Only the three harmonic tables go in the panel; the assessment subreport and the
            // graphs after it stay outside it.
            ContentPanel = LayoutParts.Panel("ContentPanel", OddHarmonicsNotMultiplesTable, OddHarmonicsMultiplesTable, EvenHarmonicsTable);
            IndividualHarmonicTimeDistributionsSubReport = LayoutParts.Sub("IndividualHarmonicTimeDistributionsSubReport");
            TenMinTHDVoltageReadingsSubReport = LayoutParts.Sub("TenMinTHDVoltageReadingsSubReport");
            TenMinTHDCurrentReadingsSubReport = LayoutParts.Sub("TenMinTHDCurrentReadingsSubReport");
            TenMinRMSSTotalSubReport = LayoutParts.Sub("TenMinRMSSTotalSubReport");
            TenMinRMSVoltageReadingsSubReport = LayoutParts.Sub("TenMinRMSVoltageReadingsSubReport");
            // The title box is built inline and kept in no field. The order here follows the
            // summary, with the message placed before the assessment graph.
            LayoutParts.Detail(this, LayoutParts.Text("TitleTextBox", "Voltage Harmonics Assessment", 12, true), NoDataTextBox, HarmonicsAssessmentSubReport, ContentPanel, IndividualHarmonicTimeDistributionsSubReport, TenMinTHDVoltageReadingsSubReport, TenMinTHDCurrentReadingsSubReport, TenMinRMSSTotalSubReport, TenMinRMSVoltageReadingsSubReport);
        }
    }
}
