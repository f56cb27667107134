namespace Osprey.Light.Reports.Layouts.Generic
{
    /// <summary>
    /// Summary description for Report.
    /// </summary>
    public class HarmonicsAssessmentSubReport : Telerik.Reporting.Report
    {
        private Telerik.Reporting.DetailSection detail;
        public Telerik.Reporting.Graph HarmonicAssessmentGraph;
        private Telerik.Reporting.CartesianCoordinateSystem cartesianCoordinateSystem1;
        private Telerik.Reporting.GraphAxis graphAxis2;
        private Telerik.Reporting.BarSeries barSeries1;
        private Telerik.Reporting.BarSeries barSeries2;
        public Telerik.Reporting.GraphAxis YAxis;
        
        public HarmonicsAssessmentSubReport()
        {
            //
            // Required for telerik Reporting designer support
            //
            InitializeComponent();
        }

        #region Component Designer generated code
        /// <summary>
        /// Required method for telerik Reporting designer support - 
        /// do not modify the following code.
        /// </summary>
        private void InitializeComponent()
        {
            Telerik.Reporting.GraphGroup graphGroup1 = new Telerik.Reporting.GraphGroup();
            Telerik.Reporting.GraphGroup graphGroup2 = new Telerik.Reporting.GraphGroup();
            Telerik.Reporting.GraphTitle graphTitle1 = new Telerik.Reporting.GraphTitle();
            Telerik.Reporting.CategoryScale graphAxisScale2 = new Telerik.Reporting.CategoryScale();
            Telerik.Reporting.NumericalScale yAxisScale1 = new Telerik.Reporting.NumericalScale();
            Telerik.Reporting.GraphGroup graphGroup4 = new Telerik.Reporting.GraphGroup();
            Telerik.Reporting.GraphGroup graphGroup3 = new Telerik.Reporting.GraphGroup();
            Telerik.Reporting.GraphGroup graphGroup6 = new Telerik.Reporting.GraphGroup();
            Telerik.Reporting.GraphGroup graphGroup5 = new Telerik.Reporting.GraphGroup();
            Telerik.Reporting.Drawing.StyleRule styleRule1 = new Telerik.Reporting.Drawing.StyleRule();
            this.detail = new Telerik.Reporting.DetailSection();
            this.HarmonicAssessmentGraph = new Telerik.Reporting.Graph();
            this.cartesianCoordinateSystem1 = new Telerik.Reporting.CartesianCoordinateSystem();
            this.graphAxis2 = new Telerik.Reporting.GraphAxis();
            this.YAxis = new Telerik.Reporting.GraphAxis();
            this.barSeries1 = new Telerik.Reporting.BarSeries();
            this.barSeries2 = new Telerik.Reporting.BarSeries();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            // 
            // detail
            // 
            this.detail.Height = Telerik.Reporting.Drawing.Unit.Inch(2.7559449672698975d);
            this.detail.Items.AddRange(new Telerik.Reporting.ReportItemBase[] {
            this.HarmonicAssessmentGraph});
            this.detail.Name = "detail";
            // 
            // HarmonicAssessmentGraph
            // 
            graphGroup1.Groupings.Add(new Telerik.Reporting.Grouping("= Fields.HarmonicNumber"));
            graphGroup1.Name = "harmonicGroup";
            graphGroup1.Sortings.Add(new Telerik.Reporting.Sorting("= Fields.HarmonicNumber", Telerik.Reporting.SortDirection.Asc));
            this.HarmonicAssessmentGraph.CategoryGroups.Add(graphGroup1);
            this.HarmonicAssessmentGraph.CoordinateSystems.Add(this.cartesianCoordinateSystem1);
            this.HarmonicAssessmentGraph.Legend.Position = Telerik.Reporting.GraphItemPosition.TopLeft;
            this.HarmonicAssessmentGraph.Legend.Style.Font.Size = Telerik.Reporting.Drawing.Unit.Point(8);
            this.HarmonicAssessmentGraph.Legend.Style.LineColor = System.Drawing.Color.LightGray;
            this.HarmonicAssessmentGraph.Legend.Style.LineWidth = Telerik.Reporting.Drawing.Unit.Cm(0d);
            this.HarmonicAssessmentGraph.Legend.Width = Telerik.Reporting.Drawing.Unit.Cm(2.5D);
            this.HarmonicAssessmentGraph.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(0d), Telerik.Reporting.Drawing.Unit.Cm(0.00010012308484874666d));
            this.HarmonicAssessmentGraph.Name = "HarmonicAssessmentGraph";
            this.HarmonicAssessmentGraph.PlotAreaStyle.LineColor = System.Drawing.Color.LightGray;
            this.HarmonicAssessmentGraph.PlotAreaStyle.LineWidth = Telerik.Reporting.Drawing.Unit.Cm(0d);
            this.HarmonicAssessmentGraph.Series.Add(this.barSeries1);
            this.HarmonicAssessmentGraph.Series.Add(this.barSeries2);
            graphGroup4.Name = "seriesGroup";
            this.HarmonicAssessmentGraph.SeriesGroups.Add(graphGroup4);
            this.HarmonicAssessmentGraph.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(18.999898910522461d), Telerik.Reporting.Drawing.Unit.Cm(7d));
            this.HarmonicAssessmentGraph.Style.Padding.Bottom = Telerik.Reporting.Drawing.Unit.Pixel(10d);
            this.HarmonicAssessmentGraph.Style.Padding.Left = Telerik.Reporting.Drawing.Unit.Pixel(10d);
            this.HarmonicAssessmentGraph.Style.Padding.Right = Telerik.Reporting.Drawing.Unit.Pixel(10d);
            this.HarmonicAssessmentGraph.Style.Padding.Top = Telerik.Reporting.Drawing.Unit.Pixel(10d);
            graphTitle1.Position = Telerik.Reporting.GraphItemPosition.TopLeft;
            graphTitle1.Style.LineColor = System.Drawing.Color.LightGray;
            graphTitle1.Style.LineWidth = Telerik.Reporting.Drawing.Unit.Cm(0d);
            graphTitle1.Text = "Title";
            this.HarmonicAssessmentGraph.Titles.Add(graphTitle1);
            // 
            // cartesianCoordinateSystem1
            // 
            this.cartesianCoordinateSystem1.Name = "cartesianCoordinateSystem1";
            this.cartesianCoordinateSystem1.XAxis = this.graphAxis2;
            this.cartesianCoordinateSystem1.YAxis = this.YAxis;
            // 
            // graphAxis2
            // 
            this.graphAxis2.MajorGridLineStyle.LineColor = System.Drawing.Color.LightGray;
            this.graphAxis2.MajorGridLineStyle.LineWidth = Telerik.Reporting.Drawing.Unit.Pixel(1d);
            this.graphAxis2.MajorGridLineStyle.Visible = false;
            this.graphAxis2.MajorTickMarkDisplayType = Telerik.Reporting.GraphAxisTickMarkDisplayType.Outside;
            this.graphAxis2.MinorGridLineStyle.LineColor = System.Drawing.Color.LightGray;
            this.graphAxis2.MinorGridLineStyle.LineWidth = Telerik.Reporting.Drawing.Unit.Pixel(1d);
            this.graphAxis2.MinorGridLineStyle.Visible = false;
            this.graphAxis2.Name = "graphAxis2";
            this.graphAxis2.Scale = graphAxisScale2;
            this.graphAxis2.Style.Font.Size = Telerik.Reporting.Drawing.Unit.Point(8d);
            this.graphAxis2.Title = "Harmonic Order";
            // 
            // YAxis
            // 
            this.YAxis.MajorGridLineStyle.LineColor = System.Drawing.Color.LightGray;
            this.YAxis.MajorGridLineStyle.LineWidth = Telerik.Reporting.Drawing.Unit.Pixel(1d);
            this.YAxis.MajorGridLineStyle.Visible = false;
            this.YAxis.MajorTickMarkDisplayType = Telerik.Reporting.GraphAxisTickMarkDisplayType.Outside;
            this.YAxis.MinorGridLineStyle.LineColor = System.Drawing.Color.LightGray;
            this.YAxis.MinorGridLineStyle.LineWidth = Telerik.Reporting.Drawing.Unit.Pixel(1d);
            this.YAxis.MinorGridLineStyle.Visible = false;
            this.YAxis.Name = "YAxis";
            this.YAxis.Scale = yAxisScale1;
            this.YAxis.Style.Font.Size = Telerik.Reporting.Drawing.Unit.Point(8d);
            this.YAxis.Title = "Y Axis";
            // 
            // barSeries1
            // 
            this.barSeries1.ArrangeMode = Telerik.Reporting.GraphSeriesArrangeMode.Overlap;
            graphGroup2.Groupings.Add(new Telerik.Reporting.Grouping("= Fields.HarmonicNumber"));
            graphGroup2.Name = "harmonicGroup";
            graphGroup2.Sortings.Add(new Telerik.Reporting.Sorting("= Fields.HarmonicNumber", Telerik.Reporting.SortDirection.Asc));
            this.barSeries1.CategoryGroup = graphGroup2;
            this.barSeries1.CoordinateSystem = this.cartesianCoordinateSystem1;
            this.barSeries1.DataPointLabel = "= (Fields.AssessedValue)";
            this.barSeries1.DataPointLabelStyle.Visible = false;
            this.barSeries1.DataPointStyle.BackgroundColor = System.Drawing.Color.Red;
            this.barSeries1.DataPointStyle.LineWidth = Telerik.Reporting.Drawing.Unit.Cm(0d);
            this.barSeries1.DataPointStyle.Visible = true;
            this.barSeries1.LegendItem.Value = "Assessed Value";
            graphGroup3.Name = "seriesGroup";
            this.barSeries1.SeriesGroup = graphGroup3;
            this.barSeries1.Y = "= (Fields.AssessedValue)";
            // 
            // barSeries2
            // 
            this.barSeries2.ArrangeMode = Telerik.Reporting.GraphSeriesArrangeMode.Overlap;
            graphGroup5.Groupings.Add(new Telerik.Reporting.Grouping("= Fields.HarmonicNumber"));
            graphGroup5.Name = "harmonicGroup";
            graphGroup5.Sortings.Add(new Telerik.Reporting.Sorting("= Fields.HarmonicNumber", Telerik.Reporting.SortDirection.Asc));
            this.barSeries2.CategoryGroup = graphGroup5;
            this.barSeries2.CoordinateSystem = this.cartesianCoordinateSystem1;
            this.barSeries2.DataPointLabel = "= (Fields.ReservedMargin)";
            this.barSeries2.DataPointLabelStyle.Visible = false;
            this.barSeries2.DataPointStyle.BackgroundColor = System.Drawing.Color.Green;
            this.barSeries2.DataPointStyle.LineWidth = Telerik.Reporting.Drawing.Unit.Cm(0d);
            this.barSeries2.DataPointStyle.Visible = true;
            this.barSeries2.LegendItem.Value = "Compatibility Criteria";
            this.barSeries2.Name = "barSeries2";
            graphGroup6.Name = "seriesGroup";
            this.barSeries2.SeriesGroup = graphGroup6;
            this.barSeries2.Y = "= Fields.CompatibilityCriteria";
            // 
            // HarmonicsAssessmentSubReport
            // 
            this.Items.AddRange(new Telerik.Reporting.ReportItemBase[] {
            this.detail});
            this.Name = "HarmonicsAssessmentSubReport";
            this.PageSettings.Landscape = false;
            this.PageSettings.Margins = new Telerik.Reporting.Drawing.MarginsU(Telerik.Reporting.Drawing.Unit.Mm(0d), Telerik.Reporting.Drawing.Unit.Mm(0d), Telerik.Reporting.Drawing.Unit.Mm(0d), Telerik.Reporting.Drawing.Unit.Mm(0d));
            this.PageSettings.PaperKind = System.Drawing.Printing.PaperKind.A4;
            styleRule1.Selectors.AddRange(new Telerik.Reporting.Drawing.ISelector[] {
            new Telerik.Reporting.Drawing.TypeSelector(typeof(Telerik.Reporting.TextItemBase)),
            new Telerik.Reporting.Drawing.TypeSelector(typeof(Telerik.Reporting.HtmlTextBox))});
            styleRule1.Style.Padding.Left = Telerik.Reporting.Drawing.Unit.Point(2d);
            styleRule1.Style.Padding.Right = Telerik.Reporting.Drawing.Unit.Point(2d);
            this.StyleSheet.AddRange(new Telerik.Reporting.Drawing.StyleRule[] {
            styleRule1});
            this.Width = Telerik.Reporting.Drawing.Unit.Cm(19d);
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
        }
        #endregion
    }
}
