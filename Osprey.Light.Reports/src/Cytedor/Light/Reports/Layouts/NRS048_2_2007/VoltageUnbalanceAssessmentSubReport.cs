/*
 * Defines a fixed A4 layout: one detail section with an intro text, a compatibility table bound to
 * CriteriaDescription, CriteriaValue, AssessedValue and Result, a title, and six stacked
 * sub-report slots. Other code fills the public table and sub-report fields.
 */
namespace Osprey.Light.Reports.Layouts.NRS048_2_2007
{
    using System.Drawing.Printing;
    using Telerik.Reporting;
    using Telerik.Reporting.Drawing;

    /// <summary>
    /// Voltage Unbalance Assessment SubReport.
    /// </summary>
    public class VoltageUnbalanceAssessmentSubReport : Telerik.Reporting.Report
    {
        /// <summary>
        /// Its 4.37 in height is about 11.1 cm, the bottom of the last slot (10.1 cm plus 1.0 cm);
        /// KeepTogether false lets it split across pages.
        /// </summary>
        private DetailSection detail;
        private TextBox textBox1;
        public Table VMagCompatibilityTable;
        private TextBox textBox2;
        private TextBox textBox11;
        private TextBox textBox12;
        private TextBox textBox13;
        private TextBox textBox14;
        private TextBox textBox15;
        private TextBox textBox16;
        private TextBox textBox17;
        private TextBox textBox27;
        /// <summary>
        /// The vertical order differs from the declaration order: seven-day at 5.1 cm, then
        /// voltage, current, RMS, total and profile in 1 cm steps.
        /// </summary>
        public SubReport TenMinVoltageUnbalanceReadingsSubReport;
        /// <summary>
        /// Shown only when ReportTask.IsCurrentSubReportVisible() returns true; the total
        /// sub-report below uses the same binding.
        /// </summary>
        public SubReport TenMinCurrentUnbalanceReadingsSubReport;
        public SubReport TenMinRMSVoltageReadingsSubReport;
        public SubReport VoltageUnbalanceSevenDayAssessmentSubReport;
        /// <summary>
        /// Unlike the four sub-reports above, this one and the profile slot get no
        /// InstanceReportSource here.
        /// </summary>
        public SubReport TenMinRMSSTotalSubReport;
        public SubReport VoltageUnbalanceProfileSubReport;

        /// <summary>
        /// Initializes a new instance of the <see cref="VoltageUnbalanceAssessmentSubReport"/> class.
        /// </summary>
        public VoltageUnbalanceAssessmentSubReport()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Builds the layout. The table's single body row repeats once per data item because its
        /// row group has an empty grouping. The Result column turns green or red only when Result
        /// exactly equals "Comply" or "Do not comply"; any other text keeps the default colour.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(VoltageUnbalanceAssessmentSubReport));
            TableGroup tableGroup1 = new TableGroup();
            TableGroup tableGroup2 = new TableGroup();
            TableGroup tableGroup3 = new TableGroup();
            TableGroup tableGroup4 = new TableGroup();
            TableGroup tableGroup5 = new TableGroup();
            FormattingRule formattingRule1 = new FormattingRule();
            FormattingRule formattingRule2 = new FormattingRule();
            InstanceReportSource instanceReportSource1 = new InstanceReportSource();
            InstanceReportSource instanceReportSource2 = new InstanceReportSource();
            InstanceReportSource instanceReportSource3 = new InstanceReportSource();
            InstanceReportSource instanceReportSource4 = new InstanceReportSource();
            StyleRule styleRule1 = new StyleRule();
            this.textBox14 = new TextBox();
            this.textBox15 = new TextBox();
            this.textBox16 = new TextBox();
            this.textBox17 = new TextBox();
            this.detail = new DetailSection();
            this.textBox1 = new TextBox();
            this.VMagCompatibilityTable = new Table();
            this.textBox2 = new TextBox();
            this.textBox11 = new TextBox();
            this.textBox12 = new TextBox();
            this.textBox13 = new TextBox();
            this.textBox27 = new TextBox();
            this.TenMinVoltageUnbalanceReadingsSubReport = new SubReport();
            this.TenMinCurrentUnbalanceReadingsSubReport = new SubReport();
            this.TenMinRMSVoltageReadingsSubReport = new SubReport();
            this.VoltageUnbalanceSevenDayAssessmentSubReport = new SubReport();
            this.TenMinRMSSTotalSubReport = new SubReport();
            this.VoltageUnbalanceProfileSubReport = new SubReport();
            ((System.ComponentModel.ISupportInitialize)this).BeginInit();
            //
            // textBox14
            //
            this.textBox14.Name = "textBox14";
            this.textBox14.Size = new SizeU(Unit.Cm(4.749999046325684), Unit.Cm(0.7000001072883606));
            this.textBox14.Style.BackgroundColor = System.Drawing.Color.Black;
            this.textBox14.Style.Color = System.Drawing.Color.White;
            this.textBox14.Style.Font.Name = "Arial";
            this.textBox14.Style.LineWidth = Unit.Point(0D);
            this.textBox14.Style.Padding.Left = Unit.Point(5D);
            this.textBox14.Style.TextAlign = HorizontalAlign.Justify;
            this.textBox14.Style.VerticalAlign = VerticalAlign.Middle;
            this.textBox14.Value = "Compatibility Criteria";
            //
            // textBox15
            //
            this.textBox15.Name = "textBox15";
            this.textBox15.Size = new SizeU(Unit.Cm(4.750000476837158), Unit.Cm(0.7000001072883606));
            this.textBox15.Style.BackgroundColor = System.Drawing.Color.Black;
            this.textBox15.Style.Color = System.Drawing.Color.White;
            this.textBox15.Style.Font.Name = "Arial";
            this.textBox15.Style.Padding.Left = Unit.Point(5D);
            this.textBox15.Style.VerticalAlign = VerticalAlign.Middle;
            this.textBox15.StyleName = "";
            this.textBox15.Value = "Compliance Level";
            //
            // textBox16
            //
            this.textBox16.Name = "textBox16";
            this.textBox16.Size = new SizeU(Unit.Cm(4.750000476837158), Unit.Cm(0.7000001072883606));
            this.textBox16.Style.BackgroundColor = System.Drawing.Color.Black;
            this.textBox16.Style.Color = System.Drawing.Color.White;
            this.textBox16.Style.Font.Name = "Arial";
            this.textBox16.Style.Padding.Left = Unit.Point(5D);
            this.textBox16.Style.VerticalAlign = VerticalAlign.Middle;
            this.textBox16.Value = "Assessed Value";
            //
            // textBox17
            //
            this.textBox17.Name = "textBox17";
            this.textBox17.Size = new SizeU(Unit.Cm(4.750000476837158), Unit.Cm(0.7000001072883606));
            this.textBox17.Style.BackgroundColor = System.Drawing.Color.Black;
            this.textBox17.Style.Color = System.Drawing.Color.White;
            this.textBox17.Style.Font.Name = "Arial";
            this.textBox17.Style.Padding.Left = Unit.Point(5D);
            this.textBox17.Style.VerticalAlign = VerticalAlign.Middle;
            this.textBox17.Value = "Compliance";
            //
            // detail
            //
            this.detail.Height = Unit.Inch(4.370471954345703);
            this.detail.Items.AddRange(new ReportItemBase[]
            {
                this.textBox1,
                this.VMagCompatibilityTable,
                this.textBox27,
                this.TenMinVoltageUnbalanceReadingsSubReport,
                this.TenMinCurrentUnbalanceReadingsSubReport,
                this.TenMinRMSVoltageReadingsSubReport,
                this.VoltageUnbalanceSevenDayAssessmentSubReport,
                this.TenMinRMSSTotalSubReport,
                this.VoltageUnbalanceProfileSubReport
            });
            this.detail.KeepTogether = false;
            this.detail.Name = "detail";
            //
            // textBox1
            //
            this.textBox1.Location = new PointU(Unit.Cm(0.0002018610539380461), Unit.Cm(0.30000004172325134));
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new SizeU(Unit.Cm(18.999797821044922), Unit.Cm(1.5));
            this.textBox1.Style.TextAlign = HorizontalAlign.Justify;
            this.textBox1.Style.VerticalAlign = VerticalAlign.Middle;
            this.textBox1.Value = resources.GetString("textBox1.Value");
            //
            // VMagCompatibilityTable
            //
            this.VMagCompatibilityTable.Body.Columns.Add(new TableBodyColumn(Unit.Cm(4.749999046325684)));
            this.VMagCompatibilityTable.Body.Columns.Add(new TableBodyColumn(Unit.Cm(4.750001430511475)));
            this.VMagCompatibilityTable.Body.Columns.Add(new TableBodyColumn(Unit.Cm(4.750001430511475)));
            this.VMagCompatibilityTable.Body.Columns.Add(new TableBodyColumn(Unit.Cm(4.750001430511475)));
            this.VMagCompatibilityTable.Body.Rows.Add(new TableBodyRow(Unit.Cm(0.7000000476837158)));
            this.VMagCompatibilityTable.Body.SetCellContent(0, 0, this.textBox2);
            this.VMagCompatibilityTable.Body.SetCellContent(0, 2, this.textBox11);
            this.VMagCompatibilityTable.Body.SetCellContent(0, 3, this.textBox12);
            this.VMagCompatibilityTable.Body.SetCellContent(0, 1, this.textBox13);
            tableGroup1.Name = "tableGroup";
            tableGroup1.ReportItem = this.textBox14;
            tableGroup2.Name = "group";
            tableGroup2.ReportItem = this.textBox15;
            tableGroup3.Name = "tableGroup1";
            tableGroup3.ReportItem = this.textBox16;
            tableGroup4.Name = "tableGroup2";
            tableGroup4.ReportItem = this.textBox17;
            this.VMagCompatibilityTable.ColumnGroups.Add(tableGroup1);
            this.VMagCompatibilityTable.ColumnGroups.Add(tableGroup2);
            this.VMagCompatibilityTable.ColumnGroups.Add(tableGroup3);
            this.VMagCompatibilityTable.ColumnGroups.Add(tableGroup4);
            this.VMagCompatibilityTable.Items.AddRange(new ReportItemBase[]
            {
                this.textBox2,
                this.textBox11,
                this.textBox12,
                this.textBox13,
                this.textBox14,
                this.textBox15,
                this.textBox16,
                this.textBox17
            });
            this.VMagCompatibilityTable.Location = new PointU(Unit.Cm(0D), Unit.Cm(2.1000001430511475));
            this.VMagCompatibilityTable.Name = "VMagCompatibilityTable";
            this.VMagCompatibilityTable.NoDataStyle.Padding.Left = Unit.Point(2D);
            this.VMagCompatibilityTable.NoDataStyle.Padding.Right = Unit.Point(2D);
            tableGroup5.Groupings.Add(new Grouping(null));
            tableGroup5.Name = "detailTableGroup";
            this.VMagCompatibilityTable.RowGroups.Add(tableGroup5);
            this.VMagCompatibilityTable.Size = new SizeU(Unit.Cm(19D), Unit.Cm(1.399999976158142));
            this.VMagCompatibilityTable.Style.BorderStyle.Bottom = BorderType.Dashed;
            this.VMagCompatibilityTable.Style.BorderStyle.Default = BorderType.Dashed;
            this.VMagCompatibilityTable.Style.BorderStyle.Left = BorderType.Dashed;
            this.VMagCompatibilityTable.Style.BorderStyle.Right = BorderType.Dashed;
            this.VMagCompatibilityTable.Style.BorderStyle.Top = BorderType.Dashed;
            this.VMagCompatibilityTable.Style.BorderWidth.Default = Unit.Point(0.5D);
            this.VMagCompatibilityTable.Style.Font.Bold = false;
            this.VMagCompatibilityTable.Style.Font.Name = "Calibri";
            //
            // textBox2
            //
            this.textBox2.Name = "textBox2";
            this.textBox2.Size = new SizeU(Unit.Cm(4.749999046325684), Unit.Cm(0.699999988079071));
            this.textBox2.Style.BorderStyle.Default = BorderType.Dashed;
            this.textBox2.Style.BorderWidth.Bottom = Unit.Point(0.5D);
            this.textBox2.Style.BorderWidth.Default = Unit.Point(0.5D);
            this.textBox2.Style.Font.Name = "Arial";
            this.textBox2.Style.Padding.Left = Unit.Point(5D);
            this.textBox2.Style.VerticalAlign = VerticalAlign.Middle;
            this.textBox2.Value = "=Fields.CriteriaDescription";
            //
            // textBox11
            //
            this.textBox11.Format = "{0:0.0}";
            this.textBox11.Name = "textBox11";
            this.textBox11.Size = new SizeU(Unit.Cm(4.750000476837158), Unit.Cm(0.699999988079071));
            this.textBox11.Style.BackgroundColor = System.Drawing.Color.Empty;
            this.textBox11.Style.BorderStyle.Default = BorderType.Dashed;
            this.textBox11.Style.BorderWidth.Default = Unit.Point(0.5D);
            this.textBox11.Style.Font.Name = "Arial";
            this.textBox11.Style.Padding.Left = Unit.Point(5D);
            this.textBox11.Style.VerticalAlign = VerticalAlign.Middle;
            this.textBox11.Value = "=Fields.AssessedValue";
            //
            // textBox12
            //
            formattingRule1.Filters.Add(new Filter("=Fields.Result", FilterOperator.Equal, "Comply"));
            formattingRule1.Style.Color = System.Drawing.Color.Green;
            formattingRule2.Filters.Add(new Filter("=Fields.Result", FilterOperator.Equal, "Do not comply"));
            formattingRule2.Style.Color = System.Drawing.Color.Red;
            this.textBox12.ConditionalFormatting.AddRange(new FormattingRule[]
            {
                formattingRule1,
                formattingRule2
            });
            this.textBox12.Name = "textBox12";
            this.textBox12.Size = new SizeU(Unit.Cm(4.750000476837158), Unit.Cm(0.699999988079071));
            this.textBox12.Style.BorderStyle.Default = BorderType.Dashed;
            this.textBox12.Style.BorderWidth.Default = Unit.Point(0.5D);
            this.textBox12.Style.Font.Name = "Arial";
            this.textBox12.Style.Padding.Left = Unit.Point(5D);
            this.textBox12.Style.VerticalAlign = VerticalAlign.Middle;
            this.textBox12.Value = "=Fields.Result";
            //
            // textBox13
            //
            this.textBox13.Name = "textBox13";
            this.textBox13.Size = new SizeU(Unit.Cm(4.750000476837158), Unit.Cm(0.699999988079071));
            this.textBox13.Style.BorderStyle.Default = BorderType.Dashed;
            this.textBox13.Style.BorderWidth.Default = Unit.Point(0.5D);
            this.textBox13.Style.Font.Name = "Arial";
            this.textBox13.Style.Padding.Left = Unit.Point(5D);
            this.textBox13.Style.VerticalAlign = VerticalAlign.Middle;
            this.textBox13.StyleName = "";
            this.textBox13.Value = "=Fields.CriteriaValue";
            //
            // textBox27
            //
            this.textBox27.Location = new PointU(Unit.Cm(0D), Unit.Cm(3.8000001907348633));
            this.textBox27.Name = "textBox27";
            this.textBox27.Size = new SizeU(Unit.Cm(18.99979591369629), Unit.Cm(0.9999999403953552));
            this.textBox27.Style.BorderColor.Default = System.Drawing.Color.Empty;
            this.textBox27.Style.BorderStyle.Bottom = BorderType.Solid;
            this.textBox27.Style.BorderStyle.Default = BorderType.Solid;
            this.textBox27.Style.BorderStyle.Left = BorderType.Solid;
            this.textBox27.Style.BorderStyle.Right = BorderType.Solid;
            this.textBox27.Style.BorderStyle.Top = BorderType.Solid;
            this.textBox27.Style.BorderWidth.Bottom = Unit.Point(0D);
            this.textBox27.Style.BorderWidth.Default = Unit.Point(0D);
            this.textBox27.Style.BorderWidth.Left = Unit.Point(0D);
            this.textBox27.Style.BorderWidth.Right = Unit.Point(0D);
            this.textBox27.Style.BorderWidth.Top = Unit.Point(0D);
            this.textBox27.Style.Font.Bold = true;
            this.textBox27.Style.Font.Size = Unit.Point(14D);
            this.textBox27.Style.Font.Underline = false;
            this.textBox27.Style.LineColor = System.Drawing.Color.Empty;
            this.textBox27.Style.LineWidth = Unit.Point(0D);
            this.textBox27.Style.Padding.Right = Unit.Point(0D);
            this.textBox27.Style.VerticalAlign = VerticalAlign.Middle;
            this.textBox27.Value = "NRS048-2:2007 Voltage Unbalance Assessment Trends";
            //
            // TenMinVoltageUnbalanceReadingsSubReport
            //
            this.TenMinVoltageUnbalanceReadingsSubReport.Location = new PointU(Unit.Cm(0D), Unit.Cm(6.100200653076172));
            this.TenMinVoltageUnbalanceReadingsSubReport.Name = "TenMinVoltageUnbalanceReadingsSubReport";
            instanceReportSource1.ReportDocument = null;
            this.TenMinVoltageUnbalanceReadingsSubReport.ReportSource = instanceReportSource1;
            this.TenMinVoltageUnbalanceReadingsSubReport.Size = new SizeU(Unit.Cm(18.99979591369629), Unit.Cm(1.0000004768371582));
            //
            // TenMinCurrentUnbalanceReadingsSubReport
            //
            this.TenMinCurrentUnbalanceReadingsSubReport.Bindings.Add(new Binding("Visible", "= Osprey.Light.Reports.Tasks.ReportTask.IsCurrentSubReportVisible()"));
            this.TenMinCurrentUnbalanceReadingsSubReport.Location = new PointU(Unit.Cm(0D), Unit.Cm(7.100401401519775));
            this.TenMinCurrentUnbalanceReadingsSubReport.Name = "TenMinCurrentUnbalanceReadingsSubReport";
            instanceReportSource2.ReportDocument = null;
            this.TenMinCurrentUnbalanceReadingsSubReport.ReportSource = instanceReportSource2;
            this.TenMinCurrentUnbalanceReadingsSubReport.Size = new SizeU(Unit.Cm(18.99979591369629), Unit.Cm(1.0000004768371582));
            //
            // TenMinRMSVoltageReadingsSubReport
            //
            this.TenMinRMSVoltageReadingsSubReport.Location = new PointU(Unit.Cm(0D), Unit.Cm(8.100602149963379));
            this.TenMinRMSVoltageReadingsSubReport.Name = "TenMinRMSVoltageReadingsSubReport";
            instanceReportSource3.ReportDocument = null;
            this.TenMinRMSVoltageReadingsSubReport.ReportSource = instanceReportSource3;
            this.TenMinRMSVoltageReadingsSubReport.Size = new SizeU(Unit.Cm(18.99979591369629), Unit.Cm(1.0000004768371582));
            //
            // VoltageUnbalanceSevenDayAssessmentSubReport
            //
            this.VoltageUnbalanceSevenDayAssessmentSubReport.Location = new PointU(Unit.Cm(0D), Unit.Cm(5.100000381469727));
            this.VoltageUnbalanceSevenDayAssessmentSubReport.Name = "VoltageUnbalanceSevenDayAssessmentSubReport";
            instanceReportSource4.ReportDocument = null;
            this.VoltageUnbalanceSevenDayAssessmentSubReport.ReportSource = instanceReportSource4;
            this.VoltageUnbalanceSevenDayAssessmentSubReport.Size = new SizeU(Unit.Cm(18.99979591369629), Unit.Cm(1.0000004768371582));
            //
            // TenMinRMSSTotalSubReport
            //
            this.TenMinRMSSTotalSubReport.Bindings.Add(new Binding("Visible", "= Osprey.Light.Reports.Tasks.ReportTask.IsCurrentSubReportVisible()"));
            this.TenMinRMSSTotalSubReport.Location = new PointU(Unit.Cm(0D), Unit.Cm(9.100802421569824));
            this.TenMinRMSSTotalSubReport.Name = "TenMinRMSSTotalSubReport";
            this.TenMinRMSSTotalSubReport.Size = new SizeU(Unit.Cm(18.999792098999023), Unit.Cm(0.9999982118606567));
            //
            // VoltageUnbalanceProfileSubReport
            //
            this.VoltageUnbalanceProfileSubReport.Location = new PointU(Unit.Cm(0D), Unit.Cm(10.101000785827637));
            this.VoltageUnbalanceProfileSubReport.Name = "VoltageUnbalanceProfileSubReport";
            this.VoltageUnbalanceProfileSubReport.Size = new SizeU(Unit.Cm(18.999792098999023), Unit.Cm(0.9999982118606567));
            //
            // VoltageUnbalanceAssessmentSubReport
            //
            this.Items.AddRange(new ReportItemBase[]
            {
                this.detail
            });
            this.Name = "VoltageTHDAssessmentSubReport";
            this.PageSettings.Margins = new MarginsU(Unit.Mm(10D), Unit.Mm(10D), Unit.Mm(10D), Unit.Mm(10D));
            this.PageSettings.PaperKind = PaperKind.A4;
            styleRule1.Selectors.AddRange(new ISelector[]
            {
                new TypeSelector(typeof(TextItemBase)),
                new TypeSelector(typeof(HtmlTextBox))
            });
            styleRule1.Style.Padding.Left = Unit.Point(2D);
            styleRule1.Style.Padding.Right = Unit.Point(2D);
            this.StyleSheet.AddRange(new StyleRule[]
            {
                styleRule1
            });
            this.Width = Unit.Cm(19D);
            ((System.ComponentModel.ISupportInitialize)this).EndInit();
        }
    }
}
