/*
 * Defines a Telerik report for an A4 portrait page with 10 mm margins. Its single detail section
 * stacks a title, a three-column summary table, a list heading and a three-column detail table.
 * The tables read Category, NumberOfEvents and TotalDuration, or StartDate, Duration and Category,
 * from whatever data the public members are given.
 */
namespace Osprey.Light.Reports.Layouts.Generic
{
    using Telerik.Reporting;
    using Telerik.Reporting.Drawing;

    /// <summary>
    /// Sub report per interruption type
    /// </summary>
    public class InterruptionAssessmentSubReport : Telerik.Reporting.Report
    {
        /// <summary>
        /// Layout and bindings are built only in InitializeComponent; the constructor must keep
        /// calling it before any field is used, or every field stays null.
        /// </summary>
        private Telerik.Reporting.DetailSection detail;
        /// <summary>
        /// Public so a parent report can bind its DataSource per interruption type; the summary
        /// table starts with a null DataSource and renders no rows until one is set.
        /// </summary>
        public Telerik.Reporting.Table InterruptionEventsDetailTable;
        /// <summary>
        /// Starts as an empty string, so the title shows nothing until a caller sets its Value.
        /// </summary>
        public Telerik.Reporting.TextBox InterruptionAssessmentTitleTextBox;
        /// <summary>
        /// Placed at 3 cm, between the summary table at 1.3 cm and the detail table at 4.3 cm.
        /// </summary>
        public Telerik.Reporting.TextBox InterruptionsListTextBox;
        /// <summary>
        /// Header and body cells for the two tables, three of each per table.
        /// </summary>
        private TextBox textBox1;
        private TextBox textBox10;
        private TextBox textBox11;
        private TextBox textBox12;
        private TextBox textBox2;
        private TextBox textBox3;
        private TextBox textBox4;
        private TextBox textBox5;
        private TextBox textBox6;
        private TextBox textBox7;
        private TextBox textBox8;
        private TextBox textBox9;
        /// <summary>
        /// Three columns of about 6.333 cm fill the 19 cm report width.
        /// </summary>
        public Table InterruptionEventsSummaryTable;

        public InterruptionAssessmentSubReport()
        {
            this.InitializeComponent();
        }

        #region Component Designer generated code
        /// <summary>
        /// Required method for telerik Reporting designer support - 
        /// do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            TableGroup tableGroup1 = new TableGroup();
            TableGroup tableGroup2 = new TableGroup();
            TableGroup tableGroup3 = new TableGroup();
            TableGroup tableGroup4 = new TableGroup();
            TableGroup tableGroup5 = new TableGroup();
            TableGroup tableGroup6 = new TableGroup();
            TableGroup tableGroup7 = new TableGroup();
            TableGroup tableGroup8 = new TableGroup();
            StyleRule styleRule1 = new StyleRule();
            this.textBox10 = new TextBox();
            this.textBox11 = new TextBox();
            this.textBox12 = new TextBox();
            this.textBox5 = new TextBox();
            this.textBox6 = new TextBox();
            this.textBox7 = new TextBox();
            this.detail = new DetailSection();
            this.InterruptionAssessmentTitleTextBox = new TextBox();
            this.InterruptionEventsSummaryTable = new Table();
            this.textBox3 = new TextBox();
            this.textBox8 = new TextBox();
            this.textBox9 = new TextBox();
            this.InterruptionsListTextBox = new TextBox();
            this.InterruptionEventsDetailTable = new Table();
            this.textBox1 = new TextBox();
            this.textBox2 = new TextBox();
            this.textBox4 = new TextBox();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            // 
            // textBox10
            // 
            this.textBox10.Name = "textBox10";
            this.textBox10.Size = new Telerik.Reporting.Drawing.SizeU(Unit.Cm(6.3329997062683105D), Unit.Cm(0.70000004768371582D));
            this.textBox10.Style.BackgroundColor = System.Drawing.Color.Black;
            this.textBox10.Style.Color = System.Drawing.Color.White;
            this.textBox10.Style.Font.Bold = true;
            this.textBox10.Style.Padding.Left = Unit.Point(5D);
            this.textBox10.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            this.textBox10.Style.Visible = true;
            this.textBox10.StyleName = "Normal.TableHeader";
            this.textBox10.Value = "Category";
            // 
            // textBox11
            // 
            this.textBox11.Name = "textBox11";
            this.textBox11.Size = new Telerik.Reporting.Drawing.SizeU(Unit.Cm(6.3329997062683105D), Unit.Cm(0.70000004768371582D));
            this.textBox11.Style.BackgroundColor = System.Drawing.Color.Black;
            this.textBox11.Style.Color = System.Drawing.Color.White;
            this.textBox11.Style.Font.Bold = true;
            this.textBox11.Style.Padding.Left = Unit.Point(5D);
            this.textBox11.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            this.textBox11.StyleName = "Normal.TableHeader";
            this.textBox11.Value = "Number of Events";
            // 
            // textBox12
            // 
            this.textBox12.Name = "textBox12";
            this.textBox12.Size = new Telerik.Reporting.Drawing.SizeU(Unit.Cm(6.3329997062683105D), Unit.Cm(0.70000004768371582D));
            this.textBox12.Style.BackgroundColor = System.Drawing.Color.Black;
            this.textBox12.Style.Color = System.Drawing.Color.White;
            this.textBox12.Style.Font.Bold = true;
            this.textBox12.Style.Padding.Left = Unit.Point(5D);
            this.textBox12.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            this.textBox12.Style.Visible = true;
            this.textBox12.StyleName = "Normal.TableHeader";
            this.textBox12.Value = "Total Duration";
            // 
            // textBox5
            // 
            this.textBox5.Name = "textBox5";
            this.textBox5.Size = new Telerik.Reporting.Drawing.SizeU(Unit.Cm(6.3329997062683105D), Unit.Cm(0.70000004768371582D));
            this.textBox5.Style.BackgroundColor = System.Drawing.Color.Black;
            this.textBox5.Style.Color = System.Drawing.Color.White;
            this.textBox5.Style.Font.Bold = true;
            this.textBox5.Style.Padding.Left = Unit.Point(5D);
            this.textBox5.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            this.textBox5.Style.Visible = true;
            this.textBox5.StyleName = "Normal.TableHeader";
            this.textBox5.Value = "Start Date";
            // 
            // textBox6
            // 
            this.textBox6.Name = "textBox6";
            this.textBox6.Size = new Telerik.Reporting.Drawing.SizeU(Unit.Cm(6.3329997062683105D), Unit.Cm(0.70000004768371582D));
            this.textBox6.Style.BackgroundColor = System.Drawing.Color.Black;
            this.textBox6.Style.Color = System.Drawing.Color.White;
            this.textBox6.Style.Font.Bold = true;
            this.textBox6.Style.Padding.Left = Unit.Point(5D);
            this.textBox6.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            this.textBox6.StyleName = "Normal.TableHeader";
            this.textBox6.Value = "Duration (s)";
            // 
            // textBox7
            // 
            this.textBox7.Name = "textBox7";
            this.textBox7.Size = new Telerik.Reporting.Drawing.SizeU(Unit.Cm(6.3329997062683105D), Unit.Cm(0.70000004768371582D));
            this.textBox7.Style.BackgroundColor = System.Drawing.Color.Black;
            this.textBox7.Style.Color = System.Drawing.Color.White;
            this.textBox7.Style.Font.Bold = true;
            this.textBox7.Style.Padding.Left = Unit.Point(5D);
            this.textBox7.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            this.textBox7.Style.Visible = true;
            this.textBox7.StyleName = "Normal.TableHeader";
            this.textBox7.Value = "Category";
            // 
            // detail
            // 
            this.detail.Height = Telerik.Reporting.Drawing.Unit.Inch(2.2440943717956543D);
            this.detail.Items.AddRange(new Telerik.Reporting.ReportItemBase[] {
            this.InterruptionAssessmentTitleTextBox,
            this.InterruptionEventsSummaryTable,
            this.InterruptionsListTextBox,
            this.InterruptionEventsDetailTable});
            this.detail.KeepTogether = false;
            this.detail.Name = "detail";
            // 
            // InterruptionAssessmentTitleTextBox
            // 
            this.InterruptionAssessmentTitleTextBox.Location = new Telerik.Reporting.Drawing.PointU(Unit.Cm(0D), Unit.Cm(0D));
            this.InterruptionAssessmentTitleTextBox.Name = "InterruptionAssessmentTitleTextBox";
            this.InterruptionAssessmentTitleTextBox.Size = new Telerik.Reporting.Drawing.SizeU(Unit.Cm(18.999795913696289D),
                        Unit.Cm(0.99999994039535522D));
            this.InterruptionAssessmentTitleTextBox.Style.BorderColor.Default = System.Drawing.Color.Empty;
            this.InterruptionAssessmentTitleTextBox.Style.BorderStyle.Bottom = Telerik.Reporting.Drawing.BorderType.Solid;
            this.InterruptionAssessmentTitleTextBox.Style.BorderStyle.Default = Telerik.Reporting.Drawing.BorderType.Solid;
            this.InterruptionAssessmentTitleTextBox.Style.BorderStyle.Left = Telerik.Reporting.Drawing.BorderType.Solid;
            this.InterruptionAssessmentTitleTextBox.Style.BorderStyle.Right = Telerik.Reporting.Drawing.BorderType.Solid;
            this.InterruptionAssessmentTitleTextBox.Style.BorderStyle.Top = Telerik.Reporting.Drawing.BorderType.Solid;
            this.InterruptionAssessmentTitleTextBox.Style.BorderWidth.Bottom = Unit.Point(0D);
            this.InterruptionAssessmentTitleTextBox.Style.BorderWidth.Default = Unit.Point(0D);
            this.InterruptionAssessmentTitleTextBox.Style.BorderWidth.Left = Unit.Point(0D);
            this.InterruptionAssessmentTitleTextBox.Style.BorderWidth.Right = Unit.Point(0D);
            this.InterruptionAssessmentTitleTextBox.Style.BorderWidth.Top = Unit.Point(0D);
            this.InterruptionAssessmentTitleTextBox.Style.Font.Bold = true;
            this.InterruptionAssessmentTitleTextBox.Style.Font.Size = Unit.Point(20D);
            this.InterruptionAssessmentTitleTextBox.Style.Font.Underline = false;
            this.InterruptionAssessmentTitleTextBox.Style.LineColor = System.Drawing.Color.Empty;
            this.InterruptionAssessmentTitleTextBox.Style.LineWidth = Unit.Point(0D);
            this.InterruptionAssessmentTitleTextBox.Style.Padding.Right = Unit.Point(0D);
            this.InterruptionAssessmentTitleTextBox.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            this.InterruptionAssessmentTitleTextBox.Value = "";
            // 
            // InterruptionEventsSummaryTable
            // 
            this.InterruptionEventsSummaryTable.Body.Columns.Add(new TableBodyColumn(Telerik.Reporting.Drawing.Unit.Cm(6.3329982757568359D)));
            this.InterruptionEventsSummaryTable.Body.Columns.Add(new TableBodyColumn(Telerik.Reporting.Drawing.Unit.Cm(6.3330001831054687D)));
            this.InterruptionEventsSummaryTable.Body.Columns.Add(new TableBodyColumn(Telerik.Reporting.Drawing.Unit.Cm(6.3330001831054687D)));
            this.InterruptionEventsSummaryTable.Body.Rows.Add(new TableBodyRow(Telerik.Reporting.Drawing.Unit.Cm(0.70000022649765015D)));
            this.InterruptionEventsSummaryTable.Body.SetCellContent(0, 0, this.textBox3);
            this.InterruptionEventsSummaryTable.Body.SetCellContent(0, 1, this.textBox8);
            this.InterruptionEventsSummaryTable.Body.SetCellContent(0, 2, this.textBox9);
            tableGroup1.ReportItem = this.textBox10;
            tableGroup2.ReportItem = this.textBox11;
            tableGroup3.Name = "group";
            tableGroup3.ReportItem = this.textBox12;
            this.InterruptionEventsSummaryTable.ColumnGroups.Add(tableGroup1);
            this.InterruptionEventsSummaryTable.ColumnGroups.Add(tableGroup2);
            this.InterruptionEventsSummaryTable.ColumnGroups.Add(tableGroup3);
            this.InterruptionEventsSummaryTable.DataSource = null;
            this.InterruptionEventsSummaryTable.Items.AddRange(new Telerik.Reporting.ReportItemBase[] {
            this.textBox3,
            this.textBox8,
            this.textBox9,
            this.textBox10,
            this.textBox11,
            this.textBox12});
            this.InterruptionEventsSummaryTable.Location = new Telerik.Reporting.Drawing.PointU(Unit.Cm(0D), Unit.Cm(1.2999999523162842D));
            this.InterruptionEventsSummaryTable.Name = "InterruptionEventsSummaryTable";
            tableGroup4.Groupings.Add(new Grouping(null));
            tableGroup4.Name = "Detail";
            this.InterruptionEventsSummaryTable.RowGroups.Add(tableGroup4);
            this.InterruptionEventsSummaryTable.Size = new Telerik.Reporting.Drawing.SizeU(Unit.Cm(18.998998641967773D), Unit.Cm(1.4000002145767212D));
            this.InterruptionEventsSummaryTable.Style.BorderStyle.Default = Telerik.Reporting.Drawing.BorderType.Dashed;
            this.InterruptionEventsSummaryTable.Style.BorderWidth.Default = Unit.Point(0.5D);
            this.InterruptionEventsSummaryTable.Style.Visible = true;
            this.InterruptionEventsSummaryTable.StyleName = "Normal.TableNormal";
            // 
            // textBox3
            // 
            this.textBox3.Name = "textBox3";
            this.textBox3.Size = new Telerik.Reporting.Drawing.SizeU(Unit.Cm(6.3329997062683105D), Unit.Cm(0.70000016689300537D));
            this.textBox3.Style.BorderStyle.Default = Telerik.Reporting.Drawing.BorderType.Dashed;
            this.textBox3.Style.BorderWidth.Default = Unit.Point(0.5D);
            this.textBox3.Style.Padding.Left = Unit.Cm(0.20000000298023224D);
            this.textBox3.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            this.textBox3.StyleName = "Normal.TableBody";
            this.textBox3.Value = "= Fields.Category";
            // 
            // textBox8
            // 
            this.textBox8.Name = "textBox8";
            this.textBox8.Size = new Telerik.Reporting.Drawing.SizeU(Unit.Cm(6.3329997062683105D), Unit.Cm(0.70000022649765015D));
            this.textBox8.Style.BorderStyle.Default = Telerik.Reporting.Drawing.BorderType.Dashed;
            this.textBox8.Style.BorderWidth.Default = Unit.Point(0.5D);
            this.textBox8.Style.Padding.Left = Unit.Cm(0.20000000298023224D);
            this.textBox8.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            this.textBox8.StyleName = "Normal.TableBody";
            this.textBox8.Value = "= Fields.NumberOfEvents";
            // 
            // textBox9
            // 
            this.textBox9.Format = "{0}";
            this.textBox9.Name = "textBox9";
            this.textBox9.Size = new Telerik.Reporting.Drawing.SizeU(Unit.Cm(6.3329997062683105D), Unit.Cm(0.70000022649765015D));
            this.textBox9.Style.BorderStyle.Default = Telerik.Reporting.Drawing.BorderType.Dashed;
            this.textBox9.Style.BorderWidth.Default = Unit.Point(0.5D);
            this.textBox9.Style.Padding.Left = Unit.Cm(0.20000000298023224D);
            this.textBox9.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            this.textBox9.Style.Visible = true;
            this.textBox9.StyleName = "Normal.TableBody";
            this.textBox9.Value = "= Fields.TotalDuration";
            // 
            // InterruptionsListTextBox
            // 
            this.InterruptionsListTextBox.Location = new Telerik.Reporting.Drawing.PointU(Unit.Cm(0D), Unit.Cm(3D));
            this.InterruptionsListTextBox.Name = "InterruptionsListTextBox";
            this.InterruptionsListTextBox.Size = new Telerik.Reporting.Drawing.SizeU(Unit.Cm(18.999795913696289D),
                        Unit.Cm(0.99999994039535522D));
            this.InterruptionsListTextBox.Style.BorderColor.Default = System.Drawing.Color.Empty;
            this.InterruptionsListTextBox.Style.BorderStyle.Bottom = Telerik.Reporting.Drawing.BorderType.Solid;
            this.InterruptionsListTextBox.Style.BorderStyle.Default = Telerik.Reporting.Drawing.BorderType.Solid;
            this.InterruptionsListTextBox.Style.BorderStyle.Left = Telerik.Reporting.Drawing.BorderType.Solid;
            this.InterruptionsListTextBox.Style.BorderStyle.Right = Telerik.Reporting.Drawing.BorderType.Solid;
            this.InterruptionsListTextBox.Style.BorderStyle.Top = Telerik.Reporting.Drawing.BorderType.Solid;
            this.InterruptionsListTextBox.Style.BorderWidth.Bottom = Unit.Point(0D);
            this.InterruptionsListTextBox.Style.BorderWidth.Default = Unit.Point(0D);
            this.InterruptionsListTextBox.Style.BorderWidth.Left = Unit.Point(0D);
            this.InterruptionsListTextBox.Style.BorderWidth.Right = Unit.Point(0D);
            this.InterruptionsListTextBox.Style.BorderWidth.Top = Unit.Point(0D);
            this.InterruptionsListTextBox.Style.Font.Bold = true;
            this.InterruptionsListTextBox.Style.Font.Size = Unit.Point(14D);
            this.InterruptionsListTextBox.Style.Font.Underline = false;
            this.InterruptionsListTextBox.Style.LineColor = System.Drawing.Color.Empty;
            this.InterruptionsListTextBox.Style.LineWidth = Unit.Point(0D);
            this.InterruptionsListTextBox.Style.Padding.Right = Unit.Point(0D);
            this.InterruptionsListTextBox.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            this.InterruptionsListTextBox.Value = "";
            // 
            // InterruptionEventsDetailTable
            // 
            this.InterruptionEventsDetailTable.Body.Columns.Add(new TableBodyColumn(Telerik.Reporting.Drawing.Unit.Cm(6.3329987525939941D)));
            this.InterruptionEventsDetailTable.Body.Columns.Add(new TableBodyColumn(Telerik.Reporting.Drawing.Unit.Cm(6.3329997062683105D)));
            this.InterruptionEventsDetailTable.Body.Columns.Add(new TableBodyColumn(Telerik.Reporting.Drawing.Unit.Cm(6.3329997062683105D)));
            this.InterruptionEventsDetailTable.Body.Rows.Add(new TableBodyRow(Telerik.Reporting.Drawing.Unit.Cm(0.70000022649765015D)));
            this.InterruptionEventsDetailTable.Body.SetCellContent(0, 0, this.textBox1);
            this.InterruptionEventsDetailTable.Body.SetCellContent(0, 1, this.textBox2);
            this.InterruptionEventsDetailTable.Body.SetCellContent(0, 2, this.textBox4);
            tableGroup5.ReportItem = this.textBox5;
            tableGroup6.ReportItem = this.textBox6;
            tableGroup7.Name = "group";
            tableGroup7.ReportItem = this.textBox7;
            this.InterruptionEventsDetailTable.ColumnGroups.Add(tableGroup5);
            this.InterruptionEventsDetailTable.ColumnGroups.Add(tableGroup6);
            this.InterruptionEventsDetailTable.ColumnGroups.Add(tableGroup7);
            this.InterruptionEventsDetailTable.Items.AddRange(new Telerik.Reporting.ReportItemBase[] {
            this.textBox1,
            this.textBox2,
            this.textBox4,
            this.textBox5,
            this.textBox6,
            this.textBox7});
            this.InterruptionEventsDetailTable.Location = new Telerik.Reporting.Drawing.PointU(Unit.Cm(0D), Unit.Cm(4.2999997138977051D));
            this.InterruptionEventsDetailTable.Name = "InterruptionEventsDetailTable";
            tableGroup8.Groupings.Add(new Grouping(null));
            tableGroup8.Name = "Detail";
            this.InterruptionEventsDetailTable.RowGroups.Add(tableGroup8);
            this.InterruptionEventsDetailTable.Size = new Telerik.Reporting.Drawing.SizeU(Unit.Cm(18.998998641967773D), Unit.Cm(1.4000002145767212D));
            this.InterruptionEventsDetailTable.Style.BorderStyle.Default = Telerik.Reporting.Drawing.BorderType.Dashed;
            this.InterruptionEventsDetailTable.Style.BorderWidth.Default = Unit.Point(0.5D);
            this.InterruptionEventsDetailTable.Style.Visible = true;
            this.InterruptionEventsDetailTable.StyleName = "Normal.TableNormal";
            // 
            // textBox1
            // 
            this.textBox1.Format = "{0:yyyy-MM-dd HH:mm:ss}";
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new Telerik.Reporting.Drawing.SizeU(Unit.Cm(6.3329997062683105D), Unit.Cm(0.70000016689300537D));
            this.textBox1.Style.BorderStyle.Default = Telerik.Reporting.Drawing.BorderType.Dashed;
            this.textBox1.Style.BorderWidth.Default = Unit.Point(0.5D);
            this.textBox1.Style.Padding.Left = Unit.Cm(0.20000000298023224D);
            this.textBox1.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            this.textBox1.StyleName = "Normal.TableBody";
            this.textBox1.Value = "= Fields.StartDate";
            // 
            // textBox2
            // 
            this.textBox2.Format = "{0:0.###}";
            this.textBox2.Name = "textBox2";
            this.textBox2.Size = new Telerik.Reporting.Drawing.SizeU(Unit.Cm(6.3329997062683105D), Unit.Cm(0.70000022649765015D));
            this.textBox2.Style.BorderStyle.Default = Telerik.Reporting.Drawing.BorderType.Dashed;
            this.textBox2.Style.BorderWidth.Default = Unit.Point(0.5D);
            this.textBox2.Style.Padding.Left = Unit.Cm(0.20000000298023224D);
            this.textBox2.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            this.textBox2.StyleName = "Normal.TableBody";
            this.textBox2.Value = "= Fields.Duration";
            // 
            // textBox4
            // 
            this.textBox4.Format = "{0:yyyy-MM-dd HH:mm:ss}";
            this.textBox4.Name = "textBox4";
            this.textBox4.Size = new Telerik.Reporting.Drawing.SizeU(Unit.Cm(6.3329997062683105D), Unit.Cm(0.70000022649765015D));
            this.textBox4.Style.BorderStyle.Default = Telerik.Reporting.Drawing.BorderType.Dashed;
            this.textBox4.Style.BorderWidth.Default = Unit.Point(0.5D);
            this.textBox4.Style.Padding.Left = Unit.Cm(0.20000000298023224D);
            this.textBox4.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            this.textBox4.Style.Visible = true;
            this.textBox4.StyleName = "Normal.TableBody";
            this.textBox4.Value = "= Fields.Category";
            // 
            // InterruptionAssessmentSubReport
            // 
            this.Items.AddRange(new Telerik.Reporting.ReportItemBase[] {
            this.detail});
            this.Name = "InterruptionAssessmentSubReport";
            this.PageSettings.Landscape = false;
            this.PageSettings.Margins = new Telerik.Reporting.Drawing.MarginsU(Unit.Mm(10D), Unit.Mm(10D), Unit.Mm(10D),
                        Unit.Mm(10D));
            this.PageSettings.PaperKind = System.Drawing.Printing.PaperKind.A4;
            styleRule1.Selectors.AddRange(new Telerik.Reporting.Drawing.ISelector[] {
            new Telerik.Reporting.Drawing.TypeSelector(typeof(Telerik.Reporting.TextItemBase)),
            new Telerik.Reporting.Drawing.TypeSelector(typeof(Telerik.Reporting.HtmlTextBox))});
            styleRule1.Style.Padding.Left = Unit.Point(2D);
            styleRule1.Style.Padding.Right = Unit.Point(2D);
            this.StyleSheet.AddRange(new Telerik.Reporting.Drawing.StyleRule[] {
            styleRule1});
            this.Width = Unit.Cm(19D);
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();

        }
        #endregion
    }
}
