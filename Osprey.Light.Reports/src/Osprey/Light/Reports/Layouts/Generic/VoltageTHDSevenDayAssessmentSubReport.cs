/*
 * Builds a Telerik subreport with one graph of daily seven-day THD assessments, splitting one data
 * source by its Type field. Rows with Type "D" feed the max, 95, average and VTHD_95_COMP lines
 * plus the MissingDataAvailability bars, while rows with Type "95C" feed only the labelled
 * compatibility line. The bars share the date X axis but have their own logarithmic 1–100 Y axis.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using Telerik.Reporting;
using Telerik.Reporting.Drawing;

namespace Osprey.Light.Reports.Layouts.Generic
{
    /// <summary>
    /// Summary description for VoltageTHDSevenDayAssessmentSubReport.
    /// </summary>
    public class VoltageTHDSevenDayAssessmentSubReport : Telerik.Reporting.Report
    {
        public VoltageTHDSevenDayAssessmentSubReport()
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
        ///</summary>
        private void InitializeComponent()
        {
            Telerik.Reporting.GraphGroup DataGraphGroup;
            Telerik.Reporting.GraphGroup _95CompGraphGroup;
            Telerik.Reporting.GraphGroup _05CompGraphGroup;
            Telerik.Reporting.GraphGroup LimitGraphGroup;
            Telerik.Reporting.GraphTitle VoltageTHDSevenDayGraphTitle;
            Telerik.Reporting.DateTimeScale dateTimeScale1;
            Telerik.Reporting.DateTimeScaleCrossAxisPosition dateTimeScaleCrossAxisPosition1;
            Telerik.Reporting.DateTimeScaleCrossAxisPosition dateTimeScaleCrossAxisPosition2;
            Telerik.Reporting.NumericalScale numericalScale1;
            Telerik.Reporting.LogarithmicScale logarithmicScale1;
            Telerik.Reporting.GraphGroup graphGroup10;
            Telerik.Reporting.Drawing.StyleRule styleRule1;
            this.detail = new Telerik.Reporting.DetailSection();
            this.VTHDSevenDayGraph = new Telerik.Reporting.Graph();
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
            DataGraphGroup = new Telerik.Reporting.GraphGroup();
            _95CompGraphGroup = new Telerik.Reporting.GraphGroup();
            _05CompGraphGroup = new Telerik.Reporting.GraphGroup();
            LimitGraphGroup = new Telerik.Reporting.GraphGroup();
            VoltageTHDSevenDayGraphTitle = new Telerik.Reporting.GraphTitle();
            dateTimeScale1 = new Telerik.Reporting.DateTimeScale();
            dateTimeScaleCrossAxisPosition1 = new Telerik.Reporting.DateTimeScaleCrossAxisPosition();
            dateTimeScaleCrossAxisPosition2 = new Telerik.Reporting.DateTimeScaleCrossAxisPosition();
            numericalScale1 = new Telerik.Reporting.NumericalScale();
            logarithmicScale1 = new Telerik.Reporting.LogarithmicScale();
            graphGroup10 = new Telerik.Reporting.GraphGroup();
            styleRule1 = new Telerik.Reporting.Drawing.StyleRule();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            // 
            // detail
            // 
            this.detail.Height = Telerik.Reporting.Drawing.Unit.Inch(2.7559449672698975D);
            this.detail.Items.AddRange(new Telerik.Reporting.ReportItemBase[] {
            this.VTHDSevenDayGraph});
            this.detail.Name = "detail";
            // 
            // DataGraphGroup
            // 
            DataGraphGroup.Filters.Add(new Telerik.Reporting.Filter("= Fields.Type", Telerik.Reporting.FilterOperator.Equal, "D"));
            DataGraphGroup.Groupings.Add(new Telerik.Reporting.Grouping(null));
            DataGraphGroup.Name = "dataGroup";
            // 
            // _95CompGraphGroup
            // 
            _95CompGraphGroup.Filters.Add(new Telerik.Reporting.Filter("= Fields.Type", Telerik.Reporting.FilterOperator.Equal, "95C"));
            _95CompGraphGroup.Groupings.Add(new Telerik.Reporting.Grouping(null));
            _95CompGraphGroup.Name = "95compAnnoGroup";
            // 
            // _05CompGraphGroup
            // 
            _05CompGraphGroup.Filters.Add(new Telerik.Reporting.Filter("= Fields.Type", Telerik.Reporting.FilterOperator.Equal, "05C"));
            _05CompGraphGroup.Groupings.Add(new Telerik.Reporting.Grouping(null));
            _05CompGraphGroup.Name = "05compAnnoGroup";
            // 
            // LimitGraphGroup
            // 
            LimitGraphGroup.Filters.Add(new Telerik.Reporting.Filter("= Fields.Type", Telerik.Reporting.FilterOperator.Equal, "LL"));
            LimitGraphGroup.Groupings.Add(new Telerik.Reporting.Grouping(null));
            LimitGraphGroup.Name = "limitLevelGroup";
            // 
            // VTHDSevenDayGraph
            // 
            this.VTHDSevenDayGraph.CategoryGroups.Add(DataGraphGroup);
            this.VTHDSevenDayGraph.CategoryGroups.Add(_95CompGraphGroup);
            this.VTHDSevenDayGraph.CategoryGroups.Add(_05CompGraphGroup);
            this.VTHDSevenDayGraph.CategoryGroups.Add(LimitGraphGroup);
            this.VTHDSevenDayGraph.CoordinateSystems.Add(this.DeclaredVoltageCartesianCoordinate);
            this.VTHDSevenDayGraph.CoordinateSystems.Add(this.MissingDataCartesianCoordinateSystem);
            this.VTHDSevenDayGraph.Legend.Style.Font.Size = Telerik.Reporting.Drawing.Unit.Point(8D);
            this.VTHDSevenDayGraph.Legend.Style.LineColor = System.Drawing.Color.LightGray;
            this.VTHDSevenDayGraph.Legend.Style.LineWidth = Telerik.Reporting.Drawing.Unit.Cm(0D);
            this.VTHDSevenDayGraph.Legend.Width = Telerik.Reporting.Drawing.Unit.Cm(4.5D);
            this.VTHDSevenDayGraph.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(0D), Telerik.Reporting.Drawing.Unit.Cm(0.0001000221527647227D));
            this.VTHDSevenDayGraph.Name = "VTHDSevenDayGraph";
            this.VTHDSevenDayGraph.NoDataStyle.TextAlign = Telerik.Reporting.Drawing.HorizontalAlign.Center;
            this.VTHDSevenDayGraph.NoDataStyle.VerticalAlign = Telerik.Reporting.Drawing.VerticalAlign.Middle;
            this.VTHDSevenDayGraph.PlotAreaStyle.LineColor = System.Drawing.Color.LightGray;
            this.VTHDSevenDayGraph.PlotAreaStyle.LineWidth = Telerik.Reporting.Drawing.Unit.Cm(0D);
            this.VTHDSevenDayGraph.Series.Add(this.MaxCompSeries);
            this.VTHDSevenDayGraph.Series.Add(this.MaxSeries);
            this.VTHDSevenDayGraph.Series.Add(this.NightyFiveMaxSeries);
            this.VTHDSevenDayGraph.Series.Add(this.AverageSeries);
            this.VTHDSevenDayGraph.Series.Add(this.MaxCompLabelSeries);
            this.VTHDSevenDayGraph.Series.Add(this.MissingDataSeries);
            this.VTHDSevenDayGraph.SeriesGroups.Add(graphGroup10);
            this.VTHDSevenDayGraph.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(18.999799728393555D), Telerik.Reporting.Drawing.Unit.Cm(7D));
            VoltageTHDSevenDayGraphTitle.Style.LineColor = System.Drawing.Color.LightGray;
            VoltageTHDSevenDayGraphTitle.Style.LineWidth = Telerik.Reporting.Drawing.Unit.Cm(0D);
            VoltageTHDSevenDayGraphTitle.Text = "Voltage Total Harmonic Distortion (Daily 7-day sliding assessments)";
            this.VTHDSevenDayGraph.Titles.Add(VoltageTHDSevenDayGraphTitle);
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
            this.XAxis.MajorGridLineStyle.LineColor = System.Drawing.Color.LightGray;
            this.XAxis.MajorGridLineStyle.LineWidth = Telerik.Reporting.Drawing.Unit.Pixel(1D);
            this.XAxis.MajorGridLineStyle.Visible = false;
            this.XAxis.MajorTickMarkDisplayType = Telerik.Reporting.GraphAxisTickMarkDisplayType.Outside;
            this.XAxis.MinorGridLineStyle.LineColor = System.Drawing.Color.LightGray;
            this.XAxis.MinorGridLineStyle.LineWidth = Telerik.Reporting.Drawing.Unit.Pixel(1D);
            this.XAxis.MinorGridLineStyle.Visible = false;
            this.XAxis.Name = "XAxis";
            dateTimeScale1.BaseUnit = Telerik.Reporting.DateTimeScaleUnits.Days;
            dateTimeScaleCrossAxisPosition1.Position = Telerik.Reporting.GraphScaleCrossAxisPosition.Auto;
            dateTimeScaleCrossAxisPosition1.Value = new System.DateTime(((long)(0)));
            dateTimeScaleCrossAxisPosition2.Position = Telerik.Reporting.GraphScaleCrossAxisPosition.AtMaximum;
            dateTimeScaleCrossAxisPosition2.Value = new System.DateTime(((long)(0)));
            dateTimeScale1.CrossAxisPositions.Add(dateTimeScaleCrossAxisPosition1);
            dateTimeScale1.CrossAxisPositions.Add(dateTimeScaleCrossAxisPosition2);
            dateTimeScale1.LabelStep = 3;
            dateTimeScale1.LabelUnit = Telerik.Reporting.DateTimeScaleUnits.Days;
            dateTimeScale1.MajorStep = 3;
            dateTimeScale1.MajorUnit = Telerik.Reporting.DateTimeScaleUnits.Days;
            dateTimeScale1.MinorUnit = Telerik.Reporting.DateTimeScaleUnits.Days;
            dateTimeScale1.PositionMode = Telerik.Reporting.AxisPositionMode.OnTicks;
            dateTimeScale1.SpacingSlotCount = 0.2D;
            this.XAxis.Scale = dateTimeScale1;
            this.XAxis.Style.BackgroundColor = System.Drawing.Color.Empty;
            this.XAxis.Style.Font.Size = Telerik.Reporting.Drawing.Unit.Point(8D);
            this.XAxis.Title = "Date";
            // 
            // YAxis
            // 
            this.YAxis.MajorGridLineStyle.LineColor = System.Drawing.Color.LightGray;
            this.YAxis.MajorGridLineStyle.LineWidth = Telerik.Reporting.Drawing.Unit.Pixel(1D);
            this.YAxis.MajorGridLineStyle.Visible = false;
            this.YAxis.MajorTickMarkDisplayType = Telerik.Reporting.GraphAxisTickMarkDisplayType.Outside;
            this.YAxis.MinorGridLineStyle.LineColor = System.Drawing.Color.LightGray;
            this.YAxis.MinorGridLineStyle.LineWidth = Telerik.Reporting.Drawing.Unit.Pixel(1D);
            this.YAxis.MinorGridLineStyle.Visible = false;
            this.YAxis.Name = "YAxis";
            this.YAxis.Scale = numericalScale1;
            this.YAxis.Style.Font.Size = Telerik.Reporting.Drawing.Unit.Point(8D);
            this.YAxis.Title = "% of Declared Voltage";
            // 
            // MissingDataCartesianCoordinateSystem
            // 
            this.MissingDataCartesianCoordinateSystem.Name = "MissingDataCartesianCoordinateSystem";
            this.MissingDataCartesianCoordinateSystem.XAxis = this.XAxis;
            this.MissingDataCartesianCoordinateSystem.YAxis = this.GraphAxis1;
            // 
            // GraphAxis1
            // 
            this.GraphAxis1.MajorGridLineStyle.LineColor = System.Drawing.Color.LightGray;
            this.GraphAxis1.MajorGridLineStyle.LineWidth = Telerik.Reporting.Drawing.Unit.Pixel(1D);
            this.GraphAxis1.MajorGridLineStyle.Visible = false;
            this.GraphAxis1.MajorTickMarkDisplayType = Telerik.Reporting.GraphAxisTickMarkDisplayType.Outside;
            this.GraphAxis1.MinorGridLineStyle.LineColor = System.Drawing.Color.LightGray;
            this.GraphAxis1.MinorGridLineStyle.LineWidth = Telerik.Reporting.Drawing.Unit.Pixel(1D);
            this.GraphAxis1.MinorGridLineStyle.Visible = false;
            this.GraphAxis1.MinorTickMarkDisplayType = Telerik.Reporting.GraphAxisTickMarkDisplayType.None;
            this.GraphAxis1.Name = "GraphAxis1";
            logarithmicScale1.Maximum = 100D;
            logarithmicScale1.Minimum = 1D;
            this.GraphAxis1.Scale = logarithmicScale1;
            this.GraphAxis1.Style.Font.Size = Telerik.Reporting.Drawing.Unit.Point(8D);
            this.GraphAxis1.Title = "% Missing Data (Logarithmic)";
            // 
            // MaxSeries
            // 
            this.MaxSeries.CategoryGroup = DataGraphGroup;
            this.MaxSeries.CoordinateSystem = this.DeclaredVoltageCartesianCoordinate;
            this.MaxSeries.DataPointStyle.Visible = false;
            this.MaxSeries.LegendItem.Value = "Max";
            this.MaxSeries.LineStyle.LineColor = System.Drawing.Color.Red;
            this.MaxSeries.LineStyle.LineWidth = Telerik.Reporting.Drawing.Unit.Pixel(1D);
            this.MaxSeries.MarkerMaxSize = Telerik.Reporting.Drawing.Unit.Pixel(50D);
            this.MaxSeries.MarkerMinSize = Telerik.Reporting.Drawing.Unit.Pixel(5D);
            this.MaxSeries.MarkerSize = Telerik.Reporting.Drawing.Unit.Pixel(5D);
            this.MaxSeries.Name = "MaxSeries";
            this.MaxSeries.SeriesGroup = graphGroup10;
            this.MaxSeries.Size = null;
            this.MaxSeries.X = "=Fields.AssessmentDateLocal";
            this.MaxSeries.Y = "=Fields.VTHD_MAX";
            // 
            // NightyFiveMaxSeries
            // 
            this.NightyFiveMaxSeries.CategoryGroup = DataGraphGroup;
            this.NightyFiveMaxSeries.CoordinateSystem = this.DeclaredVoltageCartesianCoordinate;
            this.NightyFiveMaxSeries.DataPointStyle.Visible = false;
            this.NightyFiveMaxSeries.LegendItem.Value = "95Max";
            this.NightyFiveMaxSeries.LineStyle.LineColor = System.Drawing.Color.Green;
            this.NightyFiveMaxSeries.LineStyle.LineWidth = Telerik.Reporting.Drawing.Unit.Pixel(1D);
            this.NightyFiveMaxSeries.MarkerMaxSize = Telerik.Reporting.Drawing.Unit.Pixel(50D);
            this.NightyFiveMaxSeries.MarkerMinSize = Telerik.Reporting.Drawing.Unit.Pixel(5D);
            this.NightyFiveMaxSeries.MarkerSize = Telerik.Reporting.Drawing.Unit.Pixel(5D);
            this.NightyFiveMaxSeries.Name = "NightyFiveMaxSeries";
            this.NightyFiveMaxSeries.SeriesGroup = graphGroup10;
            this.NightyFiveMaxSeries.Size = null;
            this.NightyFiveMaxSeries.X = "=Fields.AssessmentDateLocal";
            this.NightyFiveMaxSeries.Y = "=Fields.VTHD_95";
            // 
            // AverageSeries
            // 
            this.AverageSeries.CategoryGroup = DataGraphGroup;
            this.AverageSeries.CoordinateSystem = this.DeclaredVoltageCartesianCoordinate;
            this.AverageSeries.DataPointStyle.Visible = false;
            this.AverageSeries.LegendItem.Value = "Average";
            this.AverageSeries.LineStyle.LineColor = System.Drawing.Color.Blue;
            this.AverageSeries.LineStyle.LineWidth = Telerik.Reporting.Drawing.Unit.Pixel(1D);
            this.AverageSeries.MarkerMaxSize = Telerik.Reporting.Drawing.Unit.Pixel(50D);
            this.AverageSeries.MarkerMinSize = Telerik.Reporting.Drawing.Unit.Pixel(5D);
            this.AverageSeries.MarkerSize = Telerik.Reporting.Drawing.Unit.Pixel(5D);
            this.AverageSeries.Name = "AverageSeries";
            this.AverageSeries.SeriesGroup = graphGroup10;
            this.AverageSeries.Size = null;
            this.AverageSeries.X = "=Fields.AssessmentDateLocal";
            this.AverageSeries.Y = "=Fields.VTHD_AVG";
            // 
            // MaxCompSeries
            // 
            this.MaxCompSeries.CategoryGroup = DataGraphGroup;
            this.MaxCompSeries.CoordinateSystem = this.DeclaredVoltageCartesianCoordinate;
            this.MaxCompSeries.DataPointStyle.Visible = false;
            this.MaxCompSeries.LegendItem.Style.Visible = false;
            this.MaxCompSeries.LineStyle.LineColor = System.Drawing.Color.Green;
            this.MaxCompSeries.LineStyle.LineWidth = Telerik.Reporting.Drawing.Unit.Pixel(1D);
            this.MaxCompSeries.MarkerMaxSize = Telerik.Reporting.Drawing.Unit.Pixel(50D);
            this.MaxCompSeries.MarkerMinSize = Telerik.Reporting.Drawing.Unit.Pixel(5D);
            this.MaxCompSeries.MarkerSize = Telerik.Reporting.Drawing.Unit.Pixel(5D);
            this.MaxCompSeries.Name = "MaxCompSeries";
            graphGroup10.Name = "seriesGroup";
            this.MaxCompSeries.SeriesGroup = graphGroup10;
            this.MaxCompSeries.Size = null;
            this.MaxCompSeries.X = "= Fields.AssessmentDateLocal";
            this.MaxCompSeries.Y = "= Fields.VTHD_95_COMP";
            // 
            // MaxCompLabelSeries
            // 
            this.MaxCompLabelSeries.CategoryGroup = _95CompGraphGroup;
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
            this.MaxCompLabelSeries.SeriesGroup = graphGroup10;
            this.MaxCompLabelSeries.Size = null;
            this.MaxCompLabelSeries.X = "= Fields.AssessmentDateLocal";
            this.MaxCompLabelSeries.Y = "= Fields.VTHD_95_COMP";
            // 
            // MissingDataSeries
            // 
            this.MissingDataSeries.CategoryGroup = DataGraphGroup;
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
            this.MissingDataSeries.SeriesGroup = graphGroup10;
            this.MissingDataSeries.X = "= Fields.AssessmentDateLocal";
            this.MissingDataSeries.Y = "= Fields.MissingDataAvailability";
            // 
            // VoltageTHDSevenDayAssessmentSubReport
            // 
            this.Items.AddRange(new Telerik.Reporting.ReportItemBase[] {
            this.detail});
            this.Name = "VoltageTHDSevenDayAssessmentSubReport";
            this.PageSettings.Landscape = false;
            this.PageSettings.Margins = new Telerik.Reporting.Drawing.MarginsU(Unit.Mm(10D), Unit.Mm(10D), Unit.Mm(10D), Unit.Mm(10D));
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
        #endregion

        private DetailSection detail;
        public Graph VTHDSevenDayGraph;
        private CartesianCoordinateSystem DeclaredVoltageCartesianCoordinate;
        /// <summary>
        /// Both coordinate systems use this axis, so changing its scale moves the lines and the
        /// bars together.
        /// </summary>
        public GraphAxis XAxis;
        public GraphAxis YAxis;
        private Telerik.Reporting.CartesianCoordinateSystem MissingDataCartesianCoordinateSystem;
        private GraphAxis GraphAxis1;
        private LineSeries MaxSeries;
        private LineSeries NightyFiveMaxSeries;
        private LineSeries AverageSeries;
        private LineSeries MaxCompSeries;
        private BarSeries MissingDataSeries;
        public LineSeries MaxCompLabelSeries;
    }
}
