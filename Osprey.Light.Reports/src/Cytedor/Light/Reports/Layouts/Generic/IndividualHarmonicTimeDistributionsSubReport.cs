/*
 * Builds a Telerik sub-report with a fixed heading followed by a list that repeats one row per
 * data item. Each row's two graphs take their data source and title text from static ReportTask
 * expressions called with that row's HarmonicNumber. The constructor must run InitializeComponent
 * before the report is used.
 */
using System.ComponentModel;
using System.Drawing;
using Telerik.Reporting;
using Telerik.Reporting.Drawing;

namespace Osprey.Light.Reports.Layouts.Generic
{
    /// <summary>
    /// Repeats one 19 cm panel per harmonic number: the hour-of-day chart (0 to 23, 12.7 cm) sits
    /// beside the day-of-week chart (1 to 7, 6.3 cm), so 12.7 + 6.3 fills the 19 cm width exactly.
    /// </summary>
    public class IndividualHarmonicTimeDistributionsSubReport : Telerik.Reporting.Report
    {
        /// <summary>
        /// The heading is 1 cm tall and the list starts at 1.3 cm. 1.3 + 6.3 gives 7.6 cm, which is
        /// the 2.992-inch section height.
        /// </summary>
        private DetailSection detail;
        /// <summary>
        /// The X scale is fixed at 0 to 23 with a step of 1, so each hour gets a label.
        /// </summary>
        public Telerik.Reporting.Graph HourOfTheDayGraph;
        public CartesianCoordinateSystem CartesianCoordinateSystem;
        public GraphAxis XAxis;
        public GraphAxis YAxis;
        /// <summary>
        /// The X scale runs from 1 to 7 with no step set, and this graph's title sits at the
        /// bottom.
        /// </summary>
        public Telerik.Reporting.Graph DayOfTheWeekGraph;
        public CartesianCoordinateSystem cartesianCoordinateSystem1;
        public GraphAxis graphAxis1;
        public GraphAxis graphAxis2;
        private Panel panel1;
        /// <summary>
        /// Each row's HarmonicNumber field is passed to ReportTask to fetch that row's chart data
        /// and titles.
        /// </summary>
        public List IndividualHarmonicList;
        /// <summary>
        /// Bold 14-point heading text that spans the full 19 cm width.
        /// </summary>
        private TextBox textBox27;

        /// <summary>
        /// Default constructor
        /// </summary>
        public IndividualHarmonicTimeDistributionsSubReport()
        {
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
        private void InitializeComponent()
        {
            TableGroup tableGroup1 = new TableGroup();
            TableGroup tableGroup2 = new TableGroup();
            TableGroup tableGroup3 = new TableGroup();
            Telerik.Reporting.Drawing.StyleRule styleRule1 = new Telerik.Reporting.Drawing.StyleRule();
            GraphGroup graphGroup1 = new GraphGroup();
            GraphTitle graphTitle1 = new GraphTitle();
            NumericalScale numericalScale1 = new NumericalScale();
            NumericalScale numericalScale2 = new NumericalScale();
            GraphGroup graphGroup2 = new GraphGroup();
            GraphTitle graphTitle2 = new GraphTitle();
            NumericalScale numericalScale3 = new NumericalScale();
            NumericalScale numericalScale4 = new NumericalScale();
            this.detail = new Telerik.Reporting.DetailSection();
            this.IndividualHarmonicList = new List();
            this.panel1 = new Telerik.Reporting.Panel();
            this.HourOfTheDayGraph = new Telerik.Reporting.Graph();
            this.CartesianCoordinateSystem = new CartesianCoordinateSystem();
            this.XAxis = new GraphAxis();
            this.YAxis = new GraphAxis();
            this.DayOfTheWeekGraph = new Telerik.Reporting.Graph();
            this.cartesianCoordinateSystem1 = new CartesianCoordinateSystem();
            this.graphAxis1 = new GraphAxis();
            this.graphAxis2 = new GraphAxis();
            this.textBox27 = new Telerik.Reporting.TextBox();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            // 
            // detail
            // 
            this.detail.Height = Telerik.Reporting.Drawing.Unit.Inch(2.992126226425171D);
            this.detail.Items.AddRange(new Telerik.Reporting.ReportItemBase[] {
            this.IndividualHarmonicList,
            this.textBox27});
            this.detail.Name = "detail";
            ((Telerik.Reporting.Table)(this.IndividualHarmonicList)).Body.Columns.Add(new TableBodyColumn(Telerik.Reporting.Drawing.Unit.Cm(19D)));
            ((Telerik.Reporting.Table)(this.IndividualHarmonicList)).Body.Rows.Add(new TableBodyRow(Telerik.Reporting.Drawing.Unit.Cm(6.3000001907348633D)));
            ((Telerik.Reporting.Table)(this.IndividualHarmonicList)).Body.SetCellContent(0, 0, this.panel1);
            tableGroup1.Name = "ColumnGroup";
            ((Telerik.Reporting.Table)(this.IndividualHarmonicList)).ColumnGroups.Add(tableGroup1);
            this.IndividualHarmonicList.Items.AddRange(new Telerik.Reporting.ReportItemBase[] {
            this.panel1});
            this.IndividualHarmonicList.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(0D), Telerik.Reporting.Drawing.Unit.Cm(1.2999999523162842D));
            this.IndividualHarmonicList.Name = "IndividualHarmonicList";
            tableGroup3.Name = "group";
            tableGroup2.ChildGroups.Add(tableGroup3);
            tableGroup2.Groupings.Add(new Telerik.Reporting.Grouping(null));
            tableGroup2.Name = "DetailGroup";
            ((Telerik.Reporting.Table)(this.IndividualHarmonicList)).RowGroups.Add(tableGroup2);
            ((Telerik.Reporting.Table)(this.IndividualHarmonicList)).Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(19D), Telerik.Reporting.Drawing.Unit.Cm(6.3000001907348633D));
            // 
            // panel1
            // 
            this.panel1.Items.AddRange(new Telerik.Reporting.ReportItemBase[] {
            this.HourOfTheDayGraph,
            this.DayOfTheWeekGraph});
            this.panel1.Name = "panel1";
            this.panel1.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(19D), Telerik.Reporting.Drawing.Unit.Cm(6.3000001907348633D));
            // 
            // HourOfTheDayGraph
            // 
            this.HourOfTheDayGraph.Bindings.Add(new Binding("DataSource", "= Osprey.Light.Reports.Tasks.ReportTask.BindHourOfTheDayGraph(Fields.Harmon" +
                        "icNumber)"));
            this.HourOfTheDayGraph.CoordinateSystems.Add(this.CartesianCoordinateSystem);
            this.HourOfTheDayGraph.DataSource = null;
            this.HourOfTheDayGraph.Legend.Style.LineColor = System.Drawing.Color.LightGray;
            this.HourOfTheDayGraph.Legend.Style.LineWidth = Telerik.Reporting.Drawing.Unit.Cm(0D);
            this.HourOfTheDayGraph.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(0.0001000221527647227D), Telerik.Reporting.Drawing.Unit.Cm(0D));
            this.HourOfTheDayGraph.Name = "HourOfTheDayGraph";
            this.HourOfTheDayGraph.PlotAreaStyle.BackgroundColor = System.Drawing.Color.Empty;
            this.HourOfTheDayGraph.PlotAreaStyle.LineColor = System.Drawing.Color.LightGray;
            this.HourOfTheDayGraph.PlotAreaStyle.LineWidth = Telerik.Reporting.Drawing.Unit.Cm(0D);
            graphGroup1.Name = "seriesGroup";
            this.HourOfTheDayGraph.SeriesGroups.Add(graphGroup1);
            this.HourOfTheDayGraph.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(12.699699401855469D), Telerik.Reporting.Drawing.Unit.Cm(6D));
            this.HourOfTheDayGraph.Style.Padding.Bottom = Telerik.Reporting.Drawing.Unit.Cm(0D);
            this.HourOfTheDayGraph.Style.Padding.Left = Telerik.Reporting.Drawing.Unit.Cm(0D);
            this.HourOfTheDayGraph.Style.Padding.Right = Telerik.Reporting.Drawing.Unit.Cm(0D);
            this.HourOfTheDayGraph.Style.Padding.Top = Telerik.Reporting.Drawing.Unit.Cm(0D);
            graphTitle1.Style.LineColor = System.Drawing.Color.LightGray;
            graphTitle1.Style.LineWidth = Telerik.Reporting.Drawing.Unit.Cm(0D);
            graphTitle1.Text = "= Osprey.Light.Reports.Tasks.ReportTask.SetHourOfTheDayGraphTitle(Fields.Harmon" +
                "icNumber)";
            this.HourOfTheDayGraph.Titles.Add(graphTitle1);
            // 
            // CartesianCoordinateSystem
            // 
            this.CartesianCoordinateSystem.Name = "CartesianCoordinateSystem";
            this.CartesianCoordinateSystem.XAxis = this.XAxis;
            this.CartesianCoordinateSystem.YAxis = this.YAxis;
            // 
            // XAxis
            // 
            this.XAxis.LabelAngle = 0;
            this.XAxis.LabelFormat = "";
            this.XAxis.LabelPlacement = Telerik.Reporting.GraphAxisLabelPlacement.NextToAxis;
            this.XAxis.MajorGridLineStyle.LineColor = System.Drawing.Color.LightGray;
            this.XAxis.MajorGridLineStyle.LineWidth = Telerik.Reporting.Drawing.Unit.Pixel(1D);
            this.XAxis.MajorGridLineStyle.Visible = false;
            this.XAxis.MajorTickMarkDisplayType = Telerik.Reporting.GraphAxisTickMarkDisplayType.Outside;
            this.XAxis.MinorGridLineStyle.LineColor = System.Drawing.Color.LightGray;
            this.XAxis.MinorGridLineStyle.LineWidth = Telerik.Reporting.Drawing.Unit.Pixel(1D);
            this.XAxis.MinorGridLineStyle.Visible = false;
            this.XAxis.MinorTickMarkDisplayType = Telerik.Reporting.GraphAxisTickMarkDisplayType.None;
            this.XAxis.MultiLevelCategoryLabels = true;
            this.XAxis.Name = "XAxis";
            numericalScale1.LabelStep = 1D;
            numericalScale1.MajorStep = 1D;
            numericalScale1.Maximum = 23D;
            numericalScale1.Minimum = 0D;
            this.XAxis.Scale = numericalScale1;
            this.XAxis.Style.Font.Size = Telerik.Reporting.Drawing.Unit.Point(8D);
            this.XAxis.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Left;
            this.XAxis.Style.Visible = true;
            this.XAxis.Title = "Hour Of Day";
            this.XAxis.TitlePlacement = Telerik.Reporting.GraphAxisTitlePlacement.Center;
            // 
            // YAxis
            // 
            this.YAxis.LabelFormat = "{0:0.000}";
            this.YAxis.LabelPlacement = Telerik.Reporting.GraphAxisLabelPlacement.NextToAxis;
            this.YAxis.MajorGridLineStyle.LineColor = System.Drawing.Color.LightGray;
            this.YAxis.MajorGridLineStyle.LineWidth = Telerik.Reporting.Drawing.Unit.Pixel(1D);
            this.YAxis.MajorGridLineStyle.Visible = false;
            this.YAxis.MajorTickMarkDisplayType = Telerik.Reporting.GraphAxisTickMarkDisplayType.Outside;
            this.YAxis.MinorGridLineStyle.LineColor = System.Drawing.Color.LightGray;
            this.YAxis.MinorGridLineStyle.LineWidth = Telerik.Reporting.Drawing.Unit.Pixel(1D);
            this.YAxis.MinorGridLineStyle.Visible = false;
            this.YAxis.Name = "YAxis";
            this.YAxis.Scale = numericalScale2;
            this.YAxis.Style.Font.Size = Telerik.Reporting.Drawing.Unit.Point(8D);
            this.YAxis.Title = "Avg % of Declared";
            // 
            // DayOfTheWeekGraph
            // 
            this.DayOfTheWeekGraph.Bindings.Add(new Binding("DataSource", "= Osprey.Light.Reports.Tasks.ReportTask.BindDayOfTheWeekGraph(Fields.Harmon" +
                        "icNumber)"));
            this.DayOfTheWeekGraph.CoordinateSystems.Add(this.cartesianCoordinateSystem1);
            this.DayOfTheWeekGraph.Legend.Style.LineColor = System.Drawing.Color.LightGray;
            this.DayOfTheWeekGraph.Legend.Style.LineWidth = Telerik.Reporting.Drawing.Unit.Cm(0D);
            this.DayOfTheWeekGraph.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(12.699998855590820D), Telerik.Reporting.Drawing.Unit.Cm(0D));
            this.DayOfTheWeekGraph.Name = "DayOfTheWeekGraph";
            this.DayOfTheWeekGraph.PlotAreaStyle.BackgroundColor = System.Drawing.Color.Empty;
            this.DayOfTheWeekGraph.PlotAreaStyle.LineColor = System.Drawing.Color.LightGray;
            this.DayOfTheWeekGraph.PlotAreaStyle.LineWidth = Telerik.Reporting.Drawing.Unit.Cm(0D);
            graphGroup2.Name = "seriesGroup";
            this.DayOfTheWeekGraph.SeriesGroups.Add(graphGroup2);
            this.DayOfTheWeekGraph.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(6.2999005317687988D), Telerik.Reporting.Drawing.Unit.Cm(6D));
            this.DayOfTheWeekGraph.Style.Padding.Bottom = Telerik.Reporting.Drawing.Unit.Cm(0D);
            this.DayOfTheWeekGraph.Style.Padding.Left = Telerik.Reporting.Drawing.Unit.Cm(0D);
            this.DayOfTheWeekGraph.Style.Padding.Right = Telerik.Reporting.Drawing.Unit.Cm(0D);
            this.DayOfTheWeekGraph.Style.Padding.Top = Telerik.Reporting.Drawing.Unit.Cm(0D);
            graphTitle2.Position = Telerik.Reporting.GraphItemPosition.Bottom;
            graphTitle2.Style.LineColor = System.Drawing.Color.LightGray;
            graphTitle2.Style.LineWidth = Telerik.Reporting.Drawing.Unit.Cm(0D);
            graphTitle2.Text = "= Osprey.Light.Reports.Tasks.ReportTask.SetDayOfTheWeekGraphTitle(Fields.Harmo" +
                "nicNumber)";
            this.DayOfTheWeekGraph.Titles.Add(graphTitle2);
            // 
            // cartesianCoordinateSystem1
            // 
            this.cartesianCoordinateSystem1.Name = "CartesianCoordinateSystem";
            this.cartesianCoordinateSystem1.XAxis = this.graphAxis1;
            this.cartesianCoordinateSystem1.YAxis = this.graphAxis2;
            // 
            // graphAxis1
            // 
            this.graphAxis1.LabelAngle = 0;
            this.graphAxis1.LabelFormat = "";
            this.graphAxis1.LabelPlacement = Telerik.Reporting.GraphAxisLabelPlacement.NextToAxis;
            this.graphAxis1.MajorGridLineStyle.LineColor = System.Drawing.Color.LightGray;
            this.graphAxis1.MajorGridLineStyle.LineWidth = Telerik.Reporting.Drawing.Unit.Pixel(1D);
            this.graphAxis1.MajorGridLineStyle.Visible = false;
            this.graphAxis1.MajorTickMarkDisplayType = Telerik.Reporting.GraphAxisTickMarkDisplayType.Outside;
            this.graphAxis1.MinorGridLineStyle.LineColor = System.Drawing.Color.LightGray;
            this.graphAxis1.MinorGridLineStyle.LineWidth = Telerik.Reporting.Drawing.Unit.Pixel(1D);
            this.graphAxis1.MinorGridLineStyle.Visible = false;
            this.graphAxis1.MinorTickMarkDisplayType = Telerik.Reporting.GraphAxisTickMarkDisplayType.None;
            this.graphAxis1.MultiLevelCategoryLabels = true;
            this.graphAxis1.Name = "XAxis";
            numericalScale3.Maximum = 7D;
            numericalScale3.Minimum = 1D;
            this.graphAxis1.Scale = numericalScale3;
            this.graphAxis1.Style.Font.Size = Telerik.Reporting.Drawing.Unit.Point(8D);
            this.graphAxis1.Style.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Left;
            this.graphAxis1.Style.Visible = true;
            this.graphAxis1.Title = "Day Of Week";
            this.graphAxis1.TitlePlacement = Telerik.Reporting.GraphAxisTitlePlacement.Center;
            // 
            // graphAxis2
            // 
            this.graphAxis2.LabelFormat = "{0:0.000}";
            this.graphAxis2.LabelPlacement = Telerik.Reporting.GraphAxisLabelPlacement.NextToAxis;
            this.graphAxis2.MajorGridLineStyle.LineColor = System.Drawing.Color.LightGray;
            this.graphAxis2.MajorGridLineStyle.LineWidth = Telerik.Reporting.Drawing.Unit.Pixel(1D);
            this.graphAxis2.MajorGridLineStyle.Visible = false;
            this.graphAxis2.MajorTickMarkDisplayType = Telerik.Reporting.GraphAxisTickMarkDisplayType.Outside;
            this.graphAxis2.MinorGridLineStyle.LineColor = System.Drawing.Color.LightGray;
            this.graphAxis2.MinorGridLineStyle.LineWidth = Telerik.Reporting.Drawing.Unit.Pixel(1D);
            this.graphAxis2.MinorGridLineStyle.Visible = false;
            this.graphAxis2.Name = "YAxis";
            this.graphAxis2.Scale = numericalScale4;
            this.graphAxis2.Style.Font.Size = Telerik.Reporting.Drawing.Unit.Point(8D);
            this.graphAxis2.Title = "Avg % of Declared";
            // 
            // textBox27
            // 
            this.textBox27.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(0D), Telerik.Reporting.Drawing.Unit.Cm(0D));
            this.textBox27.Name = "textBox27";
            this.textBox27.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(18.999795913696289D), Telerik.Reporting.Drawing.Unit.Cm(0.99999994039535522D));
            this.textBox27.Style.BorderColor.Default = System.Drawing.Color.Empty;
            this.textBox27.Style.BorderStyle.Bottom = Telerik.Reporting.Drawing.BorderType.Solid;
            this.textBox27.Style.BorderStyle.Default = Telerik.Reporting.Drawing.BorderType.Solid;
            this.textBox27.Style.BorderStyle.Left = Telerik.Reporting.Drawing.BorderType.Solid;
            this.textBox27.Style.BorderStyle.Right = Telerik.Reporting.Drawing.BorderType.Solid;
            this.textBox27.Style.BorderStyle.Top = Telerik.Reporting.Drawing.BorderType.Solid;
            this.textBox27.Style.BorderWidth.Bottom = Telerik.Reporting.Drawing.Unit.Point(0D);
            this.textBox27.Style.BorderWidth.Default = Telerik.Reporting.Drawing.Unit.Point(0D);
            this.textBox27.Style.BorderWidth.Left = Telerik.Reporting.Drawing.Unit.Point(0D);
            this.textBox27.Style.BorderWidth.Right = Telerik.Reporting.Drawing.Unit.Point(0D);
            this.textBox27.Style.BorderWidth.Top = Telerik.Reporting.Drawing.Unit.Point(0D);
            this.textBox27.Style.Font.Bold = true;
            this.textBox27.Style.Font.Size = Telerik.Reporting.Drawing.Unit.Point(14D);
            this.textBox27.Style.Font.Underline = false;
            this.textBox27.Style.LineColor = System.Drawing.Color.Empty;
            this.textBox27.Style.LineWidth = Telerik.Reporting.Drawing.Unit.Point(0D);
            this.textBox27.Style.Padding.Right = Telerik.Reporting.Drawing.Unit.Point(0D);
            this.textBox27.Style.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            this.textBox27.Value = "Individual Harmonic Time Distributions";
            // 
            // VoltageProfileSubReport
            // 
            styleRule1.Selectors.AddRange(new Telerik.Reporting.Drawing.ISelector[] {
            new Telerik.Reporting.Drawing.TypeSelector(typeof(Telerik.Reporting.TextItemBase)),
            new Telerik.Reporting.Drawing.TypeSelector(typeof(Telerik.Reporting.HtmlTextBox))});
            styleRule1.Style.Padding.Left = Telerik.Reporting.Drawing.Unit.Point(2D);
            styleRule1.Style.Padding.Right = Telerik.Reporting.Drawing.Unit.Point(2D);
            this.StyleSheet.AddRange(new Telerik.Reporting.Drawing.StyleRule[] {
            styleRule1});
            this.Items.AddRange(new Telerik.Reporting.ReportItemBase[] {
            this.detail});
            this.Name = "VoltageProfileSubReport";
            this.PageSettings.Landscape = false;
            this.PageSettings.Margins = new Telerik.Reporting.Drawing.MarginsU(Telerik.Reporting.Drawing.Unit.Mm(0D), Telerik.Reporting.Drawing.Unit.Mm(0D), Telerik.Reporting.Drawing.Unit.Mm(0D), Telerik.Reporting.Drawing.Unit.Mm(0D));
            this.PageSettings.PaperKind = System.Drawing.Printing.PaperKind.A4;
            this.Width = Telerik.Reporting.Drawing.Unit.Cm(19D);
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();

        }
        #endregion
    }
}
