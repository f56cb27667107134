/*
 * Lays out an A4 portrait Telerik report with header, title and assessment subreports stacked in
 * the detail section, and a footer with author, page-number and date boxes. Callers reach the
 * subreports and footer boxes through the public fields.
 */
using System.Drawing;
using System.Collections.Generic;
using System.ComponentModel;
using Telerik.Reporting;
using Telerik.Reporting.Drawing;


namespace Osprey.Light.Reports.Layouts.Generic
{
    /// <summary>
    /// Summary description for VoltageFlickerReport.
    /// </summary>
    public class VoltageFlickerReport : Telerik.Reporting.Report
    {
        /// <summary>
        /// Holds the title, header and assessment subreports; the header sits at the top, the title
        /// at 2 cm and the assessment at 3 cm, so resizing one means moving the others.
        /// </summary>
        private DetailSection detail;
        private PageFooterSection pageFooterSection1;
        /// <summary>
        /// Shows the Title report parameter through an expression.
        /// </summary>
        public TextBox Title;
        public SubReport HeaderSubReport;
        /// <summary>
        /// KeepTogether is off, so the assessment may split across pages.
        /// </summary>
        public SubReport VoltageFlickerAssessmentSubReport;
        public TextBox CreatedDateTextBox;
        /// <summary>
        /// Middle footer box printing "Page {PageNumber} of {PageCount}".
        /// </summary>
        private TextBox textBox1;
        public TextBox CreatedByTextBox;        

        public VoltageFlickerReport()
        {
            //
            // Required for telerik Reporting designer support
            //
            InitializeComponent();
        }

        /// <summary>
        /// Report sources start with no document, and the date and author boxes start empty, so
        /// callers must fill them before rendering.
        /// </summary>
        private void InitializeComponent()
        {
            InstanceReportSource headerReportSource = new InstanceReportSource();
            InstanceReportSource assessmentReportSource = new InstanceReportSource();
            ReportParameter titleParameter = new ReportParameter();
            StyleRule styleRule1 = new StyleRule();
            this.detail = new DetailSection();
            this.Title = new TextBox();
            this.HeaderSubReport = new SubReport();
            this.VoltageFlickerAssessmentSubReport = new SubReport();
            this.pageFooterSection1 = new PageFooterSection();
            this.CreatedDateTextBox = new TextBox();
            this.textBox1 = new TextBox();
            this.CreatedByTextBox = new TextBox();
            ((ISupportInitialize)(this)).BeginInit();
            // 
            // detail
            // 
            this.detail.Height = Unit.Inch(1.5749214887619019D);
            this.detail.Items.AddRange(new ReportItemBase[] {
            this.Title,
            this.HeaderSubReport,
            this.VoltageFlickerAssessmentSubReport});
            this.detail.Name = "detail";
            // 
            // Title
            // 
            this.Title.Location = new PointU(Unit.Cm(0D), Unit.Cm(2.000200033187866D));
            this.Title.Name = "Title";
            this.Title.Size = new SizeU(Unit.Cm(18.99989891052246D), Unit.Cm(0.9998999834060669D));
            this.Title.Style.BorderStyle.Bottom = BorderType.Solid;
            this.Title.Style.Font.Bold = true;
            this.Title.Style.Font.Size = Unit.Point(20D);
            this.Title.Value = "= Parameters.Title.Value";
            // 
            // HeaderSubReport
            // 
            this.HeaderSubReport.Location = new PointU(Unit.Cm(0D), Unit.Cm(9.992122068069875E-05D));
            this.HeaderSubReport.Name = "HeaderSubReport";
            headerReportSource.ReportDocument = null;
            this.HeaderSubReport.ReportSource = headerReportSource;
            this.HeaderSubReport.Size = new SizeU(Unit.Cm(19D), Unit.Cm(1.9998998641967773D));
            // 
            // VoltageFlickerAssessmentSubReport
            // 
            this.VoltageFlickerAssessmentSubReport.KeepTogether = false;
            this.VoltageFlickerAssessmentSubReport.Location = new PointU(Unit.Cm(0D), Unit.Cm(3.000300407409668D));
            this.VoltageFlickerAssessmentSubReport.Name = "VoltageFlickerAssessmentSubReport";
            assessmentReportSource.ReportDocument = null;
            this.VoltageFlickerAssessmentSubReport.ReportSource = assessmentReportSource;
            this.VoltageFlickerAssessmentSubReport.Size = new SizeU(Unit.Cm(19D), Unit.Cm(1D));
            // 
            // pageFooterSection1
            // 
            this.pageFooterSection1.Height = Unit.Cm(1D);
            this.pageFooterSection1.Items.AddRange(new ReportItemBase[] {
            this.CreatedDateTextBox,
            this.textBox1,
            this.CreatedByTextBox});
            this.pageFooterSection1.Name = "pageFooterSection1";
            // 
            // CreatedDateTextBox
            // 
            this.CreatedDateTextBox.Location = new PointU(Unit.Cm(11.5D), Unit.Cm(0D));
            this.CreatedDateTextBox.Name = "CreatedDateTextBox";
            this.CreatedDateTextBox.Size = new SizeU(Unit.Cm(7.5D), Unit.Cm(1D));
            this.CreatedDateTextBox.Style.BorderStyle.Default = BorderType.Solid;
            this.CreatedDateTextBox.Style.BorderWidth.Default = Unit.Point(0D);
            this.CreatedDateTextBox.Style.Font.Name = "Arial";
            this.CreatedDateTextBox.Style.Font.Size = Unit.Point(8D);
            this.CreatedDateTextBox.Style.Padding.Left = Unit.Point(5D);
            this.CreatedDateTextBox.Style.Padding.Right = Unit.Point(5D);
            this.CreatedDateTextBox.Style.TextAlign = HorizontalAlign.Right;
            this.CreatedDateTextBox.Style.VerticalAlign = VerticalAlign.Middle;
            this.CreatedDateTextBox.StyleName = "";
            this.CreatedDateTextBox.Value = "";
            // 
            // textBox1
            // 
            this.textBox1.Location = new PointU(Unit.Cm(7.5D), Unit.Cm(0D));
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new SizeU(Unit.Cm(4D), Unit.Cm(1D));
            this.textBox1.Style.BorderStyle.Default = BorderType.Solid;
            this.textBox1.Style.BorderWidth.Default = Unit.Point(0D);
            this.textBox1.Style.Font.Name = "Arial";
            this.textBox1.Style.Font.Size = Unit.Point(8D);
            this.textBox1.Style.Padding.Left = Unit.Point(5D);
            this.textBox1.Style.TextAlign = HorizontalAlign.Center;
            this.textBox1.Style.VerticalAlign = VerticalAlign.Middle;
            this.textBox1.StyleName = "";
            this.textBox1.Value = "Page {PageNumber} of {PageCount}";
            // 
            // CreatedByTextBox
            // 
            this.CreatedByTextBox.Location = new PointU(Unit.Cm(0.00010012308484874666D), Unit.Cm(0D));
            this.CreatedByTextBox.Name = "CreatedByTextBox";
            this.CreatedByTextBox.Size = new SizeU(Unit.Cm(7.5D), Unit.Cm(1D));
            this.CreatedByTextBox.Style.BorderStyle.Default = BorderType.Solid;
            this.CreatedByTextBox.Style.BorderWidth.Default = Unit.Point(0D);
            this.CreatedByTextBox.Style.Font.Name = "Arial";
            this.CreatedByTextBox.Style.Font.Size = Unit.Point(8D);
            this.CreatedByTextBox.Style.Padding.Left = Unit.Point(5D);
            this.CreatedByTextBox.Style.VerticalAlign = VerticalAlign.Middle;
            this.CreatedByTextBox.StyleName = "";
            this.CreatedByTextBox.Value = "";
            // 
            // VoltageFlickerReport
            // 
            this.Items.AddRange(new ReportItemBase[] {
            this.detail,
            this.pageFooterSection1});
            this.Name = "VoltageFlickerReport";
            this.PageSettings.Landscape = false;
            this.PageSettings.Margins = new MarginsU(Unit.Mm(10D), Unit.Mm(10D), Unit.Mm(10D), Unit.Mm(10D));
            this.PageSettings.PaperKind = System.Drawing.Printing.PaperKind.A4;
            titleParameter.Name = "Title";
            this.ReportParameters.Add(titleParameter);
            styleRule1.Selectors.AddRange(new ISelector[] {
            new TypeSelector(typeof(TextItemBase)),
            new TypeSelector(typeof(HtmlTextBox))});
            styleRule1.Style.Padding.Left = Unit.Point(2D);
            styleRule1.Style.Padding.Right = Unit.Point(2D);
            this.StyleSheet.AddRange(new StyleRule[] {
            styleRule1});
            this.Width = Unit.Cm(19D);
            ((ISupportInitialize)(this)).EndInit();
        }
    }
}
