using Osprey.Common.DataContracts.Reporting;
using Telerik.Reporting;

namespace Osprey.Light.Reports.Layouts.EN50160_2010
{
    /// <summary>
    /// Voltage harmonics: per channel a panel with the harmonic assessment graph and the odd (not multiples of 3), odd (multiples of 3) and even harmonic tables, a message when harmonics are not measured, then the time distributions and ten-minute graphs.
    /// </summary>
    public class VoltageHarmonicsAssessmentSubReport : Telerik.Reporting.Report
    {
        public TextBox NoDataTextBox;
        public Panel Channel1Panel;
        public SubReport HarmonicAssessmentChannel1SubReport;
        public Table OddHarmonicsNotMultiplesTable1;
        public Table OddHarmonicsMultiplesTable1;
        public Table EvenHarmonicsTable1;
        public Panel Channel2Panel;
        public SubReport HarmonicAssessmentChannel2SubReport;
        public Table OddHarmonicsNotMultiplesTable2;
        public Table OddHarmonicsMultiplesTable2;
        public Table EvenHarmonicsTable2;
        public Panel Channel3Panel;
        public SubReport HarmonicAssessmentChannel3SubReport;
        public Table OddHarmonicsNotMultiplesTable3;
        public Table OddHarmonicsMultiplesTable3;
        public Table EvenHarmonicsTable3;
        public SubReport IndividualHarmonicTimeDistributionsSubReport;
        public SubReport TenMinTHDVoltageReadingsSubReport;
        public SubReport TenMinTHDCurrentReadingsSubReport;
        public SubReport TenMinRMSSTotalSubReport;
        public SubReport TenMinRMSVoltageReadingsSubReport;

        public VoltageHarmonicsAssessmentSubReport()
        {
            Name = "VoltageHarmonicsAssessmentSubReport";
            // Created hidden and without text; it stays hidden unless its text is set and it is
            // made visible after construction.
            NoDataTextBox = LayoutParts.Text("NoDataTextBox", null, 10, true);
            NoDataTextBox.Visible = false;
            HarmonicAssessmentChannel1SubReport = LayoutParts.Sub("HarmonicAssessmentChannel1SubReport");
            // AssessmentResult is the row type of all nine tables; the split into odd not
            // multiples of 3, odd multiples and even comes from the table names, not from any
            // filter here.
            OddHarmonicsNotMultiplesTable1 = LayoutParts.Table("OddHarmonicsNotMultiplesTable1", typeof(AssessmentResult));
            OddHarmonicsMultiplesTable1 = LayoutParts.Table("OddHarmonicsMultiplesTable1", typeof(AssessmentResult));
            EvenHarmonicsTable1 = LayoutParts.Table("EvenHarmonicsTable1", typeof(AssessmentResult));
            // One panel holds a channel's graph and its three tables, so the four move or hide
            // together; channels 2 and 3 repeat this with their own suffixed names.
            Channel1Panel = LayoutParts.Panel("Channel1Panel", HarmonicAssessmentChannel1SubReport, OddHarmonicsNotMultiplesTable1, OddHarmonicsMultiplesTable1, EvenHarmonicsTable1);
            HarmonicAssessmentChannel2SubReport = LayoutParts.Sub("HarmonicAssessmentChannel2SubReport");
            OddHarmonicsNotMultiplesTable2 = LayoutParts.Table("OddHarmonicsNotMultiplesTable2", typeof(AssessmentResult));
            OddHarmonicsMultiplesTable2 = LayoutParts.Table("OddHarmonicsMultiplesTable2", typeof(AssessmentResult));
            EvenHarmonicsTable2 = LayoutParts.Table("EvenHarmonicsTable2", typeof(AssessmentResult));
            Channel2Panel = LayoutParts.Panel("Channel2Panel", HarmonicAssessmentChannel2SubReport, OddHarmonicsNotMultiplesTable2, OddHarmonicsMultiplesTable2, EvenHarmonicsTable2);
            HarmonicAssessmentChannel3SubReport = LayoutParts.Sub("HarmonicAssessmentChannel3SubReport");
            OddHarmonicsNotMultiplesTable3 = LayoutParts.Table("OddHarmonicsNotMultiplesTable3", typeof(AssessmentResult));
            OddHarmonicsMultiplesTable3 = LayoutParts.Table("OddHarmonicsMultiplesTable3", typeof(AssessmentResult));
            EvenHarmonicsTable3 = LayoutParts.Table("EvenHarmonicsTable3", typeof(AssessmentResult));
            Channel3Panel = LayoutParts.Panel("Channel3Panel", HarmonicAssessmentChannel3SubReport, OddHarmonicsNotMultiplesTable3, OddHarmonicsMultiplesTable3, EvenHarmonicsTable3);
            // The sub reports after the channel panels are shared by all channels rather than
            // repeated per channel.
            IndividualHarmonicTimeDistributionsSubReport = LayoutParts.Sub("IndividualHarmonicTimeDistributionsSubReport");
            TenMinTHDVoltageReadingsSubReport = LayoutParts.Sub("TenMinTHDVoltageReadingsSubReport");
            TenMinTHDCurrentReadingsSubReport = LayoutParts.Sub("TenMinTHDCurrentReadingsSubReport");
            TenMinRMSSTotalSubReport = LayoutParts.Sub("TenMinRMSSTotalSubReport");
            TenMinRMSVoltageReadingsSubReport = LayoutParts.Sub("TenMinRMSVoltageReadingsSubReport");
            // NoDataTextBox comes right after the title, so when shown the message sits above the
            // channel panels.
            LayoutParts.Detail(this, LayoutParts.Text("TitleTextBox", "Voltage Harmonics Assessment", 12, true), NoDataTextBox, Channel1Panel, Channel2Panel, Channel3Panel, IndividualHarmonicTimeDistributionsSubReport, TenMinTHDVoltageReadingsSubReport, TenMinTHDCurrentReadingsSubReport, TenMinRMSSTotalSubReport, TenMinRMSVoltageReadingsSubReport);
        }
    }
}
