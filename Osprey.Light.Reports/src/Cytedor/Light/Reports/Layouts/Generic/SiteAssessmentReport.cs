/*
 * Lays out a site assessment as a Telerik report that only arranges sections, each holding one
 * subreport and starting on a new page. Four nested groups fix the print order: group headers run
 * outer to inner (magnitude, THD, unbalance, flicker), then the detail section (harmonics), then
 * footers inner to outer (consumption, events, appendices). Every subreport's source is created
 * with a null document, so callers must assign content through the public fields.
 */
using System.Drawing;
using System.Drawing.Printing;

using Telerik.Reporting;
using Telerik.Reporting.Drawing;

namespace Osprey.Light.Reports.Layouts.Generic {

    /// <summary>
    /// Summary description for SiteAssessmentReport.
    /// </summary>
    public class SiteAssessmentReport : Telerik.Reporting.Report {

        /// <summary>
        /// The detail section prints between the innermost group header (flicker) and the group
        /// footers, so page order follows group nesting rather than field order.
        /// </summary>
        private DetailSection VoltageHarmonicsSection;
        /// <summary>
        /// Sits in the report header, so it prints once before group1's header.
        /// </summary>
        public SubReport HeaderSubReport;
        public SubReport VoltageMagnitudeSubReport;
        public SubReport VoltageTHDSubReport;
        public SubReport VoltageUnbalanceSubReport;
        public SubReport VoltageFlickerSubReport;
        public SubReport VoltageHarmonicsSubReport;
        public SubReport ConsumptionSummarySubReport;
        /// <summary>
        /// Lives in group3's footer, so it prints after the consumption summary and before the
        /// appendices.
        /// </summary>
        public SubReport VoltageEventsSubReport;
        private ReportHeaderSection reportHeaderSection1;
        /// <summary>
        /// group1's footer is hidden and empty; only this header prints.
        /// </summary>
        private GroupHeaderSection groupHeaderSection;
        private GroupFooterSection groupFooterSection;
        /// <summary>
        /// Header of group2. Its footer holds the appendices, so the meter-type binding hides THD
        /// but not the appendices.
        /// </summary>
        private GroupHeaderSection VoltageTHDSection;
        private GroupFooterSection groupFooterSection1;
        private GroupHeaderSection groupHeaderSection2;
        private GroupFooterSection groupFooterSection2;
        public SubReport AppendicesSubReport;
        private GroupHeaderSection VoltageFlickerSection;
        /// <summary>
        /// This is group4's footer and has its own visibility binding, separate from the flicker
        /// header above it.
        /// </summary>
        private GroupFooterSection ConsumptionSummarySection;
        private PageFooterSection pageFooterSection1;

        /// <summary>
        /// The value is empty here, so the footer shows text only if it is set from outside.
        /// </summary>
        public TextBox CreatedByTextBox;
        /// <summary>
        /// Fills the 7.5 to 11.5 cm slot of the footer, so 7.5 + 4 + 7.5 cm of text boxes span the
        /// 19 cm report width.
        /// </summary>
        private TextBox textBox1;
        public TextBox CreatedDateTextBox;
        /// <summary>
        /// Builds only the layout; subreport documents and footer text must be set after
        /// construction.
        /// </summary>
        public SiteAssessmentReport() {

            //
            // Required for telerik Reporting designer support
            //
            InitializeComponent();
        }

        #region Component Designer generated code
        /// <summary>
        /// Required method for telerik Reporting designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            Telerik.Reporting.InstanceReportSource instanceReportSource1 = new Telerik.Reporting.InstanceReportSource();
            Telerik.Reporting.InstanceReportSource instanceReportSource3 = new Telerik.Reporting.InstanceReportSource();
            Telerik.Reporting.InstanceReportSource instanceReportSource4 = new Telerik.Reporting.InstanceReportSource();
            Telerik.Reporting.InstanceReportSource instanceReportSource5 = new Telerik.Reporting.InstanceReportSource();
            Telerik.Reporting.InstanceReportSource instanceReportSource7 = new Telerik.Reporting.InstanceReportSource();
            Telerik.Reporting.InstanceReportSource instanceReportSource8 = new Telerik.Reporting.InstanceReportSource();
            Telerik.Reporting.InstanceReportSource instanceReportSource9 = new Telerik.Reporting.InstanceReportSource();
            Telerik.Reporting.InstanceReportSource instanceReportSource13 = new Telerik.Reporting.InstanceReportSource();
            Telerik.Reporting.InstanceReportSource instanceReportSource18 = new Telerik.Reporting.InstanceReportSource();
            Telerik.Reporting.Group group1 = new Telerik.Reporting.Group();
            Telerik.Reporting.Group group2 = new Telerik.Reporting.Group();
            Telerik.Reporting.Group group3 = new Telerik.Reporting.Group();
            Telerik.Reporting.Group group4 = new Telerik.Reporting.Group();
            this.groupFooterSection = new Telerik.Reporting.GroupFooterSection();
            this.groupHeaderSection = new Telerik.Reporting.GroupHeaderSection();
            this.VoltageMagnitudeSubReport = new Telerik.Reporting.SubReport();
            this.groupFooterSection1 = new Telerik.Reporting.GroupFooterSection();
            this.AppendicesSubReport = new Telerik.Reporting.SubReport();
            this.VoltageTHDSection = new Telerik.Reporting.GroupHeaderSection();
            this.VoltageTHDSubReport = new Telerik.Reporting.SubReport();
            this.groupFooterSection2 = new Telerik.Reporting.GroupFooterSection();
            this.VoltageEventsSubReport = new Telerik.Reporting.SubReport();
            this.groupHeaderSection2 = new Telerik.Reporting.GroupHeaderSection();
            this.VoltageUnbalanceSubReport = new Telerik.Reporting.SubReport();
            this.ConsumptionSummarySection = new Telerik.Reporting.GroupFooterSection();
            this.ConsumptionSummarySubReport = new Telerik.Reporting.SubReport();
            this.VoltageFlickerSection = new Telerik.Reporting.GroupHeaderSection();
            this.VoltageFlickerSubReport = new Telerik.Reporting.SubReport();
            this.VoltageHarmonicsSubReport = new Telerik.Reporting.SubReport();
            this.VoltageHarmonicsSection = new Telerik.Reporting.DetailSection();
            this.HeaderSubReport = new Telerik.Reporting.SubReport();
            this.reportHeaderSection1 = new Telerik.Reporting.ReportHeaderSection();
            this.pageFooterSection1 = new Telerik.Reporting.PageFooterSection();
            this.CreatedByTextBox = new Telerik.Reporting.TextBox();
            this.textBox1 = new Telerik.Reporting.TextBox();
            this.CreatedDateTextBox = new Telerik.Reporting.TextBox();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            // 
            // groupFooterSection
            // 
            this.groupFooterSection.Height = Telerik.Reporting.Drawing.Unit.Cm(0.9998994469642639D);
            this.groupFooterSection.Name = "groupFooterSection";
            this.groupFooterSection.PageBreak = Telerik.Reporting.PageBreak.Before;
            this.groupFooterSection.Style.Visible = false;
            // 
            // groupHeaderSection
            // 
            this.groupHeaderSection.Height = Telerik.Reporting.Drawing.Unit.Cm(1.0000005960464478D);
            this.groupHeaderSection.Items.AddRange(new Telerik.Reporting.ReportItemBase[] {
            this.VoltageMagnitudeSubReport});
            this.groupHeaderSection.Name = "groupHeaderSection";
            this.groupHeaderSection.PageBreak = Telerik.Reporting.PageBreak.Before;
            // 
            // VoltageMagnitudeSubReport
            // 
            this.VoltageMagnitudeSubReport.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(0.00010012308484874666D), Telerik.Reporting.Drawing.Unit.Cm(0.0002000443055294454D));
            this.VoltageMagnitudeSubReport.Name = "VoltageMagnitudeSubReport";
            instanceReportSource1.ReportDocument = null;
            this.VoltageMagnitudeSubReport.ReportSource = instanceReportSource1;
            this.VoltageMagnitudeSubReport.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(19D), Telerik.Reporting.Drawing.Unit.Cm(0.999800443649292D));
            // 
            // groupFooterSection1
            // 
            this.groupFooterSection1.Height = Telerik.Reporting.Drawing.Unit.Cm(1.001397967338562D);
            this.groupFooterSection1.Items.AddRange(new Telerik.Reporting.ReportItemBase[] {
            this.AppendicesSubReport});
            this.groupFooterSection1.Name = "groupFooterSection1";
            this.groupFooterSection1.PageBreak = Telerik.Reporting.PageBreak.Before;
            // 
            // AppendicesSubReport
            // 
            this.AppendicesSubReport.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(0D), Telerik.Reporting.Drawing.Unit.Cm(0.00029956179787404835D));
            this.AppendicesSubReport.Name = "AppendicesSubReport";
            instanceReportSource3.ReportDocument = null;
            this.AppendicesSubReport.ReportSource = instanceReportSource3;
            this.AppendicesSubReport.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(18.99989891052246D), Telerik.Reporting.Drawing.Unit.Cm(1.001098394393921D));
            // 
            // VoltageTHDSection
            // 
            this.VoltageTHDSection.Bindings.AddRange(new Telerik.Reporting.Binding[] {
            new Telerik.Reporting.Binding("Visible", "= Osprey.Light.Reports.Tasks.ReportTask.IsVisibleForMeterTypeId(1)")});
            this.VoltageTHDSection.Height = Telerik.Reporting.Drawing.Unit.Cm(0.9998994469642639D);
            this.VoltageTHDSection.Items.AddRange(new Telerik.Reporting.ReportItemBase[] {
            this.VoltageTHDSubReport});
            this.VoltageTHDSection.Name = "VoltageTHDSection";
            this.VoltageTHDSection.PageBreak = Telerik.Reporting.PageBreak.Before;
            // 
            // VoltageTHDSubReport
            // 
            this.VoltageTHDSubReport.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(0D), Telerik.Reporting.Drawing.Unit.Cm(0D));
            this.VoltageTHDSubReport.Name = "VoltageTHDSubReport";
            instanceReportSource4.ReportDocument = null;
            this.VoltageTHDSubReport.ReportSource = instanceReportSource4;
            this.VoltageTHDSubReport.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(18.99989891052246D), Telerik.Reporting.Drawing.Unit.Cm(0.9997003078460693D));
            // 
            // groupFooterSection2
            // 
            this.groupFooterSection2.Height = Telerik.Reporting.Drawing.Unit.Cm(0.9997003674507141D);
            this.groupFooterSection2.Items.AddRange(new Telerik.Reporting.ReportItemBase[] {
            this.VoltageEventsSubReport});
            this.groupFooterSection2.Name = "groupFooterSection2";
            this.groupFooterSection2.PageBreak = Telerik.Reporting.PageBreak.Before;
            // 
            // VoltageEventsSubReport
            // 
            this.VoltageEventsSubReport.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(0D), Telerik.Reporting.Drawing.Unit.Cm(0.00010012308484874666D));
            this.VoltageEventsSubReport.Name = "VoltageEventsSubReport";
            instanceReportSource5.ReportDocument = null;
            this.VoltageEventsSubReport.ReportSource = instanceReportSource5;
            this.VoltageEventsSubReport.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(18.99989891052246D), Telerik.Reporting.Drawing.Unit.Cm(0.9997003078460693D));
            // 
            // groupHeaderSection2
            // 
            this.groupHeaderSection2.Height = Telerik.Reporting.Drawing.Unit.Cm(0.9997003674507141D);
            this.groupHeaderSection2.Items.AddRange(new Telerik.Reporting.ReportItemBase[] {
            this.VoltageUnbalanceSubReport});
            this.groupHeaderSection2.Name = "groupHeaderSection2";
            this.groupHeaderSection2.PageBreak = Telerik.Reporting.PageBreak.Before;
            // 
            // VoltageUnbalanceSubReport
            // 
            this.VoltageUnbalanceSubReport.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(0D), Telerik.Reporting.Drawing.Unit.Cm(0D));
            this.VoltageUnbalanceSubReport.Name = "VoltageUnbalanceSubReport";
            instanceReportSource7.ReportDocument = null;
            this.VoltageUnbalanceSubReport.ReportSource = instanceReportSource7;
            this.VoltageUnbalanceSubReport.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(18.99989891052246D), Telerik.Reporting.Drawing.Unit.Cm(0.9997003078460693D));
            // 
            // ConsumptionSummarySection
            // 
            this.ConsumptionSummarySection.Bindings.AddRange(new Telerik.Reporting.Binding[] {
            new Telerik.Reporting.Binding("Visible", "= Osprey.Light.Reports.Tasks.ReportTask.IsCurrentSubReportVisible()")});
            this.ConsumptionSummarySection.Height = Telerik.Reporting.Drawing.Unit.Cm(0.9998998045921326D);
            this.ConsumptionSummarySection.Items.AddRange(new Telerik.Reporting.ReportItemBase[] {
            this.ConsumptionSummarySubReport});
            this.ConsumptionSummarySection.Name = "ConsumptionSummarySection";
            this.ConsumptionSummarySection.PageBreak = Telerik.Reporting.PageBreak.Before;
            // 
            // ConsumptionSummarySubReport
            // 
            this.ConsumptionSummarySubReport.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(0D), Telerik.Reporting.Drawing.Unit.Cm(0.00019943872757721692D));
            this.ConsumptionSummarySubReport.Name = "ConsumptionSummarySubReport";
            instanceReportSource8.ReportDocument = null;
            this.ConsumptionSummarySubReport.ReportSource = instanceReportSource8;
            this.ConsumptionSummarySubReport.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(18.99989891052246D), Telerik.Reporting.Drawing.Unit.Cm(0.9997003078460693D));
            // 
            // VoltageFlickerSection
            // 
            this.VoltageFlickerSection.Bindings.AddRange(new Telerik.Reporting.Binding[] {
            new Telerik.Reporting.Binding("Visible", "= Osprey.Light.Reports.Tasks.ReportTask.IsVisibleForMeterTypeId(2)")});
            this.VoltageFlickerSection.Height = Telerik.Reporting.Drawing.Unit.Cm(0.9999006390571594D);
            this.VoltageFlickerSection.Items.AddRange(new Telerik.Reporting.ReportItemBase[] {
            this.VoltageFlickerSubReport});
            this.VoltageFlickerSection.Name = "VoltageFlickerSection";
            this.VoltageFlickerSection.PageBreak = Telerik.Reporting.PageBreak.Before;
            // 
            // VoltageFlickerSubReport
            // 
            this.VoltageFlickerSubReport.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(0.00020024616969749331D), Telerik.Reporting.Drawing.Unit.Cm(0.00020024616969749331D));
            this.VoltageFlickerSubReport.Name = "VoltageFlickerSubReport";
            instanceReportSource9.ReportDocument = null;
            this.VoltageFlickerSubReport.ReportSource = instanceReportSource9;
            this.VoltageFlickerSubReport.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(18.99989891052246D), Telerik.Reporting.Drawing.Unit.Cm(0.9997003078460693D));
            // 
            // VoltageHarmonicsSubReport
            // 
            this.VoltageHarmonicsSubReport.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(0D), Telerik.Reporting.Drawing.Unit.Cm(0D));
            this.VoltageHarmonicsSubReport.Name = "VoltageHarmonicsSubReport";
            instanceReportSource13.ReportDocument = null;
            this.VoltageHarmonicsSubReport.ReportSource = instanceReportSource13;
            this.VoltageHarmonicsSubReport.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(18.99989891052246D), Telerik.Reporting.Drawing.Unit.Cm(0.9997003078460693D));
            // 
            // VoltageHarmonicsSection
            // 
            this.VoltageHarmonicsSection.Bindings.AddRange(new Telerik.Reporting.Binding[] {
            new Telerik.Reporting.Binding("Visible", "= Osprey.Light.Reports.Tasks.ReportTask.IsVisibleForMeterTypeId(1)")});
            this.VoltageHarmonicsSection.Height = Telerik.Reporting.Drawing.Unit.Cm(0.9997004270553589d);
            this.VoltageHarmonicsSection.Items.AddRange(new Telerik.Reporting.ReportItemBase[] {
            this.VoltageHarmonicsSubReport});
            this.VoltageHarmonicsSection.KeepTogether = false;
            this.VoltageHarmonicsSection.Name = "VoltageHarmonicsSection";
            this.VoltageHarmonicsSection.PageBreak = Telerik.Reporting.PageBreak.Before;
            this.VoltageHarmonicsSection.Style.BackgroundColor = System.Drawing.Color.Empty;
            // 
            // HeaderSubReport
            // 
            this.HeaderSubReport.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(0.00010012308484874666D), Telerik.Reporting.Drawing.Unit.Cm(0.00010012308484874666D));
            this.HeaderSubReport.Name = "HeaderSubReport";
            instanceReportSource18.ReportDocument = null;
            this.HeaderSubReport.ReportSource = instanceReportSource18;
            this.HeaderSubReport.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(19D), Telerik.Reporting.Drawing.Unit.Cm(1D));
            // 
            // reportHeaderSection1
            // 
            this.reportHeaderSection1.Height = Telerik.Reporting.Drawing.Unit.Cm(1.0001001358032227D);
            this.reportHeaderSection1.Items.AddRange(new Telerik.Reporting.ReportItemBase[] {
            this.HeaderSubReport});
            this.reportHeaderSection1.Name = "reportHeaderSection1";
            // 
            // pageFooterSection1
            // 
            this.pageFooterSection1.Height = Telerik.Reporting.Drawing.Unit.Cm(1D);
            this.pageFooterSection1.Items.AddRange(new Telerik.Reporting.ReportItemBase[] {
            this.CreatedByTextBox,
            this.textBox1,
            this.CreatedDateTextBox});
            this.pageFooterSection1.Name = "pageFooterSection1";
            this.pageFooterSection1.Style.BorderWidth.Default = Telerik.Reporting.Drawing.Unit.Point(0D);
            // 
            // CreatedByTextBox
            // 
            this.CreatedByTextBox.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(0D), Telerik.Reporting.Drawing.Unit.Cm(0D));
            this.CreatedByTextBox.Name = "CreatedByTextBox";
            this.CreatedByTextBox.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(7.5D), Telerik.Reporting.Drawing.Unit.Cm(1D));
            this.CreatedByTextBox.Style.BorderColor.Default = System.Drawing.Color.Empty;
            this.CreatedByTextBox.Style.BorderStyle.Default = Telerik.Reporting.Drawing.BorderType.Solid;
            this.CreatedByTextBox.Style.BorderWidth.Default = Telerik.Reporting.Drawing.Unit.Point(0D);
            this.CreatedByTextBox.Style.Font.Name = "Arial";
            this.CreatedByTextBox.Style.Font.Size = Telerik.Reporting.Drawing.Unit.Point(8D);
            this.CreatedByTextBox.Style.LineColor = System.Drawing.Color.Empty;
            this.CreatedByTextBox.Style.LineWidth = Telerik.Reporting.Drawing.Unit.Point(0D);
            this.CreatedByTextBox.Style.Padding.Left = Telerik.Reporting.Drawing.Unit.Point(5D);
            this.CreatedByTextBox.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            this.CreatedByTextBox.StyleName = "";
            this.CreatedByTextBox.Value = "";
            // 
            // textBox1
            // 
            this.textBox1.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(7.5D), Telerik.Reporting.Drawing.Unit.Cm(0D));
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(4D), Telerik.Reporting.Drawing.Unit.Cm(1D));
            this.textBox1.Style.BorderColor.Default = System.Drawing.Color.Empty;
            this.textBox1.Style.BorderStyle.Default = Telerik.Reporting.Drawing.BorderType.Solid;
            this.textBox1.Style.BorderWidth.Default = Telerik.Reporting.Drawing.Unit.Point(0D);
            this.textBox1.Style.Font.Name = "Arial";
            this.textBox1.Style.Font.Size = Telerik.Reporting.Drawing.Unit.Point(8D);
            this.textBox1.Style.LineColor = System.Drawing.Color.Empty;
            this.textBox1.Style.LineWidth = Telerik.Reporting.Drawing.Unit.Point(0D);
            this.textBox1.Style.Padding.Left = Telerik.Reporting.Drawing.Unit.Point(5D);
            this.textBox1.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Center;
            this.textBox1.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            this.textBox1.StyleName = "";
            this.textBox1.Value = "Page {PageNumber} of {PageCount}";
            // 
            // CreatedDateTextBox
            // 
            this.CreatedDateTextBox.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(11.5D), Telerik.Reporting.Drawing.Unit.Cm(0D));
            this.CreatedDateTextBox.Name = "CreatedDateTextBox";
            this.CreatedDateTextBox.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(7.5D), Telerik.Reporting.Drawing.Unit.Cm(1D));
            this.CreatedDateTextBox.Style.BorderColor.Default = System.Drawing.Color.Empty;
            this.CreatedDateTextBox.Style.BorderStyle.Default = Telerik.Reporting.Drawing.BorderType.Solid;
            this.CreatedDateTextBox.Style.BorderWidth.Default = Telerik.Reporting.Drawing.Unit.Point(0D);
            this.CreatedDateTextBox.Style.Font.Name = "Arial";
            this.CreatedDateTextBox.Style.Font.Size = Telerik.Reporting.Drawing.Unit.Point(8D);
            this.CreatedDateTextBox.Style.LineColor = System.Drawing.Color.Empty;
            this.CreatedDateTextBox.Style.LineWidth = Telerik.Reporting.Drawing.Unit.Point(0D);
            this.CreatedDateTextBox.Style.Padding.Left = Telerik.Reporting.Drawing.Unit.Point(5D);
            this.CreatedDateTextBox.Style.Padding.Right = Telerik.Reporting.Drawing.Unit.Point(5D);
            this.CreatedDateTextBox.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Right;
            this.CreatedDateTextBox.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            this.CreatedDateTextBox.StyleName = "";
            this.CreatedDateTextBox.Value = "";
            // 
            // group1
            // 
            group1.GroupFooter = this.groupFooterSection;
            group1.GroupHeader = this.groupHeaderSection;
            group1.Name = "group";
            // 
            // group2
            // 
            group2.GroupFooter = this.groupFooterSection1;
            group2.GroupHeader = this.VoltageTHDSection;
            group2.Name = "group1";
            // 
            // group3
            // 
            group3.GroupFooter = this.groupFooterSection2;
            group3.GroupHeader = this.groupHeaderSection2;
            group3.Name = "group2";
            // 
            // group4
            // 
            group4.GroupFooter = this.ConsumptionSummarySection;
            group4.GroupHeader = this.VoltageFlickerSection;
            group4.Name = "group3";
            // 
            // SiteAssessmentReport
            // 
            this.Groups.AddRange(new Telerik.Reporting.Group[] {
            group1,
            group2,
            group3,
            group4});
            this.Items.AddRange(new Telerik.Reporting.ReportItemBase[] {
            this.groupHeaderSection,
            this.groupFooterSection,
            this.VoltageTHDSection,
            this.groupFooterSection1,
            this.groupHeaderSection2,
            this.groupFooterSection2,
            this.VoltageFlickerSection,
            this.ConsumptionSummarySection,
            this.VoltageHarmonicsSection,
            this.reportHeaderSection1,
            this.pageFooterSection1});
            this.Name = "SiteAssessmentReport";
            this.PageSettings.Landscape = false;
            this.PageSettings.Margins = new Telerik.Reporting.Drawing.MarginsU(Telerik.Reporting.Drawing.Unit.Mm(10D), Telerik.Reporting.Drawing.Unit.Mm(10D), Telerik.Reporting.Drawing.Unit.Mm(10D), Telerik.Reporting.Drawing.Unit.Mm(10D));
            this.PageSettings.PaperKind = System.Drawing.Printing.PaperKind.A4;
            this.Width = Telerik.Reporting.Drawing.Unit.Cm(19.000099182128906D);
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();

        }
        #endregion
    }
}
