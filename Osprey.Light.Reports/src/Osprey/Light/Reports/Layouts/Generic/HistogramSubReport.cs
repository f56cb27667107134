/*
 * Builds a 6 cm square Telerik report whose only item is a graph that groups rows by XValue in
 * ascending order and plots them on two Cartesian coordinate systems, which share one X axis but
 * have separate left and right Y axes.
 */
namespace Osprey.Light.Reports.Layouts.Generic
{
    using System.ComponentModel;
    using System.Drawing;
    using System.Drawing.Printing;
    using Telerik.Reporting;
    using Telerik.Reporting.Drawing;

    public class HistogramSubReport : Telerik.Reporting.Report
    {
        private Telerik.Reporting.DetailSection detail;
        public Telerik.Reporting.Graph HistogramGraph;
        public Telerik.Reporting.GraphAxis XAxis;
        public Telerik.Reporting.GraphAxis YAxisLeft;
        public Telerik.Reporting.GraphAxis YAxisRight;
        /// <summary>
        /// Both coordinate systems use XAxis, so their series share the same category positions.
        /// </summary>
        public Telerik.Reporting.CartesianCoordinateSystem CartesianCoordinateSystemLeft;
        public Telerik.Reporting.CartesianCoordinateSystem CartesianCoordinateSystemRight;

        public HistogramSubReport()
        {
            //
            // Required for telerik Reporting designer support
            //
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            Telerik.Reporting.GraphGroup xGroup = new Telerik.Reporting.GraphGroup();
            Telerik.Reporting.GraphTitle histogramTitle = new Telerik.Reporting.GraphTitle();
            Telerik.Reporting.NumericalScale xScale = new Telerik.Reporting.NumericalScale();
            Telerik.Reporting.NumericalScaleCrossAxisPosition autoCrossPosition = new Telerik.Reporting.NumericalScaleCrossAxisPosition();
            Telerik.Reporting.NumericalScaleCrossAxisPosition maximumCrossPosition = new Telerik.Reporting.NumericalScaleCrossAxisPosition();
            Telerik.Reporting.NumericalScale yLeftScale = new Telerik.Reporting.NumericalScale();
            Telerik.Reporting.NumericalScale yRightScale = new Telerik.Reporting.NumericalScale();
            Telerik.Reporting.Drawing.StyleRule textStyleRule = new Telerik.Reporting.Drawing.StyleRule();
            this.detail = new Telerik.Reporting.DetailSection();
            this.HistogramGraph = new Telerik.Reporting.Graph();
            this.CartesianCoordinateSystemLeft = new Telerik.Reporting.CartesianCoordinateSystem();
            this.XAxis = new Telerik.Reporting.GraphAxis();
            this.YAxisLeft = new Telerik.Reporting.GraphAxis();
            this.CartesianCoordinateSystemRight = new Telerik.Reporting.CartesianCoordinateSystem();
            this.YAxisRight = new Telerik.Reporting.GraphAxis();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            // 
            // detail
            // 
            this.detail.Height = Telerik.Reporting.Drawing.Unit.Cm(6.000000476837158D);
            this.detail.Items.AddRange(new Telerik.Reporting.ReportItemBase[] {
            this.HistogramGraph});
            this.detail.Name = "detail";
            // 
            // HistogramGraph
            // 
            xGroup.Groupings.Add(new Telerik.Reporting.Grouping("= Fields.XValue"));
            xGroup.Name = "XGroup";
            xGroup.Sortings.Add(new Telerik.Reporting.Sorting("= Fields.XValue", Telerik.Reporting.SortDirection.Asc));
            this.HistogramGraph.CategoryGroups.Add(xGroup);
            this.HistogramGraph.CoordinateSystems.Add(this.CartesianCoordinateSystemLeft);
            this.HistogramGraph.CoordinateSystems.Add(this.CartesianCoordinateSystemRight);
            this.HistogramGraph.Legend.Style.LineColor = System.Drawing.Color.LightGray;
            this.HistogramGraph.Legend.Style.LineWidth = Telerik.Reporting.Drawing.Unit.Cm(0D);
            this.HistogramGraph.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(0D), Telerik.Reporting.Drawing.Unit.Cm(0D));
            this.HistogramGraph.Name = "HistogramGraph";
            this.HistogramGraph.PlotAreaStyle.LineColor = System.Drawing.Color.LightGray;
            this.HistogramGraph.PlotAreaStyle.LineWidth = Telerik.Reporting.Drawing.Unit.Cm(0D);
            this.HistogramGraph.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(6D), Telerik.Reporting.Drawing.Unit.Cm(6D));
            histogramTitle.Style.LineColor = System.Drawing.Color.LightGray;
            histogramTitle.Style.LineWidth = Telerik.Reporting.Drawing.Unit.Cm(0D);
            histogramTitle.Text = "Histogram Title";
            this.HistogramGraph.Titles.Add(histogramTitle);
            // 
            // CartesianCoordinateSystemLeft
            // 
            this.CartesianCoordinateSystemLeft.Name = "CartesianCoordinateSystemLeft";
            this.CartesianCoordinateSystemLeft.XAxis = this.XAxis;
            this.CartesianCoordinateSystemLeft.YAxis = this.YAxisLeft;
            // 
            // XAxis
            // 
            this.XAxis.MajorGridLineStyle.LineColor = System.Drawing.Color.LightGray;
            this.XAxis.MajorGridLineStyle.LineWidth = Telerik.Reporting.Drawing.Unit.Pixel(1D);
            this.XAxis.MajorGridLineStyle.Visible = false;
            this.XAxis.MajorTickMarkDisplayType = Telerik.Reporting.GraphAxisTickMarkDisplayType.Outside;
            this.XAxis.MinorGridLineStyle.LineColor = System.Drawing.Color.LightGray;
            this.XAxis.MinorGridLineStyle.LineWidth = Telerik.Reporting.Drawing.Unit.Pixel(1D);
            this.XAxis.MinorGridLineStyle.Visible = false;
            this.XAxis.Name = "XAxis";
            autoCrossPosition.Position = Telerik.Reporting.GraphScaleCrossAxisPosition.Auto;
            autoCrossPosition.Value = 0D;
            maximumCrossPosition.Position = Telerik.Reporting.GraphScaleCrossAxisPosition.AtMaximum;
            maximumCrossPosition.Value = 0D;
            xScale.CrossAxisPositions.Add(autoCrossPosition);
            xScale.CrossAxisPositions.Add(maximumCrossPosition);
            this.XAxis.Scale = xScale;
            this.XAxis.Style.Font.Size = Telerik.Reporting.Drawing.Unit.Point(8D);
            this.XAxis.Title = "X Axis Title";
            // 
            // YAxisLeft
            // 
            this.YAxisLeft.MajorGridLineStyle.LineColor = System.Drawing.Color.LightGray;
            this.YAxisLeft.MajorGridLineStyle.LineWidth = Telerik.Reporting.Drawing.Unit.Pixel(1D);
            this.YAxisLeft.MajorGridLineStyle.Visible = false;
            this.YAxisLeft.MajorTickMarkDisplayType = Telerik.Reporting.GraphAxisTickMarkDisplayType.Outside;
            this.YAxisLeft.MinorGridLineStyle.LineColor = System.Drawing.Color.LightGray;
            this.YAxisLeft.MinorGridLineStyle.LineWidth = Telerik.Reporting.Drawing.Unit.Pixel(1D);
            this.YAxisLeft.MinorGridLineStyle.Visible = false;
            this.YAxisLeft.Name = "YAxisLeft";
            this.YAxisLeft.Scale = yLeftScale;
            this.YAxisLeft.Style.Font.Size = Telerik.Reporting.Drawing.Unit.Point(8D);
            this.YAxisLeft.Title = "Y Axis Left Title";
            // 
            // CartesianCoordinateSystemRight
            // 
            this.CartesianCoordinateSystemRight.Name = "CartesianCoordinateSystemRight";
            this.CartesianCoordinateSystemRight.XAxis = this.XAxis;
            this.CartesianCoordinateSystemRight.YAxis = this.YAxisRight;
            // 
            // YAxisRight
            // 
            this.YAxisRight.MajorGridLineStyle.LineColor = System.Drawing.Color.LightGray;
            this.YAxisRight.MajorGridLineStyle.LineWidth = Telerik.Reporting.Drawing.Unit.Pixel(1D);
            this.YAxisRight.MajorGridLineStyle.Visible = false;
            this.YAxisRight.MajorTickMarkDisplayType = Telerik.Reporting.GraphAxisTickMarkDisplayType.Outside;
            this.YAxisRight.MinorGridLineStyle.LineColor = System.Drawing.Color.LightGray;
            this.YAxisRight.MinorGridLineStyle.LineWidth = Telerik.Reporting.Drawing.Unit.Pixel(1D);
            this.YAxisRight.MinorGridLineStyle.Visible = false;
            this.YAxisRight.Name = "YAxisRight";
            this.YAxisRight.Scale = yRightScale;
            this.YAxisRight.Style.Font.Size = Telerik.Reporting.Drawing.Unit.Point(8D);
            this.YAxisRight.Title = "Y Axis Right Title ";
            // 
            // HistogramSubReport
            // 
            this.Items.AddRange(new Telerik.Reporting.ReportItemBase[] {
            this.detail});
            this.Name = "HistogramSubReport";
            this.PageSettings.Margins = new Telerik.Reporting.Drawing.MarginsU(Telerik.Reporting.Drawing.Unit.Mm(25.399999618530273D), Telerik.Reporting.Drawing.Unit.Mm(25.399999618530273D), Telerik.Reporting.Drawing.Unit.Mm(25.399999618530273D), Telerik.Reporting.Drawing.Unit.Mm(25.399999618530273D));
            this.PageSettings.PaperKind = System.Drawing.Printing.PaperKind.A4;
            textStyleRule.Selectors.AddRange(new Telerik.Reporting.Drawing.ISelector[] {
            new Telerik.Reporting.Drawing.TypeSelector(typeof(Telerik.Reporting.TextItemBase)),
            new Telerik.Reporting.Drawing.TypeSelector(typeof(Telerik.Reporting.HtmlTextBox))});
            textStyleRule.Style.Padding.Left = Telerik.Reporting.Drawing.Unit.Point(2D);
            textStyleRule.Style.Padding.Right = Telerik.Reporting.Drawing.Unit.Point(2D);
            this.StyleSheet.AddRange(new Telerik.Reporting.Drawing.StyleRule[] {
            textStyleRule});
            this.Width = Telerik.Reporting.Drawing.Unit.Cm(6D);
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
        }
    }
}
