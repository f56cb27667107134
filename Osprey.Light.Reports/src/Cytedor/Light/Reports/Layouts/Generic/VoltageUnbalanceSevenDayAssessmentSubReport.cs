/*
 * Builds a Telerik subreport with one graph of daily voltage-unbalance assessments plotted against
 * AssessmentDateLocal, with date labels every third day in "dd MMM" form. Rows are split by
 * Fields.Type into filtered groups, and each series binds to one group and one coordinate system.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using Telerik.Reporting;
using Telerik.Reporting.Drawing;

namespace Osprey.Light.Reports.Layouts.Generic
{
    /// <summary>
    /// Summary description for VoltageUnbalanceSevenDayAssessmentSubReport.
    /// </summary>
    public class VoltageUnbalanceSevenDayAssessmentSubReport : Telerik.Reporting.Report
    {
        private DetailSection detail;
        public Graph VUnbalanceSevenDayGraph;
        /// <summary>
        /// Pairs the shared date XAxis with YAxis, in percent of declared voltage, for all five
        /// line series.
        /// </summary>
        private CartesianCoordinateSystem DeclaredVoltageCartesianCoordinate;
        public GraphAxis XAxis;
        public GraphAxis YAxis;
        /// <summary>
        /// Reuses XAxis but swaps in GraphAxis1, so missing-data bars line up by date on their own
        /// logarithmic scale.
        /// </summary>
        private CartesianCoordinateSystem MissingDataCartesianCoordinateSystem;
        private GraphAxis GraphAxis1;
        private LineSeries MaxSeries;
        private LineSeries NightyFiveMaxSeries;
        private LineSeries AverageSeries;
        /// <summary>
        /// Hidden from the legend; MaxCompLabelSeries plots the same field to show the label.
        /// </summary>
        private LineSeries MaxCompSeries;
        private BarSeries MissingDataSeries;
        public LineSeries MaxCompLabelSeries;

        /// <summary>
        /// Layout is built entirely by InitializeComponent; the public graph, axes and label series
        /// are exposed so a parent report can adjust them after construction.
        /// </summary>
        public VoltageUnbalanceSevenDayAssessmentSubReport()
        {
            //
            // Required for telerik Reporting designer support
            //
            InitializeComponent();
        }

        /// <summary>
        /// All value series read only rows of Type "D"; the compatibility label reads only "95C"
        /// rows, so one point carries the label. Missing-data bars share the date axis but use a
        /// 1–100 logarithmic axis.
        /// </summary>
        private void InitializeComponent()
        {
            GraphGroup seriesGroup = new Telerik.Reporting.GraphGroup();
            GraphGroup categoryGroup = new Telerik.Reporting.GraphGroup();
            Telerik.Reporting.GraphGroup graphGroup1 = new Telerik.Reporting.GraphGroup();
            Telerik.Reporting.GraphGroup graphGroup2 = new Telerik.Reporting.GraphGroup();
            Telerik.Reporting.GraphTitle graphTitle = new Telerik.Reporting.GraphTitle();
            DateTimeScale dateTimeScale = new Telerik.Reporting.DateTimeScale();
            DateTimeScaleCrossAxisPosition dateTimeScaleCrossAxisPos1 = new Telerik.Reporting.DateTimeScaleCrossAxisPosition();
            DateTimeScaleCrossAxisPosition dateTimeScaleCrossAxisPos2 = new Telerik.Reporting.DateTimeScaleCrossAxisPosition();
            NumericalScale numericalScale = new Telerik.Reporting.NumericalScale();
            LogarithmicScale logarithmicScale = new Telerik.Reporting.LogarithmicScale();
            GraphGroup graphGroup3 = new Telerik.Reporting.GraphGroup();
            Telerik.Reporting.Drawing.StyleRule styleRule1 = new Telerik.Reporting.Drawing.StyleRule();
            this.detail = new Telerik.Reporting.DetailSection();
            this.VUnbalanceSevenDayGraph = new Telerik.Reporting.Graph();
            this.DeclaredVoltageCartesianCoordinate = new Telerik.Reporting.CartesianCoordinateSystem();
            this.XAxis = new Telerik.Reporting.GraphAxis();
            this.YAxis = new Telerik.Reporting.GraphAxis();
            this.MissingDataCartesianCoordinateSystem = new Telerik.Reporting.CartesianCoordinateSystem();
            this.GraphAxis1 = new Telerik.Reporting.GraphAxis();
            this.MaxSeries = new Telerik.Reporting.LineSeries();
            this.NightyFiveMaxSeries = new Telerik.Reporting.LineSeries();
            this.AverageSeries = new Telerik.Reporting.LineSeries();
            this.MaxCompSeries = new Telerik.Reporting.LineSeries();
            this.MaxCompLabelSeries = new Telerik.Reporting.LineSeries();
            this.MissingDataSeries = new Telerik.Reporting.BarSeries();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            // 
            // detail
            // 
            this.detail.Height = Telerik.Reporting.Drawing.Unit.Inch(2.755944967269898D);
            this.detail.Items.AddRange(new Telerik.Reporting.ReportItemBase[] {
            this.VUnbalanceSevenDayGraph});
            this.detail.Name = "detail";
            // 
            // dataGroup
            // 
            seriesGroup.Filters.Add(new Telerik.Reporting.Filter("= Fields.Type", Telerik.Reporting.FilterOperator.Equal, "D"));
            seriesGroup.Groupings.Add(new Telerik.Reporting.Grouping(null));
            seriesGroup.Name = "dataGroup";
            // 
            // 95compAnnoGroup
            // 
            categoryGroup.Filters.Add(new Telerik.Reporting.Filter("= Fields.Type", Telerik.Reporting.FilterOperator.Equal, "95C"));
            categoryGroup.Groupings.Add(new Telerik.Reporting.Grouping(null));
            categoryGroup.Name = "95compAnnoGroup";
            // 
            // 05compAnnoGroup
            // 
            graphGroup1.Filters.Add(new Telerik.Reporting.Filter("= Fields.Type", Telerik.Reporting.FilterOperator.Equal, "05C"));
            graphGroup1.Groupings.Add(new Telerik.Reporting.Grouping(null));
            graphGroup1.Name = "05compAnnoGroup";
            // 
            // limitLevelGroup
            // 
            graphGroup2.Filters.Add(new Telerik.Reporting.Filter("= Fields.Type", Telerik.Reporting.FilterOperator.Equal, "LL"));
            graphGroup2.Groupings.Add(new Telerik.Reporting.Grouping(null));
            graphGroup2.Name = "limitLevelGroup";
            // 
            // VUnbalanceSevenDayGraph
            // 
            this.VUnbalanceSevenDayGraph.CategoryGroups.Add(seriesGroup);
            this.VUnbalanceSevenDayGraph.CategoryGroups.Add(categoryGroup);
            this.VUnbalanceSevenDayGraph.CategoryGroups.Add(graphGroup1);
            this.VUnbalanceSevenDayGraph.CategoryGroups.Add(graphGroup2);
            this.VUnbalanceSevenDayGraph.CoordinateSystems.Add(this.DeclaredVoltageCartesianCoordinate);
            this.VUnbalanceSevenDayGraph.CoordinateSystems.Add(this.MissingDataCartesianCoordinateSystem);
            // 
            // Legend
            // 
            this.VUnbalanceSevenDayGraph.Legend.Style.Font.Size = Telerik.Reporting.Drawing.Unit.Point(8D);
            this.VUnbalanceSevenDayGraph.Legend.Style.LineColor = System.Drawing.Color.LightGray;
            this.VUnbalanceSevenDayGraph.Legend.Style.LineWidth = Telerik.Reporting.Drawing.Unit.Cm(0D);
            this.VUnbalanceSevenDayGraph.Legend.Width = Telerik.Reporting.Drawing.Unit.Cm(4.5D);
            this.VUnbalanceSevenDayGraph.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(0D), Telerik.Reporting.Drawing.Unit.Cm(0.00010002215276472271D));
            this.VUnbalanceSevenDayGraph.Name = "VUnbalanceSevenDayGraph";
            // 
            // PlotAreaStyle
            // 
            this.VUnbalanceSevenDayGraph.NoDataStyle.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Center;
            this.VUnbalanceSevenDayGraph.NoDataStyle.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            this.VUnbalanceSevenDayGraph.PlotAreaStyle.LineColor = System.Drawing.Color.LightGray;
            this.VUnbalanceSevenDayGraph.PlotAreaStyle.LineWidth = Telerik.Reporting.Drawing.Unit.Cm(0D);
            this.VUnbalanceSevenDayGraph.Series.Add(this.MaxCompSeries);
            this.VUnbalanceSevenDayGraph.Series.Add(this.MaxSeries);
            this.VUnbalanceSevenDayGraph.Series.Add(this.NightyFiveMaxSeries);
            this.VUnbalanceSevenDayGraph.Series.Add(this.AverageSeries);
            this.VUnbalanceSevenDayGraph.Series.Add(this.MaxCompLabelSeries);
            this.VUnbalanceSevenDayGraph.Series.Add(this.MissingDataSeries);
            this.VUnbalanceSevenDayGraph.SeriesGroups.Add(graphGroup3);
            this.VUnbalanceSevenDayGraph.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(18.999799728393555D), Telerik.Reporting.Drawing.Unit.Cm(7D));
            // 
            // graphTitle
            // 
            graphTitle.Style.LineColor = System.Drawing.Color.LightGray;
            graphTitle.Style.LineWidth = Telerik.Reporting.Drawing.Unit.Cm(0D);
            graphTitle.Text = "Voltage Unbalance (Daily 7-day sliding assessments)";
            this.VUnbalanceSevenDayGraph.Titles.Add(graphTitle);
            // 
            // DeclaredVoltageCartesianCoordinate
            // 
            this.DeclaredVoltageCartesianCoordinate.Name = "DeclaredVoltageCartesianCoordinate";
            this.DeclaredVoltageCartesianCoordinate.XAxis = this.XAxis;
            this.DeclaredVoltageCartesianCoordinate.YAxis = this.YAxis;
            // 
            // XAxis
            // 
            this.XAxis.LabelFormat = "{0:dd MMM}";
            // 
            // MajorGridLineStyle
            // 
            this.XAxis.MajorGridLineStyle.LineColor = System.Drawing.Color.LightGray;
            this.XAxis.MajorGridLineStyle.LineWidth = Telerik.Reporting.Drawing.Unit.Pixel(1D);
            this.XAxis.MajorGridLineStyle.Visible = false;
            this.XAxis.MajorTickMarkDisplayType = Telerik.Reporting.GraphAxisTickMarkDisplayType.Inside;
            // 
            // MinorGridLineStyle
            // 
            this.XAxis.MinorGridLineStyle.LineColor = System.Drawing.Color.LightGray;
            this.XAxis.MinorGridLineStyle.LineWidth = Telerik.Reporting.Drawing.Unit.Pixel(1D);
            this.XAxis.MinorGridLineStyle.Visible = false;
            this.XAxis.Name = "XAxis";
            dateTimeScale.BaseUnit = Telerik.Reporting.DateTimeScaleUnits.Days;
            // 
            // dateTimeScaleCrossAxisPos1
            // 
            dateTimeScaleCrossAxisPos1.Position = Telerik.Reporting.GraphScaleCrossAxisPosition.AtMinimum;
            dateTimeScaleCrossAxisPos1.Value = new System.DateTime(((long)(0)));
            // 
            // dateTimeScaleCrossAxisPos2
            // 
            dateTimeScaleCrossAxisPos2.Position = Telerik.Reporting.GraphScaleCrossAxisPosition.AtMaximum;
            dateTimeScaleCrossAxisPos2.Value = new System.DateTime(((long)(0)));
            dateTimeScale.CrossAxisPositions.Add(dateTimeScaleCrossAxisPos1);
            dateTimeScale.CrossAxisPositions.Add(dateTimeScaleCrossAxisPos2);
            dateTimeScale.LabelStep = 3;
            dateTimeScale.LabelUnit = Telerik.Reporting.DateTimeScaleUnits.Days;
            dateTimeScale.MajorStep = 3;
            dateTimeScale.MajorUnit = Telerik.Reporting.DateTimeScaleUnits.Days;
            dateTimeScale.MinorUnit = Telerik.Reporting.DateTimeScaleUnits.Days;
            dateTimeScale.PositionMode = Telerik.Reporting.AxisPositionMode.BetweenTicks;
            dateTimeScale.SpacingSlotCount = 0.2D;
            this.XAxis.Scale = dateTimeScale;
            this.XAxis.Style.BackgroundColor = System.Drawing.Color.Empty;
            this.XAxis.Style.Font.Size = Telerik.Reporting.Drawing.Unit.Point(8D);
            this.XAxis.Title = "Date";
            // 
            // YAxis
            // 
            this.YAxis.MajorGridLineStyle.LineColor = System.Drawing.Color.LightGray;
            this.YAxis.MajorGridLineStyle.LineWidth = Telerik.Reporting.Drawing.Unit.Pixel(1D);
            this.YAxis.MajorGridLineStyle.Visible = false;
            this.YAxis.MajorTickMarkDisplayType = Telerik.Reporting.GraphAxisTickMarkDisplayType.Inside;
            this.YAxis.MinorGridLineStyle.LineColor = System.Drawing.Color.LightGray;
            this.YAxis.MinorGridLineStyle.LineWidth = Telerik.Reporting.Drawing.Unit.Pixel(1D);
            this.YAxis.MinorGridLineStyle.Visible = false;
            this.YAxis.Name = "YAxis";
            this.YAxis.Scale = numericalScale;
            this.YAxis.Style.Font.Size = Telerik.Reporting.Drawing.Unit.Point(8D);
            this.YAxis.Title = "% of Declared Voltage";
            // 
            // MissingDataCartesianCoordinateSystem
            // 
            this.MissingDataCartesianCoordinateSystem.Name = "MissingDataCartesianCoordinateSystem";
            this.MissingDataCartesianCoordinateSystem.XAxis = this.XAxis;
            this.MissingDataCartesianCoordinateSystem.YAxis = this.GraphAxis1;
            // 
            // MajorGridLineStyle
            // 
            this.GraphAxis1.MajorGridLineStyle.LineColor = System.Drawing.Color.LightGray;
            this.GraphAxis1.MajorGridLineStyle.LineWidth = Telerik.Reporting.Drawing.Unit.Pixel(1D);
            this.GraphAxis1.MajorGridLineStyle.Visible = false;
            this.GraphAxis1.MajorTickMarkDisplayType = Telerik.Reporting.GraphAxisTickMarkDisplayType.Inside;
            // 
            // MinorGridLineStyle
            // 
            this.GraphAxis1.MinorGridLineStyle.LineColor = System.Drawing.Color.LightGray;
            this.GraphAxis1.MinorGridLineStyle.LineWidth = Telerik.Reporting.Drawing.Unit.Pixel(1D);
            this.GraphAxis1.MinorGridLineStyle.Visible = false;
            this.GraphAxis1.MinorTickMarkDisplayType = Telerik.Reporting.GraphAxisTickMarkDisplayType.None;
            this.GraphAxis1.Name = "GraphAxis1";
            logarithmicScale.Maximum = 100D;
            logarithmicScale.Minimum = 1D;
            this.GraphAxis1.Scale = logarithmicScale;
            this.GraphAxis1.Style.Font.Size = Telerik.Reporting.Drawing.Unit.Point(8D);
            this.GraphAxis1.Title = "% Missing Data (Logarithmic)";
            // 
            // MaxSeries
            // 
            this.MaxSeries.CategoryGroup = seriesGroup;
            this.MaxSeries.CoordinateSystem = this.DeclaredVoltageCartesianCoordinate;
            this.MaxSeries.DataPointStyle.Visible = false;
            this.MaxSeries.LegendItem.Value = "Max";
            this.MaxSeries.LineStyle.LineColor = System.Drawing.Color.Red;
            this.MaxSeries.LineStyle.LineWidth = Telerik.Reporting.Drawing.Unit.Pixel(1D);
            this.MaxSeries.MarkerMaxSize = Telerik.Reporting.Drawing.Unit.Pixel(50D);
            this.MaxSeries.MarkerMinSize = Telerik.Reporting.Drawing.Unit.Pixel(5D);
            this.MaxSeries.MarkerSize = Telerik.Reporting.Drawing.Unit.Pixel(5D);
            this.MaxSeries.Name = "MaxSeries";
            this.MaxSeries.SeriesGroup = graphGroup3;
            this.MaxSeries.Size = null;
            this.MaxSeries.X = "=Fields.AssessmentDateLocal";
            this.MaxSeries.Y = "=Fields.VUnbalance_MAX";
            // 
            // NightyFiveMaxSeries
            // 
            this.NightyFiveMaxSeries.CategoryGroup = seriesGroup;
            this.NightyFiveMaxSeries.CoordinateSystem = this.DeclaredVoltageCartesianCoordinate;
            this.NightyFiveMaxSeries.DataPointStyle.Visible = false;
            this.NightyFiveMaxSeries.LegendItem.Value = "95Max";
            this.NightyFiveMaxSeries.LineStyle.LineColor = System.Drawing.Color.Green;
            this.NightyFiveMaxSeries.LineStyle.LineWidth = Telerik.Reporting.Drawing.Unit.Pixel(1D);
            this.NightyFiveMaxSeries.MarkerMaxSize = Telerik.Reporting.Drawing.Unit.Pixel(50D);
            this.NightyFiveMaxSeries.MarkerMinSize = Telerik.Reporting.Drawing.Unit.Pixel(5D);
            this.NightyFiveMaxSeries.MarkerSize = Telerik.Reporting.Drawing.Unit.Pixel(5D);
            this.NightyFiveMaxSeries.Name = "NightyFiveMaxSeries";
            this.NightyFiveMaxSeries.SeriesGroup = graphGroup3;
            this.NightyFiveMaxSeries.Size = null;
            this.NightyFiveMaxSeries.X = "=Fields.AssessmentDateLocal";
            this.NightyFiveMaxSeries.Y = "=Fields.VUnbalance_95";
            // 
            // AverageSeries
            // 
            this.AverageSeries.CategoryGroup = seriesGroup;
            this.AverageSeries.CoordinateSystem = this.DeclaredVoltageCartesianCoordinate;
            this.AverageSeries.DataPointStyle.Visible = false;
            this.AverageSeries.LegendItem.Value = "Average";
            this.AverageSeries.LineStyle.LineColor = System.Drawing.Color.Blue;
            this.AverageSeries.LineStyle.LineWidth = Telerik.Reporting.Drawing.Unit.Pixel(1D);
            this.AverageSeries.MarkerMaxSize = Telerik.Reporting.Drawing.Unit.Pixel(50D);
            this.AverageSeries.MarkerMinSize = Telerik.Reporting.Drawing.Unit.Pixel(5D);
            this.AverageSeries.MarkerSize = Telerik.Reporting.Drawing.Unit.Pixel(5D);
            this.AverageSeries.Name = "AverageSeries";
            this.AverageSeries.SeriesGroup = graphGroup3;
            this.AverageSeries.Size = null;
            this.AverageSeries.X = "=Fields.AssessmentDateLocal";
            this.AverageSeries.Y = "=Fields.VUnbalance_AVG";
            // 
            // MaxCompSeries
            // 
            this.MaxCompSeries.CategoryGroup = seriesGroup;
            this.MaxCompSeries.CoordinateSystem = this.DeclaredVoltageCartesianCoordinate;
            this.MaxCompSeries.DataPointStyle.Visible = false;
            this.MaxCompSeries.LegendItem.Style.Visible = false;
            this.MaxCompSeries.LineStyle.LineColor = System.Drawing.Color.Green;
            this.MaxCompSeries.LineStyle.LineWidth = Telerik.Reporting.Drawing.Unit.Pixel(1D);
            this.MaxCompSeries.MarkerMaxSize = Telerik.Reporting.Drawing.Unit.Pixel(50D);
            this.MaxCompSeries.MarkerMinSize = Telerik.Reporting.Drawing.Unit.Pixel(5D);
            this.MaxCompSeries.MarkerSize = Telerik.Reporting.Drawing.Unit.Pixel(5D);
            this.MaxCompSeries.Name = "MaxCompSeries";
            graphGroup3.Name = "seriesGroup";
            this.MaxCompSeries.SeriesGroup = graphGroup3;
            this.MaxCompSeries.Size = null;
            this.MaxCompSeries.X = "= Fields.AssessmentDateLocal";
            this.MaxCompSeries.Y = "= Fields.VUnbalance_95_COMP";
            // 
            // MaxCompLabelSeries
            // 
            this.MaxCompLabelSeries.CategoryGroup = categoryGroup;
            this.MaxCompLabelSeries.CoordinateSystem = this.DeclaredVoltageCartesianCoordinate;
            this.MaxCompLabelSeries.DataPointLabel = "Compatibility Level";
            this.MaxCompLabelSeries.DataPointLabelStyle.Color = System.Drawing.Color.Green;
            this.MaxCompLabelSeries.DataPointLabelStyle.Font.Size = Telerik.Reporting.Drawing.Unit.Point(8D);
            this.MaxCompLabelSeries.DataPointStyle.Visible = false;
            this.MaxCompLabelSeries.LegendItem.Style.Visible = false;
            this.MaxCompLabelSeries.LineStyle.Color = System.Drawing.Color.Green;
            this.MaxCompLabelSeries.LineStyle.LineWidth = Telerik.Reporting.Drawing.Unit.Pixel(1D);
            this.MaxCompLabelSeries.MarkerMaxSize = Telerik.Reporting.Drawing.Unit.Pixel(50D);
            this.MaxCompLabelSeries.MarkerMinSize = Telerik.Reporting.Drawing.Unit.Pixel(5D);
            this.MaxCompLabelSeries.MarkerSize = Telerik.Reporting.Drawing.Unit.Pixel(5D);
            this.MaxCompLabelSeries.Name = "MaxCompLabelSeries";
            this.MaxCompLabelSeries.SeriesGroup = graphGroup3;
            this.MaxCompLabelSeries.Size = null;
            this.MaxCompLabelSeries.X = "= Fields.AssessmentDateLocal";
            this.MaxCompLabelSeries.Y = "= Fields.VUnbalance_95_COMP";
            // 
            // MissingDataSeries
            // 
            this.MissingDataSeries.CategoryGroup = seriesGroup;
            this.MissingDataSeries.CoordinateSystem = this.MissingDataCartesianCoordinateSystem;
            this.MissingDataSeries.DataPointLabelStyle.BackgroundColor = System.Drawing.Color.Red;
            this.MissingDataSeries.DataPointLabelStyle.BorderColor.Default = System.Drawing.Color.Yellow;
            this.MissingDataSeries.DataPointLabelStyle.Color = System.Drawing.Color.Black;
            this.MissingDataSeries.DataPointLabelStyle.LineColor = System.Drawing.Color.Empty;
            this.MissingDataSeries.DataPointLabelStyle.Visible = false;
            this.MissingDataSeries.DataPointStyle.BackgroundColor = System.Drawing.Color.FromArgb(((int)(((byte)(50)))), ((int)(((byte)(255)))), ((int)(((byte)(205)))), ((int)(((byte)(0)))));
            this.MissingDataSeries.DataPointStyle.BorderColor.Default = System.Drawing.Color.Fuchsia;
            this.MissingDataSeries.DataPointStyle.BorderStyle.Default = Telerik.Reporting.Drawing.BorderType.Solid;
            this.MissingDataSeries.DataPointStyle.BorderWidth.Default = Telerik.Reporting.Drawing.Unit.Point(10D);
            this.MissingDataSeries.DataPointStyle.LineColor = System.Drawing.Color.FromArgb(((int)(((byte)(50)))), ((int)(((byte)(255)))), ((int)(((byte)(205)))), ((int)(((byte)(0)))));
            this.MissingDataSeries.DataPointStyle.LineWidth = Telerik.Reporting.Drawing.Unit.Point(0D);
            this.MissingDataSeries.DataPointStyle.Padding.Left = Telerik.Reporting.Drawing.Unit.Cm(0D);
            // 
            // MarkStyle
            // 
            this.MissingDataSeries.LegendItem.MarkStyle.BackgroundColor = System.Drawing.Color.FromArgb(((int)(((byte)(50)))), ((int)(((byte)(255)))), ((int)(((byte)(205)))), ((int)(((byte)(0)))));
            this.MissingDataSeries.LegendItem.MarkStyle.LineColor = System.Drawing.Color.FromArgb(((int)(((byte)(50)))), ((int)(((byte)(255)))), ((int)(((byte)(205)))), ((int)(((byte)(0)))));
            this.MissingDataSeries.LegendItem.MarkStyle.LineWidth = Telerik.Reporting.Drawing.Unit.Point(0D);
            this.MissingDataSeries.LegendItem.MarkStyle.Padding.Top = Telerik.Reporting.Drawing.Unit.Point(0D);
            this.MissingDataSeries.LegendItem.MarkStyle.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            this.MissingDataSeries.LegendItem.MarkStyle.Visible = true;
            this.MissingDataSeries.LegendItem.Style.BackgroundColor = System.Drawing.Color.Empty;
            this.MissingDataSeries.LegendItem.Style.LineWidth = Telerik.Reporting.Drawing.Unit.Point(1D);
            this.MissingDataSeries.LegendItem.Value = "Missing / Interrupted / Flagged";
            this.MissingDataSeries.Name = "MissingDataSeries";
            this.MissingDataSeries.SeriesGroup = graphGroup3;
            this.MissingDataSeries.X = "= Fields.AssessmentDateLocal";
            this.MissingDataSeries.Y = "= Fields.MissingDataAvailability";
            // 
            // VoltageTHDSevenDayAssessmentSubReport
            // 
            this.Items.AddRange(new Telerik.Reporting.ReportItemBase[] {
            this.detail});
            this.Name = "VoltageTHDSevenDayAssessmentSubReport";
            this.PageSettings.Landscape = false;
            this.PageSettings.Margins = new Telerik.Reporting.Drawing.MarginsU(Telerik.Reporting.Drawing.Unit.Mm(10D), Telerik.Reporting.Drawing.Unit.Mm(10D), Telerik.Reporting.Drawing.Unit.Mm(10D), Telerik.Reporting.Drawing.Unit.Mm(10D));
            this.PageSettings.PaperKind = System.Drawing.Printing.PaperKind.A4;
            styleRule1.Selectors.AddRange(new Telerik.Reporting.Drawing.ISelector[] {
            new Telerik.Reporting.Drawing.TypeSelector(typeof(Telerik.Reporting.TextItemBase)),
            new Telerik.Reporting.Drawing.TypeSelector(typeof(Telerik.Reporting.HtmlTextBox))});
            styleRule1.Style.Padding.Left = Telerik.Reporting.Drawing.Unit.Point(2D);
            styleRule1.Style.Padding.Right = Telerik.Reporting.Drawing.Unit.Point(2D);
            this.StyleSheet.AddRange(new Telerik.Reporting.Drawing.StyleRule[] {
            styleRule1});
            this.Width = Telerik.Reporting.Drawing.Unit.Cm(19D);
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();

        }
    }
}
